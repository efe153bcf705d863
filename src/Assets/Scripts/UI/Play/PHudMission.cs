/*
 * Shows up to three mission goals for the current map on the play HUD. Init returns any previous
 * pooled icons through Destory, reads the map's missionType and missionCnt, builds each icon from
 * the path GetMissionPrefabName gives, and writes the target count. Complete updates a slot's
 * remaining count. The first time that count reaches zero or below, it places a pooled check mark,
 * hides the count and plays a sound. isClearAll reports success once every slot is complete, and
 * empty (NONE) slots count as already complete.
 */
using System;
using UnityEngine;

public class PHudMission : PUIBase
{
    /// <summary>
    /// Both arrays are indexed by mission slot 0 to 2 and must hold at least three entries.
    /// </summary>
    public GameObject[] holder;
    public UILabel[] lbCount;

    GameObject[] sprMissions = new GameObject[3];
    GameObject[] sprCheck = new GameObject[3];
    bool[] missionComplete = new bool[3];

    public void Init()
    {
        // Returning earlier objects first lets Init run again on the same HUD without leaving old
        // icons behind.
        Destory();
        for (int i = 0; i < 3; ++i)
        {
            // An unused slot is marked complete so isClearAll ignores it.
            if (EMission.NONE == GSingletonMono<PBlockManager>.Inst.map.missionType[i])
            {
                lbCount[i].enabled = false;
                missionComplete[i] = true;
                this.sprMissions[i] = null;
                this.sprCheck[i] = null;
                continue;
            }
            // If Make fails, the label is left as it was and the slot stays incomplete from
            // Destory, so isClearAll cannot return true while that mission is set.
            if (true == Make(i, GSingletonMono<PBlockManager>.Inst.map.missionType[i]))
            {
                lbCount[i].enabled = true;
                lbCount[i].text = GSingletonMono<PBlockManager>.Inst.map.missionCnt[i].ToString();
                missionComplete[i] = false;
            }
        }
    }

    public bool isClearAll()
    {
        // Example: missions PET1, NONE, NONE with PET1 finished give flags true, true, true and
        // return true.
        for (int i = 0; i < 3; i++)
        {
            if (missionComplete[i] == false)
            {
                return false;
            }
        }

        return true;
    }

    public void Destory()
    {
        for (int i = 0; i < 3; ++i)
        {
            if (null != sprMissions[i])
            {
                GSingletonMono<GPoolManager>.Inst.Delete(sprMissions[i]);
                sprMissions[i] = null;
            }
            if (null != sprCheck[i])
            {
                GSingletonMono<GPoolManager>.Inst.Delete(sprCheck[i]);
                sprCheck[i] = null;
            }
            missionComplete[i] = false;
        }
    }

