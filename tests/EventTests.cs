/*
 * Drives the world map through the event table's rewards: the level-clear, get-flower and
 * strawberry-level popups, the event list, the notice badge and the infinity heart. Each test
 * starts with StartMapWhileEventsRun, which moves the table's windows around now before Start is
 * pressed, and Play fakes a clear by calling the clear popup's Init instead of playing the board.
 * Slots reads what a reward popup shows and Mails what the mailbox received, so each test can
 * check the shown reward against the mailed one, and Restart shows which rewards stay paid once.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Events (Csv/Event: level clear needs 3 first clears, get flower 5 three-flower clears; infinity heart ran 2026-11-27..30). The tests move the
// level-clear, get-flower and strawberry-level windows of the table (2026-12-01..2027-02-28) around today, whatever today is.
public class EventTests : Game
{
    /// <summary>
    /// Ui ends in "Popup (", so each popup name passed after it carries its own closing
    /// parenthesis, as in "Reward StrawberryLevel) A".
    /// </summary>
    const string Hud = "UI Root (2D)/Hud (Worldmap)/", Ui = "PWorldMapUIManager/Popup (";

    static PGameEventManager Events { get { return Inst<PGameEventManager>(); } }

    void StartMapWhileEventsRun()
    {
        Host.Start();
        Do("wait 3");
        // The infinity heart keeps its own window, so it is not running unless a test moves it, as
        // the second test does.
        foreach (PEvent e in Inst<PCsvManager>().csvEvent.list.Where(e => EType.InfinityHeart != e.Type))
        {
            // The windows are set after the intro has loaded the table and before Start, so the
            // map sees these events as running.
            e.StartTime = DateTime.Now.AddDays(-1);
            e.EndTime = DateTime.Now.AddDays(1);
        }
        Do("click UI Root (2D)/Intro OnClickStart", "wait 2");
    }

    void Restart()
    {
        NewRun();
        StartMapWhileEventsRun();
    }

    /// <summary>
    /// The clear comes from Init with the stage, a score of 12000 and the grade; Close then returns
    /// to the map.
    /// </summary>
    void Play(int stage, int grade)
    {
        Do("click UI Root (2D)/Map-1(Clone)/Panel_LevelNode/Location/Theme1/Stage-" + stage + " OnClickStage", "wait 1",
            "click " + Ui + "Level)/Animation/Button (Go)", "wait 2",
            "call UI Root (2D)/Popup (LevelClear) Init " + stage + " 12000 " + grade, "wait 1",
            "click UI Root (2D)/Popup (LevelClear)/Button (Close)", "wait 3");
    }

    // each reward slot as the player sees it: icon and count
    static string Slots(string popup)
    {
        // A slot whose count label is inactive adds only its icon name, as the ItemBox-Chain slots
        // do.
        return string.Join(", ", Enumerable.Range(1, 3).Select(i => Ui + popup + "/RewardList/Slot-" + i + "/").Select(slot =>
            GameObject.Find(slot + "Icon").GetComponent<UISprite>().spriteName + (Active(slot + "Count") ? " " + Text(slot + "Count") : "")));
    }

    static string Mails(PMailBoxManager.E_TYPE type)
    {
        // Mails name the item type, not the icon: the Item-0 slot is mailed as PetDelete, Item-2
        // as MoveInc and Cloverleaf as Clover.
        return string.Join(", ", Inst<PMailBoxManager>().dic.Values.Where(m => m.rewardType == type).Select(m => m.itemType + " " + m.count));
    }

    [Fact]
    public void ThreeFirstClearsBringTheLevelClearRewardOnceAndTheListDetailsEachEvent()
    {
        StartMapWhileEventsRun();
        for (int stage = 1; stage <= 3; ++stage)
        {
            Assert.False(Active(Ui + "Reward LevelClear)"));
            Play(stage, 2);
        }
        // The popup opens only after the third first clear.
        Assert.True(Active(Ui + "Reward LevelClear)"));
        Assert.Equal("Item-0 1, Item-2 1, Cloverleaf 5", Slots("Reward LevelClear)"));
        Do("click " + Ui + "Reward LevelClear)/Button (Get)");
        Assert.False(Active(Ui + "Reward LevelClear)"));
        Assert.Equal("PetDelete 1, MoveInc 1, Clover 5", Mails(PMailBoxManager.E_TYPE.E_LEVELCLEAR));

        Restart();
        // The count survives the restart, and the popup does not open a second time.
        Assert.Equal(3, Events.LevelClear);
        Assert.False(Active(Ui + "Reward LevelClear)"));

        Do("open " + Ui + "Event List)", "click " + Ui + "Event List)/Grid/GameEvent (Get Flower)");
        Assert.Equal(Localization.Get("EventInfo_3"), Text(Ui + "Event Details)/Label (Desc)"));
        Assert.Equal(Localization.Get("Event3_period"), Text(Ui + "Event Details)/Label (Period)"));
        Assert.Equal("Item-4 1, Heart 3, Strawberry 2", Slots("Event Details)"));
        Do("click " + Ui + "Event List)/Grid/GameEvent (Infinity Heart)");
        Assert.Equal("ItemBox-Chain, ItemBox-Chain, ItemBox-Chain", Slots("Event Details)"));
        Do("click " + Ui + "Event List)/Grid/GameEvent (Level Clear)");
        Assert.Equal("Item-0 1, Item-2 1, Cloverleaf 5", Slots("Event Details)"));
        // The first Escape closes the details, the second the list.
        Do("key Escape", "key Escape");
        Assert.False(Active(Ui + "Event List)"));
    }

    [Fact]
    public void EventsRunInTheirWindowAndTheInfinityHeartSparesHearts()
    {
        StartMapWhileEventsRun();
        // Only these two events are running; the infinity heart is outside its window.
        Assert.Equal(new[] { EType.LevelClear, EType.GetFlower }, Events.EL.Where(e => e.IsRunning()).Select(e => e.Type));
        Assert.Equal("[b]![/b]", Text(Hud + "GameNotice/Count"));
        Do("click " + Hud + "GameNotice");
        Assert.True(Active(Ui + "Game Notice)"));
        Assert.False(Active(Hud + "GameNotice/Count"));
        Do("key Escape");

        Assert.False(Active(Hud + "Heart/Infinity"));
        Assert.True(Active(Hud + "Heart/Label (Time)"));
        // a mail's check-mailbox popup, a level and back, then another mail's: its close checks the events on the new HUD
        Coupon("WELCOME2024");
        Do("click " + Ui + "Check MailBox)/Button (OK)");
        Play(1, 3);
        // HeratEvent's window is opened only now, so only the second mail's popup close finds it
        // running.
        Events.HeratEvent.csv.StartTime = DateTime.Now.AddDays(-1);
        Events.HeratEvent.csv.EndTime = DateTime.Now.AddDays(1);
        Coupon("BERRYHEART");
        Do("click " + Ui + "Check MailBox)/Button (OK)");
        Assert.False(Active(Ui + "Check MailBox)"));
        Assert.True(Active(Hud + "Heart/Infinity"));
        Assert.False(Active(Hud + "Heart/Label (Time)"));
        int hearts = Inst<PUserManager>().Heart;
        Play(1, 3);
        // With the infinity heart on, a level leaves the heart count as it was.
        Assert.Equal(hearts, Inst<PUserManager>().Heart);

        PEventSetting setting = GameObject.Find(Hud + "EventSetting").GetComponent<PEventSetting>();
        setting.EndTime = "2026-11-30";
        // For this end date CompareDate hides the HUD's event setting.
        setting.CompareDate();
        Assert.False(Active(Hud + "EventSetting"));
    }

    [Fact]
    public void GetFlowerRewardOpensOnlyAtItsCountAndMailsEachRewardAsItsItem()
    {
        StartMapWhileEventsRun();
        Events.GetFlower = 6;
        Do("call " + Hud + "CheckEvent CheckEvent");
        // Six is not the count, so the check opens nothing; five opens the popup.
        Assert.False(Active(Ui + "Reward GetFlower)"));
        Events.GetFlower = 5;
        Do("call " + Hud + "CheckEvent CheckEvent");
        Assert.Equal("Item-4 1, Heart 3, Strawberry 2", Slots("Reward GetFlower)"));
        Do("key Escape");
        // Closing with Escape mails all three slots: Item-4 as Bomb and Strawberry as Berry.
        Assert.Equal("Bomb 1, Heart 3, Berry 2", Mails(PMailBoxManager.E_TYPE.E_GETFLOWER));
        Do("call " + Hud + "CheckEvent CheckEvent");
        // A check after the reward is paid opens nothing again.
        Assert.False(Active(Ui + "Reward GetFlower)"));
    }

    void PlayStrawberryA()
    {
        // The first entry of the event-level list is played, and the clear is given for stage 0.
        Do("open " + Ui + "Event Level)", "click " + Ui + "Event Level)/Grid/Event Level List(Clone)#1/Button (Play)", "wait 2",
            "call UI Root (2D)/Popup (LevelClear) Init 0 12000 3", "wait 1", "click UI Root (2D)/Popup (LevelClear)/Button (Close)", "wait 3");
    }

    [Fact]
    public void StrawberryLevelFromTheEventLevelPopupPaysItsRewardOnceAndMovesNoStage()
    {
        StartMapWhileEventsRun();
        PlayStrawberryA();
        // The captured console output shows which map file the level loaded.
        Assert.Contains("Map/Strawberry-A", console.ToString());
        Assert.Equal(0, Inst<PWorldMapManager>().nowStageIndex);
        Assert.Equal("Item-0 1, Cloverleaf 3, ItemBox-Chain", Slots("Reward StrawberryLevel) A"));
        Do("click " + Ui + "Reward StrawberryLevel) A/Button (Get)");
        // The chain box in the third slot is shown but not mailed.
        Assert.Equal("PetDelete 1, Clover 3", Mails(PMailBoxManager.E_TYPE.E_STRAWBERRYLEVEL));
        Restart();
        PlayStrawberryA();
        // Played again after a restart, the level shows no reward and mails nothing more.
        Assert.False(Active(Ui + "Reward StrawberryLevel) A"));
        Assert.Equal("PetDelete 1, Clover 3", Mails(PMailBoxManager.E_TYPE.E_STRAWBERRYLEVEL));
    }
}
