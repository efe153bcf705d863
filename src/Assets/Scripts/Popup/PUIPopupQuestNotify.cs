/*
 * Prompt offering to open the quest popup; yes hides it, hides the banner ad and opens and
 * initializes the quest popup, while no or escape only hides it.
 */
using UnityEngine;

public class PUIPopupQuestNotify : PUIBase {
    public override void OnEnable() {
        base.OnEnable();
        GSingletonMono<GAdmobManager>.Inst.HideBanner();
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnNo");
    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
    }
    public void OnYes() {
        this.gameObject.SetActive(false);
        GSingletonMono<GAdmobManager>.Inst.HideBanner();
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuest.gameObject.SetActive(true);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuest.Init();
    }
    public void OnNo() {
        this.gameObject.SetActive(false);
    }
}
