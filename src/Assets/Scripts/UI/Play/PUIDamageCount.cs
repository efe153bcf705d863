/*
 * Floating damage number taken from the pool. Create sets the value, restarts every child tweener
 * from its start and activates the object, and OnEndAnimation returns it to the pool.
 */
using UnityEngine;

public class PUIDamageCount : PUIBase
{
    public UILabel      uiLabelValue;

    UITweener[]         m_tweener;

    public override void Awake()
    {
        base.Awake();

        // Cached once, because pooled instances are reused and Create replays the same tweeners on
        // each use.
        m_tweener           = GetComponentsInChildren<UITweener>();
		
	}

    public void OnEndAnimation()
    {
        GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
    }

    public static PUIDamageCount Create(Transform tmParent, int nValue)
    {
        GameObject go           = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Puzzle/Zombie/DamageCount", tmParent);
        PUIDamageCount uiDamageCount = go.GetComponent<PUIDamageCount>();
        uiDamageCount.uiLabelValue.text = nValue.ToString();

        for(int i = 0; i < uiDamageCount.m_tweener.Length; ++i)
        {
            uiDamageCount.m_tweener[i].ResetToBeginning();
            uiDamageCount.m_tweener[i].PlayForward();
        }


        go.SetActive(true);
        
        return uiDamageCount;
    }
}
