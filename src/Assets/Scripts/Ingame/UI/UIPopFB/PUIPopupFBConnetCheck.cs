/*
 * Login result popup: success must be set before enabling, since OnEnable reads it to pick the
 * success or failure panel and the handler name it pushes to PEscapeManager.
 */
using UnityEngine;

public class PUIPopupFBConnetCheck : PUIBase
{
	public GameObject goSuccess;
	public GameObject goFailed;

	public bool success {
		get;
		set;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		if (success) {
			goSuccess.SetActive(true);
			goFailed.SetActive(false);
			GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickLoginSuccess");
		}
		else {
			goSuccess.SetActive(false);
			goFailed.SetActive(true);
			GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickLoginFailed");
		}
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClickLoginSuccess()
	{
		gameObject.SetActive(false);
	}

	public void OnClickLoginFailed()
	{
		gameObject.SetActive(false);
	}
}
