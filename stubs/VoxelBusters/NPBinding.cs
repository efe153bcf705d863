// Stand-in for VoxelBusters Native Plugins (NPBinding, NPSettings, store link), not its code.
using UnityEngine;
using VoxelBusters.NativePlugins;

public class NPBinding : MonoBehaviour
{
	static NPBinding m_Inst;

	public static NPBinding Instance
	{
		get
		{
			if (null == m_Inst)
			{
				GameObject go = new GameObject("NPBinding");
				DontDestroyOnLoad(go);
				m_Inst = go.AddComponent<NPBinding>();
			}
			return m_Inst;
		}
	}

	static T Get<T>() where T : Component
	{
		T c = Instance.GetComponent<T>();
		return null != c ? c : Instance.gameObject.AddComponent<T>();
	}

	public static GameServices GameServices { get { return Get<GameServices>(); } }
	public static NotificationService NotificationService { get { return Get<NotificationService>(); } }
	public static Billing Billing { get { return Get<Billing>(); } }
	public static CloudServices CloudServices { get { return Get<CloudServices>(); } }
	public static Utility Utility { get { return Get<Utility>(); } }
}

namespace VoxelBusters.NativePlugins
{
	public static class NPSettings
	{
		public static ApplicationSettings Application = new ApplicationSettings();
		public static GameServicesSettings GameServicesSettings = new GameServicesSettings();
	}

	public class ApplicationSettings
	{
		public string StoreIdentifier = "com.example.puzzle";
	}

	public class GameServicesSettings
	{
		public IDContainer[] LeaderboardIDCollection = { new IDContainer { GlobalID = "Leaderboard" } };
		public IDContainer[] AchievementIDCollection = new IDContainer[0];
	}

	public class IDContainer
	{
		public string GlobalID;
	}

	public class Utility : MonoBehaviour
	{
		public void OpenStoreLink(string appID)
		{
			// Always builds a Google Play link, whatever the platform, while the plugin opens the
			// store of the platform it runs on.
			UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=" + appID);
		}
	}
}
