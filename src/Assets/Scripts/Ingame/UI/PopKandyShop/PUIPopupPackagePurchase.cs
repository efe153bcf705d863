/*
 * Confirms a berry package. Init records the package number and price and shows the matching
 * artwork and price label, and OnPurchase subtracts the stored price, adds that package's items,
 * opens the purchase confirmation and closes.
 */
using UnityEngine;

public class PUIPopupPackagePurchase : PUIBase
{
	public UILabel lbBerry;

	public GameObject goPack1;
	public GameObject goPack2;

	private int packageNo;
	private int berry;

	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void Init(int packageNo, int berry)
	{
		this.packageNo = packageNo;
		this.berry = berry;

		lbBerry.text = string.Format("x{0}", berry);

		// Numbers other than 1 and 2 leave both package objects as they were.
		switch( packageNo )
		{
		case 1:
			goPack1.SetActive( true );
			goPack2.SetActive( false );
			break;
		case 2:
			goPack1.SetActive( false );
			goPack2.SetActive( true );
			break;
		}
	}

	/// <summary>
	/// The berry check happens in the caller; PUIPopupLevelClear opens this only when Berry is at
	/// least the price.
	/// </summary>
	public void OnPurchase()
	{
		// For any other package number nothing is charged or added, yet the confirmation still
		// opens.
		switch( packageNo )
		{
		case 1:
			GSingletonMono<PUserManager>.Inst.Berry -= berry;
			GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.PetDelete, 2);
			GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 2);
			GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Bomb, 4);
			break;
		case 2:
			GSingletonMono<PUserManager>.Inst.Berry -= berry;
			GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 3);
			GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Bomb, 3);
			GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Unicorn, 3);
			GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Cross, 3);
			break;
		}

		GSingletonMono<PUIManager>.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
		gameObject.SetActive( false );
	}

	public void OnClose()
	{
		gameObject.SetActive( false );
	}
}
