using UnityEngine;

/// <summary>
/// <see cref="PWorldMapUIManager"/>
/// </summary>
public class PUIPopupWrongCouponNumber : PUIBase
{
	// == Inspector Data ==
	public UILabel    uiLableMsg       = null;

	// == Private Data ==
	// Life Cycl...
#region Private Methods...
	// Use this for initialization. Called by Unity Event Function.

    public override void OnEnable()
	{
		base.OnEnable();
		// Back/escape is routed to OnClickClose while the popup is open. OnDisable pops the entry
		// again.
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickClose");
	}
	
	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	// Event Function
	public void OnClickClose()
	{
		this.gameObject.SetActive(false);
	}
#endregion Private Methods...

}
