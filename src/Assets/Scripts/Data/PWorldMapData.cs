/*
 * Computes the global index of the first stage on each world map prefab, and answers which map a
 * stage index belongs to. Load fills m_listStartIndex. hashStartIndex is built from that list
 * once, on first use, so Load must finish before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;

// Stage 들은 CsvLevelLists 에서 관리되고 있고, 이는 Server 에서 그대로 사용함.
// 새로운 World map 이 나올때 마다, 같은 csv 를 변경안하는 것과 stage 로그를 맞추기 위해 index를 맵 별로 관리함.


public class PWorldMapData : MonoBehaviour
{
    [SerializeField]
    private List<int> m_listStartIndex = new List<int>();
    public List<int> listStartIndex 
    {
        get { return m_listStartIndex; }
    }


    Dictionary<int, int> m_hashStartIndex;
    private Dictionary<int, int> hashStartIndex
    {

        get 
        {
            if (null == m_hashStartIndex)
            {
                m_hashStartIndex = new Dictionary<int, int>();
                for (int i = 0; i < m_listStartIndex.Count; ++i)
                {
                    // Map IDs are 1-based: list position 0 becomes key 1.
                    m_hashStartIndex[i + 1] = m_listStartIndex[i];
                }
            }

            return m_hashStartIndex;
        }
    }


    public void Load()
    {
        Transform uiTheme = null;
        int themeID = 1;
        int mapID = 1;
        PUIWorldmap uiWorldmap = null;
        int startIndex = 0;

        // Scans Map-1, Map-2 and onward until a prefab is missing, appending to the list without
        // clearing it. Each start is the running total of level nodes under the map's consecutive
        // Theme children, beginning at its themeIndex; maps of 60 and 45 nodes give starts [0,
        // 60].
        while (null != (uiWorldmap = Resources.Load<PUIWorldmap>("Prefabs/Worldmap/Map-" + mapID.ToString())))
        {
            m_listStartIndex.Add(startIndex);

            themeID = uiWorldmap.themeIndex;
            while (null != (uiTheme = uiWorldmap.transform.Find(string.Format("Panel_LevelNode/Location/Theme{0}", themeID))))
            {
                startIndex += uiTheme.childCount;
                themeID++;
            }

            mapID++;
        }
    }


    

    public int GetStartIdex(int mapID)
    {
        // Throws KeyNotFoundException for an ID with no map.
        return hashStartIndex[mapID];
    }

    public int GetNaviMapID(int index)
    {
        // With starts [0, 60, 120], index 75 gives map 2. Any index at or past 120, or below 0,
        // falls through to the last map, 3; an empty list returns 0.
        for (int i = 0; i < m_listStartIndex.Count - 1; ++i)
        {
            if (m_listStartIndex[i] <= index && m_listStartIndex[i + 1] > index)
            {
                return i + 1;
            }
        }

        return m_listStartIndex.Count;
    }

    public bool IsCompleteMap(int mapID, int stageIndex)
    {
        // True only when a next map exists and stageIndex is at least its start, so the last map
        // never counts as complete.
        if (hashStartIndex.ContainsKey(mapID + 1) && hashStartIndex[mapID + 1] - 1 < stageIndex)
        {
            return true;
        }

        return false;
    }

    // Map 을 처음 접하게 될경우
    public bool IsNextMap(int mapID, int stageIndex)
    {
        if (hashStartIndex.ContainsKey(mapID + 1) && stageIndex >= hashStartIndex[mapID + 1])
        {
            return true;
        }

        return false;
    }

    public bool HasMap(int mapID)
    {
        if( hashStartIndex.ContainsKey(mapID) )
        {
            return true;
        }

        return false;
    }
}
