/*
 * Confirmation popup that only registers with the escape stack while enabled and hides itself on
 * close.
 */
using UnityEngine;


/// <summary>
/// PUIPopupConfirmItemPurchase
/// </summary>
public class PUIPopupConfirmItemPurchase : PUIBase
{
	public PUIPopupConfirmItemPurchase() : base()
	{

	}

	public override void OnEnable()
	{
		base.OnEnable();

		// Escape routes to OnClose, and OnDisable pops this entry again.
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}

	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}

}
