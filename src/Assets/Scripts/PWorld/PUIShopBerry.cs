/*
 * Runs the berry shop. At Awake it shows either the goods list or a needs-connection panel,
 * depending on network reachability, and fills four price labels from the billing manager's
 * products. Each buy button logs analytics events, turns goCollider on, stores the berry count in
 * amount and starts a purchase whose result arrives in OnBillingBuyCB. That callback reads amount
 * back, so the berries credited come from the latest buy button pressed. On success it adds
 * berries, shows the confirmation popup and logs a purchase; on any result it turns goCollider
 * off.
 */
using UnityEngine;

public class PUIShopBerry : PUIBase
{
    [HeaderAttribute("Check Internet")]
    public GameObject goodsList;
    public GameObject needConnecttion;

    public UILabel lbPrice10;
    public UILabel lbPrice30;
    public UILabel lbPrice70;
    public UILabel lbPrice120;

    public GameObject goCollider;

    /// <summary>
    /// Carries the berry count of the purchase in progress from an OnBuy method to the billing
    /// callback; it stays null until amount is first read or written.
    /// </summary>
    private GCryptValue<int> m_cvAmount;

    /// <summary>
    /// Both accessors create the wrapper on first use, so neither one meets a null field, whichever
    /// is called first.
    /// </summary>
    public int amount
    {
        get
        {
            if (m_cvAmount == null)
            {
                m_cvAmount = new GCryptValue<int>();
            }

            return m_cvAmount.value;
        }
        set
        {
            if (m_cvAmount == null)
            {
                m_cvAmount = new GCryptValue<int>();
            }

            m_cvAmount.value = value;
        }
    }

    private string getSkuDetailBerry10()
    {
        return "{\"title\":\"Berry10\",\"price\":\"1000\",\"type\":\"inapp\",\"description\":\"Buy berryx10 at berryTap\",\"price_amount_micros\":1000000000,\"price_currency_code\":\"KRW\",\"productId\":\"1\"}";
    }

    private string getSkuDetailBerry30()
    {
        return "{\"title\":\"Berry30\",\"price\":\"3000\",\"type\":\"inapp\",\"description\":\"Buy berryx30 at berryTap\",\"price_amount_micros\":3000000000,\"price_currency_code\":\"KRW\",\"productId\":\"2\"}";
    }

    private string getSkuDetailBerry70()
    {
        return "{\"title\":\"Berry70\",\"price\":\"6000\",\"type\":\"inapp\",\"description\":\"Buy berryx70 at berryTap\",\"price_amount_micros\":6000000000,\"price_currency_code\":\"KRW\",\"productId\":\"3\"}";
    }

    private string getSkuDetailBerry120()
    {
        return "{\"title\":\"Berry1200\",\"price\":\"10000\",\"type\":\"inapp\",\"description\":\"Buy berryx120 at berryTap\",\"price_amount_micros\":10000000000,\"price_currency_code\":\"KRW\",\"productId\":\"4\"}";
    }

    public override void Awake()
    {
        base.Awake();

        // Reachability is checked only here, so the panel chosen at Awake stays as it is while
        // this shop object lives.
        CheckOnline();

        VoxelBusters.NativePlugins.BillingProduct productInfo = null;
        // Each label is set only when the billing manager returns the product; otherwise the label
        // keeps its existing text.
        if ((productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct("berry10")) != null)
        {
            lbPrice10.text = productInfo.LocalizedPrice;
        }
        if ((productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct("berry30")) != null)
        {
            lbPrice30.text = productInfo.LocalizedPrice;
        }
        if ((productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct("berry70")) != null)
        {
            lbPrice70.text = productInfo.LocalizedPrice;
        }
        if ((productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct("berry120")) != null)
        {
            lbPrice120.text = productInfo.LocalizedPrice;
        }

        // goCollider starts off; each OnBuy method turns it on and OnBillingBuyCB turns it off
        // again.
        goCollider.SetActive(false);
    }

