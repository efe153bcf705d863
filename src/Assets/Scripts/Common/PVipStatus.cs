/*
 * Keeps a VIP entry as a prefab name and an expiry date string, each in a GCryptValue holder
 * created on first access. IsExpired and GetRemainDay hand the date to PRemainTime. The static
 * pair converts whole lists to and from "name&date" strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class PVipStatus
{
	private GCryptValue<string>	m_cvPrefab;
	private GCryptValue<string>	m_cvExpireDate;

	public PVipStatus()
	{
	}

	public PVipStatus(string prefabName, string expireDate)
	{
		this.prefabName = prefabName;
		this.expireDate = expireDate;
	}

	public string prefabName
	{
		get
		{
			if (m_cvPrefab == null) m_cvPrefab = new GCryptValue<string>();
			return m_cvPrefab.value;
		}
		set
		{
			if (m_cvPrefab == null) m_cvPrefab = new GCryptValue<string>();
			m_cvPrefab.value = value;
		}
	}
	public string expireDate
	{
		get
		{
			if (m_cvExpireDate == null) m_cvExpireDate = new GCryptValue<string>();
			return m_cvExpireDate.value;
		}
		set
		{
			if (m_cvExpireDate == null) m_cvExpireDate = new GCryptValue<string>();
			m_cvExpireDate.value = value;
		}
	}

	public bool IsExpired()
	{
		PRemainTime rt = new PRemainTime();
		// A date PRemainTime cannot attach counts as expired, so unparseable data reports expired
		// rather than active.
		if (false == rt.Attach(expireDate)) { return true; }
		return rt.IsExpired();
	}

	public string GetRemainDay()
	{
		PRemainTime rt = new PRemainTime();
		// An unparseable date yields an empty string instead of a day count.
		if (false == rt.Attach(expireDate)) { return string.Empty; }
		return rt.ToDayString();
	}

	// internal static method
	private static string _Value2String(PVipStatus data)
	{
		// String Format = name&date
		return string.Format("{0}&{1}", data.prefabName, data.expireDate);
	}
	private static PVipStatus _String2Value(string str)
	{
		PVipStatus data = new PVipStatus();

		// Expects exactly one '&': text without it makes split[1] throw IndexOutOfRangeException,
		// and any segments after the second are dropped.
		string[] split = str.Split(new char[] { '&' });
		data.prefabName = split[0];
		data.expireDate = split[1];

		return data;
	}
	public static void String2Value(List<PVipStatus> listDst, IList listSrc)
	{
		listDst.Clear();
		// The list is cleared first, so a null source leaves it empty rather than holding stale
		// entries.
		if (listSrc == null) { return; }

		for (int i = 0; i < listSrc.Count; ++i)
		{
			// Each element must be a string; anything else throws InvalidCastException on the
			// cast.
			listDst.Add(_String2Value((string)listSrc[i]));
		}
	}
	public static List<string> Value2String(List<PVipStatus> listSrc)
	{
		List<string> listDst = new List<string>();

		for (int i = 0; i < listSrc.Count; ++i)
		{
			listDst.Add(_Value2String(listSrc[i]));
		}
		return listDst;
	}
}
