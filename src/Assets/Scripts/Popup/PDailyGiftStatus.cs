/// <summary>
/// Holds one daily-gift node's state, with csvSeq kept in a GCryptValue, and converts it to and
/// from a comma-separated line. For example, 3, true, null gives "3,True,", and parsing that back
/// gives an empty expireTime rather than null.
/// </summary>
public class PDailyGiftStatus
{
    GCryptValue<int> m_cvCsvSeq = new GCryptValue<int>();

    public bool rewarded = false;
    public string expireTime = null;    // PRemainTime string, null until the node starts its timer

    public int csvSeq
    {
        get { return m_cvCsvSeq.value; }
        set { m_cvCsvSeq.value = value; }
    }

    // String Format = csvSeq,rewarded,expireTime
    public override string ToString()
    {
        return string.Format("{0},{1},{2}", csvSeq, rewarded, expireTime);
    }

    public static PDailyGiftStatus Parse(string str)
    {
        // Fewer than three fields throws IndexOutOfRangeException; an unreadable number or flag
        // parses as 0 or false.
        string[] split = str.Split(',');
        PDailyGiftStatus status = new PDailyGiftStatus();
        status.csvSeq = GValueParse.IntParse(split[0]);
        status.rewarded = GValueParse.BoolParse(split[1]);
        status.expireTime = split[2];
        return status;
    }
}
