using UnityEngine;

public class IntroUIManager : GSingletonMono<IntroUIManager>
{
	public PUIPopupChangeLanguage uiChangeLanguage;

	// the language popup, kept as a child: the intro and the options popup open it
	public override void Awake()
	{
		base.Awake();

		GameObject prefab = Resources.Load("Prefabs/UI/Popup (Change Language)") as GameObject;
		// Instantiate copies the active flag, so the popup's copy starts hidden. This also
		// deactivates the loaded prefab itself.
		prefab.SetActive(false);
		GameObject go = Instantiate(prefab, transform);
		go.name = "Popup (Change Language)";
		uiChangeLanguage = go.GetComponent<PUIPopupChangeLanguage>();
	}
}
