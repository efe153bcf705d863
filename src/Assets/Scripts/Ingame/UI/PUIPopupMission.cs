/*
 * Shows a level's mission icons before play. Create counts the map's missions up to the first
 * Empty, picks the scene path for that count, and fills each slot with a pooled icon and its
 * target count. When the child PAnimationEvent reports its end, OnEndAnimation returns the icons
 * to the pool and hides the popup.
 */
using UnityEngine;

public class PUIPopupMission : PUIBase
{
	private GameObject[] sprMissions;
	private PAnimationEvent aniEvent;

	public override void Awake()
	{
		base.Awake();
		this.aniEvent = base.GetComponentInChildren<PAnimationEvent>();
		this.aniEvent.cbEnd = new System.Action(this.OnEndAnimation);
	}
	public void OnEndAnimation()
	{
		// Relies on Create having run first, since sprMissions is allocated only there; slots
		// where Make failed stay null and are skipped.
		for (int i = 0; i < this.sprMissions.Length; i++)
		{
			if (null != this.sprMissions[i])
			{
				GSingletonMono<GPoolManager>.Inst.Delete(this.sprMissions[i]);
			}
		}
		base.gameObject.SetActive(false);
	}

	public void Create()
	{
		EMission[] missionType = GSingletonMono<PBlockManager>.Inst.map.missionType;
		int[] missionCnt = GSingletonMono<PBlockManager>.Inst.map.missionCnt;

		int missionCount = 0;
		for (int i = 0; i < missionType.Length; i++)
		{
			if (EMission.Empty == missionType[i])
			{
				// The first Empty ends the list, so [A, B, Empty, C] counts as 2.
				break;
			}
			missionCount++;
		}
		// With 2 missions the icons are looked up as .../Mission-2/MissionIcon-2-0 and -1.
		string holderPath = string.Format("Animation/Mission Location/Mission-{0}/MissionIcon-{0}-", missionCount);
		string labelPath = string.Format("Animation/Mission Location/Mission-{0}/Label (Mission)-{0}-", missionCount);

		this.sprMissions = new GameObject[missionCount];

		base.gameObject.SetActive(true);

		for (int i = 0; i < missionCount; i++)
		{
			Transform tmHolder = GameObject.Find(string.Format("{0}{1}", holderPath, i)).transform;
			// The count label is filled only when an icon was placed.
			if (Make(i, tmHolder, missionType[i]))
			{
				GameObject goLabel = GameObject.Find(string.Format("{0}{1}", labelPath, i));
				UILabel lbValue = goLabel.GetComponent<UILabel>();
				lbValue.text = missionCnt[i].ToString();
			}
		}
	}

	private bool Make(int pos, Transform holder, EMission mission)
	{
		string prefab = PHudMission.GetMissionPrefabName(mission);

		if (string.IsNullOrEmpty(prefab))
		{
			return false;
		}

		GameObject go = GSingletonMono<GPoolManager>.Inst.Add(prefab, holder);
		if (null == go)
		{
			Debug.LogError(string.Format("PUIPopupMission:Make() pos={0},type={1} not found prefab", pos, mission));
			return false;
		}

		Transform tm = go.transform;
		tm.parent		 = holder;
		tm.localPosition = Vector3.zero;
		tm.localScale	 = Vector3.one;
		go.SetActive(true);

		this.sprMissions[pos] = go;
		return true;
	}
}
