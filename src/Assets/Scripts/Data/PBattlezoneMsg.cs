// Csv/BattlezoneMsg: seq,win (1 win, 0 defeat),texts
public class PBattlezoneMsg : PCsvTextRow
{
    public bool isWin;

    public override void Parse(string[] v)
    {
        seq = Int(v[0]);
        // Exactly 1 is a win; any other number reads as defeat.
        isWin = 1 == Int(v[1]);
        ParseText(v, 2);
    }
}
