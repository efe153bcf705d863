/*
 * Holds one level's play state: the move limit and score, which both update the moves HUD when
 * set, the remaining mission counts and a small state machine. Init copies the limit and mission
 * counts from the map PBlockManager has loaded, so that map must be loaded first. UseItem applies
 * a booster to the board slots and sets BlockCheck, which Update turns back to Idle on the next
 * frame; for PetDelete, that step is left to its effect. RemoveArrowPet counts down the first
 * arrow mission that is still open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PPlayManager : GSingletonMono<PPlayManager>
{
	public enum E_STATE
	{
		Idle,
		UseItem,
		BlockCheck,
	}

	#region Parameter
	int			m_nMoveLimit;
	int			m_nScore;
	/// <summary>
	/// Remaining count for each mission, indexed like map.missionType.
	/// </summary>
	int[]		m_missionCnt = new int[3];

	public E_STATE	state;
	public bool		requestAds;
	public bool		isMovesAds;

	public int moveLimit
	{
		get { return m_nMoveLimit; }
		set
		{
			m_nMoveLimit = value;
			// The HUD may not exist yet before PUIManager.Init; the value is stored either way.
			if (null != GSingletonMono<PUIManager>.Inst.hudMoves) GSingletonMono<PUIManager>.Inst.hudMoves.SetMoves(value);
		}
	}

	public int score
	{
		get { return m_nScore; }
		set
		{
			m_nScore = value;
			if (null != GSingletonMono<PUIManager>.Inst.hudMoves) GSingletonMono<PUIManager>.Inst.hudMoves.SetScore(value);
		}
	}
	#endregion

	public void Init()
	{
		PMapData map = GSingletonMono<PBlockManager>.Inst.map;

		state = E_STATE.Idle;
		isMovesAds = true;
		moveLimit = map.limit;
		score = 0;
		// Cloned, so the decrements in RemoveArrowPet leave map.missionCnt as it was loaded.
		m_missionCnt = (int[])map.missionCnt.Clone();
	}

	// 다시 하기: 레벨을 새로 읽는다
	public void Reset()
	{
		// Stops this manager's coroutines first. The manager persists across the scene load, so
		// they would otherwise keep running.
		Release();
		SceneManager.LoadScene("Level");
	}

	public void Release()
	{
		StopAllCoroutines();
		state = E_STATE.Idle;
	}

	void Update()
	{
		// 보드의 매칭 로직이 없으므로 검사는 바로 끝난다
		if (E_STATE.BlockCheck == state) state = E_STATE.Idle;
	}

	public void UseItem(PItemManager.E_TYPE type, PBlockSlot slotSelect, PBlockSlot slotChange)
	{
		switch (type)
		{
			case PItemManager.E_TYPE.PetDelete:
				// 애니메이션 이벤트가 BlockCheck 로 넘긴다
				PFXBoosterPetDelete.Create(slotSelect);
				return;

			case PItemManager.E_TYPE.ChangePos:
				// One effect is created for each direction of the swap, from each slot towards the
				// other.
				slotSelect.fxWarp = false;
				slotChange.fxWarp = false;
				PFXBoosterChangePos.Create(slotSelect, slotChange);
				PFXBoosterChangePos.Create(slotChange, slotSelect);
				break;

			default:
				// Cross: 가로세로 줄, Bomb: 주변 3x3, Unicorn: 같은 종류
				PMapData.E_TYPE eType = slotSelect.item.type;
				foreach (PBlockSlot slot in GSingletonMono<PBlockManager>.Inst.slots)
				{
					if (null == slot || null == slot.item) continue;

					int dx = Mathf.Abs(slot.x - slotSelect.x);
					int dy = Mathf.Abs(slot.y - slotSelect.y);
					// With slotSelect at (3,4): Cross hits every slot in column 3 or row 4; Bomb
					// hits x 2..4 and y 3..5; any other booster hits every item of the selected
					// item's type.
					bool hit = PItemManager.E_TYPE.Cross == type ? (0 == dx || 0 == dy)
						: PItemManager.E_TYPE.Bomb == type ? (1 >= dx && 1 >= dy)
						: eType == slot.item.type;
					if (hit) slot.DeleteItem(0, true);
				}
				break;
		}
		state = E_STATE.BlockCheck;
	}

	// 화살이 닿은 화살펫은 구출되어 미션에 센다
	public void RemoveArrowPet(PBlockSlot slot)
	{
		if (null == slot.item) return;

		EMission[] types = GSingletonMono<PBlockManager>.Inst.map.missionType;
		for (int i = 0; i < types.Length; ++i)
		{
			// Skips missions of another type and those already at 0, so a count never goes below
			// 0. A rescued pet with no open arrow mission counts for nothing.
			if (EMission.ARROW != types[i] || 0 >= m_missionCnt[i]) continue;
			// Pre-decrement, so the HUD gets the new remaining count; for example, 3 becomes 2.
			GSingletonMono<PUIManager>.Inst.hudMission.Complete(i, --m_missionCnt[i]);
			return;
		}
	}
}
