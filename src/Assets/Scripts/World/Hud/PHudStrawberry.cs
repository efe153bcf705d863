/*
 * Mirrors PUserManager's berry count into a bold label, rewriting it only when the count changes.
 */
using UnityEngine;

public class PHudStrawberry : PUIBase
{
    public UILabel lbCount  ;                     

    int cacheCount = -1     ;                     

    void FixedUpdate()
    {
        int nowCount = GSingletonMono<PUserManager>.Inst.Berry;
        if(cacheCount == nowCount)
            return;
        
        cacheCount = nowCount;
        SetCount(nowCount);
    }

    public void SetCount(int count)
    {
        // The n0 format adds group separators and drops decimals, e.g. 12345 becomes 12,345 in an
        // English culture.
        lbCount.text = string.Format("[b]{0}[/b]", count.ToString("n0"));
    }

    public void OnShop()
    {
        GSingletonMono<PWorldMapUIManager>.Inst.uiPoupStrawberryShop.gameObject.SetActive(true);
    }
}
