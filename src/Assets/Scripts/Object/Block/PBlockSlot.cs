/*
 * One cell of the board at x,y. It holds at most one PBlockItem, switches its warp and SOS
 * effects, and caches its transform. DeleteItem adds any positive score to PPlayManager and shows
 * it, can play the matching effect, and then deletes the item, which clears this slot's link.
 */
using UnityEngine;

public class PBlockSlot : MonoBehaviour
{
	public GameObject	goWarp;
	public GameObject	goSOS;

	Transform			m_tmCache;

	public int			x { get; set; }
	public int			y { get; set; }
	public int			wait { get; set; }
	public bool			shield { get; set; }
	public PBlockItem	item { get; set; }

	public Transform tmCache
	{
		get
		{
			if (null == m_tmCache) m_tmCache = transform;
			return m_tmCache;
		}
	}

	public bool fxWarp
	{
		set { if (null != goWarp) goWarp.SetActive(value); }
	}

	public bool fxSOS
	{
		set { if (null != goSOS) goSOS.SetActive(value); }
	}

	public void DeleteItem()
	{
		DeleteItem(0, false);
	}

	public void DeleteItem(int score, bool fx)
	{
		if (null == item) return;

		if (fx) PFXAnimation.Create("Prefabs/Fx/Block/Fx-PetMatching", tmCache, null, 0);
		if (0 < score)
		{
			GSingletonMono<PPlayManager>.Inst.score += score;
			PFXScore.Create(tmCache, score);
		}
		item.Delete();
	}

	// 부스터 선택 중에 누른 슬롯이 대상이 된다
	public void OnClick()
	{
		PUIPopupBoosterChoice ui = GSingletonMono<PUIManager>.Inst.uiPopupBoosterChoice;
		// A slot is chosen only if it has an item, the booster popup is open and this slot isn't
		// already chosen. The play state must also be Idle.
		if (null == item || null == ui || !ui.gameObject.activeSelf || this == ui.slotSelect) return;
		if (PPlayManager.E_STATE.Idle != GSingletonMono<PPlayManager>.Inst.state) return;

		ui.slotSelect = this;
		if (PPlayManager.E_STATE.UseItem == GSingletonMono<PPlayManager>.Inst.state)
		{
			GSingletonMono<PPlayManager>.Inst.UseItem(ui.type, ui.slotSelect, ui.slotChange);
		}
	}
}
