/*
 * A language popup that registers with PEscapeManager while it is visible, so the escape path can
 * close it through OnClose. ChageLanguage maps a button name to a language name and sets both
 * Localization.language and the user's MyLanguage to it.
 */
using UnityEngine;

public class PUIPopupChangeLanguage : PUIBase
{
    public override void Awake()
    {
        base.Awake();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The string must match the OnClose method name below; the push here is paired with the
        // pop in OnDisable.
        GSingletonMono<PEscapeManager>.Inst.Push(gameObject, "OnClose");
    }

    private void OnDisable()
    {
        GSingletonMono<PEscapeManager>.Inst.Pop(gameObject);

    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    public void ChageLanguage(string nation)
    {
        // A name not listed here changes nothing, and the current language stays as it was.
        switch (nation)
        {
            case "Button-KR":
                Localization.language = "Korean";
                GSingletonMono<PUserManager>.Inst.MyLanguage = "Korean";
                break;
            case "Button-EN":
                Localization.language = "English";
                GSingletonMono<PUserManager>.Inst.MyLanguage = "English";
                break;
            case "Button-CN":
                Localization.language = "Chinese";
                GSingletonMono<PUserManager>.Inst.MyLanguage = "Chinese";
                break;
            case "Button-JP":
                Localization.language = "Japanese";
                GSingletonMono<PUserManager>.Inst.MyLanguage = "Japanese";
                break;
            case "Button-TH":
                Localization.language = "Thai";
                GSingletonMono<PUserManager>.Inst.MyLanguage = "Thai";
                break;
            case "Button-BR":
                Localization.language = "Portuguese";
                GSingletonMono<PUserManager>.Inst.MyLanguage = "Portuguese";
                break;
        }
    }
}
