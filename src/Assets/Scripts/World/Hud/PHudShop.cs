/*
 * On click, logs a retention event and opens the item shop popup.
 */
using UnityEngine;

public class PHudShop : PUIBase
{
    public PHudShop()
    {
    }

    public void OnClick()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickShop");
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupItemShop.gameObject.SetActive(true);
    }
}
