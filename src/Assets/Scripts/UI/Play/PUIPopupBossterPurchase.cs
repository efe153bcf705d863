/*
 * Purchase popup for one booster. Assigning type loads its csvBooster row and shows the quantity,
 * price, icon and a description chosen by Localization.language, with English for any other
 * language. OnClickBuy spends berries, adds the booster count and refreshes the calling slot. When
 * the player has too few berries, it opens the not-enough-berry popup instead.
 */
using UnityEngine;

public class PUIPopupBossterPurchase : PUIBase
{
    public UILabel          uiLabelQty;
    public UILabel          uiLabelDesc;
    public UILabel          uiLabelPrice;
    public Transform        tmParent;
    public PUIItemSlot      uiItemSlot;

    PItemManager.E_TYPE     m_eType;
    GameObject              m_goIcon;
    PBooster                m_data;

    public PItemManager.E_TYPE type
    {
        set
        {
            m_eType                 = value;
            // Unlike PUIItemSlot.type there is no null check, so a type without a booster row
            // throws NullReferenceException on the next line.
            m_data                  = GSingletonMono<PCsvManager>.Inst.csvBooster.Get(value);
            uiLabelQty.text         = m_data.count.ToString();

            switch (Localization.language)
            {
                case "Korean":
                    uiLabelDesc.text = m_data.desc;
                    break;

                case "Japanese":
                    uiLabelDesc.text = m_data.descJp;
                    break;

                case "Chinese":
                    uiLabelDesc.text = m_data.descCn;
                    break;

                case "Portuguese":
                    uiLabelDesc.text = m_data.descBr;
                    break;

                default:
                    uiLabelDesc.text = m_data.descEn;
                    break;
            }
            uiLabelPrice.text = m_data.price.ToString();

            // icon
            if (null != m_goIcon)
            {
                // The old icon is destroyed so reopening for another type does not stack icons.
                Destroy(m_goIcon);
            }
            m_goIcon                        = (GameObject)Instantiate(Resources.Load(string.Format("Prefabs/Booster/{0}", m_data.prefab)));
            Transform tm                    = m_goIcon.transform;
            tm.parent                       = tmParent;
            tm.localPosition                = Vector3.zero;
            tm.localRotation                = Quaternion.identity;
            tm.localScale                   = Vector3.one;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickClose");
    }

    void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    public void OnClickBuy()
    {
        if (GSingletonMono<PUserManager>.Inst.Berry < m_data.price)
        {
            gameObject.SetActive(false);
            // The shortfall passed to the popup: a price of 300 with 120 berries gives Init(120,
            // 180).
            int dif = m_data.price - GSingletonMono<PUserManager>.Inst.Berry;
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.Init(GSingletonMono<PUserManager>.Inst.Berry, dif);
            return;
        }

        // Berries are deducted before the boosters are added to the stock.
        GSingletonMono<PUserManager>.Inst.Berry -= m_data.price;

        GSingletonMono<PItemManager>.Inst.Add(m_eType, m_data.count);
        // The row is looked up again, and the popup closes only when it exists.
        PBooster data = GSingletonMono<PCsvManager>.Inst.csvBooster.Get(m_eType);
        if (null != data)
        {
            gameObject.SetActive(false);
        }
        // Refreshes the slot that opened the popup so its count and badges match the new stock.
        uiItemSlot.UpdateAmount();
    }
}
