using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class IntroTests : Game
{
    [Fact]
    public void IntroLoadsGreetsAndStartGoesToTheMap()
    {
        Host.Start();
        Do("wait 3");
        Assert.Equal(1f, GameObject.Find("UI Root (2D)/Intro/Loading Bar").GetComponent<UIProgressBar>().value, 3);
        Assert.Equal(Localization.Get("Intro_Greeting"), Text("UI Root (2D)/Intro/Label (Desc)"));
        Assert.Equal("ver. " + Application.version, Text("UI Root (2D)/Intro/Label (Version)"));
        Assert.True(Active("UI Root (2D)/Intro/Buttons/Button (Start)"));
        Do("click UI Root (2D)/Intro/Buttons/Button (Start)", "wait 1");
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }
}
