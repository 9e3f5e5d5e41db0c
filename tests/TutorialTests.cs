/*
 * Exercises movement, fall damage, regeneration, the camera, the pause menu, level reloads and
 * scenery that reacts to the player, all in the Tutorial scene. Tests place the player with Put,
 * hold keys for the seconds written after their names, and read fields on Player and on scene
 * objects found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class TutorialTests
{
    [Fact]
    public void ArrowsWalkAtMoveSpeedAndTurnThePlayer()
    {
        Game.Start("Tutorial");
        Game.Keys("RightArrow 2");
        // Held for 2 s, the player ends 2 × moveSpeed from x 0.
        Assert.Equal(2 * Player.moveSpeed, Player.transform.position.x, 0.05f);
        Assert.True(Player.transform.localScale.x > 0);
        Game.Keys("LeftArrow");
        Assert.True(Player.transform.localScale.x < 0);
    }

    [Fact]
    public void UpArrowJumpsAndLandsDownArrowCrouchesAndRegainsFaster()
    {
        Game.Start("Tutorial");
        Game.Keys("UpArrow", "0.1");
        Assert.True(Player.transform.position.y > 0.35f);
        Assert.False(Player.OnGround);
        Engine.Run(1);
        Assert.True(Player.OnGround);
        Assert.Equal(0.25f, Player.transform.position.y, 0.01f);

        Player.mana = 50;
        Engine.Run(2);
        float standing = Player.mana - 50;
        Player.mana = 50;
        // While crouching, the player stays at x 0 despite RightArrow and must regain over 1.5
        // times the standing gain in the same 2 s.
        Game.Keys("DownArrow RightArrow 2");
        Assert.True(Player.mana - 50 > 1.5f * standing);
        Assert.Equal(0, Player.transform.position.x, 0.05f);
    }

    [Fact]
    public void OnlyAFallOverPointEightSecondsCostsFallingTimePlusFifteen()
    {
        Game.Start("Tutorial");
        // From y 2 the fall costs nothing; from y 6 it lasts over 0.8 s and costs 15 plus its
        // length in seconds.
        Put(0, 2);
        Engine.Run(1);
        Assert.Equal(100, Player.pv);
        Put(0, 6);
        Engine.Run(1.5f);
        // 5.75 units fall in 1.08 s.
        Assert.InRange(100 - Player.pv, 15.4f, 16.4f);
    }

    [Fact]
    public void ManaThenPvRegainAndTheirImagesFollow()
    {
        Game.Start("Tutorial");
        // One tick a second each: at once and after one second.
        Player.mana = 50;
        Engine.Run(1.5f);
        // Mana gains 4 × regen per tick, while pv gains regen per tick and is checked with mana
        // set back to 100.
        Assert.Equal(50 + 2 * 4 * Player.regen, Player.mana, 0.001f);
        Assert.InRange(Game.Find<Image>("Mana").fillAmount, 0.5f, 0.6f);
        Player.mana = 100;
        Player.pv = 50;
        Engine.Run(1.5f);
        Assert.Equal(50 + 2 * Player.regen, Player.pv, 0.001f);
        Assert.InRange(Game.Find<Image>("Pv").fillAmount, 0.5f, 0.8f);
    }

    [Fact]
    public void CameraKeepsSixteenByNineFollowsWithinBoundsAndShakes()
    {
        Game.Start("Tutorial");
        // 1440×1080 is 4:3, so a 16:9 view is 1440 × 9 / 16 = 810 high, 0.75 of the screen, with
        // 0.125 bars above and below; 2560×1080 gives 1920 wide, 0.75, with 0.125 bars at the
        // sides.
        Screen.SetResolution(1440, 1080, true);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Tutorial");
        Engine.Frame();
        var rect = Game.Find<Camera>("Camera").rect;
        Assert.Equal((0f, 0.125f, 1f, 0.75f), (rect.x, rect.y, rect.width, rect.height));
        Screen.SetResolution(2560, 1080, true);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Tutorial");
        Engine.Frame();
        rect = Game.Find<Camera>("Camera").rect;
        Assert.Equal((0.125f, 0f, 0.75f, 1f), (rect.x, rect.y, rect.width, rect.height));

        var camera = Caméra.Instance.transform;
        Game.Keys("RightArrow 2");
        // The camera follows the player's x at a fixed y of 1, and it stops at x 0 when the player
        // walks further left.
        Assert.Equal((Player.transform.position.x, 1f), (camera.position.x, camera.position.y));
        Game.Keys("LeftArrow 3");
        Assert.Equal(0, camera.position.x);
        Caméra.Instance.ShakeCamera(1, 0.3f);
        Engine.Run(0.1f);
        Assert.NotEqual((0f, 1f), (camera.position.x, camera.position.y));
        Engine.Run(0.3f);
        Assert.Equal((0f, 1f), (camera.position.x, camera.position.y));
    }

    static string Stat(string name) => Game.Find<Text>(name + "Stat").text;

    [Fact]
    public void SpaceStopsTimeArrowsWrapAndContinueResumes()
    {
        Game.Start("Tutorial");
        Game.Keys("Space");
        // Values set while paused show without decimals after one frame: 50.4 as 50 and 60.2 as
        // 60.
        Player.pv = 50.4f;
        Player.mana = 60.2f;
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal(("50", "60", "100", "0 %", "Neutre : Pas de bonus"), (Stat("Pv"), Stat("Mana"), Stat("Attack"), Stat("Progress"), Stat("Passive")));
        Game.Keys("RightArrow 1");
        Assert.Equal(0, Player.transform.position.x, 0.001f);
        // Five down presses from entry 0 wrap back to 0, so the pause menu has five entries; one
        // up press from 0 wraps to 4.
        Game.Keys("DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow");
        Assert.True(Game.Find<Image>("PauseSelected0").enabled);
        Game.Keys("UpArrow");
        Assert.True(Game.Find<Image>("PauseSelected4").enabled);
        Assert.False(Game.Find<Image>("PauseSelected0").enabled);
        // Entry 0 resumes the game, and entry 4, reached with one up press, quits.
        Game.Keys("DownArrow", "F");
        Assert.Null(GameObject.Find("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Game.Keys("Space", "UpArrow", "F");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PauseRestartReloadsTheLevelAndKeepsTheMusic()
    {
        Game.Start("Tutorial");
        var music = Music.instance;
        var player = Player.gameObject;
        // Entry 1 restarts: the old player object is destroyed and a new one is found, while the
        // same Music instance carries over.
        Game.Keys("Space", "DownArrow", "F");
        Engine.Run(2.6f);
        Assert.True(player == null);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Same(music, Music.instance);
        Assert.True(music != null);
    }

    [Theory]
    [InlineData(2, "Options")]
    [InlineData(3, "MainMenu")]
    public void PauseEntriesLoadTheirScene(int entry, string scene)
    {
        Game.Start("Tutorial");
        Game.Keys("Space");
        for (int i = 0; i < entry; i++)
            Game.Keys("DownArrow");
        Game.Keys("F");
        Engine.Run(3.6f);
        Assert.Equal(scene, Game.Scene);
    }

    [Fact]
    public void PvAtZeroOrRReloadsTheLevel()
    {
        Game.Start("Tutorial");
        var player = Player.gameObject;
        // With pv at 0 the level reloads within 2.6 s, and the new player starts at 100 pv.
        Player.pv = 0;
        Engine.Run(2.6f);
        Assert.True(player == null);
        Assert.Equal(100, Player.pv);

        player = Player.gameObject;
        Game.Keys("R");
        Engine.Run(2.6f);
        Assert.True(player == null);
        Assert.NotNull(Player);
    }

    [Fact]
    public void SceneryReactsToThePlayer()
    {
        Game.Start("Tutorial");
        // A fixed seed makes the random animation speeds repeat, so within 100 frames the speed is
        // seen at both 5 and 0.
        Random.InitState(3);
        var flicker = Game.Find<Animator>("AnimSpeedAuto");
        bool fast = false, frozen = false;
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            fast |= flicker.speed == 5;
            frozen |= flicker.speed == 0;
        }
        Assert.True(fast && frozen);

        Put(3);
        Engine.Frame();
        Assert.Equal(0, Game.Find<Animator>("AnimSpeed").speed);
        Put(0);
        Engine.Frame();
        Assert.Equal(1, Game.Find<Animator>("AnimSpeed").speed);

        var red = Game.Find<SpriteRenderer>("MakeMeRed");
        // Near x 4.5 only alpha changes, falling to 0.5 while the colour stays fixed, and it
        // returns to 1 within 1.1 s after the player leaves.
        Put(4.5f);
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame();
            Assert.Equal((1f, 0.2f, 0.6f), (red.color.r, red.color.g, red.color.b));
        }
        Assert.Equal(0.5f, red.color.a, 0.03f);
        Put(0);
        Engine.Run(1.1f);
        Assert.Equal(1, red.color.a, 0.03f);

        var shown = Game.Find<SpriteRenderer>("ShowMe");
        // ShowMe turns on only after the player has stayed near x 6 for between 1.9 and 2.1 s, and
        // it turns off within 1.62 s after the player leaves.
        Put(6);
        Engine.Run(1.9f);
        Assert.False(shown.enabled);
        Engine.Run(0.2f);
        Assert.True(shown.enabled);
        Put(0);
        Engine.Run(1.62f);
        Assert.False(shown.enabled);
    }
}
