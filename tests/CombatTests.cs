/*
 * Plays the Tutorial scene on the stub engine to check combat: the punch on the snake, its patrol
 * and bite, the turret's bullets, the floating numbers and CombatStats.Battle. Each test starts
 * from Game.Start, which resets the engine and seeds Random with 7, then moves time with
 * Engine.Frame or Engine.Run and plays input lines through Game.Keys. A destroyed snake, bullet or
 * number compares equal to null, which is how the tests see them go.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class CombatTests
{
    static Text[] Numbers() => Engine.Objects.Where(go => go.name == "CombatText(Clone)").Select(go => go.GetComponent<Text>()).ToArray();

    /// <summary>
    /// Alpha is left out because the numbers fade as they rise.
    /// </summary>
    static bool Is(Color c, Color expected) => (c.r, c.g, c.b) == (expected.r, expected.g, expected.b);

    [Fact]
    public void PunchHurtsAndPushesTheSnakeShowsAWhiteNumberAndKillsIt()
    {
        Game.Start("Tutorial");
        var snake = Object.FindObjectOfType<snake>();
        Put(14.9f);
        Engine.Run(3);
        float x = snake.transform.position.x;
        Game.Keys("D 0.2");
        // Damage is read as 100 minus the snake's pv, so this check counts on pv starting at 100;
        // the push is looked for one frame later.
        Assert.InRange(100 - snake.pv, 40, 80);
        Engine.Frame();
        Assert.True(snake.transform.position.x > x + 0.03f);
        var number = Numbers().Single(t => Is(t.color, Color.white));
        Assert.Equal(System.Math.Round(100 - snake.pv).ToString(), number.text);
        Assert.Equal(x, number.transform.position.x, 0.01f);

        // Up to six more punches, half a second apart, until the destroyed snake compares equal to
        // null.
        for (int i = 0; i < 6 && snake != null; i++)
            Game.Keys("0.5", "D 0.2");
        Assert.True(snake == null);
    }

    [Fact]
    public void SnakePatrolsTurnsAtEdgesThenSeesComesAndBites()
    {
        Game.Start("Tutorial");
        var snake = Object.FindObjectOfType<snake>().transform;
        Engine.Run(0.5f);
        // The player is placed 1.35 units from the snake, against the sign of its x scale; the
        // check 0.1 s later passes only once the snake's x scale or the player's side has changed
        // sign.
        Put(snake.position.x - 1.35f * snake.localScale.x);
        Engine.Run(0.1f);
        Assert.True((Player.transform.position.x - snake.position.x) * snake.localScale.x > 0);
        Engine.Run(3);
        Assert.Equal(0.55f, System.Math.Abs(Player.transform.position.x - snake.position.x), 0.05f);
        Assert.True(Player.pv < 100);
        Assert.Contains(Numbers(), t => Is(t.color, Color.red));

        Put(0);
        float min = 99, max = 0;
        bool left = false, right = false;
        for (int i = 0; i < 1500; i++)
        {
            Engine.Frame();
            min = System.Math.Min(min, snake.position.x);
            max = System.Math.Max(max, snake.position.x);
            left |= snake.localScale.x < 0;
            right |= snake.localScale.x > 0;
        }
        Assert.True(left && right);
        Assert.InRange(min, 14.9f, 15.1f);
        Assert.InRange(max, 16.9f, 17.1f);
    }

    [Fact]
    public void TurretFiresEveryThreeSecondsAndBulletsStopAtThePlayerOrAWall()
    {
        Game.Start("Tutorial");
        Put(28);
        // Next waits frame by frame for a bullet to exist, and Single also checks that only one
        // does.
        GameObject[] Bullets() => Engine.Objects.Where(go => go.name == "IceBullet(Clone)").ToArray();
        GameObject Next()
        {
            while (Bullets().Length == 0)
                Engine.Frame();
            return Bullets().Single();
        }
        var first = Next();
        int fired = Engine.frame;
        Assert.InRange(fired, 149, 152);
        while (Player.pv == 100)
            Engine.Frame();
        Assert.InRange(100 - Player.pv, 6, 24);
        Assert.Single(Numbers(), t => Is(t.color, Color.red));
        float pv = Player.pv;
        Engine.Frame();
        Assert.True(first == null);
        Assert.True(Player.pv >= pv);

        Put(0);
        var second = Next();
        Assert.InRange(Engine.frame - fired, 149, 151);
        pv = Player.pv;
        float x = 0;
        // x keeps the bullet's last position before it is destroyed, which must lie between 17.6
        // and 17.9.
        for (int i = 0; i < 500 && second != null; i++)
        {
            x = second.transform.position.x;
            Engine.Frame();
        }
        Assert.InRange(x, 17.6f, 17.9f);
        Assert.True(Player.pv >= pv);
    }

    [Fact]
    public void NumbersAreColouredSizedByForceDriftFadeAndGo()
    {
        Game.Start("Tutorial");
        for (int force = 0; force < 4; force++)
            CombatTextManager.Instance.CreatText(new Vector3(5, 1), "7", force, force == 3, force == 1);
        var numbers = Numbers();
        Assert.Equal(new[] { 1, 1.5f, 2, 2.5f }, numbers.Select(t => t.transform.localScale.x));
        Assert.Equal(new[] { Color.red, Color.white, Color.red, Color.green }.Select(c => (c.r, c.g, c.b)), numbers.Select(t => (t.color.r, t.color.g, t.color.b)));
        Engine.Run(0.5f);
        // After half a second a number has risen from y 1 to about 1.25 and faded to half alpha;
        // all are gone by 1.05 s.
        Assert.Equal(1.25f, numbers[0].transform.position.y, 0.02f);
        Assert.Equal(0.5f, numbers[0].color.a, 0.05f);
        Engine.Run(0.55f);
        Assert.All(numbers, t => Assert.True(t == null));
    }

    [Theory]
    [InlineData(ElementType.eau, ElementType.neutre, 1.5f, "2", 1)]
    [InlineData(ElementType.neutre, ElementType.neutre, 3, "3", 1.5f)]
    [InlineData(ElementType.neutre, ElementType.eau, 4.5f, "4", 2)]
    [InlineData(ElementType.feu, ElementType.eau, 7.5f, "8", 2.5f)]
    public void BattleScalesByTheElementsAndSizesTheNumberByForce(ElementType mine, ElementType incoming, float damage, string shown, float scale)
    {
        Game.Start("Tutorial");
        // Damage is 3 times 0.5, 1, 1.5 and 2.5 in these rows; the shown texts round halves to
        // even, as System.Math.Round does, so 4.5 gives "4" and 7.5 gives "8".
        Assert.Equal(damage, CombatStats.Battle(mine, incoming, 3, Player.transform, true));
        var number = Numbers().Single();
        Assert.Equal(shown, number.text);
        Assert.Equal(scale, number.transform.localScale.x);
    }
}
