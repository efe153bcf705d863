using UnityEngine;
using System.Collections.Generic;

public class PUIPopupEventLevel : PUIBase 
{
	public UIGrid grid;

	List<GameObject> listNode = new List<GameObject>();

	public override void Awake() {
		base.Awake ();
	}

	public override void OnEnable() {
		base.OnEnable ();
		GSingletonMono<PEscapeManager>.Inst.Push (gameObject, "OnClose");

		// the running strawberry levels of the event table, each with its play button
		foreach (PEvent csv in GSingletonMono<PCsvManager>.Inst.csvEvent.list)
		{
			if (EType.Strawberry != csv.Type || !csv.IsRunning())
				continue;

			// Nodes come from the pool and go back in OnDisable, so each enable rebuilds the list
			// without duplicates.
			GameObject goNode = GSingletonMono<GPoolManager>.Inst.Add ("Prefabs/Popup/Worldmap/Event Level List", grid.transform);
			goNode.GetComponentInChildren<UILabel> ().text = csv.level;
			// The row's level string is what OnPlay receives on click.
			GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent (goNode.GetComponentInChildren<UIEventTrigger> (), new EventDelegate (this, "OnPlay"), csv.level);
			listNode.Add (goNode);
		}
		grid.Reposition ();
	}

	void OnDisable() {
		GSingletonMono<PEscapeManager>.Inst.Pop (gameObject);
		for (int i = 0; i < listNode.Count; i++)
			GSingletonMono<GPoolManager>.Inst.Delete (listNode[i]);
		listNode.Clear ();
	}

	// as the level popup's Go (a heart, or the heart shop when none), which drops the event's flag: set it after
	public void OnPlay(string level) {
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel.OnGo ();
		GSingletonMono<PWorldMapManager>.Inst.eventStageIndex = level;
		GSingletonMono<PGameEventManager>.Inst.CheckStrawBerryLevel = true;
	}

	public void OnClose() {
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupEventLevel.gameObject.SetActive (false);
	}

}
