/*
 * Steps through the intro and credits text with F, checking textLine indices on the Text label and
 * sprite alpha for fades. The waits placed between key presses cover each fade before the next
 * line is checked. The intro ends by loading Tutorial while the same Music instance carries over.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    static void Shows(int line) => Assert.Equal(TextImporter.Instance.textLine[line], Game.Find<Text>("Text").text);

    static float Alpha(string name) => Game.Find<SpriteRenderer>(name).color.a;

    [Fact]
    public void IntroStepsOnWithFAndFadesThenLoadsTheTutorialWithItsMusic()
    {
        Game.Start("GameIntro");
        var music = Music.instance;
        Shows(0);
        Game.Keys("F", "F");
        Shows(2);
        Game.Keys("F", "1.1");
        Shows(3);
        Assert.All(new[] { "BGemme", "RGemme", "GGemme", "OGemme" }, gem => Assert.True(Alpha(gem) >= 1));
        Game.Keys("F", "0.1");
        Shows(4);
        Assert.True(Game.Find<Animator>("BGemme").enabled);
        Game.Keys("F", "1.1");
        Shows(5);
        Assert.True(Alpha("AllBlock") >= 1);
        Game.Keys("F", "0.1");
        Shows(6);
        Game.Keys("F", "2.2");
        Shows(7);
        // Text 7 appears only after the block and the blue gem have faded out and the guardians
        // have faded in, which the 2.2 s wait covers.
        Assert.True(Alpha("AllBlock") <= 0 && Alpha("BGemme") <= 0);
        Assert.True(Alpha("AllGuardians") >= 1);
        Game.Keys("F");
        Shows(8);
        Game.Keys("F", "1.8");
        Shows(9);
        // Guardian alpha ends below zero, so this check is strict.
        Assert.True(Alpha("AllGuardians") < 0);
        Assert.True(Alpha("KiraDead") >= 1);
        Game.Keys("F", "F", "0.1");
        Shows(11);
        Assert.True(Game.Find<Animator>("KiraDead").enabled);
        Game.Keys("F", "F", "F");
        Shows(14);
        Game.Keys("F", "1.1");
        Assert.True(Alpha("KiraDead") <= 0);
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        Engine.Run(3.6f);
        Assert.Equal("Tutorial", Game.Scene);
        Assert.Same(music, Music.instance);
        Assert.True(music != null);
    }

    [Fact]
    public void NewGameLoadsTheIntro()
    {
        Game.Start("MainMenu");
        Game.Keys("F");
        Engine.Run(3.6f);
        Assert.Equal("GameIntro", Game.Scene);
    }

    [Fact]
    public void CreditsMoveOnWithFThenOnlyHideFAndEscapeGoesToTheMenu()
    {
        Game.Start("Thanks");
        Shows(0);
        // After textLine[3], F no longer advances the text; it only hides the F prompt, and Escape
        // is the way back to the menu.
        Game.Keys("F", "F", "F");
        Shows(3);
        Assert.True(Game.Find<Image>("F").enabled);
        Game.Keys("F");
        Shows(3);
        Assert.False(Game.Find<Image>("F").enabled);
        Game.Keys("Escape");
        Engine.Run(3.6f);
        Assert.Equal("MainMenu", Game.Scene);
    }
}
