/*
 * Flies a block item from one slot to another. Create spawns the effect at the source slot,
 * captures that slot's item and the destination slot, activates it and starts OnMoving. The
 * coroutine carries the item as a child of the effect, then hands it to the destination slot,
 * points item and slot at each other and returns the effect to the pool.
 */
using System.Collections;
using UnityEngine;


public class PFXBoosterChangePos : MonoBehaviour
{
    private PBlockSlot m_slot;
    private PBlockItem m_item;
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// SOS 이동하기.
    /// </summary>
    private IEnumerator OnMoving()
    {
        // 타겟 좌표
        Vector3 vPos = transform.position;                  // 현제 좌표
        Vector3 vTarget = m_slot.tmCache.position;          // 타겟 좌표
        float fDistance = (vTarget - vPos).magnitude;       // 거리.
        float fTime = 0.0f;                                 // 이동 시간.
        //--------------------------------------------------
        // 블록인 경우는
        m_item.uiSpriteIcon.depth += 240;
        // Icon depth was raised by 240 on the line above and is lowered by the same amount after
        // landing, so the item ends at its starting depth; meanwhile it rides under the effect's
        // transform.
        m_item.ChangeParent(transform);
        // 목표 지점에 도달 할때까지 반복
        while (fDistance > fTime)
        {
            //--------------------------------------------------
            fTime += Time.deltaTime * 1.0f;
            // fTime grows by one unit per second, so the trip lasts as many seconds as the
            // distance: 3 units take 3 seconds, with t at 0.5 after 1.5 s; a zero distance skips
            // the loop.
            float t = Mathf.Clamp01(fTime / fDistance);
            //--------------------------------------------------
            transform.position = Vector3.Lerp(vPos, vTarget, t);
            yield return null;
        }
        //--------------------------------------------------
        // 블록인 경우는
        m_item.uiSpriteIcon.depth -= 240;
        m_item.ChangeParent(m_slot.tmCache);
        //--------------------------------------------------
        m_item.slot = m_slot;
        // Item and destination slot are linked to each other only after landing.
        m_slot.item = m_item;
        //--------------------------------------------------
        GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
        //--------------------------------------------------
        yield return null;
    }
    //--------------------------------------------------------------------------------------------------------
    public static PFXBoosterChangePos Create(PBlockSlot slotSrc, PBlockSlot slotDst)
    {
        GameObject goFx = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Fx/Booster/Fx-Booster-1 (Particle)", slotSrc.tmCache);
        // 이펙트가 없으면 종료.
        if (null == goFx)
            return null;
        //--------------------------------------------------
        PFXBoosterChangePos fx = goFx.GetComponent<PFXBoosterChangePos>();
        //--------------------------------------------------
        fx.m_slot = slotDst;
        // The source slot's item is captured now, before the effect starts moving.
        fx.m_item = slotSrc.item;
        //--------------------------------------------------
        goFx.SetActive(true);
        //--------------------------------------------------
        fx.StartCoroutine(fx.OnMoving());
        //--------------------------------------------------
        return fx;
    }
}
