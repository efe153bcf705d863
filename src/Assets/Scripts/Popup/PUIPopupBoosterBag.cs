/*
 * Shows and hides this booster popup by moving it to the origin or off to x = -2000 rather than
 * deactivating it, showing a banner ad and registering the escape handler while it is shown.
 */
using UnityEngine;


/// <summary>
/// PUIPopupBoosterBag
/// </summary>
public class PUIPopupBoosterBag : PUIBase
{
	public PUIPopupBoosterBag() : base()
	{

	}

	public void OnShow()
	{
		// The object stays active when shown, so the base enable logic is invoked by hand here.
		base.OnEnable();

		gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		GSingletonMono<GAdmobManager>.Inst.ShowBanner();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}

	public void OnClose()
	{
		gameObject.transform.localPosition = new Vector3(-2000.0f, 0.0f, 0.0f);

		GSingletonMono<GAdmobManager>.Inst.HideBanner();
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}


}
