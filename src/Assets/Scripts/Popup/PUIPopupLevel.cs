/*
 * Pre-level popup. Init loads the stage's map data, then fills the star rating, mission slots and
 * booster slots from it; OnGo spends a heart and loads the Level scene. Mission and booster icons
 * come from GPoolManager and are tracked in two lists, so Release can return them before the next
 * Init. Booster slots are rebuilt on every FixedUpdate, so counts reflect current PItemManager
 * amounts. With no hearts, OnGo leaves the scene change to the heart shop's callback. The ad
 * banner is shown on enable and hidden on close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PUIPopupLevel : PUIBase
{
    /// <summary>
    /// m_stageID selects the map file and progress data; m_stageIndex is handed to
    /// PWorldMapManager.playStageIndex when the level starts.
    /// </summary>
    int m_stageID = 0;
    int m_stageIndex = 0;
    PMapData m_map = new PMapData();
    
    public UILabel lbLevel;

    List<GameObject> listMissionIcon = new List<GameObject>();
    List<GameObject> listBooster = new List<GameObject>();

    public GameObject goReward;
    public GameObject goCloverNotice;


    void Start()
    {
    }

    void Release()
    {
        for (int i = 0; i < listMissionIcon.Count; ++i)
            GSingletonMono<GPoolManager>.Inst.Delete(listMissionIcon[i]);
        listMissionIcon.Clear();

        ReleaseBooster();
    }

    void ReleaseBooster()
    {
        for (int i = 0; i < listBooster.Count; ++i)
            GSingletonMono<GPoolManager>.Inst.Delete(listBooster[i]);
        listBooster.Clear();
    }

    /// <summary>
    /// Returns every booster icon to the pool and makes new ones each physics step, so the quantity
    /// labels always match current item amounts.
    /// </summary>
    void FixedUpdate()
    {
        RefreshBoosterCount();
    }

    public void RefreshBoosterCount()
    {
        ReleaseBooster();
        InitBooster();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<GAdmobManager>.Inst.ShowBanner();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
    }

    void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public void Init(int stageID, int stageIndex, bool IsRewardLevel)
    {
        // Pooled icons from the previous Init are returned first; without this, each Init would
        // leave extra icons in the holders.
        Release();

        gameObject.SetActive(true);

        this.m_stageID = stageID;
        this.m_stageIndex = stageIndex;

        int level = m_stageID;
        // For example, stage 12 loads "Map/12". On a failed load only an error is logged, and the
        // popup is filled from whatever m_map holds.
        string path = string.Format("Map/{0}", level);

        if (false == m_map.Load(path))
        {
            Debug.LogError("PUIPopupLevel:Start() false == m_map " + path);
        }

        lbLevel.text = string.Format(Localization.Get("PopLevel_lv"), level);

        InitGrade();

        InitMission();

        InitBooster();

        // tutor
        GSingletonMono<PTutorialManager>.Inst.Show(PTutorialManager.E_index.TI_10, "Level");

        if (IsRewardLevel)
            goReward.SetActive(true);
        else
            goReward.SetActive(false);

        // The notice shows once the stage has been cleared three or more times: a clear count of 3
        // makes isCloverReward false and the notice active.
        bool isCloverReward = 3 > GSingletonMono<PWorldMapManager>.Inst.GetStageClearCount(level);
        goCloverNotice.SetActive(!isCloverReward);
    }

    private void InitGrade()
    {
        int grade = GSingletonMono<PWorldMapManager>.Inst.GetStageClearGrade(m_stageID);
        ActivateGrade(grade);
    }

    /// <summary>
    /// Stars 1 to grade are lit and the rest turned off. For example, grade 2 lights Rating-1 and
    /// Rating-2 and hides Rating-3, while grade 0 hides all three.
    /// </summary>
    private void ActivateGrade(int grade)
    {
        for (int i = 1; i <= 3; ++i)
        {
            string path = string.Format("Animation/Level Rating/Rating-{0}/Mark/Sprite", i);
            Transform tm = transform.Find(path);
            if (i <= grade)
            {
                tm.gameObject.SetActive(true);
            }
            else
            {
                tm.gameObject.SetActive(false);
            }
        }
    }

    void InitMission()
    {
        EMission[] types = m_map.missionType;
        int[] cnts = m_map.missionCnt;

        // Mission slot paths are 1-based, so entry i drives Mission-(i+1). A NONE entry shows only
        // the lock sprite and skips the count and icon.
        for (int i = 0; i < types.Length; ++i)
        {
            string strLock = string.Format("Animation/Mission/Mission-{0}/Sprite (Lock)", i + 1);
            string strIcon = string.Format("Animation/Mission/Mission-{0}/Mission Qty", i + 1);

            // lock.
            bool showLock = false;
            if (EMission.NONE == types[i])
                showLock = true;

            Transform tmLock = transform.Find(strLock);
            tmLock.gameObject.SetActive(showLock);
            Transform tmIcon = transform.Find(strIcon);
            tmIcon.gameObject.SetActive(!showLock);
            if (showLock)
                continue;

            string strLabel = string.Format("Animation/Mission/Mission-{0}/Mission Qty/Label (Mission Qty)", i + 1);
            UILabel lbQty = transform.Find(strLabel).GetComponent<UILabel>();
            lbQty.text = cnts[i].ToString();


            string strIconHolder = string.Format("Animation/Mission/Mission-{0}/Location (Icon)", i + 1);
            Transform tmIconHolder = transform.Find(strIconHolder);
            MakeMissionIcon(i, tmIconHolder, types[i]);
        }
    }

    /// <summary>
    /// Returns false without adding an icon when the mission has no prefab name or the pool returns
    /// none; the count label has already been set by then.
    /// </summary>
    bool MakeMissionIcon(int pos, Transform holder, EMission mission)
    {
        string prefabName = PHudMission.GetMissionPrefabName(mission);
        if (string.IsNullOrEmpty(prefabName))
            return false;

        GameObject goIcon = GSingletonMono<GPoolManager>.Inst.Add(prefabName, holder);
        if (null == goIcon)
        {
            Debug.LogError(string.Format("PUIPopupLevel:MakeMissionIcon() pos={0},type={1} not found prefab", pos, mission));
            return false;
        }
        Transform tmIcon = goIcon.transform;
        // The pooled object is reparented and reset to zero position and unit scale so it sits
        // centered in the slot.
        tmIcon.parent = holder;
        tmIcon.localPosition = Vector3.zero;
        tmIcon.localScale = Vector3.one;
        goIcon.SetActive(true);

        listMissionIcon.Add(goIcon);
        return true;
    }

    void InitBooster()
    {
        for (int i = 0; i < m_map.extSetting.booster.Length; ++i)
        {
            PItemManager.E_TYPE eItem = m_map.extSetting.booster[i];

            // Animation/Boosters/Booster-() 1~5  
            string strPath = string.Format("Animation/Boosters/Booster-{0}", i + 1);
            string strLock = strPath + "/Sprite (Lock)";
            string strQty = strPath + "/Item Qty";
            string strLable = strPath + "/Item Qty/Label (ItemQty)";
            string strAdd = strPath + "/Item Add";
            string strHolder = strPath + "/Location (Booster)";

            // Only the six item types below get an icon; any other value shows the locked slot
            // with no count or add button.
            switch (eItem)
            {
                // 아이템.
                case PItemManager.E_TYPE.PetDelete:
                case PItemManager.E_TYPE.ChangePos:
                case PItemManager.E_TYPE.MoveInc:
                case PItemManager.E_TYPE.Cross:
                case PItemManager.E_TYPE.Bomb:
                case PItemManager.E_TYPE.Unicorn:
                    {
                        // icon and number and add button
                        transform.Find(strLock).gameObject.SetActive(false);

                        // icon
                        Transform tmHolder = transform.Find(strHolder);
                        tmHolder.gameObject.SetActive(true);
                        GameObject icon = PItemManager.MakeBoosterIcon(eItem, tmHolder);
                        listBooster.Add(icon);

                        int qty = GSingletonMono<PItemManager>.Inst.GetAmount(eItem);
                        // With a positive amount the slot shows "x3" for 3 items. At zero or below
                        // it hides the count and shows the add button instead.
                        if (0 < qty)
                        {
                            transform.Find(strQty).gameObject.SetActive(true);
                            transform.Find(strAdd).gameObject.SetActive(false);

                            UILabel lbQty = transform.Find(strLable).GetComponent<UILabel>();
                            lbQty.text = string.Format("x{0}", qty);
                        }
                        else
                        {
                            transform.Find(strQty).gameObject.SetActive(false);
                            transform.Find(strAdd).gameObject.SetActive(true);
                        }
                    }
                    break;

                default:
                    {
                        transform.Find(strLock).gameObject.SetActive(true);
                        transform.Find(strQty).gameObject.SetActive(false);
                        transform.Find(strAdd).gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }

    public void OnBuyBooster()
    {
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupItemShop.gameObject.SetActive(true);
    }

    public void OnGo()
    {
        /// ver2.1 strawberry. 새 게임을 시작하면 이벤트 실패로 간주 한다.
        GSingletonMono<PGameEventManager>.Inst.CheckStrawBerryLevel = false;

        // With no hearts, the popup closes and the heart shop gets ChangeLevelScene as its
        // callback, so the level starts from there without setting updateScrollPos.
        if (0 >= GSingletonMono<PUserManager>.Inst.Heart)
        {
            gameObject.SetActive(false);
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.gameObject.SetActive(true);
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupHeartShop.Init(ChangeLevelScene);
            return;
        }

        GSingletonMono<PWorldMapManager>.Inst.updateScrollPos = true;
        ChangeLevelScene();
    }

    void ChangeLevelScene()
    {
        // A heart is spent only when the heart event is not active. playStageIndex is set before
        // the scene load.
        if (!GSingletonMono<PGameEventManager>.Inst.HeratEvent.OnHeart)
            GSingletonMono<PUserManager>.Inst.Heart--;

        GSingletonMono<PWorldMapManager>.Inst.playStageIndex = m_stageIndex;
        SceneManager.LoadScene("Level");
    }

    public void OnClose()
    {
        // Logs a retention event named from the current world-map level (Lv 7 gives
        // "Close7LevelPopup"), then hides the banner shown in OnEnable.
        GSingletonMono<GIgawManager>.Inst.retention(string.Format("Close{0}LevelPopup", GSingletonMono<PWorldMapManager>.Inst.Lv));
        GSingletonMono<GAdmobManager>.Inst.HideBanner();

        gameObject.SetActive(false);
    }
}
