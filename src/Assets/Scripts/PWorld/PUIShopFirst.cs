/*
 * Builds the shop tab for first-purchase boosters. Awake finds the "Purchase All" panel and the
 * goods grid, then Init fills a fixed list of six boosters. For each one it writes the quantity
 * and berry price into its grid entry, wires its button to OnBooster and hides it if PShopManager
 * reports it as already bought. OnBooster spends berries, grants the item and hides the entry.
 * CheckPurchaseAll runs after setup and after each purchase, and swaps the grid for the "Purchase
 * All" panel once every index is bought.
 */
using UnityEngine;
using System.Collections.Generic;

// 상점-> 첫구매제품 탭
public class PUIShopFirst : PUIBase
{
    public UIGrid grid;

    private Transform tmCloseItemAll;
    private Transform tmGrid;

    /// <summary>
    /// Each booster's position in this list is the seq passed to BuyFirst and checked by
    /// isAlreadyBuyFirst, so reordering entries changes which stored flag belongs to which booster.
    /// </summary>
    private List<PBoosterItem> listBooster = new List<PBoosterItem>();

    public override void Awake()
    {
        base.Awake();

        tmCloseItemAll = this.transform.Find("Purchase All").transform;
        tmCloseItemAll.gameObject.SetActive(false);

        tmGrid = this.transform.Find("First Purchase Goods").transform;
        tmGrid.gameObject.SetActive(true);

        Init();
    }

    private void Init()
    {
        // Each prefab name must match a child under the Grid, since every lookup below finds it by
        // path and throws when Find returns null.
        listBooster.Add(new PBoosterItem("Booster-0", "911헬기", PItemManager.E_TYPE.PetDelete, 1, 5));
        listBooster.Add(new PBoosterItem("Booster-1", "자리교체", PItemManager.E_TYPE.ChangePos, 1, 5));
        listBooster.Add(new PBoosterItem("Booster-2", "이동물약", PItemManager.E_TYPE.MoveInc, 1, 3));
        listBooster.Add(new PBoosterItem("Booster-3", "십자로켓", PItemManager.E_TYPE.Cross, 1, 8));
        listBooster.Add(new PBoosterItem("Booster-4", "폭탄", PItemManager.E_TYPE.Bomb, 1, 8));
        listBooster.Add(new PBoosterItem("Booster-5", "유니콘", PItemManager.E_TYPE.Unicorn, 1, 12));

        for (int i = 0; i < listBooster.Count; i++)
        {
            var item = listBooster[i];
            item.seq = i;

            SetBoosterInfo(item.prefabName, item.count, item.berry);
            SetClickTrigger(item);

            bool bShow = !PShopManager.Inst.isAlreadyBuyFirst(i);
            SetVisiable(item.prefabName, bShow);
        }

        CheckPurchaseAll();
    }

    private void SetBoosterInfo(string prefabName, int count, int berry)
    {
        UILabel lbCount = this.transform.Find(string.Format("First Purchase Goods/Scroll View/Grid/{0}/Slot/Label (Booter Qty)", prefabName)).GetComponent<UILabel>();
        lbCount.text = count.ToString();
        UILabel lbBerry = this.transform.Find(string.Format("First Purchase Goods/Scroll View/Grid/{0}/Button (Add Booster)/Label (Need Berry)", prefabName)).GetComponent<UILabel>();
        lbBerry.text = berry.ToString();
    }

    private void SetClickTrigger(PBoosterItem item)
    {
        UIEventTrigger evt = this.transform.Find(string.Format("First Purchase Goods/Scroll View/Grid/{0}/Button (Add Booster)", item.prefabName)).GetComponent<UIEventTrigger>();
        PWorldMapUIManager.Inst.SetClickEvent(evt, new EventDelegate(this, "OnBooster"), item);
    }

    private void SetVisiable(string prefabName, bool isShow)
    {
        GameObject go = this.transform.Find(string.Format("First Purchase Goods/Scroll View/Grid/{0}", prefabName)).gameObject;
        go.SetActive(isShow);
    }

    public void OnBooster(PBoosterItem item)
    {
        // With too few berries nothing is spent, and the popup gets the balance and the shortfall,
        // e.g. balance 3 and price 8 gives diff 5.
        if (PUserManager.Inst.Berry < item.berry) //사겠느냐??
        {
            int diff = item.berry - PUserManager.Inst.Berry;

            PWorldMapUIManager.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
            PWorldMapUIManager.Inst.uiPopupNotEnoughBerry.Init(PUserManager.Inst.Berry, diff);
        }
        else
        {
            PUserManager.Inst.Berry -= item.berry;
            PItemManager.Inst.Add(item.type, item.count);

            PWorldMapUIManager.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);

            PBooster boost = PCsvManager.Inst.csvBooster.Get(item.type);
            if (boost != null)
            {
                // The first-purchase flag is stored only when the CSV booster table has an entry
                // for this type, while the berries and items above change either way.
                PShopManager.Inst.BuyFirst(item.seq);
            }

            SetVisiable(item.prefabName, false);
            // Hiding a child leaves a gap until repositionNow makes the UIGrid lay out the rest
            // again.
            GameObject.Find("First Purchase Goods/Scroll View/Grid").GetComponent<UIGrid>().repositionNow = true;

            CheckPurchaseAll();
        }
    }

    private void CheckPurchaseAll()
    {
        for (int i = 0; i < listBooster.Count; i++)
        {
            bool bBuy = !PShopManager.Inst.isAlreadyBuyFirst(i);
            if (bBuy)
                return;
        }

        tmCloseItemAll.gameObject.SetActive(true);
        tmGrid.gameObject.SetActive(false);
    }

}
