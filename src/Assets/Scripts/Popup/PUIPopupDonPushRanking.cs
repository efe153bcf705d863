/*
 * Popup class that adds only a constructor to PUIBase.
 */
using UnityEngine;


/// <summary>
/// PUIPopupDonPushRanking
/// </summary>
public class PUIPopupDonPushRanking : PUIBase
{
	public PUIPopupDonPushRanking() : base()
	{

	}

}
