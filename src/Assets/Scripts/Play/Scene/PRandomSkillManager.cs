/*
 * Runs the zombie fight through animation callbacks. Init spawns the zombie when the map gives it
 * HP. OnAppearDone spawns the pet once and starts its attack. Each OnAttack deals up to 10 damage
 * and shows it, then either restarts the attack or kills the zombie and spawns one of two reward
 * objects, each with a one-in-two chance. The two reward handlers apply their reward and destroy
 * that object. Every callback after Init returns early while HP is 0, which is also the state
 * after Release.
 */
using System.Collections.Generic;
using UnityEngine;

// 랜덤스킬 좀비: 레벨의 체력으로 나타나 펫의 공격을 받고, 쓰러지면 보상(이동횟수 또는 특수펫)
public class PRandomSkillManager : GSingletonMono<PRandomSkillManager>
{
	const int PET_ATTACK	= 10;
	const int REWARD_MOVES	= 5;

	#region Parameter
	int						m_nHP;
	int						m_nMaxHP;
	PRandomSkillZombie		m_zombie;
	PRandomSkillPetAni		m_pet;
	GameObject				m_goReward;
	#endregion

	public void Init()
	{
		Release();

		m_nMaxHP = m_nHP = GSingletonMono<PBlockManager>.Inst.map.rndSkillZombieHP;
		// A map without zombie HP spawns nothing, and every later callback does nothing.
		if (0 >= m_nHP) return;

		m_zombie = GSingletonMono<PUIManager>.Inst.Load("Prefabs/InGame/RndSkill Zombie").GetComponent<PRandomSkillZombie>();
		m_zombie.UpdateHP(m_nMaxHP, m_nHP);
	}

	public void Release()
	{
		m_nHP = 0;
		// Only drops the references; the spawned objects are not destroyed here.
		m_zombie = null;
		m_pet = null;
		m_goReward = null;
	}

	public void OnAppearDone()
	{
		if (0 >= m_nHP) return;

		// The pet is loaded on its first appearance only and reused for later attacks.
		if (null == m_pet)
		{
			m_pet = GSingletonMono<PUIManager>.Inst.Load("Prefabs/InGame/RndSkill Pet").GetComponent<PRandomSkillPetAni>();
		}
		m_pet.PlayAniAttack();
	}

	public void OnAttack()
	{
		if (0 >= m_nHP) return;

		// Damage is capped at the HP left. For example, HP 25 takes 10, 10 and then 5, and the
		// last number shown is 5.
		int damage = Mathf.Min(PET_ATTACK, m_nHP);
		m_nHP -= damage;
		m_zombie.UpdateHP(m_nMaxHP, m_nHP);
		PUIDamageCount.Create(m_zombie.transform, damage);

		if (0 < m_nHP)
		{
			m_zombie.PlayAni(PRandomSkillZombie.ANI.DAMAGE);
			m_pet.PlayAniAttack();
			return;
		}

		m_zombie.PlayAni(PRandomSkillZombie.ANI.DEAD);
		if (0 == Random.Range(0, 2))
		{
			m_goReward = GSingletonMono<PUIManager>.Inst.Load("Prefabs/InGame/RndSkill Reward (Moves)");
		}
		else
		{
			m_goReward = GSingletonMono<PUIManager>.Inst.Load("Prefabs/InGame/RndSkill Reward (Pet)");
			m_goReward.GetComponent<PRandomSkillRewardRndPet>().ChangeAni();
		}
	}

	public void OnRewardAddMoveCount()
	{
		// Passes the 5 extra moves to the moves HUD through moveInc.
		GSingletonMono<PUIManager>.Inst.hudMoves.moveInc = REWARD_MOVES;
		EndReward();
	}

	// 보드의 펫 하나가 특수펫(가로, 세로, 폭탄, 유니콘)으로
	public void OnRewardRndPet()
	{
		List<PBlockItem> pets = new List<PBlockItem>();
		foreach (PBlockSlot slot in GSingletonMono<PBlockManager>.Inst.slots)
		{
			if (null != slot && null != slot.item && PMapData.E_TYPE.PET1 <= slot.item.type && PMapData.E_TYPE.PET6 >= slot.item.type)
			{
				pets.Add(slot.item);
			}
		}

		if (0 < pets.Count)
		{
			// Special_Horz plus 0..3 picks one of the four special types in enum order. With no
			// pet on the board, nothing changes but the reward object is still removed.
			GSingletonMono<PBlockManager>.Inst.ChangeItem(pets[Random.Range(0, pets.Count)], PMapData.E_TYPE.Special_Horz + Random.Range(0, 4));
		}
		EndReward();
	}

	void EndReward()
	{
		// Unity's overloaded null check also skips an object that is already destroyed.
		if (null != m_goReward) Destroy(m_goReward);
		m_goReward = null;
	}
}
