/*
 * Step-by-step tutorial: the step setter hides the old step object and shows the new one, ignoring
 * out-of-range indexes. Start opens step 0, and Next advances until the last step, then shows the
 * confirm object.
 */
using UnityEngine;

public class PUIPopupTutorial : PUIBase
{
	public GameObject[] goStep;
	public GameObject goConfirm;

	/// <summary>
	/// -1 so that setting step to 0 in Start counts as a change.
	/// </summary>
	private int m_nStep = -1;
	public int step {
		get {
			return m_nStep;
		}

		set {
			if (m_nStep != value) {
				if (0 <= m_nStep && goStep.Length > m_nStep) {
					goStep[m_nStep].SetActive(false);
				}

				m_nStep = value;

				if (0 <= m_nStep && goStep.Length > m_nStep) {
					goStep[m_nStep].SetActive(true);
				}
			}
		}
	}

	void Start() {
		step = 0;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClickSkip");
	}

	void OnDisable()
	{
		GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
	}

	public void OnClickNext() {
		if (goStep.Length - 1 > m_nStep) {
			step++;
		}
		else {
			goConfirm.SetActive(true);
		}
	}

	public void OnClickSkip() {
		gameObject.SetActive(false);
	}

	public void OnClickConfirm() {
		gameObject.SetActive(false);
	}
}
