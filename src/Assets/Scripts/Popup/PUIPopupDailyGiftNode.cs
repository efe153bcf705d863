using System;
using UnityEngine;


/// <summary>
/// PUIPopupDailyGiftNode
/// </summary>
public class PUIPopupDailyGiftNode : PUIBase
{
    public UILabel lbDay;
    public GameObject tmLock;
    public GameObject tmRelease;
    public UILabel lbNameAndCount;
    public Transform tmIcon;
    public UIProgressBar progress;
    public UILabel lbRemainTime;
    public GameObject btnFree;
    public GameObject btnClover;
    public UILabel lbCloverCount;
    public GameObject tmRecved;
    private GameObject goIcon = null;

    /// <summary>
    /// With debug set, a fresh timer is reset with (0, 0, 5) instead of the gift's own remainTime.
    /// </summary>
    public bool debug = false;
    private PDailyGift csv = null;
    private PDailyGiftStatus status = null;
    private bool init = false;
    private int pos = -1;
    /// <summary>
    /// Set once the countdown reaches zero or is bought off. It makes the button swap happen only
    /// once and stops FixedUpdate from updating.
    /// </summary>
    private bool timeout = false;

    /// <summary>
    /// Holds the countdown. Attach loads it from the status's expireTime string, and ToString
    /// produces the string stored back.
    /// </summary>
    private PRemainTime remainTime = new PRemainTime();

    public PUIPopupDailyGiftNode() : base()
    {
    }

    /// <summary>
    /// Returns the item icon to the pool so that a later Init can create a new one.
    /// </summary>
    void OnDisable()
    {
        if ( null != goIcon)
        {
            GSingletonMono<GPoolManager>.Inst.Delete(goIcon);
            goIcon = null;
        }
    }

	/// <summary>
	/// Replaces the inspector references with fixed child paths, so the prefab must keep these
	/// child names.
	/// </summary>
	private void LinkPrefab()
	{
		lbDay = transform.Find("Sprite (Calendar)/Label (Day)").GetComponent<UILabel>();
        tmLock = transform.Find("Gift Lock").gameObject;
        tmRelease = transform.Find("Gift Release").gameObject;
        lbNameAndCount = transform.Find("Gift Release/Label (Gift)").GetComponent<UILabel>();
        tmIcon = transform.Find("Gift Release/Location (Item)");
        progress = transform.Find("Gift Release/Progress").GetComponent<UIProgressBar>();
        lbRemainTime = transform.Find("Gift Release/Label (RemainTime)").GetComponent<UILabel>();
        btnFree = transform.Find("Gift Release/Button (GetItem) Free").gameObject;
        btnClover = transform.Find("Gift Release/Button (GetItem) ByClover").gameObject;
        lbCloverCount = transform.Find("Gift Release/Button (GetItem) ByClover/Label (Clover Count)").GetComponent<UILabel>();
        tmRecved = transform.Find("Gift Recieved").gameObject;
	}

	private void LinkEvent()
	{
        UIEventTrigger click = btnFree.GetComponent<UIEventTrigger>();
        // The events are bound by method name, so OnFree and OnClover must keep these names.
        GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(click, new EventDelegate(this, "OnFree"));

        UIEventTrigger clover = btnClover.GetComponent<UIEventTrigger>();
        GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(clover, new EventDelegate(this, "OnClover"));
    }

    public override void Awake()
    {
        base.Awake();

        LinkPrefab();
        LinkEvent();
    }

