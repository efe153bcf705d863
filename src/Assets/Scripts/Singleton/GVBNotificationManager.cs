/*
 * Wraps NPBinding.NotificationService for the game. It clears existing notifications on Awake and
 * whenever the app resumes. It switches remote registration on or off through enableRemote and
 * switches it off on quit. Local notifications are scheduled by building a
 * CrossPlatformNotification in _CreateNotification and passing it to _Add. The returned ID is what
 * Remove cancels. While the component is enabled it subscribes handlers to the service's launch,
 * receive and registration events; all of them are empty.
 */
using UnityEngine;
using System.Collections;
using VoxelBusters.NativePlugins;

public class GVBNotificationManager : GSingletonMono<GVBNotificationManager> {
	#region Parameter
    /// <summary>
    /// Starts false, so the first assignment of true registers for remote notifications, and
    /// assigning false first does nothing.
    /// </summary>
    bool m_IsEnableRemote = false;

    /// <summary>
    /// Write-only. Assigning the value it already holds makes no service call.
    /// </summary>
    public bool enableRemote
	{
		set
		{
			if( m_IsEnableRemote != value )
			{
				// Branches on the old value. Because the new value differs from it, old false
				// means a register request and old true means an unregister request.
				if (!m_IsEnableRemote)
                {
					NPBinding.NotificationService.RegisterForRemoteNotifications();
                }
                else
                {
					NPBinding.NotificationService.UnregisterForRemoteNotifications();
                }

                // Updated as soon as the request is made. The flag reflects what was requested,
                // not whether registration later succeeded.
                m_IsEnableRemote = value;
			}
		}
	}
	#endregion

    public override void Awake()
    {
        base.Awake();
        // 이전의 Notify를 제거함
        NPBinding.NotificationService.ClearNotifications();
    }

