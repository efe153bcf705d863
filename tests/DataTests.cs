/*
 * Checks the saved-data types directly: VIP end times against the simulated clock, quest status
 * strings, booster and package items, a level file, and a whole save that comes back after a
 * restart. Each string form is written by one static method and read back into fresh objects by
 * its pair, often after NewRun has replaced the world and clock, so the tests show what a restart
 * keeps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataTests : Game
{
    [Fact]
    public void VipStatusExpiresAtItsDateAndKeepsItsStringForm()
    {
        // One-hour frames let fifty hours pass in a few steps, and the VIP end time is then set 48
        // hours ahead of that moved clock.
        Player.frameTime = 3600f;
        Player.Run(50 * 3600f);
        PRemainTime end = new PRemainTime();
        end.Reset(48, 0, 0);
        PVipStatus vip = new PVipStatus("Booster-0", end.ToString());
        Player.Run(3600f);
        // One more hour leaves 47 of the 48 hours, which reads as a day count, D-2, not as a
        // clock.
        Assert.Equal("D-2", vip.GetRemainDay());
        end.Reset(1, 0, 0);
        List<string> saved = PVipStatus.Value2String(new List<PVipStatus> { new PVipStatus("Booster-0", end.ToString()) });

        NewRun();
        List<PVipStatus> loaded = new List<PVipStatus>();
        PVipStatus.String2Value(loaded, saved);
        Assert.Equal("Booster-0", loaded[0].prefabName);
        // Under a day the remaining time reads as hours, minutes and seconds; NewRun set frameTime
        // back, so it is set to an hour again before the clock moves.
        Assert.Equal("01:00:00", loaded[0].GetRemainDay());
        Player.frameTime = 3600f;
        Player.Run(3600f);
        Assert.True(loaded[0].IsExpired());
        // An empty end time counts as expired, and a null one gives no remaining text at all.
        Assert.True(new PVipStatus("Booster-0", "").IsExpired());
        Assert.Equal(string.Empty, new PVipStatus("Booster-0", null).GetRemainDay());
    }

    [Fact]
    public void QuestStatusStringFormRoundTrips()
    {
        Dictionary<int, PQuestStatus> quests = new Dictionary<int, PQuestStatus>
        {
            { 3, new PQuestStatus { csvSeq = 3, count = 7, isComplete = true, isNew = true } },
        };
        Dictionary<int, string> saved = PQuestStatus.Value2String(quests);
        // The saved form is csvSeq, count and the three flags joined by '&', with isRewared still
        // False.
        Assert.Equal("3&7&False&True&True", saved[3]);

        // String2Value reads string keys, as a loaded store gives them, and turns them back into
        // int keys.
        Dictionary<string, object> source = new Dictionary<string, object> { { "3", saved[3] } };
        Dictionary<int, PQuestStatus> loaded = new Dictionary<int, PQuestStatus>();
        PQuestStatus.String2Value(loaded, source);
        Assert.Equal(7, loaded[3].count);
        Assert.True(loaded[3].isComplete && loaded[3].isNew && !loaded[3].isRewared);
    }

    [Fact]
    public void BoosterItemsSayWhatTheyAreAndPackagesHoldTheirItems()
    {
        // Only the name, count and berry cost appear in the text; the last two numbers don't.
        Assert.Equal("Potion cnt=3 berry=6", new PVipItem(2, "Booster-2", "Potion", PItemManager.E_TYPE.MoveInc, 3, 6, 7, 15).ToString());

        PPackage pack = new PPackage("Package-A", 30, 1);
        pack.Add("Booster-4", PItemManager.E_TYPE.Bomb, 2);
        Assert.Equal(PItemManager.E_TYPE.Bomb, pack.items[0].type);
        Assert.Equal(2, pack.items[0].count);
    }

    [Fact]
    public void LevelFileLoadsItsHeaderAndBoard()
    {
        PMapData map = new PMapData();
        Assert.True(map.Load("Map/1"));
        Assert.Equal(20, map.limit);
        Assert.Equal(new[] { EMission.PET1, EMission.PET2, EMission.NONE }, map.missionType);
        Assert.Equal(PItemManager.E_TYPE.MoveInc, map.extSetting.booster[0]);
        Assert.Equal(map.width * map.height, map.data.Length);
        // A level file that isn't there makes Load return false.
        Assert.False(new PMapData().Load("Map/999"));
    }

    [Fact]
    public void TheGameIsSavedAsItChangesAndLoadedOnTheNextStart()
    {
        StartMap();
        Inst<PUserManager>().Heart = 3;
        Inst<PItemManager>().Add(PItemManager.E_TYPE.Bomb, 2);
        Inst<PMailBoxManager>().Add(PMailBoxManager.E_TYPE.E_QUEST, PItemManager.E_TYPE.Clover, 5);
        Wait(100);
        // After 100 seconds in one-second frames the heart timer sits in this range; the same
        // range after the restart shows the countdown was kept, not begun again.
        Assert.InRange(Inst<PUserManager>().HeartExpireSec, 1690, 1701);

        Do("quit");
        NewRun();
        StartMap();
        Assert.Equal(3, Inst<PUserManager>().Heart);
        Assert.InRange(Inst<PUserManager>().HeartExpireSec, 1690, 1701);
        Assert.Equal(2, Inst<PItemManager>().GetAmount(PItemManager.E_TYPE.Bomb));
        // The one mail added before quitting still counts as unread.
        Assert.Equal(1, Inst<PMailBoxManager>().AlertCount());
    }
}
