// Csv/DailyGift: seq,itemType,count,remainTime (minutes),clover,texts
public class PDailyGift : PCsvTextRow
{
    public PItemManager.E_TYPE itemType;
    public int count;
    public int remainTime;
    public int clover;

    public override void Parse(string[] v)
    {
        seq = Int(v[0]);
        itemType = Enum<PItemManager.E_TYPE>(v[1]);
        count = Int(v[2]);
        // Kept in minutes as the table gives them; no conversion happens here.
        remainTime = Int(v[3]);
        clover = Int(v[4]);
        // Texts start after the five data columns.
        ParseText(v, 5);
    }
}
