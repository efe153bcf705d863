/*
 * A map decoration with two visual states: child 0 is the default look and child 1 the cleared
 * look. SetClear swaps them. With animation it plays the cleared look's particle system; without
 * animation it sets the "MapObj Stay" trigger and stores it so OnEnable can set it again after
 * reactivation.
 */
using UnityEngine;

public class PUIWorldMapObject : PUIBase
{
	// == Private Data ==
	private GameObject  m_goDefault		= null;
	private GameObject  m_goClear		= null;
	private Animator    m_animatorClear = null;
	private ParticleSystem m_particle		= null;
	private string		m_strTrigger	= string.Empty;


#region Private Methods...
	public override void Awake()
	{
		base.Awake();

		Transform tmCache = transform;
		// Needs at least two children; GetChild throws otherwise.
		m_goDefault = tmCache.GetChild(0).gameObject;
		m_goClear	= tmCache.GetChild(1).gameObject;

		m_animatorClear = m_goClear.GetComponentInChildren<Animator>();
		m_particle		= m_goClear.GetComponentInChildren<ParticleSystem>();       
	}

    public override void OnEnable()
	{
		base.OnEnable();

		// The stored trigger is set again each time the object is re-enabled, as happens when the
		// panel culls it and later shows it.
		if (null != m_animatorClear && !string.IsNullOrEmpty(m_strTrigger))
		{
			m_animatorClear.SetTrigger(m_strTrigger);
		}
	}

	// Event Functon...
#endregion Private Methods...

#region Public Methods...
	public void SetClear(bool IsClear, bool IsAnimation)
	{
		if(IsClear)
		{
			m_goDefault.SetActive(false);
			m_goClear.SetActive(true);
			if(IsAnimation)
			{
				if(null != m_particle)
				{
					m_particle.Play();
				}
			}
			else
			{
				if(null != m_animatorClear)
				{
					m_strTrigger = "MapObj Stay";
					m_animatorClear.SetTrigger(m_strTrigger);
				}
			}
		}
		else
		{
			m_goDefault.SetActive(true);
			m_goClear.SetActive(false);
		}
	}
#endregion Public Methods...

}
