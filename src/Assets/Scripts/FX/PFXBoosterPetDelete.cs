/*
 * Pet booster effect that flies from the booster popup to a slot, clears that slot's item and
 * flies back. Create spawns it at the popup's start position and runs OnMovingBlock, which flags
 * the slot with fxSOS while travelling and then fires the "Rescue Pet" animation trigger. Awake
 * routes the child PFXAnimation's first two events here: the first deletes the slot's item and
 * switches the play manager to BlockCheck, the second starts the trip to the popup's end position,
 * after which the effect returns itself to the pool. Both callbacks rely on m_slot, which Create
 * sets.
 */
using System.Collections;
using UnityEngine;


public class PFXBoosterPetDelete : MonoBehaviour
{
    private Animator m_animtor;
    private PFXAnimation m_fxAnimation;
    private PBlockSlot m_slot;

    // 속성
    //--------------------------------------------------------------------------------------------------------
    public Animator animator
    {
        // Looked up among children on first use and cached; as with fxAnimation, the result is
        // null if no such component exists.
        get
        {
            if (null == m_animtor) 
                m_animtor = GetComponentInChildren<Animator>();
            //--------------------------------------------------
            return m_animtor;
        }
    }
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
        // Wires event 1 and event 2 of the child PFXAnimation to this instance; the third callback
        // slot is left as it is.
        fxAnimation.cbEvents[0] = OnAniPetDelete;
        fxAnimation.cbEvents[1] = OnAniMoving;
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 블록 삭제 콜백
    /// </summary>
    public void OnAniPetDelete()
    {
        m_slot.DeleteItem(0, true);
        GSingletonMono<PPlayManager>.Inst.state = PPlayManager.E_STATE.BlockCheck;
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// SOS 지점으로 이동하는 콜백
    /// </summary>
    public void OnAniMoving()
    {
        // SOS 지점으로 이동.;
        StartCoroutine(OnMovingEnd());
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// SOS 이동하기.
    /// </summary>
    private IEnumerator OnMoving(Vector3 vTarget, float fSpeed)
    {
        // 타겟 좌표
        Vector3 vPos = transform.position;                  // 현제 좌표
        // Travel time is distance / fSpeed seconds: at fSpeed 1, 4 units take 4 seconds and t is
        // 0.25 after 1 second; a zero distance ends at once without moving.
        float fDistance = (vTarget - vPos).magnitude;       // 거리.
        float fTime = 0.0f;                                 // 이동 시간.
        // 목표 지점에 도달 할때까지 반복
        while (fDistance > fTime)
        {
            //--------------------------------------------------
            fTime += Time.deltaTime * fSpeed;
            // Clamp01 keeps the last frame from overshooting the target once fTime passes
            // fDistance.
            float t = Mathf.Clamp01(fTime / fDistance);
            //--------------------------------------------------
                transform.position = Vector3.Lerp(vPos, vTarget, t);
            //--------------------------------------------------
            yield return null;
        }
        //--------------------------------------------------
        yield return null;
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// SOS 이동하기.
    /// </summary>
    private IEnumerator OnMovingBlock()
    {
        // fxSOS stays true only for the flight to the slot and is cleared before the animation
        // trigger.
        m_slot.fxSOS = true;
        //--------------------------------------------------
        // 블럭 위치로
        yield return StartCoroutine(OnMoving(m_slot.tmCache.position, 1.0f));
        //--------------------------------------------------
        m_slot.fxSOS = false;
        //--------------------------------------------------
        animator.SetTrigger("Rescue Pet");
        yield return null;
    }
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// SOS 이동하기.
    /// </summary>
    private IEnumerator OnMovingEnd()
    {
        //--------------------------------------------------
        yield return StartCoroutine(OnMoving(GSingletonMono<PUIManager>.Inst.uiPopupBoosterChoice.GetEndPos().position, 1.0f));
        //--------------------------------------------------
        GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
    }
	//--------------------------------------------------------------------------------------------------------
	public static PFXBoosterPetDelete Create(PBlockSlot slot)
    {
        // Spawned under the popup's start transform, so the flight begins there; the end position
        // is looked up only when the return trip starts.
        GameObject goFx = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Fx/Booster/Fx-Booster-0", GSingletonMono<PUIManager>.Inst.uiPopupBoosterChoice.GetStartPos());
        // 이펙트가 없으면 종료.
        if (null == goFx)
            return null;
        //--------------------------------------------------
        PFXBoosterPetDelete fx = goFx.GetComponent<PFXBoosterPetDelete>();
        //--------------------------------------------------
        fx.m_slot = slot;        
        //--------------------------------------------------
        goFx.SetActive(true);
        //--------------------------------------------------
        fx.StartCoroutine(fx.OnMovingBlock());
        //--------------------------------------------------
        return fx;
    }
}
