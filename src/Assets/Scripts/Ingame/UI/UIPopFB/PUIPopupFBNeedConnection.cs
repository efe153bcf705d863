/*
 * Popup asking for a connection: OnCancel closes it and is the handler pushed to PEscapeManager,
 * and the login callback opens uiPopupFBConnected unless the login was cancelled or returned a
 * non-empty error.
 */
using UnityEngine;

public class PUIPopupFBNeedConnection : PUIBase
{

	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnCancel");
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClickOk()
	{
	}

	public void OnCancel()
	{
		gameObject.SetActive(false);
	}

	void OnFaceBookLoginCB(string error, bool IsCancelled)
	{
		if( IsCancelled == true || (null != error && error !="" ))
		{	
			return;
		}
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupFBConnected.gameObject.SetActive(true);


	}

}
