/*
 * Loads a level map, by name or by stage number, and builds its board. It makes one slot object
 * per active tile under a new Board object, lays the slots out on an 80-unit grid centred on the
 * board, and creates each tile's starting item. The slots array is row-major and width*height
 * long, with null for inactive tiles. PPlayManager and PRandomSkillManager walk that array.
 * GetRandomPet picks among the map's pet types, and ChangeItem rewrites an item's type and value
 * in place.
 */
using UnityEngine;

public class PBlockManager : GSingletonMono<PBlockManager>
{
	const float SLOT_SIZE = 80f;

	#region Parameter
	PMapData		m_map = new PMapData();
	/// <summary>
	/// Starts empty, so slots is never null before Init; each Init replaces it.
	/// </summary>
	PBlockSlot[]	m_slots = new PBlockSlot[0];

	public PMapData map { get { return m_map; } }

	// width * height, 타일이 없는 칸은 null
	public PBlockSlot[] slots { get { return m_slots; } }
	#endregion

	public void Init(int stageID)
	{
		Init(stageID.ToString());
	}

	public void Init(string mapName)
	{
		m_map = new PMapData();
		// A failed load is only logged, and the board is still built from whatever width, height
		// and tiles the fresh PMapData holds.
		if (false == m_map.Load(string.Format("Map/{0}", mapName)))
		{
			Debug.LogError("PBlockManager:Init() not found map " + mapName);
		}

		Transform tmBoard = new GameObject("Board").transform;
		// With no UIRoot, the board stays at the scene root.
		if (0 < UIRoot.list.Count) tmBoard.parent = UIRoot.list[0].transform;
		tmBoard.localPosition = Vector3.zero;
		tmBoard.localScale = Vector3.one;

		int w = m_map.width;
		int h = m_map.height;
		m_slots = new PBlockSlot[w * h];

		for (int y = 0; y < h; ++y)
		{
			for (int x = 0; x < w; ++x)
			{
				if (false == m_map.tiles[y * 9 + x].active) continue;

				GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/InGame/Block Slot"), tmBoard);
				go.name = string.Format("Slot-{0}-{1}", x, y);
				PBlockSlot slot = go.GetComponent<PBlockSlot>();
				if (null == slot) slot = go.AddComponent<PBlockSlot>();

				slot.x = x;
				slot.y = y;
				// Centres the grid. With w = 9, x = 0 sits at (0 - 4) * 80 = -320 and x = 8 at
				// +320. y grows downward, so row 0 of h = 9 is at +320.
				slot.tmCache.localPosition = new Vector3((x - (w - 1) * 0.5f) * SLOT_SIZE, ((h - 1) * 0.5f - y) * SLOT_SIZE, 0);
				m_slots[y * w + x] = slot;

				// BLOCK 은 임의의 펫
				PMapData.E_TYPE type = m_map.data[y * w + x];
				if (PMapData.E_TYPE.BLOCK == type) type = GetRandomPet(type);
				if (PMapData.E_TYPE.NONE != type) PBlockItem.Create(slot, type, Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Draws PET1 plus 0..count-1, where count is petCount clamped to 2..6, and draws again while
	/// the result equals except. Because count is at least 2, excluding one pet always leaves
	/// another to draw, so the loop ends. An except outside the drawn range, such as BLOCK, never
	/// causes a second draw.
	/// </summary>
	public PMapData.E_TYPE GetRandomPet(PMapData.E_TYPE except)
	{
		int count = Mathf.Clamp(m_map.petCount, 2, 6);
		PMapData.E_TYPE type;
		do
		{
			type = PMapData.E_TYPE.PET1 + Random.Range(0, count);
		} while (type == except);
		return type;
	}

	public void ChangeItem(PBlockItem item, PMapData.E_TYPE type)
	{
		ChangeItem(item, type, 0);
	}

	/// <summary>
	/// Sets the fields directly. The two-argument overload passes 0, so value is reset.
	/// </summary>
	public void ChangeItem(PBlockItem item, PMapData.E_TYPE type, int value)
	{
		item.type = type;
		item.value = value;
	}
}
