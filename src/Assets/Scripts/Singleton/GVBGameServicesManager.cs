using UnityEngine;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
/// Reference: http://www.voxelbusters.com / NATIVE_PLUGINS.pdf
public class GVBGameServicesManager : GSingletonMono<GVBGameServicesManager>
{
    #region Parameter
	/// <summary>
	/// Filled in Awake from the global IDs in the plugin settings.
	/// </summary>
	List<string> m_listLeaderboard      = new List<string>();
	List<string> m_listAchievement      = new List<string>();
	/// <summary>
	/// Set by CreateLeaderboardWithGlobalID; the score loaders report "error" until then.
	/// </summary>
	Leaderboard m_curLeaderboard        = null;
	/// <summary>
	/// Filled by the load callbacks: achievements keyed by GlobalIdentifier, descriptions keyed by
	/// Identifier.
	/// </summary>
	Dictionary<string, Achievement> m_hashAchievement                   = new Dictionary<string,Achievement>();
	Dictionary<string, AchievementDescription> m_hashAchievementDesc    = new Dictionary<string,AchievementDescription>();

    public delegate void func(bool error);
	func m_onAchievement;
	func m_onAchievementDesc;

	public bool initState = true;

    LocalUser.AuthenticationCompletion  m_onLoginCallback;             // 로그인
    /// <summary>
    /// Seconds before a login is treated as failed; 0 means no timeout.
    /// </summary>
    float m_fTimeOut = 0f;

	public List<string> listLeaderboard
	{
		get { return m_listLeaderboard; }
	}

	public List<string> listAchievement
	{
		get { return m_listAchievement; }
	}

    /// <summary>
    /// Whether or not gamecenter available
    /// </summary>
    public bool available
    {
        get
        {
            return NPBinding.GameServices.IsAvailable();
        }
    }

    public bool authenticated
    {
        get
        {
            return NPBinding.GameServices.LocalUser.IsAuthenticated;
        }
    }
    #endregion

    /// <summary>
    /// Copies the leaderboard and achievement IDs here, since listLeaderboard and listAchievement
    /// expose these lists to callers.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        // 초기 리더보드 id 세팅
		IDContainer[] arrLeaderboard = NPSettings.GameServicesSettings.LeaderboardIDCollection;
		IDContainer[] arrAchievement = NPSettings.GameServicesSettings.AchievementIDCollection;
		for(int i=0; i<arrLeaderboard.Length; ++i)
		{
			m_listLeaderboard.Add(arrLeaderboard[i].GlobalID);
		}

