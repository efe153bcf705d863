/*
 * Message popup with a yes callback: Init sets the text and callback, yes runs the callback and
 * then hides, while close or escape hides without running it. Opening also hides the banner ad.
 */
using UnityEngine;

public class PUIPopupNotification : PUIBase {
    public UILabel lbMsg;
    System.Action cbYes;

    public override void Awake() {
        base.Awake();
    }
    public override void OnEnable() {
        base.OnEnable();

        GSingletonMono<GAdmobManager>.Inst.HideBanner();
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnClose");
    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
    }
    public void Init(string msg, System.Action cbYes) {
        lbMsg.text = msg;
        this.cbYes = cbYes;
    }
    /// <summary>
    /// cbYes is not cleared here, so it stays set until the next Init.
    /// </summary>
    public void OnYes() {
        if (null != this.cbYes) {
            this.cbYes();
        }
        this.gameObject.SetActive(false);
    }
    public void OnClose() {
        this.gameObject.SetActive(false);
    }
}
