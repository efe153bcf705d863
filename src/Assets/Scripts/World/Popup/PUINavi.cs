/*
 * Wraps the navigator prefab. Create instantiates the prefab and attaches this component, and the
 * motion setter turns state changes into animator triggers on a child Animator that is found on
 * first use.
 */
using UnityEngine;

public class PUINavi : PUIBase
{
	public enum E_MOTION
	{
		MoveLeft,
		MoveRight,
		Arrived,
		Total
	};

	public int 						nowStageIndex {get; set;}       
	
	private Animator m_animator								        ;
	public Animator animator
	{
		get
		{
			// Unity's overloaded null check also makes this re-fetch the Animator if the cached
			// one was destroyed.
			if(null == m_animator)
			{
				m_animator = GetComponentInChildren<Animator>();
			}
			return m_animator;
		}
	}

	/// <summary>
	/// Starts at Total, which has no trigger, so the first real motion always fires; assigning the
	/// same motion again fires nothing.
	/// </summary>
	private E_MOTION m_eMotion = E_MOTION.Total;
	public E_MOTION motion
	{
		set
		{
			if(m_eMotion != value)
			{
				m_eMotion = value;
				switch(value)
				{
				case E_MOTION.MoveLeft: animator.SetTrigger("Navi Move (Left)"); break;
				case E_MOTION.MoveRight: animator.SetTrigger("Navi Move (Right)"); break;
				case E_MOTION.Arrived: animator.SetTrigger("Navi Arrived"); break;
				}
			}
		}
	}
	
    private Transform m_tmCache                                        ;
    public Transform tmCache
    {
        get
        {
            if(null == m_tmCache)
            {
                m_tmCache = gameObject.transform;
            }
            return m_tmCache;
        }
    }

    public static PUINavi Create()
    {
        GameObject goNavi = Instantiate(Resources.Load("Prefabs/Worldmap/Navi")) as GameObject;
        return goNavi.AddComponent<PUINavi>();
    }
}
