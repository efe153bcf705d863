/*
 * Shows a floating score number. Create spawns the score animation through PFXAnimation under the
 * given parent, finds the PFXScore on that object or one of its parents, and writes the value into
 * the label; a value of zero spawns nothing and returns null.
 */
using UnityEngine;

public class PFXScore : MonoBehaviour {
	//--------------------------------------------------------------------------------------------------------
	public static PFXScore Create(Transform tmParent, int nValue)
    {
        // 0 일 경우 무시함
        if (0 == nValue)
            return null;
        //--------------------------------------------------
        PFXAnimation fxAnimation = PFXAnimation.Create("Prefabs/Fx/Block/Fx-Score", tmParent, null, 0);
        PFXScore fx = fxAnimation.GetComponentInParent<PFXScore>();
        //--------------------------------------------------
        fx.uiLabelValue.text = nValue.ToString("N0");
        fx.gameObject.SetActive(true);
        //--------------------------------------------------
        return fx;
    }
    //--------------------------------------------------------------------------------------------------------
    public UILabel uiLabelValue;
    
}
