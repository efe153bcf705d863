/*
 * Shows a finish description. Awake binds the Receive button to OnReceive, and a click runs
 * cbReceive when one is set.
 */
using System;
using UnityEngine;

public class PUILabFinish : PUIBase
{
    public Action cbReceive;

    public override void Awake()
    {
        base.Awake();
        GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(transform.Find("Button (Receive)").GetComponent<UIEventTrigger>(), new EventDelegate(this, "OnReceive"));
    }

    public void Init(string desc)
    {
        transform.Find("Label (Desc)").GetComponent<UILabel>().text = desc;
    }

    void OnReceive()
    {
        if (null != cbReceive)
            cbReceive();
    }
}
