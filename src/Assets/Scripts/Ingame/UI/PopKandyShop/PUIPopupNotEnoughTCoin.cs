/*
 * Popup that closes itself in OnClose, which is also the handler name it pushes to PEscapeManager
 * while enabled.
 */
using UnityEngine;

public class PUIPopupNotEnoughTCoin : PUIBase
{
	public UILabel lbTCoin;


	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
