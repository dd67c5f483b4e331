// Plays the level in a console, doing the part Unity would: the scene is built in code (there is
// no art) and frames run as typed commands ask. See README for the commands.
using System.Collections.Generic;
using System.Linq;
using com.example.googleplayplugin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds handles to the parts of the built scene that Main and the tests press and read; Build
/// fills every field.
/// </summary>
public class Level
{
    public GameObject player, levelfailedpanel;
    public WeaponsThrower weapons;
    public Image healthbar;
    public Animator playeranim;
    public EnemyHealthManager[] enemies;
    /// <summary>
    /// Keyed by the button names Right, Left, JUMP and Attack; Main uses the typed NAME as the key,
    /// and an unknown name falls through to printing the command list.
    /// </summary>
    public Dictionary<string, EventTrigger> buttons = new();

    /// <summary>
    /// Sets the parent before the position, so x and y are local to the parent; the GameObject
    /// joins the current scene as it is made, which is why Build empties the scene first.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    /// <summary> Builds the level as its scene holds it and runs a first frame, which starts it. </summary>
    public static Level Build()
    {
        // Clears the previous level's objects, pending Invoke and Destroy calls and PlayerPrefs,
        // so a second Build, as each test makes, does not run alongside the old level's objects.
        Engine.NewScene();
        var l = new Level();
        // The ground's top is at -0.5 + 1/2 = 0, so the player, placed at y 0.5 with the default 1
        // by 1 box, starts resting on it.
        Make("Ground", null, true, 0, -0.5f).AddComponent<BoxCollider2D>().size = new Vector2(100, 1);

        GameObject p = l.player = Make("Player", null, true, 0, 0.5f);
        p.tag = "Player";
        // With gravityScale 3 the player falls at 3 × 9.81 = 29.43 units per second squared.
        p.AddComponent<Rigidbody2D>().gravityScale = 3;
        p.AddComponent<BoxCollider2D>();
        var character = p.AddComponent<PlatformerCharacter2D>();
        p.AddComponent<Platformer2DUserControl>();
        l.playeranim = p.AddComponent<Animator>();
        WeaponsThrower w = l.weapons = p.AddComponent<WeaponsThrower>();
        w.animationsprites = new GameObject[5];
        w.playeranimators = new Animator[5];
        for (int i = 0; i < 5; i++)
        {
            // One sprite object per WeaponType value 0 to 4, named after the enum member; only the
            // first starts active.
            w.animationsprites[i] = Make(((WeaponsThrower.WeaponType)i).ToString(), p.transform, i == 0);
            w.playeranimators[i] = w.animationsprites[i].AddComponent<Animator>();
        }
        character.m_Anim = w.playeranimators[0];
        // A child at local x 0.8, so its world x mirrors to the other side of the player when the
        // player's x scale flips to face left.
        w.throwingpoint = Make("ThrowingPoint", p.transform, true, 0.8f).transform;
        w.muzzel_anim = Make("Muzzle", p.transform).AddComponent<Animator>();
        w.FlameThrowerAnimator = Make("FlameThrower", p.transform).AddComponent<Animator>();
        w.laserweapon = Make("Laser", p.transform, false);
        w.firingspeed = 0.1f;
        w.timerbarobj = Make("TimerBar", null, false);
        w.timerbar = w.timerbarobj.AddComponent<Image>();
        w.machinegunimage = Make("MachineGunIcon", null, false);
        w.flamethrowerimg = Make("FlameThrowerIcon", null, false);
        w.laserimg = Make("LaserIcon", null, false);
        w.rocetlauncherimg = Make("RocketLauncherIcon", null, false);

        // Blood, the hanging enemies and the projectile templates below stay inactive so they take
        // no part in frames; Instantiate's copies come out active.
        GameObject blood = Make("Blood", null, false);
        GameObject[] hanging = { Make("HangingEnemy1", null, false), Make("HangingEnemy2", null, false) };
        foreach (string name in new[] { "PlayerBullet", "MachineGunBullet", "PlayerRocket" })
        {
            GameObject prefab = Make(name, null, false);
            prefab.AddComponent<Rigidbody2D>().gravityScale = 0;
            prefab.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            var rocket = prefab.AddComponent<PlayerRocket>();
            Make("Sprite", prefab.transform);
            rocket.hangingposition = Make("HangingPosition", prefab.transform);
            rocket.throwingspeed = 10;
            rocket.blood = blood;
            rocket.hangingenemy = hanging;
            // The name picks which WeaponsThrower slot gets this template; MachineGunBullet takes
            // the last branch.
            if (name == "PlayerBullet") w.playerbullet = prefab; else if (name == "PlayerRocket") w.playerrocket = prefab; else w.machinegunbullet = prefab;
        }

        foreach (string name in new[] { "Right", "Left", "JUMP", "Attack" })
        {
            GameObject button = Make(name);
            l.buttons[name] = button.AddComponent<EventTrigger>();
            button.AddComponent<ButtonDownEvent>();
            button.AddComponent<ButtonUpEvent>();
        }

        // Enemies at x 4 and 6 are 1 by 6 boxes centred at y 3, so they reach from 0 to 6 and span
        // the player's height; with no Rigidbody2D, physics treats them as static.
        l.enemies = new[] { Make("Enemy1", null, true, 4, 3), Make("Enemy2", null, true, 6, 3) }.Select(e =>
        {
            e.tag = "Enemy";
            e.AddComponent<BoxCollider2D>().size = new Vector2(1, 6);
            e.AddComponent<Animator>();
            return e.AddComponent<EnemyHealthManager>();
        }).ToArray();

        var health = Make("PlayerHealth").AddComponent<PlayerHealthManager>();
        health.healthbar = l.healthbar = Make("HealthBar").AddComponent<Image>();
        health.player_anim = l.playeranim;
        GameObject gui = Make("GUI");
        gui.AddComponent<GUIHANDLER>().levelfailedpanel = l.levelfailedpanel = Make("LevelFailedPanel", gui.transform, false);
        Make("Admob").AddComponent<AdmobInterstitial>();
        // A zero-length first frame runs Start on every live behaviour, then FixedUpdate and
        // Update, without advancing game time.
        Engine.Frame(0);
        return l;
    }

