/*
 * One lab slot in the lab popup. Awake adds the lock, pending, finish and fail sub-views and wires
 * their callbacks; Init reads the slot's CSV row and localized description; FixedUpdate shows the
 * sub-view matching the status PLabManager holds for seq. The callbacks move that status:
 * unlocking costs Berry and starts PENDING, getting now costs Clover and jumps to FINISH,
 * receiving mails the reward and restarts PENDING, and retrying restarts PENDING. Init relies on
 * Awake having run, which holds when PUIPopupLab adds this component to an active object.
 */
using UnityEngine;
using System.Collections.Generic;

public class PUIPopupLabNode : PUIBase
{
    // ui
    PUILabLock uiLock;
    PUILabPending uiPending;
    PUILabFinish uiFinish;
    PUILabFail uiFail;
    Transform tmRelease;
    Transform tmNew;

    /// <summary>
    /// The index order here must match the integer values of PLabStatus.E_TYPE, because FixedUpdate
    /// activates entry (int)status.type.
    /// </summary>
    List<GameObject> listStatus = new List<GameObject>();
    UILabel lbCount;

    /// <summary>
    /// Lab index from PUIPopupLab, 0 to 8; it is the key for both csvLab and PLabManager.
    /// </summary>
    int seq = 0;
    PLab csv;

    public override void Awake()
    {
        base.Awake();

        // ui
        uiLock = transform.Find("Lock").gameObject.AddComponent<PUILabLock>();
        uiPending = transform.Find("Release/Laboratory (Pending)").gameObject.AddComponent<PUILabPending>();
        uiFinish = transform.Find("Release/Laboratory (Finish)").gameObject.AddComponent<PUILabFinish>();
        uiFail = transform.Find("Release/Laboratory (Fail)").gameObject.AddComponent<PUILabFail>();
        tmRelease = transform.Find("Release");
        tmNew = transform.Find("Release/New Release");
        lbCount = transform.Find("Release/Counter/Label (LabItem) Qty").GetComponent<UILabel>();
        uiLock.cbUnlock = OnUnlock;
        uiPending.cbGetNow = OnGetNow;
        uiPending.cbPendingTimeout = OnPendingTimeOut;
        uiFinish.cbReceive = OnReceive;
        uiFail.cbRetry = OnRetry;

        listStatus.Add(uiLock.gameObject);
        listStatus.Add(uiPending.gameObject);
        listStatus.Add(uiFinish.gameObject);
        listStatus.Add(uiFail.gameObject);
    }

    public void Init(int seq)
    {
        this.seq = seq;
        // If the row or the status is missing, the method logs and returns with the sub-views not
        // initialized.
        csv = GSingletonMono<PCsvManager>.Inst.csvLab.Get(seq);
        if (null == csv)
        {
            Debug.LogError("PUIPopupLabNode:Init() seq=" + seq + " null == csv");
            return;
        }

        PLabStatus status = GSingletonMono<PLabManager>.Inst.Get(seq);
        if (null == status)
        {
            Debug.LogError("PUIPopupLabNode:Init() seq=" + seq + " null == status");
            return;
        }

        uiLock.Init(PConfig.LAB_UNLOCK_BERRY);
        lbCount.text = string.Format("{0}", csv.count);

        switch (Localization.language)
        {
            case "Korean":
                {
                    // The CSV minutes are multiplied by 60, so min 5 becomes 300. Every language
                    // case passes the same numbers and differs only in the description column,
                    // with English as the fallback.
                    uiPending.Init(csv.desc, csv.min * 60, csv.clover);
                    uiFinish.Init(csv.desc);
                    uiFail.Init(csv.desc);
                }
                break;

            case "Japanese":
                {
                    uiPending.Init(csv.descJp, csv.min * 60, csv.clover);
                    uiFinish.Init(csv.descJp);
                    uiFail.Init(csv.descJp);
                }
                break;

            case "Chinese":
                {
                    uiPending.Init(csv.descCn, csv.min * 60, csv.clover);
                    uiFinish.Init(csv.descCn);
                    uiFail.Init(csv.descCn);
                }
                break;

            case "Portuguese":
                {
                    uiPending.Init(csv.descBr, csv.min * 60, csv.clover);
                    uiFinish.Init(csv.descBr);
                    uiFail.Init(csv.descBr);
                }
                break;

            case "Thai":
                {
                    uiPending.Init(csv.descThai, csv.min * 60, csv.clover);
                    uiFinish.Init(csv.descThai);
                    uiFail.Init(csv.descThai);
                }
                break;

            default:
                {
                    uiPending.Init(csv.descEn, csv.min * 60, csv.clover);
                    uiFinish.Init(csv.descEn);
                    uiFail.Init(csv.descEn);
                }
                break;

        }
    }

