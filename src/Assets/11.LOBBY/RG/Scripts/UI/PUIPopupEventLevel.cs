using UnityEngine;

public class PUIPopupEventLevel : PUIBase 
{
	public override void Awake() {
		base.Awake ();
	}

	public override void OnEnable() {
		base.OnEnable ();
		GSingletonMono<PEscapeManager>.Inst.Push (gameObject, "OnClose");
	}

	void OnDisable() {
		GSingletonMono<PEscapeManager>.Inst.Pop (gameObject);
	}

	public void OnClose() {
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventLevel.gameObject.SetActive (false);
	}

}
