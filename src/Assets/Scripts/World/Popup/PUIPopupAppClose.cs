/*
 * Exit confirmation popup. Enabling it records a first-time event and registers OnNo with
 * PEscapeManager. OnYes quits the application, and OnNo closes the popup, whose OnDisable pops it
 * from PEscapeManager.
 */
using UnityEngine;

public class PUIPopupAppClose : PUIBase
{
    public PUIPopupAppClose()
    {
    }

    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("ExitPopOut");

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnNo");
    }

    void OnDisable()
    {

        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void OnYes()
    {
        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("ExitPopOutYes");
        Application.Quit();
    }

    public void OnNo()
    {
        GSingletonMono<GIgawManager>.Inst.firstTimeExperience("ExitPopOutNo");
        gameObject.SetActive(false);
    }

    public void OnClickShare()
    {
    }

    void OnFaceBookShareCB(string postID, string error, bool IsCancelled)
    {
        // A cancelled share or any non-empty error shows nothing; only an uncancelled share with
        // an empty error opens the shared popup.
        if( IsCancelled 
        || !string.IsNullOrEmpty(error))
        {

        }
        else
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupFBShared.gameObject.SetActive(true);
        }
    }
}
