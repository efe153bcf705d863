using System.Collections.Generic;
using UnityEngine;

// the tables of Resources/Csv
public class PCsvManager : GSingletonMono<PCsvManager>
{
    #region Tables
    public class Table<T> where T : PCsvRow, new()
    {
        public List<T> list = new List<T>();

        public void Load(string name)
        {
            list.Clear();
            foreach (string[] v in PCsvRow.Read(name))
            {
                T row = new T();
                row.Parse(v);
                list.Add(row);
            }
        }

        public T Get(int seq)
        {
            return list.Find(r => r.seq == seq);
        }

        // by weight
        public T GetRandom()
        {
            int total = 0;
            foreach (T r in list) total += r.weight;
            int pick = Random.Range(0, total);
            foreach (T r in list)
            {
                if (pick < r.weight) return r;
                pick -= r.weight;
            }
            return null;
        }
    }

    public class BoosterTable : Table<PBooster>
    {
        public PBooster Get(PItemManager.E_TYPE type)
        {
            return Get((int)type);
        }
    }

    public class BattlezoneMsgTable : Table<PBattlezoneMsg>
    {
        public string GetRandomMsg(bool isWin, int seq)
        {
            PBattlezoneMsg msg = list.Find(r => r.seq == seq && r.isWin == isWin);
            if (null == msg)
            {
                List<PBattlezoneMsg> l = list.FindAll(r => r.isWin == isWin);
                if (0 == l.Count) return string.Empty;
                msg = l[Random.Range(0, l.Count)];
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
            foreach (string[] v in PCsvRow.Read(name))
            {
                PPackage pack = new PPackage(v[1], GValueParse.IntParse(v[2]), GValueParse.IntParse(v[0]));
                foreach (string item in v[3].Split(';'))
                {
                    string[] s = item.Split(':');
                    pack.Add(s[0], (PItemManager.E_TYPE)System.Enum.Parse(typeof(PItemManager.E_TYPE), s[1]), GValueParse.IntParse(s[2]));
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
