/*
 * Sells a heart refill for 10 berries. When opened with a callback, it closes and runs that
 * callback as soon as the user has any heart, whether bought here or refilled elsewhere.
 * FixedUpdate polls for this, and OnBuy runs the same check straight after a purchase. Enabling
 * binds the escape key to OnClose. Disabling unbinds it and drops the callback, so the callback
 * must be set again for each opening.
 */
using UnityEngine;

public class PUIPopupHeartShop : PUIBase
{
    const int PRICE_BERRY = 10;

    public UILabel lbPrice;
    public bool inGameContinue;

    System.Action m_cbHeart = null;

    public override void OnEnable()
    {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
        lbPrice.text = PRICE_BERRY.ToString();
    }

    void OnDisable()
    {
        m_cbHeart = null;
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void Init()
    {
        Init(null);
    }

    // cbHeart runs once a heart is had (bought or refilled)
    public void Init(System.Action cbHeart)
    {
        m_cbHeart = cbHeart;
    }

    void FixedUpdate()
    {
        if (null == m_cbHeart || 0 >= GSingletonMono<PUserManager>.Inst.Heart)
            return;

        // Copied first, because hiding runs OnDisable, which clears m_cbHeart before cb can run.
        System.Action cb = m_cbHeart;
        gameObject.SetActive(false);
        cb();
    }

    public void OnBuy()
    {
        int berry = GSingletonMono<PUserManager>.Inst.Berry;
        if (berry < PRICE_BERRY)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
            // Passes the berries held and the shortfall; for example, 7 held gives 7 and 3.
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.Init(berry, PRICE_BERRY - berry);
            return;
        }

        GSingletonMono<PUserManager>.Inst.Berry -= PRICE_BERRY;
        // Adds PConfig.MAX_HEART on top of any hearts already held.
        GSingletonMono<PUserManager>.Inst.Heart += PConfig.MAX_HEART;

        // With a callback, the close-and-callback check runs at once instead of waiting for the
        // next physics step.
        if (null == m_cbHeart)
            gameObject.SetActive(false);
        else
            FixedUpdate();
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
