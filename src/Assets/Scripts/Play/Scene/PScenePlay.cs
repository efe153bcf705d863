/*
 * Starts a play session by picking the level to build and initialising the block, UI, play and
 * random-skill managers in that order. It releases the play and random-skill managers, and the
 * mission HUD, when this object is disabled.
 */
using UnityEngine;


public class PScenePlay : MonoBehaviour
{
    public int CheckLevel;

    [Header("For testing berry level")]
    public bool berryLevelCheck = false;
    public string CheckEventLevel = string.Empty;

    void Start()
    {
        GSingletonMono<GSoundManager>.Inst.AddBGM("Sounds/Bgm/Bgm(InGame)");

        // When no valid PWorldMapManager exists, the inspector values of CheckLevel and
        // CheckEventLevel are used.
        if (GSingletonMono<PWorldMapManager>.IsValid())
        {
            CheckLevel = GSingletonMono<PWorldMapManager>.Inst.GetStageID(GSingletonMono<PWorldMapManager>.Inst.playStageIndex);

            //Vegetable freak event
            CheckEventLevel = GSingletonMono<PWorldMapManager>.Inst.eventStageIndex;
        }

        // The event level string is used when the inspector test flag is on or PGameEventManager
        // reports a strawberry level; otherwise the numeric stage ID is used.
        if (berryLevelCheck == false)
        {
            if (GSingletonMono<PGameEventManager>.Inst.CheckStrawBerryLevel == false)
            {
                GSingletonMono<PBlockManager>.Inst.Init(CheckLevel);
            }
            else
            {
                GSingletonMono<PBlockManager>.Inst.Init(CheckEventLevel);
            }
        }
        else
        {
            GSingletonMono<PBlockManager>.Inst.Init(CheckEventLevel);
        }

        GSingletonMono<PUIManager>.Inst.Init();
        GSingletonMono<PPlayManager>.Inst.Init();
        GSingletonMono<PRandomSkillManager>.Inst.Init();
        GSingletonMono<GAdmobManager>.Inst.HideBanner();
    }


    void OnDisable()
    {
        // hudMission may be null, so it is destroyed only when present.
        if (null != GSingletonMono<PUIManager>.Inst.hudMission)
        {
            GSingletonMono<PUIManager>.Inst.hudMission.Destory();
        }

        GSingletonMono<PPlayManager>.Inst.Release();

        GSingletonMono<PRandomSkillManager>.Inst.Release();
    }
}
