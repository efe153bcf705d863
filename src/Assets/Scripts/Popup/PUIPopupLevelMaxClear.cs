/*
 * Popup that only hides itself when its confirm button is pressed.
 */
using UnityEngine;

public class PUIPopupLevelMaxClear : PUIBase {
    public void OnConfirm() {
        this.gameObject.SetActive(false);
    }
}
