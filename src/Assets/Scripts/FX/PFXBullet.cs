/*
 * A pooled projectile that flies toward a target block slot by way of its inspector-set
 * LookAtTarget and TweenHeight. Create aims it at the slot, passes the root, slot and value to its
 * PFXAnimation, sizes the height tween from the distance, and restarts the tween. Each
 * OnEndTweenHeight method fires its own animator trigger and spawns a follow-up effect at the slot
 * that carries the same value.
 */
using UnityEngine;

public class PFXBullet : MonoBehaviour {
    public LookAtTarget lookAtTarget;
    public PFXAnimation fxAnimation;
    public TweenHeight tweenHeight;
	private Animator m_animator;
    
    // 속성
    //--------------------------------------------------------------------------------------------------------
    public string aniTrigger { get; set; }
    //--------------------------------------------------------------------------------------------------------
    public string bullet { get; set; } 
	//--------------------------------------------------------------------------------------------------------
	public Animator animator
	{
		get
		{
			if (null == m_animator)
				m_animator = GetComponentInChildren<Animator>();
			//--------------------------------------------------
			return m_animator;
		}
	}
    //--------------------------------------------------------------------------------------------------------
    public void OnEndTweenHeightZombie()
    {
		animator.SetTrigger("Making Ice Thunder Arrived");
        // The slot and value come from fxAnimation as Create set them, so these methods only work
        // on a bullet built through Create.
        PFXAnimation.Create("Prefabs/Fx/Zombie/Zombie-1/Fx-Zombie-2", fxAnimation.blockSlot.tmCache, fxAnimation.blockSlot, fxAnimation.value);
    }
    //--------------------------------------------------------------------------------------------------------
    public void OnEndTweenHeightUnicorn()
    {
		animator.SetTrigger("Unicorn Thunder Arrived");
        PFXAnimation.Create("Prefabs/Fx/Block/Unicorn/Fx-Unicorn-2", fxAnimation.blockSlot.tmCache, fxAnimation.blockSlot, fxAnimation.value);
    }
    //--------------------------------------------------------------------------------------------------------
    public void OnEndTweenHeightUnicornSpecial()
    {
        animator.SetTrigger("Unicorn_B_R Thunder Arrived");
        PFXAnimation.Create("Prefabs/Fx/Block/Unicorn_Bomb_Rocket/Fx-Unicorn_Bomb_Rocket-2", fxAnimation.blockSlot.tmCache, fxAnimation.blockSlot, fxAnimation.value);
    }
 
    //--------------------------------------------------------------------------------------------------------
    public static PFXBullet Create(string strPrefab, Transform tmParent, PBlockSlot slot, int value)
    {
        GameObject goFx = GSingletonMono<GPoolManager>.Inst.Add(strPrefab, tmParent);
        if (null == goFx)
            return null;
        //--------------------------------------------------
        PFXBullet fx = goFx.GetComponent<PFXBullet>();
        //--------------------------------------------------
        fx.lookAtTarget.target = slot.tmCache;
        fx.fxAnimation.goRoot = goFx;
        fx.fxAnimation.blockSlot = slot;
        fx.fxAnimation.value = value;

        // The tween height is the parent-to-slot distance rounded up: an offset of (3, 4, 0) gives
        // 5, and a distance of 4.2 also gives 5.
        fx.tweenHeight.to = Mathf.CeilToInt((slot.tmCache.localPosition - tmParent.localPosition).magnitude);
        // The tween is rewound before being enabled, so a reused pooled bullet starts its arc from
        // the beginning.
        fx.tweenHeight.ResetToBeginning();
        fx.tweenHeight.enabled = true;
        //--------------------------------------------------
        goFx.SetActive(true);
        //--------------------------------------------------
        return fx;
    }
}
