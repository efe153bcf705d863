/*
 * Popup class that adds only a constructor to PUIBase.
 */
using UnityEngine;


/// <summary>
/// PUIPopupInputCoupon
/// </summary>
public class PUIPopupInputCoupon : PUIBase
{
	public PUIPopupInputCoupon() : base()
	{

	}

}
