/*
 * Holds the reward mails keyed by a sequence number that only ever grows, so a new mail never
 * reuses a deleted mail's key. The counter and the mails are saved together as one string.
 */
using System.Collections.Generic;

public class PMailBoxManager : GSingletonMono<PMailBoxManager>
{
	public enum E_TYPE
	{
		E_REWARD_LV,
		E_DAILY_GIFT,
		E_QUEST,
		E_ROULETTE,
		E_LAB,
		E_BATTLEZONE,
		E_COUPON,
		E_HUNGRY_COUPON,
		E_LEVELCLEAR,
		E_GETFLOWER,
		E_STRAWBERRYLEVEL,
		E_EXCHANGE,
		E_CROSSADSREWARD,
		E_RANDOMADS
	}

	public Dictionary<int, PMail> dic = new Dictionary<int, PMail>();
	public bool changed = false;
	int m_nLastSeq = 0;

	public void Add(E_TYPE type, PItemManager.E_TYPE item, int count)
	{
		Add(type, item, count, 0);
	}

	public void Add(E_TYPE type, PItemManager.E_TYPE item, int count, int lv)
	{
		++m_nLastSeq;
		// Dictionary.Add throws on a taken key; the rising counter keeps every key new.
		dic.Add(m_nLastSeq, new PMail(m_nLastSeq, type, item, count, lv));
		changed = true;
	}

	public int AlertCount()
	{
		return dic.Count;
	}

	public void Del(int seq)
	{
		// changed is raised only when a mail was actually removed.
		changed |= dic.Remove(seq);
	}

	#region Save
	// last seq|mail;mail..
	public void Load()
	{
		// The default "0|" gives counter 0 and no mails for a fresh game.
		string[] split = GCryptPlayerPrefs.GetString("PMailBoxManager", "0|").Split('|');
		m_nLastSeq = GValueParse.IntParse(split[0]);
		dic.Clear();
		foreach (string str in split[1].Split(';'))
		{
			if (0 == str.Length) continue;
			PMail mail = PMail.Parse(str);
			// Indexer assignment means a repeated seq keeps the last mail instead of throwing.
			dic[mail.seq] = mail;
		}
		changed = false;
	}

	public void Save()
	{
		GCryptPlayerPrefs.SetString("PMailBoxManager", m_nLastSeq + "|" + string.Join(";", dic.Values));
		changed = false;
	}
	#endregion
}
