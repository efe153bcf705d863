/*
 * On click, logs a retention event, opens the roulette popup and asks PTutorialManager for
 * tutorial 1 under the Roulette key.
 */
using UnityEngine;


public class PHudRoulette : PUIBase
{
    public PHudRoulette()
    {
    }

    public void OnClick()
    {
        GSingletonMono<GIgawManager>.Inst.retention("ClickRoulette");
        GSingletonMono<PWorldMapUIManager>.Inst.uiPopupRoulette.gameObject.SetActive(true);
        GSingletonMono<PTutorialManager>.Inst.Show(1, "Roulette");
    }
}
