/*
 * Moves a pooled effect toward a target block slot each frame with the same speeding-up
 * interpolation as PFXArrow. On arrival it fires the trigger the caller chose on its animator and
 * then disables itself, leaving the object in place. Create sets the target, trigger and timer,
 * and hands the root, parent, slot and value to a child PFXAnimation when there is one.
 */
using UnityEngine;

public class PFXBulletEx : MonoBehaviour
{
    private Transform m_tmCache;
    private Animator m_animator; 
    private PBlockSlot m_slotTarget;
    private float m_fTime;
    /// <summary>
    /// Create always overwrites this, so the empty default is never the trigger used after Create.
    /// </summary>
    private string m_strTrigger = string.Empty;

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
    private void Update()
    {
        // 거리 확인
        Vector3 vPos = tmCache.position;            // 현재 위치
        Vector3 vTarget = m_slotTarget.tmCache.position;        // 타겟 위치
        float fDistance = (vTarget - vPos).magnitude;
        // With 0.05 added per second, after 2 seconds m_fTime is 0.1; if 0.4 units remain, t is
        // 0.25 for that frame.
        m_fTime += Time.deltaTime * (6.0f / 120.0f);
        float t = Mathf.Clamp01(m_fTime / fDistance);
        tmCache.position = Vector3.Lerp(vPos, vTarget, t);
        //--------------------------------------------------
        if (1.0f <= t)
        {
            animator.SetTrigger(m_strTrigger);
            // Disabling stops Update, so the trigger fires only once per flight.
            enabled = false;
        }
    }
    //--------------------------------------------------------------------------------------------------------
    public static PFXBulletEx Create(string strResID, Transform tmParent, PBlockSlot slot, string strTrigger, int value)
    {
        // 에셋 로딩.
        GameObject goFx = GSingletonMono<GPoolManager>.Inst.Add(strResID, tmParent);
        if (null == goFx)
            return null;
        //--------------------------------------------------
        PFXBulletEx fx = goFx.GetComponent<PFXBulletEx>();
        if (null == fx)
            fx = goFx.AddComponent<PFXBulletEx>();
        //--------------------------------------------------
        fx.m_slotTarget = slot;
        fx.m_fTime = 0.0f;
        fx.m_strTrigger = strTrigger;
        // Needed because a reused pooled instance was disabled when it arrived on its previous
        // flight.
        fx.enabled = true;
        //--------------------------------------------------
        PFXAnimation aniFX = goFx.GetComponentInChildren<PFXAnimation>();
        // The child animation is optional; when it is absent, only the movement and trigger take
        // place.
        if (null != aniFX)
        {
            aniFX.goRoot = goFx;
            aniFX.tmParent = tmParent;
            aniFX.blockSlot = slot;
            aniFX.value = value;
        }
        //--------------------------------------------------
        goFx.SetActive(true);
        //--------------------------------------------------
        return fx;
    }
}
