/*
 * Share confirmation popup; pressing OK adds one to the Contents/Share quest count and closes it.
 */
using UnityEngine;

public class PUIPopupFBShared : PUIBase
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
		GSingletonMono<PQuestManager>.Inst.AddCount("Contents", "Share", 1);
		gameObject.SetActive(false);
	}
}
