/*
 * Builds the real-money package tab. Awake picks the goods list or the needs-connection panel from
 * internet reachability, binds each PShopManager package's IAP button to OnPackage and fills in
 * slot counts. It also replaces the four price labels with localized prices from
 * GVBBillingManager. OnPackage maps a prefab name to a product id, stores a package number from 1
 * to 4 in amount, raises goCollider and starts the purchase. OnBillingBuyCB reads that number back
 * to grant rewards through cbReward and report the sale, then lowers goCollider.
 */
using UnityEngine;

// 상점-> 패키지 탭
public class PUIShopPackageIap : PUIBase
{
    /// <summary>
    /// Each label keeps its scene text when GVBBillingManager returns no product for the matching
    /// id.
    /// </summary>
    public UILabel lbPricePackA;
    public UILabel lbPricePackB;
    public UILabel lbPricePackC;
    public UILabel lbPricePackD;

    /// <summary>
    /// Raised only for the four known prefab names in OnPackage, and hidden again in
    /// OnBillingBuyCB.
    /// </summary>
    public GameObject goCollider;

    [HeaderAttribute("Check Internet")]
    public GameObject goodsList;
    public GameObject needConnecttion;

    /// <summary>
    /// Carries the package number from OnPackage to OnBillingBuyCB, which picks rewards and
    /// reporting by this number rather than by the transaction's product id.
    /// </summary>
    private GCryptValue<int> m_cvAmount;

