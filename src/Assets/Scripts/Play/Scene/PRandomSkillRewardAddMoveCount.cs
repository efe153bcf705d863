/*
 * Relays OnEvent, with a warning log, to PRandomSkillManager's move-count reward handler.
 */
using UnityEngine;

public class PRandomSkillRewardAddMoveCount : MonoBehaviour {

    public void OnEvent()
    {
        Debug.LogWarning("PRandomSkillRewardAddMoveCount:OnEvent()");
        GSingletonMono<PRandomSkillManager>.Inst.OnRewardAddMoveCount();
    }
}
