/*
 * Shows a countdown with a progress bar and a Get Now button priced in clover. Init stores the
 * total seconds. The caller then passes the remaining seconds to UpdateTime, which fires
 * cbPendingTimeout once when they reach 0. Reset re-arms that timeout for reuse.
 */
using System;
using UnityEngine;

public class PUILabPending : PUIBase
{
    public Action cbGetNow;
    public Action cbPendingTimeout;

    int m_nTotalSec = 0;
    bool m_IsTimeout = false;

    public override void Awake()
    {
        base.Awake();
        GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(transform.Find("Button (GetNow)").GetComponent<UIEventTrigger>(), new EventDelegate(this, "OnGetNow"));
    }

    public void Init(string desc, int seconds, int clover)
    {
        m_nTotalSec = seconds;
        transform.Find("Label (Desc)").GetComponent<UILabel>().text = desc;
        transform.Find("Button (GetNow)/Label (Clover)").GetComponent<UILabel>().text = string.Format("x{0}", clover);
    }

    public void UpdateTime(int seconds)
    {
        // 3725 seconds shows 01:02:05.
        transform.Find("Label (RemainTime)").GetComponent<UILabel>().text = string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        // Fraction of time elapsed: a total of 100 with 25 left gives 0.75. A total of 0 shows a
        // full bar.
        transform.Find("Progress").GetComponent<UIProgressBar>().value = 0 < m_nTotalSec ? (float)(m_nTotalSec - seconds) / m_nTotalSec : 1f;

        if (0 >= seconds && !m_IsTimeout)
        {
            m_IsTimeout = true;
            if (null != cbPendingTimeout)
                cbPendingTimeout();
        }
    }

    public void Reset()
    {
        m_IsTimeout = false;
    }

    void OnGetNow()
    {
        if (null != cbGetNow)
            cbGetNow();
    }
}
