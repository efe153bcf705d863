/*
 * Popup shown while the player picks block slots for a booster. Setting type clears a half-made
 * pick and shows the description for one or two pets. Setting slotSelect either uses the item at
 * once or, for ChangePos, waits for a second slot and marks each picked slot with warp FX.
 * _UseItem switches the play state to UseItem, consumes the item, refreshes the originating
 * PUIItemSlot and starts the hide animation, whose end event deactivates the popup.
 */
using UnityEngine;

public class PUIPopupBoosterChoice : PUIBase
{
    public UILabel          uiLabelDesc;

    PItemManager.E_TYPE     m_eType;
    PBlockSlot              m_slotSelect;
    PBlockSlot              m_slotChange;
    Animator                m_animator;
    PAnimationEvent         m_aniEvent;
    Transform[]             m_tmFXStartPos;
    Transform[]             m_tmFXEndPos;

    public PUIItemSlot      uiItemSlot { get; set; }
        
    public PItemManager.E_TYPE type
    {
        get { return m_eType; }
        set
        {
            _ResetFX();
            m_eType = value;
            if(m_eType == PItemManager.E_TYPE.ChangePos)
            {
                uiLabelDesc.text = Localization.Get("BC_twopet");
            }
            else
            {
                uiLabelDesc.text = Localization.Get("BC_onepet");
            }
        }
    }

    public Animator animator
    {
        get
        {
            if(null == m_animator)
            {
                m_animator = GetComponentInChildren<Animator>();
            }
            return m_animator;
        }
    }

    public PAnimationEvent aniEvent
    {
        get
        {
            if(null == m_aniEvent)
            {
                m_aniEvent = GetComponentInChildren<PAnimationEvent>();
                // cbEnd is bound on first access. OnClickClose reads aniEvent before triggering
                // the hide animation, so the end callback is in place before that animation can
                // finish.
                m_aniEvent.cbEnd = OnEndAnimation;
            }
            return m_aniEvent;
        }
    }

    public PBlockSlot slotSelect
    {
        get { return m_slotSelect; }
        set
        {
            // change pos
            if(m_eType != PItemManager.E_TYPE.ChangePos)
            {
                m_slotSelect = value;
                _UseItem();
            }
            else if(null == m_slotSelect)
            {
                m_slotSelect                = value;
                m_slotSelect.fxWarp         = true;
            }
            else
            {
                m_slotChange                = value;
                m_slotChange.fxWarp         = true;
                _UseItem();
            }
        }
    }

    public PBlockSlot slotChange { get { return m_slotChange; } }
    
    public override void Awake()
    {
        base.Awake();

        // fx start position
        Transform tm                        = GameObject.Find("Panel (HUD)/Fx-Booster/Booster-0 (Start)").transform;
        // Each child of the start and finish HUD objects becomes a candidate FX position for
        // GetStartPos and GetEndPos.
        m_tmFXStartPos                      = new Transform[tm.childCount];
        for (int i = 0; i < m_tmFXStartPos.Length; ++i)
        {
            m_tmFXStartPos[i]               = tm.GetChild(i);
        }

        // fx end position
        tm                                  = GameObject.Find("Panel (HUD)/Fx-Booster/Booster-0 (Fin)").transform;
        m_tmFXEndPos                        = new Transform[tm.childCount];
        for (int i = 0; i < m_tmFXEndPos.Length; ++i)
        {
            m_tmFXEndPos[i]                 = tm.GetChild(i);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Selections are cleared on every opening. The escape manager entry lets the back key call
        // OnClickClose, and OnDisable removes it.
        m_slotSelect	= null;
        m_slotChange	= null;
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickClose");
    }

    void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnClickClose()
    {
        if(null != aniEvent)
        {
            animator.SetTrigger("Booster Guide Hide");
        }

        _ResetFX();
    }

    public Transform GetStartPos()
    {
        // The int Random.Range excludes its maximum, so any child index can be returned; an empty
        // list would make the indexing throw.
        int rand = UnityEngine.Random.Range(0, m_tmFXStartPos.Length);
        return m_tmFXStartPos[rand];
    }

    public Transform GetEndPos()
    {
        int rand = UnityEngine.Random.Range(0, m_tmFXEndPos.Length);
        return m_tmFXEndPos[rand];
    }

    void OnEndAnimation()
    {
        gameObject.SetActive(false);
    }

    void _UseItem()
    {
        // While the state is already UseItem the pick is ignored, so the item is not consumed
        // twice.
        if (GSingletonMono<PPlayManager>.Inst.state == PPlayManager.E_STATE.UseItem) return;

        GSingletonMono<PPlayManager>.Inst.state = PPlayManager.E_STATE.UseItem;
        GSingletonMono<PItemManager>.Inst.Use(m_eType);
        uiItemSlot.UpdateAmount();
        OnClickClose();
    }

    void _ResetFX()
    {
        // Turns warp FX off only for a ChangePos pick with one slot chosen; a finished pair is
        // left as it is.
        if (null != m_slotSelect && null == m_slotChange)
        {
            m_slotSelect.fxWarp = false;
        }
    }
}
