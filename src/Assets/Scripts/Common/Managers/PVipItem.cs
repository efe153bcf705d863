/// <summary>
/// Booster item that also carries a clover amount and a day count. The full constructor fills the
/// inherited booster fields, leaves desc null, then sets both extra values through their
/// properties.
/// </summary>
public class PVipItem : PBoosterItem
{
	private GCryptValue<int> m_cvClover;
	private GCryptValue<int> m_cvDay;

	public PVipItem()
	{
	}

	public PVipItem(int seq, string prefabName, string itemName, PItemManager.E_TYPE type, int count, int berry, int day, int clover)
	{
		this.seq = seq;
		this.prefabName = prefabName;
		this.itemName = itemName;
		this.type = type;
		this.count = count;
		this.berry = berry;
		desc = null;
		this.day = day;
		this.clover = clover;
	}

	public int clover
	{
		get
		{
			// Each holder is created on the first get or set, so either constructor and a plain
			// read work without a separate null check.
			if (m_cvClover == null)
			{
				m_cvClover = new GCryptValue<int>();
			}

			return m_cvClover.value;
		}
		set
		{
			if (m_cvClover == null)
			{
				m_cvClover = new GCryptValue<int>();
			}

			m_cvClover.value = value;
		}
	}

	public int day
	{
		get
		{
			if (m_cvDay == null)
			{
				m_cvDay = new GCryptValue<int>();
			}

			return m_cvDay.value;
		}
		set
		{
			if (m_cvDay == null)
			{
				m_cvDay = new GCryptValue<int>();
			}

			m_cvDay.value = value;
		}
	}
}
