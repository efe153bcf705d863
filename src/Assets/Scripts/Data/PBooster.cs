// Csv/Booster: type,prefab,count,price,texts
public class PBooster : PCsvTextRow
{
    public PItemManager.E_TYPE type;
    public string prefab;
    public int count;
    public int price;

    public override void Parse(string[] v)
    {
        type = Enum<PItemManager.E_TYPE>(v[0]);
        // seq is the enum's number, so rows are keyed by item type and two rows of one type share
        // a seq.
        seq = (int)type;
        prefab = v[1];
        count = Int(v[2]);
        price = Int(v[3]);
        ParseText(v, 4);
    }
}
