/*
 * Plays levels in the Level scene: HUD, boosters, clears and fails, out of moves, pause, tutorial,
 * and the random-skill zombie with its board effects. Stage 1 is reached through the map's Go
 * button by PlayStage1; other stages load directly through Play, which sets playStageIndex before
 * loading the scene. Effects that wait on an animation are finished by calling their animation
 * events by hand, and clears and fails by calling the popups' Init or Show. Slot and Amount read
 * board cells and booster counts, and most asserts read labels, singleton fields and scene names.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The Level scene: HUD, boosters, clear, fail, out of moves, pause, tutorials, random skill and effects.
public class LevelTests : Game
{
	/// <summary>
	/// SLOT ends in "Slot-", so the booster slot number is appended to it.
	/// </summary>
	const string R = "UI Root (2D)/", HUD = R + "Panel (HUD)/", SLOT = HUD + "Item Slots/Slot-";

	PUserManager user { get { return Inst<PUserManager>(); } }
	PPlayManager play { get { return Inst<PPlayManager>(); } }

	// stage 1 from the map: its popup, Go
	void PlayStage1()
	{
		StartMap();
		Do("click " + R + "Map-1(Clone)/Panel_LevelNode/Location/Theme1/Stage-1 OnClickStage",
			"click PWorldMapUIManager/Popup (Level)/Animation/Button (Go)", "wait 1");
	}

	// a stage as the map's Go loads it
	void Play(int stageIndex)
	{
		Inst<PWorldMapManager>().playStageIndex = stageIndex;
		SceneManager.LoadScene("Level");
		// The mission popup's animation end is called by hand so that play can begin.
		Do("wait 1", "click " + R + "Popup (Mission)/Animation OnEndOfAnimation");
	}

	static PBlockSlot Slot(int x, int y) { return GameObject.Find(R + "Board/Slot-" + x + "-" + y).GetComponent<PBlockSlot>(); }

	/// <summary>
	/// The amount label holds a bare number, parsed as an int.
	/// </summary>
	static int Amount(int slot) { return int.Parse(Text(SLOT + slot + "/Amount/Label")); }

	[Fact]
	public void GoOnStage1ShowsMissionsMovesScoreAndTheMissionPopup()
	{
		PlayStage1();
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
		// Going in has left Heart at 4.
		Assert.Equal(4, user.Heart);
		Assert.Equal(16, GameObject.Find(R + "Board").transform.childCount);
		Assert.Equal(new[] { "10", "10" }, new[] { 1, 2 }.Select(i => Text(HUD + "Mission/Mission-" + i + "/Label (Count)")));
		// The third mission has no count because the level's third mission is NONE.
		Assert.False(GameObject.Find(HUD + "Mission/Mission-3/Label (Count)").GetComponent<UILabel>().enabled);
		Assert.Equal("20", Text(HUD + "Moves/Label (Moves)"));
		Assert.Equal("0", Text(HUD + "Moves/Label (Score)"));
		// The expected x is -48 + 0.6 * 96 = 9.6: the mark sits at 60 percent of a 96-wide track
		// starting at -48.
		Assert.Equal(-48 + 0.6f * 96, GameObject.Find(HUD + "Moves/Slider (Score)/Mark-2").transform.localPosition.x, 3);
		Assert.Equal("10", Text(R + "Popup (Mission)/Animation/Mission Location/Mission-2/Label (Mission)-2-1"));
		Assert.Equal("Bgm(InGame)", Inst<GSoundManager>().GetComponent<AudioSource>().clip.name);
		Do("click " + R + "Popup (Mission)/Animation OnEndOfAnimation");
		Assert.False(Active(R + "Popup (Mission)"));

		// all clear only once both missions are done (the third is none)
		PHudMission mission = Inst<PUIManager>().hudMission;
		// Complete takes the mission index; with the third mission NONE, completing 0 and 1 clears
		// all.
		mission.Complete(0, 0);
		Assert.False(mission.isClearAll());
		mission.Complete(1, 0);
		Assert.True(mission.isClearAll());
	}

	[Fact]
	public void GradeFollowsTheLevelsScoreSteps()
	{
		PlayStage1();
		foreach (int grade in new[] { 1, 2, 3 })
		{
			// Each grade's score is set straight on the play manager; the array's first entry is
			// never used.
			play.score = new[] { 0, 900, 1800, 2700 }[grade];
			// One short wait lets the HUD pick up the new score and swap the grade icon.
			Do("wait 0.1");
			Assert.Equal("Score Rating-" + grade + "(Clone)", GameObject.Find(HUD + "Moves/Grade").transform.GetChild(0).name);
		}
		// The score label groups thousands with a comma.
		Assert.Equal("2,700", Text(HUD + "Moves/Label (Score)"));
	}

	[Fact]
	public void BuyingAndUsingBoostersInPlay()
	{
		PlayStage1();
		// The first slot is empty, so its click opens the purchase popup.
		user.Berry = 20;
		Do("click " + R + "Popup (Mission)/Animation OnEndOfAnimation", "click " + SLOT + "1");
		Assert.Equal("Move Potion: 5 more moves", Text(R + "Popup (BoosterPurchase)/Label (Desc)"));
		Do("click " + R + "Popup (BoosterPurchase)/Button (Buy)");
		// The potion costs 6 berries: 20 - 6 = 14, and the slot then holds 1.
		Assert.Equal(14, user.Berry);
		Assert.Equal(1, Amount(1));

		// the move potion: its animation's event adds 5 moves
		Do("click " + SLOT + "1", "click Fx-Booster-2 (MoveBottle)(Clone)/Ani OnEvent_1", "wait 1");
		// Stage 1's 20 moves plus the potion's 5 give 25, and with none left the slot shows Buy
		// again.
		Assert.Equal("25", Text(HUD + "Moves/Label (Moves)"));
		Assert.True(Active(SLOT + "1/Buy"));

		// the helicopter takes the picked pet away
		Do("click " + SLOT + "2", "click " + R + "Popup (BoosterPurchase)/Button (Buy)", "click " + SLOT + "2");
		Assert.Equal("Choose a pet.", Text(R + "Popup (BoosterChoice)/Guide/Label (Desc)"));
		Do("click " + R + "Board/Slot-1-1", "click " + R + "Popup (BoosterChoice)/Guide OnEndOfAnimation");
		Assert.False(Active(R + "Popup (BoosterChoice)"));
		// The booster is counted as spent once the pet is picked, before its effect plays.
		Assert.Equal(0, Inst<PItemManager>().GetAmount(PItemManager.E_TYPE.PetDelete));
		Do("wait 2", "click Fx-Booster-0(Clone)/Ani OnEvent_1");
		// Only the fx's animation event removes the pet; after it the play state is back to Idle.
		Assert.Null(Slot(1, 1).item);
		Assert.Equal(PPlayManager.E_STATE.Idle, play.state);

		// too few berries: the berry popup
		Do("click " + SLOT + "3", "click " + R + "Popup (BoosterPurchase)/Button (Buy)");
		// The helicopter's buy took 14 down to 4, too few for the third booster, so the berries
		// stay at 4 and the berry popup opens.
		Assert.Equal(4, user.Berry);
		Assert.True(Active("PWorldMapUIManager/Popup (Not Enough Berry)"));
	}

	[Fact]
	public void BoostersActOnTheBoard()
	{
		StartMap();
		Play(0);
		// The third slot takes two cells and swaps their items.
		Inst<PItemManager>().Add(PItemManager.E_TYPE.ChangePos, 1);
		PBlockItem a = Slot(0, 0).item, b = Slot(1, 0).item;
		Do("click " + SLOT + "3", "click " + R + "Board/Slot-0-0", "click " + R + "Board/Slot-1-0", "wait 2");
		Assert.Same(b, Slot(0, 0).item);
		Assert.Same(a, Slot(1, 0).item);

		Play(4);
		// Stage 4's slots start empty and show Buy; the three boosters are then added.
		Assert.True(Active(SLOT + "1/Buy"));
		foreach (PItemManager.E_TYPE type in new[] { PItemManager.E_TYPE.Cross, PItemManager.E_TYPE.Bomb, PItemManager.E_TYPE.Unicorn })
			Inst<PItemManager>().Add(type, 1);
		string guide = "click " + R + "Popup (BoosterChoice)/Guide OnEndOfAnimation";
		Do("click " + SLOT + "1", "click " + R + "Board/Slot-0-0", guide);
		// The cross on cell 0-0 empties row 0 and column 0 and leaves an item in every other cell.
		Assert.All(Inst<PBlockManager>().slots, s => Assert.Equal(0 != s.x && 0 != s.y, null != s.item));
		Do("click " + SLOT + "2", "click " + R + "Board/Slot-1-1", guide);
		// The bomb on 1-1 removes 1-1, 1-2, 2-1 and 2-2, leaving these five of the nine cells the
		// cross left.
		Assert.Equal(new[] { "Slot-3-1", "Slot-3-2", "Slot-1-3", "Slot-2-3", "Slot-3-3" }, Inst<PBlockManager>().slots.Where(s => null != s.item).Select(s => s.name));
		PMapData.E_TYPE pet = Slot(3, 3).item.type;
		Do("click " + SLOT + "3", "click " + R + "Board/Slot-3-3", guide);
		// The unicorn on 3-3 removes every pet of that cell's type from the board.
		Assert.DoesNotContain(Inst<PBlockManager>().slots, s => null != s.item && pet == s.item.type);
		// Once the boosters are spent, the third slot shows Buy and the cross count is 0.
		Assert.True(Active(SLOT + "3/Buy") && 0 == Inst<PItemManager>().GetAmount(PItemManager.E_TYPE.Cross));
	}

	[Fact]
	public void LevelClearRewardsAndNextOpensStage2sPopup()
	{
		PlayStage1();
		// Init takes the stage, score and grade, as the clear popup receives them at the end of a
		// level.
		Do("call " + R + "Popup (LevelClear) Init 1 12000 3");
		Assert.Equal("Score 12,000", Text(R + "Popup (LevelClear)/Clear Window/Label (Score)"));
		Assert.Equal("x2", Text(R + "Popup (LevelClear)/Clear Window/Clear Reward/Label (Clover)"));
		// After the clear: Heart is back to 5, there are 2 clovers, the map has moved on to stage
		// index 1, and grade 3 is kept for stage 1.
		Assert.Equal(new[] { 5, 2, 1, 3 }, new[] { user.Heart, user.Clover, Inst<PWorldMapManager>().nowStageIndex, Inst<PWorldMapManager>().GetStageClearGrade(1) });
		Do("click " + R + "Popup (LevelClear)/Button (Next)", "wait 3");
		Assert.Equal("Map", SceneManager.GetActiveScene().name);
		// Next goes to the map and opens the next stage's popup.
		Assert.Equal("Level 2", Text("PWorldMapUIManager/Popup (Level)/Animation/Label (Level)"));
	}

	[Fact]
	public void ClearRewardsGoByCountAndGrade()
	{
		PlayStage1();
		PWorldMapManager map = Inst<PWorldMapManager>();
		foreach (int grade in new[] { 2, 3, 1, 3 })
			Do("call " + R + "Popup (LevelClear) Init 1 5000 " + grade);
		// The four clears together give 3 clovers, while the single grade-3 first clear in the
		// previous test gave 2 on its own.
		Assert.Equal(1 + 2 + 0, user.Clover);
		Assert.True(Active(R + "Popup (LevelClear)/Clear Window/Reward Notice"));
		// The best grade, 3, is kept, all four clears are counted, and the stage index moves on
		// only once.
		Assert.Equal(new[] { 3, 4, 1 }, new[] { map.GetStageClearGrade(1), map.GetStageClearCount(1), map.nowStageIndex });
		// The get-flower count is 1 after these clears, though two of them were grade 3.
		Assert.Equal(1, Inst<PGameEventManager>().GetFlower);

		// package offers: 30 berries for package 1
		user.Berry = 20;
		Do("click " + R + "Popup (LevelClear)/Button (Package 1)");
		// Package 1 costs 30, so with 20 berries the popup asks for 30 - 20 = 10 more.
		Assert.Equal("You need 10 more berries.", Text(R + "Popup (NotEnoughBerryForShop)/Label (Need)"));
		user.Berry = 40;
		Do("click " + R + "Popup (LevelClear)/Button (Package 1)", "click " + R + "Popup (PackagePurchase)/Button (Purchase)");
		// With 40 berries the purchase leaves 10, and the item counts show the package's boosters
		// added.
		Assert.Equal(new[] { 10, 2, 4 }, new[] { user.Berry, Inst<PItemManager>().GetAmount(PItemManager.E_TYPE.PetDelete), Inst<PItemManager>().GetAmount(PItemManager.E_TYPE.Bomb) });
		Assert.True(Active(R + "Popup (ConfirmItemPurchase)"));

		Do("click " + R + "Popup (LevelClear)/Button (Close)", "wait 3");
		Assert.Equal("Map", SceneManager.GetActiveScene().name);
		// Close, unlike Next, goes to the map without opening a level popup.
		Assert.False(Active("PWorldMapUIManager/Popup (Level)"));
	}

	[Fact]
	public void FailOutOfMovesAndPause()
	{
		PlayStage1();
		play.score = 1234;
		Do("call " + R + "Popup (LevelFail) Show");
		// The fail popup shows the score set on the play manager, with a thousands comma.
		Assert.Equal("Score 1,234", Text(R + "Popup (LevelFail)/Label (Score)"));
		Do("click " + R + "Popup (LevelFail)/Button (Restart)", "wait 1");
		// Restart from the fail popup spends one heart and resets the score.
		Assert.Equal(3, user.Heart);
		Assert.Equal("0", Text(HUD + "Moves/Label (Score)"));

		// out of moves: 5 for 10 berries, then 2 by the ad, once
		user.Berry = 10;
		play.moveLimit = 0;
		Do("open " + R + "Popup (OutOfMoves)", "click " + R + "Popup (OutOfMoves)/Button (Add Moves)");
		// Add Moves spends all 10 berries and raises the moves from 0 to 5.
		Assert.Equal(new[] { "5", "0" }, new[] { Text(HUD + "Moves/Label (Moves)"), user.Berry.ToString() });
		Do("open " + R + "Popup (OutOfMoves)", "click " + R + "Popup (OutOfMoves)/Button (Add Moves)");
		// With no berries left, the second buy opens the berry popup instead.
		Assert.True(Active("PWorldMapUIManager/Popup (Not Enough Berry)"));
		Do("click " + R + "Popup (OutOfMoves)/Button (Free Moves)");
		// The free moves add 2 and are offered only once: the button is hidden when the popup
		// opens again.
		Assert.Equal("2", Text(HUD + "Moves/Label (Moves)"));
		Do("open " + R + "Popup (OutOfMoves)");
		Assert.False(Active(R + "Popup (OutOfMoves)/Button (Free Moves)"));

		// pause: the game stops; restart spends a heart; none: the heart shop
		Do("close " + R + "Popup (OutOfMoves)", "click " + HUD + "Option");
		// The option popup pauses the game by setting timeScale to 0, and Continue sets it back to
		// 1.
		Assert.Equal(0f, Time.timeScale);
		Do("click " + R + "Popup (Option)/Button (Continue)");
		Assert.Equal(1f, Time.timeScale);
		Do("click " + HUD + "Option", "click " + R + "Popup (Option)/Button (Restart)", "wait 1");
		// Restarting from pause spends one more heart and shows the mission popup again.
		Assert.Equal(2, user.Heart);
		Assert.True(Active(R + "Popup (Mission)"));
		user.Heart = 0;
		Do("click " + HUD + "Option", "click " + R + "Popup (Option)/Button (Restart)");
		// With no hearts, the restart opens the heart shop instead.
		Assert.True(Active("PWorldMapUIManager/Popup (Heart Shop)"));
		user.Berry = 10;
		Do("click PWorldMapUIManager/Popup (Heart Shop)/Button (Buy)", "wait 1");
		// Buying hearts with 10 berries leaves Heart at 4.
		Assert.Equal(4, user.Heart);
		Do("click " + HUD + "Option", "click " + R + "Popup (Option)/Button (Map)", "wait 3");
		Assert.Equal("Map", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheLevelTutorialShowsOnce()
	{
		StartMap();
		string stage = "click " + R + "Map-1(Clone)/Panel_LevelNode/Location/Theme1/Stage-1 OnClickStage", tut = R + "Tutorial (Level)/";
		Do(stage);
		// The tutorial opens on the first click of stage 1 and shows one step at a time.
		Assert.True(Active(tut + "Step-1"));
		Do("click " + tut + "Step-1/Button (Next)");
		Assert.True(Active(tut + "Step-2") && !Active(tut + "Step-1"));
		Do("click " + tut + "Step-2/Button (Next)", "click " + tut + "Confirm/Button (OK)");
		Assert.False(Active(R + "Tutorial (Level)"));
		Do("click PWorldMapUIManager/Popup (Level)/Animation/Button (Close)", stage);
		// Once it has been closed with OK, it does not show when stage 1 is clicked again.
		Assert.False(Active(R + "Tutorial (Level)"));
	}

	[Fact]
	public void RandomSkillZombieAndBoardEffects()
	{
		StartMap();
		Play(5);
		string z = R + "RndSkill Zombie/";
		// The zombie's appear animation is ended by hand so the pets can attack.
		Do("click " + z + "Ani OnAppearDone");
		for (int i = 0; i < 3; ++i) Do("click " + R + "RndSkill Pet OnAttack");
		// Three attacks take the zombie's HP bar to 0, and the damage label reads 10.
		Assert.Equal(0f, GameObject.Find(z + "HP").GetComponent<UIProgressBar>().value);
		Assert.Equal("10", Text(z + "DamageCount(Clone)/Label"));
		// The zombie's reward is picked at random, so either branch may run: extra moves or a
		// special pet.
		if (Active(R + "RndSkill Reward (Moves)"))
		{
			Do("click " + R + "RndSkill Reward (Moves) OnEvent", "wait 1");
			// The moves reward brings the label to 33.
			Assert.Equal("33", Text(HUD + "Moves/Label (Moves)"));
		}
		else
		{
			Do("click " + R + "RndSkill Reward (Pet) OnEvent");
			// Exactly one cell then holds a special pet, whose type is Special_Horz or later in
			// the enum.
			Assert.Single(Inst<PBlockManager>().slots, s => null != s.item && PMapData.E_TYPE.Special_Horz <= s.item.type);
		}

		// a zombie's bullet turns a pet into another; the bonus banner closes at its event
		PBlockItem pet = Slot(0, 0).item;
		PMapData.E_TYPE was = pet.type;
		// The bullet flies from cell 1-1 to 0-0 with the Change attack, and its hit and destroy
		// events are called by hand.
		PFXBullet.Create("Prefabs/Fx/Zombie/Zombie-1/Fx-Zombie-1", Slot(1, 1).tmCache, Slot(0, 0), (int)PBlockItem.E_ATTACK.Change);
		Do("wait 1", "click Fx-Zombie-2(Clone) OnAnimationZombieHit", "click Fx-Zombie-2(Clone) OnAnimationDestroy", "wait 2");
		// The pet keeps its object, but its type changes.
		Assert.NotEqual(was, pet.type);
		Slot(0, 0).shield = true;
		PFXBullet.Create("Prefabs/Fx/Zombie/Zombie-1/Fx-Zombie-1", Slot(1, 1).tmCache, Slot(0, 0), (int)PBlockItem.E_ATTACK.Ice);
		Do("wait 1", "click Fx-Zombie-2(Clone) OnAnimationZombieHit");
		// The first Ice hit spends the shield, shows its fx and leaves the pet un-iced; the second
		// hit turns it to ICE.
		Assert.True(Active(R + "Board/Slot-0-0/Fx Obstacle Shield(Clone)") && !Slot(0, 0).shield && PMapData.E_TYPE.ICE != pet.type);
		Do("click Fx-Zombie-2(Clone) OnAnimationZombieHit");
		Assert.Equal(PMapData.E_TYPE.ICE, pet.type);

		// what the board's matching calls: a cell's pet goes with its points
		Do("call " + R + "Board/Slot-2-2 DeleteItem 120 True");
		Assert.Equal("120", Text(R + "Board/Slot-2-2/Fx-Score(Clone)/Label"));
		Assert.Equal(120, play.score);
		// The bonus popup stays open until its fx calls OnEvent_1.
		Do("open " + R + "Popup (Bonus)", "click " + R + "Popup (Bonus)/Fx OnEvent_1");
		Assert.False(Active(R + "Popup (Bonus)"));
	}
}
