/*
 * A single stage node on the world map. Awake finds optional child parts by name (road sprites,
 * lock decoration, reward marker, level label and stage button sprite) and adds a UIButtonMessage
 * that calls OnClickStage. SetClear swaps in a clear or rating prefab and toggles the lock or road
 * children. OnClickStage checks hearts, navigation movement, lock state and progress before
 * opening the level popup. Nodes that have a lock decoration act as lock gates: their number label
 * is never written and clearing them uses the release prefab.
 */
using UnityEngine;

public class PUIStage : PUIBase
{
	// == Inspector Data ==

	// == Private Data
	private Transform		m_tmCache		   = null;
	private Transform		m_tmRoadUnclear	   = null;
	private Transform		m_tmRoadClear	   = null;
	/// <summary>
	/// Whether this child exists decides whether the node is a lock gate, which changes the
	/// behavior of stageID, SetClear and the road toggles.
	/// </summary>
	private Transform		m_tmLocked		   = null;
	private UILabel			m_uiLablNum		   = null;
	private int             m_nStageID		   = 0;
	private UISprite[]	    m_uiSpriteChild    = null;
	private UILabel[]		m_uiLabelChild	   = null;
	private UISprite        m_uiStageButton    = null;
	private GameObject		m_goClear    = null;
	private Animator		m_animatorClear    = null;
	private bool            m_IsClear		   = false;

	// Public Data..
	public string			id				{ get; set; }
	public Vector3			pos				{ get; set; }
	public int				stageIndex		{ get; set; }
	public bool				lockStage		{ get; set; }
	public bool				reward			{ get; set; }

	/// <summary>
	/// Toggles only the renderers of the UISprite and UILabel children gathered in Awake. Before
	/// Awake both arrays are null and setting this does nothing.
	/// </summary>
	public bool visible
	{
		set
		{
			if (null != m_uiSpriteChild)
			{
				for (int i = 0; i < m_uiSpriteChild.Length; i++)
				{
					m_uiSpriteChild[i].enabled = value;
				}
			}

			if(null != m_uiLabelChild)
			{
				for (int i = 0; i < m_uiLabelChild.Length; i++)
				{
					m_uiLabelChild[i].enabled = value;
				}
			}
		}
	}

	public Transform tmCache
	{
		get { if (null == m_tmCache) m_tmCache = transform; return m_tmCache;  }		
	}

	public int stageID
	{
		get { return m_nStageID; }
		set 
		{
			m_nStageID = value;
			// The number is written only on non-lock nodes, and only once Awake has found the
			// label. Setting stageID earlier stores the value without updating the text.
			if (null != m_uiLablNum && null == m_tmLocked)
			{
				m_uiLablNum.text = m_nStageID.ToString();
			}
		}
	}

	// Life Cycl...
	#region Private Methods...
	// Use this for initialization. Called by Unity Event Function.
	public override void Awake()
	{
		base.Awake();

		m_tmRoadUnclear	  = tmCache.Find("Sprite (Road) D");
		m_tmRoadClear	  = tmCache.Find("Sprite (Road)");
		m_tmLocked		  = tmCache.Find("Stage Lock (Deco)");
		// The reward flag comes only from whether a "Reward Level" child exists at Awake.
		if (null != tmCache.Find("Reward Level"))
		{
			reward = true;
		}
		else
		{
			reward = false;
		}

		Transform tmLabel = tmCache.Find("Label (Level)");
		if (null != tmLabel)
		{
			m_uiLablNum = tmLabel.gameObject.GetComponent<UILabel>();
		}
		
		// Unity's GetComponentsInChildren includes this object's own components and skips inactive
		// children by default.
		m_uiSpriteChild = GetComponentsInChildren<UISprite>();
		m_uiLabelChild  = GetComponentsInChildren<UILabel>();
		for (int i = 0; i < m_uiSpriteChild.Length; i++) 
		{
			if (m_uiSpriteChild[i].name.Equals("Sprite (StageBtn)"))
			{
				m_uiStageButton = m_uiSpriteChild[i];
				break;
			}
		}

		// Added at runtime in every Awake, so the stage prefab needs no click wiring of its own.
		UIButtonMessage uiBtnMsg         = gameObject.AddComponent<UIButtonMessage>();
		uiBtnMsg.target       = gameObject;
		uiBtnMsg.functionName = "OnClickStage";
	}


	#endregion Private Methods...

	#region Public Methods ...
	public void SetClear(int nClear, bool IsAnimation)
	{
		// Any nClear above 0 counts as cleared. On a normal node nClear also picks the rating
		// prefab, so 2 loads "Level Rating on Map-2".
		m_IsClear = 0 < nClear ? true : false;

		if(m_IsClear)
		{
			if(null != m_goClear)
			{
				// The earlier clear visual is destroyed first, so repeated clear calls keep only
				// one instance.
				Destroy(m_goClear);
			}

			string strCleartype = string.Empty;
			string strCleartypeLast = string.Empty;
			if(null != m_tmLocked)
			{
				strCleartype = "Prefabs/Worldmap/Level Release on Map";
				strCleartypeLast = "MapObj Stay";
					
			}
			else
			{
				strCleartype = "Prefabs/Worldmap/Level Rating on Map-" + nClear;
				strCleartypeLast = "Level Rating on Map (Stay)";
			}

			if (null != (m_goClear = Instantiate(Resources.Load(strCleartype)) as GameObject))
			{
				Transform tmClear	  = m_goClear.transform;
				tmClear.parent		  = tmCache;
				tmClear.localPosition = Vector3.zero;
				tmClear.localRotation = Quaternion.identity;
				tmClear.localScale    = Vector3.one;

				if (null != (m_animatorClear = m_goClear.GetComponentInChildren<Animator>()))
				{
					// When IsAnimation is false, the stay trigger is set at once. When it is true,
					// the animator is left in its default state.
					if(false == IsAnimation)
						m_animatorClear.SetTrigger(strCleartypeLast);
				}
			}

			// The button sprite changes only on a clear. An uncleared call does not set it back.
			m_uiStageButton.spriteName = "StageButton";
		}

		// Also runs for nClear 0, which re-shows the lock or the unclear road while any earlier
		// clear prefab stays in place.
		if (null != m_tmLocked)
		{
			m_tmLocked.gameObject.SetActive(!m_IsClear);
		}
		else
		{
			if (null != m_tmRoadUnclear)
			{
				m_tmRoadUnclear.gameObject.SetActive(!m_IsClear);
			}
			if (null != m_tmRoadClear)
			{
				m_tmRoadClear.gameObject.SetActive(m_IsClear);
			}
		}
	}

	public void OnClickStage()
	{
		// The heart check comes first, so with zero hearts the heart shop opens even for locked or
		// future stages.
		if (0 >= GSingletonMono<PUserManager>.Inst.Heart)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.gameObject.SetActive(true);
			return;
		}

		if(GSingletonMono<PWorldMapManager>.Inst.naviMoving) return;

		// A locked stage opens the locked popup only when it is the current stage; other locked
		// stages ignore the click.
		if(lockStage)
		{
            if (GSingletonMono<PWorldMapManager>.Inst.nowStageIndex == stageIndex) {
                GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevelLocked.Init(m_nStageID);
            }
			return;
		}
		// Stages past the current index ignore clicks. For example, with nowStageIndex 5, a stage
		// with stageIndex 6 returns here.
		if(GSingletonMono<PWorldMapManager>.Inst.nowStageIndex < stageIndex) return;

		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel.Init(stageID, stageIndex, reward);
	}
	#endregion Public Methods...
}
