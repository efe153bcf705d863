/*
 * Shows a pooled effect on a pet's slot and, one second later, changes that pet into the pet
 * GetRandomPet picks for its type, keeping its value, and then returns the effect to the pool.
 * Create records the item and its slot at the start. The change is skipped if the item is gone or
 * has moved to another slot, but the effect is deleted either way.
 */
using System.Collections;
using UnityEngine;

// 좀비의 변신 공격: 잠시 후 펫이 다른 펫으로 바뀐다
public class PBlockChangeProgress : MonoBehaviour
{
	const float CHANGE_TIME = 1f;

	PBlockItem	m_item;
	PBlockSlot	m_slot;

	IEnumerator OnChange()
	{
		yield return new WaitForSeconds(CHANGE_TIME);

		if (null != m_item && m_slot == m_item.slot)
		{
			GSingletonMono<PBlockManager>.Inst.ChangeItem(m_item, GSingletonMono<PBlockManager>.Inst.GetRandomPet(m_item.type), m_item.value);
		}
		GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
	}

	public static PBlockChangeProgress Create(PBlockItem item)
	{
		GameObject go = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Fx/Zombie/Zombie-2/Fx-ChangeProgress", item.slot.tmCache);
		if (null == go) return null;

		PBlockChangeProgress fx = go.GetComponent<PBlockChangeProgress>();
		if (null == fx) fx = go.AddComponent<PBlockChangeProgress>();

		fx.m_item = item;
		fx.m_slot = item.slot;
		go.SetActive(true);
		fx.StartCoroutine(fx.OnChange());
		return fx;
	}
}
