/// <summary>
/// Holds one mailbox entry: a reward of count items of itemType, tagged with its source and a
/// level. It is serialised as five comma-separated integers, with both enums written as numbers.
/// </summary>
public class PMail
{
	GCryptValue<int> m_cvCount = new GCryptValue<int>();

	public int seq;
	public PMailBoxManager.E_TYPE rewardType;
	public PItemManager.E_TYPE itemType;
	public int lv;

	public int count
	{
		get { return m_cvCount.value; }
		set { m_cvCount.value = value; }
	}

	public PMail(int seq, PMailBoxManager.E_TYPE rewardType, PItemManager.E_TYPE itemType, int count, int lv)
	{
		this.seq = seq;
		this.rewardType = rewardType;
		this.itemType = itemType;
		this.count = count;
		this.lv = lv;
	}

	// String Format = seq,rewardType,itemType,count,lv
	public override string ToString()
	{
		return string.Format("{0},{1},{2},{3},{4}", seq, (int)rewardType, (int)itemType, count, lv);
	}

	public static PMail Parse(string str)
	{
		// Every field must be an integer, five of them in the order ToString writes them.
		int[] fields = System.Array.ConvertAll(str.Split(','), GValueParse.IntParse);
		return new PMail(fields[0], (PMailBoxManager.E_TYPE)fields[1], (PItemManager.E_TYPE)fields[2], fields[3], fields[4]);
	}
}
