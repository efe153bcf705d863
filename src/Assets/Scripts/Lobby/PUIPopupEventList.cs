/*
 * Lists the game events, and a detail click opens the shared details popup and fills it for the
 * named event. The popup registers with the escape handler only while it is enabled.
 */
using UnityEngine;

public class PUIPopupEventList : PUIBase 
{
	public GameObject Grid;
	public override void Awake() {
		base.Awake ();

	}

	public override void OnEnable() {
		
		base.OnEnable ();
		Grid.GetComponent<UIGrid>().enabled = true;
		GSingletonMono<PEscapeManager>.Inst.Push (gameObject, "OnClose");
	}

	void OnDisable() {
		GSingletonMono<PEscapeManager>.Inst.Pop (gameObject);
	}

	public void OnClose() {
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventList.gameObject.SetActive (false);
	}


	public void OnClickDetail(string currentEvent)
	{
		// These names must match the ones in PUIPopupEventDetails.SetTitleImg. Each case activates
		// the details popup first, so its OnEnable redraw runs before showItemList loads the right
		// rewards. Level Clear uses list 0 and Get Flower uses list 1, while Infinity Heart has no
		// rewards; unknown names do nothing.
		switch(currentEvent)
		{
		case("GameEvent (Level Clear)"):
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.gameObject.SetActive (true);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.SetEventDesc (Localization.Get ("EventInfo_1", true), Localization.Get ("Event1_period", true));
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.SetTitleImg(currentEvent);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.showItemList(0);
			break;
		case("GameEvent (Get Flower)"):
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.gameObject.SetActive (true);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.SetEventDesc (Localization.Get ("EventInfo_3", true), Localization.Get ("Event3_period", true));
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.SetTitleImg(currentEvent);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.showItemList(1);
			break;
		case("GameEvent (Infinity Heart)"):
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.gameObject.SetActive (true);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.SetEventDesc (Localization.Get ("EventInfo_2", true), Localization.Get ("Event2_period", true));
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.SetTitleImg(currentEvent);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventDetails.NoRewardList();
			break;
		default:
			break;
		}
	}
}
