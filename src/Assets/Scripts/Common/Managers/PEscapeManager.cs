using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PEscapeManager : GSingletonMono<PEscapeManager>
{
	List<KeyValuePair<GameObject, string>> m_listPopup = new List<KeyValuePair<GameObject, string>>();

	public void Push(GameObject go, string method)
	{
		// Popping first means a re-pushed popup moves to the top and is never listed twice.
		Pop(go);
		m_listPopup.Add(new KeyValuePair<GameObject, string>(go, method));
	}

	public void Pop(GameObject go)
	{
		m_listPopup.RemoveAll(p => p.Key == go);
	}

	// the back key: the newest open popup gets its method; on the bare world map, the app-close popup
	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
			return;

		// Newest first. Destroyed or inactive entries are skipped but stay in the list.
		for (int i = m_listPopup.Count - 1; 0 <= i; --i)
		{
			GameObject go = m_listPopup[i].Key;
			if (null != go && go.activeInHierarchy)
			{
				// Only one popup reacts per key press.
				go.SendMessage(m_listPopup[i].Value);
				return;
			}
		}

		// Reached only when no open popup took the key.
		if ("Map" == SceneManager.GetActiveScene().name)
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupAppClose.gameObject.SetActive(true);
	}
}
