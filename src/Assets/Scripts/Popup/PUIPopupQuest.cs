/*
 * Quest popup with two tabs, quests in progress and quests whose reward was taken. Init hides the
 * quest notification, opens the in-progress tab and shows a tutorial step. Switching tabs returns
 * all rows to the pool and rebuilds them from the quest table, filtered by the player's world map
 * level and each quest's rewarded flag. Each row gets callbacks to close this popup and to rebuild
 * a tab, so claiming a reward refreshes the in-progress list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PUIPopupQuest : PUIBase {
    public UIGrid gridDoing;
    public UIGrid gridComplete;
    public UILabel lbStatus;

    public Transform tmDragList;
    public Transform tmPanelList;
    public Transform tmScrollList;

    public Transform tmDragRDone;
    public Transform tmPanelDone;
    public Transform tmScrollDone;

    /// <summary>
    /// Which tab is shown; true means the rewarded list.
    /// </summary>
    bool isComplete = false;
    List<PUIPopupQuestNode> listNode = new List<PUIPopupQuestNode>();

    public override void OnEnable() {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnClose");
    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
    }
    public void Init() {
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuestNotify.gameObject.SetActive(false);
        // false selects the in-progress tab.
        ShowComponent(false);

        GSingletonMono<PTutorialManager>.Inst.Show(2, "Quest");
    }

    void ShowComponent(bool isComplete) {
        this.isComplete = isComplete;
        CleanNode();

        tmDragList.gameObject.SetActive(!isComplete);
        tmPanelList.gameObject.SetActive(!isComplete);
        tmScrollList.gameObject.SetActive(!isComplete);

        tmDragRDone.gameObject.SetActive(isComplete);
        tmPanelDone.gameObject.SetActive(isComplete);
        tmScrollDone.gameObject.SetActive(isComplete);

        gridDoing.gameObject.SetActive(!isComplete);
        gridComplete.gameObject.SetActive(isComplete);
        // The label shows the pending text while the rewarded tab is open and the done text while
        // the in-progress tab is open.
        this.lbStatus.text = isComplete ? Localization.Get("PopQuest_pending") : Localization.Get("PopQuest_done");

        MakeNodeList(isComplete);
    }

    public void OnClose() {
        // Rows go back to the pool before the popup hides.
        CleanNode();
        this.gameObject.SetActive(false);
    }
    public void OnCompleteList() {
        // Flips the tab, so in-progress becomes rewarded and back, and rebuilds the rows.
        this.isComplete = !isComplete;
        ShowComponent(isComplete);
    }
    void CleanNode() {
        for (int i = 0; i < listNode.Count; i++) {
            listNode[i].Term();
            GSingletonMono<GPoolManager>.Inst.Delete(listNode[i].gameObject);
        }
        listNode.Clear();
    }
    void MakeNode(PQuest csv, PQuestStatus status, Transform tmParent) {
        GameObject goNode = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Popup/Worldmap/Quest List", tmParent);
        if (null == goNode) {
            Debug.LogError(string.Format("PUIPopupQuest:MakeNode() not found prefab"));
            return;
        }
        var tm = goNode.transform;
        tm.parent = tmParent;
        tm.localPosition = Vector3.zero;
        tm.localScale = Vector3.one;
        goNode.SetActive(true);

        PUIPopupQuestNode node = goNode.GetComponent<PUIPopupQuestNode>();
        // Hands the row this popup's close and tab rebuild so it can close the popup or refresh a
        // tab.
        node.Init(csv, status, this.OnClose, this.ShowComponent);
        listNode.Add(node);
    }

    void MakeNodeList(bool isComplete) {
        var list = GSingletonMono<PCsvManager>.Inst.csvQuest.list;
        for (int i = 0; i < list.Count; i++) {
            var csv = list[i];
            // Quests whose lv is above the player's current world map level are not listed.
            if (GSingletonMono<PWorldMapManager>.Inst.Lv < csv.lv) {
                continue;
            }
            var status = GSingletonMono<PQuestManager>.Inst.Get(csv.seq);
            // Keeps only quests whose rewarded flag matches the tab: a quest with isRewared false
            // appears only on the in-progress tab.
            if (isComplete != status.isRewared) {
                continue;
            }

            MakeNode(csv, status, isComplete ? this.gridComplete.transform : this.gridDoing.transform);
        }

        // Only the grid that received rows is repositioned.
        if (isComplete) {
            this.gridComplete.Reposition();
        } else {
            this.gridDoing.Reposition();
        }
    }
}