	/// <summary>
	/// Clears only on resume. Going into pause leaves notifications in place.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if( !pause )
		{
			// Remove cached notifications
			NPBinding.NotificationService.ClearNotifications();
		}
	}
    void OnApplicationQuit()
    {
		// Goes through the setter, so an unregister call is made only if remote was turned on
		// earlier.
		enableRemote = false;
    }

    void OnEnable()
    {
        // Paired with the removals in OnDisable, so each enable adds one subscription and a
        // disabled component stops receiving events.
        NotificationService.DidFinishRegisterForRemoteNotificationEvent       += DidFinishRegisterForRemoteNotificationEvent;
        NotificationService.DidLaunchWithLocalNotificationEvent               += DidLaunchWithLocalNotificationEvent;
        NotificationService.DidLaunchWithRemoteNotificationEvent              += DidLaunchWithRemoteNotificationEvent;
        NotificationService.DidReceiveLocalNotificationEvent                  += DidReceiveLocalNotificationEvent;
        NotificationService.DidReceiveRemoteNotificationEvent                 += DidReceiveRemoteNotificationEvent;
    }

    void OnDisable()
    {
        NotificationService.DidFinishRegisterForRemoteNotificationEvent       -= DidFinishRegisterForRemoteNotificationEvent;
        NotificationService.DidLaunchWithLocalNotificationEvent               -= DidLaunchWithLocalNotificationEvent;
        NotificationService.DidLaunchWithRemoteNotificationEvent              -= DidLaunchWithRemoteNotificationEvent;
        NotificationService.DidReceiveLocalNotificationEvent                  -= DidReceiveLocalNotificationEvent;
        NotificationService.DidReceiveRemoteNotificationEvent                 -= DidReceiveRemoteNotificationEvent;
    }

    /// <summary>
    /// 노티파이 추가
    /// </summary>
    /// <param name="_icon">아이콘 이름</param>
    /// <param name="_sound">사운드 이름</param>
    /// <param name="_title">큰 제목</param>
    /// <param name="_text">냏용 즉석 메세지</param>
    /// <param name="_alertBody">노티의 내용</param>
    /// <returns>id가 리턴됨</returns>
    public string Add(string _icon, string _sound, string _title, string _text, string _alertBody, string _data, long _fireAfterSec)
    {
		// Always passes NONE as the repeat interval, so every notification added here fires once.
		return _Add(_CreateNotification(_icon, _sound, _title, _text, _alertBody, _data, _fireAfterSec, eNotificationRepeatInterval.NONE));
    }

	/// <summary>
	/// 노티파이 제거
	/// </summary>
	/// <param name="_notificationID">노티 아이디</param>
	public void Remove(string _notificationID)
	{
		// Takes the ID returned by Add.
		NPBinding.NotificationService.CancelLocalNotification(_notificationID);
	}

	/// <summary>
	/// 모든 노티파이 제거
	/// </summary>
	public void RemoveAll()
	{
		NPBinding.NotificationService.CancelAllLocalNotification();
	}

	/// <summary>
	/// 노티파이 타입 등록
	/// </summary>
	/// <param name="_notificationTypes">타입</param>
	public void RegisterNotificationTypes(NotificationType _notificationTypes)
	{
		NPBinding.NotificationService.RegisterNotificationTypes(_notificationTypes);
	}

	/// <summary>
	/// 현재 등록된 노티 타입 리턴 
	/// </summary>
	public NotificationType EnabledNotificationTypes()
	{
		return NPBinding.NotificationService.EnabledNotificationTypes();
	}

	/// <summary>
	/// 노티파이 등록
	/// </summary>
	/// <param name="_notification">노티 정보</param>
	/// <returns></returns>
    string _Add(CrossPlatformNotification _notification)
    {
        return NPBinding.NotificationService.ScheduleLocalNotification(_notification);
    }

	/// <summary>
	/// 노티 리턴
	/// </summary>
	/// <param name="_icon">아이콘이름</param>
	/// <param name="_sound">사운드 이름</param>
	/// <param name="_title">큰 문구</param>
	/// <param name="_text">짧은 문구</param>
	/// <param name="_alertBody">본문</param>
	/// <param name="_fireAfterSec">몇초 후에 보여지는지</param>
	/// <param name="_repeatInterval">반복</param>
	/// <returns>CrossPlatformNotification 리턴</returns>
    CrossPlatformNotification _CreateNotification(string _icon, string _sound, string _title, string _text, string _alertBody, string _data, long _fireAfterSec, eNotificationRepeatInterval _repeatInterval)
    {
        // _data is stored under the key "data" so a receive handler can read it back from
        // UserInfo. A null _data is stored as a null value.
        IDictionary userInfo = new System.Collections.Generic.Dictionary<string, string>();
        userInfo["data"] = _data;
        
        // Create iOS specific properties
        CrossPlatformNotification.iOSSpecificProperties _iOSProperties      = new CrossPlatformNotification.iOSSpecificProperties();
        _iOSProperties.HasAction            = true;
        // The iOS alert action reuses _text, the same string used as the Android ticker text.
        _iOSProperties.AlertAction          = _text;

        // Create Android specific properties
        CrossPlatformNotification.AndroidSpecificProperties _androidProperties = new CrossPlatformNotification.AndroidSpecificProperties();
        _androidProperties.ContentTitle     = _title;
        _androidProperties.TickerText       = _text;
        // _icon is used only for the Android large icon. iOS gets no icon value here.
        _androidProperties.LargeIcon        = _icon;

        // FireDate is the local current time plus _fireAfterSec. For example, 3600 schedules it
        // one hour ahead and 0 schedules it for now.
        return new CrossPlatformNotification()
        {
            AlertBody           = _alertBody,                                       // 내용
            FireDate            = System.DateTime.Now.AddSeconds(_fireAfterSec),    // 몇초 후에 보여짐
            RepeatInterval      = _repeatInterval,                                  // 반복 여부
            SoundName           = _sound,                                           // 사운드 이름
			UserInfo			= userInfo,

            // Set platform specific options
            iOSProperties       = _iOSProperties,                                   // iOS 의 경우 속성 추가여부
            AndroidProperties   = _androidProperties,                               // 안드로이드 의 경우  속성 추가여부
        };
    }

    /// <summary>
    /// The launch and receive handlers are empty, so these events reach no game code.
    /// </summary>
    void DidLaunchWithLocalNotificationEvent(CrossPlatformNotification _notification)
    {
    }

    void DidLaunchWithRemoteNotificationEvent(CrossPlatformNotification _notification)
    {
    }

    void DidReceiveLocalNotificationEvent(CrossPlatformNotification _notification)
    {
    }

    void DidReceiveRemoteNotificationEvent(CrossPlatformNotification _notification)
    {

    }

    /// <summary>
    /// The device token and any registration error are discarded here.
    /// </summary>
    void DidFinishRegisterForRemoteNotificationEvent(string _deviceToken, string _error)
    {
    }
}
