/*
 * In-game options popup that freezes game time while open and restores it on close. Continue just
 * closes it, restart spends a heart (through the heart shop when none remain), and going to the
 * map loads the Admob scene with StageFailed set.
 */
using UnityEngine;

public class PUIPopupOption : PUIBase
{
	public override void OnEnable()
	{
		base.OnEnable();
		Time.timeScale = 0f;
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnContinue");
	}
	
	void OnDisable()
	{
		// Any way of closing, including the heart-shop path in OnRestart, runs this and sets
		// timeScale back to 1.
		Time.timeScale = 1f;
		GSingletonMono<GAdmobManager>.Inst.HideBanner();
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnContinue()
	{
		gameObject.SetActive(false);
	}

	public void OnRestart()
	{
		if (0 >= GSingletonMono<PUserManager>.Inst.Heart)
		{
			gameObject.SetActive(false);

			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.inGameContinue = true;
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.gameObject.SetActive(true);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.Init(Restart);
			return;
		}

		Restart();
	}

	private void Restart()
	{
		if (false == GSingletonMono<PGameEventManager>.Inst.HeratEvent.OnHeart)
		{
			--GSingletonMono<PUserManager>.Inst.Heart;
		}
		GSingletonMono<PPlayManager>.Inst.Reset();
		gameObject.SetActive(false);
	}

	public void OnGotoMap()
	{
		gameObject.SetActive(false);
		GSingletonMono<PUserManager>.Inst.StageFailed = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Admob");
	}
}