    /// <summary>
    /// Maps a mission to a Resources prefab path; values without a case return string.Empty, which
    /// Make treats as failure.
    /// </summary>
    public static string GetMissionPrefabName(EMission mission)
    {
        string prefabname = string.Empty;
        switch (mission)
        {
            // PET
            case EMission.PET1:
            case EMission.PET2:
            case EMission.PET3:
            case EMission.PET4:
            case EMission.PET5:
            case EMission.PET6:
                // Offsets from the first member of the group, so PET1 gives Mission-1 and PET4
                // gives Mission-4 when the six values are consecutive.
                prefabname = string.Format("Prefabs/Mission Icon/Mission-{0}", mission - EMission.PET1 + 1);
                break;
            // ICE
            case EMission.ICE:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Ice)";
                break;
            // SHIELD
            case EMission.SHIELD:
                prefabname = "Prefabs/Mission Icon/Mission-S_Pet (Shield)";
                break;
            // ARROW
            case EMission.ARROW:
                prefabname = "Prefabs/Mission Icon/Mission-S_Pet (Arrow)";
                break;
            // ROCKET HORIZONTAL
            case EMission.ROCKET_PET_H1:
            case EMission.ROCKET_PET_H2:
            case EMission.ROCKET_PET_H3:
            case EMission.ROCKET_PET_H4:
            case EMission.ROCKET_PET_H5:
            case EMission.ROCKET_PET_H6:
                // petType is declared here and reused by the later cases because a switch body is
                // one scope; ROCKET_PET_H2 gives Mission-2-Hor.
                int petType = (int)mission - (int)EMission.ROCKET_PET_H1 + 1;
                prefabname = String.Format("Prefabs/Mission Icon/Mission-{0}-Hor", petType);
                break;
            // ROCKET_PET_V
            case EMission.ROCKET_PET_V1:
            case EMission.ROCKET_PET_V2:
            case EMission.ROCKET_PET_V3:
            case EMission.ROCKET_PET_V4:
            case EMission.ROCKET_PET_V5:
            case EMission.ROCKET_PET_V6:
                petType = (int)mission - (int)EMission.ROCKET_PET_V1 + 1;
                prefabname = String.Format("Prefabs/Mission Icon/Mission-{0}-Ver", petType);
                break;
            // BOMB_PET
            case EMission.BOMB_PET1:
            case EMission.BOMB_PET2:
            case EMission.BOMB_PET3:
            case EMission.BOMB_PET4:
            case EMission.BOMB_PET5:
            case EMission.BOMB_PET6:
                petType = (int)mission - (int)EMission.BOMB_PET1 + 1;
                prefabname = String.Format("Prefabs/Mission Icon/Mission-{0}-Bomb", petType);
                break;
            // ZOMBIE
            case EMission.ZOMBIE:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Zombie)";
                break;
            case EMission.ZOMBIE1:
            case EMission.ZOMBIE2:
            case EMission.ZOMBIE3:
                // ZOMBIE1 to ZOMBIE3 add a -1 to -3 suffix; plain ZOMBIE has none.
                prefabname = String.Format("Prefabs/Mission Icon/Mission-Object (Zombie)-{0}", mission - EMission.ZOMBIE1 + 1);
                break;
            // BOARD
            case EMission.BOARD:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Board)";
                break;
            // BOX
            case EMission.BOX:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Box)";
                break;
            // BOX2
            case EMission.BOX2:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Box) 2Step";
                break;
            // GRILL
            case EMission.GRILL:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Grill)";
                break;
            // BUBBLE
            case EMission.BUBBLE:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Bubble)";
                            break;
            // Vaccine
            case EMission.VACCINE:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Vaccine)";
                break;
            case EMission.SEED:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Seed)";
                break;
            case EMission.VIRUS:
                prefabname = "Prefabs/Mission Icon/Mission-Object (Virus)";
                break;
           
        }
        return prefabname;
    }

    /// <summary>
    /// Takes a pooled instance under holder[pos] and records it in sprMissions so Destory can
    /// return it. An empty path or a missing prefab returns false, and a missing prefab also logs
    /// an error.
    /// </summary>
    bool Make(int pos, EMission mission)
    {
        string prefabname = GetMissionPrefabName(mission);

        if (string.IsNullOrEmpty(prefabname))
        {
            return false;
        }

        GameObject goMission = GSingletonMono<GPoolManager>.Inst.Add(prefabname, holder[pos].transform);
        if (null == goMission)
        {
            Debug.LogError(string.Format("PHudMission:Make() pos={0},type={1} not found prefab", pos, mission));
            return false;
        }

        Transform tm = goMission.transform;
        // Parent, position and scale are set explicitly so the icon sits centred at unit scale in
        // its holder, whatever transform the pool hands back.
        tm.parent = holder[pos].transform;
        tm.localPosition = Vector3.zero;
        tm.localScale = Vector3.one;
        goMission.SetActive(true);
        sprMissions[pos] = goMission;

        return true;
    }

    // public
    public void Complete(int pos, int missionRemainCnt)
    {
        lbCount[pos].text = missionRemainCnt.ToString();
        if (0 < missionRemainCnt) return;
        if (true == missionComplete[pos]) return;
        Check(pos);
    }

    void Check(int pos)
    {
        GameObject goCheck = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Mission Icon/Sprite (MissioinCheck)", holder[pos].transform);
        goCheck.SetActive(true);
        sprCheck[pos] = goCheck;
        // Hiding the count and setting the flag here is what makes later Complete calls for this
        // slot stop at the flag check.
        lbCount[pos].enabled = false;
        missionComplete[pos] = true;
        GSingletonMono<GSoundManager>.Inst.Add("Sounds/Mission (CompleteCheck)");
    }

    /// <summary>
    /// Debug builds only: each press of 6 counts slot 0 down from 3, so the third press completes
    /// it and later presses only write lower numbers to the hidden label.
    /// </summary>
    int debugRemainCnt = 3;
    void Update()
    {
        if (!Debug.isDebugBuild)
            return;

        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            Complete(0, --debugRemainCnt);
        }
    }
}
