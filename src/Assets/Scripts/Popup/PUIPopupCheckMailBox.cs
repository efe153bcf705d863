/*
 * Popup that registers with the escape stack while enabled and, when closed, runs the event check
 * on a scene object named CheckEvent before hiding itself.
 */
using UnityEngine;


/// <summary>
/// PUIPopupCheckMailBox
/// </summary>
public class PUIPopupCheckMailBox : PUIBase
{
	private GameObject CheckEvent;

	public PUIPopupCheckMailBox() : base()
	{

	}

	override public void Awake()
	{
		base.Awake();
		// Found once by name in Awake. OnClose needs it to exist and to carry a PCheckEvent.
		CheckEvent = GameObject.Find("CheckEvent");
	}

	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
	}

	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClose()
	{
		CheckEvent.GetComponent<PCheckEvent>().CheckEvent();
		gameObject.SetActive(false);
	}
}
