// a battle's result on the timeline; saved as isWin&isNew&csvMsgSeq&type&count
public class PBattleZoneStatus
{
    public bool isWin;
    public bool isNew;
    public int csvMsgSeq;
    public PItemManager.E_TYPE type;
    public int count;

    public override string ToString()
    {
        // The type is written as its number, and Parse casts it back.
        return string.Format("{0}&{1}&{2}&{3}&{4}", isWin, isNew, csvMsgSeq, (int)type, count);
    }

    public static PBattleZoneStatus Parse(string str)
    {
        // Expects all five '&' fields, in the order ToString writes them.
        string[] fields = str.Split('&');
        PBattleZoneStatus status = new PBattleZoneStatus();
        status.isWin = GValueParse.BoolParse(fields[0]);
        status.isNew = GValueParse.BoolParse(fields[1]);
        status.csvMsgSeq = GValueParse.IntParse(fields[2]);
        status.type = (PItemManager.E_TYPE)GValueParse.IntParse(fields[3]);
        status.count = GValueParse.IntParse(fields[4]);
        return status;
    }
}
