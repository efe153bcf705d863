/*
 * Runs a timed battle on the timeline. StartBattle sets a fixed countdown, Update checks it each
 * frame, and EndBattle rolls a win with odds raised by activity, picks a result message and a
 * weighted reward type from the csv tables, and stores the result in a status list. Every setter
 * and list change raises changed, which PStorage polls to decide when to save. Load and Save keep
 * all of it in one '|' string under the class name.
 */
using System.Collections.Generic;
using UnityEngine;

public class PBattleZoneManager : GSingletonMono<PBattleZoneManager>
{
    /// <summary>
    /// Passed to the countdown as its seconds, so a battle lasts 1800 s, half an hour.
    /// </summary>
    const int BATTLE_SECONDS = 1800;

    GCryptValue<bool> m_cvPlay = new GCryptValue<bool>();
    GCryptValue<int> m_cvActivity = new GCryptValue<int>();
    GCryptValue<int> m_cvFacebookCount = new GCryptValue<int>();
    PRemainTime m_battleTime = new PRemainTime();
    List<PBattleZoneStatus> m_listStatus = new List<PBattleZoneStatus>();

    public bool changed = false;

    public bool IsPlay
    {
        get { return m_cvPlay.value; }
        // The setter is private, so only StartBattle and EndBattle switch the battle on and off.
        private set { m_cvPlay.value = value; changed = true; }
    }

    // 0..5: each raises the chance to win by 10% over 50%
    public int activity
    {
        get { return m_cvActivity.value; }
        set { m_cvActivity.value = Mathf.Clamp(value, 0, 5); changed = true; }
    }

    public int facebookCount
    {
        get { return m_cvFacebookCount.value; }
        set { m_cvFacebookCount.value = value; changed = true; }
    }

    #region Battle
    public void StartBattle()
    {
        // A call during a running battle keeps its timer and activity as they are.
        if (IsPlay)
            return;

        activity = 0;
        m_battleTime.Reset(0, 0, BATTLE_SECONDS);
        IsPlay = true;
    }

    public string GetRemainBattleTime()
    {
        return IsPlay ? m_battleTime.ToDayString() : string.Empty;
    }

    void Update()
    {
        // EndBattle clears IsPlay, so an expired timer ends the battle only once.
        if (IsPlay && m_battleTime.IsExpired())
            EndBattle();
    }

    // a win mails a random level reward item
    void EndBattle()
    {
        PBattleZoneStatus status = new PBattleZoneStatus();
        // Random.Range with ints excludes its upper bound, so the roll is 0..99. With activity 3
        // the bound is 80 and 80 of 100 rolls win; with activity 5 it is 100 and every roll wins.
        status.isWin = Random.Range(0, 100) < 50 + activity * 10;
        status.isNew = true;

        List<PBattlezoneMsg> msgs = GSingletonMono<PCsvManager>.Inst.csvBattlezoneMsg.list.FindAll(m => m.isWin == status.isWin);
        // If no message row fits the result, csvMsgSeq stays at its default.
        if (0 < msgs.Count)
            status.csvMsgSeq = msgs[Random.Range(0, msgs.Count)].seq;

        PRewardLevel reward = GSingletonMono<PCsvManager>.Inst.csvRewardLevel.GetRandom();
        // An empty reward table gives no row, so PetDelete is used instead.
        status.type = null != reward ? reward.itemType : PItemManager.E_TYPE.PetDelete;
        status.count = 1;

        m_listStatus.Add(status);
        IsPlay = false;
    }

    public int GetStatusCount()
    {
        return m_listStatus.Count;
    }

    public PBattleZoneStatus GetStatus(int i)
    {
        // An out-of-range index gives null rather than throwing.
        return 0 <= i && i < m_listStatus.Count ? m_listStatus[i] : null;
    }

    public void RemoveStatus(int i)
    {
        if (0 <= i && i < m_listStatus.Count)
        {
            m_listStatus.RemoveAt(i);
            changed = true;
        }
    }

    public void HideNew()
    {
        foreach (PBattleZoneStatus status in m_listStatus)
            status.isNew = false;
        changed = true;
    }

    public void Notification()
    {
        // Schedules a local notice for when the timer runs out, and nothing while idle or already
        // expired.
        if (IsPlay && !m_battleTime.IsExpired())
        {
            GSingletonMono<GVBNotificationManager>.Inst.Add(null, null, Localization.Get("Push_BattleZone"), Localization.Get("Push_BattleZone"),
                Localization.Get("Push_BattleZone"), null, m_battleTime.GetRemainSeconds());
        }
    }
    #endregion

    #region Save
    // IsPlay|activity|facebookCount|battle time|status;status;...
    public void Load()
    {
        // An empty or missing save splits into a single field and falls to the defaults below.
        string[] fields = GCryptPlayerPrefs.GetString("PBattleZoneManager").Split('|');
        m_listStatus.Clear();
        if (5 == fields.Length)
        {
            // The backing values are set directly, and changed is cleared at the end, so loading
            // by itself causes no save.
            m_cvPlay.value = GValueParse.BoolParse(fields[0]);
            m_cvActivity.value = GValueParse.IntParse(fields[1]);
            m_cvFacebookCount.value = GValueParse.IntParse(fields[2]);
            m_battleTime.Attach(fields[3]);
            if (0 < fields[4].Length)
            {
                foreach (string s in fields[4].Split(';'))
                    m_listStatus.Add(PBattleZoneStatus.Parse(s));
            }
        }
        else
        {
            // The timer is left untouched here; with IsPlay false nothing reads it.
            m_cvPlay.value = false;
            m_cvActivity.value = 0;
            m_cvFacebookCount.value = 0;
        }
        changed = false;
    }

    public void Save()
    {
        GCryptPlayerPrefs.SetString("PBattleZoneManager", string.Format("{0}|{1}|{2}|{3}|{4}",
            IsPlay, activity, facebookCount, m_battleTime.ToString(), string.Join(";", m_listStatus)));
        changed = false;
    }
    #endregion
}