    /// <summary>
    /// Builds one status line from live objects, such as "player 0.00,0.50 facing right | ... |
    /// Enemy1 100 Enemy2 100 | ..."; an enemy whose object was destroyed prints as gone, because a
    /// destroyed Object tests false.
    /// </summary>
    public string State()
    {
        Transform t = player.transform;
        // Collects, across every live projectile, the names of the children of its
        // HangingPosition, which are the enemies it carries.
        IEnumerable<string> hanging = Engine.Live<PlayerRocket>().Select(r => r.hangingposition.transform)
            .SelectMany(h => Enumerable.Range(0, h.childCount).Select(i => h.GetChild(i).name));
        return $"player {t.position.x:0.00},{t.position.y:0.00} facing {(t.localScale.x > 0 ? "right" : "left")}"
            + $" | weapon {weapons.currentweapontype} {WeaponsThrower.machineguntimer:0.00}s"
            + $" | projectiles {Engine.Live<PlayerRocket>().Count}"
            + " | " + string.Join(" ", enemies.Select(e => e.name + (e ? " " + e.health : " gone")))
            + " | hanging " + string.Join(" ", hanging)
            + $" | health {PlayerHealthManager.PlayerHealth} bar {healthbar.fillAmount:0.00}"
            + $" | level failed {levelfailedpanel.activeSelf} | ads shown {playads.shown}";
    }
}

public static class Program
{
    const string Commands = "commands: down NAME, up NAME (NAME: Right, Left, JUMP, Attack), ctrl down, ctrl up, weapon N SECONDS, hit DAMAGE, run N";

    public static void Main()
    {
        Level l = Level.Build();
        string line;
        // Reads until end of input, when ReadLine gives null.
        while ((line = System.Console.ReadLine()) != null)
        {
            // Splits on single spaces, so a doubled space makes an empty word and the line no
            // longer matches any command.
            string[] w = line.Trim().Split(' ');
            string arg = w.Length > 1 ? w[1] : "";
            if (w.Length == 2 && w[0] == "down" && l.buttons.ContainsKey(arg)) l.buttons[arg].OnPointerDown(null);
            else if (w.Length == 2 && w[0] == "up" && l.buttons.ContainsKey(arg)) l.buttons[arg].OnPointerUp(null);
            else if (w.Length == 2 && w[0] == "ctrl" && arg == "down") Engine.Press(KeyCode.LeftControl);
            else if (w.Length == 2 && w[0] == "ctrl" && arg == "up") Engine.Release(KeyCode.LeftControl);
            else if (w.Length == 3 && w[0] == "weapon" && int.TryParse(arg, out int type) && type >= 0 && type < 5
                && float.TryParse(w[2], out float seconds))
            {
                // What a power-up pickup does.
                l.weapons.switchweapon(type);
                // machineguntimer is static, so this sets it for every WeaponsThrower; it is
                // written after switchweapon, so the typed seconds are what the next frame reads.
                WeaponsThrower.machineguntimer = seconds;
            }
            else if (w.Length == 2 && w[0] == "hit" && float.TryParse(arg, out float damage)) PlayerHealthManager.PlayerHit(damage);
            else if (w.Length == 2 && w[0] == "run" && int.TryParse(arg, out int frames))
            {
                // Each frame advances game time by 0.02 s, so run 50 covers one second.
                for (int i = 0; i < frames; i++) Engine.Frame(0.02f);
            }
            else
            {
                System.Console.WriteLine(Commands);
                // An unrecognised line prints only the command list and skips the status line.
                continue;
            }
            System.Console.WriteLine(l.State());
        }
    }
}