		for(int i=0; i<arrAchievement.Length; ++i)
		{
			m_listAchievement.Add(arrAchievement[i].GlobalID);
		}
    }

	void OnEnable()
	{
		if( 0 == m_listLeaderboard.Count )
		{
		}

		if( 0 == m_listAchievement.Count )
		{
		}
	}

	/// <summary>
	/// Removes the GameServices component from the NPBinding object, if one is present.
	/// </summary>
	public void Reset()
	{
        GameServices gsRoot = NPBinding.Instance.GetComponent<GameServices>();
        if( null != gsRoot )
        {
            Debug.Log("GVBGameServicesManager::Reset GameServices=" + gsRoot);
            Destroy(gsRoot);
        }
    }
    // Login
    public void Login(LocalUser.AuthenticationCompletion onCallback, float fTimeOut = 0)
    {
        // When services are unavailable, the callback runs at once with "error" and no timer
        // starts. The other wrappers below follow the same rule.
        m_fTimeOut = fTimeOut;

        if (!available)
        {
            if( null != onCallback ) onCallback(false, "error");
            return;
        }

        // Only one login callback is held, so a second Login replaces the first and restarts the
        // timer.
        m_onLoginCallback = onCallback;

        // timeout 이벤트 등록
        this.CancelInvoke("OnLoginTimeOut");
        if(0 < m_fTimeOut)  this.Invoke("OnLoginTimeOut", m_fTimeOut);

        NPBinding.GameServices.LocalUser.Authenticate(OnGameServiceLoginCB);
    }

    public void Logout(LocalUser.SignOutCompletion onCallback)
    {
        if (!available)
        {
            if (null != onCallback) onCallback(false, "error");
            return;
        }

        NPBinding.GameServices.LocalUser.SignOut(onCallback);
    }

    public void LoadFriend(LocalUser.LoadFriendsCompletion onCallback)
    {
        if (!available)
        {
            if (null != onCallback) onCallback(null, "error");
            return;
        }

        NPBinding.GameServices.LocalUser.LoadFriends(onCallback);
    }

    public void LoadLocalUser(User.LoadUsersCompletion onCallback)
    {
        if( !available )
        {
            if( null != onCallback) onCallback(null, "error");
            return;
        }

        // Loads only the local user through LoadUsers, as a one-element request.
        string[] arrUserID = new string[] { NPBinding.GameServices.LocalUser.Identifier };
        LoadUsers(arrUserID, onCallback);
    }

    public void LoadUsers(string[] strUserIDList, User.LoadUsersCompletion onCallback)
    {
        if (!available)
        {
            if (null != onCallback) onCallback(null, "error");
            return;
        }

        NPBinding.GameServices.LoadUsers(strUserIDList, onCallback);
    }

    /// <summary>
    /// Lesson 01. Use this method to create object for any leaderboard from code.
    /// After creation, you will be able to use it similar to leaderboards created using plug-in settings.
    /// NOTE : If you wish to create leaderboard without registering it from plug-in settings, you need to make sure global ID matches with the one created on iTunesConnect website (iOS), Google Play developer console (android).
    /// </summary>
    /// <param name="strGID">Global ID.</param>
    /// <param name="nMaxScoreResult">Max score result.</param>
    public Leaderboard CreateLeaderboardWithGlobalID(string strGID, int nMaxScoreResult = 20)
    {
        // Also becomes the current leaderboard for the score loaders. MaxResults caps each load,
        // 20 by default.
        m_curLeaderboard = NPBinding.GameServices.CreateLeaderboardWithGlobalID(strGID);
        m_curLeaderboard.MaxResults = nMaxScoreResult;

        return m_curLeaderboard;
    }


    /// <summary>
    /// Lesson 03. Use this method to load scores from network corresponding to selected scope.
    /// </summary>
    /// <param name="onCallback">On callback.</param>
    public void LoadPlayerCenteredScores(Leaderboard.LoadScoreCompletion onCallback)
    {
        // Fails with "error" when no leaderboard has been created or services are unavailable.
        if( null == m_curLeaderboard || !available )
        {
            if( null != onCallback) onCallback(null, null, "error");
            return;
        }

        // 스코어를 불러오면 됨
        m_curLeaderboard.LoadPlayerCenteredScores(onCallback);
    }

	/// <summary>
	/// Lesson 04. Use this method to load scores from network corresponding to selected scope.
	/// </summary>
	/// <param name="onCallback">On callback.</param>
	public void LoadTopScores(Leaderboard.LoadScoreCompletion onCallback)
	{
        if( null == m_curLeaderboard || !available )
        {
            if( null != onCallback) onCallback(null, null, "error");
            return;
        }

		// 아래 함수를 사용함
		m_curLeaderboard.LoadTopScores(onCallback);
	}

	public void LoadMoreScores(eLeaderboardPageDirection eDirection, Leaderboard.LoadScoreCompletion onCallback)
	{
        if( null == m_curLeaderboard || !available )
        {
            if( null != onCallback) onCallback(null, null, "error");
            return;
        }

        m_curLeaderboard.LoadMoreScores(eDirection, onCallback);
    }

    /// <summary>
    /// Lesson 07. Helper method to report score to leaderboard using its global identifier
    /// </summary>
    /// <param name="strGID">What leaderboard ID to report.</param>
    /// <param name="nScore">What score to report.</param>
    /// <param name="onCallback">What callback to receive.</param>
	public void ReportScoreWithGlobalID(string strGID, long nScore, Score.ReportScoreCompletion onCallback)
	{
        if (!available)
        {
            if (null != onCallback) onCallback(false, "error");
            return;
        }

		NPBinding.GameServices.ReportScoreWithGlobalID(strGID, nScore, onCallback);
	}

    /// <summary>
    /// Lesson 08. Helper method to create achievement from code ( there is no need to create it from plugin inspector when using this method )
    /// </summary>
    /// <param name="strGID">Global identifier.</param>
    public Achievement CreateAchievementWithGlobalID(string strGID)
    {
        return NPBinding.GameServices.CreateAchievementWithGlobalID(strGID);
    }

    /// <summary>
    /// Lesson 09. Call this method to load achievement description (Use Achievement description to get Achievement title,image,criteria etc)
    /// </summary>
    /// <param name="onCallback">On callback.</param>
	public void LoadAchievementDescriptions(func onCallback)
	{
        if (!available)
        {
            // Passes true, meaning error, when services are unavailable. The callbacks below
            // likewise pass true whenever the error text is non-empty.
            if (null != onCallback) onCallback(true);
            return;
        }

		// The callback is held until the response and stays set afterwards.
		m_onAchievementDesc = onCallback;
        NPBinding.GameServices.LoadAchievementDescriptions(OnLoadAchievementDescriptionsCB);
	}

    /// <summary>
    /// Lesson 10. Call this method to load achievement progress
    /// </summary>
    /// <param name="onCallback">On callback.</param>
	public void LoadAchievements(func onCallback)
	{
		if (!available)
        {
            if (null != onCallback) onCallback(true);
            return;
        }

        m_onAchievement = onCallback;
        NPBinding.GameServices.LoadAchievements(OnLoadAchievementsCB);
	}

    /// <summary>
    /// Lesson 11. Helper method to report progress of achievement with global identifier
    /// </summary>
    /// <param name="strGID">What achievement ID to report.</param>
    /// <param name="nPoint">What completed point.</param>
    /// <param name="onCallback">What callback to receive.</param>
	public void ReportProgressWithGlobalID(string strGID, int nPoint, Achievement.ReportProgressCompletion onCallback)
	{
		if (!available)
        {
            if (null != onCallback) onCallback(false, "error");
            return;
        }

        int nNoOfStepsForCompletingAchievement      = NPBinding.GameServices.GetNoOfStepsForCompletingAchievement(strGID);
        // Percent complete: 3 of 12 steps reports 25. A step count of 0 yields infinity, or NaN
        // for 0 points, since the division is done in double.
        double dProgress                            = (nPoint / (double)nNoOfStepsForCompletingAchievement) * 100f;

        NPBinding.GameServices.ReportProgressWithGlobalID(strGID, dProgress, onCallback);
    }

    /// <summary>
    /// 업적을 리턴함
    /// </summary>
    public Achievement FindAchievement(string strGID)
	{
		Achievement achievement = null;
		// Returns null until LoadAchievements has stored this ID.
		if( m_hashAchievement.TryGetValue(strGID, out achievement) ) return achievement;

		return null;
	}

    /// <summary>
    /// Lesson 12. Call this method to open a achievements page,so that user can view his achievements progress.
    /// </summary>
	public void ShowAchievementsUI(GameServices.GameServiceViewClosed onCallback = null)
	{
		if (!available)
        {
            if (null != onCallback) onCallback("error");
            return;
        }

        NPBinding.GameServices.ShowAchievementsUI(onCallback);
	}

    /// <summary>
    /// Lesson 13. Helper method to show default leaderboard UI Controller.
    /// </summary>
    public void ShowLeaderboardUIWithGlobalID(string strGID, eLeaderboardTimeScope eTimeScope, GameServices.GameServiceViewClosed onCallback = null)
    {
		if (!available)
        {
            if (null != onCallback) onCallback("error");
            return;
        }

        NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(strGID, eTimeScope, onCallback);
    }
    #region service login
    /// <summary>
    /// Takes the same path as a failed response, so the callback sees "Game service login time
    /// out".
    /// </summary>
    void OnLoginTimeOut()
    {
        OnGameServiceLoginCB(false, "Game service login time out");
    }

    void OnGameServiceLoginCB(bool success, string error)
    {
        this.CancelInvoke("OnLoginTimeOut");

        // The callback is cleared before it runs. A late response after a timeout, or the reverse,
        // therefore does not call it twice, and the callback may start a new Login.
        LocalUser.AuthenticationCompletion onCallback = m_onLoginCallback;
        m_onLoginCallback = null;
        if( null != onCallback ) onCallback(success, error);
    }
    #endregion

	/// <summary>
	/// Errors are logged and leave the table unchanged; otherwise entries are added or replaced,
	/// never removed.
	/// </summary>
	void OnLoadAchievementDescriptionsCB(AchievementDescription[] _descriptions, string _error)
	{
		if (string.IsNullOrEmpty(_error))
        {
            if( null != _descriptions )
            {
                // Modify your code logic to utilize loaded achievement descriptions.
                for(int i=0; i<_descriptions.Length; ++i)
                {
					m_hashAchievementDesc[_descriptions[i].Identifier] = _descriptions[i];
                }
            }
        }
        else
        {
			Debug.LogError(_error);
        }

        if( null != m_onAchievementDesc ) m_onAchievementDesc(!string.IsNullOrEmpty(_error));
	}
		
	void OnLoadAchievementsCB(Achievement[] _achievements, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			if( null != _achievements )
			{
				// Modify your code logic to utilize loaded achievements.
				for(int i=0; i<_achievements.Length; ++i)
				{
					m_hashAchievement[_achievements[i].GlobalIdentifier] = _achievements[i];
				}
			}
		}
		else
		{
			Debug.LogError(_error);
		}

        if( null != m_onAchievement ) m_onAchievement(!string.IsNullOrEmpty(_error));
	}

	/// <summary>
	/// Static log-only handlers whose signatures match the plugin's completion delegates, for
	/// callers that have no result handling of their own.
	/// </summary>
	public static void OnLoginCB (bool _success, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			if (_success)
			{
				Debug.Log(string.Format("Local user details= {0}.", NPBinding.GameServices.LocalUser));
			}
		}
		else
		{
			Debug.LogError(_error);
		}
	}


	public static void OnLogoutCB (bool _success, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			if (_success)
			{
				Debug.Log("Local user is signed out successfully!");
			}
		}
		else
		{
			Debug.LogError(_error);
		}
	}


	public static void OnLoadFriendCB (User[] _friends, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			if (_friends != null)
			{
				foreach(User eachUser in _friends)
				{
					Debug.Log(eachUser.Name);
				}
			}
		}
		else
		{
			Debug.LogError(_error);
		}
	}


	public static void OnLoadUserCB (User[] _users, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			if (_users != null)
			{
				foreach(User eachUser in _users)
				{
					Debug.Log(eachUser.Name);
				}
			}
		}
		else
		{
			Debug.LogError(_error);
		}
	}


	public static void OnLoadScoresCB (Score[] _scores, Score _localUserScore, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			if (_scores != null)
			{
				int nCnt = _scores.Length;
				Debug.Log(string.Format("Totally {0} score entries were loaded.", nCnt));
				Debug.Log(string.Format("Local user score= {0}.", (_localUserScore == null ? "NULL" : _localUserScore.ToString())));

				for(int i=0; i<nCnt; ++i)
				{
					Debug.Log(string.Format("[Index {0}]: {1}.", i, _scores[i]));
				}
			}
		}
		else
		{
			Debug.LogError(_error);
		}
	}


	public static void OnReportScoresCB (bool _success, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			if (_success)
			{
				Debug.Log("Request to report score to leaderboard finished successfully");
			}
		}
		else
		{
			Debug.LogError(_error);
		}
	}


	public static void OnReportProgressWithGlobalIDCB (bool _status, string _error)
	{
		if (string.IsNullOrEmpty(_error))
		{
			if (_status)
			{
				Debug.Log("Request to report progress of achievement with finished successfully.");
			}
		}
		else
		{
			Debug.LogError(_error);
		}
	}
}
