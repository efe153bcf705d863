/*
 * Runs the level-clear popup. Init updates hearts, stars, flowers, stage progress, clovers and the
 * leaderboard, or on a strawberry event level only marks that level cleared. When nutTime is on,
 * GetChestnut picks a gain and OnPlay fills the chestnut bar in 0.01 steps per frame, granting a
 * chestnut per full bar and saving the rest to NutPoint. Buttons exit to the Admob scene, restart,
 * or open berry packages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PUIPopupLevelClear : PUIBase
{
	public UILabel lbScore;
	public UILabel lbLevel;
	public UILabel lbClover;

	public GameObject goClearReward;
	public GameObject goRewardNotice;

	public Animator ani;
	public UIProgressBar chestnutProgress;
	public float getPoint;

	private Coroutine m_coroutine;
	public Animator aniGetNut;

	public GameObject clearWindow;
	public GameObject getNutWindow;

	private const int MAX_GRADE = 3;

	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void Init(int level, int score, int grade)
	{
		GSingletonMono<GAdmobManager>.Inst.ShowBanner();
		gameObject.SetActive(true);

		lbScore.text = string.Format(Localization.Get("PopLevel_clearscore"), score.ToString("N0"));
		lbLevel.text = string.Format(Localization.Get("PopLevel_lv"), level);

		//하트 하나 흭득
		if (false == GSingletonMono<PGameEventManager>.Inst.HeratEvent.OnHeart)
		{
			// Only outside the heart event, the same condition under which Restart spends one.
			++GSingletonMono<PUserManager>.Inst.Heart;
		}

		//별점표시
		ShowGrade(grade);

		//ver2.1 strawberry: the event level's clear marks its entry; no stage of the map moves, no clovers or chestnuts
		if (GSingletonMono<PGameEventManager>.Inst.CheckStrawBerryLevel)
		{
			PGameEventManager.StrawberryLevel sl = GSingletonMono<PGameEventManager>.Inst.StrawberryClearList.Find(s => s.level == GSingletonMono<PWorldMapManager>.Inst.eventStageIndex);
			// Max keeps any higher stored mark and lifts 0 to 1.
			sl.IsClearStrawberry = Mathf.Max(1, sl.IsClearStrawberry);
			GSingletonMono<PGameEventManager>.Inst.changed = true;
			goClearReward.SetActive(false);
			goRewardNotice.SetActive(false);
			getNutWindow.SetActive(false);
			// Skips all progress, clover, chestnut, leaderboard and analytics updates below.
			return;
		}

		// Read before AddStageClearCount, so 0 means this is the first clear.
		var isFirstPlay = 0 >= GSingletonMono<PWorldMapManager>.Inst.GetStageClearCount(level);
		if (isFirstPlay)
		{
			++GSingletonMono<PGameEventManager>.Inst.LevelClear;
		}
		//별점 3을 받았을때 최초클리어 이후에만 체크
		if (MAX_GRADE != GSingletonMono<PWorldMapManager>.Inst.GetStageClearGrade(level) &&  //기존에 3을 받았는지 체크
			MAX_GRADE == grade)                                                              //지금 3을 받았는지 체크
		{
			// Only when the stored grade, read before UpdateStageClearGrade overwrites it, was
			// below 3 and this clear got 3: stored 2 then 3 adds a flower, a replay at 3 adds
			// none.
			GSingletonMono<PQuestManager>.Inst.AddCount("Level", "Flower", 1);
			++GSingletonMono<PGameEventManager>.Inst.GetFlower;
		}

		//스테이지 최고 진행도를 갱신해 준다.
		if (GSingletonMono<PWorldMapManager>.Inst.playStageIndex == GSingletonMono<PWorldMapManager>.Inst.nowStageIndex)
		{
			// Advances only when the played stage is the furthest reached, so replays leave
			// progress alone.
			++GSingletonMono<PWorldMapManager>.Inst.nowStageIndex;
		}

		//레벨당 별개수 갱신해준다.
		GSingletonMono<PWorldMapManager>.Inst.UpdateStageClearGrade(level, grade);
		//클리어 횟수 갱신해준다.
		GSingletonMono<PWorldMapManager>.Inst.AddStageClearCount(level);


		//클리어 3회를 넘기지 않았으면 클로버를 흭득
		var isReward = 3 >= GSingletonMono<PWorldMapManager>.Inst.GetStageClearCount(level);
		if (isReward)
		{
			// Counted after AddStageClearCount, so the first three clears pay: 3 stars give 2
			// clovers, 1 star gives 0.
			GSingletonMono<PUserManager>.Inst.Clover += (grade-1);
		}
		goClearReward.SetActive(isReward);
		goRewardNotice.SetActive(!isReward);

		
		if(GSingletonMono<PUserManager>.Inst.nutTime == true)
		{
			GetChestnut(grade);

			getNutWindow.SetActive(true);
			// The clear window sits at y -50 with the chestnut window and at -83 without it.
			clearWindow.transform.localPosition = new Vector3(0,-50,0);
		}
		else
		{	
			getNutWindow.SetActive(false);
			clearWindow.transform.localPosition = new Vector3(0,-83,0);
		}

		if(GSingletonMono<GVBGameServicesManager>.Inst.authenticated == true )
		{
			// Adds 1000 per star: score 12,345 with 3 stars reports 15,345.
			int totalScore = score + (grade*1000);
			GSingletonMono<GVBGameServicesManager>.Inst.ReportScoreWithGlobalID(
				"Leaderboard", totalScore, null) ;
		}

		GSingletonMono<GIgawManager>.Inst.retention(string.Format("{0}LevelCleared", GSingletonMono<PWorldMapManager>.Inst.nowStageIndex));
	}

	void ShowGrade(int grade)
	{
		// A grade of 0 or less plays no star animation and leaves the clover label unchanged.
		if (0 >= grade)
		{
			return;
		}

		ani.SetTrigger(string.Format("ScoreRating-{0}", grade));
	
		lbClover.text = string.Format("x{0}", grade-1);
	}

	void GetChestnut(int grade)
	{
		float getMount = 50; // Nut Bar Mount

		// Rounded, so each star is worth 3, 4 or 5 points.
		float getValuePerGradeAvg = Mathf.Round(UnityEngine.Random.Range(3f,5f));
	
		// As a fraction of a 50-point bar rounded to hundredths: 3 stars at 4 points give 12/50 =
		// 0.24.
		getPoint = Mathf.Round(grade * getValuePerGradeAvg / getMount * 100) / 100f;

		chestnutProgress.value = GSingletonMono<PUserManager>.Inst.NutPoint;

		StartCoroutine(OnPlay());
	}

	IEnumerator OnPlay()
	{
		// From a bar at 0.90 with 0.24 to add: about 10 frames fill it, a chestnut is granted, 0.8
		// seconds pass, the bar restarts at 0 and ends near 0.14.
		while (getPoint > 0)
		{
			if (chestnutProgress.value >= 1)
			{
				chestnutProgress.value = 0;
				GSingletonMono<PUserManager>.Inst.Chestnut++;

				aniGetNut.SetTrigger("GetChestnut");
				yield return new WaitForSeconds(0.8f);
			}

			chestnutProgress.value += 0.01f;
			getPoint -= 0.01f;

			yield return null;
		}
		// The leftover fraction, rounded to hundredths, is where the next bar starts.
		GSingletonMono<PUserManager>.Inst.NutPoint = Mathf.Round(chestnutProgress.value * 100f) / 100f;
	}

	//다음레벨로 가기
	public void OnNextLevel()
	{
		
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience(string.Format("{0}LevelCleared", (GSingletonMono<PWorldMapManager>.Inst.Lv - 1)));
		GSingletonMono<GIgawManager>.Inst.retention("SelectNextAfterClearLv");

		//가방의 다음 버튼 클릭 시 월드맵 판이 뜨도록
		GSingletonMono<PWorldMapManager>.Inst.nextPopup = true;

		GSingletonMono<PUserManager>.Inst.StageFailed = false;
		GSingletonMono<GAdmobManager>.Inst.HideBanner();

		UnityEngine.SceneManagement.SceneManager.LoadScene("Admob");
	}

	public void OnPackageGood1()
	{
		// Package 1 costs 30 berries and package 2 costs 54; the shortage popup gets Berry minus
		// the price, a negative number it shows as an absolute value.
		if( GSingletonMono<PUserManager>.Inst.Berry < 30 ) {
			GSingletonMono<PUIManager>.Inst.uiPopupNotEnoughBerryForShop.gameObject.SetActive(true);
			GSingletonMono<PUIManager>.Inst.uiPopupNotEnoughBerryForShop.Init(GSingletonMono<PUserManager>.Inst.Berry,GSingletonMono<PUserManager>.Inst.Berry-30);
			
		}else {
			GSingletonMono<PUIManager>.Inst.uiPopupPackagePurchase.gameObject.SetActive(true);
			GSingletonMono<PUIManager>.Inst.uiPopupPackagePurchase.Init(1,30);	
		}
	}
	public void OnPackageGood2()
	{
		if(GSingletonMono<PUserManager>.Inst.Berry < 54) {
			GSingletonMono<PUIManager>.Inst.uiPopupNotEnoughBerryForShop.gameObject.SetActive(true);
			GSingletonMono<PUIManager>.Inst.uiPopupNotEnoughBerryForShop.Init(GSingletonMono<PUserManager>.Inst.Berry,GSingletonMono<PUserManager>.Inst.Berry-54);
		} else {
			GSingletonMono<PUIManager>.Inst.uiPopupPackagePurchase.gameObject.SetActive(true);
			GSingletonMono<PUIManager>.Inst.uiPopupPackagePurchase.Init(2,54);
		}
	}

	public void OnShare()
	{
	}

	public void OnClose()
	{
		GSingletonMono<GIgawManager>.Inst.retention("SelectCloseAfterClearLv");

		GSingletonMono<GAdmobManager>.Inst.HideBanner();
		GSingletonMono<PUserManager>.Inst.StageFailed = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Admob");
	}

	public void OnRestart()
	{
		//clear창에서 재도전 시 하트를 한개 더줘야 한다!

		
		if (0 >= GSingletonMono<PUserManager>.Inst.Heart)
		{
			// With no hearts, the heart shop opens and gets Restart to call back.
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.inGameContinue = true;
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.gameObject.SetActive(true);
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.Init(Restart);
			return;
		}

		Restart();
	}

	private void Restart()
	{

		// Spends a heart only outside the heart event, then resets play and hides this popup.
		if (false == GSingletonMono<PGameEventManager>.Inst.HeratEvent.OnHeart)
		{
			--GSingletonMono<PUserManager>.Inst.Heart;
		}
		GSingletonMono<PPlayManager>.Inst.Reset();

		GSingletonMono<GAdmobManager>.Inst.HideBanner();
		gameObject.SetActive(false);
	}


	void OnFaceBookShareCB(string postID, string error, bool IsCancelled)
	{
		if( IsCancelled == true || (null != error && error !="" ))
		{	
			return;
		}	
		
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupFBShared.gameObject.SetActive(true);

	}
}
