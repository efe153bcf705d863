using System.Collections.Generic;
using UnityEngine;

public class GPoolManager : GSingletonMono<GPoolManager>
{
	/// <summary>
	/// Free instances per Resources path, plus the path of every instance this pool made.
	/// </summary>
	Dictionary<string, List<GameObject>>	m_dicFree	= new Dictionary<string, List<GameObject>>();
	Dictionary<GameObject, string>			m_dicPath	= new Dictionary<GameObject, string>();

	// an active instance of the Resources prefab under parent, reusing one that was deleted
	public GameObject Add(string path, Transform parent)
	{
		List<GameObject> list;
		if (m_dicFree.TryGetValue(path, out list))
		{
			while (0 < list.Count)
			{
				GameObject go = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				// Instances destroyed elsewhere compare equal to null in Unity and are dropped
				// here.
				if (null == go)
					continue;

				go.transform.parent = parent;
				go.SetActive(true);
				// Reused instances keep their last local position and scale, so callers reset
				// them.
				return go;
			}
		}

		GameObject prefab = Resources.Load(path) as GameObject;
		if (null == prefab)
			return null;

		GameObject inst = Instantiate(prefab, parent);
		// A fresh instance keeps the prefab's active state.
		m_dicPath[inst] = path;
		return inst;
	}

	// back to the pool, inactive; objects the pool did not make are destroyed
	public void Delete(GameObject go)
	{
		if (null == go)
			return;

		string path;
		if (!m_dicPath.TryGetValue(go, out path))
		{
			Destroy(go);
			return;
		}

		List<GameObject> list;
		if (!m_dicFree.TryGetValue(path, out list))
			m_dicFree[path] = list = new List<GameObject>();
		// A second Delete of the same instance is ignored, so it is never handed out twice.
		if (list.Contains(go))
			return;

		go.SetActive(false);
		// Parked under the pool object, which DontDestroyOnLoad keeps across scenes.
		go.transform.parent = transform;
		list.Add(go);
	}
}
