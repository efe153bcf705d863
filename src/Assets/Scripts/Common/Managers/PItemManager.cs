/*
 * Keeps the booster counts and sends Heart, Clover and Berry to the user's totals, so Add,
 * GetAmount and Use work the same for every item type. Only the booster counts are saved here, as
 * one ',' list. Icon prefabs map to types by position in a name array that follows the enum order.
 */
using System;
using UnityEngine;

public class PItemManager : GSingletonMono<PItemManager>
{
	public enum E_TYPE
	{
		PetDelete,		// Booster-0
		ChangePos,		// Booster-1
		MoveInc,		// Booster-2
		Cross,			// Booster-3
		Bomb,			// Booster-4
		Unicorn,		// Booster-5
		Heart,
		Clover,
		Berry,
		Total
	}

	// icon prefab (Prefabs/Booster/<name>) of each type, also the tables' prefab names
	static readonly string[] PREFAB = { "Booster-0", "Booster-1", "Booster-2", "Booster-3", "Booster-4", "Booster-5", "Heart", "Clover", "Berry" };

	/// <summary>
	/// Holds one slot per booster. Heart is the first non-booster value, so the array covers
	/// PetDelete to Unicorn.
	/// </summary>
	GCryptValue<int>[] m_cvAmount = Array.ConvertAll(new int[(int)E_TYPE.Heart], n => new GCryptValue<int>(n));

	public bool changed = false;

	public void Add(E_TYPE type, int amount)
	{
		PUserManager user = GSingletonMono<PUserManager>.Inst;
		switch (type)
		{
		case E_TYPE.Heart:	user.Heart += amount;	break;
		case E_TYPE.Clover:	user.Clover += amount;	break;
		case E_TYPE.Berry:	user.Berry += amount;	break;
		// Total only marks the end of the enum, so adding to it does nothing.
		case E_TYPE.Total:	break;
		default:
			m_cvAmount[(int)type].value += amount;
			changed = true;
			break;
		}
	}

	public int GetAmount(E_TYPE type)
	{
		PUserManager user = GSingletonMono<PUserManager>.Inst;
		switch (type)
		{
		case E_TYPE.Heart:	return user.Heart;
		case E_TYPE.Clover:	return user.Clover;
		case E_TYPE.Berry:	return user.Berry;
		case E_TYPE.Total:	return 0;
		default:			return m_cvAmount[(int)type].value;
		}
	}

	public bool Use(E_TYPE type)
	{
		// Spends one item and refuses when none are left.
		if (0 >= GetAmount(type))
			return false;
		Add(type, -1);
		return true;
	}

	public static GameObject MakeBoosterIcon(E_TYPE type, Transform parent)
	{
		// Total and anything past it have no prefab.
		if (E_TYPE.Total <= type)
			return null;

		GameObject go = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Booster/" + PREFAB[(int)type], parent);
		if (null != go)
		{
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
		return go;
	}

	public static E_TYPE GetTypeByPrefabName(string prefab)
	{
		int i = Array.IndexOf(PREFAB, prefab);
		// An unknown name maps to Total, which MakeBoosterIcon rejects and Add ignores.
		return 0 > i ? E_TYPE.Total : (E_TYPE)i;
	}

	#region Save
	// booster amounts joined by ','
	public void Load()
	{
		string[] split = GCryptPlayerPrefs.GetString("PItemManager").Split(',');
		for (int i = 0; i < m_cvAmount.Length; ++i)
			m_cvAmount[i].value = i < split.Length ? GValueParse.IntParse(split[i]) : 0;
		changed = false;
	}

	public void Save()
	{
		GCryptPlayerPrefs.SetString("PItemManager", string.Join(",", Array.ConvertAll(m_cvAmount, cv => cv.value)));
		changed = false;
	}
	#endregion
}
