/*
 * Drives a fresh level through touch buttons, the ctrl key, weapon switches and direct hits, then
 * checks movement, each weapon's way of firing, what projectiles do to enemies, both deaths and
 * the interstitial ad. Each test instance builds its own level in the field initializer, and the
 * helpers advance it in 0.02 s frames while a button or key is held.
 */
using System.Linq;
using com.example.googleplayplugin;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scene, PlayerPrefs and the scripts' statics are shared.
public class LevelTests
{
    readonly Level l = Level.Build();

    /// <summary>
    /// Counts live projectiles, since every projectile template carries a PlayerRocket.
    /// </summary>
    static int Shots => Engine.Live<PlayerRocket>().Count;

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame(0.02f);
    }

    void Touch(string button, int frames)
    {
        l.buttons[button].OnPointerDown(null);
        Run(frames);
        l.buttons[button].OnPointerUp(null);
    }

    /// <summary>
    /// Release is sent one frame after the last held frame; with frames 0 the single frame sees the
    /// key pressed and released together.
    /// </summary>
    static void Fire(int frames)
    {
        Engine.Press(KeyCode.LeftControl);
        Run(frames);
        Engine.Release(KeyCode.LeftControl);
        Run(1);
    }

    [Fact]
    public void TouchButtonsMoveJumpAndFire()
    {
        Transform p = l.player.transform;
        var body = l.player.GetComponent<Rigidbody2D>();
        Touch("Right", 10);
        // At the default maxspeed of 5, ten 0.02 s frames move about 5 × 0.2 = 1 unit.
        Assert.True(p.position.x > 0.9f && p.localScale.x > 0);
        Run(1);
        float x = p.position.x;
        Run(5);
        Assert.Equal(x, p.position.x);
        Touch("Left", 1);
        Assert.True(p.localScale.x < 0);

        Touch("JUMP", 100);
        Assert.Equal(0.5f, p.position.y);
        Touch("JUMP", 5);
        float rising = body.velocity.y;
        Assert.True(p.position.y > 0.5f && rising > 0);
        Touch("JUMP", 1);
        Assert.True(body.velocity.y < rising);

        Touch("Attack", 1);
        Assert.Equal(1, Shots);
    }

    [Fact]
    public void EachWeaponFiresItsOwnWay()
    {
        WeaponsThrower w = l.weapons;
        Fire(20);
        Assert.Equal(1, Shots);
        Fire(1);
        Assert.Equal(2, Shots);

        w.switchweapon(4);
        w.switchweapon(1);
        WeaponsThrower.machineguntimer = 10;
        Fire(50);
        // One second of fire at firingspeed 0.1 gives about ten bullets; the range leaves room for
        // where the timing falls.
        Assert.InRange(Shots - 2, 5, 11);
        Assert.Contains(Engine.Live<PlayerRocket>(), r => r.name == "MachineGunBullet(Clone)");

        w.switchweapon(2);
        Engine.Press(KeyCode.LeftControl);
        Run(1);
        Assert.True(w.FlameThrowerAnimator.GetBool("fire"));
        Fire(0);
        Assert.False(w.FlameThrowerAnimator.GetBool("fire"));

        w.switchweapon(3);
        Engine.Press(KeyCode.LeftControl);
        Run(1);
        Assert.True(w.laserweapon.activeSelf);
        Fire(0);
        Assert.False(w.laserweapon.activeSelf);

        WeaponsThrower.machineguntimer = 0.1f;
        // Ten frames are 0.2 s, past the 0.1 s timer, so the weapon falls back to single shot and
        // its icon and timer bar hide.
        Run(10);
        Assert.Equal(WeaponsThrower.WeaponType.singleshot, w.currentweapontype);
        Assert.False(w.laserimg.activeSelf || w.timerbarobj.activeSelf);
    }

    [Fact]
    public void RocketsHitAndCarryOffEnemiesBulletsOnlyHit()
    {
        Touch("Left", 1);
        l.weapons.switchweapon(4);
        WeaponsThrower.machineguntimer = 10;
        Fire(1);
        Assert.True(Engine.Live<PlayerRocket>().Single().GetComponent<Rigidbody2D>().velocity.x < 0);
        // The rocket is still live about 1.84 s after firing and gone by about 2.14 s.
        Run(90);
        Assert.Equal(1, Shots);
        Run(15);
        Assert.Equal(0, Shots);

        Touch("Right", 1);
        Fire(40);
        Transform hanging = Engine.Live<PlayerRocket>().Single().hangingposition.transform;
        // One rocket took 10 off each enemy and carries a hanging copy of each, with one blood
        // copy per hit.
        Assert.Equal(new[] { 90f, 90f }, l.enemies.Select(e => e.health));
        Assert.Equal(2, Engine.Live<Transform>().Count(t => t.name == "Blood(Clone)"));
        Assert.Equal("HangingEnemy1(Clone)", hanging.GetChild(0).name);
        Assert.Equal("HangingEnemy2(Clone)", hanging.GetChild(1).name);

        l.weapons.switchweapon(0);
        Fire(40);
        // The bullet takes another 10 from the first enemy, 90 to 80, but carries no enemy.
        Assert.Equal(80, l.enemies[0].health);
        Assert.Equal(0, Engine.Live<PlayerRocket>().Single(r => r.name == "PlayerBullet(Clone)").hangingposition.transform.childCount);
    }

    [Fact]
    public void EnemyDiesOnceAtZeroHealth()
    {
        EnemyHealthManager e = l.enemies[0];
        Animator anim = e.GetComponent<Animator>();
        e.WeaponHit(60, true, 4);
        Assert.False(anim.GetBool("dead"));
        e.WeaponHit(60, true, 4);
        e.WeaponHit(60, true, 4);
        // 100 - 60 = 40 leaves the enemy alive, the second hit ends at -20 and sets dead, and the
        // third is ignored; the object goes only at the next frame.
        Assert.Equal(-20, e.health);
        Assert.True(anim.GetBool("dead"));
        Run(1);
        Assert.True(e == null);
    }

    [Fact]
    public void PlayerDiesOnceAtZeroHealth()
    {
        PlayerHealthManager.PlayerHit(65);
        Assert.Equal(0.35f, l.healthbar.fillAmount, 3);
        Assert.False(l.levelfailedpanel.activeSelf);
        PlayerHealthManager.PlayerHit(35);
        Assert.True(l.levelfailedpanel.activeSelf && l.playeranim.GetBool("dead"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdmobCall"));
        PlayerHealthManager.PlayerHit(35);
        Assert.Equal(0, PlayerHealthManager.PlayerHealth);
    }

    [Fact]
    public void InterstitialRequestedBeforeLoadingIsShownOnce()
    {
        int shown = playads.shown;
        PlayerHealthManager.PlayerHit(100);
        Run(1);
        // The flag set on death is taken in the first frame, before the ad has loaded, and the ad
        // is shown once about 50 frames (1 s) later, not again.
        Assert.Equal(0, PlayerPrefs.GetInt("AdmobCall"));
        Assert.Equal(shown, playads.shown);
        Run(50);
        Assert.Equal(shown + 1, playads.shown);
        Run(100);
        Assert.Equal(shown + 1, playads.shown);
    }
}
