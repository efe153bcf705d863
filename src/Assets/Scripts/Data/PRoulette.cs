// Csv/Roulette: seq,weight,ani,type (Total: no prize),count,en,kr,jp,cn,br,thai
public class PRoulette : PCsvRow
{
    public string ani;
    public PItemManager.E_TYPE type;
    public int count;
    public string desc;
    public string en;
    public string kr;
    public string jp;
    public string cn;
    public string br;
    public string thai;

    public override void Parse(string[] v)
    {
        seq = Int(v[0]);
        // Replaces the base weight of 1 with the table's value.
        weight = Int(v[1]);
        ani = v[2];
        type = Enum<PItemManager.E_TYPE>(v[3]);
        count = Int(v[4]);
        // desc and en both take the English column; every other language falls back to it when its
        // column is empty or left off.
        desc = en = Col(v, 5);
        kr = Or(Col(v, 6), en);
        jp = Or(Col(v, 7), en);
        cn = Or(Col(v, 8), en);
        br = Or(Col(v, 9), en);
        thai = Or(Col(v, 10), en);
    }
}
