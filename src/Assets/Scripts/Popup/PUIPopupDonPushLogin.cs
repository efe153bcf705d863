/*
 * Popup class that adds only a constructor to PUIBase.
 */
using UnityEngine;


/// <summary>
/// PUIPopupDonPushLogin
/// </summary>
public class PUIPopupDonPushLogin : PUIBase
{
	public PUIPopupDonPushLogin() : base()
	{

	}

}
