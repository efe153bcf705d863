/*
 * Tracks one timed lab node per lab table row. ResetTime starts a node's countdown from the row's
 * min value, and Update turns each expired pending node into FINISH or FAIL by the row's fail
 * rate. Badge and new counts are read from the same statuses. Every change raises changed for
 * PStorage to save.
 */
using System.Collections.Generic;
using UnityEngine;

public class PLabManager : GSingletonMono<PLabManager>
{
    List<PLabStatus> m_listStatus = new List<PLabStatus>();
    GCryptValue<bool> m_cvOpenPopup = new GCryptValue<bool>();

    public bool changed = false;

    // the lab's first notification was shown
    public bool isOpenPopup
    {
        get { return m_cvOpenPopup.value; }
        set { m_cvOpenPopup.value = value; changed = true; }
    }

    #region Status
    // one status per lab table row
    List<PLabStatus> list
    {
        get
        {
            // The list grows but never shrinks. A save with fewer entries than the table gets
            // fresh statuses for the missing rows, so every index below the table's length is
            // valid.
            while (m_listStatus.Count < GSingletonMono<PCsvManager>.Inst.csvLab.list.Count)
                m_listStatus.Add(new PLabStatus());
            return m_listStatus;
        }
    }

    public PLabStatus Get(int seq)
    {
        // The seq is the position in this list.
        return 0 <= seq && seq < list.Count ? list[seq] : null;
    }

    public void SetStatus(int seq, PLabStatus.E_TYPE type, bool resetTime)
    {
        PLabStatus status = Get(seq);
        if (null == status)
            return;

        status.type = type;
        // With false, the node keeps its current countdown.
        if (resetTime)
            ResetTime(seq);
        changed = true;
    }

    public int GetRemainSeconds(int seq)
    {
        PLabStatus status = Get(seq);
        return null == status ? 0 : status.remainTime.GetRemainSeconds();
    }

    // the node's full pending time from now
    public void ResetTime(int seq)
    {
        PLabStatus status = Get(seq);
        // The table row is found by its seq field, while the status is found by position. The two
        // line up only when rows are numbered 0, 1, 2 and so on in order.
        PLab csv = GSingletonMono<PCsvManager>.Inst.csvLab.Get(seq);
        if (null == status || null == csv)
            return;

        status.remainTime.Reset(0, csv.min, 0);
        changed = true;
    }

    // a pending node whose time ran out ends: FAIL by the table's fail rate, else FINISH
    void Update()
    {
        for (int i = 0; i < list.Count; ++i)
        {
            PLabStatus status = list[i];
            if (PLabStatus.E_TYPE.PENDING != status.type || !status.remainTime.IsExpired())
                continue;

            PLab csv = GSingletonMono<PCsvManager>.Inst.csvLab.Get(i);
            // Random.Range excludes 100, so a fail value of 30 fails on rolls 0..29, 30% of the
            // time. A missing row never fails.
            bool fail = null != csv && Random.Range(0, 100) < csv.fail;
            status.type = fail ? PLabStatus.E_TYPE.FAIL : PLabStatus.E_TYPE.FINISH;
            // Each result stays marked new until ClearNewNode.
            status.isNew = true;
            changed = true;
        }
    }

    public int GetBadgeCount()
    {
        // Only finished nodes count; failed ones do not.
        return list.FindAll(s => PLabStatus.E_TYPE.FINISH == s.type).Count;
    }

    public int IsNewNode()
    {
        // Despite its name it returns a count, and 0 means nothing is new.
        return list.FindAll(s => s.isNew).Count;
    }

    public void ClearNewNode()
    {
        foreach (PLabStatus status in list)
        {
            if (status.isNew)
            {
                status.isNew = false;
                changed = true;
            }
        }
    }

    public void Notification()
    {
        foreach (PLabStatus status in list)
        {
            if (PLabStatus.E_TYPE.PENDING == status.type && !status.remainTime.IsExpired())
            {
                // Schedules one notice per running node, due when its countdown ends.
                GSingletonMono<GVBNotificationManager>.Inst.Add(null, null, Localization.Get("Push_Lab"), Localization.Get("Push_Lab"),
                    Localization.Get("Push_Lab"), null, status.remainTime.GetRemainSeconds());
            }
        }
    }
    #endregion

    #region Save
    // isOpenPopup|status;status;...
    public void Load()
    {
        m_listStatus.Clear();
        string[] fields = GCryptPlayerPrefs.GetString("PLabManager").Split('|');
        // An empty save yields one empty field here and no statuses below.
        m_cvOpenPopup.value = GValueParse.BoolParse(fields[0]);
        if (1 < fields.Length && 0 < fields[1].Length)
        {
            foreach (string s in fields[1].Split(';'))
                m_listStatus.Add(PLabStatus.Parse(s));
        }
        changed = false;
    }

    public void Save()
    {
        // Saving through list writes one entry per table row, including the added statuses.
        GCryptPlayerPrefs.SetString("PLabManager", string.Format("{0}|{1}", isOpenPopup, string.Join(";", list)));
        changed = false;
    }
    #endregion
}
