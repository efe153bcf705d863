/*
 * Drives the world map itself: stage nodes and the navi marker, switching between worlds, the
 * level popup, stage locks released by berries or flowers, heart refill and the heart shop,
 * back-key handling of stacked popups, the debug panel and clear-grade bookkeeping. The tests mix
 * UI commands sent through Do with direct calls on PWorldMapManager and PUserManager. Progress
 * jumps the current stage and rebuilds the map, so assertions that follow see the new layout. Wait
 * takes seconds, as the 1800-second heart refill shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldMapTests : Game
{
    const string M1 = "UI Root (2D)/Map-1(Clone)/Panel_LevelNode/Location/Theme1/";
    const string HUD = "UI Root (2D)/Hud (Worldmap)/";
    const string POP = "PWorldMapUIManager/Popup (";

    static PWorldMapManager Map { get { return Inst<PWorldMapManager>(); } }
    static PUserManager User { get { return Inst<PUserManager>(); } }

    // progress as if levels were played, then the map made again and the navi arrived
    static void Progress(int nowStageIndex)
    {
        // Init rebuilds the map from nowStageIndex; the 1.5-second wait lets the navi marker
        // finish moving before anything is asserted.
        Map.nowStageIndex = nowStageIndex;
        Map.Init();
        Host.Do("wait 1.5");
    }

    [Fact]
    public void MapShowsStagesLockNaviAndTheWorldNaviChangesMap()
    {
        StartMap();
        Assert.Equal("1", Text(M1 + "Stage-1/Label (Level)"));
        Assert.Equal("8", Text(M1 + "Stage-8/Label (Level)"));
        Assert.True(Active(M1 + "Stage-Lock-1/Stage Lock (Deco)"));
        Assert.True(Active(M1 + "Stage-1/Navi(Clone)"));

        Do("click " + HUD + "WorldNavi", "click " + POP + "World Navi)/World-2", "wait 1");
        Assert.False(Active("UI Root (2D)/Map-1(Clone)"));
        Assert.Equal("9", Text("UI Root (2D)/Map-2(Clone)/Panel_LevelNode/Location/Theme2/Stage-9/Label (Level)"));
        Do("click " + HUD + "WorldNavi", "click " + POP + "World Navi)/World-1", "wait 1");
        Assert.True(Active(M1 + "Stage-1/Navi(Clone)"));
        Assert.False(Active("UI Root (2D)/Map-2(Clone)"));
    }

    [Fact]
    public void LevelPopupShowsTheLevelFileAndGoSpendsAHeart()
    {
        StartMap();
        PMapData map = new PMapData();
        map.Load("Map/1");
        // A grade of 2 lights the Rating-2 mark but not Rating-3; two of the level's first booster
        // make Booster-1 read x2.
        Map.UpdateStageClearGrade(1, 2);
        Inst<PItemManager>().Add(map.extSetting.booster[0], 2);
        Do("click " + M1 + "Stage-1");
        const string L = POP + "Level)/Animation/";
        Assert.Equal(string.Format(Localization.Get("PopLevel_lv"), 1), Text(L + "Label (Level)"));
        Assert.True(Active(L + "Level Rating/Rating-2/Mark/Sprite"));
        Assert.False(Active(L + "Level Rating/Rating-3/Mark/Sprite"));
        for (int i = 0; i < 3; ++i)
        {
            // Mission slots whose type is NONE show a lock; the others show the count read from
            // the level file.
            if (EMission.NONE == map.missionType[i]) Assert.True(Active(L + "Mission/Mission-" + (i + 1) + "/Sprite (Lock)"));
            else Assert.Equal(map.missionCnt[i].ToString(), Text(L + "Mission/Mission-" + (i + 1) + "/Mission Qty/Label (Mission Qty)"));
        }
        Assert.Equal("x2", Text(L + "Boosters/Booster-1/Item Qty/Label (ItemQty)"));
        Assert.True(Active(L + "Boosters/Booster-2/Item Add") || Active(L + "Boosters/Booster-2/Sprite (Lock)"));
        Do("click " + L + "Button (Go)", "wait 1");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        // Go spends one heart, and playStageIndex is zero-based, so Stage-1 maps to 0.
        Assert.Equal(4, User.Heart);
        Assert.Equal(0, Map.playStageIndex);
    }

    [Fact]
    public void LockedStageReleasesBy20BerriesAndOpensStage7()
    {
        StartMap();
        Progress(6);
        Do("click " + M1 + "Stage-Lock-1");
        // After Progress(6) with no grades there are 0 of the 16 flowers needed, so flower release
        // is disabled and only berries remain.
        Assert.Equal("0/16", Text(POP + "Level Locked)/Animation/Label (Flower)"));
        Assert.True(Active(POP + "Level Locked)/Animation/Button (Release by Flower)_Disable"));
        Do("click " + POP + "Level Locked)/Animation/Button (Release by Berry)");
        Assert.True(Active(POP + "Not Enough Berry)"));

        User.Berry = 25;
        // The berry release costs 20, taking 25 down to 5, and moves the current stage and the
        // navi marker to Stage-7.
        Do("close " + POP + "Not Enough Berry)", "click " + POP + "Level Locked)/Animation/Button (Release by Berry)", "wait 2");
        Assert.Equal(5, User.Berry);
        Assert.Equal(7, Map.nowStageIndex);
        Assert.False(Active(POP + "Level Locked)"));
        Assert.False(Active(M1 + "Stage-Lock-1/Stage Lock (Deco)"));
        Assert.True(Active(M1 + "Stage-7/Navi(Clone)"));
    }

    [Fact]
    public void HeartsShowRefillAndTheHeartShopSellsThem()
    {
        StartMap();
        User.Heart = 3;
        Do("wait 2");
        Assert.Equal("[b]3[/b]", Text(HUD + "Heart/Label (Count)"));
        // With 3 hearts, below the cap, the countdown runs from 30:00; after 1800 seconds one
        // heart is added.
        Assert.Equal("29:59", Text(HUD + "Heart/Label (Time)"));
        Wait(1800);
        Assert.Equal("[b]4[/b]", Text(HUD + "Heart/Label (Count)"));

        Do("click " + HUD + "Heart", "click " + POP + "Heart Shop)/Button (Buy)");
        Assert.True(Active(POP + "Not Enough Berry)"));
        User.Berry = 10;
        Do("close " + POP + "Not Enough Berry)", "click " + POP + "Heart Shop)/Button (Buy)", "wait 1");
        // Buying adds 5 hearts for 10 berries, 4 + 5 = 9, and the timer label then reads Full.
        Assert.Equal(9, User.Heart);
        Assert.Equal(0, User.Berry);
        Assert.Equal("Full", Text(HUD + "Heart/Label (Time)"));
        Assert.False(Active(POP + "Heart Shop)"));
    }

    [Fact]
    public void BackKeyClosesTheNewestPopupThenAsksToQuit()
    {
        StartMap();
        Inst<PWorldMapUIManager>().HidePopups();
        // Heart Shop opens first and World Navi second, so the first Escape closes World Navi, the
        // newest popup.
        Do("click " + HUD + "Heart", "click " + HUD + "WorldNavi", "key Escape", "wait 0.2");
        Assert.False(Active(POP + "World Navi)"));
        Assert.True(Active(POP + "Heart Shop)"));
        // The second Escape closes Heart Shop; the third, with no popup left, opens App Close.
        Do("key Escape", "wait 0.2", "key Escape", "wait 0.2");
        Assert.True(Active(POP + "App Close)"));
        Do("key Escape", "wait 0.2");
        Assert.False(Active(POP + "App Close)"));
        // Escape toggles App Close shut, and the next Escape opens it again; Yes then quits the
        // application.
        Do("key Escape", "wait 0.2", "click " + POP + "App Close)/Button (Yes)");
        Assert.Contains("Application.Quit", console.ToString());
    }

    [Fact]
    public void DebugPanelAddsHeartsBerriesCloversAndClearsFiveStages()
    {
        StartMap();
        foreach (string b in new[] { "Heart", "Berry", "Clover", "Clear Level" })
            Do("click " + HUD + "TestEditLevel/Button (" + b + ")");
        Do("wait 2");
        // Together the four debug buttons end with 25 hearts, 50 berries, 50 clovers and five
        // stages cleared, with the navi moved on to Stage-6.
        Assert.Equal(25, User.Heart);
        Assert.Equal(50, User.Berry);
        Assert.Equal(50, User.Clover);
        Assert.Equal(5, Map.nowStageIndex);
        Assert.Equal("[b]50[/b]", Text(HUD + "Strawberry/Label (Count)"));
        Assert.Equal("StageButton", GameObject.Find(M1 + "Stage-5/Sprite (StageBtn)").GetComponent<UISprite>().spriteName);
        Assert.True(Active(M1 + "Stage-6/Navi(Clone)"));
    }

    [Fact]
    public void BestGradeIsKeptClearsAreCountedAndBothShow()
    {
        StartMap();
        // Only the best grade is kept: the sequence 2, 1, 3, 2 leaves 3.
        foreach (int g in new[] { 2, 1, 3, 2 }) Map.UpdateStageClearGrade(1, g);
        Map.UpdateStageClearGrade(2, 1);
        for (int i = 0; i < 3; ++i) Map.AddStageClearCount(1);
        Map.Save();
        Map.Load();
        Assert.Equal(3, Map.GetStageClearGrade(1));
        Assert.Equal(0, Map.GetStageClearGrade(3));
        Assert.Equal(3, Map.GetStageClearCount(1));
        // Flowers add up the best grades, 3 for stage 1 plus 1 for stage 2, and the unplayed stage
        // 3 reads 0.
        Assert.Equal(4, Map.Flower);
        Progress(8);
        Assert.True(Active(M1 + "Stage-1/Level Rating on Map-3(Clone)"));
        Assert.True(Active(M1 + "Stage-2/Level Rating on Map-1(Clone)"));
        Do("click " + M1 + "Stage-8");
        // The uncleared Stage-8 shows Reward; the cleared Stage-1 shows Clover Notice instead.
        Assert.True(Active(POP + "Level)/Animation/Reward"));
        Assert.False(Active(POP + "Level)/Animation/Clover Notice"));
        Do("click " + M1 + "Stage-1");
        Assert.False(Active(POP + "Level)/Animation/Reward"));
        Assert.True(Active(POP + "Level)/Animation/Clover Notice"));
    }

    [Fact]
    public void LockOpensByFlowersOnlyAtTheCurrentStage()
    {
        StartMap();
        // At the start of the map, neither the lock nor a stage past the current one opens any
        // popup.
        Do("click " + M1 + "Stage-Lock-1", "click " + M1 + "Stage-7");
        Assert.False(Active(POP + "Level Locked)"));
        Assert.False(Active(POP + "Level)"));
        // Six stages at grade 3 give 18 flowers, more than the 16 needed, so the flower button
        // works once the lock is the current stage.
        for (int id = 1; id <= 6; ++id) Map.UpdateStageClearGrade(id, 3);
        Progress(6);
        Do("click " + M1 + "Stage-Lock-1");
        Assert.Equal("18/16", Text(POP + "Level Locked)/Animation/Label (Flower)"));
        Do("click " + POP + "Level Locked)/Animation/Button (Release by Flower)", "wait 2");
        Assert.Equal(7, Map.nowStageIndex);
        Assert.True(Active("UI Root (2D)/Map-1(Clone)/Panel_Obj/HorGroup/Group-1/Position-Lock-1/Clear"));
        Assert.False(Active("UI Root (2D)/Map-1(Clone)/Panel_Obj/HorGroup/Group-1/Position-Lock-1/Default"));
    }

    [Fact]
    public void ProgressOpensTheRewardNextMapAndMaxClearPopups()
    {
        StartMap();
        Progress(9);
        Do("wait 2");
        // Reaching index 9 opens both the reward popup and the next-map popup; confirming the
        // reward puts one alert in the mailbox.
        Assert.True(Active(POP + "Level Reward)"));
        Assert.True(Active(POP + "World Map Next)"));
        Do("click " + POP + "Level Reward)/Button (Confirm)", "click " + POP + "World Map Next)/Button (Next)", "wait 1");
        Assert.Equal(1, Inst<PMailBoxManager>().AlertCount());
        Assert.True(Active("UI Root (2D)/Map-2(Clone)/Panel_LevelNode/Location/Theme2/Stage-9/Navi(Clone)"));
        Progress(12);
        // At index 12 the max-clear popup appears.
        Assert.True(Active(POP + "Level Max Clear)"));
    }

    [Fact]
    public void WithNoHeartsTheShopOpensAndItsBuyContinuesToTheLevel()
    {
        StartMap();
        User.Heart = 0;
        // With no hearts, clicking a stage opens the heart shop instead of the level popup.
        Do("click " + M1 + "Stage-1");
        Assert.True(Active(POP + "Heart Shop)"));
        Assert.False(Active(POP + "Level)"));
        User.Heart = 1;
        Do("close " + POP + "Heart Shop)", "click " + M1 + "Stage-1");
        // The level popup was opened with 1 heart, which then drops to 0, so Go detours through
        // the heart shop and the buy carries on into the level.
        User.Heart = 0;
        User.Berry = 10;
        Wait(1700);
        Do("click " + POP + "Level)/Animation/Button (Go)", "click " + POP + "Heart Shop)/Button (Buy)", "wait 1");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        // 0 + 5 bought − 1 spent = 4; although 1700 seconds passed earlier, the refill countdown
        // then stands near a full 1800.
        Assert.Equal(4, User.Heart);
        Assert.InRange(User.HeartExpireSec, 1790, 1800);
    }

    [Fact]
    public void HeartsRefillOneEvery1800SecondsUpToFive()
    {
        StartMap();
        User.Heart = 0;
        Do("wait 1");
        // One heart is added every 1800 seconds: 7200 more seconds add four and reach the cap of
        // 5, after which further waiting adds nothing.
        Wait(1800);
        Assert.Equal(1, User.Heart);
        Wait(7200);
        Assert.Equal(5, User.Heart);
        Assert.Equal("Full", User.HeartExpiredTime);
        Wait(1800);
        Assert.Equal(5, User.Heart);
    }
}
