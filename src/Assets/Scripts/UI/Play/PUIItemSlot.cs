/*
 * One booster slot on the play HUD. Assigning type looks the booster up in csvBooster and either
 * shows an icon with its stock count or locks the slot. A click uses a MoveInc booster at once,
 * opens the choice popup for other stocked boosters, or opens the purchase popup when none are
 * left. Both popups keep a reference to this slot and call UpdateAmount afterwards.
 */
using UnityEngine;

public class PUIItemSlot : PUIBase
{
    public GameObject   goAmount;
    public GameObject   goBuy;
    public GameObject   goLock;
    public UILabel      uiLabelAmount;
    public Collider     colliderButton;

    GameObject          m_goIcon;
    /// <summary>
    /// Starts as Total until type is assigned.
    /// </summary>
    PItemManager.E_TYPE m_eType = PItemManager.E_TYPE.Total;

    public PItemManager.E_TYPE type
    {
        set
        {
            // The previous icon is destroyed so reassigning the type does not stack icons.
            if (null != m_goIcon)
            {
                Destroy(m_goIcon);
            }

            m_eType                             = value;
            PBooster data                       = GSingletonMono<PCsvManager>.Inst.csvBooster.Get(value);

            if(null != data)
            {
                colliderButton.enabled          = true;
                goLock.SetActive(false);
                UpdateAmount();

                m_goIcon                        = (GameObject)Instantiate(Resources.Load(string.Format("Prefabs/Booster/{0}", data.prefab)));
                Transform tm                    = m_goIcon.transform;
                tm.parent                       = transform;
                tm.localPosition                = Vector3.zero;
                tm.localRotation                = Quaternion.identity;
                tm.localScale                   = Vector3.one;
            }
            else
            {
                // With no booster row, the button is disabled and only the lock shows.
                colliderButton.enabled          = false;
                goAmount.SetActive(false);
                goBuy.SetActive(false);
                goLock.SetActive(true);
            }
        }
    }

    public void OnClickItem()
    {
        // Clicks count only while the play state is Idle.
        if (GSingletonMono<PPlayManager>.Inst.state != PPlayManager.E_STATE.Idle) return;
        // A click while the choice popup is open only closes it.
        if (GSingletonMono<PUIManager>.Inst.uiPopupBoosterChoice.gameObject.activeSelf)
        {
            GSingletonMono<PUIManager>.Inst.uiPopupBoosterChoice.OnClickClose();
            return;
        }

        if (0 < GSingletonMono<PItemManager>.Inst.GetAmount(m_eType))
        {
            if (m_eType == PItemManager.E_TYPE.MoveInc)
            {
                PFXBoosterMoveInc.Create();
                GSingletonMono<PItemManager>.Inst.Use(m_eType);
                UpdateAmount();
            }
            else
            {
                GSingletonMono<PUIManager>.Inst.uiPopupBoosterChoice.type = m_eType;
                GSingletonMono<PUIManager>.Inst.uiPopupBoosterChoice.uiItemSlot = this;
                GSingletonMono<PUIManager>.Inst.uiPopupBoosterChoice.gameObject.SetActive(true);
            }
        }
        else
        {
            GSingletonMono<PUIManager>.Inst.uiPopupBossterPurchase.uiItemSlot = this;
            GSingletonMono<PUIManager>.Inst.uiPopupBossterPurchase.type = m_eType;
            GSingletonMono<PUIManager>.Inst.uiPopupBossterPurchase.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stock above 0 shows the amount badge, otherwise the buy badge; the label gets the count
    /// either way, for example 0.
    /// </summary>
    public void UpdateAmount()
    {
        int count = GSingletonMono<PItemManager>.Inst.GetAmount(m_eType);
        if (0 < count)
        {
            goAmount.SetActive(true);
            goBuy.SetActive(false);
        }
        else
        {
            goAmount.SetActive(false);
            goBuy.SetActive(true);
        }
        uiLabelAmount.text  = count.ToString();
    }
}