    void FixedUpdate()
    {
        PLabStatus status = GSingletonMono<PLabManager>.Inst.Get(seq);

        // The Release subtree, which holds the pending, finish and fail views, is hidden while the
        // status is locked.
        tmRelease.gameObject.SetActive(!status.isLock());
        tmNew.gameObject.SetActive(status.isNew);

        for (int i = 0; i < listStatus.Count; ++i)
        {
            if (i == (int)status.type)
                listStatus[i].SetActive(true);
            else
                listStatus[i].SetActive(false);
        }

        // Only the pending view needs the remaining seconds, refreshed every physics step.
        if (status.type == PLabStatus.E_TYPE.PENDING)
        {
            uiPending.UpdateTime(GSingletonMono<PLabManager>.Inst.GetRemainSeconds(seq));
        }
    }

    void ResetTime()
    {
        GSingletonMono<PLabManager>.Inst.ResetTime(seq);
        uiPending.Reset();
    }

    void Update()
    {
        // Debug-build cheats. Every active node runs this, so one key press grants the amount once
        // per active node.
        if (!Debug.isDebugBuild)
            return;

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            GSingletonMono<PUserManager>.Inst.Berry += PConfig.LAB_UNLOCK_BERRY;
            return;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            GSingletonMono<PUserManager>.Inst.Clover += 10;
            return;
        }
    }


    void OnRetry()
    {
        GSingletonMono<PLabManager>.Inst.SetStatus(seq, PLabStatus.E_TYPE.PENDING, true);
    }

    void OnReceive()
    {
        // reward
        RewardToMailBox();


        // mailbox popup
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCheckMailBox.gameObject.SetActive(true);

        // Receiving starts the same slot's next round in PENDING after the reward is queued.
        GSingletonMono<PLabManager>.Inst.SetStatus(seq, PLabStatus.E_TYPE.PENDING, true);
    }

    private void RewardToMailBox()
    {
        // count
        GSingletonMono<PQuestManager>.Inst.AddCount("Contents", "Lab", 1);

        // reward
        PItemManager.E_TYPE type = PItemManager.GetTypeByPrefabName(csv.prefab);
        GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_LAB, type, csv.count);
    }

    void OnUnlock()
    {
        if (GSingletonMono<PUserManager>.Inst.Berry < PConfig.LAB_UNLOCK_BERRY)
        {
            // Shortfall shown to the user; for example, a cost of 30 with 12 Berry gives 18.
            int needBerry = PConfig.LAB_UNLOCK_BERRY - GSingletonMono<PUserManager>.Inst.Berry;
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.Init(GSingletonMono<PUserManager>.Inst.Berry, needBerry);
            return;
        }

        GSingletonMono<PUserManager>.Inst.Berry -= PConfig.LAB_UNLOCK_BERRY;

        GSingletonMono<PLabManager>.Inst.SetStatus(seq, PLabStatus.E_TYPE.PENDING, true);
    }

    void OnGetNow()
    {
        // Skipping the wait costs csv.clover. Without enough Clover, the not-enough-clover popup
        // opens and the status is left unchanged.
        if (GSingletonMono<PUserManager>.Inst.Clover < csv.clover)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughClover.gameObject.SetActive(true);
            return;
        }

        GSingletonMono<PUserManager>.Inst.Clover -= csv.clover;

        GSingletonMono<PLabManager>.Inst.SetStatus(seq, PLabStatus.E_TYPE.FINISH, false);
    }

    void OnPendingTimeOut()
    {
        
    }
}
