/*
 * Builds the berry-priced package tab. Awake walks PShopManager.listPackage and, for each package,
 * binds its button to OnPackage and writes its price and per-item counts into labels found by
 * prefab-name paths. OnPackage either opens the not-enough-berry popup with the balance and the
 * shortfall, or deducts the price, grants every item in the package, calls BuyPackageItem and
 * shows the confirmation popup.
 */
using UnityEngine;

// 상점-> 패키지 탭
public class PUIShopPackage : PUIBase
{
    public override void Awake()
    {
        base.Awake();

        for (int i = 0; i < PShopManager.Inst.listPackage.Count; i++)
        {
            AssignPackageToControl(PShopManager.Inst.listPackage[i]);
        }
    }

    private void AssignPackageToControl(PPackage pack)
    {
        UIEventTrigger evt = this.transform.Find(string.Format("Grid/{0}/Button (Add Package)", pack.prefabName)).GetComponent<UIEventTrigger>();
        PWorldMapUIManager.Inst.SetClickEvent(evt, new EventDelegate(this, "OnPackage"), pack);

        UILabel lbBerry = this.transform.Find(string.Format("Grid/{0}/Button (Add Package)/Label (Need Berry)", pack.prefabName)).GetComponent<UILabel>();
        lbBerry.text = pack.berry.ToString();

        for (int i = 0; i < pack.items.Count; i++)
        {
            // Each package item needs a slot child named after its prefabName under "Grid (Slot)",
            // or Find returns null and the label lookup throws.
            string path = string.Format("Grid/{0}/Grid (Slot)/{1}/Label (Booter Qty)", pack.prefabName, pack.items[i].prefabName);
            UILabel lbCount = this.transform.Find(path).GetComponent<UILabel>();
            lbCount.text = pack.items[i].count.ToString();
        }
    }

    public void OnPackage(PPackage pack)
    {
        if (PUserManager.Inst.Berry < pack.berry) //사겠느냐??
        {
            int diff = pack.berry - PUserManager.Inst.Berry;

            PWorldMapUIManager.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
            PWorldMapUIManager.Inst.uiPopupNotEnoughBerry.Init(PUserManager.Inst.Berry, diff);
        }
        else
        {
            PUserManager.Inst.Berry -= pack.berry;

            for (int i = 0; i < pack.items.Count; i++)
            {
                PPackageItem item = pack.items[i];
                PItemManager.Inst.Add(item.type, item.count);
            }

            PShopManager.Inst.BuyPackageItem();
            PWorldMapUIManager.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
        }
    }
}