    /// <summary>
    /// Resets the visible parts first so that a reused node shows nothing left over from an earlier
    /// position.
    /// </summary>
    public void Init(int pos)
    {
        this.pos = pos;
        timeout = false;

        tmLock.SetActive(false);
        tmRelease.SetActive(true);
        tmRecved.SetActive(false);
        btnFree.SetActive(false);

        // A position past the list shows as locked; e.g. with two statuses, Day-3 to Day-7
        // (positions 2 to 6) are locked.
        if (pos >= GSingletonMono<PUserManager>.Inst.listDailyGiftStatus.Count)
        {
            tmLock.SetActive(true);
            tmRelease.SetActive(false);
            tmRecved.SetActive(false);
            return;
        }

        status = GSingletonMono<PUserManager>.Inst.listDailyGiftStatus[pos];
        csv = GSingletonMono<PCsvManager>.Inst.csvDailyGift.Get(status.csvSeq);

        if (status.rewarded)
        {
            tmRelease.SetActive(false);
            tmRecved.SetActive(true);
            return;
        }

        // Picks the description that matches the current language, with the English text as the
        // fallback.
        switch ( Localization.language )
        {
        case "Korean":
            SetNameAndCount(csv.desc, csv.count);
            break;

        case "Japanese":
            SetNameAndCount(csv.descJp, csv.count);
            break;

        case "Chinese":
            SetNameAndCount(csv.descCn, csv.count);
            break;

        case "Portuguese":
            SetNameAndCount(csv.descBr, csv.count);
            break;

        case "Thai":
            SetNameAndCount(csv.descThai, csv.count);
            break;

        default:
            SetNameAndCount(csv.descEn, csv.count);
            break;
        }

        SetIcon(csv.itemType);
        // When no stored expiry can be attached, as with a new gift, it starts a new timer and
        // stores its string on the status, so reopening the popup continues toward the same
        // expiry.
        if (!remainTime.Attach(status.expireTime))
        {
            if (debug)
            {
                remainTime.Reset(0, 0, 5);
            }
            else
            {
                remainTime.Reset(0, csv.remainTime, 0);
            }

            status.expireTime = remainTime.ToString();
        }

        // Total is remainTime times 60 seconds; e.g. 30 gives 1800, and 600 seconds left gives
        // progress (1800 - 600) / 1800 ≈ 0.67.
        SetRemainTime(remainTime.GetRemainSeconds(), csv.remainTime * 60);
        if (0 >= remainTime.GetRemainSeconds())
        {
            btnFree.SetActive(true);
        }
        else
        {
            btnClover.SetActive(true);
        }
        SetCloverCount(csv.clover);

        init = true;
    }

    private void SetNameAndCount(string itemName, int count)
    {
        lbNameAndCount.text = string.Format("{0} x{1}", itemName, count);
    }

    private void SetIcon(PItemManager.E_TYPE itemType)
    {
        goIcon = PItemManager.MakeBoosterIcon(itemType, tmIcon);
    }

    void FixedUpdate()
    {
        if (!init)
            return;
        
        if (timeout)
            return;
        
        if (null == status)
            return;

        if (status.rewarded)
            return;

        // Re-attaches the stored expiry on every step and derives the remaining seconds from it.
        remainTime.Attach(status.expireTime);
        UpdateTime(remainTime.GetRemainSeconds());
    }

    public void UpdateTime(int remainSec)
    {
        // The buttons swap only on the first step that reaches zero; after that, timeout stops
        // further updates.
        if (0 >= remainSec && !timeout)
        {
            timeout = true;
            btnClover.SetActive(false);
            btnFree.SetActive(true);
        }

        SetRemainTime(remainSec, csv.remainTime * 60);
    }

    private void SetRemainTime(int sec, int total)
    {
        // Minutes are not capped at 59, e.g. 3725 seconds shows as 62:05.
        lbRemainTime.text = string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
        progress.value = ((float)(total - sec)) / ((float)total);
    }

    private void SetCloverCount(int count)
    {
        lbCloverCount.text = string.Format("x{0}", count);
    }

    /// <summary>
    /// Without enough clovers it only opens the not-enough popup. Otherwise it deducts the cost,
    /// zeroes the timer, stores the zero expiry and enables the free button.
    /// </summary>
    public void OnClover()
    {
        if (GSingletonMono<PUserManager>.Inst.Clover < csv.clover)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughClover.gameObject.SetActive(true);
            return;
        }

        GSingletonMono<PUserManager>.Inst.Clover -= csv.clover;
        SetRemainTime(0, csv.remainTime * 60);

        remainTime.Reset(0, 0, 0);
        timeout = true;
        btnClover.SetActive(false);
        btnFree.SetActive(true);
        status.expireTime = remainTime.ToString();

        GSingletonMono<PUserManager>.Inst.listDailyGiftStatus[ pos ] = status;
        GSingletonMono<PUserManager>.Inst.changed = true;
    }

    /// <summary>
    /// Marks the gift received, queues its item and count in the mailbox, and saves the status back
    /// into the user's list.
    /// </summary>
    public void OnFree()
    {
        tmRelease.SetActive(false);
        tmRecved.SetActive(true);
        status.rewarded = true;
        GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_DAILY_GIFT, csv.itemType, csv.count, 0);

        GSingletonMono<PUserManager>.Inst.listDailyGiftStatus[pos] = status;
        GSingletonMono<PUserManager>.Inst.changed = true;
    }
}
