/*
 * Not-enough-berry popup showing owned and required berries; dismissing it, by button or escape,
 * opens the strawberry shop.
 */
using UnityEngine;

public class PUIPopupNotEnoughBerry : PUIBase {
    public UILabel myBerry;
    public UILabel requireBerry;

    public override void OnEnable() {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnClick");
    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
    }
    public void Init(int berry, int needBerry) {
        myBerry.text = string.Format(Localization.Get("BerryShop_mine"), berry);
        // needBerry is shown as its absolute value, so a shortfall passed as -30 displays as 30.
        requireBerry.text = string.Format(Localization.Get("BerryShop_notenough"), Mathf.Abs(needBerry));
    }
    public void OnClick() {
        this.gameObject.SetActive(false);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPoupStrawberryShop.gameObject.SetActive(true);
    }
}
