/*
 * Fires the pet-changing trigger on the Animator cached in Awake, and relays OnEvent to
 * PRandomSkillManager's random-pet reward handler.
 */
using UnityEngine;

public class PRandomSkillRewardRndPet : MonoBehaviour
{
    private Animator ani = null;

    void Awake()
    {
        ani = GetComponent<Animator>();
    }

    public void ChangeAni()
    {
        ani.SetTrigger("Fx RndSkill ChangingPet");
    }

    public void OnEvent()
    {
        Debug.LogWarning("PRandomSkillRewardRndPet:OnEvent()");
        GSingletonMono<PRandomSkillManager>.Inst.OnRewardRndPet();
    }
}
