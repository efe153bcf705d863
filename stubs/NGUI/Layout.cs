// Stand-in for NGUI (Tasharen Entertainment): UIGrid, scroll views, UIRoot, UICamera; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	public bool repositionNow { set { if (value) enabled = true; } }

	// as NGUI: an enabled grid lays out its children on its next Update, then turns itself off
	void Update() { Reposition(); enabled = false; }

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	// as NGUI does: the screen's height in pixels spans two world units
	void Awake() { transform.localScale = Vector3.one * (2f / Screen.height); }

	// Player.Reset drops objects without OnDisable: forget the dead ones
	void OnEnable() { list.RemoveAll(r => r == null); list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

public class UICamera : MonoBehaviour
{
	static List<UICamera> list = new List<UICamera>();
	public static UICamera first { get { return list.Count > 0 ? list[0] : null; } }

	Camera mCam;
	public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

	void OnEnable() { list.RemoveAll(c => c == null); list.Add(this); }
	void OnDisable() { list.Remove(this); }
}
