/*
 * On click, logs a retention event and opens the world navigation popup.
 */
using UnityEngine;


public class PHudWorldNavi : PUIBase
{
    public PHudWorldNavi()
    {
    }

    public void OnClick()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickWorldmap");
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupWorldNavi.gameObject.SetActive(true);
    }
}
