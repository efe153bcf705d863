/*
 * Shows an ad when the scene starts and loads the Map scene once the ad ends. It shows a rewarded
 * ad when PPlayManager.requestAds is set, and an interstitial otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PSceneAdmob : MonoBehaviour
{
    int rndNum = 0;

    void Start()
    {
        // Range with int bounds excludes the maximum, so this is 1 or 2.
        rndNum = UnityEngine.Random.Range(1, 3);

        if (GSingletonMono<PPlayManager>.Inst.requestAds)
        {
            RequestRewardAds();
        }
        else
        {
            GSingletonMono<GAdmobManager>.Inst.ShowInterstitial(OnAdmobCompleteCB);
        }
    }

    /// <summary>
    /// The error flag is ignored, so Map loads either way.
    /// </summary>
    void OnAdmobCompleteCB(bool error)
    {
        SceneManager.LoadScene("Map");
    }

    IEnumerator OnNextScene()
    {
        yield return new WaitForSeconds(0.1f);

        OnAdmobCompleteCB(false);
    }

    void RequestRewardAds()
    {
        GSingletonMono<GAdmobManager>.Inst.ShowRewardAd(OnAdsCompleteCB);
    }

    void OnAdsCompleteCB(bool error, int nRewardQty)
    {
        // requestAds is cleared on both outcomes, and a failed rewarded ad falls back to an
        // interstitial.
        if (!error)
        {
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
            SceneManager.LoadScene("Map");
        }
        else
        {
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
            GSingletonMono<GAdmobManager>.Inst.ShowInterstitial(OnAdmobCompleteCB);
        }
    }
}
