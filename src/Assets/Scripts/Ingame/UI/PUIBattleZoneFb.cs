/*
 * Shows three invite slots whose state follows PBattleZoneManager's facebookCount. Awake attaches
 * a PUIBattleZoneFbFriend to each child named "FB Friend-1" to "FB Friend-3", and FixedUpdate
 * redraws all of them every physics step.
 */
using UnityEngine;
using System.Collections.Generic;

public class PUIBattleZoneFb : PUIBase
{
	private List<PUIBattleZoneFbFriend> listFB = new List<PUIBattleZoneFbFriend>();

	public override void Awake()
	{
		base.Awake();

		for (int loop = 1; loop <= 3; loop++)
		{
			PUIBattleZoneFbFriend btnFB = this.transform.Find(string.Format("FB Friend-{0}", loop)).gameObject.AddComponent<PUIBattleZoneFbFriend>();
			btnFB.pos = (loop);
			listFB.Add(btnFB);
		}
	}

	void FixedUpdate()
	{
		int leftCount = 3 - GSingletonMono<PBattleZoneManager>.Inst.facebookCount;

		for (int i = 0; i < listFB.Count; i++)
		{
			// Post-decrement: with facebookCount 1, leftCount starts at 2, so slots 0 and 1 stay
			// invitable and slot 2 shows as invited.
			bool isInvite = (leftCount--) > 0;
			
			if (GSingletonMono<PBattleZoneManager>.Inst.IsPlay)
			{
				listFB[i].tmBtnAdd.gameObject.SetActive(false);
				listFB[i].tmFB.gameObject.SetActive(isInvite);
				listFB[i].tmInvited.gameObject.SetActive(!isInvite);
			}
			else
			{
				listFB[i].tmBtnAdd.gameObject.SetActive(isInvite);
				listFB[i].tmFB.gameObject.SetActive(isInvite);
				listFB[i].tmInvited.gameObject.SetActive(!isInvite);
			}
		}
	}
}
