/*
 * Shows a failure description. Awake binds the Retry button to OnRetry, and a click runs cbRetry
 * when one is set.
 */
using System;
using UnityEngine;

public class PUILabFail : PUIBase
{
    public Action cbRetry;

    public override void Awake()
    {
        base.Awake();
        GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(transform.Find("Button (Retry)").GetComponent<UIEventTrigger>(), new EventDelegate(this, "OnRetry"));
    }

    public void Init(string desc)
    {
        transform.Find("Label (Desc)").GetComponent<UILabel>().text = desc;
    }

    void OnRetry()
    {
        if (null != cbRetry)
            cbRetry();
    }
}