    public int amount
    {
        get
        {
            // Both accessors create the wrapper on first use, so amount can be read or written
            // before anything has been stored.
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

    private string getSkuDetailPackageA()
    {
        return "{\"title\":\"PackageA\",\"price\":\"5000\",\"type\":\"inapp\",\"description\":\"Buy berryx10 at packageTap\",\"price_amount_micros\":5000000000,\"price_currency_code\":\"KRW\",\"productId\":\"7\"}";
    }

    private string getSkuDetailPackageB()
    {
        return "{\"title\":\"PackageB\",\"price\":\"11000\",\"type\":\"inapp\",\"description\":\"Buy berryx30 at packageTap\",\"price_amount_micros\":11000000000,\"price_currency_code\":\"KRW\",\"productId\":\"8\"}";
    }

    private string getSkuDetailPackageC()
    {
        return "{\"title\":\"PackageC\",\"price\":\"16000\",\"type\":\"inapp\",\"description\":\"Buy berryx70 at packageTap\",\"price_amount_micros\":16000000000,\"price_currency_code\":\"KRW\",\"productId\":\"9\"}";
    }

    private string getSkuDetailPackageD()
    {
        return "{\"title\":\"PackageD\",\"price\":\"27000\",\"type\":\"inapp\",\"description\":\"Buy berryx120 at packageTap\",\"price_amount_micros\":27000000000,\"price_currency_code\":\"KRW\",\"productId\":\"10\"}";
    }

    public override void Awake()
    {
        base.Awake();

        // Runs once per Awake, so the panels do not follow later changes in connectivity.
        CheckOnline();

        for (int i = 0; i < GSingletonMono<PShopManager>.Inst.listPackage.Count; i++)
        {
            AssignPackageToControl(GSingletonMono<PShopManager>.Inst.listPackage[i]);
        }

        VoxelBusters.NativePlugins.BillingProduct productInfo = null;
        // Each lookup reuses productInfo, and a null result leaves that price label unchanged.
        if ((productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct("package_a")) != null)
        {
            lbPricePackA.text = productInfo.LocalizedPrice;
        }
        if ((productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct("package_b")) != null)
        {
            lbPricePackB.text = productInfo.LocalizedPrice;
        }
        if ((productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct("package_c")) != null)
        {
            lbPricePackC.text = productInfo.LocalizedPrice;
        }
        if ((productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct("package_d")) != null)
        {
            lbPricePackD.text = productInfo.LocalizedPrice;
        }
    }

    private void AssignPackageToControl(PPackage pack)
    {
        // Unlike the berry tab, only the button with the "(IAP)" suffix is wired and no price
        // label is written here, because Awake sets prices from the billing products.
        UIEventTrigger evt = this.transform.Find(string.Format("Grid/{0}/Button (Add Package) (IAP)", pack.prefabName)).GetComponent<UIEventTrigger>();
        PWorldMapUIManager.Inst.SetClickEvent(evt, new EventDelegate(this, "OnPackage"), pack);

        for (int i = 0; i < pack.items.Count; i++)
        {
            string path = string.Format("Grid/{0}/Grid (Slot)/{1}/Label (Booter Qty)", pack.prefabName, pack.items[i].prefabName);
            UILabel lbCount = this.transform.Find(path).GetComponent<UILabel>();
            lbCount.text = pack.items[i].count.ToString();
        }
    }

    public void OnPackage(PPackage pack)
    {
        // Logged on every click, including prefab names the switch below ignores.
        GSingletonMono<GIgawManager>.Inst.retention(string.Format("Buy{0}", pack.prefabName));
        // The case picks both the product id and the number stored in amount, e.g. Package-C
        // stores 3 and buys package_c. An unknown name starts no purchase.
        switch (pack.prefabName)
        {
            case "Package-A":
                goCollider.SetActive(true);
                amount = 1;
                GSingletonMono<GVBBillingManager>.Inst.Buy("package_a", OnBillingBuyCB);
                break;
            case "Package-B":
                goCollider.SetActive(true);
                amount = 2;
                GSingletonMono<GVBBillingManager>.Inst.Buy("package_b", OnBillingBuyCB);
                break;
            case "Package-C":
                goCollider.SetActive(true);
                amount = 3;
                GSingletonMono<GVBBillingManager>.Inst.Buy("package_c", OnBillingBuyCB);
                break;
            case "Package-D":
                goCollider.SetActive(true);
                amount = 4;
                GSingletonMono<GVBBillingManager>.Inst.Buy("package_d", OnBillingBuyCB);
                break;
        }
    }

    /// <summary>
    /// The rewards are fixed here by count and do not read the PPackage whose slot counts the tab
    /// displays. A count outside 1 to 4 grants nothing but still calls BuyPackageItem and shows the
    /// confirmation.
    /// </summary>
    public void cbReward(int count)
    {
        GSingletonMono<PShopManager>.Inst.BuyPackageItem();

        switch (count)
        {
            case 1:
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.PetDelete, 3);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 3);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.MoveInc, 3);
                break;
            case 2:
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 3);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Bomb, 3);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Heart, 5);
                break;
            case 3:
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 3);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Cross, 5);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Bomb, 10);
                break;
            case 4:
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.ChangePos, 10);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Cross, 10);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Bomb, 10);
                GSingletonMono<PItemManager>.Inst.Add(PItemManager.E_TYPE.Unicorn, 5);
                break;
        }

        PWorldMapUIManager.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
    }

    private void OnBillingBuyCB(GVBBillingManager.E_BILLING_RESULT eResult, VoxelBusters.NativePlugins.BillingTransaction billing)
    {
        // Only Success grants rewards, and any other result goes straight to hiding goCollider.
        if (eResult == GVBBillingManager.E_BILLING_RESULT.Success)
        {
            cbReward(amount);
            VoxelBusters.NativePlugins.BillingProduct productInfo = GSingletonMono<GVBBillingManager>.Inst.GetProduct(billing.ProductIdentifier);
            // Reports the sale with a fixed order id, product id, name and price for each package
            // number, not with values taken from the transaction.
            switch (amount)
            {
                case 1:
                    GSingletonMono<GIgawManager>.Inst.purchase("oid_7", "pid_7", "Package_A", 5000, 1, GSingletonMono<GIgawManager>.Inst.Currency, "Worldmap.ItemShop.PackageTap");
                    break;
                case 2:
                    GSingletonMono<GIgawManager>.Inst.purchase("oid_8", "pid_8", "Package_B", 11000, 1, GSingletonMono<GIgawManager>.Inst.Currency, "Worldmap.ItemShop.PackageTap");
                    break;
                case 3:
                    GSingletonMono<GIgawManager>.Inst.purchase("oid_9", "pid_9", "Package_C", 16000, 1, GSingletonMono<GIgawManager>.Inst.Currency, "Worldmap.ItemShop.PackageTap");
                    break;
                case 4:
                    GSingletonMono<GIgawManager>.Inst.purchase("oid_10", "pid_10", "Package_D", 27000, 1, GSingletonMono<GIgawManager>.Inst.Currency, "Worldmap.ItemShop.PackageTap");
                    break;
            }
        }

        // Runs whatever the result, so the collider raised in OnPackage is cleared once the
        // callback finishes.
        goCollider.SetActive(false);
    }
    void CheckOnline()
    {
        // Checks only Unity's reachability value, not whether the store itself responds.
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
