/*
 * Runs the intro scene's one-time startup and shows the start buttons when it is done. OnInit
 * steps through game-service login, billing setup, CSV and storage loading and ad requests while
 * advancing the loading bar. Callbacks set m_IsLoginCB and m_IsBillingCB, and Update polls these
 * together with the static g_IsLoaded until all three are true. g_IsLoaded survives scene reloads,
 * so a later visit skips OnInit and marks both callbacks done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public class PSceneIntro : MonoBehaviour
{

    // 소리 볼륨 조절 - Label
    public GameObject goButtons;
    public Animator animatorButton;
    public UILabel uiLabelDesc;
    public UILabel uiLabelVer;

    public GameObject goWaiting;

    [Header("Loading Progress")]
    public UIProgressBar _LoadingBar;
    public Animator animatorProgress;

    static bool g_IsLoaded = false;
    bool m_IsLoginCB = false;
    bool m_IsBillingCB = false;

    /// <summary>
    /// Counts finished achievement loads; OnInit waits until it reaches 2.
    /// </summary>
    int m_nLoadedAchievement = 0;
    int m_nLoadedFaceBook = 0;

    private Coroutine m_coroutine = null;

    void Start()
    {
        VersionSet();

        GSingletonMono<GIgawManager>.Inst.enabled = true;

        // Mobile runs fullscreen at 60 fps. Other platforms run windowed with -1, Unity's
        // platform-default frame rate.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Screen.fullScreen = true;
            Application.targetFrameRate = 60;
        }
        else
        {
            Screen.fullScreen = false;
            Application.targetFrameRate = -1;
        }

        GSingletonMono<GVBNotificationManager>.Inst.enableRemote = true;
        GSingletonMono<GVBNotificationManager>.Inst.RegisterNotificationTypes(VoxelBusters.NativePlugins.NotificationType.Alert);

        GSingletonMono<PEscapeManager>.Inst.enabled = true;
        GSingletonMono<FBAdsManager>.Inst.enabled = true;

        if (!g_IsLoaded)
        {
            m_coroutine = StartCoroutine(OnInit());
        }
        else
        {
            m_IsLoginCB = true;
            m_IsBillingCB = true;

            // Returning visits jump straight to a full bar and play the finished-loading
            // animation.
            _LoadingBar.value = 1f;
            animatorProgress.SetTrigger("FN_Loading");
        }
    }

    void Update()
    {
        // Polls every frame until all three flags hold, then disables itself so the buttons are
        // set up once.
        if( true == g_IsLoaded &&
            true == m_IsLoginCB &&
            true == m_IsBillingCB )
        {
            goButtons.SetActive(true);
            uiLabelDesc.text = Localization.Get("Intro_Greeting");

            enabled = false;
        }

    }

    public void OnClickStart()
    {
        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("ClickStart");
        goWaiting.SetActive(true);
        SceneManager.LoadScene("Map");
    }

    public void OnChangeLang()
    {
        GSingletonMono<IntroUIManager>.Inst.uiChangeLanguage.gameObject.SetActive(true);
    }

    #region System

    IEnumerator OnInit()
    {
        yield return new WaitForSeconds(0.1f);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        _LoadingBar.value += 0.2f;
        yield return null;

        GSingletonMono<GVBGameServicesManager>.Inst.Login(OnGameServieLoginCB, 10);
        uiLabelDesc.text = Localization.Get("IntroMsg1");
        _LoadingBar.value += 0.2f;
        yield return null;

        // 최초 로딩 포션을 조절함.
        while (2 > m_nLoadedAchievement)
        {
            // Either both achievement callbacks or a failed login bring the count to 2. Until
            // OnGameServieLoginCB has run, this loop yields every frame.
            yield return null;
        }


        GSingletonMono<GVBBillingManager>.Inst.Init(OnBillingCB, 10);
        yield return null;

        //sheet 파일이 새로받아졌다면 다시 로드로 그외에는 기본 데이터 로드
        while (GSingletonMono<PCsvManager>.Inst.csv.Load())
        {
            // Each true result from Load costs one frame; the coroutine moves on once Load returns
            // false.
            uiLabelDesc.text = Localization.Get("IntroMsg2");
            yield return null;
        }
        _LoadingBar.value += 0.2f;

        GSingletonMono<PStorage>.Inst.Load();
        uiLabelDesc.text = Localization.Get("IntroMsg3");
        _LoadingBar.value += 0.2f;
        yield return null;

        GSingletonMono<PWorldMapManager>.Inst.enabled = true;
        yield return null;

        GSingletonMono<GAdmobManager>.Inst.RequestAds();
        uiLabelDesc.text = Localization.Get("IntroMsg4");
        _LoadingBar.value += 0.2f;
        yield return null;

        VersionSet();

        _LoadingBar.value += 0.2f;
        yield return null;

        // The bar gets six 0.2 steps, one more than needed to reach 1, so float rounding in the
        // sum does not stop this check from passing.
        if (_LoadingBar.value >= 1)
        {
            animatorProgress.SetTrigger("FN_Loading");
        }

        m_coroutine = null;
        // Set last, so Update shows the buttons only after every step above has run.
        g_IsLoaded = true;
    }

    void VersionSet()
    {
        uiLabelVer.text = string.Format("ver. {0}", Application.version);
    }

    void OnGameServieLoginCB(bool success, string error)
    {
        // Set on failure too, so a failed login does not block the buttons.
        m_IsLoginCB = true; ;

        if (true == success)
        {
            //업적 정보 로딩 success -> failed, error
            GSingletonMono<GVBGameServicesManager>.Inst.LoadAchievements(OnGameServieLoadAchievementsCB);
            // Both loads share one callback, so the count reaches 2 only after each has reported;
            // the callback's error flag is not checked.
            GSingletonMono<GVBGameServicesManager>.Inst.LoadAchievementDescriptions(OnGameServieLoadAchievementsCB);

            GSingletonMono<GIgawManager>.Inst.SetUserID(NPBinding.GameServices.LocalUser.Identifier);
        }

        else
        {
            m_nLoadedAchievement = 2; // false 이므로 넘겨주기 위해서.

            // Without a game-services user, SetUserID falls back to the device's unique
            // identifier.
            GSingletonMono<GIgawManager>.Inst.SetUserID(SystemInfo.deviceUniqueIdentifier);
        }
    }

    void OnGameServieLoadAchievementsCB(bool error)
    {
        m_nLoadedAchievement++;
    }

    void OnBillingCB(bool success)
    {
        m_IsBillingCB = true;
    }

    void OnFaceBookCB(string error, bool IsCancelled)
    {
        m_nLoadedFaceBook++;
    }

    void OnFaceBookLoginCB(string error, bool IsCancelled)
    {
        // Cancellation or any non-empty error marks the connect-check popup as failed; the popup
        // is shown in both cases.
        if (true == IsCancelled || false == string.IsNullOrEmpty(error))
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupFBConnectCheck.success = false;
        }
        else
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupFBConnectCheck.success = true;
        }

        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupFBConnectCheck.gameObject.SetActive(true);
    }

    void OnTapJoyInitSDKCB(bool error)
    {
        if (error)
        {
            Debug.Log("TapJoy Init SDK Error");
        }
    }

    #endregion

}
