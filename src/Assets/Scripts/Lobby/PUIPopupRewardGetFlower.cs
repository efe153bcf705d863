/*
 * Holds the reward popup for the Get Flower event. Callers set Rewards in code, ListChange draws
 * each reward into the matching Rewardlist slot, and OnGet mails every reward, marks the event
 * reward as taken, saves and closes. RewardList, declared here, groups one slot's widgets and is
 * shared by the other reward and details popups. The escape handler is given OnGet, so backing out
 * of the popup still hands the rewards over.
 */
using System;
using UnityEngine;

/// <summary>
/// This is serializable so the slot arrays can be wired in the inspector; CountSprite is the object
/// that is shown or hidden together with the count label.
/// </summary>
[Serializable]
public class RewardList
{
	public UILabel textLabel;
	public UISprite Icon;
	public GameObject CountSprite;
}

public class PUIPopupRewardGetFlower : PUIBase 
{
	/// <summary>
	/// This field is kept out of serialization, so it stays null until code assigns it, and
	/// ListChange and OnGet both need it set first.
	/// </summary>
	[NonSerialized]
	public EventReward[] Rewards;

	public RewardList[] Rewardlist;


	GameObject CheckEvent;

	public override void Awake() {
		base.Awake ();
		CheckEvent = GameObject.Find("CheckEvent");
	}

	public override void OnEnable() {
		base.OnEnable ();
		GSingletonMono<PEscapeManager>.Inst.Push (gameObject, "OnGet");
	}

	void OnDisable() {
		GSingletonMono<PEscapeManager>.Inst.Pop (gameObject);
	}

	public void ListChange()
	{
		// This uses the same mapping as the details popup: None shows the chained box with no
		// count, and every listed item type shows rewardCount and its own icon. Rewardlist must be
		// at least as long as Rewards.
		for(int i=0; i<Rewards.Length; i++)
		{
			switch(Rewards[i].rewardtype)
			{
			case RewardType.None :
				Rewardlist[i].CountSprite.SetActive (false);
				Rewardlist[i].textLabel.gameObject.SetActive (false);
				Rewardlist[i].Icon.spriteName = "ItemBox-Chain";
				break;
			case RewardType.Booster0 :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Item-0";
				break;
			case RewardType.Booster1 :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Item-1";
				break;
			case RewardType.Booster2 :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Item-2";
				break;
			case RewardType.Booster3 :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Item-3";
				break;
			case RewardType.Booster4 :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Item-4";
				break;
			case RewardType.Booster5 :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Item-5";
				break;
			case RewardType.Item_Clover :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Cloverleaf";
				break;
			case RewardType.Item_Heart :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Heart";
				break;
			case RewardType.Item_StarwBerry :
				Rewardlist[i].CountSprite.SetActive (true);
				Rewardlist[i].textLabel.gameObject.SetActive (true);
				Rewardlist[i].textLabel.text = Rewards[i].rewardCount.ToString();
				Rewardlist[i].Icon.spriteName = "Strawberry";
				break;
			}

		}
	}


	public void OnGet()
	{
		// Each non-None entry becomes one mail of kind E_GETFLOWER, e.g. Booster4 x2, None and
		// Item_Heart x5 give a Bomb mail of 2 and a Heart mail of 5. Boosters 0 to 5 map to
		// PetDelete, ChangePos, MoveInc, Cross, Bomb and Unicorn, and Clover, Heart and StrawBerry
		// map to Clover, Heart and Berry.
		for(int i=0; i<Rewards.Length; i++)
		{
			switch(Rewards[i].rewardtype)
			{
			case RewardType.None :
				break;
			case RewardType.Booster0 :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.PetDelete, Rewards[i].rewardCount, 0);
				break;
			case RewardType.Booster1 :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.ChangePos, Rewards[i].rewardCount, 0);
				break;
			case RewardType.Booster2 :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.MoveInc, Rewards[i].rewardCount, 0);
				break;
			case RewardType.Booster3 :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.Cross, Rewards[i].rewardCount, 0);
				break;
			case RewardType.Booster4 :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.Bomb, Rewards[i].rewardCount, 0);
				break;
			case RewardType.Booster5 :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.Unicorn, Rewards[i].rewardCount, 0);
				break;
			case RewardType.Item_Clover :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.Clover, Rewards[i].rewardCount, 0);
				break;
			case RewardType.Item_Heart :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.Heart, Rewards[i].rewardCount, 0);
				break;
			case RewardType.Item_StarwBerry :
				GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_GETFLOWER, PItemManager.E_TYPE.Berry, Rewards[i].rewardCount, 0);
				break;
			}
		}
		// The flag is set after the mails are added and before both saves, so the stored event
		// state records the claim.
		GSingletonMono<PGameEventManager>.Inst.IsRewardGetFlower = true;
		GSingletonMono<PGameEventManager>.Inst.Save(false);
		GCryptPlayerPrefs.Save ();

		// Once the popup is hidden, OnDisable pops the escape entry.
		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardGetFlower.gameObject.SetActive (false);
	}
}
