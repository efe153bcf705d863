/// <summary>
/// Shared game constants; HEART_CHARGE_SEC of 1800 seconds is 30 minutes.
/// </summary>
public static class PConfig
{
	public const int LAB_UNLOCK_BERRY	= 20;
	public const int MAX_HEART			= 5;
	public const int HEART_CHARGE_SEC	= 1800;
}
