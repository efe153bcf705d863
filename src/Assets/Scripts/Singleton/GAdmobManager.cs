// Stands in for the ad network (none is named in the code): banner, rewarded and interstitial ads are kept here.
using UnityEngine;

public class GAdmobManager : GSingletonMono<GAdmobManager>
{
    #region Parameter
    public delegate void funcReward(bool error, int nRewardQty);
    public delegate void funcInterstitial(bool error);

    const float AD_LOAD_SEC = 5f;     // 광고를 다시 받는 시간

    /// <summary>
    /// Starts false, so ShowRewardAd reports an error until RequestAds has run once.
    /// </summary>
    bool m_IsReadyReward = false;
    #endregion

    public void ShowBanner()
    {
        Debug.Log("Ads: banner shown");
    }

    public void HideBanner()
    {
        Debug.Log("Ads: banner hidden");
    }

    public void RequestAds()
    {
        // Drops any pending scheduled call so that a manual request does not run twice.
        this.CancelInvoke("RequestAds");
        m_IsReadyReward = true;
    }

    public bool IsReadyReward()
    {
        return m_IsReadyReward;
    }

    // 보상 광고: 준비된 광고를 다 보면 1개 보상, 다음 광고는 AD_LOAD_SEC 후 준비됨
    public void ShowRewardAd(funcReward onCallback)
    {
        // The callback always runs before returning. With no ad ready it gets error true and
        // quantity 0.
        bool error = !m_IsReadyReward;
        if (!error)
        {
            m_IsReadyReward = false;
            Debug.Log("Ads: reward ad watched");
            this.Invoke("RequestAds", AD_LOAD_SEC);
        }

        if (null != onCallback) onCallback(error, error ? 0 : 1);
    }

    public void ShowInterstitial(funcInterstitial onCallback)
    {
        Debug.Log("Ads: interstitial shown");
        if (null != onCallback) onCallback(false);
    }
}
