/*
 * Confirmation popup shown after mail is claimed; Init picks the get-all or single-claim message,
 * and closing hides it and then runs onConfirm if set.
 */
using UnityEngine;

public class PUIPopupMailBoxConfirm : PUIBase {
    public UILabel lbMsg;

    /// <summary>
    /// Not cleared on close, so it keeps the last value a row assigned, including during a get-all
    /// confirm.
    /// </summary>
    public System.Action onConfirm;
    public void Init(bool isGetAll = false) {
        if (isGetAll) {
            lbMsg.text = Localization.Get("PopMail_confirm");
        } else {
            lbMsg.text = Localization.Get("PopMail_recieved");
        }
    }
    public override void OnEnable() {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnClose");
    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
    }
    public void OnClose() {
        this.gameObject.SetActive(false);
        if (null != this.onConfirm) {
            this.onConfirm();
        }
    }
}
