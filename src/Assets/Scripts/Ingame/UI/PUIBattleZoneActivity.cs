/*
 * Mirrors PBattleZoneManager's activity as a row of bars: FixedUpdate polls the value and calls
 * SetValue only when it differs from the cached one.
 */
using UnityEngine;
using System.Collections.Generic;
public class PUIBattleZoneActivity : PUIBase
{
	public List<GameObject> listBar = new List<GameObject>();

	private int cacheActivity = -1;

	public void SetValue(int _val)
	{
		int maxValue = 5;
		// Clamped to 0..5, so 7 lights bars 0-4, and any bars past the fifth always stay off.
		int value = Mathf.Min(maxValue, Mathf.Max(0, _val));

		for (int e = 0; e < listBar.Count; e++)
		{
			if (value > e)
			{
				listBar[e].SetActive(true);
			}
			else
			{
				listBar[e].SetActive(false);
			}
		}
	}

	void FixedUpdate()
	{
		if (cacheActivity == GSingletonMono<PBattleZoneManager>.Inst.activity)
		{
			return;
		}

		cacheActivity = GSingletonMono<PBattleZoneManager>.Inst.activity;
		SetValue(cacheActivity);
	}
}
