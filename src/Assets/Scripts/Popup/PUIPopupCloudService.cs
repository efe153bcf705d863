/*
 * Status popup for a cloud load or save. Setting type picks the message text, and setting state
 * shows exactly one of the proceed, fail and success objects. Both setters ignore a repeat of the
 * current value. Both fields start at Total, so the first real assignment always takes effect. OK
 * closes the popup, and after a successful load it resets and reinitialises the world map. Retry
 * closes it and reruns the same operation through the options popup.
 */
using UnityEngine;


/// <summary>
/// PUIPopupCloudService
/// </summary>
public class PUIPopupCloudService : PUIBase
{
	public enum E_TYPE
	{
		Load,
		Save,

		Total
	}

	public enum E_STATE
	{
		Proceed,
		Fail,
		Success,

		Total
	}

	public UILabel			uiLabelMsg = null;
	public GameObject		goProceed = null;
	public GameObject		goCloudFail = null;
	public GameObject		goCloudSuccess = null;

	/// <summary>
	/// Total acts as the unset value. A Total type leaves the label as it is, and a Total state
	/// leaves all three objects as they are.
	/// </summary>
	private E_TYPE			m_eType		= E_TYPE.Total;
	private E_STATE			m_eState	= E_STATE.Total;



	public E_TYPE type
	{
		get
		{
			return m_eType;
		}
		set
		{
			// Because of this early return, assigning the current type again does not refresh the
			// label, for example after a language change.
			if (m_eType == value)
				return;

			m_eType = value;
			switch (m_eType)
			{
			case E_TYPE.Load:
				uiLabelMsg.text = Localization.Get("Cloud_load");
				break;

			case E_TYPE.Save:
				uiLabelMsg.text = Localization.Get("Cloud_save");
				break;

			default:
				break;
			}
		}
	}

	public E_STATE state
	{
		set
		{
			if (m_eState == value)
				return;

			m_eState = value;
			switch (m_eState)
			{
			case E_STATE.Proceed:
				goProceed.SetActive(true);
				goCloudFail.SetActive(false);
				goCloudSuccess.SetActive(false);
				break;

			case E_STATE.Fail:
				goProceed.SetActive(false);
				goCloudFail.SetActive(true);
				goCloudSuccess.SetActive(false);
				break;

			case E_STATE.Success:
				goProceed.SetActive(false);
				goCloudFail.SetActive(false);
				goCloudSuccess.SetActive(true);
				break;

			default:
				break;
			}
		}
	}


	public override void OnEnable()
	{
		base.OnEnable();

		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickOK");
	}

	private void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClickOK()
	{
		gameObject.SetActive(false);
		// Only a successful load rebuilds the world map, with Reset before Init. A save, or any
		// failure, only closes the popup.
		if (m_eState == E_STATE.Success &&
			m_eType == E_TYPE.Load)
		{
			GSingletonMono<PWorldMapManager>.Inst.Reset();
			GSingletonMono<PWorldMapManager>.Inst.Init();
		}
	}

	public void OnClickRetry()
	{
		gameObject.SetActive(false);
		// Retries whichever operation this popup was last set to; a Total type just closes it.
		switch (m_eType)
		{
		case E_TYPE.Load:
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupAppOption.LoadCloud();
			break;

		case E_TYPE.Save:
			GSingletonMono<PWorldMapUIManager>.Inst.uiPopupAppOption.SaveCloud();
			break;

		default:
			break;
		}
	}
}
