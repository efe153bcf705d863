/*
 * Level-fail popup: Show plays the fail sound, fills the score label, opens itself and logs
 * analytics events for the current level. OnClose leaves for the Admob scene with StageFailed set,
 * and OnRestart retries, going through the heart shop when no hearts remain.
 */
using UnityEngine;

public class PUIPopupLevelFail : PUIBase
{
	public UILabel uiLabelScore;

	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void Show()
	{
		GSingletonMono<GSoundManager>.Inst.Add("Sounds/Level Fail",false,null, 0);
		uiLabelScore.text = Localization.Get("PopLevel_failscore")+GSingletonMono<PPlayManager>.Inst.score.ToString("N0");
		gameObject.SetActive(true);
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience(string.Format("{0}LevelFailed", GSingletonMono<PWorldMapManager>.Inst.Lv));
		GSingletonMono<GIgawManager>.Inst.retention(string.Format("{0}LevelFailed", GSingletonMono<PWorldMapManager>.Inst.Lv));
	}

	public void OnClose()
	{
		GSingletonMono<GAdmobManager>.Inst.HideBanner();
		GSingletonMono<PUserManager>.Inst.StageFailed = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Admob");
	}

	public void OnRestart()
	{
		if (0 >= GSingletonMono<PUserManager>.Inst.Heart)
		{
			// Hidden before the heart shop opens; the shop gets Restart as its callback.
			gameObject.SetActive(false);

			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.inGameContinue = true;
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.gameObject.SetActive(true);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.Init(Restart);
			return;
		}

		Restart();
		// Logged only on the direct path; a restart through the heart shop skips this event.
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience(string.Format("{0}LevelReStart", GSingletonMono<PWorldMapManager>.Inst.Lv));
	}

	private void Restart()
	{
		gameObject.SetActive(false);

		// A heart is spent only while the heart event is off.
		if (false == GSingletonMono<PGameEventManager>.Inst.HeratEvent.OnHeart)
		{
			--GSingletonMono<PUserManager>.Inst.Heart;
		}
		GSingletonMono<PPlayManager>.Inst.Reset();
		GSingletonMono<GAdmobManager>.Inst.HideBanner();
	}
}
