/*
 * Puts a bold exclamation marker on the world map's notice badge, and when clicked it logs a
 * retention event and opens the game notice popup.
 */
using UnityEngine;

public class PHudGameNotice : PUIBase
{
    string notiText = "[b]![/b]";
    public PHudGameNotice()
    {
    }

    public void OnClick()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickGameNotice");
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupGameNotice.gameObject.SetActive(true);
        GSingletonMono<PWorldMapUIManager>.Inst.noticeCount.gameObject.SetActive(false);
        GSingletonMono<PWorldMapUIManager>.Inst.isShowNotificaion = false;
    }

    /// <summary>
    /// The badge is shown only while PWorldMapUIManager.isShowNotificaion is set. OnClick clears
    /// that flag and hides the badge, so later calls here leave it hidden.
    /// </summary>
    public void ShowCount()
    {
        if(GSingletonMono<PWorldMapUIManager>.Inst.isShowNotificaion)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.noticeCount.gameObject.SetActive(true);
            GSingletonMono<PWorldMapUIManager>.Inst.noticeCount.SetCount(notiText);
        }
    }
}
