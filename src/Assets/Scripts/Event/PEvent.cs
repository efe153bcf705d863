/*
 * Parses one event row of a CSV into its type, level, time window, needed count and reward list,
 * and tells whether the event is running now. The rewards column is split on ';' and each entry on
 * ':' into a kind and a count, with empty entries skipped.
 */
using System;
using System.Globalization;

public enum EType { LevelClear, GetFlower, InfinityHeart, Strawberry }

// Csv/Event: seq,type,level (event level of a Strawberry row),start,end,count (clears or flowers needed),rewards (RewardType:count;...)
public class PEvent : PCsvRow
{
    public EType Type;
    public string level;
    public DateTime StartTime;
    public DateTime EndTime;
    public int ClearCount;
    public EventReward[] reward;

    public override void Parse(string[] v)
    {
        seq = Int(v[0]);
        Type = Enum<EType>(v[1]);
        level = v[2];
        StartTime = DateTime.Parse(v[3], CultureInfo.InvariantCulture);
        EndTime = DateTime.Parse(v[4], CultureInfo.InvariantCulture);
        ClearCount = Int(v[5]);

        // For example, "Booster0:2;Item_Heart:1" gives two rewards: Booster0 x2 and Item_Heart x1.
        string[] items = Col(v, 6).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        reward = new EventReward[items.Length];
        for (int i = 0; i < items.Length; ++i)
        {
            string[] pair = items[i].Split(':');
            reward[i] = new EventReward();
            reward[i].rewardtype = Enum<RewardType>(pair[0]);
            reward[i].rewardCount = Int(pair[1]);
        }
    }

    /// <summary>
    /// Both ends are exclusive and are compared with local time. Times parsed without a zone are
    /// compared as they stand.
    /// </summary>
    public bool IsRunning()
    {
        DateTime now = DateTime.Now;
        return StartTime < now && now < EndTime;
    }
}
