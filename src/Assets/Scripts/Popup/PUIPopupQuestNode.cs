/*
 * One quest row, showing the quest text, progress bar, count and clover reward, or the received
 * state once rewarded. Init stores the quest, its status and the parent's callbacks; a rewarded
 * quest stops there with no icon, and otherwise the get button appears when progress reaches the
 * target. Claiming mails the clovers, marks the quest rewarded and asks the parent to rebuild the
 * in-progress tab.
 */
using UnityEngine;

public class PUIPopupQuestNode : PUIBase {
    public UILabel lbDesc;
    public Transform tmIcon;
    public UISlider progress;
    public UILabel lbCount;
    public UILabel lbCloverCount;

    public Transform tmPending;
    public Transform tmBtnGet;
    public Transform tmBtnPending;

    public Transform tmRecved;
    public UILabel lbRecvedDesc;

    PQuest csv;
    PQuestStatus status;
    System.Action cbClose;
    System.Action<bool> cbRefresh;

    GameObject goQuestIcon;
    public void Init(PQuest csv, PQuestStatus status, System.Action cbClose, System.Action<bool> cbRefresh) {
        this.csv = csv;
        this.status = status;
        this.cbClose = cbClose;
        this.cbRefresh = cbRefresh;

        this.lbRecvedDesc.text = lbDesc.text = csv.ToString();
        this.tmRecved.gameObject.SetActive(status.isRewared);
        this.tmPending.gameObject.SetActive(!status.isRewared);
        // Rewarded rows skip the icon and counts, so Term later finds no icon to release.
        if (status.isRewared) {
            return;
        }

        // With a target of 5, a count of 5 or more shows the get button and a count of 3 shows the
        // pending button.
        bool isEnough = (csv.count <= status.count);
        tmBtnGet.gameObject.SetActive(isEnough);
        tmBtnPending.gameObject.SetActive(!isEnough);

        goQuestIcon = GetQuestIcon();
        lbCount.text = string.Format("{0}/{1}", status.count, csv.count);
        lbCloverCount.text = string.Format("x{0}", csv.clover);
        // Capped at 1, so progress past the target, such as 7 of 5, shows a full bar.
        progress.value = Mathf.Min(1, ((float)status.count) / csv.count);
    }
    public void Term() {
        if (null == goQuestIcon) {
            return;
        }
        GSingletonMono<GPoolManager>.Inst.Delete(goQuestIcon);
        goQuestIcon = null;
    }
    GameObject GetQuestIcon() {
        string prefabName = csv.GetPrefabName();
        GameObject goIcon = GSingletonMono<GPoolManager>.Inst.Add(prefabName, tmIcon);
        if (null == goIcon) {
            Debug.LogError(string.Format("PUIPopupQuestNode:MakeIcon csv={0}", csv.GetPrefabName()));
            return null;
        }
        var tm = goIcon.transform;
        tm.parent = tmIcon;
        tm.localPosition = Vector3.zero;
        tm.localScale = Vector3.one;
        goIcon.SetActive(true);

        return goIcon;
    }

    public void OnGet() {
        GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_QUEST, PItemManager.E_TYPE.Clover, csv.clover);
        // Marks the shared status object rewarded in place and flags the quest manager as changed.
        status.isRewared = true;
        GSingletonMono<PQuestManager>.Inst.changed = true;
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCheckMailBox.gameObject.SetActive(true);

        if (null != cbRefresh) {
            // false rebuilds the in-progress tab, which drops this row now that it is rewarded.
            this.cbRefresh(false);
        }
    }
    public void OnPending() {
        if (null != this.cbClose) {
            this.cbClose();
        }
    }

    void Update() {
        // Debug builds only: key 1 adds a Level/Flower quest count, key 2 adds 10 to the Pet/1
        // quest count.
        if (!Debug.isDebugBuild)
            return;

        if (Input.GetKeyUp(KeyCode.Alpha1)) {
            GSingletonMono<PQuestManager>.Inst.AddCount("Level", "Flower");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha2)) {
            GSingletonMono<PQuestManager>.Inst.AddCount("Pet", "1", 10);
            return;
        }
    }
}
