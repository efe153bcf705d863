/*
 * Drives the random-skill zombie's damage and death animations and its HP bar.
 */
using UnityEngine;

public class PRandomSkillZombie : MonoBehaviour
{
    public enum ANI
    {
        DAMAGE,
        DEAD,
    }

    public Animator animator;

    public UIProgressBar progHP;

    /// <summary>
    /// Order must match ANI, since PlayAni indexes this array by the enum's int value.
    /// </summary>
    private string[] aniName = new string[] {
        "RndSkill Zombie Damage",
        "RndSkill Zombie Die",
    };

    public void PlayAni(ANI aniType)
    {
        animator.SetTrigger(aniName[(int)aniType]);
    }

    public void UpdateHP(int maxHP, int hp)
    {
        // Bar fill is the HP ratio: 30 of 120 gives 0.25.
        progHP.value = (float)hp / (float)maxHP;
    }
}
