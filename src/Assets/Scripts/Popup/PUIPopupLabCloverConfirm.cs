/*
 * Confirmation dialog that shows the localized PopLab_needclover text with the given description
 * in place of {0}. It runs cbYes on Yes, and closes without running it on No or escape.
 */
using System;
using UnityEngine;

public class PUIPopupLabCloverConfirm : PUIBase
{
    public Action cbYes;

    public UILabel lbMsg;

    public void Init(string desc)
    {
        lbMsg.text = string.Format(Localization.Get("PopLab_needclover"), desc);
    }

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
