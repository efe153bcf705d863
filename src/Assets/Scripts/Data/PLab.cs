// Csv/Lab: seq,prefab,count,min,clover,fail (% chance that the time running out fails),texts
public class PLab : PCsvTextRow
{
    public string prefab;
    public int count;
    public int min;
    public int clover;
    public int fail;

    public override void Parse(string[] v)
    {
        seq = Int(v[0]);
        prefab = v[1];
        count = Int(v[2]);
        min = Int(v[3]);
        clover = Int(v[4]);
        fail = Int(v[5]);
        // The texts start at column 6, after fail.
        ParseText(v, 6);
    }
}
