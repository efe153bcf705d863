/*
 * Shows a box's step sprite or plays its shaking animation. Setting step false enables Update,
 * which waits for the base layer's state to finish and then hides the sprite and disables itself.
 */
using UnityEngine;

public class PObstacleBox : MonoBehaviour {

    public UISprite uiSpriteStep;

    private Animator m_animator;




    public Animator animator
    {
        get
        {
            // Looked up on first use from this object or its children, then cached.
            if (null == m_animator)
            {
                m_animator = GetComponentInChildren<Animator>();
            }

            return m_animator;
        }
    }

    public bool step
    {
        set
        {
            if (value)
            {
                enabled = false;
                uiSpriteStep.gameObject.SetActive(value);
            }
            else
            {
                enabled = true;
                animator.SetTrigger("Box2Step Shaking");
            }
        }
    }

    void Update()
    {
        if( animator.IsInTransition(0) )
        {
            return;
        }


        AnimatorStateInfo asi = animator.GetCurrentAnimatorStateInfo(0);

        // A normalizedTime of 1 or more means the current state has played at least once through.
        if( asi.normalizedTime >= 1 )
        {
            uiSpriteStep.gameObject.SetActive(false);
            enabled = false;
        }
    }
}
