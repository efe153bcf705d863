/*
 * Builds the in-level UI under the first UIRoot. It loads the HUD panel, takes its mission, moves
 * and item-slot parts, and creates each popup inactive. It then initialises the mission and moves
 * HUDs, fills the item slots from the boosters of the map PBlockManager has loaded, and calls the
 * mission popup's Create. PRandomSkillManager also spawns its objects through Load under tmPopup.
 * Init must therefore run each time the level scene opens, before those objects are loaded.
 */
using UnityEngine;

public class PUIManager : GSingletonMono<PUIManager>
{
	#region Parameter
	public PHudMission						hudMission;
	public PHudMoves						hudMoves;
	public PHudItemSlots					hudItemSlots;
	public Transform						tmPopup;

	public PUIPopupMission					uiPopupMission;
	public PUIPopupOption					uiPopupOption;
	public PUIPopupBoosterChoice			uiPopupBoosterChoice;
	public PUIPopupBossterPurchase			uiPopupBossterPurchase;
	public PUIPopupLevelClear				uiPopupLevelClear;
	public PUIPopupLevelFail				uiPopupLevelFail;
	public PUIPopupOutOfMoves				uiPopupOutOfMoves;
	public PUIPopupBonus					uiPopupBonus;
	public PUIPopupNotEnoughBerryForShop	uiPopupNotEnoughBerryForShop;
	public PUIPopupPackagePurchase			uiPopupPackagePurchase;
	public PUIPopupConfirmItemPurchase		uiPopupConfirmItemPurchase;
	public PUIPopupNoResponse				uiPopupNoResponse;
	#endregion

	// 레벨 씬이 열릴 때마다 HUD와 팝업을 UI Root 아래에 만든다
	public void Init()
	{
		// UIRoot.list must hold at least one root, or this throws. The manager persists, so each
		// new scene's root replaces the previous one.
		tmPopup = UIRoot.list[0].transform;

		GameObject goHud = Load("Prefabs/InGame/Panel (HUD)");
		hudMission = goHud.GetComponentInChildren<PHudMission>();
		hudMoves = goHud.GetComponentInChildren<PHudMoves>();
		hudItemSlots = goHud.GetComponentInChildren<PHudItemSlots>();

		uiPopupMission = LoadPopup<PUIPopupMission>("Prefabs/InGame/Popup (Mission)");
		uiPopupOption = LoadPopup<PUIPopupOption>("Prefabs/InGame/Popup (Option)");
		uiPopupBoosterChoice = LoadPopup<PUIPopupBoosterChoice>("Prefabs/InGame/Popup (BoosterChoice)");
		uiPopupBossterPurchase = LoadPopup<PUIPopupBossterPurchase>("Prefabs/InGame/Popup (BoosterPurchase)");
		uiPopupLevelClear = LoadPopup<PUIPopupLevelClear>("Prefabs/InGame/Popup (LevelClear)");
		uiPopupLevelFail = LoadPopup<PUIPopupLevelFail>("Prefabs/InGame/Popup (LevelFail)");
		uiPopupOutOfMoves = LoadPopup<PUIPopupOutOfMoves>("Prefabs/InGame/Popup (OutOfMoves)");
		uiPopupBonus = LoadPopup<PUIPopupBonus>("Prefabs/InGame/Popup (Bonus)");
		uiPopupNotEnoughBerryForShop = LoadPopup<PUIPopupNotEnoughBerryForShop>("Prefabs/InGame/Popup (NotEnoughBerryForShop)");
		uiPopupPackagePurchase = LoadPopup<PUIPopupPackagePurchase>("Prefabs/InGame/Popup (PackagePurchase)");
		uiPopupConfirmItemPurchase = LoadPopup<PUIPopupConfirmItemPurchase>("Prefabs/InGame/Popup (ConfirmItemPurchase)");
		uiPopupNoResponse = LoadPopup<PUIPopupNoResponse>("Prefabs/InGame/Popup (NoResponse)");

		// 레벨 정보
		hudMission.Init();
		hudMoves.Init();

		PItemManager.E_TYPE[] booster = GSingletonMono<PBlockManager>.Inst.map.extSetting.booster;
		for (int i = 0; i < hudItemSlots.uiItemSlot.Length; ++i)
		{
			// Slots beyond the booster list get Total; for example, 2 boosters and 3 slots leave
			// the third slot Total.
			hudItemSlots.uiItemSlot[i].type = i < booster.Length ? booster[i] : PItemManager.E_TYPE.Total;
		}

		uiPopupMission.Create();
	}

	public GameObject Load(string path)
	{
		// The result of Resources.Load is passed straight on, so a missing prefab makes
		// Instantiate throw rather than return null.
		GameObject go = (GameObject)Instantiate(Resources.Load(path), tmPopup);
		// Names the instance after the last part of the path, such as "Popup (Mission)", instead
		// of the default "(Clone)" name.
		go.name = path.Substring(path.LastIndexOf('/') + 1);
		return go;
	}

	T LoadPopup<T>(string path) where T : Component
	{
		GameObject go = Load(path);
		// An active prefab's Awake and OnEnable run during Instantiate, before this deactivates
		// it.
		go.SetActive(false);
		return go.GetComponent<T>();
	}
}
