/*
 * Holds one purchasable booster item: a sequence number, prefab name, item name, item type,
 * per-purchase count, price and description. Each value sits in its own GCryptValue holder, and
 * its property creates that holder on the first get or set. So a default-constructed instance can
 * be read without any setup, and it returns the holder's default value. The type is stored as an
 * int and cast back to PItemManager.E_TYPE on read. ToString builds a short debug line from the
 * name, count and price.
 */
using UnityEngine;


public class PBoosterItem {
    GCryptValue<int>        m_cvSeq;					// 시퀀스 번호
	GCryptValue<string>     m_cvPrefab;					// 알아내기 힘든 것들에 대한 공격 속성을을 지닌 Data
    GCryptValue<string>     m_cvItemName;				// 아이템 이름
    GCryptValue<int>        m_cvType;					// 구매한 아이템의 타입 (코드)
	GCryptValue<int>        m_cvCount;					// 1회에 추가될 개수 (기본 아이템 개수)
    GCryptValue<int>        m_cvBerry;					// 잭정 가격
    GCryptValue<string>     m_cvDesc;					// 설명

    public PBoosterItem() { }

    /// <summary>
    /// Each argument goes through its property setter, which creates the holder. seq is not set
    /// here and keeps the holder's default until it is assigned. desc may be left out, in which
    /// case null is stored.
    /// </summary>
    public PBoosterItem(string prefabName, string itemName, PItemManager.E_TYPE type, int count, int berry, string desc=null) {
        this.prefabName = prefabName;
        this.itemName	= itemName;
		this.type		= type;
        this.count		= count;
        this.berry		= berry;
        this.desc       = desc;
    }

    public int seq {
        get {
            // The getter also allocates the holder when it is missing, so even a read on a fresh
            // instance creates the wrapper.
            if(null == m_cvSeq)     m_cvSeq = new GCryptValue<int>();
            return m_cvSeq.value;
        }
        set {
            if(null == m_cvSeq)     m_cvSeq = new GCryptValue<int>();
            m_cvSeq.value   = value;
        }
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

    public string itemName {
        get {
            if(null == m_cvItemName)     m_cvItemName = new GCryptValue<string>();
            return m_cvItemName.value;
        }
        set {
            if(null == m_cvItemName)     m_cvItemName = new GCryptValue<string>();
            m_cvItemName.value  = value;
        }
    }

	/// <summary>
	/// The enum round-trips through an int. Casting back never throws, even for an int that matches
	/// no E_TYPE member.
	/// </summary>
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
    /// Example: itemName "Bomb", count 3, berry 100 gives "Bomb cnt=3 berry=100". A null itemName
    /// prints as an empty string.
    /// </summary>
    public override string ToString() {
        return string.Format("{0} cnt={1} berry={2}", itemName, count, berry);
    }
}
