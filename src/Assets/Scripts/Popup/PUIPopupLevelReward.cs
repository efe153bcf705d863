/*
 * Level reward popup that the escape key confirms too; confirming mails one random level reward
 * item tagged with the level, counts a quest step, then hides.
 */
using UnityEngine;

public class PUIPopupLevelReward : PUIBase {
    public int lv { get; set; }
    public override void OnEnable() {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnConfirm");
    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
    }
    public void OnConfirm() {
        var csv = GSingletonMono<PCsvManager>.Inst.csvRewardLevel.GetRandom();
        if (null != csv) {
            // The count is fixed at 1, and lv is stored on the mail so the mail box row can show
            // the level in its message.
            GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_REWARD_LV, csv.itemType, 1, lv);
        }
        GSingletonMono<PQuestManager>.Inst.AddCount("Level", "Reward", 1);
        this.gameObject.SetActive(false);
    }
}
