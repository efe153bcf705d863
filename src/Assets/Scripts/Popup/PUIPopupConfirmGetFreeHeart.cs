/*
 * Confirmation popup that stores a callback passed to Init and runs it on close, whether closed by
 * its button or by escape, before hiding.
 */
using UnityEngine;
using System;


/// <summary>
/// PUIPopupConfirmGetFreeHeart
/// </summary>
public class PUIPopupConfirmGetFreeHeart : PUIBase
{
	/// <summary>
	/// Kept after it fires, so a later close without a fresh Init runs the same callback again.
	/// </summary>
	private System.Action	cbCallback = null;

	public PUIPopupConfirmGetFreeHeart() : base()
	{

	}

	public void Init(System.Action cbCallback)
	{
		this.cbCallback = cbCallback;
	}

	public override void OnEnable()
	{
		base.OnEnable();

		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}

	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClose()
	{
		if (null != cbCallback)
		{
			cbCallback();
		}

		gameObject.SetActive(false);
	}

}
