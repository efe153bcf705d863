/*
 * Shows the battle-zone popup: a fight button, the remaining battle time, a timeline of win and
 * defeat entries, an activity meter, and a randomly chosen pet facing a zombie. OnEnable registers
 * the escape handler and builds the timeline and both characters from the pool. OnDisable returns
 * them to the pool and pops the handler. FixedUpdate polls the battle manager on each step: it
 * refreshes the time label, shows the fight button again once play stops, and rebuilds the
 * timeline when the status count changes. OnFight and OnActivity spend 20 and 10 clovers before
 * starting a battle or raising activity.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// PUIPopupBattleZone
/// </summary>
public class PUIPopupBattleZone : PUIBase
{
	public Transform	tmBtnFight = null;
	public UILabel		lbBattleTime = null;
	public UIGrid       grid = null;
	public PUIBattleZoneActivity bzActivity = null;

    [Header("Clover for Battle")]
    public UILabel cloverForBattle;
    public UILabel cloverForActivity;


    [Header("Battle view counter")]
    public GameObject Infomation;
    /// <summary>
    /// Counts how often the popup has been enabled on this component. From a start of 0, the first
    /// four openings (counter 0 to 3) keep Infomation as it is, and the fifth and later ones hide
    /// it.
    /// </summary>
    public int viewCounter = 0;
    /// <summary>
    /// Status count as of the last MakeNode. FixedUpdate compares it with the manager's count to
    /// spot new results during play.
    /// </summary>
    private int cacheStatusCount = 0;
	private GameObject goPet = null;
	private GameObject goZombie = null;
    /// <summary>
    /// Pooled timeline nodes currently shown, in the order they were added to the grid.
    /// </summary>
    private List<GameObject> listNode = new List<GameObject>();


	public PUIPopupBattleZone() : base()
	{
	}

	override public void Awake()
	{
		base.Awake();

		
	}



	public override void OnEnable()
	{
		base.OnEnable();

		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");

		// Fight is offered only when no battle is playing. The meter shows the manager's activity
		// during play and otherwise 5, the same cap that OnActivity enforces.
		tmBtnFight.gameObject.SetActive(!GSingletonMono<PBattleZoneManager>.Inst.IsPlay);
		bzActivity.SetValue 
        (
			GSingletonMono<PBattleZoneManager>.Inst.IsPlay ?
			GSingletonMono<PBattleZoneManager>.Inst.activity : 5
        );

		MakeNode();
		MakePet();
		MakeZombie();

        // These fixed cost labels match the amounts deducted in OnFight (20) and OnActivity (10).
        cloverForBattle.text = string.Format("-{0}", 20.ToString());
        cloverForActivity.text = string.Format("-{0}", 10.ToString());

        if (viewCounter > 3)
        {
            Infomation.SetActive(false);
        }
        viewCounter++;
    }

	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);

		CleanPets();

		CleanNode();

		GSingletonMono<PBattleZoneManager>.Inst.HideNew();
	}
    
    /// <summary>
    /// Calls Term on win nodes only, then returns every node to the pool and empties the list, so
    /// MakeNode can rebuild from nothing.
    /// </summary>
    private void CleanNode()
    {
        for (int i = 0; i < listNode.Count; ++i)
        {
            PUIBattleZoneWin ui = listNode[i].GetComponent<PUIBattleZoneWin>();
            if (null != ui)
            {
                ui.Term();
            }
            GSingletonMono<GPoolManager>.Inst.Delete(listNode[i]);
        }
        listNode.Clear();
    }

    private void CleanPets()
	{
		if (null != goPet)
		{
			GSingletonMono<GPoolManager>.Inst.Delete(goPet);
			goPet = null;
		}

		if (null != goZombie)
		{
			GSingletonMono<GPoolManager>.Inst.Delete(goZombie);
			goZombie = null;
		}
	}

    /// <summary>
    /// Rebuilds the whole timeline from the manager's statuses. It hands itself to each node's Init
    /// as a callback, so a node can trigger a fresh rebuild.
    /// </summary>
    private void MakeNode()
    {
        CleanNode();

        cacheStatusCount = GSingletonMono<PBattleZoneManager>.Inst.GetStatusCount();
        // Walks from the highest index down, e.g. a count of 3 adds statuses 2, 1, 0 to the grid
        // in that order.
        for (int i = cacheStatusCount - 1; i >= 0; --i)
        {
            PBattleZoneStatus status = GSingletonMono<PBattleZoneManager>.Inst.GetStatus(i);
            string prefabName = "Prefabs/Popup/WorldMap/BattleZone Timeline ";
            if (status.isWin)
            {
                prefabName += "(Win)";
            }
            else
            {
                prefabName += "(Defeat)";
            }

            GameObject goNode = CreateNode(prefabName);
            if (status.isWin)
            {
                var ui = goNode.GetComponent<PUIBattleZoneWin>();
                ui.Init(i, status, MakeNode);
            }
            else
            {
                var ui = goNode.GetComponent<PUIBattleZoneDefeat>();
                ui.Init(i, status, MakeNode);
            }
            listNode.Add(goNode);
        }
		// Lays out the newly parented children; without it the new nodes would not be arranged in
		// the grid.
		grid.Reposition();
    }

    /// <summary>
    /// Takes an instance from the pool under the grid, then re-parents it, zeroes its local
    /// position, sets unit scale and activates it. It logs and returns null if the pool gives
    /// nothing.
    /// </summary>
    private GameObject CreateNode(string prefabName)
    {
        GameObject go = GSingletonMono<GPoolManager>.Inst.Add(prefabName, grid.transform);
        if (null == go)
        {
            Debug.LogError("PUIPopupBattleZone:CreateNode name=" + prefabName);
            return null;
		}
		Transform trans = go.transform;
		trans.parent = grid.transform;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		go.SetActive(true);
        return go;
    }

	public void OnClose()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// With fewer than 20 clovers it only opens the not-enough-clover popup and deducts nothing.
	/// Otherwise it hides the button at once; FixedUpdate shows it again after IsPlay turns false.
	/// </summary>
	public void OnFight()
	{
        if (20 > GSingletonMono<PUserManager>.Inst.Clover)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughClover.gameObject.SetActive(true);
            return;
        }

        GSingletonMono<PUserManager>.Inst.Clover -= 20;
        tmBtnFight.gameObject.SetActive(false);
		GSingletonMono<PBattleZoneManager>.Inst.StartBattle();
	}

	/// <summary>
	/// Works only during play and while activity is below 5. Each successful call costs 10 clovers
	/// and adds one step.
	/// </summary>
	public void OnActivity()
	{
		if (!GSingletonMono<PBattleZoneManager>.Inst.IsPlay)
			return;

		if (GSingletonMono<PBattleZoneManager>.Inst.activity >= 5)
			return;

        if (10 > GSingletonMono<PUserManager>.Inst.Clover)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughClover.gameObject.SetActive(true);
            return;
        }

        GSingletonMono<PUserManager>.Inst.Clover -= 10;
        GSingletonMono<PBattleZoneManager>.Inst.activity++;
	}

	private void FixedUpdate()
	{
		var remainTime = GSingletonMono<PBattleZoneManager>.Inst.GetRemainBattleTime();
		// The label is assigned only when the text differs, which avoids rewriting it on every
		// physics step.
		if (lbBattleTime.text != remainTime)
		{
			lbBattleTime.text = remainTime;
		}

		if (!GSingletonMono<PBattleZoneManager>.Inst.IsPlay)
		{
			if (!tmBtnFight.gameObject.activeSelf)
			{
				tmBtnFight.gameObject.SetActive(true);
			}
			return;
		}

        // Rebuilds only when the count has changed since the last MakeNode. This check is reached
        // only while a battle is playing.
        if (cacheStatusCount == GSingletonMono<PBattleZoneManager>.Inst.GetStatusCount())
			return;

        MakeNode();
    }

	private void MakePet()
	{
		// The integer overload excludes its upper bound, so index is 1 to 6 and picks one of Pet-1
		// to Pet-6.
		int index = Random.Range(1, 7);
		var prefabName = string.Format("Prefabs/RandomSkill/For BattleZone/Pet-{0}", index);
		Transform trans = this.transform.Find("Animation/ShowCase/Location (Pet)");
		goPet = MakeChar(prefabName, trans);
	}

	private void MakeZombie()
	{
		var prefabName = "Prefabs/RandomSkill/For BattleZone/Zombie";
		Transform trans = this.transform.Find("Animation/ShowCase/Location (Zombie)");
		goZombie = MakeChar(prefabName, trans);
	}

	/// <summary>
	/// Same pool placement as CreateNode, but under the given holder. A null prefab name or a
	/// failed pool lookup yields null, and the latter is logged.
	/// </summary>
	private GameObject MakeChar(string prefabName, Transform holder)
	{
		if (null == prefabName)
			return null;

		GameObject go = GSingletonMono<GPoolManager>.Inst.Add(prefabName, holder);
		if (null == go)
		{
			Debug.LogError(string.Format("PUIPopupBattleZone:MakeChar {0} not found prefab", prefabName));
			return null;
		}

		Transform trans = go.transform;
		trans.parent = holder;

		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		go.SetActive(true);

		return go;
	}
}
