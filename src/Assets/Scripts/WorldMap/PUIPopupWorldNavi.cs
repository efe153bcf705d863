/*
 * Popup listing the world maps, with a marker on the map that holds the current stage. Awake
 * instantiates the marker once. Each OnEnable reparents the marker under the matching tmMarkerPos
 * entry and resets its local transform. Clicking a map entry closes the popup and loads that map.
 */
using UnityEngine;

/// <summary>
/// <see cref="PWorldMapUIManager"/>
/// </summary>
public class PUIPopupWorldNavi : PUIBase
{
	// == Inspector Data ==
	public Transform[]		tmMarkerPos = null;

	// == Private Data ==
	private GameObject			   m_goMarker     = null;

	// Life Cycl...
#region Private Methods...
	// Use this for initialization. Called by Unity Event Function.
    public override void Awake()
	{
		base.Awake();
		// Created once per popup instance and moved on each enable instead of being recreated.
		m_goMarker = Instantiate(Resources.Load("Prefabs/Popup/Worldmap/World Navi/World Navi (Marker)")) as GameObject;
	}

	// Event Function
	public void OnClose()
	{
		GSingletonMono<GAdmobManager>.Inst.HideBanner();
		gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}


    public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
		
		Transform tmCache = m_goMarker.transform;
		// GetNaviMapID is used as 1-based: navi map 1 selects tmMarkerPos[0].
		tmCache.parent		= tmMarkerPos[GSingletonMono<PWorldMapManager>.Inst.worldMapData.GetNaviMapID(GSingletonMono<PWorldMapManager>.Inst.nowStageIndex) - 1];
		tmCache.localPosition = Vector3.zero;
		tmCache.localRotation = Quaternion.identity;
		tmCache.localScale    = Vector3.one;

		GSingletonMono<GAdmobManager>.Inst.ShowBanner();
	}

	public void OnClickWorldMap(GameObject go)
	{
		// The clicked object's name is split on '-' and its second part is parsed as the map id,
		// so a name such as "Map-3" gives 3. A name without a dash makes vNames[1] throw.
		string[] vNames = go.name.Split(new char[] {'-'});
		int      iMapID = GValueParse.IntParse(vNames[1]);
		// Clicking the map already shown does nothing and leaves the popup open.
		if (GSingletonMono<PWorldMapManager>.Inst.worldMapID == iMapID) return;

		OnClose();
		GSingletonMono<PWorldMapUIManager>.Inst.uiWorldMapLoading.ChangeMap(iMapID);		
	}
#endregion Private Methods...

}
