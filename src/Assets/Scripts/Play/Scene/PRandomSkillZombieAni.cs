/*
 * Relays OnAppearDone, with a warning log, to PRandomSkillManager.
 */
using UnityEngine;

public class PRandomSkillZombieAni : MonoBehaviour
{
	
	public void OnAppearDone()
	{
        Debug.LogWarning("PRandomSkillZombieAni:OnAppearDone()");
        GSingletonMono<PRandomSkillManager>.Inst.OnAppearDone();
	}
}
