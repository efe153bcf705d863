/*
 * Owns the world-map popups and HUD. Init destroys the popups it held, instantiates each popup
 * prefab from Resources/Prefabs/UI as an inactive child of this object, stores it in its field and
 * hides them all. It then instantiates the HUD under the first UIRoot, finds its counters and
 * loading objects, and only then activates it. The fields are filled only by Init, so they are
 * null before its first call and replaced on each later one. HidePopups is also called from
 * PWorldMapManager.OnDisable when the map scene ends.
 */
using UnityEngine;

public class PWorldMapUIManager : GSingletonMono<PWorldMapUIManager>
{
	#region Popups (made each time the map scene starts, kept into a level; children of this)
	/// <summary>
	/// Each field is replaced on every Init, so a reference kept elsewhere points to a destroyed
	/// popup after the next Init.
	/// </summary>
	public PUIPopupAppClose				uiPopupAppClose;
	public PUIPopupAppOption			uiPopupAppOption;
	public PUIPopupBattleZone			uiPopupBattleZone;
	public PUIPopupBoosterBag			uiPopupBoosterBag;
	public PUIPopupCheckMailBox			uiPopupCheckMailBox;
	public PUIPopupCloudService			uiPopupCloudService;
	public PUIPopupConfirmGetFreeHeart	uiPopupConfirmGetFreeHeart;
	public PUIPopupConfirmItemPurchase	uiPopupConfirmItemPurchase;
	public PUIPopupDailyGift			uiPopupDailyGift;
	public PUIPopupEventDetails			uiPopupEventDetails;
	public PUIPopupEventLevel			uiPopupEventLevel;
	public PUIPopupEventList			uiPopupEventList;
	public PUIPopupFBConnetCheck		uiPopupFBConnectCheck;
	public PUIPopupFBConnected			uiPopupFBConnected;
	public PUIPopupFBNeedConnection		uiPopupFBNeedConnection;
	public PUIPopupFBShared				uiPopupFBShared;
	public PUIPopupGameNotice			uiPopupGameNotice;
	public PUIPopupHeartShop			uiPopupHeartShop;
	public PUIPopupInputHungryCoupon	uiPopupInputHungryCoupon;
	public PUIPopupItemShop				uiPopupItemShop;
	public PUIPopupLab					uiPopupLab;
	public PUIPopupLabCloverConfirm		uiPopupLabCloverConfirm;
	public PUIPopupLabUnlockConfirm		uiPopupLabUnlockConfirm;
	public PUIPopupLevel				uiPopupLevel;
	public PUIPopupLevelLocked			uiPopupLevelLocked;
	public PUIPopupLevelMaxClear		uiPopupLevelMaxClear;
	public PUIPopupLevelReward			uiPopupLevelReward;
	public PUIPopupMailBox				uiPopupMailBox;
	public PUIPopupMailBoxConfirm		uiPopupMailBoxConfirm;
	public PUIPopupNoResponse			uiPopupNoResponse;
	public PUIPopupNotEnoughBerry		uiPopupNotEnoughBerry;
	public PUIPopupNotEnoughClover		uiPopupNotEnoughClover;
	public PUIPopupNotEnoughTCoin		uiPopupNotEnoughTCoin;
	public PUIPopupNotification			uiPopupNotification;
	public PUIPopupQuest				uiPopupQuest;
	public PUIPopupQuestNotify			uiPopupQuestNotify;
	public PUIPopupRewardGetFlower		uiPopupRewardGetFlower;
	public PUIPopupRewardLevelClear		uiPopupRewardLevelClear;
	public PUIPopupRewardStrawberryLevelClear uiPopupRewardStrawberryLevel_A;
	public PUIPopupRewardStrawberryLevelClear uiPopupRewardStrawberryLevel_B;
	public PUIPopupRewardStrawberryLevelClear uiPopupRewardStrawberryLevel_C;
	public PUIPopupRewardStrawberryLevelClear uiPopupRewardStrawberryLevel_D;
	public PUIPopupRewardStrawberryLevelClear uiPopupRewardStrawberryLevel_E;
	public PUIPopupRoulette				uiPopupRoulette;
	public PUIPopupRouletteResult		uiPopupRouletteResult;
	public PUIPopupWorldMapNext			uiPopupWorldMapNext;
	public PUIPopupWorldNavi			uiPopupWorldNavi;
	public PUIPopupWrongCouponNumber	uiPopupWrongCouponNumber;
	public PUIPopupStrawberryShop		uiPoupStrawberryShop;
	public PUIPopupGetCrossAdsRewards	uiRandomAdsReward;
	#endregion

	#region World map HUD (made each time the map scene starts)
	/// <summary>
	/// Filled from the HUD instance by child path in Init.
	/// </summary>
	public PHudCount					hudLabCount;
	public PHudCount					hudMailCount;
	public PHudCount					hudQuestCount;
	public PHudCount					noticeCount;
	public GameObject					uiLoading;
	public PUIWorldMapLoading			uiWorldMapLoading;
	#endregion

