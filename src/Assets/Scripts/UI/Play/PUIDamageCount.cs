using UnityEngine;

public class PUIDamageCount : PUIBase
{
    public UILabel      uiLabelValue;

    UITweener[]         m_tweener;

    public override void Awake()
    {
        base.Awake();

        m_tweener           = GetComponentsInChildren<UITweener>();
		
	}

    public void OnEndAnimation()
    {
        GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
    }

    public static PUIDamageCount Create(Transform tmParent, int nValue)
    {
        GameObject obj          = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Puzzle/Zombie/DamageCount", tmParent);
        PUIDamageCount count    = obj.GetComponent<PUIDamageCount>();
        count.uiLabelValue.text = nValue.ToString();

        for(int i = 0; i < count.m_tweener.Length; ++i)
        {
            count.m_tweener[i].ResetToBeginning();
            count.m_tweener[i].PlayForward();
        }


        obj.SetActive(true);
        
        return count;
    }
}
