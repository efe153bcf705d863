/*
 * Holds the player's currencies, daily gift state and settings, and refills hearts over time. A
 * countdown starts whenever hearts drop below the maximum, and each expiry adds one heart until
 * the maximum stops it. Charge runs every frame and before any heart time is read, so time spent
 * away is caught up as well. Load restores every field from one '|' string and falls back to a
 * built-in default for a new game.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class PUserManager : GSingletonMono<PUserManager>
{
	// Heart|Berry|Clover|Chestnut|NutPoint|nutTime|DailyGiftCnt|StrDailyGift|gift;gift..|MyLanguage|bgmMute|sfxMute|push|StageFailed|heart timer
	const string NEW_GAME = "5|0|0|0|0|True|0||||False|False|True|False|";

	#region Parameter
	GCryptValue<int>	m_cvHeart		= new GCryptValue<int>();
	GCryptValue<int>	m_cvBerry		= new GCryptValue<int>();
	GCryptValue<int>	m_cvClover		= new GCryptValue<int>();
	GCryptValue<int>	m_cvChestnut	= new GCryptValue<int>();
	GCryptValue<float>	m_cvNutPoint	= new GCryptValue<float>();
	GCryptValue<int>	m_cvDailyGiftCnt = new GCryptValue<int>();
	string				m_strLanguage	= "";
	bool				m_bBgmMute, m_bSfxMute, m_bPush;
	PRemainTime			m_rtHeart		= null;		// next heart, null while the hearts are full
	string				m_strNotiID		= null;

	public bool changed = false;
	public bool nutTime = true;
	public bool StageFailed = false;
	public string StrDailyGift = "";
	public List<PDailyGiftStatus> listDailyGiftStatus = new List<PDailyGiftStatus>();

	/// <summary>
	/// Reaching the maximum drops the timer, and Charge starts a new one when hearts fall below it
	/// again.
	/// </summary>
	public int Heart { get { return m_cvHeart.value; } set { m_cvHeart.value = value; if (value >= PConfig.MAX_HEART) m_rtHeart = null; changed = true; } }
	public int Berry { get { return m_cvBerry.value; } set { m_cvBerry.value = value; changed = true; } }
	public int Clover { get { return m_cvClover.value; } set { m_cvClover.value = value; changed = true; } }
	public int Chestnut { get { return m_cvChestnut.value; } set { m_cvChestnut.value = value; changed = true; } }
	public float NutPoint { get { return m_cvNutPoint.value; } set { m_cvNutPoint.value = value; changed = true; } }
	public int DailyGiftCnt { get { return m_cvDailyGiftCnt.value; } set { m_cvDailyGiftCnt.value = value; changed = true; } }
	public bool bgmMute { get { return m_bBgmMute; } set { m_bBgmMute = value; changed = true; } }
	public bool sfxMute { get { return m_bSfxMute; } set { m_bSfxMute = value; changed = true; } }
	public bool push { get { return m_bPush; } set { m_bPush = value; changed = true; } }

	public string MyLanguage
	{
		get { return m_strLanguage; }
		set
		{
			m_strLanguage = value;
			// An empty language keeps Localization's current one.
			if (!string.IsNullOrEmpty(value)) Localization.language = value;
			changed = true;
		}
	}

	// seconds to the next heart, 0 when full
	public int HeartExpireSec
	{
		get
		{
			Charge();
			return null == m_rtHeart ? 0 : m_rtHeart.GetRemainSeconds();
		}
	}

	public string HeartExpiredTime
	{
		get
		{
			int sec = HeartExpireSec;
			// HeartExpireSec runs Charge first, so the full check sees the current hearts. A value
			// of 125 s shows as 02:05.
			return null == m_rtHeart ? Localization.Get("Heart_Full") : string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
		}
	}
	#endregion

	void Update()
	{
		Charge();
	}

	void Charge()
	{
		// A fresh countdown begins when hearts drop below the maximum.
		if (Heart < PConfig.MAX_HEART && null == m_rtHeart)
		{
			m_rtHeart = new PRemainTime();
			m_rtHeart.Reset(0, 0, PConfig.HEART_CHARGE_SEC);
			changed = true;
		}

		// Heart is tested first, so the loop stops before touching a timer that the Heart setter
		// dropped at the maximum. Moving the end forward by one charge per pass catches up long
		// absences: a timer that ran out 2.5 charges ago adds 3 hearts, if there is room, and
		// leaves half a charge to go.
		while (Heart < PConfig.MAX_HEART && m_rtHeart.IsExpired())
		{
			m_rtHeart.endTime += PConfig.HEART_CHARGE_SEC;
			Heart++;
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (pause) Notification();
	}

	void OnApplicationQuit()
	{
		Notification();
	}

	// the "hearts are full" local notification
	public void Notification()
	{
		// Removes the earlier notice so that only one is ever pending.
		if (null != m_strNotiID)
			GSingletonMono<GVBNotificationManager>.Inst.Remove(m_strNotiID);
		m_strNotiID = null;

		int sec = HeartExpireSec;
		if (!push || 0 >= sec)
			return;

		string msg = Localization.Get("Push_HeartFull");
		// Adds one full charge for each heart after the next one. With a maximum of 5, 2 hearts
		// and 100 s to the next heart, the delay is 100 + 2 × HEART_CHARGE_SEC.
		sec += (PConfig.MAX_HEART - Heart - 1) * PConfig.HEART_CHARGE_SEC;
		m_strNotiID = GSingletonMono<GVBNotificationManager>.Inst.Add(null, null, msg, msg, msg, "Heart", sec);
	}

	#region Save
	public void Load()
	{
		string str = GCryptPlayerPrefs.GetString("PUserManager");
		string[] fields = (string.IsNullOrEmpty(str) ? NEW_GAME : str).Split('|');

		// Set on the backing value, which skips the Heart setter's timer drop and changed flag;
		// the timer is rebuilt below.
		m_cvHeart.value		= GValueParse.IntParse(fields[0]);
		Berry				= GValueParse.IntParse(fields[1]);
		Clover				= GValueParse.IntParse(fields[2]);
		Chestnut			= GValueParse.IntParse(fields[3]);
		// Invariant culture on both save and load keeps a '.' decimal point whatever the device's
		// locale.
		NutPoint			= float.Parse(fields[4], CultureInfo.InvariantCulture);
		nutTime				= GValueParse.BoolParse(fields[5]);
		DailyGiftCnt		= GValueParse.IntParse(fields[6]);
		StrDailyGift		= fields[7];
		listDailyGiftStatus.Clear();
		foreach (string gift in fields[8].Split(';'))
			if (0 < gift.Length) listDailyGiftStatus.Add(PDailyGiftStatus.Parse(gift));
		MyLanguage			= fields[9];
		bgmMute				= GValueParse.BoolParse(fields[10]);
		sfxMute				= GValueParse.BoolParse(fields[11]);
		push				= GValueParse.BoolParse(fields[12]);
		StageFailed			= GValueParse.BoolParse(fields[13]);

		m_rtHeart = new PRemainTime();
		// If Attach rejects the saved timer, no heart is charging until Charge starts one.
		if (!m_rtHeart.Attach(fields[14]))
			m_rtHeart = null;
		// Charge then adds the hearts earned while the game was closed.
		Charge();
		// The setters above raised changed; clearing it means a fresh load causes no save.
		changed = false;
	}

	public void Save()
	{
		// The field order must match the indexes Load reads.
		GCryptPlayerPrefs.SetString("PUserManager", string.Join("|", new object[] {
			Heart, Berry, Clover, Chestnut, NutPoint.ToString(CultureInfo.InvariantCulture), nutTime, DailyGiftCnt, StrDailyGift,
			string.Join(";", listDailyGiftStatus), MyLanguage, bgmMute, sfxMute, push, StageFailed,
			null == m_rtHeart ? "" : m_rtHeart.ToString() }));
		changed = false;
	}
	#endregion
}
