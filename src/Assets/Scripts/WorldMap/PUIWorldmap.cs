/*
 * Root component of a loaded world map prefab. It exposes the map's scroll views, background
 * transform and the decoration panel that tracks cleared objects. Awake collects these and picks
 * the first PUIWorldMapObjPanel that has clearObject set.
 */
using UnityEngine;

public class PUIWorldmap : MonoBehaviour
{
	// == Inspector Data ==
	// == Private Data ==
	private UISprite			   m_uiSpriteGround = null;

	// Public Property...
	public UIScrollView[]		uiScrollViews	{ get; private set; }
	public PUIWorldMapObjPanel	uiWorldMapObjPanel { get; private set; }
	public Transform			tmBG			{ get; private set; }	
	public int					groundHeightInit{ get; private set; }

	public int themeIndex
	{
		get
		{
			Transform tmLocation = transform.Find("Panel_LevelNode/Location");
			// Looked up on every read. It drops the first five characters of the first Location
			// child's name and parses the rest, so "Theme3" gives 3.
			string    strName    = tmLocation.GetChild(0).name.Remove(0, 5);
			return GValueParse.IntParse(strName);
		}
	}

	public UISprite uiSpriteGround
	{
		get
		{
			if (null == m_uiSpriteGround)
			{
				Transform tmGround = transform.Find("Panel_BG/Bg/Ground (Green)/Sprite (Green Land)");
				if (null != tmGround)
				{
					m_uiSpriteGround = tmGround.GetComponent<UISprite>();
					// groundHeightInit is set only when this getter first finds the sprite, so it
					// stays 0 until uiSpriteGround has been read once.
					groundHeightInit = m_uiSpriteGround.height;
				}
			}

			return m_uiSpriteGround;
		}
	}

	// Life Cycl...
#region Private Methods...
	private void Awake()
	{
		PUIWorldMapObjPanel[] uiWorldMapObjPanels = GetComponentsInChildren<PUIWorldMapObjPanel>();
		uiScrollViews			= GetComponentsInChildren<UIScrollView>();
		
        tmBG = transform.Find("Panel_BG/Bg/Sprite (Desert)");

		// If no panel has clearObject set, uiWorldMapObjPanel stays null.
		for (int i = 0; i < uiWorldMapObjPanels.Length; i++)
		{
			if (uiWorldMapObjPanels[i].clearObject)
			{
				uiWorldMapObjPanel = uiWorldMapObjPanels[i];
				break;
			}
		}
	}
#endregion Private Methods...
}
