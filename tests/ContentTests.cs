/*
 * Plays the world map's popups through path-addressed commands, and checks both the labels shown
 * and the managers' state for the lab, quests, mailbox, roulette, daily gift and battle zone. Each
 * test starts at the map and issues Do commands such as click, open, close, wait, call, offline
 * and online. It moves the clock with Wait and reads results through Text, Active and the Inst
 * managers. Amounts are traced from known starts: one debug Clover or Berry click adds 50, as the
 * asserts on 40, 45 and 30 after fixed costs show.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Lab, quests, mailbox, roulette, daily gift, battle zone; then the rules they rest on.
public class ContentTests : Game
{
    /// <summary>
    /// Each prefix ends on an open parenthesis, so each use appends a popup or button name and its
    /// closing one: UI + "Lab)" reads "PWorldMapUIManager/Popup (Lab)".
    /// </summary>
    const string UI = "PWorldMapUIManager/Popup (", HUD = "UI Root (2D)/Hud (Worldmap)/", DEBUG = HUD + "TestEditLevel/Button (";
    /// <summary>
    /// LAB ends on "LabItem-", so a number picks the lab node, and LAB1 is the first node; DAY
    /// likewise takes a day number, as in DAY + "2/Gift Lock".
    /// </summary>
    const string LAB = UI + "Lab)/Animation/Panel (List)/Grid/LabItem-", LAB1 = LAB + "1/", DAY = UI + "Daily Gift)/Animation/Gift List/Day-";
    /// <summary>
    /// LINE stops inside a timeline entry's name, which is completed with "Win)" or "Defeat)" and
    /// the "(Clone)" suffix of a spawned entry.
    /// </summary>
    const string BZ = UI + "Battle Zone)/Animation/", LINE = BZ + "Timeline/Grid/BattleZone Timeline (";

    /// <summary>
    /// These properties call Inst on every read instead of caching the manager.
    /// </summary>
    static PUserManager User { get { return Inst<PUserManager>(); } }
    static PMailBoxManager Mail { get { return Inst<PMailBoxManager>(); } }

    // the map with the start's quest notice answered
    void Map()
    {
        StartMap();
        Do("click " + UI + "Quest Notify)/Button (No)");
    }

    /// <summary>
    /// Asserts that exactly one held mail has this reward type, failing on none or two, and returns
    /// it; mails of other types may also be held.
    /// </summary>
    PMail OnlyMail(PMailBoxManager.E_TYPE type)
    {
        return Assert.Single(Mail.dic.Values, m => m.rewardType == type);
    }

    // level 6 by the debug panel, 50 berries, the lab's first notice taken to the lab
    void OpenLab()
    {
        Map();
        Assert.False(Active(HUD + "Lab/Sub"));
        Do("click " + DEBUG + "Clear Level)", "click " + DEBUG + "Berry)", "wait 1");
        Assert.Equal(Localization.Get("PopLab_lookaround"), Text(UI + "Notification)/Label (Msg)"));
        Do("click " + UI + "Notification)/Button (Yes)", "wait 1");
        Assert.True(Active(HUD + "Lab/Sub"));
        // The first node's unlock price shows as 20 berries.
        Assert.Equal("20", Text(LAB1 + "Lock/Button (Unlock)/Label (Berry)"));
    }

    [Fact]
    public void LabUnlocksForBerriesAndAfterItsTimeMailsItsItem()
    {
        OpenLab();
        Do("click " + LAB1 + "Lock/Button (Unlock)", "wait 1");
        // 50 berries less the 20-berry price leaves 30.
        Assert.Equal(50 - PConfig.LAB_UNLOCK_BERRY, User.Berry);
        Assert.Equal("Helicopter", Text(LAB1 + "Release/Laboratory (Pending)/Label (Desc)"));
        // The research takes 30 minutes: one second after unlocking, 1800 s show as 00:29:59, and
        // the Wait(1800) below runs it out.
        Assert.Equal("00:29:59", Text(LAB1 + "Release/Laboratory (Pending)/Label (RemainTime)"));
        Wait(1800);
        Assert.True(Active(LAB1 + "Release/Laboratory (Finish)"));
        Assert.Equal("1", Text(HUD + "Lab/Count"));
        Assert.Equal(Localization.Get("PopLab_checkout"), Text(UI + "Notification)/Label (Msg)"));
        Do("click " + LAB1 + "Release/Laboratory (Finish)/Button (Receive)", "wait 1");
        PMail mail = OnlyMail(PMailBoxManager.E_TYPE.E_LAB);
        Assert.Equal(PItemManager.E_TYPE.PetDelete, mail.itemType);
        Assert.True(Active(UI + "Check MailBox)"));
        Assert.True(Active(LAB1 + "Release/Laboratory (Pending)"));
        Assert.False(Active(HUD + "Lab/Count"));
        Assert.True(Inst<PQuestManager>().Get(5).isComplete);
    }

    [Fact]
    public void LabTimerGetNowAndRetry()
    {
        OpenLab();
        // The first two unlocks take the berries from 50 to 30 and then to 10, so the third unlock
        // asks for more berries.
        Do("click " + LAB1 + "Lock/Button (Unlock)", "click " + LAB + "2/Lock/Button (Unlock)", "click " + LAB + "3/Lock/Button (Unlock)");
        Assert.True(Active(UI + "Not Enough Berry)"));
        Wait(900);
        // Half of the 1800 s have passed, so the bar reads 0.5 to two decimals and 899 or 900
        // seconds remain.
        Assert.Equal(0.5f, GameObject.Find(LAB1 + "Release/Laboratory (Pending)/Progress").GetComponent<UIProgressBar>().value, 2);
        Assert.InRange(Inst<PLabManager>().GetRemainSeconds(0), 899, 900);
        // The second node was unlocked too and is still running.
        Assert.Equal(PLabStatus.E_TYPE.PENDING, Inst<PLabManager>().Get(1).type);
        Do("click " + LAB1 + "Release/Laboratory (Pending)/Button (GetNow)");
        Assert.True(Active(UI + "Not Enough Clover)"));
        Do("click " + DEBUG + "Clover)", "click " + LAB1 + "Release/Laboratory (Pending)/Button (GetNow)", "wait 1");
        // Getting the result at once cost 5 of the 50 clovers.
        Assert.Equal(45, User.Clover);
        Assert.Equal(PLabStatus.E_TYPE.FINISH, Inst<PLabManager>().Get(0).type);
        // Only node 0 is finished while node 1 still runs, so the badge count is one.
        Assert.Equal(1, Inst<PLabManager>().GetBadgeCount());

        // a node whose time ran out on a failed roll shows Fail; Retry starts its full time again
        Inst<PLabManager>().SetStatus(0, PLabStatus.E_TYPE.FAIL, false);
        Do("wait 1");
        Assert.Equal("Helicopter", Text(LAB1 + "Release/Laboratory (Fail)/Label (Desc)"));
        Do("click " + LAB1 + "Release/Laboratory (Fail)/Button (Retry)", "wait 1");
        Assert.Equal(PLabStatus.E_TYPE.PENDING, Inst<PLabManager>().Get(0).type);
        Assert.Equal("00:29:59", Text(LAB1 + "Release/Laboratory (Pending)/Label (RemainTime)"));
        // After the retry no node is finished, so the badge count is back to 0.
        Assert.Equal(0, Inst<PLabManager>().GetBadgeCount());
    }

    void Spin()
    {
        // Calls the wheel animation's OnEndOfAnimation handler directly, which lets the Roulette
        // Result popup that the callers click next appear.
        Do("click " + UI + "Roulette)/Button (Spin)", "wait 1", "call " + UI + "Roulette)/Animation OnEndOfAnimation");
    }

    [Fact]
    public void QuestClaimedGoesToTheMailboxAndTheDoneList()
    {
        StartMap();
        // Answering Yes to the start notice opens the quest list, where Map answers No.
        Do("click " + UI + "Quest Notify)/Button (Yes)");
        string node = UI + "Quest)/Scroll (List)/Grid/Quest List(Clone)/Pending/";
        Assert.Equal("Spin the roulette", Text(node + "Label (Desc)"));
        Assert.Equal("0/1", Text(node + "Progress/Label (Count)"));
        Assert.True(Active(node + "Button (Pending)"));
        // One debug click gives the 10 clovers that a spin costs.
        Do("click " + UI + "Quest)/Button (Close)", "click " + DEBUG + "Clover)", "click " + HUD + "Roulette");
        Spin();
        Do("click " + UI + "Roulette Result)/Button (OK)", "click " + UI + "Roulette)/Button (Close)", "wait 1");
        Assert.Equal("1", Text(HUD + "Quest/Count"));
        Do("click " + HUD + "Quest");
        Assert.Equal("x3", Text(node + "Label (Clover)"));
        Do("click " + node + "Button (Get)");
        Assert.Equal(3, OnlyMail(PMailBoxManager.E_TYPE.E_QUEST).count);
        Assert.True(Active(UI + "Check MailBox)"));
        // The claimed quest leaves the open list, so the same node path now shows another quest.
        Assert.NotEqual("Spin the roulette", Text(node + "Label (Desc)"));
        Do("click " + UI + "Quest)/Button (List)");
        Assert.Equal("Spin the roulette", Text(UI + "Quest)/Scroll (Done)/Grid/Quest List(Clone)/Received/Label (Desc)"));
        Do("wait 1");
        Assert.False(Active(HUD + "Quest/Count"));
    }

    [Fact]
    public void QuestsCountOnlyWhenOpenUpToTheirCount()
    {
        Map();
        PQuestManager quests = Inst<PQuestManager>();
        Do("click " + HUD + "Quest");
        Assert.Equal(2, GameObject.Find(UI + "Quest)/Scroll (List)/Grid").transform.childCount);
        // Quest 3 is not open yet at this level, so these 50 count for nothing.
        quests.AddCount("Pet", "1", 50);
        Assert.Equal(0, quests.Get(3).count);
        // the lab's notice opens first; the new level's quests are announced once it closes
        Do("click " + UI + "Quest)/Button (Close)", "click " + DEBUG + "Clear Level)", "wait 1", "click " + UI + "Notification)/Button (Close)", "wait 1",
            "click " + UI + "Quest Notify)/Button (No)", "click " + HUD + "Quest");
        Assert.Equal(6, GameObject.Find(UI + "Quest)/Scroll (List)/Grid").transform.childCount);
        quests.AddCount("Pet", "1", 20);
        Assert.False(quests.Get(3).isComplete);
        // 20 + 20 = 40 is held at the quest's count of 30, which completes it.
        quests.AddCount("Pet", "1", 20);
        Assert.Equal(30, quests.Get(3).count);
        Assert.True(quests.Get(3).isComplete);
        Assert.Equal(1, quests.GetBadgeCount());
        Assert.Equal(0, quests.CheckNewQuest());
    }

    [Fact]
    public void MailboxGetOneAndGetAllApplyTheirRewards()
    {
        Map();
        // The four mails take the seq keys 1 to 4 in the order they are added.
        Mail.Add(PMailBoxManager.E_TYPE.E_REWARD_LV, PItemManager.E_TYPE.Heart, 2, 7);
        Mail.Add(PMailBoxManager.E_TYPE.E_DAILY_GIFT, PItemManager.E_TYPE.Clover, 5);
        Mail.Add(PMailBoxManager.E_TYPE.E_ROULETTE, PItemManager.E_TYPE.Berry, 3);
        Mail.Add(PMailBoxManager.E_TYPE.E_LAB, PItemManager.E_TYPE.Bomb, 1);
        Assert.Equal(new[] { 1, 2, 3, 4 }, Mail.dic.Keys.OrderBy(k => k));
        Do("wait 1", "click " + HUD + "Mail");
        Assert.Equal("4", Text(HUD + "Mail/Count"));
        string node = UI + "MailBox)/Scroll/Grid/MailBox List(Clone)/";
        // The first row is the level reward; its description is filled with 7, the same number of
        // hearts it gives.
        Assert.Equal(string.Format(Localization.Get("PopMail_rewards"), 7), Text(node + "Label (Desc)"));
        Do("click " + node + "Button (Get)");
        Assert.Equal(7, User.Heart);
        Assert.Equal(Localization.Get("PopMail_recieved"), Text(UI + "MailBox Confirm)/Label (Msg)"));
        Do("click " + UI + "MailBox Confirm)/Button (OK)");
        Assert.Equal(3, GameObject.Find(UI + "MailBox)/Scroll/Grid").transform.childCount);
        Do("click " + UI + "MailBox)/Button (GetAll)", "wait 1");
        // Get all applies the other three mails (5 clovers, 3 berries and 1 bomb) to a start of
        // none.
        Assert.Equal(new[] { 5, 3, 1 }, new[] { User.Clover, User.Berry, Inst<PItemManager>().GetAmount(PItemManager.E_TYPE.Bomb) });
        Assert.Equal(Localization.Get("PopMail_confirm"), Text(UI + "MailBox Confirm)/Label (Msg)"));
        Assert.True(Active(UI + "MailBox)/Label (Empty)"));
        Assert.False(Active(HUD + "Mail/Count"));

        // the mails and their last seq are kept
        Mail.Add(PMailBoxManager.E_TYPE.E_QUEST, PItemManager.E_TYPE.Clover, 3);
        Mail.Save();
        Mail.Load();
        // The new mail takes seq 5 although the earlier four were taken, and the next one takes 6
        // after the reload, so seqs follow a saved counter rather than the number of mails held.
        Assert.Equal(5, Assert.Single(Mail.dic.Values).seq);
        Mail.Add(PMailBoxManager.E_TYPE.E_QUEST, PItemManager.E_TYPE.Clover, 3);
        Assert.Contains(6, Mail.dic.Keys);
    }

    [Fact]
    public void RouletteSpinCostsTenCloversAndMailsThePrize()
    {
        Map();
        Do("click " + HUD + "Roulette", "click " + UI + "Roulette)/Button (Spin)");
        // With no clovers the first spin is refused.
        Assert.True(Active(UI + "Not Enough Clover)"));
        Do("click " + UI + "Not Enough Clover)/Button (OK)", "click " + DEBUG + "Clover)");
        Spin();
        // 50 from the debug click less the 10 a spin costs leaves 40.
        Assert.Equal(40, User.Clover);
        bool prize = Active(UI + "Roulette Result)/Get Item");
        // The result shows either the prize or the empty panel, never both, and only a prize adds
        // a mail to the alert count.
        Assert.NotEqual(prize, Active(UI + "Roulette Result)/Empty Item"));
        Assert.Equal(prize ? 1 : 0, Mail.AlertCount());
        if (prize)
        {
            PMail mail = OnlyMail(PMailBoxManager.E_TYPE.E_ROULETTE);
            PRoulette row = Inst<PCsvManager>().csvRoulette.list.Find(r => r.type == mail.itemType);
            // The message is built from the roulette row whose item type matches the mailed prize.
            Assert.Equal(string.Format(Localization.Get("PopRoulette_result"), row.en, row.count), Text(UI + "Roulette Result)/Get Item/Label (Msg)"));
        }

        // free spin: offline asks to retry; online it spins free and closing shows an ad
        Do("click " + UI + "Roulette Result)/Button (OK)", "offline", "click " + UI + "Roulette)/Button (FreeSpin)");
        Assert.True(Active(UI + "No Response)"));
        Do("click " + UI + "No Response)/Button (OK)", "online");
        Do("click " + UI + "Roulette)/Button (FreeSpin)", "call " + UI + "Roulette)/Animation OnEndOfAnimation");
        // The free spin leaves the clovers untouched.
        Assert.Equal(40, User.Clover);
        Assert.False(Active(UI + "Roulette)/Button (FreeSpin)"));
        Do("click " + UI + "Roulette Result)/Button (OK)", "click " + UI + "Roulette)/Button (Close)");
        // console holds the logged output, where the watched reward ad shows up.
        Assert.Contains("reward ad watched", console.ToString());
        // Closing either shut the popup or left the loading overlay up, so either outcome passes.
        Assert.False(Active(UI + "Roulette)") || Active("UI Root (2D)/Hud (Worldmap)/Loading"));
        Assert.True(Inst<PQuestManager>().Get(1).isComplete);
    }

    [Fact]
    public void DailyGiftShowsTodaysGiftAndMailsIt()
    {
        Map();
        Do("open " + UI + "Daily Gift)");
        // Only one gift is listed on the first day; its csvSeq picks the CSV row that the labels
        // are checked against.
        PDailyGift csv = Inst<PCsvManager>().csvDailyGift.Get(Assert.Single(User.listDailyGiftStatus).csvSeq);
        Assert.Equal(csv.descEn + " x" + csv.count, Text(DAY + "1/Gift Release/Label (Gift)"));
        Assert.True(Active(DAY + "2/Gift Lock"));
        Wait(60);
        // After 60 seconds the timer reads one less than remainTime, followed by ":00": a
        // remainTime of 30 would show "29:00".
        Assert.Equal(string.Format("{0:00}:00", csv.remainTime - 1), Text(DAY + "1/Gift Release/Label (RemainTime)"));
        Do("click " + DAY + "1/Gift Release/Button (GetItem) ByClover");
        Assert.True(Active(UI + "Not Enough Clover)"));
        Do("click " + UI + "Not Enough Clover)/Button (OK)", "click " + DEBUG + "Clover)");
        Do("click " + DAY + "1/Gift Release/Button (GetItem) ByClover");
        // The clover button takes the row's clover price from the 50.
        Assert.Equal(50 - csv.clover, User.Clover);
        Do("click " + DAY + "1/Gift Release/Button (GetItem) Free");
        Assert.True(Active(DAY + "1/Gift Recieved"));
        PMail mail = OnlyMail(PMailBoxManager.E_TYPE.E_DAILY_GIFT);
        Assert.Equal(new[] { (int)csv.itemType, csv.count }, new[] { (int)mail.itemType, mail.count });
    }

    [Fact]
    public void DailyGiftAddsOneGiftADayUpToSeven()
    {
        Map();
        for (int day = 1; day <= 8; ++day)
        {
            // Opening the popup twice on the same day adds no second gift.
            Do("open " + UI + "Daily Gift)", "close " + UI + "Daily Gift)", "open " + UI + "Daily Gift)", "wait 1");
            // Day 8 starts over with one gift after seven.
            Assert.Equal(8 == day ? 1 : day, User.listDailyGiftStatus.Count);
            Assert.Equal(User.listDailyGiftStatus.Count, User.DailyGiftCnt);
            Assert.True(Active(DAY + User.listDailyGiftStatus.Count + "/Gift Release"));
            Do("close " + UI + "Daily Gift)");
            // Moving the last gift date back a day makes the next open count as a new day.
            User.StrDailyGift = DateTime.Now.AddDays(-1).ToString();
        }
    }

    /// <summary>
    /// Closing, letting 1800 s pass and reopening lets the 30-minute battle end and its timeline
    /// entry show.
    /// </summary>
    void Battle()
    {
        Do("close " + UI + "Battle Zone)");
        Wait(1800);
        Do("open " + UI + "Battle Zone)", "wait 1");
    }

    [Fact]
    public void BattleStartedEndsWithATimelineEntry()
    {
        Map();
        Do("click " + DEBUG + "Clover)", "open " + UI + "Battle Zone)", "click " + BZ + "Button (Fight)", "wait 1");
        // 50 clovers less the 20 that Fight costs leaves 30.
        Assert.Equal(30, User.Clover);
        Assert.Equal("00:29:59", Text(BZ + "Label (BattleTime)"));
        Assert.False(Active(BZ + "Button (Fight)"));
        Do("click " + BZ + "Button (Activity)", "click " + BZ + "Button (Activity)", "click " + BZ + "Button (Activity)", "wait 1");
        // Three activities at 10 clovers each spend the remaining 30.
        Assert.Equal(0, User.Clover);
        // Three bars show, and a fourth click finds no clovers left.
        Assert.True(Active(BZ + "Activity/Bar-3") && !Active(BZ + "Activity/Bar-4"));
        Do("click " + BZ + "Button (Activity)");
        Assert.True(Active(UI + "Not Enough Clover)"));
        Battle();
        PBattleZoneStatus status = Inst<PBattleZoneManager>().GetStatus(0);
        Assert.False(Inst<PBattleZoneManager>().IsPlay);
        Assert.True(Active(BZ + "Button (Fight)"));
        string msg = Text(LINE + (status.isWin ? "Win" : "Defeat") + ")(Clone)/Label (Msg)");
        Assert.Contains(Inst<PCsvManager>().csvBattlezoneMsg.list, m => m.isWin == status.isWin && m.descEn == msg);
    }

    [Fact]
    public void BattleWinMailsItsRewardAndDefeatIsConfirmed()
    {
        Map();
        Do("click " + DEBUG + "Clear Level)", "click " + DEBUG + "Clover)", "click " + DEBUG + "Clover)", "open " + UI + "Battle Zone)");
        Do("click " + BZ + "Button (Fight)");
        for (int i = 0; i < 6; ++i) Do("click " + BZ + "Button (Activity)");
        // Two debug clicks give 100 clovers; Fight takes 20 and five activities take 50, leaving
        // 30; the sixth click changes neither the activity nor the clovers.
        Assert.Equal(new[] { 5, 30 }, new[] { Inst<PBattleZoneManager>().activity, User.Clover });
        Battle();
        PBattleZoneStatus win = Inst<PBattleZoneManager>().GetStatus(0);
        Assert.True(win.isWin);
        Do("click " + LINE + "Win)(Clone)/Button (Receive)");
        PMail mail = OnlyMail(PMailBoxManager.E_TYPE.E_BATTLEZONE);
        // The win mail carries the status's reward type, and receiving it removes the status.
        Assert.Equal(win.type, mail.itemType);
        Assert.True(Inst<PQuestManager>().Get(4).isComplete);
        Assert.Equal(0, Inst<PBattleZoneManager>().GetStatusCount());

        // with no activity half the battles are lost
        for (int i = 0; i < 30 && (0 == i || Inst<PBattleZoneManager>().GetStatus(0).isWin); ++i)
        {
            Inst<PBattleZoneManager>().RemoveStatus(0);
            User.Clover = 20;
            Do("click " + BZ + "Button (Fight)");
            Battle();
        }
        Assert.False(Inst<PBattleZoneManager>().GetStatus(0).isWin);
        Do("click " + LINE + "Defeat)(Clone)/Button (Confirm)");
        Assert.Equal(0, Inst<PBattleZoneManager>().GetStatusCount());
        Assert.False(Active(LINE + "Defeat)(Clone)"));
        // The defeat added no mail, so the only mail is the earlier win's.
        Assert.Single(Mail.dic);
    }
}
