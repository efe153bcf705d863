/*
 * Keeps progress for the table's quests that are open at the player's world map level. AddCount
 * advances matching quests up to their goal, and the badge and new-quest counts read the same
 * statuses. Get creates a status on first access and marks it new, so any pass through Get can add
 * entries and raise changed for PStorage to save.
 */
using System.Collections.Generic;
using UnityEngine;

public class PQuestManager : GSingletonMono<PQuestManager>
{
    Dictionary<int, PQuestStatus> m_dicStatus = new Dictionary<int, PQuestStatus>();

    public bool changed = false;

    #region Status
    public PQuestStatus Get(int seq)
    {
        PQuestStatus status;
        if (!m_dicStatus.TryGetValue(seq, out status))
        {
            status = new PQuestStatus();
            status.csvSeq = seq;
            // A quest seen for the first time counts as new until ClearNewNode.
            status.isNew = true;
            m_dicStatus.Add(seq, status);
            changed = true;
        }
        return status;
    }

    bool IsOpen(PQuest csv)
    {
        // A quest opens once the map level reaches its lv.
        return csv.lv <= GSingletonMono<PWorldMapManager>.Inst.Lv;
    }

    public void AddCount(string category, string key)
    {
        AddCount(category, key, 1);
    }

    // counts the open quests of that category and key
    public void AddCount(string category, string key, int n)
    {
        foreach (PQuest csv in GSingletonMono<PCsvManager>.Inst.csvQuest.list)
        {
            if (csv.category != category || csv.key != key || !IsOpen(csv))
                continue;

            PQuestStatus status = Get(csv.seq);
            // Completed quests stop counting.
            if (status.isComplete)
                continue;

            // The count is capped at the goal: a goal of 10, a count of 8 and n of 5 give 10,
            // which completes the quest.
            status.count = Mathf.Min(csv.count, status.count + n);
            status.isComplete = csv.count <= status.count;
            changed = true;
        }
    }

    // complete and unclaimed open quests
    public int GetBadgeCount()
    {
        int count = 0;
        PQuestStatus status;
        foreach (PQuest csv in GSingletonMono<PCsvManager>.Inst.csvQuest.list)
        {
            // Unlike Get, TryGetValue creates no status, so a quest that was never touched is not
            // counted.
            if (IsOpen(csv) && m_dicStatus.TryGetValue(csv.seq, out status) && status.isComplete && !status.isRewared)
                ++count;
        }
        return count;
    }

    // open quests not yet announced
    public int CheckNewQuest()
    {
        int count = 0;
        foreach (PQuest csv in GSingletonMono<PCsvManager>.Inst.csvQuest.list)
        {
            // Get here creates statuses for open quests not yet seen, and those then count as new.
            if (IsOpen(csv) && Get(csv.seq).isNew)
                ++count;
        }
        return count;
    }

    // marks the open quests announced
    public void ClearNewNode()
    {
        foreach (PQuest csv in GSingletonMono<PCsvManager>.Inst.csvQuest.list)
        {
            if (!IsOpen(csv))
                continue;

            PQuestStatus status = Get(csv.seq);
            if (!status.isNew)
                continue;

            status.isNew = false;
            changed = true;
        }
    }
    #endregion

    #region Save
    // statuses in PQuestStatus's form, ';' separated
    public void Load()
    {
        Dictionary<string, object> src = new Dictionary<string, object>();
        string str = GCryptPlayerPrefs.GetString("PQuestManager");
        if (!string.IsNullOrEmpty(str))
        {
            string[] items = str.Split(';');
            for (int i = 0; i < items.Length; ++i)
                src.Add(i.ToString(), items[i]);
        }
        PQuestStatus.String2Value(m_dicStatus, src);
        changed = false;
    }

    public void Save()
    {
        GCryptPlayerPrefs.SetString("PQuestManager", string.Join(";", PQuestStatus.Value2String(m_dicStatus).Values));
        changed = false;
    }
    #endregion
}
