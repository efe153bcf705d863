/*
 * Roulette popup where a paid spin costs 10 clovers and a free spin is offered once its cooldown
 * has passed. Each spin picks a random roulette entry, triggers its animation and ignores spins
 * and closing until the animation end event calls back; the result popup then opens and the picked
 * item is mailed unless its type is Total. A free spin stores its time in PlayerPrefs, and the
 * next close after it requests a rewarded ad behind a loading screen.
 */
using UnityEngine;

public class PUIPopupRoulette : PUIBase {
    Animator m_animator;
    PAnimationEvent m_aniEvent;

    public UILabel spinClover;
    /// <summary>
    /// Entry chosen by the last spin; read when the animation ends.
    /// </summary>
    PRoulette picked;
    /// <summary>
    /// True from spin start to animation end; blocks spins and closing in between.
    /// </summary>
    bool isPlayAnimation;

    /// <summary>
    /// Set once a free spin's ad is requested, so later openings check the cooldown.
    /// </summary>
    bool isAdsShowed = false;
    /// <summary>
    /// Set by a free spin and consumed by the next close, which then requests the ad.
    /// </summary>
    bool freeRequested;
    public GameObject freeSpin;

    public delegate void funcReward(bool error, int nRewardQnt);
    funcReward m_callbackReward;


    GameObject m_adsLoad;
    public GameObject adsLoading
    {
        get
        {
            if(m_adsLoad == null)
                m_adsLoad = Resources.Load("Prefabs/Popup/Loading") as GameObject;
            return m_adsLoad;
        }
    }

    Transform upperPopup;
    GameObject loading;

    public Transform tmPopupUpper
    {
        get
        {
            if(upperPopup == null)
                upperPopup = GameObject.Find("Panel (Popup upper)/Popup").transform;
            return upperPopup;
        }
    }
    
    /// <summary>
    /// Free spin cooldown in seconds.
    /// </summary>
    int activeTime = 120;
    public Animator animator
    {
        get
        {
            if (null == m_animator)
            {
                m_animator = this.GetComponentInChildren<Animator>();
            }
            return m_animator;
        }
    }
    public PAnimationEvent aniEvent
    {
        get
        {
            if (null == m_aniEvent)
            {
                m_aniEvent = this.GetComponentInChildren<PAnimationEvent>();
                // Hooks the animation end event the first time the component is fetched; Awake
                // reads this property so the hook is in place before any spin.
                m_aniEvent.cbEnd = this.OnEndAnimation;
            }
            return m_aniEvent;
        }
    }
    public override void Awake()
    {
        base.Awake();
        aniEvent.enabled = true;
    }
    public override void OnEnable() {
        base.OnEnable();
        // The displayed cost matches the 10 clovers OnSpin takes.
        spinClover.text = string.Format("[b]-{0}[/b]", 10);
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnClose");

        // With no stored time and no ad shown yet, the free spin button keeps its current state.
        if (isAdsShowed || PlayerPrefs.HasKey("freeSpinTime"))
        {
            CheckTime();
        }

    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
    }
    public void OnFreeSpin()
    {
        if(isPlayAnimation)
            return;
        // Offline, the free spin is refused and the no-response popup opens instead.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNoResponse.gameObject.SetActive(true);
        }
        else
        {
            freeSpin.gameObject.SetActive(false);
            freeRequested = true;
            // Saves the local time as a string; CheckTime parses it back to measure the cooldown.
            PlayerPrefs.SetString("freeSpinTime", System.DateTime.Now.ToString());
            PlayAni();
        }
    }
    public void OnClose() {
        if (isPlayAnimation)
            return;
        // After a free spin, closing hides the popup, shows the loading screen and requests the
        // rewarded ad.
        if (freeRequested)
        {
            this.gameObject.SetActive(false);
            GSingletonMono<PWorldMapUIManager>.Inst.uiLoading.gameObject.SetActive(true);
            RequestRewardAds();
            freeRequested = false;
            isAdsShowed = true;
        }
        else 
        {
            this.gameObject.SetActive(false);
        }
    }

    void RequestRewardAds()
    {
        GSingletonMono<GAdmobManager>.Inst.ShowRewardAd(OnAdsCompleteCB);
    }
    /// <summary>
    /// Both outcomes clear the play manager's ad request flag and hide the loading screen; the
    /// error flag only changes what is passed to the callback.
    /// </summary>
    void OnAdsCompleteCB(bool error, int nRewardQty)
    {
        if (!error)
        {
            if (m_callbackReward != null)
                m_callbackReward(false, 0);

            GSingletonMono<PPlayManager>.Inst.requestAds = false;
            GSingletonMono<PWorldMapUIManager>.Inst.uiLoading.gameObject.SetActive(false);
        }
        else
        {
            if (m_callbackReward != null)
                m_callbackReward(true, 0);
            GSingletonMono<PPlayManager>.Inst.requestAds = false;
            GSingletonMono<PWorldMapUIManager>.Inst.uiLoading.gameObject.SetActive(false);
        }
    }
    void CheckTime()
    {
        string startTime = PlayerPrefs.GetString("freeSpinTime");
        System.DateTime last = System.DateTime.Parse(startTime);
        System.TimeSpan diff = System.DateTime.Now - last;
        // A free spin 90 seconds ago is under the 120 second cooldown, so the button stays hidden;
        // from 120 seconds on it shows again.
        if (diff.TotalSeconds < activeTime)
        {
            freeSpin.gameObject.SetActive(false);
        }
        else
        {
            freeSpin.gameObject.SetActive(true);
        }
    }
    public void OnSpin() {
        if (isPlayAnimation) {
            return;
        }
        // Needs at least 10 clovers: 10 spins and leaves 0, while 9 opens the not-enough-clover
        // popup.
        if (9 < GSingletonMono<PUserManager>.Inst.Clover) {
            GSingletonMono<PUserManager>.Inst.Clover -= 10;
            PlayAni();
        } else {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughClover.gameObject.SetActive(true);
        }
    }
    void PlayAni() {
        GSingletonMono<GSoundManager>.Inst.Add("Sounds/Roulette (Spin)", false);

        isPlayAnimation = true;
        picked = GSingletonMono<PCsvManager>.Inst.csvRoulette.GetRandom();
        // The entry's ani value is the animator trigger; the animation end event later calls
        // OnEndAnimation.
        animator.SetTrigger(picked.ani);
    }
    void OnEndAnimation() {
        isPlayAnimation = false;
        ShowResult();
    }
    void ShowResult() {
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRouletteResult.gameObject.SetActive(true);

        string itemName = picked.desc;
        // Picks the name column for the current language; any other language goes to en, so the
        // desc value assigned first is always replaced.
        switch (Localization.language) {
            case "Korean":
                itemName = picked.kr;
                break;
            case "Japanese":
                itemName = picked.jp;
                break;
            case "Chinese":
                itemName = picked.cn;
                break;
            case "Portuguese":
                itemName = picked.br;
                break;
            case "Thai":
                itemName = picked.thai;
                break;

            default:
                itemName = picked.en;
                break;
        }
        // A count above zero shows the got-item view, otherwise the empty view.
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRouletteResult.Init(picked.count > 0, picked.type, itemName, picked.count);

        GSingletonMono<PQuestManager>.Inst.AddCount("Contents", "Spin");

        // Type Total skips mailing; every other type is mailed, even with a count of zero.
        if (picked.type == PItemManager.E_TYPE.Total) {
            return;
        }
        RewardToMailBox();


    }
    void RewardToMailBox() {
        GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_ROULETTE, picked.type, picked.count);
    }
}
