/*
 * Shows PQuestManager's badge count on the quest HUD button. Each time the map level changes, it
 * checks for new quests and opens the quest notify popup if any exist. Polling happens in
 * FixedUpdate, and clicking goes through cbOpen, which hides the level popup and opens and
 * initialises the quest popup.
 */
using UnityEngine;

public class PHudQuest : PUIBase
{
    public bool         isNotiCountShow ;                     

    /// <summary>
    /// Last level for which new quests were checked; -1 makes the first step run the check.
    /// </summary>
    int                 cacheLv = -1    ;                     
    int                 cacheCount = -1 ;                     

    public override void Awake()
    {
        base.Awake();

        ShowCount(GSingletonMono<PQuestManager>.Inst.GetBadgeCount());
    }

    void FixedUpdate()
    {
        CheckNewNode();

        int nowCount = GSingletonMono<PQuestManager>.Inst.GetBadgeCount();
        if(cacheCount != nowCount)
        {
            ShowCount(nowCount);
        }
    }

    void ShowCount(int count)
    {
        cacheCount = count;
        {GSingletonMono<PWorldMapUIManager>.Inst.hudQuestCount.gameObject.SetActive(0 < count);}
        GSingletonMono<PWorldMapUIManager>.Inst.hudQuestCount.SetCount(count);
        isNotiCountShow = 0 < count;
    }

    bool isShow()
    {
        return true;
    }

    public void OnClick()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickQuest");
        cbOpen();
    }

    bool CheckNewNode()
    {
        if(cacheLv == GSingletonMono<PWorldMapManager>.Inst.Lv)
            return false;

        // While a notification popup is open the level is not cached, so the check is retried on a
        // later step.
        if(GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotification.gameObject.activeSelf)
            return false;
        // The level is cached before CheckNewQuest runs, so each level is checked once even when
        // no new quest is found.
        cacheLv = GSingletonMono<PWorldMapManager>.Inst.Lv;

        if (GSingletonMono<PQuestManager>.Inst.CheckNewQuest() <= 0)
            return false;

        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel.gameObject.SetActive(false);
        GSingletonMono<PQuestManager>.Inst.ClearNewNode();
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuestNotify.gameObject.SetActive(true);
        return true;
    }

    void cbOpen()
    {
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel.gameObject.SetActive(false);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuest.gameObject.SetActive(true);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuest.Init();
    }
}
