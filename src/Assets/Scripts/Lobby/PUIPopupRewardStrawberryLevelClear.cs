/*
 * Shows the rewards for a cleared strawberry level and, when they are collected, mails each one
 * and marks that level's reward as taken. ListChange fills Rewardlist[i] from Rewards[i], so
 * Rewards must be set first and Rewardlist must be at least as long as Rewards. OnGet is also
 * bound to the escape key while the popup is enabled. It posts every reward that is not None to
 * the mailbox, sets the first cleared entry's flag from 1 to 2, saves the event data and prefs,
 * then hides the popup.
 */
using System;
using UnityEngine;

public class PUIPopupRewardStrawberryLevelClear : PUIBase
{
	[NonSerialized]
	public EventReward[] Rewards;

	public RewardList[] Rewardlist;

	// RewardType order: None, Booster0..5, Item_Clover, Item_Heart, Item_StarwBerry
	static readonly string[] s_icon = { "ItemBox-Chain", "Item-0", "Item-1", "Item-2", "Item-3", "Item-4", "Item-5", "Cloverleaf", "Heart", "Strawberry" };
	/// <summary>
	/// Indexed by the integer value of RewardType, like s_icon. Index 0 (None) maps to Total, but
	/// OnGet never posts it because it skips None.
	/// </summary>
	static readonly PItemManager.E_TYPE[] s_item = { PItemManager.E_TYPE.Total, PItemManager.E_TYPE.PetDelete, PItemManager.E_TYPE.ChangePos, PItemManager.E_TYPE.MoveInc,
		PItemManager.E_TYPE.Cross, PItemManager.E_TYPE.Bomb, PItemManager.E_TYPE.Unicorn, PItemManager.E_TYPE.Clover, PItemManager.E_TYPE.Heart, PItemManager.E_TYPE.Berry };

	public override void OnEnable() {
		base.OnEnable ();
		GSingletonMono<PEscapeManager>.Inst.Push (gameObject, "OnGet");
	}

	void OnDisable() {
		GSingletonMono<PEscapeManager>.Inst.Pop (gameObject);
	}

	public void ListChange()
	{
		for(int i=0; i<Rewards.Length; i++)
		{
			bool has = RewardType.None != Rewards[i].rewardtype;
			Rewardlist[i].CountSprite.SetActive (has);
			Rewardlist[i].textLabel.gameObject.SetActive (has);
			Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
			// A None slot still gets s_icon[0] as its sprite and gets its count text; only the
			// count sprite and the label are hidden.
			Rewardlist[i].Icon.spriteName = s_icon[(int)Rewards[i].rewardtype];
		}
	}

	public void OnGet()
	{
		for(int i=0; i<Rewards.Length; i++)
		{
			if (RewardType.None != Rewards[i].rewardtype)
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_STRAWBERRYLEVEL, s_item[(int)Rewards[i].rewardtype], Rewards[i].rewardCount, 0);
		}

		// the one PCheckEvent shows: the first cleared strawberry level; taken (2), a replay pays nothing more
		for (int i = 0; i < GSingletonMono<PGameEventManager>.Inst.StrawberryClearList.Count; i++)
		{
			if (1 == GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[i].IsClearStrawberry)
			{
				GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[i].IsClearStrawberry = 2;
				break;
			}
		}
		// Both saves run after the flag change, so the taken state (2) is written together with
		// the event data.
		GSingletonMono<PGameEventManager>.Inst.Save(false);
		GCryptPlayerPrefs.Save ();

		// Hiding the popup runs OnDisable, which pops it from the escape stack.
		gameObject.SetActive (false);
	}
}
