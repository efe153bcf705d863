/*
 * A block on the board that holds its slot, type, hit points and a value, and shows its type as
 * its icon's sprite name. Create takes a pooled object under the slot, sets hit points from the
 * map header for zombie types, and links item and slot both ways. Delete unlinks only if the slot
 * still points here, clears the fields and returns the object to the pool.
 */
using UnityEngine;

public class PBlockItem : MonoBehaviour
{
	public enum E_ATTACK
	{
		Ice,
		Change,
		Heal,
	}

	public UISprite		uiSpriteIcon;

	PMapData.E_TYPE		m_eType;

	public PBlockSlot	slot { get; set; }
	public int			hp { get; set; }
	public int			maxHP { get; set; }
	public int			value { get; set; }

	public PMapData.E_TYPE type
	{
		get { return m_eType; }
		set
		{
			m_eType = value;
			if (null != uiSpriteIcon) uiSpriteIcon.spriteName = value.ToString();
		}
	}

	public void Reset()
	{
		slot = null;
		hp = maxHP = value = 0;
	}

	public void ChangeParent(Transform tm)
	{
		Transform tmCache = transform;
		tmCache.parent = tm;
		tmCache.localPosition = Vector3.zero;
	}

	public void Delete()
	{
		if (null != slot && this == slot.item) slot.item = null;
		Reset();
		GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
	}

	public static PBlockItem Create(PBlockSlot slot, PMapData.E_TYPE type, Vector3 pos)
	{
		GameObject go = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/InGame/Block Item", slot.tmCache);
		if (null == go) return null;

		PBlockItem item = go.GetComponent<PBlockItem>();
		if (null == item) item = go.AddComponent<PBlockItem>();

		Transform tm = go.transform;
		tm.parent = slot.tmCache;
		tm.localPosition = pos;
		tm.localScale = Vector3.one;

		// 좀비는 맵의 체력
		int zombie = type - PMapData.E_TYPE.ZOMBIE1;
		// zombie is the offset from ZOMBIE1, so only ZOMBIE1 and the two enum values after it read
		// zomebieHP[0..2]. Every other type gets 0 hit points.
		item.maxHP = item.hp = (0 <= zombie && 3 > zombie) ? GSingletonMono<PBlockManager>.Inst.map.header.zomebieHP[zombie] : 0;
		item.value = 0;
		item.type = type;
		item.slot = slot;
		slot.item = item;

		go.SetActive(true);
		return item;
	}
}