	public bool							isShowNotificaion = true;

	#region Public Methods...
	/// <summary>
	/// Must run before PWorldMapManager.Init, which loads the map through uiWorldMapLoading set
	/// here.
	/// </summary>
	public void Init()
	{
		// the popups belong to the map scene (they look up its HUD when they wake): made afresh with it; the last ones serve a level
		for (int i = 0; i < transform.childCount; ++i)
		{
			// Destroy takes effect at the end of the frame, so the children stay in place during
			// the loop and none are skipped; the old ones still count as children when HidePopups
			// runs below.
			Destroy(transform.GetChild(i).gameObject);
		}
		uiPopupAppClose				= Add<PUIPopupAppClose>("Popup (App Close)");
		uiPopupAppOption			= Add<PUIPopupAppOption>("Popup (App Option)");
		uiPopupBattleZone			= Add<PUIPopupBattleZone>("Popup (Battle Zone)");
		uiPopupBoosterBag			= Add<PUIPopupBoosterBag>("Popup (Booster Bag)");
		uiPopupCheckMailBox			= Add<PUIPopupCheckMailBox>("Popup (Check MailBox)");
		uiPopupCloudService			= Add<PUIPopupCloudService>("Popup (Cloud Service)");
		uiPopupConfirmGetFreeHeart	= Add<PUIPopupConfirmGetFreeHeart>("Popup (Confirm Get Free Heart)");
		uiPopupConfirmItemPurchase	= Add<PUIPopupConfirmItemPurchase>("Popup (Confirm Item Purchase)");
		uiPopupDailyGift			= Add<PUIPopupDailyGift>("Popup (Daily Gift)");
		uiPopupEventDetails			= Add<PUIPopupEventDetails>("Popup (Event Details)");
		uiPopupEventLevel			= Add<PUIPopupEventLevel>("Popup (Event Level)");
		uiPopupEventList			= Add<PUIPopupEventList>("Popup (Event List)");
		uiPopupFBConnectCheck		= Add<PUIPopupFBConnetCheck>("Popup (FB Connect Check)");
		uiPopupFBConnected			= Add<PUIPopupFBConnected>("Popup (FB Connected)");
		uiPopupFBNeedConnection		= Add<PUIPopupFBNeedConnection>("Popup (FB Need Connection)");
		uiPopupFBShared				= Add<PUIPopupFBShared>("Popup (FB Shared)");
		uiPopupGameNotice			= Add<PUIPopupGameNotice>("Popup (Game Notice)");
		uiPopupHeartShop			= Add<PUIPopupHeartShop>("Popup (Heart Shop)");
		uiPopupInputHungryCoupon	= Add<PUIPopupInputHungryCoupon>("Popup (Input Hungry Coupon)");
		uiPopupItemShop				= Add<PUIPopupItemShop>("Popup (Item Shop)");
		uiPopupLab					= Add<PUIPopupLab>("Popup (Lab)");
		uiPopupLabCloverConfirm		= Add<PUIPopupLabCloverConfirm>("Popup (Lab Clover Confirm)");
		uiPopupLabUnlockConfirm		= Add<PUIPopupLabUnlockConfirm>("Popup (Lab Unlock Confirm)");
		uiPopupLevel				= Add<PUIPopupLevel>("Popup (Level)");
		uiPopupLevelLocked			= Add<PUIPopupLevelLocked>("Popup (Level Locked)");
		uiPopupLevelMaxClear		= Add<PUIPopupLevelMaxClear>("Popup (Level Max Clear)");
		uiPopupLevelReward			= Add<PUIPopupLevelReward>("Popup (Level Reward)");
		uiPopupMailBox				= Add<PUIPopupMailBox>("Popup (MailBox)");
		uiPopupMailBoxConfirm		= Add<PUIPopupMailBoxConfirm>("Popup (MailBox Confirm)");
		uiPopupNoResponse			= Add<PUIPopupNoResponse>("Popup (No Response)");
		uiPopupNotEnoughBerry		= Add<PUIPopupNotEnoughBerry>("Popup (Not Enough Berry)");
		uiPopupNotEnoughClover		= Add<PUIPopupNotEnoughClover>("Popup (Not Enough Clover)");
		uiPopupNotEnoughTCoin		= Add<PUIPopupNotEnoughTCoin>("Popup (Not Enough TCoin)");
		uiPopupNotification			= Add<PUIPopupNotification>("Popup (Notification)");
		uiPopupQuest				= Add<PUIPopupQuest>("Popup (Quest)");
		uiPopupQuestNotify			= Add<PUIPopupQuestNotify>("Popup (Quest Notify)");
		uiPopupRewardGetFlower		= Add<PUIPopupRewardGetFlower>("Popup (Reward GetFlower)");
		uiPopupRewardLevelClear		= Add<PUIPopupRewardLevelClear>("Popup (Reward LevelClear)");
		// The five strawberry-level popups are copies of one prefab, told apart by the suffix A to
		// E that Load adds to their names.
		uiPopupRewardStrawberryLevel_A = Add<PUIPopupRewardStrawberryLevelClear>("Popup (Reward StrawberryLevel)", "A");
		uiPopupRewardStrawberryLevel_B = Add<PUIPopupRewardStrawberryLevelClear>("Popup (Reward StrawberryLevel)", "B");
		uiPopupRewardStrawberryLevel_C = Add<PUIPopupRewardStrawberryLevelClear>("Popup (Reward StrawberryLevel)", "C");
		uiPopupRewardStrawberryLevel_D = Add<PUIPopupRewardStrawberryLevelClear>("Popup (Reward StrawberryLevel)", "D");
		uiPopupRewardStrawberryLevel_E = Add<PUIPopupRewardStrawberryLevelClear>("Popup (Reward StrawberryLevel)", "E");
		uiPopupRoulette				= Add<PUIPopupRoulette>("Popup (Roulette)");
		uiPopupRouletteResult		= Add<PUIPopupRouletteResult>("Popup (Roulette Result)");
		uiPopupWorldMapNext			= Add<PUIPopupWorldMapNext>("Popup (World Map Next)");
		uiPopupWorldNavi			= Add<PUIPopupWorldNavi>("Popup (World Navi)");
		uiPopupWrongCouponNumber	= Add<PUIPopupWrongCouponNumber>("Popup (Wrong Coupon Number)");
		uiPoupStrawberryShop		= Add<PUIPopupStrawberryShop>("Popup (Strawberry Shop)");
		uiRandomAdsReward			= Add<PUIPopupGetCrossAdsRewards>("Popup (Random Ads Reward)");
		// New copies are already inactive; this call also hides any old child not yet destroyed.
		HidePopups();

		// the HUD starts inactive so that its scripts wake up after the badges are set
		Transform tmHud = Load("Hud (Worldmap)", UIRoot.list[0].transform, null).transform;
		// Each path must exist in the HUD prefab: Find returns null otherwise and GetComponent on
		// it throws.
		hudLabCount			= tmHud.Find("Lab/Count").GetComponent<PHudCount>();
		hudMailCount		= tmHud.Find("Mail/Count").GetComponent<PHudCount>();
		hudQuestCount		= tmHud.Find("Quest/Count").GetComponent<PHudCount>();
		noticeCount			= tmHud.Find("GameNotice/Count").GetComponent<PHudCount>();
		// uiLoading is kept as a GameObject to switch on and off, while the map loader is the
		// component under World Map Loading that PWorldMapManager.Init loads maps through.
		uiLoading			= tmHud.Find("Loading").gameObject;
		uiWorldMapLoading	= tmHud.Find("World Map Loading").GetComponent<PUIWorldMapLoading>();
		tmHud.gameObject.SetActive(true);
	}

