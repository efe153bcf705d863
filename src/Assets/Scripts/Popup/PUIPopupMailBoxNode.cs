/*
 * One row of the mail box, showing a mail's localized description, count and item icon, and able
 * to apply its reward. Init stores the mail and spawns the icon, and Term returns the icon to the
 * pool; the parent list calls Term before pooling the row. ApplyReward credits the player and
 * deletes the mail by its seq. OnGet does this for a single row, then opens the confirm popup
 * wired to refresh the list.
 */
using UnityEngine;

public class PUIPopupMailBoxNode : PUIBase {
    public Transform tmIcon;
    public UILabel lbDesc;
    public UILabel lbCount;

    private PMail mail;
    /// <summary>
    /// Pooled icon made in Init; set to null once Term releases it, so a second Term call does
    /// nothing.
    /// </summary>
    private GameObject goIcon;
    public System.Action onComplete;
    public void Init(PMail mail) {
        this.mail = mail;

        lbDesc.text = GetMessage(mail.rewardType);
        lbCount.text = mail.count.ToString();

        goIcon = PItemManager.MakeBoosterIcon(mail.itemType, this.tmIcon);
    }
    public void Term() {
        if (null == this.goIcon) {
            return;
        }
        GSingletonMono<GPoolManager>.Inst.Delete(this.goIcon);
        this.goIcon = null;
    }

    /// <summary>
    /// Switches on the stored mail's reward type rather than the argument, so mail must be assigned
    /// first, as Init does.
    /// </summary>
    string GetMessage(PMailBoxManager.E_TYPE rewardType) {
        string msg = string.Empty;
        switch (this.mail.rewardType) {
            case PMailBoxManager.E_TYPE.E_REWARD_LV:
                // Level rewards format the localized text with the mail's lv.
                msg = string.Format(Localization.Get("PopMail_rewards"), this.mail.lv);
                break;

            case PMailBoxManager.E_TYPE.E_DAILY_GIFT:
                msg = Localization.Get("PopMail_dailycheck");
                break;

            case PMailBoxManager.E_TYPE.E_QUEST:
                msg = Localization.Get("PopMail_quest");
                break;

            case PMailBoxManager.E_TYPE.E_ROULETTE:
                msg = Localization.Get("PopMail_roullete");
                break;

            case PMailBoxManager.E_TYPE.E_LAB:
                msg = Localization.Get("PopMail_lab");
                break;

            case PMailBoxManager.E_TYPE.E_BATTLEZONE:
                msg = Localization.Get("PopMail_win");
                break;

            case PMailBoxManager.E_TYPE.E_COUPON:
                msg = Localization.Get("PopMail_booking");
                break;
            case PMailBoxManager.E_TYPE.E_HUNGRY_COUPON:
                msg = Localization.Get("PopMail_coupon");
                break;

            case PMailBoxManager.E_TYPE.E_LEVELCLEAR:
                msg = Localization.Get("EventReward_1");
                break;

            case PMailBoxManager.E_TYPE.E_GETFLOWER:
                msg = Localization.Get("EventReward_3");
                break;

            case PMailBoxManager.E_TYPE.E_STRAWBERRYLEVEL:
                msg = Localization.Get("EventLv Clear");
                break;

            case PMailBoxManager.E_TYPE.E_EXCHANGE:
                msg = Localization.Get("MailBoxAlert_Exchange");
                break;

            case PMailBoxManager.E_TYPE.E_CROSSADSREWARD:
                msg = Localization.Get("MailBoxAlert_CrossAdsReward");
                break;

            case PMailBoxManager.E_TYPE.E_RANDOMADS:
                msg = Localization.Get("MailBoxAlert_RandomAds");
                break;


            // Any type without its own case gets the generic no-title message.
            default:
                msg = Localization.Get("PopMail_nonetitle");
                break;
        }

        return msg;
    }
    public void OnGet() {
        // The reward is applied and the mail deleted before the confirm opens, so the refresh on
        // close no longer lists it.
        ApplyReward();

        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupMailBoxConfirm.gameObject.SetActive(true);
        // Closing the confirm runs this row's onComplete, which the mail box sets to its
        // GridRefresh.
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupMailBoxConfirm.onConfirm = this.onComplete;
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupMailBoxConfirm.Init();
    }
    public void ApplyReward() {
        // Heart, Clover and Berry are added straight to the user's counters; every other item type
        // goes to the item manager with the mail's count.
        switch (this.mail.itemType) {
            case PItemManager.E_TYPE.Heart:
                GSingletonMono<PUserManager>.Inst.Heart += this.mail.count;
                break;
            case PItemManager.E_TYPE.Clover:
                GSingletonMono<PUserManager>.Inst.Clover += this.mail.count;
                break;
            case PItemManager.E_TYPE.Berry:
                GSingletonMono<PUserManager>.Inst.Berry += this.mail.count;
                break;
            default:
                GSingletonMono<PItemManager>.Inst.Add(this.mail.itemType, this.mail.count);
                break;
        }

        // The mail is removed after crediting, so it drops out on the next list rebuild.
        GSingletonMono<PMailBoxManager>.Inst.Del(this.mail.seq);
    }
}
