/*
 * Loads each game table from a Resources csv when the singleton wakes and keeps the rows in lists.
 * The other managers query these lists by seq, by weight or by filter. Generic tables build one
 * row object per csv line and let the row parse its own columns. The booster and message tables
 * add typed lookups, and the package table parses its own nested item column.
 */
using System.Collections.Generic;
using UnityEngine;

// the tables of Resources/Csv
public class PCsvManager : GSingletonMono<PCsvManager>
{
    #region Tables
    /// <summary>
    /// Each row type parses itself from the split columns, and the new() constraint lets the table
    /// create it.
    /// </summary>
    public class Table<T> where T : PCsvRow, new()
    {
        public List<T> list = new List<T>();

        public void Load(string name)
        {
            // Clearing first means a second Load replaces the rows instead of appending to them.
            list.Clear();
            foreach (string[] cols in PCsvRow.Read(name))
            {
                T row = new T();
                row.Parse(cols);
                list.Add(row);
            }
        }

        public T Get(int seq)
        {
            // This is a linear search on the row's seq field, not its position, and it gives null
            // when no row matches.
            return list.Find(r => r.seq == seq);
        }

        // by weight
        public T GetRandom()
        {
            int total = 0;
            foreach (T r in list) total += r.weight;
            // Weights 2, 3 and 5 give a total of 10 and a pick of 0..9. A pick of 6 skips the
            // first row (6 becomes 4), skips the second (4 becomes 1) and lands on the third.
            int pick = Random.Range(0, total);
            foreach (T r in list)
            {
                if (pick < r.weight) return r;
                pick -= r.weight;
            }
            // Reached on an empty table, where the loop finds nothing.
            return null;
        }
    }

    public class BoosterTable : Table<PBooster>
    {
        public PBooster Get(PItemManager.E_TYPE type)
        {
            // The enum value is used as the seq, so booster rows must be numbered as E_TYPE.
            return Get((int)type);
        }
    }

    public class BattlezoneMsgTable : Table<PBattlezoneMsg>
    {
        public string GetRandomMsg(bool isWin, int seq)
        {
            // The saved seq is used only if it still names a row with the same result. Otherwise a
            // random message with that result stands in, or empty text when there is none.
            PBattlezoneMsg msg = list.Find(r => r.seq == seq && r.isWin == isWin);
            if (null == msg)
            {
                List<PBattlezoneMsg> msgs = list.FindAll(r => r.isWin == isWin);
                if (0 == msgs.Count) return string.Empty;
                msg = msgs[Random.Range(0, msgs.Count)];
            }
            return msg.ToString();
        }
    }

    // Csv/Package: index,prefab,berry,items (item prefab:E_TYPE:count;...)
    public class PackageTable
    {
        public List<PPackage> list = new List<PPackage>();

        public void Load(string name)
        {
            list.Clear();
            foreach (string[] cols in PCsvRow.Read(name))
            {
                PPackage pack = new PPackage(cols[1], GValueParse.IntParse(cols[2]), GValueParse.IntParse(cols[0]));
                foreach (string item in cols[3].Split(';'))
                {
                    string[] parts = item.Split(':');
                    // Each item is prefab:type:count, with the type written by its enum name.
                    // Enum.Parse throws on a name that E_TYPE lacks.
                    pack.Add(parts[0], (PItemManager.E_TYPE)System.Enum.Parse(typeof(PItemManager.E_TYPE), parts[1]), GValueParse.IntParse(parts[2]));
                }
                list.Add(pack);
            }
        }
    }
    #endregion

    public BoosterTable csvBooster = new BoosterTable();
    public Table<PLab> csvLab = new Table<PLab>();
    public Table<PQuest> csvQuest = new Table<PQuest>();
    public Table<PDailyGift> csvDailyGift = new Table<PDailyGift>();
    public Table<PRoulette> csvRoulette = new Table<PRoulette>();
    public Table<PRewardLevel> csvRewardLevel = new Table<PRewardLevel>();
    public BattlezoneMsgTable csvBattlezoneMsg = new BattlezoneMsgTable();
    public Table<PStage> csvStage = new Table<PStage>();
    public Table<PEvent> csvEvent = new Table<PEvent>();
    public PackageTable csvPackage = new PackageTable();

    public PCsvManager csv { get { return this; } }

    public override void Awake()
    {
        base.Awake();
        // The tables fill as soon as the singleton wakes.
        Load();
    }

    // loads every table; true while a reload is due (a downloaded sheet), which never happens here
    public bool Load()
    {
        csvBooster.Load("Booster");
        csvLab.Load("Lab");
        csvQuest.Load("Quest");
        csvDailyGift.Load("DailyGift");
        csvRoulette.Load("Roulette");
        csvRewardLevel.Load("RewardLevel");
        csvBattlezoneMsg.Load("BattlezoneMsg");
        csvStage.Load("Stage");
        csvEvent.Load("Event");
        csvPackage.Load("Package");
        return false;
    }
}
