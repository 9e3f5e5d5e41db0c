using UnityEngine;
using UnityEngine.UI;

/// <summary>The level Tutorial, laid out left to right on one ground, from the player at x = 0 to the
/// wall at x = 43.</summary>
public static partial class Scenes
{
    const int GroundLayer = 8, LevelLimitLayer = 9, PlayerLayer = 10, EnnemyLayer = 11;

    static LayerMask Mask(int layer) => 1 << layer;

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Solid(string name, float x, float y, float width, float height, int layer, string tag = "Untagged")
    {
        var go = Obj(name, x, y);
        go.layer = layer;
        go.tag = tag;
        Box(go, width, height);
        return go;
    }

    static void TutorialScene()
    {
        Shared();

        Solid("Ground", 19, -0.5f, 50, 1, GroundLayer, "ground");
        Solid("WallLeft", -5, 4.5f, 1, 10, LevelLimitLayer);
        Solid("WallRight", 43, 4.5f, 1, 10, LevelLimitLayer);

        var totem = Engine.KeepOut(new GameObject("WaterTotem"));
        totem.AddComponent<SpriteRenderer>();
        totem.AddComponent<Animator>().AddEvent("death", "Death");
        totem.AddComponent<Rigidbody2D>();
        Box(totem, 0.3f, 0.5f);
        Box(totem, 0.34f, 0.54f, true);
        totem.AddComponent<AudioSource>();
        totem.AddComponent<spell1>();

        var player = Obj("Player", 0, 0.25f);
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.AddComponent<SpriteRenderer>();
        var anim = player.AddComponent<Animator>();
        anim.AddEvent("punch", "BasicAttack");
        anim.AddEvent("damaged", "EndDamaged");
        anim.AddEvent("spell1", "WaterSpellInstance");
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.3f, 0.5f);
        var punch = Engine.KeepOut(new GameObject("PunchEffect"));
        punch.AddComponent<Animator>().AddEvent(null, "Death");
        punch.AddComponent<death>();
        Add<PlayerControls>(player, "punchEffect", punch, "pvImage", Img("Pv", null, -8, 4), "manaImage", Img("Mana", null, -8, 3.5f),
            "levelLimit", Mask(LevelLimitLayer), "ennemy", Mask(EnnemyLayer), "player", Mask(PlayerLayer),
            "groundPoint", new[] { Obj("GroundPointLeft", -0.1f, -0.25f, player).transform, Obj("GroundPointRight", 0.1f, -0.25f, player).transform },
            "whatIsGround", Mask(GroundLayer), "groundRadius", 0.05f, "StandPunchPoint", Obj("StandPunchPoint", 0.3f, 0, player).transform,
            "spell1", totem, "spell1point", Obj("Spell1Point", 0.5f, 0.4f, player).transform, "combatText", Obj("CombatTextPoint", 0, 0.5f, player).transform);

        var camera = Obj("Camera");
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<Camera>();
        Add<Caméra>(camera, "xMin", 0f, "xMax", 40f, "yMin", 1f, "yMax", 3f);

        var pause = Obj("PauseMenu");
        var panel = Obj("PausePanel", 0, 0, pause);
        panel.AddComponent<AudioSource>();
        var stats = new[] { "Pv", "Mana", "Attack", "Progress", "Passive" };
        Add<PauseMenu>(pause, "PausePanel", panel, "selectedImg", Imgs("PauseSelected", 5, panel),
            "Stats", System.Array.ConvertAll(stats, s => Txt(s + "Stat", panel)));
        panel.SetActive(false);

        var canvas = new GameObject("CombatCanvas", typeof(RectTransform));
        var combatText = Engine.KeepOut(new GameObject("CombatText", typeof(RectTransform)));
        combatText.AddComponent<Text>();
        combatText.AddComponent<Outline>();
        combatText.AddComponent<CombatText>();
        Add<CombatTextManager>(Obj("CombatTextManager"), "CombatText", combatText, "speed", 1f, "direction", new Vector3(0, 1),
            "fadeTime", 1f, "CbtCanvasTransform", (RectTransform)canvas.transform);

        // Scenery beside the path.
        var frozen = Obj("AnimSpeed", 3, 1);
        frozen.AddComponent<Animator>();
        Box(frozen, 1, 2, true);
        frozen.AddComponent<animSpeed>();
        var red = Obj("MakeMeRed", 4.5f, 1);
        red.AddComponent<SpriteRenderer>().color = new Color(1, 0.2f, 0.6f, 1);
        Box(red, 1, 2, true);
        red.AddComponent<makeMeRed>();
        var shown = Obj("ShowMe", 6, 1);
        shown.AddComponent<SpriteRenderer>().enabled = false;
        Box(shown, 1, 2, true);
        shown.AddComponent<showme>();
        var flicker = Obj("AnimSpeedAuto", 7, 2);
        flicker.AddComponent<Animator>();
        flicker.AddComponent<animSpeedAuto>();

