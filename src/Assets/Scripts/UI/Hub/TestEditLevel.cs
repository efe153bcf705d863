/*
 * Debug panel whose buttons grant hearts, berries and clovers, mark stages cleared, open the
 * restore popup and fire banner, interstitial and reward ads. Start shows the panel only while the
 * saved restoreNum count is below 12.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class TestEditLevel : PUIBase
{
    public GameObject restorePopup;

    void Start()
    {
        print("Current clover = " + GSingletonMono<PUserManager>.Inst.Clover);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows the panel.
        if (PlayerPrefs.GetInt("restoreNum") < 12)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void OnAppLovin()
    {
    }

    public void OnClickHeart()
    {
        GSingletonMono<PUserManager>.Inst.Heart += 20;
    }

    public void OnClickBerry()
    {
        GSingletonMono<PUserManager>.Inst.Berry += 50;
    }

    public void OnClickClover()
    {
        GSingletonMono<PUserManager>.Inst.Clover += 50;
        print("Current clover = " + GSingletonMono<PUserManager>.Inst.Clover);
    }

    public void OnClearLevel()
    {
        // Clears five stages in a row. Each pass plays the current stage, records a random grade
        // from 1 to 3 (the int Random.Range excludes 4), advances nowStageIndex and then calls
        // Init.
        for (int i = 0; i < 5; i++)
        {
            GSingletonMono<PWorldMapManager>.Inst.playStageIndex = GSingletonMono<PWorldMapManager>.Inst.nowStageIndex;
            GSingletonMono<PWorldMapManager>.Inst.UpdateStageClearGrade(GSingletonMono<PWorldMapManager>.Inst.GetStageID(GSingletonMono<PWorldMapManager>.Inst.playStageIndex), UnityEngine.Random.Range(1, 4));
            GSingletonMono<PWorldMapManager>.Inst.nowStageIndex++;
            GSingletonMono<PWorldMapManager>.Inst.Init();
        }
    }

    public void OnRetore()
    {
        restorePopup.gameObject.SetActive(true);
    }

    public void OnBannerShow()
    {
        GSingletonMono<GAdmobManager>.Inst.ShowBanner();
    }
    public void OnHideBanner()
    {
        GSingletonMono<GAdmobManager>.Inst.HideBanner();
    }
    public void OnInterstitialShow()
    {
        GSingletonMono<GAdmobManager>.Inst.ShowInterstitial(OnAdmobCompleteCB);
    }
    public void OnRewardShow()
    {
        GSingletonMono<GAdmobManager>.Inst.ShowRewardAd(OnAdsRewardCompleteCB);
    }
    /// <summary>
    /// Both branches clear requestAds, so success and error end the ad request the same way; the
    /// reward callback below behaves the same.
    /// </summary>
    void OnAdmobCompleteCB(bool error)
    {
        if (error == false)
        {
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
        }
        else
        {
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
        }
    }
    void OnAdsRewardCompleteCB(bool error, int nRewardQty)
    {
        if (error == false)
        {
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
        }
        else
        {
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
        }
    }
}
