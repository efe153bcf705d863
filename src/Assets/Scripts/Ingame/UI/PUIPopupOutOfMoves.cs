/*
 * Out-of-moves popup offering extra moves: 5 moves for 10 berries, or 2 free moves while
 * PPlayManager's isMovesAds flag is set. Either way it sets the move limit, returns the play state
 * to Idle and closes; the free offer clears isMovesAds, so the free option is hidden the next time
 * the popup opens.
 */
using UnityEngine;

public class PUIPopupOutOfMoves : PUIBase
{
	[Header("Hide after add moves via ads")]
	public GameObject freeMoves;

	public GameObject movesViaBerry;
	public GameObject movesViaBerryDsc;

	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
		if (!GSingletonMono<PPlayManager>.Inst.isMovesAds)
		{
			freeMoves.gameObject.SetActive(false);
			// With the free option hidden, the berry option and its text are moved to fill the
			// space; nothing in this class moves them back.
			movesViaBerry.transform.localPosition = new Vector3(0, -79, 0);
			movesViaBerryDsc.transform.localPosition = new Vector3(0, 123, 0);
		}
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}

	public void OnAddMoves()
	{
		if (10 > GSingletonMono<PUserManager>.Inst.Berry)
		{
			// Shortfall for the 10-berry price, e.g. 3 berries gives 7.
			var needBerry = 10 - GSingletonMono<PUserManager>.Inst.Berry;
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.Init(GSingletonMono<PUserManager>.Inst.Berry, needBerry);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
			return;
		}

		GSingletonMono<PUserManager>.Inst.Berry -= 10;
		GSingletonMono<PPlayManager>.Inst.moveLimit = 5;
		GSingletonMono<PPlayManager>.Inst.state = PPlayManager.E_STATE.Idle;
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience(string.Format("AddMovesByBerryAt{0}Level", GSingletonMono<PWorldMapManager>.Inst.Lv));
		gameObject.SetActive(false);
	}

	public void OnFreeMoves()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GSingletonMono<PUIManager>.Inst.uiPopupNoResponse.gameObject.SetActive(true);
			return;
		}
		// Flags the ad request on PPlayManager and grants the moves at once through OnCompleteAd.
		GSingletonMono<PPlayManager>.Inst.requestAds = true;
		this.OnCompleteAd();
	}

	public void OnCompleteAd()
	{
		GSingletonMono<PPlayManager>.Inst.moveLimit = 2;
		GSingletonMono<PPlayManager>.Inst.state = PPlayManager.E_STATE.Idle;
		GSingletonMono<PPlayManager>.Inst.isMovesAds = false;

		gameObject.SetActive(false);
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience(string.Format("AddMovesByAdsAt{0}Level", GSingletonMono<PWorldMapManager>.Inst.Lv));
	}
}
