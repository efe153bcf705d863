/*
 * Shows one battle-zone win entry: Init fills the new badge, a random message, a booster icon and
 * the count from a PBattleZoneStatus, then OnReceive turns that entry into mail and retires the
 * status, and Term returns the icon to the pool.
 */
using System;
using UnityEngine;

public class PUIBattleZoneWin : PUIBase {
	public UILabel lbMsg;
	public UILabel lbCount;
	public Transform tmNew;
	public Transform tmIcon;

	GameObject goIcon;

	System.Action cbConfirm;

	PBattleZoneStatus status = null;

	int seq = -1;

	public void Init(int seq,PBattleZoneStatus status, System.Action cbConfirm) {
		this.seq = seq;
		this.status = status;
		this.cbConfirm = cbConfirm;

		tmNew.gameObject.SetActive(status.isNew);
		lbMsg.text = GSingletonMono<PCsvManager>.Inst.csvBattlezoneMsg.GetRandomMsg(true,status.csvMsgSeq);

		goIcon = PItemManager.MakeBoosterIcon(status.type, tmIcon);

		lbCount.text = status.count.ToString();
	}

	public void Term() {
		GSingletonMono<GPoolManager>.Inst.Delete(goIcon);
		goIcon = null;
	}
	/// <summary>
	/// Init must run first, because status and seq come from it; the status is removed by seq
	/// before the callback runs.
	/// </summary>
	public void OnReceive() {
		//메일 쏘기
		GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_BATTLEZONE, status.type, status.count, 0);

		//퀘스트카운트
		GSingletonMono<PQuestManager>.Inst.AddCount("Contents", "BattleZone", 1);

		GSingletonMono<PWorldMapUIManager>.Inst.uiPopupCheckMailBox.gameObject.SetActive(true);


		//시퀀스 넘버 정리.
		GSingletonMono<PBattleZoneManager>.Inst.RemoveStatus(seq);

		if (cbConfirm != null) cbConfirm();
	}


}
