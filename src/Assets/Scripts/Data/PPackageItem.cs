/// <summary>
/// One entry inside a package: a prefab name, item type and count. Each is kept in a GCryptValue
/// holder that its property creates on first get or set. The type is stored as an int and cast back
/// to PItemManager.E_TYPE.
/// </summary>
public class PPackageItem {
    GCryptValue<string>     m_cvPrefab;					// 알아내기 힘든 것들에 대한 공격 속성을을 지닌 Data
	GCryptValue<int>        m_cvType;					// 구매한 아이템의 타입 (코드)
	GCryptValue<int>        m_cvCount;					// 1회에 추가될 개수 (기본 아이템 개수)

    public PPackageItem() { }

    /// <summary>
    /// All three values pass through the property setters, so every holder exists once this
    /// constructor returns.
    /// </summary>
    public PPackageItem(string prefabName, PItemManager.E_TYPE type, int count) {
        this.prefabName     = prefabName;
		this.type		    = type;
        this.count		    = count;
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

	public PItemManager.E_TYPE type {
		get {
			if(null == m_cvType)	m_cvType = new GCryptValue<int>();
			return (PItemManager.E_TYPE)m_cvType.value;
		}
		set {
			if(null == m_cvType)     m_cvType = new GCryptValue<int>();
			m_cvType.value	= (int)value;
		}
	}

    public int count {
        get {
            if(null == m_cvCount)     m_cvCount = new GCryptValue<int>();
            return m_cvCount.value;
        }
        set {
            if(null == m_cvCount)     m_cvCount = new GCryptValue<int>();
            m_cvCount.value  = value;
        }
    }
}
