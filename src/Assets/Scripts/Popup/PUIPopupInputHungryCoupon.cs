/*
 * Redeems a typed coupon code. OnClickOK sends the input label's text to GIgawManager.CheckCoupon,
 * with OnIGAWorksCouponCB as the callback. The callback closes this popup. It then either shows
 * the wrong-coupon popup with the returned message, or mails a reward bundle chosen by the
 * returned quantity. While enabled, the popup is registered with PEscapeManager so escape closes
 * it, and OnDisable removes that registration however the popup was hidden.
 */
using UnityEngine;

public class PUIPopupInputHungryCoupon : PUIBase
{
    /// <summary>
    /// The coupon code is read from this input's label text at the moment OK is pressed.
    /// </summary>
    public UIInput uiInput;

    public override void OnEnable()
    {
        base.OnEnable();

        // The string must match the name of the close method below. The Pop in OnDisable keeps
        // pushes and pops paired across each show and hide.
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

    public void OnClickOK()
    {
        // The result is handled in OnIGAWorksCouponCB, passed here as the callback, rather than by
        // a return value.
        GSingletonMono<GIgawManager>.Inst.CheckCoupon(OnIGAWorksCouponCB, uiInput.label.text);
    }

    /// <summary>
    /// On error, the message from the check is shown as is in the wrong-coupon popup. On success,
    /// quantity picks a reward bundle rather than being an amount: for example, quantity 3 mails 20
    /// Berry plus 5 each of PetDelete, ChangePos and Heart.
    /// </summary>
    public void OnIGAWorksCouponCB(bool error, string msg, int itemKey, string itemName, long quantity)
    {
        if (error)
        {
            // This popup is hidden before the error popup opens, which also pops it from the
            // escape stack through OnDisable.
            gameObject.SetActive(false);
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupWrongCouponNumber.uiLableMsg.text = msg;
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupWrongCouponNumber.gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);

            // Each case queues one mailbox entry per item type with the fixed count shown. A
            // quantity with no case, such as 12, queues nothing, but the check-mailbox popup still
            // opens below.
            switch (quantity)
            {
                case 1:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.PetDelete, 1);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.ChangePos, 1);
                    break;

                case 2:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 10);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 2);
                    break;

                case 3:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 20);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.PetDelete, 5);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.ChangePos, 5);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 5);
                    break;

                case 4:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 30);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.ChangePos, 3);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 3);
                    break;

                case 5:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 200);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Bomb, 10);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Unicorn, 10);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 20);
                    break;

                case 6:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 15);
                    break;

                case 7:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 30);
                    break;

                case 8:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 50);
                    break;

                case 9:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 5);
                    break;

                case 15:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 300);
                    break;

                // The bundle for 246 is the largest: one entry for each of nine item types.
                case 246:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.PetDelete, 2);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.ChangePos, 2);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.MoveInc, 2);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Cross, 2);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Bomb, 2);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Unicorn, 2);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 20);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 3);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 35);
                    break;

                case 10:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 30);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 15);
                    break;

                case 11:
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Clover, 20);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Berry, 50);
                    GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_HUNGRY_COUPON, PItemManager.E_TYPE.Heart, 10);
                    break;
            }

            // Opened on every successful check, whether or not the switch added any mail.
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCheckMailBox.gameObject.SetActive(true);
        }
    }
}
