// Csv/RewardLevel: seq,itemType
public class PRewardLevel : PCsvRow
{
    public PItemManager.E_TYPE itemType;

    public override void Parse(string[] v)
    {
        seq = Int(v[0]);
        // The name must match an E_TYPE member exactly, case included, or Enum.Parse throws.
        itemType = Enum<PItemManager.E_TYPE>(v[1]);
    }
}
