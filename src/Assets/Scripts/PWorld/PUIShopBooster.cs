/*
 * Fills the booster item tab. At Awake it builds a fixed list of six boosters and writes each
 * one's quantity and berry cost into its slot, found by prefab name under Scroll View/Grid. It
 * also binds each slot's buy button to OnBooster with that item. OnBooster either opens the
 * not-enough-berry popup with the shortfall, or deducts the cost, grants the items and may show
 * the purchase confirmation.
 */
using UnityEngine;
using System.Collections.Generic;

// 상점-> 아이템 탭
public class PUIShopBooster : PUIBase
{
    private List<PBoosterItem> listBooster = new List<PBoosterItem>();

    public override void Awake()
    {
        base.Awake();

        Init();
    }

    private void Init()
    {
        // Each prefabName must match a child under Scroll View/Grid, since SetBoosterInfo and
        // SetClickTrigger look up fixed paths beneath it; a missing path makes Find return null
        // and the GetComponent call then fails.
        listBooster.Add(new PBoosterItem("Booster-0", "911헬기", PItemManager.E_TYPE.PetDelete, 1, 10));
        listBooster.Add(new PBoosterItem("Booster-1", "자리교체", PItemManager.E_TYPE.ChangePos, 1, 10));
        listBooster.Add(new PBoosterItem("Booster-2", "이동물약", PItemManager.E_TYPE.MoveInc, 1, 6));
        listBooster.Add(new PBoosterItem("Booster-3", "십자로켓", PItemManager.E_TYPE.Cross, 1, 16));
        listBooster.Add(new PBoosterItem("Booster-4", "폭탄", PItemManager.E_TYPE.Bomb, 1, 16));
        listBooster.Add(new PBoosterItem("Booster-5", "유니콘", PItemManager.E_TYPE.Unicorn, 1, 24));

        for (int i = 0; i < listBooster.Count; i++)
        {
            var item = listBooster[i];

            SetBoosterInfo(item.prefabName, item.count, item.berry);
            SetClickTrigger(item);
        }
    }

    private void SetBoosterInfo(string prefabName, int count, int berry)
    {
        UILabel lbCount = this.transform.Find(string.Format("Scroll View/Grid/{0}/Slot/Label (Booter Qty)", prefabName)).GetComponent<UILabel>();
        lbCount.text = count.ToString();
        UILabel lbBerry = this.transform.Find(string.Format("Scroll View/Grid/{0}/Button (Add Booster)/Label (Need Berry)", prefabName)).GetComponent<UILabel>();
        lbBerry.text = berry.ToString();
    }

    private void SetClickTrigger(PBoosterItem item)
    {
        UIEventTrigger evt = this.transform.Find(string.Format("Scroll View/Grid/{0}/Button (Add Booster)", item.prefabName)).GetComponent<UIEventTrigger>();
        // The click is routed by method name to OnBooster, with this item passed as its argument.
        PWorldMapUIManager.Inst.SetClickEvent(evt, new EventDelegate(this, "OnBooster"), item);
    }

    public void OnBooster(PBoosterItem item)
    {
        GSingletonMono<GIgawManager>.Inst.retention(string.Format("BuyBooster{0}", item.itemName));
        
        // Example: a cost of 16 with 10 berries gives a diff of 6, which is passed to the popup
        // along with the current balance; with 16 or more berries the purchase goes through.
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

            // The confirmation popup opens only when the booster table has an entry for this type;
            // the berries and items are already applied either way.
            PBooster boost = PCsvManager.Inst.csvBooster.Get(item.type);
            if (boost != null)
            {
                PWorldMapUIManager.Inst.uiPopupConfirmItemPurchase.gameObject.SetActive(true);
            }
        }
    }

}
