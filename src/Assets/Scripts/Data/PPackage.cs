/*
 * Describes a purchasable package. It holds a prefab name, price and description in lazily created
 * GCryptValue holders, plus a plain index and a public list of PPackageItem entries. Entries are
 * added one at a time through Add.
 */
using System.Collections.Generic;

public class PPackage {
    /// <summary>
    /// The list is created with the instance, so Add works right after either constructor. It is a
    /// public field, so callers may replace or edit it directly.
    /// </summary>
    public List<PPackageItem> items = new List<PPackageItem>();

    GCryptValue<string>     m_cvPrefab;                 // 알아내기 힘든 것들에 대한 공격 속성을을 지닌 Data
    GCryptValue<int>        m_cvBerry;                  // 잭정 가격
    GCryptValue<string>     m_cvDesc;                   // 설명

    public int              index = 0;                  // 0번은 반드시 구매해야하는 것을 위함, index번 이후는 구매 요청이 있으면 보유 여부를 체크한다.

    public PPackage() { }

    /// <summary>
    /// Only prefab name, price and index are set. desc stays unset and items starts empty until Add
    /// is called.
    /// </summary>
    public PPackage(string prefabName, int berry, int index) {
        this.prefabName     = prefabName;
        this.berry          = berry;
        this.index          = index;
    }

    public string prefabName {
        get {
            if(null == m_cvPrefab)     m_cvPrefab = new GCryptValue<string>();
            return m_cvPrefab.value;
        }
        set {
            if(null == m_cvPrefab)     m_cvPrefab = new GCryptValue<string>();
            m_cvPrefab.value    = value;
        }
    }

    public int berry {
        get {
            if(null == m_cvBerry)     m_cvBerry = new GCryptValue<int>();
            return m_cvBerry.value;
        }
        set {
            if(null == m_cvBerry)     m_cvBerry = new GCryptValue<int>();
            m_cvBerry.value  = value;
        }
    }

    public string desc {
        get {
            if(null == m_cvDesc)     m_cvDesc = new GCryptValue<string>();
            return m_cvDesc.value;
        }
        set {
            if(null == m_cvDesc)     m_cvDesc = new GCryptValue<string>();
            m_cvDesc.value  = value;
        }
    }

    /// <summary>
    /// Each call appends a new entry. Calling twice with the same prefab and type adds two entries
    /// rather than merging their counts.
    /// </summary>
    public void Add(string itemPrefab, PItemManager.E_TYPE type, int count) {
        items.Add(new PPackageItem(itemPrefab, type, count));
    }
}
