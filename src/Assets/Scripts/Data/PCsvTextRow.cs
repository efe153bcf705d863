// a row with a text per language: desc is Korean
public abstract class PCsvTextRow : PCsvRow
{
    public string desc;
    public string descEn;
    public string descJp;
    public string descCn;
    public string descBr;
    public string descThai;

    // columns from i: English, Korean, Japanese, Chinese, Portuguese, Thai
    protected void ParseText(string[] v, int i)
    {
        // English is read first because every other empty or missing text falls back to it.
        descEn = Col(v, i);
        desc = Or(Col(v, i + 1), descEn);
        descJp = Or(Col(v, i + 2), descEn);
        descCn = Or(Col(v, i + 3), descEn);
        descBr = Or(Col(v, i + 4), descEn);
        descThai = Or(Col(v, i + 5), descEn);
    }

    public override string ToString()
    {
        // The text for the current language.
        return Text(desc, descEn, descJp, descCn, descBr, descThai);
    }
}
