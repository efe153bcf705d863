// Csv/Stage, the level list: index (stage index from 0 over all maps),id (level id, or lock number of a lock stage),lock (1 lock stage)
public class PStage : PCsvRow
{
    public int id;
    public bool isLock;

    public override void Parse(string[] v)
    {
        seq = Int(v[0]);
        id = Int(v[1]);
        // Only the value 1 in column 2 marks a lock stage. Any other number leaves isLock false.
        isLock = 1 == Int(v[2]);
    }
}
