/*
 * Plays the random-skill pet's attack trigger on the Animator cached in Awake, and relays OnAttack
 * to the PRandomSkillManager singleton.
 */
using UnityEngine;

public class PRandomSkillPetAni : MonoBehaviour
{
    private Animator ani = null;

    void Awake()
    {
        ani = GetComponent<Animator>();
    }

    public void PlayAniAttack()
    {
        ani.SetTrigger("RndSkill Pet Attack");
    }

    public void OnAttack()
    {
        Debug.LogWarning("PRandomSkillPetAni:OnAttack()");
        GSingletonMono<PRandomSkillManager>.Inst.OnAttack();
    }
}
