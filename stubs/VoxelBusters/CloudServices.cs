// Stand-in for VoxelBusters Native Plugins (cloud key/value store), not its code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	// The cloud is a local file of the signed-in user's keys; Synchronise writes it.
	public class CloudServices : MonoBehaviour
	{
		public delegate void KeyValueStoreDidSynchronise(bool success);
		public static event KeyValueStoreDidSynchronise KeyValueStoreDidSynchroniseEvent;
		public static string path = "Cloud.txt";
		Dictionary<string, string> m_Store;

		Dictionary<string, string> Store
		{
			get
			{
				if (null == m_Store)
					m_Store = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => 2 == f.Length)
						.ToDictionary(f => f[0], f => Encoding.UTF8.GetString(Convert.FromBase64String(f[1]))) : new Dictionary<string, string>();
				return m_Store;
			}
		}

		string Key(string key) { return NPBinding.GameServices.LocalUser.Identifier + "/" + key; }

		public void SetString(string key, string value) { Store[Key(key)] = value; }

		public string GetString(string key)
		{
			string value;
			return Store.TryGetValue(Key(key), out value) ? value : null;
		}

		public void Synchronise()
		{
			bool success = NPBinding.GameServices.LocalUser.IsAuthenticated;
			if (success) File.WriteAllLines(path, Store.Select(kv => kv.Key + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Value ?? ""))));
			// The event fires before Synchronise returns, while the plugin's real sync reports
			// back later, after the platform's cloud answers.
			KeyValueStoreDidSynchroniseEvent?.Invoke(success);
		}
	}
}
