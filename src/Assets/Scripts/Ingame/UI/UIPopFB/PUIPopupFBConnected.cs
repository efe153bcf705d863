/*
 * Notice popup that closes when OnClickOk is called, pushed to PEscapeManager while enabled.
 */
using UnityEngine;

public class PUIPopupFBConnected : PUIBase
{
	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickOk");
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClickOk()
	{
		gameObject.SetActive(false);
	}
}
