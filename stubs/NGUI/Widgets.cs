// Stand-in for NGUI (Tasharen Entertainment): widgets, progress bar, toggle, input; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int height = 100;
	public int depth;
}

public class UILabel : UIWidget
{
	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIProgressBar : MonoBehaviour
{
	float mValue;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive == value) return;
			mIsActive = value;
			UIToggle last = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = last; }
		}
	}

	public void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; if (label != null) label.text = mValue; }
	}
}

// sets the UILabel on its object to Localization.Get(key) when enabled and when Localization.language changes
// (NGUI broadcasts "OnLocalize"; here the language setter refreshes the enabled ones)
public class UILocalize : MonoBehaviour
{
	static readonly List<UILocalize> mList = new List<UILocalize>();

	public string key;

	void OnEnable() { mList.Add(this); OnLocalize(); }
	void OnDisable() { mList.Remove(this); }

	void OnLocalize()
	{
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null && !string.IsNullOrEmpty(key)) lbl.text = Localization.Get(key);
	}

	// the destroyed ones (a reset sends no OnDisable) are dropped
	internal static void Refresh()
	{
		mList.RemoveAll(l => l == null);
		foreach (UILocalize l in mList.ToArray()) l.OnLocalize();
	}
}