        Solid("EdgeLeft", 14.5f, 0.5f, 0.2f, 1, LevelLimitLayer, "edge");
        Solid("EdgeRight", 17.5f, 0.5f, 0.2f, 1, LevelLimitLayer, "edge");
        var snake = Obj("Snake", 16, 0.15f);
        snake.tag = "ennemy";
        snake.layer = EnnemyLayer;
        snake.AddComponent<SpriteRenderer>();
        snake.AddComponent<Animator>().AddEvent("attack", "Attack", "ResetAttack");
        snake.AddComponent<Rigidbody2D>();
        Box(snake, 0.6f, 0.3f);
        Add<snake>(snake, "dmg", new[] { 10f, 20f }, "element", ElementType.neutre,
            "groundPoint", new[] { Obj("GroundPointLeft", -0.2f, -0.15f, snake).transform, Obj("GroundPointRight", 0.2f, -0.15f, snake).transform },
            "whatIsGround", Mask(GroundLayer), "groundRadius", 0.05f, "checkForWall", Obj("CheckForWall", 0.35f, 0, snake).transform,
            "combatText", Obj("CombatTextPoint", 0, 0.4f, snake).transform,
            "levelLimit", Mask(LevelLimitLayer), "ennemy", Mask(EnnemyLayer), "player", Mask(PlayerLayer));
        var sight = Obj("Sight", 0, 0.3f, snake);
        Box(sight, 4, 1.5f, true);
        Add<Sigh>(sight, "myEnnemie", snake);
        var range = Obj("AttackRange", 0.3f, 0, snake);
        Box(range, 0.2f, 0.3f, true);
        Add<AttackRange>(range, "myEnnemie", snake);

        var bullet = Engine.KeepOut(new GameObject("IceBullet"));
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Animator>().AddEvent("impact", "Death");
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(bullet, 0.2f, 0.2f, true);
        Add<bullet>(bullet, "dmg", new[] { 10f, 20f }, "speedx", new[] { 1.5f, 2.5f }, "element", ElementType.eau,
            "player", Mask(PlayerLayer), "LevelLimit", Mask(LevelLimitLayer),
            "pointA", Obj("PointA", 0.1f, 0.1f, bullet).transform, "pointB", Obj("PointB", 0.2f, -0.1f, bullet).transform);
        var turret = Obj("IceBall", 31, 0.5f);
        turret.transform.localScale = new Vector3(-1, 1, 1);
        turret.AddComponent<SpriteRenderer>();
        turret.AddComponent<Animator>().AddEvent("fire", "Fire", "Wait");
        Add<IceBall>(turret, "Bullet", bullet, "bulletTransform", Obj("Muzzle", 0.4f, -0.2f, turret).transform);

        // Six steles in three pairs, each pair with its gauge; the first one is the skill dealer.
        float[] steleX = { 9, 11, 21, 23, 34, 36 };
        var steles = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            var stele = steles[i] = Obj("Stele" + (i + 1), steleX[i], 0.75f);
            stele.tag = "stele";
            Box(stele, 1, 1.5f, true);
            bool prime = i % 2 == 0;
            var prompt = Obj(stele.name + "F", 0, 1.1f, stele);
            prompt.AddComponent<SpriteRenderer>();
            prompt.SetActive(prime);
            var shows = new[] { prompt };
            if (prime)
            {
                var unread = Obj(stele.name + "Unread", 0, 1.4f, stele);
                unread.AddComponent<SpriteRenderer>();
                shows = new[] { prompt, unread };
            }
            Add<TextStarter>(stele, "line", 1 + 2 * i, "endline", 2 + 2 * i, "skillDealer", i == 0, "usingFprime", prime, "ShowFprime", shows);
        }
        for (int pair = 0; pair < 3; pair++)
            Add<Stele>(Img("Gauge" + (pair + 1), null, -8 + pair, 2.5f).gameObject, "steleImageFond", Img("Gauge" + (pair + 1) + "Back", null, -8 + pair, 2.5f),
                "steleGere1", steles[2 * pair], "steleGere2", steles[2 * pair + 1]);

        var pickup = Obj("Key", 26, 0.4f);
        pickup.AddComponent<SpriteRenderer>().color = new Color(1, 0.8f, 0.2f, 1);
        pickup.AddComponent<AudioSource>();
        Box(pickup, 0.3f, 0.3f, true);
        pickup.AddComponent<key>();

        var exit = Obj("Door", 40, 1);
        exit.AddComponent<SpriteRenderer>();
        exit.AddComponent<Animator>().AddEvent("open", "NextLevel");
        Box(exit, 1, 2, true);
        Add<door>(exit, "nextLevel", "Thanks", "currentLine", 15, "endLine", 15, "currentLine2", 13, "endLine2", 14);
        var keyhole = Obj("Keyhole", 40.6f, 1);
        keyhole.AddComponent<Animator>();
        keyhole.AddComponent<LevelFinished>();

        Texts("Tutorial");
    }
}
