/*
 * Loading overlay that switches world maps. ChangeMap shows the overlay and runs a coroutine that,
 * one frame later, sets the new worldMapID and calls PWorldMapManager.Init, then hides the overlay
 * a frame after that. Load destroys the current map, instantiates "Prefabs/Worldmap/Map-" + id
 * under the first UI root, and points the drag regions at the new map's scroll views.
 */
using UnityEngine;

/// <summary>
/// <see cref="PWorldMapUIManager"/>
/// </summary>
public class PUIWorldMapLoading : PUIBase
{
	// == Inspector Data ==
	// == Private Data ==
	private UIDragScrollView[] m_uiDragScrollViews = null;

//-----------------------------------------------------------
	// Public 
	public PUIWorldmap uiWorldmap { get; set; }

	public UIDragScrollView[] uiDragScrollViews
	{
		get
		{
			// Found once by scene path; every later map reuses the same drag views.
			if (null == m_uiDragScrollViews)
			{ 
				GameObject goDragRegion = GameObject.Find("UI Root (2D)/Drag region (Map)");
				m_uiDragScrollViews	    = goDragRegion.GetComponentsInChildren<UIDragScrollView>();
			}
		
			return m_uiDragScrollViews; 
		}
	}


//--------------------------------------------------------------
	public void ChangeMap(int id)
	{
		// The overlay's active state works as a busy flag, so a ChangeMap call made during loading
		// is ignored.
		if (gameObject.activeSelf) return;
		gameObject.SetActive(true);
		StartCoroutine(OnLoading(id));
	}
	
	public PUIWorldmap Load(int id)
	{
		if (null != uiWorldmap) Destroy(uiWorldmap.gameObject);
		GameObject goMap = Instantiate(Resources.Load("Prefabs/Worldmap/Map-" + id)) as GameObject;
		if (null != goMap)
		{    
			if (null != (uiWorldmap = goMap.GetComponent<PUIWorldmap>()))
			{
				Transform tmCache = uiWorldmap.transform;
				tmCache.parent = UIRoot.list[0].transform;
				tmCache.localPosition = Vector3.zero;
				tmCache.localRotation = Quaternion.identity;
				tmCache.localScale    = Vector3.one;

				// Drag views are paired by index with the map's scroll views, so the map needs at
				// least as many scroll views as there are drag views.
				for (int i = 0; i < uiDragScrollViews.Length; i++)
				{
					uiDragScrollViews[i].scrollView = uiWorldmap.uiScrollViews[i];	
				}	

				
			}
		}

		return uiWorldmap;
	}

	private System.Collections.IEnumerator OnLoading(int id)
	{
		// Yields first so the overlay is shown for a frame before Init runs.
		yield return null;
		GSingletonMono<PWorldMapManager>.Inst.updateScrollPos = false;		
		GSingletonMono<PWorldMapManager>.Inst.worldMapID = id;
		GSingletonMono<PWorldMapManager>.Inst.Init();

		yield return null;
		this.gameObject.SetActive(false);
	}
}
