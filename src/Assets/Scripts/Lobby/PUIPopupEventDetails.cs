/*
 * Fills the event details popup with a description, a period text, a title sprite chosen by event
 * name, and a row of reward slots drawn from an EventReward array. Callers activate the popup,
 * then set the text and title, then call either showItemList or NoRewardList. showItemList loads
 * the rewards of one PGameEventManager event and redraws the slots, while NoRewardList shows
 * chained boxes. Because OnEnable also redraws, activation first draws whatever Rewards held
 * before, and the later call overwrites it. Slot i of Rewardlist shows Rewards[i].
 */
using System.Collections.Generic;
using UnityEngine;

public class PUIPopupEventDetails : PUIBase 
{
	public UILabel EventDesc;
	public UILabel EventPeriod;
	public UI2DSprite titleImg;

	[Header("Rewards set (auto)")]
	public EventReward[] Rewards;

	/// <summary>
	/// This array must hold at least as many slots as Rewards has entries, or the redraw loops
	/// index past its end.
	/// </summary>
	public RewardList[] Rewardlist;
	public override void OnEnable() 
	{
		base.OnEnable ();
		ListChange();

		// This is paired with the Pop in OnDisable, so the registration lasts only while the popup
		// is shown.
		GSingletonMono<PEscapeManager>.Inst.Push (gameObject, "OnClose");
	}
		

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop (gameObject);
	}

	public void OnClose()
	{
		gameObject.SetActive (false);
	}

	public void SetEventDesc(string Desc, string Period)
	{
		EventDesc.text = Desc;
		EventPeriod.text = Period;
	}

	public void SetTitleImg(string eventName)
	{
		string strPath = "Atlas/Popup/v3 Worldmap/HUD Popup/Events/Event List/";
		// A name not listed here leaves the current sprite as it is; a listed name whose sprite is
		// missing under Resources sets the sprite to null.
		switch(eventName) 
		{
		case("GameEvent (Level Clear)"):
			titleImg.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>(strPath + "EventList-LevelClear");
			break;
		case("GameEvent (Get Flower)"):
			titleImg.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>(strPath + "EventList-GetFlower");
			break;
		case("GameEvent (Infinity Heart)"):
			titleImg.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>(strPath + "EventList-InfinityHeart");
			break;
		}
	}

	public void showItemList(int eventNum)
	{
		Rewards = GSingletonMono<PGameEventManager>.Inst.EL[eventNum].reward;
		ListChange();
	}

	/// <summary>
	/// Only the first Rewards.Length slots are reset, using whatever array the last showItemList
	/// call or the inspector left, so any extra slots keep their old look.
	/// </summary>
	public void NoRewardList()
	{
		for (int i = 0; i < Rewards.Length; i++) 
		{
			Rewardlist [i].CountSprite.SetActive (false);
			Rewardlist [i].textLabel.gameObject.SetActive (false);
			Rewardlist [i].Icon.spriteName = "ItemBox-Chain";
		}
	}

	public void ListChange()
	{
		for(int i=0; i<Rewards.Length; i++)
		{
			// Each listed item type shows its count badge and label with rewardCount and picks its
			// own icon, e.g. Booster3 with count 2 gives the label "2" and the icon Item-3. None
			// hides both and shows the chained box, and any other type leaves the slot untouched.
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
}
