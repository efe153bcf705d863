/*
 * Defeat popup for one battle-zone status. Init stores its sequence number and callback and fills
 * the label with a random message, and OnConfirm removes that status from PBattleZoneManager
 * before running the callback.
 */
using UnityEngine;

public class PUIBattleZoneDefeat : PUIBase
{
	public Transform tmNew;

	public UILabel lbMsg;

	private System.Action cbConfirm;

	private int seq = -1;

	public void Init(int seq, PBattleZoneStatus status, System.Action cbConfirm)
	{
		this.seq = seq;
		this.cbConfirm = cbConfirm;

		tmNew.gameObject.SetActive(status.isNew);
		lbMsg.text = GSingletonMono<PCsvManager>.Inst.csvBattlezoneMsg.GetRandomMsg(false, status.csvMsgSeq);
	}

	public void OnConfirm()
	{
		GSingletonMono<PBattleZoneManager>.Inst.RemoveStatus(seq);

		if (null != cbConfirm)
		{
			cbConfirm();
		}
	}
}
