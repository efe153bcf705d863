/*
 * A pooled booster effect driven by the PFXAnimation in its children. Animation event 0 plays the
 * add-moves sound and sets hudMoves.moveInc to 5, and event 1 returns the effect to the pool.
 * Create spawns it under the popup layer of PUIManager and plays the show sound. The callbacks are
 * wired in Awake, which runs once per instance, so a reused pooled object keeps them.
 */
using UnityEngine;


public class PFXBoosterMoveInc : MonoBehaviour
{
    private PFXAnimation m_fxAnimation;

    // 속성
    //--------------------------------------------------------------------------------------------------------
    public PFXAnimation fxAnimation
    {
        get
        {
            if (null == m_fxAnimation)
                m_fxAnimation = GetComponentInChildren<PFXAnimation>();
            //--------------------------------------------------
            return m_fxAnimation;
        }
    }

    //--------------------------------------------------------------------------------------------------------
    private void Awake()
    {
        // Slots 0 and 1 of cbEvents must exist, and the animation's events must be set up in that
        // order for the move increase to come before the end.
        fxAnimation.cbEvents[0] = OnAniMoveInc;
        fxAnimation.cbEvents[1] = OnAniEnd;
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 콜백
    /// </summary>
    public void OnAniMoveInc()
    {
        // 사운드 재생
        GSingletonMono<GSoundManager>.Inst.Add("Sounds/Booster-2 (Add Moves)");
        // This assigns 5 and does not add to any earlier value.
        GSingletonMono<PUIManager>.Inst.hudMoves.moveInc = 5;
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 콜백
    /// </summary>
    public void OnAniEnd()
    {
        GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
    }
    //--------------------------------------------------------------------------------------------------------
    public static PFXBoosterMoveInc Create()
    {
        GameObject goFx = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Fx/Booster/Fx-Booster-2 (MoveBottle)", GSingletonMono<PUIManager>.Inst.tmPopup);
        // 이펙트가 없으면 종료.
        if (null == goFx)
            return null;
        // The prefab itself must carry this component, because there is no AddComponent fallback
        // here as there is in PFXArrow.
        PFXBoosterMoveInc fx = goFx.GetComponent<PFXBoosterMoveInc>();
        //--------------------------------------------------
        goFx.SetActive(true);
        //--------------------------------------------------
        // 생성 소리 추가
        GSingletonMono<GSoundManager>.Inst.Add("Sounds/Booster-2 (ShowBottle)");
        //--------------------------------------------------
        return fx;
    }
}
