/*
 * Drives the Tutorial scene through its goals: reading steles, casting the water spell, taking the
 * key and opening the door to the credits. Read and Progress are shared steps. Read walks to one
 * of six stele positions and presses F through the text. Progress opens the pause panel just long
 * enough to read ProgressStat. The progress values traced here add up: the key gives 10 %, each
 * fully read pair of steles gives 30 %, and the key plus all three pairs shows Completed instead
 * of a number.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class GoalTests
{
    /// <summary>
    /// X positions of the six steles, read as pairs: (9, 11), (21, 23) and (34, 36); reading
    /// indices 0 and 1 fills Gauge1.
    /// </summary>
    static readonly float[] Steles = { 9, 11, 21, 23, 34, 36 };

    static void Read(int stele)
    {
        Put(Steles[stele]);
        // Three F presses open the text and step through both of its lines until the box closes,
        // as the first test checks one press at a time; the waits let the player settle before
        // reading and the gauge react afterwards.
        Game.Keys("0.1", "F", "F", "F", "0.5");
    }

    static string Progress()
    {
        // Space opens and then closes the pause panel, so the caller is left unpaused with time
        // running.
        Game.Keys("Space");
        string text = Game.Find<Text>("ProgressStat").text;
        Game.Keys("Space");
        return text;
    }

    static GameObject[] Totems() => Engine.Objects.Where(go => go.name == "WaterTotem(Clone)").ToArray();

    [Fact]
    public void FReadsASteleLineByLineWhileTimeStopsAndAReadPairFillsItsGauge()
    {
        Game.Start("Tutorial");
        Put(11);
        Engine.Run(0.1f);
        Assert.NotNull(GameObject.Find("Stele2F"));
        Game.Keys("F");
        Assert.Null(GameObject.Find("Stele2F"));
        Assert.Equal(TextImporter.Instance.textLine[3], Game.Find<Text>("Text").text);
        Assert.Equal(0, Time.timeScale);
        // While the text is open time is stopped, so holding RightArrow leaves the player at x 11.
        Game.Keys("RightArrow 0.5");
        Assert.Equal(11, Player.transform.position.x, 0.001f);
        Game.Keys("F");
        Assert.Equal(TextImporter.Instance.textLine[4], Game.Find<Text>("Text").text);
        Game.Keys("F");
        Assert.Null(GameObject.Find("TextBox"));
        Assert.False(Player.isReading);
        Assert.Equal(1, Game.Find<TextStarter>("Stele2").readed);
        // One stele alone does not count: progress stays at 0 % until its partner is read too.
        Assert.Equal("0 %", Progress());

        Engine.Run(0.5f);
        Assert.NotNull(GameObject.Find("Stele1Unread"));
        Read(0);
        Assert.Null(GameObject.Find("Stele1Unread"));
        Engine.Run(1);
        Assert.Equal(1, Game.Find<Image>("Gauge1").fillAmount);
        Assert.Equal(1, Player.readed);
        Assert.Equal("30 %", Progress());
    }

    [Fact]
    public void OnlyTheReadSkillDealerLetsAMakeTotems()
    {
        Game.Start("Tutorial");
        Game.Keys("A", "0.5");
        Assert.Empty(Totems());
        Assert.Equal(100, Player.mana);
        Read(1);
        // waterSpellMax stays 0 after index 1 and becomes 2 only once index 0 has also been read.
        Assert.Equal(0, Player.waterSpellMax);
        Read(0);
        Assert.Equal(2, Player.waterSpellMax);
        Game.Keys("A");
        Assert.Single(Totems());
    }

    [Fact]
    public void WaterSpellCostsManaGivesTheWaterPassiveAndKeepsTwoTotems()
    {
        Game.Start("Tutorial");
        Player.waterSpellMax = 2;
        Game.Keys("A");
        var first = Totems().Single();
        Assert.Equal(0.5f, first.transform.position.x, 0.01f);
        // Starting from 100, one cast leaves between 70 and 72 mana.
        Assert.InRange(Player.mana, 70, 72);
        Assert.Equal(ElementType.eau, Player.ElementPassive);
        Assert.Equal(0.498f, Player.regen, 0.001f);
        Game.Keys("Space");
        Assert.Equal("Eau : Regen x2", Game.Find<Text>("PassiveStat").text);
        Game.Keys("Space");

        var camera = Caméra.Instance.transform;
        bool shaken = false;
        // The totem falls and shakes the camera within these 40 frames; one frame with the camera
        // off x 0 is enough to pass.
        for (int i = 0; i < 40; i++)
        {
            Engine.Frame();
            shaken |= camera.position.x != 0;
        }
        Assert.True(shaken);
        Assert.Equal(0.25f, first.transform.position.y, 0.01f);
        Engine.Run(0.8f);
        Assert.True(first.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(0, camera.position.x);

        // A third cast while two totems exist removes the oldest, so the count stays at two.
        Game.Keys("A", "1", "A", "0.1");
        Assert.True(first == null);
        Assert.Equal(2, Totems().Length);
        Assert.Equal(2, Player.WSpells.Count);
        Engine.Run(8);
        Assert.Equal(ElementType.neutre, Player.ElementPassive);
    }

    [Fact]
    public void KeyIsTakenOnTouchRisesFadesAndGoesAndTheKeyholeRuns()
    {
        Game.Start("Tutorial");
        var keyhole = Game.Find<Animator>("Keyhole");
        Engine.Frame();
        Assert.False(keyhole.enabled);
        var sprite = Game.Find<SpriteRenderer>("Key");
        Put(26);
        for (int i = 0; i < 13; i++)
        {
            Engine.Frame();
            Assert.Equal((1f, 0.8f, 0.2f), (sprite.color.r, sprite.color.g, sprite.color.b));
        }
        Assert.True(Player.key);
        Assert.True(sprite.GetComponent<AudioSource>().isPlaying);
        Assert.InRange(sprite.color.a, 0.2f, 0.3f);
        Assert.True(sprite.transform.position.y > 0.5f);
        Engine.Run(0.3f);
        Assert.True(sprite == null);
        Assert.True(keyhole.enabled);
        Assert.Equal("10 %", Progress());
    }

    [Fact]
    public void DoorHintsUntilKeyAndStelesThenOpensWithFAndLeadsToTheCredits()
    {
        Game.Start("Tutorial");
        // Without the key the door shows textLine[13]; after the key and all six steles it shows
        // no text and needs two F presses before the loading screen appears.
        Put(40);
        Engine.Run(0.1f);
        Assert.Equal(TextImporter.Instance.textLine[13], Game.Find<Text>("Text").text);
        Put(26);
        Engine.Run(0.6f);
        for (int i = 0; i < 6; i++)
            Read(i);
        Engine.Run(1);
        Assert.Equal("Completed", Progress());
        Put(40);
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("TextBox"));
        Game.Keys("F");
        Assert.Null(GameObject.Find("LoadingScreen"));
        Game.Keys("F");
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        Engine.Run(2.6f);
        Assert.Equal("Thanks", Game.Scene);
    }
}
