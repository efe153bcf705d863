/*
 * Keeps the heart count and charge-time labels in step with PUserManager, rewriting each label
 * only when its value changes. It opens the heart shop from the shop button, or at start when no
 * hearts remain.
 */
using UnityEngine;

public class PHudHeart : PUIBase
{
    public UILabel      lbCount            ;                     
    public UILabel      lbChargeTime       ;                     
    public GameObject   moreBtn            ;                     

    string              cacheTime          ;                     
    /// <summary>
    /// Starts at -1 so the first FixedUpdate writes the label for any non-negative heart count.
    /// </summary>
    int                 cacheCount = -1    ;                     

    public PHudHeart()
    {
    }
    
    void Start()
    {
        CheckStageFailedAndNotEnoughHeart();
    }

    void CheckStageFailedAndNotEnoughHeart()
    {
        // Any positive heart count leaves the map as it is; zero or fewer opens the shop with
        // inGameContinue off before Init runs.
        if (0 < GSingletonMono<PUserManager>.Inst.Heart)
        {
            return;
        }

        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.inGameContinue = false;
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.gameObject.SetActive(true);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.Init();
    }

    void FixedUpdate()
    {
        UpdateCount();
        UpdateTime();
    }

    void UpdateCount()
    {
        int nowCount = GSingletonMono<PUserManager>.Inst.Heart;
        if (cacheCount == nowCount)
            return;

        cacheCount = nowCount;
        lbCount.text = string.Format("[b]{0}[/b]", nowCount);
    }

    void UpdateTime()
    {
        string nowTime = GSingletonMono<PUserManager>.Inst.HeartExpiredTime;
        // cacheTime starts null, so the first non-null time string is written on the first
        // FixedUpdate.
        if (cacheTime == nowTime)
            return;

        cacheTime = nowTime;
        lbChargeTime.text = nowTime;
    }

    public void OnShop()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickBerryShop");
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.gameObject.SetActive(true);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.Init();
    }
}
