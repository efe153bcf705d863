/*
 * Lab popup that attaches a PUIPopupLabNode to LabItem-1 through LabItem-9 on Awake, passing index
 * n-1, and registers with the escape stack while open.
 */
using UnityEngine;

public class PUIPopupLab : PUIBase
{
    public int viewCounter = 0;
    public GameObject infomatoin;

    public override void Awake()
    {
        base.Awake();

        for (int i = 1; i <= 9; ++i)
        {
            PUIPopupLabNode node = transform.Find("Animation/Panel (List)/Grid/LabItem-" + i).gameObject.AddComponent<PUIPopupLabNode>();
            node.Init(i - 1);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");

        // viewCounter is 0 to 3 on the first four enables, so the information object is hidden
        // from the fifth enable on.
        if (viewCounter > 3)
        {
            infomatoin.SetActive(false);
        }
        viewCounter++;   
    }

    void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }


}