    public void OnBuy10()
    {
        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("TrytoBuyBerry10inItemShop");
		GSingletonMono<GIgawManager>.Inst.retention("TrytoBuyBerry10inItemShop");

        // amount must be set before Buy, because OnBillingBuyCB reads it to decide the credit; for
        // example, OnBuy10 stores 10 and a later Success credits 10 berries.
        goCollider.SetActive(true);
        amount = 10;
        GSingletonMono<GVBBillingManager>.Inst.Buy("berry10", OnBillingBuyCB);
    }


    public void OnBuy30()
    {
        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("TrytoBuyBerry30inItemShop");
		GSingletonMono<GIgawManager>.Inst.retention("TrytoBuyBerry30inItemShop");

        goCollider.SetActive(true);
        amount = 30;
        GSingletonMono<GVBBillingManager>.Inst.Buy("berry30", OnBillingBuyCB);
    }


    public void OnBuy70()
    {
        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("TrytoBuyBerry70inItemShop");
		GSingletonMono<GIgawManager>.Inst.retention("TrytoBuyBerry70inItemShop");

        goCollider.SetActive(true);
        amount = 70;
        GSingletonMono<GVBBillingManager>.Inst.Buy("berry70", OnBillingBuyCB);
    }


    public void OnBuy120()
    {
        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("TrytoBuyBerry120inItemShop");
		GSingletonMono<GIgawManager>.Inst.retention("TrytoBuyBerry120inItemShop");

        goCollider.SetActive(true);
        amount = 120;
        GSingletonMono<GVBBillingManager>.Inst.Buy("berry120", OnBillingBuyCB);
    }


    /// <summary>
    /// Adds count to the user's berry total and opens the purchase confirmation popup;
    /// OnBillingBuyCB calls it with amount.
    /// </summary>
    public void cbReward(int count)
	{
        PUserManager.Inst.Berry += count;
        PWorldMapUIManager.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
	}

    private void OnBillingBuyCB(GVBBillingManager.E_BILLING_RESULT eResult, VoxelBusters.NativePlugins.BillingTransaction billing)
	{
        if (eResult == GVBBillingManager.E_BILLING_RESULT.Success)
		{
            // The credit comes from amount, not from the product in billing, so the count is
            // whatever the last OnBuy method stored.
            cbReward(amount);

            VoxelBusters.NativePlugins.BillingProduct productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct(billing.ProductIdentifier);
            // Logs a purchase with a fixed price per berry count; for example, amount 70 logs
            // 6000. An amount that matches no case still credits berries but logs no purchase.
            switch (amount)
            {
                case 10:
                    GSingletonMono<GIgawManager>.Inst.purchase("oid_1", "pid_1", "Berry_10", 1000, 1, GSingletonMono<GIgawManager>.Inst.Currency, "Worldmap.ItemShop.BerryTap");
                    break;
                case 30:
                    GSingletonMono<GIgawManager>.Inst.purchase("oid_2", "pid_2", "Berry_30", 3000, 1, GSingletonMono<GIgawManager>.Inst.Currency, "Worldmap.ItemShop.BerryTap");
                    break;
                case 70:
                    GSingletonMono<GIgawManager>.Inst.purchase("oid_3", "pid_3", "Berry_70", 6000, 1, GSingletonMono<GIgawManager>.Inst.Currency, "Worldmap.ItemShop.BerryTap");
                    break;

                case 120:
                    GSingletonMono<GIgawManager>.Inst.purchase("oid_4", "pid_4", "Berry_120", 10000, 1, GSingletonMono<GIgawManager>.Inst.Currency, "Worldmap.ItemShop.BerryTap");
                    break;
            }
        }

        // Runs for every result, success or not, and undoes the activation made in the OnBuy
        // method.
        goCollider.SetActive(false);
    }

    
    /// <summary>
    /// Activates exactly one of goodsList and needConnecttion, depending on whether any network is
    /// reachable.
    /// </summary>
    void CheckOnline()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            goodsList.gameObject.SetActive(false);
            needConnecttion.gameObject.SetActive(true);
        }
        else
        {
            goodsList.gameObject.SetActive(true);
            needConnecttion.gameObject.SetActive(false);
        }
    }
}
