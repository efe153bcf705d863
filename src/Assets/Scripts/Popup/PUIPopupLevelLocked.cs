/*
 * Popup for a locked stage gate. It can be opened either by having enough flowers, 16 per lock
 * number, or by paying 20 Berry. Both routes count a quest step, close the popup, advance
 * PWorldMapManager.nowStageIndex and re-run its Init.
 */
using UnityEngine;

public class PUIPopupLevelLocked : PUIBase
{
    public UILabel lbFlower;
    public UILabel lbNeedFlower;

    int m_nLockNumber = 0;
    bool m_IsFlowerUnlock = false;

    [Header("Berry Qty for Release")]
    public UILabel lbNeedBerry;


    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
    }

    void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void Init(int nLockNumber)
    {
        m_nLockNumber = nLockNumber;

        SetFlower();

        gameObject.SetActive(true);
    }

    void SetFlower()
    {
        int nUserHaveFlower = GSingletonMono<PWorldMapManager>.Inst.Flower;
        // For example, lock number 3 needs 48 flowers, and the label reads "50/48" for a user with
        // 50. The 20 shown for Berry must match the cost used in OnReleaseByBerry.
        int nNeedFlower = m_nLockNumber * 16;
        lbFlower.text = string.Format("{0}/{1}", nUserHaveFlower, nNeedFlower);
        lbNeedFlower.text = nNeedFlower.ToString();
        lbNeedBerry.text = 20.ToString();

        // The flag is computed once here, so flowers gained while the popup stays open do not
        // enable the button until Init runs again.
        m_IsFlowerUnlock = (nUserHaveFlower >= nNeedFlower) ? true : false;

        if (m_IsFlowerUnlock)
        {
            transform.Find("Animation/Button (Release by Flower)_Disable").gameObject.SetActive(false);
            transform.Find("Animation/Button (Release by Flower)").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Animation/Button (Release by Flower)_Disable").gameObject.SetActive(true);
            transform.Find("Animation/Button (Release by Flower)").gameObject.SetActive(false);
        }



    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    void OpenStage()
    {
        // quest
        GSingletonMono<PQuestManager>.Inst.AddCount("Level", "Lock", 1);

        gameObject.SetActive(false);
        GSingletonMono<PWorldMapManager>.Inst.nowStageIndex++;
        GSingletonMono<PWorldMapManager>.Inst.Init();
    }

    public void OnReleaseByFlower()
    {
        if (m_IsFlowerUnlock)
        {
            OpenStage();
        }
    }

    public void OnReleaseByBerry()
    {
        // With too few Berry the shortfall is shown (12 Berry gives 8) and nothing is spent.
        if (GSingletonMono<PUserManager>.Inst.Berry < 20)
        {
            int needBerry = 20 - GSingletonMono<PUserManager>.Inst.Berry;
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.gameObject.SetActive(true);
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughBerry.Init(GSingletonMono<PUserManager>.Inst.Berry, needBerry);
            return;
        }

        GSingletonMono<PUserManager>.Inst.Berry -= 20;

        OpenStage();
    }
}
