/*
 * Opens the options popup when the HUD option button is clicked.
 */
using UnityEngine;

public class PHudOption : PUIBase
{
    public void OnClick()
    {
        GSingletonMono<PUIManager>.Inst.uiPopupOption.gameObject.SetActive(true);
    }
}
