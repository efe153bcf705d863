/*
 * Polls PMailBoxManager's alert count and shows the mail badge with that number only when it is
 * positive; the button opens the mail box popup.
 */
using UnityEngine;

public class PHudMail : PUIBase
{
    int cacheCount = -1;

    public override void Awake()
    {
        base.Awake();
        GSingletonMono<PWorldMapUIManager>.Inst.hudMailCount.gameObject.SetActive(true);

        // Calling FixedUpdate here while cacheCount is still -1 sets the badge at once instead of
        // waiting for the first physics step.
        FixedUpdate();
    }

    void FixedUpdate()
    {
        int count = GSingletonMono<PMailBoxManager>.Inst.AlertCount();
        if(cacheCount == count)
            return;

        cacheCount = count;
        GSingletonMono<PWorldMapUIManager>.Inst.hudMailCount.gameObject.SetActive(0 < count);
        if( 0 < count)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.hudMailCount.SetCount(count);
        }
    }

    public void OnClick()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickMailBox");
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupMailBox.gameObject.SetActive(true);
    }
}
