/*
 * Records which first-purchase offers were bought and how many packages were bought, and exposes
 * the package table. Both records are saved in one '|' string.
 */
using System.Collections.Generic;

public class PShopManager : GSingletonMono<PShopManager>
{
    List<int> m_listBuyFirst = new List<int>();
    GCryptValue<int> m_cvBuyPackage = new GCryptValue<int>();

    public bool changed = false;

    // Csv/Package
    public List<PPackage> listPackage
    {
        get { return GSingletonMono<PCsvManager>.Inst.csvPackage.list; }
    }

    // each first-purchase offer sells once
    public bool isAlreadyBuyFirst(int i)
    {
        return m_listBuyFirst.Contains(i);
    }

    public void BuyFirst(int i)
    {
        if (!m_listBuyFirst.Contains(i))
            m_listBuyFirst.Add(i);
        // changed is raised even for a repeat purchase, which only leads to an extra save.
        changed = true;
    }

    // counts the packages bought
    public void BuyPackageItem()
    {
        ++m_cvBuyPackage.value;
        changed = true;
    }

    #region Save
    // first offers bought (i,i,...)|packages bought
    public void Load()
    {
        string[] v = GCryptPlayerPrefs.GetString("PShopManager").Split('|');
        m_listBuyFirst.Clear();
        // RemoveEmptyEntries turns an empty first field into no entries instead of a bad number.
        foreach (string s in v[0].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            m_listBuyFirst.Add(GValueParse.IntParse(s));
        // A save without '|' leaves the package count at 0.
        m_cvBuyPackage.value = 1 < v.Length ? GValueParse.IntParse(v[1]) : 0;
        changed = false;
    }

    public void Save()
    {
        GCryptPlayerPrefs.SetString("PShopManager", string.Format("{0}|{1}", string.Join(",", m_listBuyFirst), m_cvBuyPackage.value));
        changed = false;
    }
    #endregion
}
