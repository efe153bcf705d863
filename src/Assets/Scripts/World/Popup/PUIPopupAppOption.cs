/*
 * Options popup whose toggles mirror PUserManager's music, sound and push settings, and whose
 * buttons open achievements, the leaderboard, cloud load and save, language, coupon and external
 * pages. While enabled it sits on PEscapeManager's stack with OnClose and shows a banner ad, and
 * OnDisable undoes both. Game-service actions share one pattern: when not signed in, the action
 * stores itself in m_callbackLogin and starts a login, and OnGameServieLoginCB reruns it on
 * success. Cloud actions show the cloud service popup in the Proceed state and let OnCloudCB
 * switch it to Success or Fail.
 */
using UnityEngine;

public class PUIPopupAppOption : PUIBase
{
    public UIToggle toggleMusic      ;                     
    public UIToggle toggleSound      ;                     
    public UIToggle togglePush       ;                     
    public UILabel  gameVersion      ;                     

    /// <summary>
    /// Action to retry after a successful login. Each unauthenticated request overwrites it and
    /// nothing here clears it, so a later successful login reruns the most recent one.
    /// </summary>
    System.Action m_callbackLogin                       ;                     

    public PUIPopupAppOption()
    {   
    }

    public override void Awake()
    {
        // The version label is filled before base.Awake runs, then each toggle is set from
        // PUserManager's stored value.
        gameVersion.text = "ver. " + Application.version;
        base.Awake();

        ShowMusic();
        ShowSound();
        ShowPush();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
        GSingletonMono<GAdmobManager>.Inst.ShowBanner();
    }

    void OnDisable()
    {
        GSingletonMono<GAdmobManager>.Inst.HideBanner();
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    void ShowMusic()
    {
        // The toggles read as on while audio plays, so the stored mute flags are inverted here and
        // in the toggle handlers.
        toggleMusic.value = !GSingletonMono<PUserManager>.Inst.bgmMute;
    }

    void ShowSound()
    {
        toggleSound.value = !GSingletonMono<PUserManager>.Inst.sfxMute;
    }

    void ShowPush()
    {
        togglePush.value = GSingletonMono<PUserManager>.Inst.push;
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    public void OnMusicToggle()
    {
        GSingletonMono<PUserManager>.Inst.bgmMute = ! toggleMusic.value;
        // Re-reading from PUserManager keeps the toggle matching whatever the setter actually
        // stored.
        ShowMusic();
    }

    public void OnSoundToggle()
    {
        GSingletonMono<PUserManager>.Inst.sfxMute = !toggleSound.value;
        ShowSound();
    }

    public void OnPushToggle()
    {
        GSingletonMono<PUserManager>.Inst.push = togglePush.value;
        // Turning push on asks PUserManager, PLabManager and PBattleZoneManager to schedule their
        // notifications; turning it off removes all of them through GVBNotificationManager.
        if (GSingletonMono<PUserManager>.Inst.push)
        {
            GSingletonMono<PUserManager>.Inst.Notification();
            GSingletonMono<PLabManager>.Inst.Notification();
            GSingletonMono<PBattleZoneManager>.Inst.Notification();
            GSingletonMono<GIgawManager>.Inst.retention("PushToggleOn");
        }
        else
        {
            GSingletonMono<GVBNotificationManager>.Inst.RemoveAll();
            GSingletonMono<GIgawManager>.Inst.retention("PushToggleOff");
        }
    }

    public void OnAchivement()
    {
        if(!GSingletonMono<GVBGameServicesManager>.Inst.authenticated)
        {
            m_callbackLogin = OnAchivement;
            GSingletonMono<GVBGameServicesManager>.Inst.Login(OnGameServieLoginCB);
            return;
        }        
         
        GSingletonMono<GVBGameServicesManager>.Inst.ShowAchievementsUI();
    }

    public void OnLeaderBoard()
    {
        if(!GSingletonMono<GVBGameServicesManager>.Inst.authenticated)
        {
            m_callbackLogin = OnLeaderBoard;
            GSingletonMono<GVBGameServicesManager>.Inst.Login(OnGameServieLoginCB);
            return;
        }
        // Opens the leaderboard with the global ID Leaderboard over the all-time scope.
        GSingletonMono<GVBGameServicesManager>.Inst.ShowLeaderboardUIWithGlobalID("Leaderboard", VoxelBusters.NativePlugins.eLeaderboardTimeScope.ALL_TIME);
    }

    public void OnShare()
    {
    }

    public void OnLeaderBoardDonPush()
    {
    }

    public void OnGoFBPage()
    {
        Application.OpenURL("https://www.facebook.com/pg/examplegame/posts/?ref=page_internal");
    }

    public void OnGoPrivacyPolicy()
    {
        Application.OpenURL("http://www.game-studio.example/privacy-policy");
    }

    public void OnChangeLang()
    {
        GSingletonMono<IntroUIManager>.Inst.uiChangeLanguage.gameObject.SetActive(true);
    }

    public void OnClickHungryCoupon()
    {
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupInputHungryCoupon.gameObject.SetActive(true);
    }

    public void LoadCloud()
    {
        // Retention is logged before the sign-in check, so a load retried after login logs it
        // twice.
        GSingletonMono<GIgawManager>.Inst.retention("ClickLoadCloud");
        if (!GSingletonMono<GVBGameServicesManager>.Inst.authenticated)
        {
            m_callbackLogin = LoadCloud;
            GSingletonMono<GVBGameServicesManager>.Inst.Login(OnGameServieLoginCB);
            return;
        }

        // Type and state are set before the popup is activated, so they are in place when it is
        // enabled.
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.type = PUIPopupCloudService.E_TYPE.Load;
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.state = PUIPopupCloudService.E_STATE.Proceed;
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.gameObject.SetActive(true);
        GSingletonMono<PStorage>.Inst.LoadCloud(OnCloudCB);
    }

    public void SaveCloud()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickSaveCloud");
        if (!GSingletonMono<GVBGameServicesManager>.Inst.authenticated)
        {
            m_callbackLogin = SaveCloud;
            GSingletonMono<GVBGameServicesManager>.Inst.Login(OnGameServieLoginCB);
            return;
        }

        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.type = PUIPopupCloudService.E_TYPE.Save;
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.state = PUIPopupCloudService.E_STATE.Proceed;
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.gameObject.SetActive(true);
        GSingletonMono<PStorage>.Inst.SaveCloud(OnCloudCB);
    }

    void OnCloudCB(bool success)
    {
        if(success)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.state = PUIPopupCloudService.E_STATE.Success;
        }
        else
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.state = PUIPopupCloudService.E_STATE.Fail;
        }
        // Activating the popup again brings it back if it was closed while the request ran.
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCloudService.gameObject.SetActive(true);
    }

    void OnGameServieLoginCB(bool success, string error)
    {
        // A failed login does nothing and leaves m_callbackLogin set.
        if(success && m_callbackLogin != null)
        {
            m_callbackLogin();
        }
    }

    public void OnQuit()
    {
        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("QuitAtWorldmap");
        // Leaves the world map by loading the Intro scene.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
    }
}
