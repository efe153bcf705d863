/*
 * Mail box popup listing every pending mail as a pooled row under a grid. Opening registers
 * escape-to-close, shows the banner ad and builds the list. GridRefresh always tears down all rows
 * and rebuilds them from the mail manager, and each row calls it back after a single claim.
 * Disabling returns the rows to the pool. Get all applies every row's reward, opens the confirm
 * popup and rebuilds the now shorter list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PUIPopupMailBox : PUIBase {
    public UIGrid grid;
    public GameObject tmEmptyMessage;
    public GameObject tmEmptyBtn;
    public GameObject tmGetAllBtn;

    /// <summary>
    /// Rows currently spawned; CleanNode empties it so old rows go back to the pool and are not
    /// shown twice after a rebuild.
    /// </summary>
    List<PUIPopupMailBoxNode> listNode = new List<PUIPopupMailBoxNode>();
    public override void OnEnable() {
        base.OnEnable();
        GSingletonMono<PEscapeManager>.Inst.Push(this.gameObject, "OnClose");
        GSingletonMono<GAdmobManager>.Inst.ShowBanner();
        GridRefresh();
    }
    void OnDisable() {
        GSingletonMono<PEscapeManager>.Inst.Pop(this.gameObject);
        CleanNode();
    }
    void CleanNode() {
        for (int i = 0; i < listNode.Count; i++) {
            // Term releases the row's icon before the row itself is returned to the pool.
            listNode[i].Term();
            GSingletonMono<GPoolManager>.Inst.Delete(listNode[i].gameObject);
        }
        listNode.Clear();
    }
    void MakeNode() {
        // The keys are copied into a list so each mail can be looked up by index.
        List<int> listKey = new List<int>(GSingletonMono<PMailBoxManager>.Inst.dic.Keys);

        for (int i = 0; i < listKey.Count; i++) {
            var mail = GSingletonMono<PMailBoxManager>.Inst.dic[listKey[i]];

            GameObject goNode = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Popup/Worldmap/MailBox List", this.grid.transform);
            if (null == goNode) {
                Debug.LogError(string.Format("PUIPopupMailBox:MakeNode() not found prefab"));
                // A missing prefab stops the build, leaving rows made so far in place.
                return;
            }
            var tm = goNode.transform;
            tm.parent = this.grid.transform;
            tm.localPosition = Vector3.zero;
            tm.localScale = Vector3.one;
            goNode.SetActive(true);

            PUIPopupMailBoxNode node = goNode.GetComponent<PUIPopupMailBoxNode>();
            node.Init(mail);
            // After a single claim the row triggers a full rebuild through this callback.
            node.onComplete = this.GridRefresh;
            listNode.Add(node);
        }
    }

    public void OnClose() {
        this.gameObject.SetActive(false);
        GSingletonMono<GAdmobManager>.Inst.HideBanner();
    }
    public void OnGetAll() {
        for (int i = 0; i < listNode.Count; i++) {
            listNode[i].ApplyReward();
        }
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupMailBoxConfirm.gameObject.SetActive(true);
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupMailBoxConfirm.Init(true);
        GridRefresh();
    }
    public void GridRefresh() {
        CleanNode();

        // With an alert count of zero or less, only the empty message and button show, and no rows
        // are built or repositioned.
        bool isEmpty = (GSingletonMono<PMailBoxManager>.Inst.AlertCount() <= 0);

        this.tmEmptyMessage.SetActive(isEmpty);
        this.tmEmptyBtn.SetActive(isEmpty);
        this.tmGetAllBtn.SetActive(!isEmpty);
        if (isEmpty) {
            return;
        }
        MakeNode();
        this.grid.Reposition();
    }
}
