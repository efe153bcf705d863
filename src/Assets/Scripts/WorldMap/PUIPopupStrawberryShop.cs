/*
 * Popup shop that sells four berry packs through the GVBBillingManager singleton and adds the
 * bought count to the player's Berry total on success. Awake fills the price labels from the
 * billing products and hides the input-blocking collider. Each buy handler stores the pack size in
 * the encrypted amount, shows goCollider and starts a purchase. The purchase callback credits
 * amount berries, reports the purchase keyed by that same amount, then hides the collider.
 * Enabling and disabling push and pop the popup on the escape manager's stack with OnClose as its
 * handler, and OnEnable shows the banner and switches between the goods list and a connection
 * notice.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// <see cref="PWorldMapUIManager"/>
/// </summary>
public class PUIPopupStrawberryShop : PUIBase
{
	// == Inspector Data ==
	public UILabel	lbFree		= null;
	public UILabel	lbPrice10	= null;
	public UILabel	lbPrice30	= null;
	public UILabel	lbPrice70	= null;
	public UILabel	lbPrice120	= null;

	/// <summary>
	/// Shown from a buy click until OnBillingBuyCB runs, covering the time a purchase is pending.
	/// </summary>
	public GameObject goCollider =	null;

	// == Private Data ==
	private GCryptValue<int>  m_cvAmount		=   null;
	private bool			  m_IsTapjoyAd		= false;

//--------------------------------------------------------------
	[HeaderAttribute("Check Internet")]
	public GameObject goodsList = null;
	public GameObject needConnecttion = null;

	// All Property...
	public int amount
	{
		// The GCryptValue wrapper is created lazily on the first get or set. Reading before any
		// buy returns whatever a fresh GCryptValue<int> holds.
		get { if (m_cvAmount == null) m_cvAmount = new GCryptValue<int>(); return m_cvAmount.value; }
		set { if (m_cvAmount == null) m_cvAmount = new GCryptValue<int>(); m_cvAmount.value = value; } }

	/// <summary>
	/// Returns a fixed JSON product description. Here price_amount_micros is the price times one
	/// million, so 1000 becomes 1000000000.
	/// </summary>
	private string getSkuDetailBerry10()
	{
		return "{\"title\":\"Berry10\",\"price\":\"1000\",\"type\":\"inapp\",\"description\":\"Buy berryx10 at berryshop\",\"price_amount_micros\":1000000000,\"price_currency_code\":\"KRW\",\"productId\":\"1\"}";
	}

	private string getSkuDetailBerry30()
	{
		return "{\"title\":\"Berry30\",\"price\":\"3000\",\"type\":\"inapp\",\"description\":\"Buy berryx30 at berryshop\",\"price_amount_micros\":3000000000,\"price_currency_code\":\"KRW\",\"productId\":\"2\"}";
	}

	private string getSkuDetailBerry70()
	{
		return "{\"title\":\"Berry70\",\"price\":\"6000\",\"type\":\"inapp\",\"description\":\"Buy berryx70 at berryshop\",\"price_amount_micros\":6000000000,\"price_currency_code\":\"KRW\",\"productId\":\"3\"}";
	}

	private string getSkuDetailBerry120()
	{
		return "{\"title\":\"Berry1200\",\"price\":\"10000\",\"type\":\"inapp\",\"description\":\"Buy berryx120 at berryshop\",\"price_amount_micros\":10000000000,\"price_currency_code\":\"KRW\",\"productId\":\"4\"}";
	}

	
//--------------------------------------------------------------

	// Life Cycl...
#region Private Methods...
	// Use this for initialization. Called by Unity Event Function.
    public override void Awake()
	{
		base.Awake();
		BillingProduct product = null;

		// The product variable is reused for each lookup. A null result leaves that label's text
		// as set in the scene, so only products the billing manager knows get a localized price.
		if (null != (product = GSingletonMono<GVBBillingManager>.Inst.GetProduct("berry10")))	{ lbPrice10.text	= product.LocalizedPrice; }
		if (null != (product = GSingletonMono<GVBBillingManager>.Inst.GetProduct("berry30")))	{ lbPrice30.text	= product.LocalizedPrice; }
		if (null != (product = GSingletonMono<GVBBillingManager>.Inst.GetProduct("berry70")))	{ lbPrice70.text	= product.LocalizedPrice; }
		if (null != (product = GSingletonMono<GVBBillingManager>.Inst.GetProduct("berry120")))	{ lbPrice120.text	= product.LocalizedPrice; }

		// Starts hidden so the popup accepts clicks until a purchase begins.
		goCollider.SetActive(false);
	}

    public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<GAdmobManager>.Inst.ShowBanner();
		// Runs on every enable, so the goods list reflects reachability at the moment the popup
		// opens.
		CheckOnline();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");

		m_IsTapjoyAd = false;
	}
	
	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	// Event Function
	public void OnClose()
	{
		GSingletonMono<GAdmobManager>.Inst.HideBanner();
		gameObject.SetActive(false);
	}

	public void OnBuy10()
	{
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience("ClickBuyBerry10");
		GSingletonMono<GIgawManager>.Inst.retention("ClickBuyBerry10");
		// The order is collider, then amount, then Buy. The callback reads amount, so it must be
		// set before Buy can complete, and the collider covers the whole wait.
		goCollider.SetActive(true);
		amount = 10;
		GSingletonMono<GVBBillingManager>.Inst.Buy("berry10", OnBillingBuyCB);
	}

	public void OnBuy30()
	{
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience("ClickBuyBerry30");
		GSingletonMono<GIgawManager>.Inst.retention("ClickBuyBerry10");
		goCollider.SetActive(true);
		amount = 30;
		GSingletonMono<GVBBillingManager>.Inst.Buy("berry30", OnBillingBuyCB);
	}

	public void OnBuy70()
	{
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience("ClickBuyBerry70");
		GSingletonMono<GIgawManager>.Inst.retention("ClickBuyBerry10");
		goCollider.SetActive(true);
		amount = 70;
		GSingletonMono<GVBBillingManager>.Inst.Buy("berry70", OnBillingBuyCB);
	}

	public void OnBuy120()
	{
		GSingletonMono<GIgawManager>.Inst.firstTimeExperience("ClickBuyBerry120");
		GSingletonMono<GIgawManager>.Inst.retention("ClickBuyBerry10");
		goCollider.SetActive(true);
		amount = 120;
		GSingletonMono<GVBBillingManager>.Inst.Buy("berry120", OnBillingBuyCB);
	}

	public void cbReward(int count)
	{
		// Adds count to Berry, then closes the popup and hides the banner. It is public, so it
		// credits any count it is given.
		GSingletonMono<PUserManager>.Inst.Berry += count;
		this.gameObject.SetActive(false);
		GSingletonMono<GAdmobManager>.Inst.HideBanner();
	}

	private void OnBillingBuyCB(GVBBillingManager.E_BILLING_RESULT eResult, BillingTransaction billing)
	{
		if (eResult == GVBBillingManager.E_BILLING_RESULT.Success)
		{
			// The reward is granted before the report switch. An amount other than 10, 30, 70 or
			// 120 still credits berries but reports nothing.
			cbReward(amount);
			BillingProduct product = GSingletonMono<GVBBillingManager>.Inst.GetProduct(billing.ProductIdentifier);
			
			// The switch keys on the stored amount, not on billing.ProductIdentifier. So amount
			// must still hold the value set by the click that started this transaction.
			switch(amount)
			{
				case 10:
					GSingletonMono<GIgawManager>.Inst.purchase("oid_1" , "pid_1", "Berry_10", 1000, 1 , GSingletonMono<GIgawManager>.Inst.Currency , "Worldmap.HUD.berryShop.berry");	//berry			
					break;
				case 30:
					GSingletonMono<GIgawManager>.Inst.purchase("oid_2" , "pid_2", "Berry_30", 3000, 1 , GSingletonMono<GIgawManager>.Inst.Currency , "Worldmap.HUD.berryShop.berry");	//berry
					break;
				case 70:
					GSingletonMono<GIgawManager>.Inst.purchase("oid_3" , "pid_3", "Berry_70", 6000, 1 , GSingletonMono<GIgawManager>.Inst.Currency , "Worldmap.HUD.berryShop.berry");	//berry					
					break;
				case 120:
					GSingletonMono<GIgawManager>.Inst.purchase("oid_4" , "pid_4", "Berry_120", 10000, 1 , GSingletonMono<GIgawManager>.Inst.Currency , "Worldmap.HUD.berryShop.berry");	//berry
					break;
			}
		}
		// Runs for every result, so a failed or cancelled purchase also removes the collider.
		goCollider.SetActive(false);
	}
#endregion Private Methods...

#region Public Methods...
	// Event Function...
	void CheckOnline()
	{
		// On no reachability, only the connection notice is shown and the goods list is hidden.
		// Any other reachability shows the list.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			goodsList.gameObject.SetActive(false);
			needConnecttion.gameObject.SetActive(true);
			return;
		}
		goodsList.gameObject.SetActive(true);
		needConnecttion.gameObject.SetActive(false);
	}

#endregion Public Methods...

}
