// Csv/Quest: seq,lv,category,key,count,clover,icon,texts
public class PQuest : PCsvTextRow
{
    public int lv;
    public string category;
    public string key;
    public int count;
    public int clover;
    public string icon;

    public override void Parse(string[] v)
    {
        seq = Int(v[0]);
        lv = Int(v[1]);
        category = v[2];
        key = v[3];
        count = Int(v[4]);
        clover = Int(v[5]);
        icon = v[6];
        // Text columns follow icon at index 7.
        ParseText(v, 7);
    }

    public string GetPrefabName()
    {
        // Builds a Resources path, e.g. icon Star gives Prefabs/Quest/Star, for the caller to load
        // the prefab from.
        return "Prefabs/Quest/" + icon;
    }
}
