/*
 * Shows an unlock price in berries on its Unlock button. A click runs cbUnlock when one is set;
 * this class deducts nothing itself.
 */
using System;
using UnityEngine;

public class PUILabLock : PUIBase
{
    public Action cbUnlock;

    public override void Awake()
    {
        base.Awake();
        GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(transform.Find("Button (Unlock)").GetComponent<UIEventTrigger>(), new EventDelegate(this, "OnUnlock"));
    }

    public void Init(int berry)
    {
        transform.Find("Button (Unlock)/Label (Berry)").GetComponent<UILabel>().text = berry.ToString();
    }

    void OnUnlock()
    {
        if (null != cbUnlock)
            cbUnlock();
    }
}
