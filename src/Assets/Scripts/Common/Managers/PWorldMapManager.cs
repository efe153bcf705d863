/*
 * Keeps the world-map progress (the furthest open stage index, each level id's best grade and each
 * level id's clear count) and lays it out on the map. Load reads the three from one
 * GCryptPlayerPrefs string and Save writes them back; mutators set changed, which Load and Save
 * clear. Init, run after Load, builds the map of worldMapID, marks stages opened since the
 * previous Init as new, opens progress popups, places the navi on the furthest stage and slides it
 * there from where it stood, then clicks the stage after playStageIndex when nextPopup is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PWorldMapManager : GSingletonMono<PWorldMapManager>
{
	#region Kept (PStorage)
	/// <summary>
	/// Encrypted in memory; Load writes it directly rather than through the setter, so loading
	/// never sets changed.
	/// </summary>
	GCryptValue<int>		m_cvNowStageIndex	= new GCryptValue<int>();
	Dictionary<int, int>	m_hashGrade			= new Dictionary<int, int>();	// level id -> best grade
	Dictionary<int, int>	m_hashCount			= new Dictionary<int, int>();	// level id -> clear count

	/// <summary>
	/// Set by every mutation of kept state and cleared by Load and Save, so it tells whether a Save
	/// is pending.
	/// </summary>
	public bool changed;

	// the furthest open stage
	public int nowStageIndex
	{
		get { return m_cvNowStageIndex.value; }
		set { m_cvNowStageIndex.value = value; changed = true; }
	}
	#endregion

	PWorldMapData	m_worldMapData	= null;
	int				m_nNaviIndex	= 0;		// where the navi stood at the last Init

	public int		worldMapID		= 1;
	public int		playStageIndex	= 0;
	public string	eventStageIndex	= string.Empty;
	public bool		naviMoving		= false;
	public bool		updateScrollPos	= false;
	public bool		nextPopup		= false;

	public PWorldMapData worldMapData
	{
		get
		{
			if (null == m_worldMapData)
			{
				m_worldMapData = gameObject.AddComponent<PWorldMapData>();
				m_worldMapData.Load();
			}
			return m_worldMapData;
		}
	}

	// stars earned
	public int Flower
	{
		get { int n = 0; foreach (int grade in m_hashGrade.Values) n += grade; return n; }
	}

	// the player's level: the level after the cleared ones
	public int Lv
	{
		// Counts non-lock stages before nowStageIndex: with stages 0 to 4 behind it and one of
		// them a lock stage, nowStageIndex 5 gives 1 + 4 = 5.
		get { return 1 + GSingletonMono<PCsvManager>.Inst.csvStage.list.FindAll(r => !r.isLock && r.seq < nowStageIndex).Count; }
	}

	public bool NaviAdsShow
	{
		get { return !naviMoving; }
	}

	#region Private Methods...
	void OnDisable()
	{
		// the map scene ends: its popups close
		StopAllCoroutines();
		naviMoving = false;
		if (PWorldMapUIManager.IsValid())
			GSingletonMono<PWorldMapUIManager>.Inst.HidePopups();
	}

	PUIStage InitStage(PUIWorldmap uiWorldmap, Transform tm, int index)
	{
		PUIStage stage = tm.GetComponent<PUIStage>();
		if (null == stage)
			stage = tm.gameObject.AddComponent<PUIStage>();

		PStage csv = GSingletonMono<PCsvManager>.Inst.csvStage.Get(index);
		// New means opened since the previous Init: navi index 3 and nowStageIndex 5 make stages 3
		// and 4 new, and the next Init moves m_nNaviIndex to 5 so they are new only once.
		bool isNew = m_nNaviIndex <= index && index < nowStageIndex;
		stage.stageIndex = index;
		stage.stageID = GetStageID(index);
		stage.lockStage = null != csv && csv.isLock;

		// Lock stages have no grade, so they count as cleared (1) once passed; level stages show
		// their best grade by level id.
		int clear = stage.lockStage ? (index < nowStageIndex ? 1 : 0) : GetStageClearGrade(stage.stageID);
		stage.SetClear(clear, isNew);
		if (null != uiWorldmap.uiWorldMapObjPanel)
			uiWorldmap.uiWorldMapObjPanel.SetClear(stage.lockStage ? "Lock" + stage.stageID : stage.stageID.ToString(), 0 < clear, isNew);

		if (isNew && stage.reward)
		{
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevelReward.lv = stage.stageID;
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevelReward.gameObject.SetActive(true);
		}
		return stage;
	}

	IEnumerator OnNaviMove(PUINavi navi, PUIStage stageFrom, PUIStage stageNext)
	{
		naviMoving = true;
		// The start point in the navi's parent space, which is stageNow after Init; a negative x
		// means the start lies left of the target, so the navi moves right.
		Vector3 vFrom = navi.tmCache.parent.InverseTransformPoint(stageFrom.tmCache.position);
		navi.motion = 0f > vFrom.x ? PUINavi.E_MOTION.MoveRight : PUINavi.E_MOTION.MoveLeft;
		// t grows by frame time, so the slide takes about one second whatever the frame rate.
		for (float t = 0f; t < 1f; t += Time.deltaTime)
		{
			navi.tmCache.localPosition = Vector3.Lerp(vFrom, Vector3.zero, t);
			yield return null;
		}
		navi.tmCache.localPosition = Vector3.zero;
		OnNaviArrived(navi, stageNext);
	}

	void OnNaviArrived(PUINavi navi, PUIStage stageNext)
	{
		naviMoving = false;
		if (null != navi)
			navi.motion = PUINavi.E_MOTION.Arrived;

		// next level from the level clear popup
		if (nextPopup && null != stageNext)
			stageNext.OnClickStage();
		nextPopup = false;
	}

	static string ToText(Dictionary<int, int> hash)
	{
		List<string> list = new List<string>();
		foreach (KeyValuePair<int, int> kv in hash)
			list.Add(kv.Key + ":" + kv.Value);
		// Writes id:value pairs joined by commas, e.g. {12:3, 15:1} becomes 12:3,15:1; an empty
		// dictionary gives an empty string.
		return string.Join(",", list.ToArray());
	}

	static void Parse(string text, Dictionary<int, int> hash)
	{
		hash.Clear();
		foreach (string s in text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = s.Split(':');
			hash[GValueParse.IntParse(pair[0])] = GValueParse.IntParse(pair[1]);
		}
	}
	#endregion Private Methods...

	#region Public Methods...
	public int GetStageID(int index)
	{
		PStage csv = GSingletonMono<PCsvManager>.Inst.csvStage.Get(index);
		return null == csv ? 0 : csv.id;
	}

	public int GetStageClearGrade(int id)
	{
		int grade = 0;
		m_hashGrade.TryGetValue(id, out grade);
		return grade;
	}

	public void UpdateStageClearGrade(int id, int grade)
	{
		// Keeps only the best grade: stored 2 with grade 3 becomes 3, while grade 1 changes
		// nothing and leaves changed as it was.
		if (GetStageClearGrade(id) >= grade) return;
		m_hashGrade[id] = grade;
		changed = true;
	}

	public int GetStageClearCount(int id)
	{
		int count = 0;
		m_hashCount.TryGetValue(id, out count);
		return count;
	}

	public void AddStageClearCount(int id)
	{
		m_hashCount[id] = GetStageClearCount(id) + 1;
		changed = true;
	}

	// the map of worldMapID with its stages, cleared objects and the navi; then what the progress opens
	public void Init()
	{
		StopAllCoroutines();
		naviMoving = false;

		PUIWorldmap uiWorldmap = GSingletonMono<PWorldMapUIManager>.Inst.uiWorldMapLoading.Load(worldMapID);
		PUIStage stageFrom = null, stageNow = null, stageNext = null;
		int index = worldMapData.GetStartIdex(worldMapID);
		Transform tmTheme;
		for (int theme = uiWorldmap.themeIndex; null != (tmTheme = uiWorldmap.transform.Find("Panel_LevelNode/Location/Theme" + theme)); ++theme)
		{
			for (int i = 0; i < tmTheme.childCount; ++i, ++index)
			{
				PUIStage stage = InitStage(uiWorldmap, tmTheme.GetChild(i), index);
				if (index == m_nNaviIndex) stageFrom = stage;
				if (index == nowStageIndex) stageNow = stage;
				if (index == playStageIndex + 1) stageNext = stage;
			}
		}

		// Popups appear only when progress moved since the previous Init: max clear once
		// nowStageIndex reaches the stage count, else next map when the map counts as complete at
		// nowStageIndex but not at the old navi index.
		if (m_nNaviIndex < nowStageIndex)
		{
			if (GSingletonMono<PCsvManager>.Inst.csvStage.list.Count <= nowStageIndex)
				GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevelMaxClear.gameObject.SetActive(true);
			else if (worldMapData.IsCompleteMap(worldMapID, nowStageIndex) && !worldMapData.IsCompleteMap(worldMapID, m_nNaviIndex))
				GSingletonMono<PWorldMapUIManager>.Inst.uiPopupWorldMapNext.gameObject.SetActive(true);
		}

		PUINavi navi = null;
		if (null != stageNow)
		{
			navi = PUINavi.Create();
			navi.nowStageIndex = nowStageIndex;
			navi.tmCache.SetParent(stageNow.tmCache, false);
			navi.tmCache.localPosition = Vector3.zero;
		}

		// The navi slides only when its old stage is on this map and differs from the furthest
		// one; otherwise it arrives at once.
		if (null != navi && null != stageFrom && stageFrom != stageNow)
			StartCoroutine(OnNaviMove(navi, stageFrom, stageNext));
		else
			OnNaviArrived(navi, stageNext);

		// Must come last, since InitStage and the checks above compare against the previous value.
		m_nNaviIndex = nowStageIndex;
	}

	// drops the map's state and takes the kept game again (after a cloud load; a new game when none is kept)
	public void Reset()
	{
		Load();
	}

	public void Load()
	{
		string[] fields = GCryptPlayerPrefs.GetString("PWorldMapManager").Split('|');
		m_cvNowStageIndex.value = GValueParse.IntParse(fields[0]);
		Parse(1 < fields.Length ? fields[1] : string.Empty, m_hashGrade);
		Parse(2 < fields.Length ? fields[2] : string.Empty, m_hashCount);

		// Navi and play index start at the loaded progress, so the first Init marks nothing new
		// and does not move the navi.
		m_nNaviIndex = nowStageIndex;
		playStageIndex = nowStageIndex;
		worldMapID = worldMapData.GetNaviMapID(nowStageIndex);
		nextPopup = false;
		changed = false;
	}

	public void Save()
	{
		GCryptPlayerPrefs.SetString("PWorldMapManager", string.Format("{0}|{1}|{2}", nowStageIndex, ToText(m_hashGrade), ToText(m_hashCount)));
		changed = false;
	}
	#endregion Public Methods...
}
