/*
 * Tracks the decoration objects of one map panel. Awake collects every child of each "HorGroup"
 * under tmParent, and when clearObject is set it also indexes their "Position-..." children by id.
 * Update keeps active only the objects whose viewport y lies within viewportAddGap of the screen.
 * SetClear applies a clear state to all objects of an id at once, while the OnClear coroutine does
 * the same one object at a time with a 0.3 second pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <see cref="PUIWorldmap"/>
/// </summary>
public class PUIWorldMapObjPanel : PUIBase
{
	// == Inspector Data ==
	public Transform      tmParent		=  null;
	public bool           clearObject	=  false;
	/// <summary>
	/// Extra margin in viewport units. With 0.15, objects stay active from y = -0.15 to 1.15.
	/// </summary>
	public float		  viewportAddGap =  0.15f;
	
	// == Private Data ==
	List<GameObject> m_listObject   = new List<GameObject>();
	Dictionary<string, List<PUIWorldMapObject>> 
					 m_hashObject = new Dictionary<string, List<PUIWorldMapObject>>();

	// Life Cycl...
#region Private Methods...
	// Use this for initialization. Called by Unity Event Function.
	public override void Awake()
	{
		base.Awake();

		if (null == tmParent) tmParent = transform;
		for (int i = 0; i < tmParent.childCount; i++)
		{
			Transform tm = tmParent.GetChild(i);
			// Only direct children named exactly "HorGroup" are scanned; any other child is
			// skipped.
			if (false == tm.name.Equals("HorGroup"))
			{
				continue;
			}
	
			_UpdateObject(tm);
		}
	}

	private void Update()
	{
		Camera cam = UICamera.first.cachedCamera;
		if (null == cam) return;

		for (int i = 0, iMax = m_listObject.Count; i < iMax; ++i)
		{
			// Toggles the whole GameObject, so a culled object's scripts stop too. A
			// PUIWorldMapObject replays its stored trigger in OnEnable when it comes back into
			// view.
			m_listObject[i].SetActive(IsViewIn(cam, m_listObject[i].transform.position, viewportAddGap));
		}
	}

	// Event Function
#endregion Private Methods...

#region Public Methods...
	public void SetClear(string id, bool IsClear, bool IsAnimation)
	{
		List<PUIWorldMapObject> list = null;
		// An id with no indexed objects is ignored.
		if (m_hashObject.TryGetValue(id, out list))
		{
			for (int i = 0, iMax = list.Count; i < iMax; ++i)
			{
				list[i].SetClear(IsClear, IsAnimation);
			}
		}
	}

	public IEnumerator OnClear(string id, bool IsClear, bool IsAnimation)
	{
		List<PUIWorldMapObject> listObject = null;
		if (m_hashObject.TryGetValue(id, out listObject))
		{
			int i = 0;
			int iMax = listObject.Count;
			while(i < iMax)
			{
				listObject[i].SetClear(IsClear, IsAnimation);
				// Waits after every object, including the last one, so three objects take 0.9
				// seconds in total.
				yield return new WaitForSeconds(0.3f);
				++i;
			}
		}
	}
#endregion Public Methods...

#region Private Methods...
	private void _UpdateObject(Transform tm)
	{
		for (int i = 0; i < tm.childCount; i++)
		{
			Transform   tmChild = tm.GetChild(i);
			
			m_listObject.Add(tmChild.gameObject);

			if (clearObject)
			{
				_UpdateClearObject(tmChild);
			}
		}
	}

	private void _UpdateClearObject(Transform tm)
	{
		for (int i = 0; i < tm.childCount; i++)
		{			
			Transform tmChild = tm.GetChild(i);
			GameObject goChild = tmChild.gameObject;
			if (tmChild.name.StartsWith("Position"))
			{
                string[]	            names   = tmChild.name.Split(new char[] { '-' });                
                List<PUIWorldMapObject> listObj = null;
                // "Position-12" gives the id "12", and "Position-Lock-3" gives "Lock3". Names need
                // two dash parts, or three when the second part is "Lock".
                string                  strID   = names[1].Equals("Lock") ? names[1] + names[2] : names[1];
				if (!m_hashObject.TryGetValue(strID, out listObj))
				{
					listObj = new List<PUIWorldMapObject>();
					m_hashObject.Add(strID, listObj);	
				}

				// Reuses an existing component or adds one, so each Position object has exactly
				// one entry per scan.
				PUIWorldMapObject uiWorldMapObj = goChild.GetComponent<PUIWorldMapObject>();
				if (null == uiWorldMapObj)
				{
					uiWorldMapObj = goChild.AddComponent<PUIWorldMapObject>();
				}

				listObj.Add(uiWorldMapObj);
			}
		}
	}
#endregion Private Methods...

#region Utill Static Method...
	public static bool IsViewIn(Camera cam, Vector3 vPos, float fViewGap)
	{
		Vector3 vViewport = cam.WorldToViewportPoint(vPos);
		// Only the viewport y is tested, so objects beside the view or behind the camera still
		// count as visible.
		if (-fViewGap > vViewport.y || (1f + fViewGap) < vViewport.y)
		{
			return false;
		}
		return true;
	}
#endregion Utill Static Method...
}
