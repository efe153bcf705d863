/*
 * Runs one check of the event state held by PGameEventManager when the scene starts, updating the
 * heart HUD and opening at most one reward popup. The heart event decides whether the
 * infinite-heart icon or the heart timer is shown. Strawberry clear entries 0 to 4 are then tested
 * in order, and the first one flagged 1 gets its matching popup, A to E, filled with that entry's
 * rewards. Only when none is flagged are the timed events in EL scanned. There, an active
 * level-clear or flower event that has not been rewarded, and whose counter equals its ClearCount,
 * opens its popup and ends the check.
 */
using UnityEngine;
using System;
using System.Collections.Generic; // 추가

public class PCheckEvent : MonoBehaviour
{
    /// <summary>
    /// These hold the popup last opened by CheckEvent, taken from PWorldMapUIManager rather than
    /// created here.
    /// </summary>
    private PUIPopupRewardLevelClear RewardLevelClearPopup;
    private PUIPopupRewardGetFlower RewardGetFlowerPopup;
    private PUIPopupRewardStrawberryLevelClear RewardStrawBerryPopup;

    private EventReward[] Rewards;

    /// <summary>
    /// Set in the inspector; CheckEvent makes exactly one of these two visible: the icon while the
    /// heart event is on, the timer otherwise.
    /// </summary>
    public GameObject InfinityHeartIcon;
    public GameObject HeartTime;

    /// <summary>
    /// Found by name in Start; CheckEvent reads its PHudGameNotice, so an object named "GameNotice"
    /// must be in the scene before this component starts.
    /// </summary>
    private GameObject GameNotice;
    // Use this for initialization

    void Start()
    {
        // This has to come before CheckEvent, which uses GameNotice in both the heart branch and
        // the event scan.
        GameNotice = GameObject.Find("GameNotice");
        CheckEvent();
    }

    /// <summary>
    /// 이벤트 4가지 실행중인 이벤트 체크
    /// </summary>
    public void CheckEvent()
    {
        // Taken once, so every event window below is compared against the same instant.
        DateTime time = DateTime.Now;

        if (GSingletonMono<PGameEventManager>.Inst.HeratEvent.OnHeart)
        {
            InfinityHeartIcon.SetActive(true);
            HeartTime.SetActive(false);
            // ShowCount can be called again for each active timed event, so one check may call it
            // more than once.
            GameNotice.GetComponent<PHudGameNotice>().ShowCount();
        }
        else
        {
            InfinityHeartIcon.SetActive(false);
            HeartTime.SetActive(true);
        }

        // The else-if chain opens only the lowest flagged entry; if entries 1 and 3 are both
        // flagged, only popup B opens on this check. StrawberryClearList must hold at least five
        // entries whenever earlier ones are unflagged.
        if (GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[0].IsClearStrawberry == 1)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_A.gameObject.SetActive(true);
            RewardStrawBerryPopup = GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_A;
            // Rewards is set before ListChange, so the list is built from this entry's rewards and
            // not from whatever the popup held before.
            RewardStrawBerryPopup.Rewards = GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[0].Rewards;
            RewardStrawBerryPopup.ListChange();
        }
        else if (GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[1].IsClearStrawberry == 1)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_B.gameObject.SetActive(true);
            RewardStrawBerryPopup = GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_B;
            RewardStrawBerryPopup.Rewards = GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[1].Rewards;
            RewardStrawBerryPopup.ListChange();
        }
        else if (GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[2].IsClearStrawberry == 1)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_C.gameObject.SetActive(true);
            RewardStrawBerryPopup = GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_C;
            RewardStrawBerryPopup.Rewards = GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[2].Rewards;
            RewardStrawBerryPopup.ListChange();
        }
        else if (GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[3].IsClearStrawberry == 1)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_D.gameObject.SetActive(true);
            RewardStrawBerryPopup = GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_D;
            RewardStrawBerryPopup.Rewards = GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[3].Rewards;
            RewardStrawBerryPopup.ListChange();
        }
        else if (GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[4].IsClearStrawberry == 1)
        {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_E.gameObject.SetActive(true);
            RewardStrawBerryPopup = GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardStrawberryLevel_E;
            RewardStrawBerryPopup.Rewards = GSingletonMono<PGameEventManager>.Inst.StrawberryClearList[4].Rewards;
            RewardStrawBerryPopup.ListChange();
        }
        else
        {
            // This scan is reached only when no strawberry popup was opened.
            for (int i = 0; i < GSingletonMono<PGameEventManager>.Inst.EL.Count; i++)
            {
                // Both bounds are strict, so an event is inactive at exactly its StartTime or
                // EndTime.
                if (DateTime.Compare(time, GSingletonMono<PGameEventManager>.Inst.EL[i].StartTime) > 0 && DateTime.Compare(time, GSingletonMono<PGameEventManager>.Inst.EL[i].EndTime) < 0)
                {
                    // Called for every active event, whatever its type and whether or not a popup
                    // opens.
                    GameNotice.GetComponent<PHudGameNotice>().ShowCount();
                    switch (GSingletonMono<PGameEventManager>.Inst.EL[i].Type)
                    {
                        case EType.LevelClear:
                            if (!(GSingletonMono<PGameEventManager>.Inst.IsRewardLevelClear))
                            {
                                // Equality, not at-least: with ClearCount 10, a LevelClear of 11
                                // opens nothing.
                                if (GSingletonMono<PGameEventManager>.Inst.LevelClear == GSingletonMono<PGameEventManager>.Inst.EL[i].ClearCount)
                                {
                                    GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardLevelClear.gameObject.SetActive(true);
                                    RewardLevelClearPopup = GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardLevelClear;
                                    RewardLevelClearPopup.Rewards = GSingletonMono<PGameEventManager>.Inst.EL[i].reward;
                                    RewardLevelClearPopup.ListChange();
                                    // Returning ends the whole check, so later events in EL are
                                    // not examined once one popup is open.
                                    return;
                                }
                            }
                            // break only leaves the switch, so the scan continues with the next
                            // event. Types other than these two are ignored.
                            break;
                        case EType.GetFlower:
                            if (!(GSingletonMono<PGameEventManager>.Inst.IsRewardGetFlower))
                            {
                                if (GSingletonMono<PGameEventManager>.Inst.GetFlower == GSingletonMono<PGameEventManager>.Inst.EL[i].ClearCount)
                                {
                                    GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardGetFlower.gameObject.SetActive(true);
                                    RewardGetFlowerPopup = GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRewardGetFlower;
                                    RewardGetFlowerPopup.Rewards = GSingletonMono<PGameEventManager>.Inst.EL[i].reward;
                                    RewardGetFlowerPopup.ListChange();
                                    return;
                                }
                            }
                            break;
                    }

                }
            }
        }
    }
}
