/*
 * Checks the main menu's four entries and the scene loads they start, watched through the Selected
 * images, the Text label, the LoadingScreen object and Game.Scene. Every load passes through the
 * loading screen, so the tests advance time with Engine.Run before checking the new scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Index of the enabled Selected image, or -1 from FindIndex when none is enabled.
    /// </summary>
    static int Selected() => System.Array.FindIndex(new[] { 0, 1, 2, 3 }, i => Game.Find<Image>("Selected" + i).enabled);

    [Fact]
    public void ArrowsMoveTheSelectionAndTheTextAndWrap()
    {
        Game.Start("MainMenu");
        Game.Keys("RightArrow", "RightArrow");
        Assert.Equal(2, Selected());
        Assert.Equal("Options", Game.Find<Text>("Text").text);
        // Three left presses from entry 2 pass through 1 and 0 and then wrap around to 3.
        Game.Keys("LeftArrow", "LeftArrow", "LeftArrow");
        Assert.Equal(3, Selected());
        Assert.Equal("Quitter", Game.Find<Text>("Text").text);
    }

    [Fact]
    public void OptionsEntryLoadsOptionsThroughTheLoadingScreen()
    {
        Game.Start("MainMenu");
        var music = Music.instance;
        Game.Keys("RightArrow", "RightArrow", "F");
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        // At 2 s the bar is still under half and the old Music is alive; it is gone by 2.4 s, and
        // the scene switches between 3.3 and 3.6 s.
        Engine.Run(2);
        Assert.True(Game.Find<Image>("LoadingBar").fillAmount < 0.5f);
        Assert.True(music != null);
        Engine.Run(0.4f);
        Assert.True(music == null);
        Engine.Run(0.9f);
        Assert.Equal("MainMenu", Game.Scene);
        Engine.Run(0.3f);
        Assert.Equal("Options", Game.Scene);
    }

    [Fact]
    public void QuitStopsTheLoop()
    {
        Game.Start("MainMenu");
        Game.Keys("LeftArrow", "F");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SceneStartsBlackAndIsClearTwoSecondsLater()
    {
        Game.Start("Options");
        Assert.True(Game.Find<Image>("FadeManager").color.a > 0.95f);
        Engine.Run(2.1f);
        Assert.Equal(0, Game.Find<Image>("FadeManager").color.a);
    }

    [Fact]
    public void ContinueLoadsTheIntroUntilALevelIsReachedThenThatLevel()
    {
        Game.Start("MainMenu");
        Game.Keys("RightArrow", "F");
        Engine.Run(3.6f);
        Assert.Equal("GameIntro", Game.Scene);

        // One frame spent in Tutorial is enough for Continue to load Tutorial instead of the
        // intro.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Tutorial");
        Engine.Frame();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Game.Keys("RightArrow", "F");
        Engine.Run(3.6f);
        Assert.Equal("Tutorial", Game.Scene);
    }
}
