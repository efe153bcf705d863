// Stand-in for VoxelBusters Native Plugins (local and remote notifications), not its code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	[Flags]
	public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }
	public enum eNotificationRepeatInterval { NONE }

	public class CrossPlatformNotification
	{
		public string AlertBody;
		public DateTime FireDate;
		public eNotificationRepeatInterval RepeatInterval;
		public string SoundName;
		public IDictionary UserInfo;
		public iOSSpecificProperties iOSProperties;
		public AndroidSpecificProperties AndroidProperties;

		public class iOSSpecificProperties
		{
			public bool HasAction;
			public string AlertAction;
		}

		public class AndroidSpecificProperties
		{
			public string ContentTitle;
			public string TickerText;
			public string LargeIcon;
		}
	}

	public class NotificationService : MonoBehaviour
	{
		public delegate void RegisterForRemoteNotificationCompletion(string deviceToken, string error);
		public delegate void ReceivedNotificationResponse(CrossPlatformNotification notification);
		public static event RegisterForRemoteNotificationCompletion DidFinishRegisterForRemoteNotificationEvent;
		public static event ReceivedNotificationResponse DidLaunchWithLocalNotificationEvent;
		public static event ReceivedNotificationResponse DidLaunchWithRemoteNotificationEvent;
		public static event ReceivedNotificationResponse DidReceiveLocalNotificationEvent;
		public static event ReceivedNotificationResponse DidReceiveRemoteNotificationEvent;

		// Scheduled local notifications by id, in the order they were scheduled.
		public readonly Dictionary<string, CrossPlatformNotification> scheduled = new Dictionary<string, CrossPlatformNotification>();
		NotificationType m_Types = NotificationType.None;

		public void RegisterNotificationTypes(NotificationType types) { m_Types = types; }
		public NotificationType EnabledNotificationTypes() { return m_Types; }

		public void RegisterForRemoteNotifications()
		{
			// Always reports failure with a null token, while the plugin asks the operating system
			// for a device token.
			DidFinishRegisterForRemoteNotificationEvent?.Invoke(null, "Remote notifications are not available.");
		}

		public void UnregisterForRemoteNotifications() { }

		public string ScheduleLocalNotification(CrossPlatformNotification n)
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 12);
			// The notification is only stored and logged here, while the plugin hands it to the
			// operating system to show at its fire date.
			scheduled[id] = n;
			Debug.Log(string.Format("Notification: {0} at {1:yyyy-MM-dd HH:mm:ss}: {2}", id, n.FireDate, n.AlertBody));
			return id;
		}

		public void CancelLocalNotification(string id) { scheduled.Remove(id); }
		public void CancelAllLocalNotification() { scheduled.Clear(); }

		// Fired notifications are the ones shown; clearing them takes them away.
		public void ClearNotifications()
		{
			foreach (string id in scheduled.Where(kv => kv.Value.FireDate <= DateTime.Now).Select(kv => kv.Key).ToList()) scheduled.Remove(id);
		}
	}
}
