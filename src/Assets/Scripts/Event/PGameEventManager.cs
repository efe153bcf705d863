/*
 * Splits the Csv/Event rows at Awake: Strawberry rows become StrawberryLevel entries with their
 * level and rewards, and every other row goes into EL. An InfinityHeart row is also kept in
 * HeratEvent, the last one if there are several. Four encrypted counters and every strawberry
 * level's clear value are saved under one GCryptPlayerPrefs key; the setters mark changed, which
 * Load and Save clear.
 */
using System.Collections.Generic;

// the events of Csv/Event and their counters
public class PGameEventManager : GSingletonMono<PGameEventManager>
{
    public class InfinityHeart
    {
        public PEvent csv;

        // the infinity-heart event is running
        public bool OnHeart
        {
            // False when no InfinityHeart row exists.
            get { return null != csv && csv.IsRunning(); }
        }
    }

    public class StrawberryLevel
    {
        public string level;
        /// <summary>
        /// Saved and loaded as one integer per level; 0 after Load when nothing was saved for it.
        /// </summary>
        public int IsClearStrawberry = 0;
        public EventReward[] Rewards;
    }

    GCryptValue<int> m_cvLevelClear = new GCryptValue<int>();
    GCryptValue<int> m_cvGetFlower = new GCryptValue<int>();
    GCryptValue<bool> m_cvRewardLevelClear = new GCryptValue<bool>();
    GCryptValue<bool> m_cvRewardGetFlower = new GCryptValue<bool>();

    public List<PEvent> EL = new List<PEvent>();
    public InfinityHeart HeratEvent = new InfinityHeart();
    public List<StrawberryLevel> StrawberryClearList = new List<StrawberryLevel>();

    // the level being played is a strawberry level (PWorldMapManager.eventStageIndex)
    public bool CheckStrawBerryLevel = false;
    public bool changed = false;

    public override void Awake()
    {
        base.Awake();

        // Needs PCsvManager's event table; the order of Strawberry rows here fixes each level's
        // position in the saved list, and those rows never reach EL.
        foreach (PEvent csv in GSingletonMono<PCsvManager>.Inst.csvEvent.list)
        {
            if (EType.Strawberry == csv.Type)
            {
                StrawberryLevel sl = new StrawberryLevel();
                sl.level = csv.level;
                sl.Rewards = csv.reward;
                StrawberryClearList.Add(sl);
                continue;
            }

            if (EType.InfinityHeart == csv.Type)
                HeratEvent.csv = csv;
            EL.Add(csv);
        }
    }

    #region Counter
    // first clears
    public int LevelClear
    {
        get { return m_cvLevelClear.value; }
        set { m_cvLevelClear.value = value; changed = true; }
    }

    // levels brought to three flowers
    public int GetFlower
    {
        get { return m_cvGetFlower.value; }
        set { m_cvGetFlower.value = value; changed = true; }
    }

    public bool IsRewardLevelClear
    {
        get { return m_cvRewardLevelClear.value; }
        set { m_cvRewardLevelClear.value = value; changed = true; }
    }

    public bool IsRewardGetFlower
    {
        get { return m_cvRewardGetFlower.value; }
        set { m_cvRewardGetFlower.value = value; changed = true; }
    }
    #endregion

    #region Save
    // LevelClear|GetFlower|IsRewardLevelClear|IsRewardGetFlower|IsClearStrawberry,... (A..E)
    public void Load()
    {
        string[] fields = GCryptPlayerPrefs.GetString("PGameEventManager").Split('|');
        // Only a string with exactly five fields counts as saved; any other count resets every
        // counter, flag and strawberry value.
        bool saved = 5 == fields.Length;
        m_cvLevelClear.value = saved ? GValueParse.IntParse(fields[0]) : 0;
        m_cvGetFlower.value = saved ? GValueParse.IntParse(fields[1]) : 0;
        m_cvRewardLevelClear.value = saved && GValueParse.BoolParse(fields[2]);
        m_cvRewardGetFlower.value = saved && GValueParse.BoolParse(fields[3]);
        string[] clear = saved ? fields[4].Split(',') : new string[0];
        for (int i = 0; i < StrawberryClearList.Count; ++i)
            StrawberryClearList[i].IsClearStrawberry = i < clear.Length ? GValueParse.IntParse(clear[i]) : 0;
        // Nothing is pending right after Load.
        changed = false;
    }

    // flush: also write PlayerPrefs out now
    public void Save(bool flush = false)
    {
        List<string> clear = new List<string>();
        foreach (StrawberryLevel sl in StrawberryClearList)
            clear.Add(sl.IsClearStrawberry.ToString());

        // Flags are written by bool.ToString as True or False; the strawberry values keep
        // StrawberryClearList order.
        GCryptPlayerPrefs.SetString("PGameEventManager", string.Format("{0}|{1}|{2}|{3}|{4}",
            LevelClear, GetFlower, IsRewardLevelClear, IsRewardGetFlower, string.Join(",", clear)));
        if (flush)
            GCryptPlayerPrefs.Save();
        changed = false;
    }
    #endregion
}
