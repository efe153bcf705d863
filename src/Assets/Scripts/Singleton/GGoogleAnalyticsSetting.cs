/*
 * Component holding one inspector-assignable Object field and an empty Awake.
 */
using UnityEngine;

public class GGoogleAnalyticsSetting : MonoBehaviour {
    	public Object GAv4 = null;

	public void Awake() {
	}
}
