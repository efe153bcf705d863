/*
 * On each enable, checks whether a new daily gift is due. If it is, a random gift status is
 * appended to the user's list, and then the seven day slots are initialised from that list. The
 * time of the last grant is kept as a string on the user manager, and FixedUpdate redraws the
 * countdown to the next gift from it. After seven gifts the counter and list restart.
 */
using System;
using UnityEngine;


/// <summary>
/// PUIPopupDailyGift
/// </summary>
public class PUIPopupDailyGift : PUIBase
{
    public UILabel nextRewardCounting;

    public PUIPopupDailyGift() : base()
    {
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
        // IsDailyReward also stamps the current time, so it must run before AddReward and only
        // once per enable.
        if (IsDailyReward())
        {
            AddReward();
        }

        for (int i = 1; i <= 7; ++i )
        {
            // Day-1 to Day-7 get positions 0 to 6, matching indexes in the status list. A missing
            // node component is added on the spot.
            GameObject goNode = transform.Find("Animation/Gift List/Day-" + i.ToString()).gameObject;
            PUIPopupDailyGiftNode ui = goNode.GetComponent<PUIPopupDailyGiftNode>();
            if (null == ui)
            {
                ui = goNode.AddComponent<PUIPopupDailyGiftNode>();
            }

            ui.Init(i - 1);
        }
	}

    /// <summary>
    /// Returns true when there is no stamp or at least one whole day has passed; e.g. a stamp 23
    /// hours old gives Days 0 and returns false. On true it overwrites the stamp with now and flags
    /// user data as changed, so a second call right after returns false.
    /// </summary>
    public bool IsDailyReward()
    {
        if (!string.IsNullOrEmpty(GSingletonMono<PUserManager>.Inst.StrDailyGift))
        {
            DateTime prev = DateTime.Parse(GSingletonMono<PUserManager>.Inst.StrDailyGift);
            TimeSpan elapsed = DateTime.Now - prev;
            if (0 >= elapsed.Days)
            {
                return false;
            }
        }

        DateTime today = DateTime.Now;
        GSingletonMono<PUserManager>.Inst.StrDailyGift = today.ToString();
        GSingletonMono<PUserManager>.Inst.changed = true;
        return true;
    }

    private void AddReward()
    {
        PDailyGift csv = GSingletonMono<PCsvManager>.Inst.csvDailyGift.GetRandom();
        if (null == csv )
        {
            Debug.LogError("PUIPopupDailyGift null == csv");
            return;
        }

        // Pre-increment: a count of 7 becomes 8, which exceeds 7, so it resets to 1 and clears the
        // list before the new gift is added as day one.
        if (7 < ++GSingletonMono<PUserManager>.Inst.DailyGiftCnt)
        {
            GSingletonMono<PUserManager>.Inst.DailyGiftCnt = 1;
            GSingletonMono<PUserManager>.Inst.listDailyGiftStatus.Clear();
        }

        var status = new PDailyGiftStatus();
        status.rewarded = false;
        // A null expiry makes the day node start a fresh countdown the first time it is
        // initialised.
        status.expireTime = null;
        status.csvSeq = csv.seq;
        GSingletonMono<PUserManager>.Inst.listDailyGiftStatus.Add(status);
        GSingletonMono<PUserManager>.Inst.changed = true;

    }

    public void NextRewardTime()
    {
        if (!string.IsNullOrEmpty(GSingletonMono<PUserManager>.Inst.StrDailyGift))
        {
            DateTime prev = DateTime.Parse(GSingletonMono<PUserManager>.Inst.StrDailyGift);
            TimeSpan elapsed = DateTime.Now.Subtract(prev);
            // Remaining time counts from the last stamp, e.g. a stamp 20h30m old leaves 3h30m,
            // shown as 3:30:0 because the parts are not zero-padded.
            TimeSpan remain = TimeSpan.FromDays(1) - elapsed;
            int reaminHour = remain.Hours;
            int remainMin  = remain.Minutes;
            int remainSec  = remain.Seconds;
            nextRewardCounting.text = Localization.Get("DG_remaintime") + reaminHour + ":" + remainMin + ":" + remainSec;
        }
    }

    void FixedUpdate()
    {
        NextRewardTime();
    }
}
