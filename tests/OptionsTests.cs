/*
 * Checks the options sliders: holding an arrow on a selected slider moves its volume, fill and
 * number, stopping at 1 and 100, and both volumes are stored under mVolume and aVolume and read
 * back by Music in the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
    [Fact]
    public void VolumesChangeStopAtOneAndAreKeptForTheMenu()
    {
        Game.Start("Options");
        Game.Keys("F", "RightArrow 0.5");
        Assert.Equal(0.75f, Music.instance.music.volume, 0.02f);
        Assert.Equal(0.75f, Game.Find<Image>("MusicFill").fillAmount, 0.02f);
        Assert.InRange(int.Parse(Game.Find<Text>("MusicVolume").text), 73, 75);
        Game.Keys("RightArrow 1");
        Assert.Equal(1, Game.Find<Image>("MusicFill").fillAmount);
        Assert.Equal("100", Game.Find<Text>("MusicVolume").text);

        // Leaves the music slider, edits the second slider down to about 0.35, then moves to the
        // entry that returns to the menu.
        Game.Keys("F", "RightArrow", "F", "LeftArrow 0.3", "F", "RightArrow", "RightArrow", "F");
        Assert.Equal(1, PlayerPrefs.GetFloat("mVolume", 0));
        Assert.Equal(0.35f, PlayerPrefs.GetFloat("aVolume", 0), 0.02f);
        Engine.Run(2.6f);
        Assert.Equal("MainMenu", Game.Scene);
        Assert.Equal(1, Music.instance.music.volume);
        Assert.Equal(0.35f, Music.instance.sfxVolume, 0.02f);
    }
}
