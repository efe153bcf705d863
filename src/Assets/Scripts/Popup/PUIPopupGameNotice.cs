/*
 * Notice popup that shows a banner ad while open and puts the app version into its title. Escape
 * or close hides the banner and the popup, and two buttons open external web pages.
 */
using UnityEngine;

public class PUIPopupGameNotice : PUIBase
{
    public UILabel updateTile;

    public PUIPopupGameNotice() : base()
    {
    }

	public void OnClose()
	{
        GSingletonMono<GAdmobManager>.Inst.HideBanner();
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");

        // The localized title is a format string whose {0} is replaced by Application.version.
        updateTile.text = string.Format(Localization.Get("GameNotice1_Title"),Application.version);

        GSingletonMono<GAdmobManager>.Inst.ShowBanner();

    }
    public void OpenFBDevNote()
    {
        Application.OpenURL("https://devnote.example/groups/game-dev-note/");
    }

    public void OpenFBPage()
    {
        Application.OpenURL("https://devnote.example/pages/game/posts/");
    }

}
