using UnityEngine;

public class PRandomAds : MonoBehaviour
{
    public delegate void funcReward(bool error, int nRewardQnt);


    public GameObject adsTalkBubble;



    funcReward      m_callbackReward;



    void Start()
    {
        if(
            GSingletonMono<PWorldMapManager>.Inst.NaviAdsShow
            &&
            GSingletonMono<GAdmobManager>.Inst.IsReadyReward()
        )
        {
            adsTalkBubble.gameObject.SetActive(true);
        }
        else
        {
            adsTalkBubble.gameObject.SetActive(false);
        }
    }

    public void GetBerry()
    {
        GSingletonMono<PWorldMapUIManager>.Inst.uiLoading.gameObject.SetActive(true);
        RequestRewardAds();
    }

    void RequestRewardAds()
    {
#if UNITY_ANDROID || UNITY_IOS

        GSingletonMono<GAdmobManager>.Inst.ShowRewardAd(OnAdsCompleteCB);
#else
        OnAdsCompleteCB(true, 0);
#endif
    }

    void OnAdsCompleteCB(bool error, int nRewardQty)
    {
        if(false == error)
        {
            if(m_callbackReward != null)
            {
                m_callbackReward(false, 0);
            }
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
            adsTalkBubble.gameObject.SetActive(false);
            GSingletonMono<PWorldMapUIManager>.Inst.uiLoading.gameObject.SetActive(false);
            GSingletonMono<GIgawManager>.Inst.firstTimeExperience("GetRandomAdsReward");
            GSingletonMono<GIgawManager>.Inst.retention("GetRandomAdsRewards");

            GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_RANDOMADS
                                                 ,PItemManager.E_TYPE.Berry
                                                 ,1
                                                 ,0);
            GSingletonMono<PWorldMapUIManager>.Inst.uiRandomAdsReward.gameObject.SetActive(true);
        }
        else
        {
            if(m_callbackReward != null)
            {
                m_callbackReward(true, 0);
            }
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
            adsTalkBubble.gameObject.SetActive(false);
            GSingletonMono<PWorldMapUIManager>.Inst.uiLoading.gameObject.SetActive(false);
        }
    }
}
