/*
 * Starts from the intro: its loading, greeting and version text, the game-services callbacks,
 * Start into the map, and the language popup whose choice the later texts and a restarted game
 * use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class IntroTests : Game
{
    const string Lang = "IntroUIManager/Popup (Change Language)";

    [Fact]
    public void IntroLoadsGreetsAndStartGoesToTheMap()
    {
        Host.Start();
        Do("wait 3");
        // After three seconds the loading bar is full, compared to three decimals.
        Assert.Equal(1f, GameObject.Find("UI Root (2D)/Intro/Loading Bar").GetComponent<UIProgressBar>().value, 3);
        Assert.Equal(Localization.Get("Intro_Greeting"), Text("UI Root (2D)/Intro/Label (Desc)"));
        Assert.Equal("ver. " + Application.version, Text("UI Root (2D)/Intro/Label (Version)"));
        Assert.True(Active("UI Root (2D)/Intro/Buttons/Button (Start)"));

        // a loaded achievement is found from the load's callback; a login answers once, its time-out coming after
        GVBGameServicesManager services = Inst<GVBGameServicesManager>();
        services.ReportProgressWithGlobalID("Level10", 1, null);
        VoxelBusters.NativePlugins.Achievement found = null;
        // The test reads found right after this call, so the callback has already run; the
        // reported progress of 1 reads back as 100 percent.
        services.LoadAchievements(error => found = services.FindAchievement("Level10"));
        Assert.Equal(100, found.PercentageCompleted);
        int answers = 0;
        services.Login((success, error) => ++answers, 10);
        // The time-out arrives after the login has answered, and the callback is not called again.
        services.SendMessage("OnLoginTimeOut");
        Assert.Equal(1, answers);
        Do("click UI Root (2D)/Intro/Buttons/Button (Start)", "wait 1");
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LanguageChosenOnTheIntroIsUsedByTheTextsThatFollow()
    {
        Host.Start();
        Do("wait 3", "click UI Root (2D)/Intro/Buttons/Button (Language)", "click " + Lang + "/Button-KR", "key Escape");
        Assert.False(Active(Lang));
        Assert.Equal("Korean", Inst<PUserManager>().MyLanguage);
        Do("click UI Root (2D)/Intro/Buttons/Button (Start)", "wait 2",
            "click UI Root (2D)/Map-1(Clone)/Panel_LevelNode/Location/Theme1/Stage-1 OnClickStage");
        // The level popup on the map is already in Korean.
        Assert.Equal("레벨 1", Text("PWorldMapUIManager/Popup (Level)/Animation/Label (Level)"));
    }

    // the options popup opens the same popup; the choice is kept with the saved game
    [Fact]
    public void LanguageFromTheOptionsIsKeptAcrossARestart()
    {
        StartMap();
        Do("open PWorldMapUIManager/Popup (App Option)", "click PWorldMapUIManager/Popup (App Option)/Button (Language)",
            "click " + Lang + "/Button-JP", "click " + Lang + "/Button (Close)", "wait 1");
        // NewRun keeps the PlayerPrefs, so the restarted intro reads the Japanese choice from the
        // saved game.
        NewRun();
        Host.Start();
        Do("wait 3");
        Assert.Equal("Japanese", Inst<PUserManager>().MyLanguage);
        Assert.Equal("Piece Zombieへようこそ！", Text("UI Root (2D)/Intro/Label (Desc)"));
    }
}
