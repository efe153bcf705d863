/*
 * Holds one invite slot's child transforms, each found by name on first access and then cached;
 * fetching the add button also wires its click to OnAdd through PWorldMapUIManager.
 */
using UnityEngine;

public class PUIBattleZoneFbFriend : PUIBase
{
	private int m_pos;
	public int pos {
		get {
			return m_pos;
		}
		set {
			m_pos = value;
		}
	}

	private Transform m_tmBtnAdd;
	public Transform tmBtnAdd {
		get {
			if (null == m_tmBtnAdd)
			{
				// Runs once per instance because the result is cached, so the click event is
				// registered only on the first access.
				m_tmBtnAdd = transform.Find("Button (FB Add)");

				UIEventTrigger et = m_tmBtnAdd.GetComponent<UIEventTrigger>();
				GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(et, new EventDelegate(this, "OnAdd"), null, null);
			}
			return m_tmBtnAdd;
		}
	}

	private Transform m_tmInvited;
	public Transform tmInvited {
		get {
			if (null == m_tmInvited)
			{
				m_tmInvited = transform.Find("Invited");
			}
			return m_tmInvited;
		}
	}

	private Transform m_tmFB;
	public Transform tmFB {
		get {
			if (null == m_tmFB)
			{
				m_tmFB = transform.Find("FB Mark");
			}
			return m_tmFB;
		}
	}

	public override void Awake()
	{
		base.Awake();
		// Reading tmBtnAdd here is what registers its click handler.
		tmBtnAdd.gameObject.SetActive(true);
		tmInvited.gameObject.SetActive(false);
	}

	public void OnAdd()
	{
	}

	void OnFaceBookAppInviteCB(string error, bool IsCancelled)
	{

	}
}
