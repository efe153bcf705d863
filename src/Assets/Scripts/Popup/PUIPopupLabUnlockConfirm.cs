/*
 * Yes/no dialog that runs cbYes, if set, before hiding itself on Yes, and hides without calling it
 * on No or escape.
 */
using System;
using UnityEngine;

public class PUIPopupLabUnlockConfirm : PUIBase
{
    public Action cbYes;

    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnNo");
    }

    void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnYes()
    {
        if (null != cbYes)
            cbYes();

        gameObject.SetActive(false);
    }

    public void OnNo()
    {
        gameObject.SetActive(false);
    }
}
