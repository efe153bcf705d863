/*
 * Popup offering a move to the next world map, registered with the escape manager while enabled.
 * OnNext turns off scroll-position updates, records a click tag and asks the loading screen for
 * map worldMapID + 1 before hiding itself, so from map 3 it loads map 4.
 */
using UnityEngine;


/// <summary>
/// <see cref="PWorldMapUIManager"/>
/// </summary>
public class PUIPopupWorldMapNext : PUIBase
{
	// Life Cycl...
#region Private Methods...
    public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}
	
	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	// Event Function
	public void OnClose()
	{
		GSingletonMono<GIgawManager>.Inst.retention("CloseCurrentWorldAllClear");
		gameObject.SetActive(false);
	}

	public void OnNext()
	{
		GSingletonMono<PWorldMapManager>.Inst.updateScrollPos = false;
		GSingletonMono<GIgawManager>.Inst.retention("ClickNextWorldmap");
		GSingletonMono<PWorldMapUIManager>.Inst.uiWorldMapLoading.ChangeMap(GSingletonMono<PWorldMapManager>.Inst.worldMapID + 1);
		gameObject.SetActive(false);
	}
#endregion Private Methods...

}