	public void HidePopups()
	{
		// Deactivates direct children only, which are the popups; the HUD sits under UIRoot and
		// stays visible.
		for (int i = 0; i < transform.childCount; ++i)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	public void SetClickEvent(UIEventTrigger trigger, EventDelegate del, params object[] args)
	{
		// Arguments fill the delegate's parameters by position up to the shorter list: three
		// parameters and two arguments set the first two and leave the third as it was.
		EventDelegate.Parameter[] parameters = del.parameters;
		for (int i = 0; i < parameters.Length && i < args.Length; ++i)
		{
			parameters[i].value = args[i];
		}

		// Cleared first, so repeated calls replace the handler instead of stacking it.
		trigger.onClick.Clear();
		trigger.onClick.Add(del);
	}
	#endregion Public Methods...

	#region Private Methods...
	// Resources/Prefabs/UI/<name>, made inactive (named <name> <suffix>)
	GameObject Load(string name, Transform parent, string suffix)
	{
		// The prefab must exist; otherwise prefab is null and SetActive throws.
		GameObject prefab = Resources.Load("Prefabs/UI/" + name) as GameObject;
		// The loaded prefab itself is made inactive, so the copy is born inactive and its Awake
		// waits until it is activated; later copies of the same prefab start inactive too.
		prefab.SetActive(false);
		GameObject go = Instantiate(prefab, parent);
		// With suffix B the name becomes Popup (Reward StrawberryLevel) B; without one it keeps
		// the prefab name.
		go.name = null == suffix ? name : name + " " + suffix;
		return go;
	}

	T Add<T>(string name, string suffix = null) where T : Component
	{
		// T is read from the copy's root object; a prefab without T on its root gives null.
		return Load(name, transform, suffix).GetComponent<T>();
	}
	#endregion Private Methods...
}
