/*
 * Item-shop popup that shows the ad banner while open, hides it in its own close handler, and
 * registers with the escape stack. With the debug flag set, it also grants 100 each of Berry,
 * Clover and Heart once on Awake, and listens for number keys that change those balances.
 */
using UnityEngine;

public class PUIPopupItemShop : PUIBase
{
    public bool debug = false;

    public override void Awake()
    {
        base.Awake();

        if (debug)
        {
            GSingletonMono<PUserManager>.Inst.Berry += 100;
            GSingletonMono<PUserManager>.Inst.Clover += 100;
            GSingletonMono<PUserManager>.Inst.Heart += 100;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");

        GSingletonMono<GAdmobManager>.Inst.ShowBanner();
    }

    void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnClose()
    {
        GSingletonMono<GAdmobManager>.Inst.HideBanner();
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Key 1 adds 100 to each balance and key 2 sets all three to 0; only one of them acts per
        // frame.
        if (!debug)
            return;

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            GSingletonMono<PUserManager>.Inst.Berry += 100;
            GSingletonMono<PUserManager>.Inst.Clover += 100;
            GSingletonMono<PUserManager>.Inst.Heart += 100;
            return;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            GSingletonMono<PUserManager>.Inst.Berry = 0;
            GSingletonMono<PUserManager>.Inst.Clover = 0;
            GSingletonMono<PUserManager>.Inst.Heart = 0;
            return;
        }
    }
}
