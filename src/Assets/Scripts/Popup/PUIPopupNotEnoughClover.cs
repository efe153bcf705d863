/*
 * Not-enough-clover popup that only hides itself, from its button or the escape key registered
 * while it is active.
 */
using UnityEngine;

public class PUIPopupNotEnoughClover : PUIBase {
    public override void OnEnable() {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnClick");
    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
    }
    public void OnClick() {
        this.gameObject.SetActive(false);
    }
}
