/*
 * Loads every saved manager in one fixed order. After that it saves each manager whose changed
 * flag is up on every frame, and all of them when the app pauses or quits. Cloud saving first
 * flushes everything, copies each key's string to the cloud store and then synchronises. Cloud
 * loading synchronises, writes the cloud strings back to local storage and runs Load again.
 */
using System;
using UnityEngine;
using VoxelBusters.NativePlugins;

// The saved game: each kept manager's string under its class name in GCryptPlayerPrefs, copied to and from the cloud.
public class PStorage : GSingletonMono<PStorage>
{
	/// <summary>
	/// These are the same keys each manager uses in GCryptPlayerPrefs. A manager missing from this
	/// list is not copied to or from the cloud.
	/// </summary>
	static readonly string[] KEYS = { "PUserManager", "PItemManager", "PMailBoxManager", "PQuestManager", "PLabManager",
		"PBattleZoneManager", "PGameEventManager", "PShopManager", "PWorldMapManager", "PTutorialManager" };

	bool m_bLoaded = false;

	public void Load()
	{
		GSingletonMono<PUserManager>.Inst.Load();
		GSingletonMono<PItemManager>.Inst.Load();
		GSingletonMono<PMailBoxManager>.Inst.Load();
		GSingletonMono<PQuestManager>.Inst.Load();
		GSingletonMono<PLabManager>.Inst.Load();
		GSingletonMono<PBattleZoneManager>.Inst.Load();
		GSingletonMono<PGameEventManager>.Inst.Load();
		GSingletonMono<PShopManager>.Inst.Load();
		GSingletonMono<PWorldMapManager>.Inst.Load();
		GSingletonMono<PTutorialManager>.Inst.Load();
		m_bLoaded = true;
	}

	void Save(bool all)
	{
		// Nothing is saved before Load, so default values cannot overwrite a stored game.
		if (!m_bLoaded)
			return;

		if (all || GSingletonMono<PUserManager>.Inst.changed) GSingletonMono<PUserManager>.Inst.Save();
		if (all || GSingletonMono<PItemManager>.Inst.changed) GSingletonMono<PItemManager>.Inst.Save();
		if (all || GSingletonMono<PMailBoxManager>.Inst.changed) GSingletonMono<PMailBoxManager>.Inst.Save();
		if (all || GSingletonMono<PQuestManager>.Inst.changed) GSingletonMono<PQuestManager>.Inst.Save();
		if (all || GSingletonMono<PLabManager>.Inst.changed) GSingletonMono<PLabManager>.Inst.Save();
		if (all || GSingletonMono<PBattleZoneManager>.Inst.changed) GSingletonMono<PBattleZoneManager>.Inst.Save();
		if (all || GSingletonMono<PGameEventManager>.Inst.changed) GSingletonMono<PGameEventManager>.Inst.Save();
		if (all || GSingletonMono<PShopManager>.Inst.changed) GSingletonMono<PShopManager>.Inst.Save();
		if (all || GSingletonMono<PWorldMapManager>.Inst.changed) GSingletonMono<PWorldMapManager>.Inst.Save();
		if (all || GSingletonMono<PTutorialManager>.Inst.changed) GSingletonMono<PTutorialManager>.Inst.Save();
	}

	void Update()
	{
		Save(false);
	}

	void OnApplicationPause(bool pause)
	{
		// Only going into pause saves; resuming does nothing.
		if (pause) Save(true);
	}

	void OnApplicationQuit()
	{
		Save(true);
	}

	#region Cloud
	public void SaveCloud(Action<bool> cb)
	{
		// Flushes every manager first, so the strings copied to the cloud are current.
		Save(true);
		for (int i = 0; i < KEYS.Length; ++i)
			NPBinding.CloudServices.SetString(KEYS[i], GCryptPlayerPrefs.GetString(KEYS[i]));
		Synchronise(cb);
	}

	// a load puts the cloud's saved game in place and loads every manager again
	public void LoadCloud(Action<bool> cb)
	{
		Synchronise(success =>
		{
			// A missing first key is taken to mean the cloud holds no saved game. That counts as
			// failure and leaves local data unchanged.
			success &= null != NPBinding.CloudServices.GetString(KEYS[0]);
			if (success)
			{
				for (int i = 0; i < KEYS.Length; ++i)
					GCryptPlayerPrefs.SetString(KEYS[i], NPBinding.CloudServices.GetString(KEYS[i]) ?? "");
				Load();
			}
			cb(success);
		});
	}

	void Synchronise(Action<bool> cb)
	{
		if (NetworkReachability.NotReachable == Application.internetReachability)
		{
			// When offline, the callback gets false at once and no sync starts.
			cb(false);
			return;
		}

		CloudServices.KeyValueStoreDidSynchronise handler = null;
		// The handler is declared before it is assigned so it can unsubscribe itself, which means
		// it answers only one synchronisation.
		handler = success =>
		{
			CloudServices.KeyValueStoreDidSynchroniseEvent -= handler;
			cb(success);
		};
		CloudServices.KeyValueStoreDidSynchroniseEvent += handler;
		NPBinding.CloudServices.Synchronise();
	}
	#endregion
}
