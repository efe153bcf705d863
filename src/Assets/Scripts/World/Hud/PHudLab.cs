/*
 * Drives the lab HUD button, which appears from map level 4 and shows a badge with PLabManager's
 * count. It pops a notification once when the lab unlocks and again whenever PLabManager reports
 * new nodes. FixedUpdate polls all of this each physics step. Both the button and the
 * notifications open the lab through cbOpen, which closes the level and notification popups, opens
 * the lab popup and starts a tutorial chosen by level.
 */
using UnityEngine;

public class PHudLab : PUIBase
{
    public GameObject   sub             ;                     
    public GameObject   notOpen         ;                     
    /// <summary>
    /// Public mirror of whether the lab badge currently has a positive count.
    /// </summary>
    public bool         isNotiCountShow ;                    

    bool                cacheShow       ;                     
    int                 cacheCount = -1 ;                      

    public override void Awake()
    {
        base.Awake();

        ShowIcon();

        ShowCount(GSingletonMono<PLabManager>.Inst.GetBadgeCount());
    }

    void FixedUpdate()
    {
        // CheckPopup runs first; when it opens the notification, CheckNewNode in the same step
        // sees it active and waits for a later step.
        CheckPopup();
        CheckNewNode();

        if (cacheShow != isShow())
        {
            ShowIcon();
        }

        // While the lab is locked, notOpen is re-enabled every step, undoing the hide that
        // ShowIcon applies.
        if (cacheShow ==  false)
		{
            notOpen.SetActive(true);
        }

        int nowCount = GSingletonMono<PLabManager>.Inst.GetBadgeCount();
        if(cacheCount != nowCount)
        {
            ShowCount(nowCount);
        }
    }

    void ShowIcon()
    {
        cacheShow = isShow();
        sub.SetActive(cacheShow);
        notOpen.SetActive(false);
    }

    void ShowCount(int count)
    {
        cacheCount = count;
        {GSingletonMono<PWorldMapUIManager>.Inst.hudLabCount.gameObject.SetActive(0 < count);}
        GSingletonMono<PWorldMapUIManager>.Inst.hudLabCount.SetCount(count);
        isNotiCountShow = 0 < count;
    }

    bool isShow()
    {
        return 4 <= GSingletonMono<PWorldMapManager>.Inst.Lv;
    }

    public void OnTouched()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickLab");
        cbOpen();
    }

    /// <summary>
    /// The unlock notice is gated by PLabManager.isOpenPopup, which is set here before the notice
    /// is shown, so it fires once for each reset of that flag.
    /// </summary>
    bool CheckPopup()
    {
        if( ! isShow())
            return false;
        if (GSingletonMono<PLabManager>.Inst.isOpenPopup)
            return false;

        GSingletonMono<PLabManager>.Inst.isOpenPopup = true;
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel.gameObject.SetActive(false);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotification.gameObject.SetActive(true);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotification.Init(Localization.Get("PopLab_lookaround",true), cbOpen);
        return true;
    }

    bool CheckNewNode()
    {
        if( ! isShow())
            return false;

        // A count of zero or less means nothing new. Positive counts are cleared before the notice
        // is shown so it does not reopen on the next step.
        if (GSingletonMono<PLabManager>.Inst.IsNewNode() <= 0)
            return false;

        if(GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotification.gameObject.activeSelf)
            return false;
        
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel.gameObject.SetActive(false);
        GSingletonMono<PLabManager>.Inst.ClearNewNode();
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotification.gameObject.SetActive(true);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotification.Init(Localization.Get("PopLab_checkout",true), cbOpen);
        return true;
    }

    void cbOpen()
    {
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel.gameObject.SetActive(false);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotification.gameObject.SetActive(false);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLab.gameObject.SetActive(true);
        if(GSingletonMono<PWorldMapManager>.Inst.Lv >= 6)
        {
            GSingletonMono<PTutorialManager>.Inst.Show(6, "Lab");
        }
        else
        {
            GSingletonMono<PTutorialManager>.Inst.Show(4, "Lab");
        }
    }
}
