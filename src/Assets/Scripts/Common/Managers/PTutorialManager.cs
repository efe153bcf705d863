/*
 * Shows each numbered tutorial prefab at most once and remembers the shown numbers, saved as a ','
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PTutorialManager : GSingletonMono<PTutorialManager>
{
	public enum E_index { TI_0, TI_1, TI_2, TI_3, TI_4, TI_5, TI_6, TI_7, TI_8, TI_9, TI_10 }

	List<int> m_listShown = new List<int>();
	public bool changed = false;

	public void Show(E_index index, string name)
	{
		// The enum value is the prefab number, so TI_3 loads Tutorial-3.
		Show((int)index, name);
	}

	// shows the tutorial prefab of index once, under the scene's UI root
	public void Show(int index, string name)
	{
		if (m_listShown.Contains(index))
			return;

		GameObject prefab = Resources.Load(string.Format("Prefabs/Tutorial/Tutorial-{0}", index)) as GameObject;
		if (null == prefab)
			return;

		// Without a UIRoot, the tutorial goes to the scene root.
		Transform parent = 0 < UIRoot.list.Count ? UIRoot.list[0].transform : null;
		GameObject go = Instantiate(prefab, parent);
		go.name = string.Format("Tutorial ({0})", name);
		go.SetActive(true);

		m_listShown.Add(index);
		changed = true;
	}

	#region Save
	// shown indexes joined by ','
	public void Load()
	{
		m_listShown.Clear();
		foreach (string str in GCryptPlayerPrefs.GetString("PTutorialManager").Split(','))
			if (0 < str.Length) m_listShown.Add(GValueParse.IntParse(str));
		changed = false;
	}

	public void Save()
	{
		GCryptPlayerPrefs.SetString("PTutorialManager", string.Join(",", m_listShown));
		changed = false;
	}
	#endregion
}
