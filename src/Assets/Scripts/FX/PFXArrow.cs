/*
 * A pooled effect that moves from its spawn point toward a target block slot every frame. When it
 * arrives, it has PPlayManager remove the arrow pet for that slot, deletes the slot's item if one
 * is there, and returns itself to the pool. Create must set the target before the first Update,
 * because Update reads it without a null check.
 */
using UnityEngine;

public class PFXArrow : MonoBehaviour {
    private Transform m_tmCache;
    private PBlockSlot m_slotTarget;
    private float m_fTime;
    
    // 속성
    //--------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 캐싱
    /// </summary>
    public Transform tmCache
    {
        get
        {
            if (null == m_tmCache)
                m_tmCache = transform;
            //--------------------------------------------------
            return m_tmCache;
        }
    }

    //--------------------------------------------------------------------------------------------------------
    private void Update()
    {
        // 거리 확인
        Vector3 vPos = tmCache.position;            // 현재 위치
        Vector3 vTarget = m_slotTarget.tmCache.position;        // 타겟 위치
        float fDistance = (vTarget - vPos).magnitude;
        // m_fTime grows by 0.05 per second, and t divides it by the distance still remaining.
        // Because the position is advanced every frame, the remaining distance shrinks and t
        // speeds up: with 2 units left and m_fTime at 0.5, t is 0.25 and a quarter of the gap
        // closes. Arrival comes once m_fTime reaches the remaining distance.
        m_fTime += Time.deltaTime * (6.0f / 120.0f);
        float t = Mathf.Clamp01(m_fTime / fDistance);
        tmCache.position = Vector3.Lerp(vPos, vTarget, t);
        //--------------------------------------------------
        if (1.0f <= t)
        {
            // The pet is removed, then the slot's item is deleted, then this object is pooled;
            // Update runs no further once the pool holds the object.
            GSingletonMono<PPlayManager>.Inst.RemoveArrowPet(m_slotTarget);
            //--------------------------------------------------
            if (null != m_slotTarget.item)
            {
                m_slotTarget.item.Delete();
            }
            GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
        }
    }
    //--------------------------------------------------------------------------------------------------------
    public static PFXArrow Create(Transform tmParent, PBlockSlot slot)
    {
        // 에셋 로딩.
        GameObject goFx = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Fx/Block/Arrow/Fx-Arrow", tmParent);
        if (null == goFx)
            return null;
        //--------------------------------------------------
        PFXArrow fx = goFx.GetComponent<PFXArrow>();
        if (null == fx)
            fx = goFx.AddComponent<PFXArrow>();
        //--------------------------------------------------
        fx.m_slotTarget = slot;
        // Reset because a reused pooled instance still carries the time from its last flight.
        fx.m_fTime = 0.0f;
        //--------------------------------------------------
        goFx.SetActive(true);
        //--------------------------------------------------
        return fx;
    }
}
