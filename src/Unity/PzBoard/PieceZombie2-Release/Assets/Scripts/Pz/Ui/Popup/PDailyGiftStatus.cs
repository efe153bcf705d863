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

    // String Format = csvSeq,rewarded,remain@ticks
    public override string ToString()
    {
        PRemainTime rt = new PRemainTime();
        return string.Format("{0},{1},{2}", csvSeq, rewarded, rt.Attach(expireTime) ? rt.ToSaveString() : "");
    }

    public static PDailyGiftStatus Parse(string str)
    {
        string[] split = str.Split(',');
        PDailyGiftStatus status = new PDailyGiftStatus();
        status.csvSeq = GValueParse.IntParse(split[0]);
        status.rewarded = GValueParse.BoolParse(split[1]);
        PRemainTime rt = new PRemainTime();
        if (rt.AttachSaveString(split[2]))
            status.expireTime = rt.ToString();
        return status;
    }
}
