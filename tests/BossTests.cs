using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scene;

// Jobs B1 to B6: the first boss, in a Level1 arena joined as the scene does.
public class BossTests
{
    /// <summary>
    /// Holds what Build makes so tests can reach the pieces without searching. Inactive pieces such
    /// as the spells could not be found with GameObject.Find, which looks only at running objects.
    /// </summary>
    class Arena
    {
        public Hero h;
        public GameObject boss, skin, gate, gate2, gateTrigger, lifeBar, bar, gear, blade, towerA, towerB, pole, platforms, portal, heart, archers;
        public GameObject arcane, aura, thunder;
        public AudioSource music;
        public Character_Manager life;
        public MiniBoss_Controller ctl;
    }

    /// <summary>
    /// Makes a template with an Animator carrying events given as state, time and method, such as
    /// the skull's Destroy at 1 second of Idle, which B6 sees as the skull gone a second after the
    /// fight.
    /// </summary>
    static GameObject Prefab(string name, params (string state, float time, string method)[] events)
    {
        GameObject go = Engine.Prefab(name);
        Animator anim = go.Add<Animator>();
        foreach (var e in events)
        {
            anim.AddEvent(e.state, e.time, e.method);
        }
        return go;
    }

    /// <summary>
    /// Makes a tower of type T at height 1, with a Muzzle child at height 3 and a LaserShoot marker
    /// named with the tower name's last character, so Tower1 pairs with LaserShoot1. The marker is
    /// found by name right after it is made, while still active. The tower2 partner is left for the
    /// caller to set once both towers exist.
    /// </summary>
    static GameObject Tower<T>(string name, float x, GameObject ball) where T : Component
    {
        GameObject tower = Make(name, x, 1);
        tower.Box(0.5f, 2, true);
        Make("LaserShoot" + name.Last(), x, 3).Add<Animator>();
        tower.Add<T>("energyBall", ball, "towerShoot", Make("Muzzle", x, 3, null, tower.transform).transform,
            "skinLaser", GameObject.Find("LaserShoot" + name.Last()).transform);
        return tower;
    }

    // Hero at x 0, gate trigger at 4, gates at 2 and 20, boss at 12, towers at 6 and 18.
    static Arena Build()
    {
        var a = new Arena { h = OnGround(0, 10) };
        Ground(10, 0, 40);
        a.h.bossMusic.transform.position = new Vector3(11, 4, 0);
        a.h.bossMusic.enabled = false;
        GameObject rig = Make("CameraRig", 0, 3);
        GameObject cam = Make("MainCamera", 0, 3, "MainCamera", rig.transform);
        cam.Add<Camera>();
        a.music = cam.Add<AudioSource>();
        GameObject level2Music = Make("AudioLevel2", 0, 3, null, rig.transform);
        level2Music.Add<AudioSource>();
        level2Music.SetActive(false);
        Make("CameraPivot", 11, 8, "CameraPivot");
        a.gate = Make("Gate", 2, 6, "Gate");
        a.gate2 = Make("Gate2", 20, 6);
        // Each gate gets point A at height 1 and point B at its own height 6, and starts with its
        // controller disabled. B1 sees Gate2 come down to y 1 after the trigger, and B6 sees Gate
        // back at 6 after the boss dies.
        foreach (GameObject g in new[] { a.gate, a.gate2 })
        {
            g.Box(0.5f, 2, true);
            g.Add<AudioSource>().Stop();
            float x = g.transform.position.x;
            g.Add<Gate_Controller>("gate", g.transform, "pointA", Make("A", x, 1).transform, "pointB", Make("B", x, 6).transform,
                "speed", 5f, "player", a.h.go.transform, "heartText", a.h.heart).enabled = false;
        }
        a.gateTrigger = Make("GateTrigger", 4, 1);
        a.gateTrigger.Box(0.5f, 2, true);
        a.gateTrigger.Add<Gate_Trigger>("gate", new[] { a.gate.transform, a.gate2.transform }, "cam", rig.transform);
        a.lifeBar = Make("BackgroundLifeBar");
        a.lifeBar.Add<Animator>();
        a.bar = Make("Bar", 0, 0, null, a.lifeBar.transform);
        a.gear = Make("Gear");
        Make("GearWheel", 0, 0, null, a.gear.transform).Add<Animator>();
        // Blade points form a rectangle, A (8,6), B (14,6), C (14,4) and D (8,4), with E at
        // (10,-5) below the ground. For C, the x test gives 14 as C is not in AD, and the y test
        // gives 4 as C is not in AB.
        foreach (string p in new[] { "A", "B", "C", "D", "E" })
        {
            Make("Blade" + p, p == "E" ? 10 : "AD".Contains(p) ? 8 : 14, p == "E" ? -5 : "AB".Contains(p) ? 6 : 4);
        }
        // The blade starts on BladeA with its script disabled; B1 checks that the fight enables
        // it.
        a.blade = Make("Blade", 8, 6, "Blades");
        a.blade.Add<CircleCollider2D>("radius", 0.4f, "isTrigger", true);
        a.blade.Add<Blade>("pointA", GameObject.Find("BladeA").transform, "pointB", GameObject.Find("BladeB").transform,
            "pointC", GameObject.Find("BladeC").transform, "pointD", GameObject.Find("BladeD").transform,
            "pointE", GameObject.Find("BladeE").transform, "speed", 6f).enabled = false;
        // Spawn points at x 9, 12 and 15, all at height 7.
        for (int i = 1; i <= 3; i++)
        {
            Make("Spawn" + i, 6 + 3 * i, 7);
        }
        Make("Point", 9, -3);
        a.arcane = Make("ArcaneSpell");
        a.arcane.Box(1, 1, true);
        a.arcane.Add<Arcane>();
        a.aura = Make("Aura");
        a.aura.Add<AuraPrision>("player", a.h.go.transform);
        a.thunder = Make("ThunderArcane");
        GameObject brushed = Engine.Prefab("Brushed");
        brushed.Box(0.4f, 0.4f, true);
        brushed.Add<Brushed>("speed", 4f, "impactEffect", Engine.Prefab("Impact"));
        a.thunder.Add<Spell3>("projectileArcane", brushed);
        // Each ball clone deals hitPoint 2, so a fired pair takes 4 from the boss, the numbers B4
        // and B6 count on.
        GameObject ball = Prefab("EnergyBall", ("Idle", 0.05f, "AudioPlay"));
        ball.Add<AudioSource>();
        ball.Add<EnergyBall>("speed", 20f, "hitPoint", 2, "effect", Engine.Prefab("Effect").Add<ParticleSystem>(), "audioEnergy", new AudioClip("energy"));
        a.towerA = Tower<Tower_Manager>("Tower1", 6, ball);
        a.towerB = Tower<Tower_Manager>("Tower2", 18, ball);
        // Each tower is linked to the other only after both exist.
        Set(a.towerA.GetComponent<Tower_Manager>(), "tower2", a.towerB.transform);
        Set(a.towerB.GetComponent<Tower_Manager>(), "tower2", a.towerA.transform);
        GameObject skull = Prefab("DeathSkull", ("Idle", 0.1f, "AudioPlay"), ("Idle", 1, "Destroy"));
        skull.Add<AudioSource>().enabled = false;
        skull.Add<DeathSkull>();
        a.heart = Make("DropHeart");
        a.archers = Make("ArcherTrigger");
        a.boss = Make("Boss", 12, 1, "Boss");
        a.skin = Make("SkinMiniBoss", 12, 1, null, a.boss.transform);
        a.skin.Anim(("Attack", 0.5f), ("Attack2", 0.5f));
        a.boss.Add<CapsuleCollider2D>();
        // The boss starts with 10 health, the number B4, B5 and B6 count down from.
        a.life = a.boss.Life(10, a.skin.transform);
        a.ctl = a.boss.Add<MiniBoss_Controller>("spells", new[] { a.arcane.transform, a.aura.transform, a.thunder.transform },
            "archerTrigger", a.archers, "dropHeart", new[] { a.heart }, "deathSkull", skull);
        a.boss.Add<Lifebar>("barLife", a.bar.transform);
        a.platforms = Make("Platforms");
        a.pole = Make("Pole", 16, 1);
        a.pole.Add<CapsuleCollider2D>("isTrigger", true);
        a.pole.Add<Animator>();
        a.pole.Add<AudioSource>().Stop();
        a.pole.Add<Pole>("platforms", a.platforms);
        a.portal = Make("Portal", 19, 1);
        a.portal.Box(0.5f, 2, true);
        a.portal.Add<TransitionScenes>("animPlayer", a.h.anim, "animPortal", a.portal.Add<Animator>(), "player", a.h.go, "miniBoss", a.ctl);
        rig.Add<Camera_Controller>("player", a.h.go.transform, "playerSkin", a.h.skin.transform, "speed", 7f, "audioLevel2", level2Music);
        // These start inactive after their components were added, so the fight must switch them
        // on; the frame after runs everyone's start-up.
        foreach (GameObject go in new[] { a.arcane, a.aura, a.thunder, a.heart, a.archers, a.platforms })
        {
            go.SetActive(false);
        }
        Engine.Frame();
        return a;
    }

    // Puts the hero's hitbox on a tower or pole for a few frames, then takes it away.
    static void Strike(Arena a, GameObject target)
    {
        // With the hero 0.6 left of the target for 0.06 seconds and then back at x 10, away from
        // the towers and the pole, each call is a single hit.
        Teleport(a.h, target.transform.position.x - 0.6f);
        Engine.Run(0.06f);
        Teleport(a.h, 10);
        Engine.Run(0.06f);
    }

    [Fact]
    public void B1_ArenaClosesAndTheFightBegins()
    {
        Arena a = Build();
        // Holding right walks the hero into the gate trigger at x 4. The hero is expected to stop
        // between 3.4 and 4, with dash off and both gates closing.
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Run(3);
        Assert.True(a.gate.GetComponent<Gate_Controller>().enabled);
        Assert.False(a.h.ctl.canDash);
        Assert.InRange(a.h.position.x, 3.4f, 4);
        Assert.True(a.gate.GetComponent<Gate_Controller>().isLocked);
        Assert.Equal(1, a.gate2.transform.position.y, 1);
        Assert.True(a.gate.GetComponent<AudioSource>().isPlaying);
        Assert.False(a.lifeBar.GetComponent<Animator>().GetBool("Active"));
        // Three more seconds bring the fight's start: speed 5, life bar shown, camera music at 0,
        // boss music playing and blades moving.
        Engine.Run(3);
        Assert.Equal(5, a.h.ctl.speed);
        Assert.True(a.lifeBar.GetComponent<Animator>().GetBool("Active"));
        Assert.Equal(0, a.music.volume);
        Assert.True(a.h.bossMusic.isPlaying);
        Assert.True(a.blade.GetComponent<Blade>().enabled);
        // Gate sits at x 2, so stepping into the closed gate is expected to take all health and
        // stop the controller within one frame.
        Teleport(a.h, 2);
        Engine.Frame();
        Assert.Equal(0, a.h.health);
        Assert.Equal("0", a.h.heart.text);
        Assert.False(a.h.ctl.enabled);
    }

    [Fact]
    public void B2_BladesLoopSpinHurtAndHeadForE()
    {
        Arena a = Build();
        Blade blade = a.blade.GetComponent<Blade>();
        blade.enabled = true;
        var seen = new System.Collections.Generic.List<string>();
        // Records each corner the blade stands exactly on, once per visit. The blade begins on A
        // and is expected to have left it by the first check, so the order reads B, C, D, A, B.
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame();
            GameObject at = new[] { "BladeA", "BladeB", "BladeC", "BladeD" }.Select(GameObject.Find).FirstOrDefault(p => p.transform.position == a.blade.transform.position);
            if (at != null && (seen.Count == 0 || seen.Last() != at.name))
            {
                seen.Add(at.name);
            }
        }
        Assert.Equal(new[] { "BladeB", "BladeC", "BladeD", "BladeA", "BladeB" }, seen.Take(5));
        Assert.NotEqual(0, a.blade.transform.eulerAngles.z);
        // Gravity off keeps the hero on the blade for the frame that hurts it, taking health from
        // 10 to 9.
        Teleport(a.h, a.blade.transform.position.x, a.blade.transform.position.y);
        a.h.rb.gravityScale = 0;
        Engine.Frame();
        Assert.Equal(9, a.h.health);
        // Once the boss is dead, the blade is expected to fall within half a second: collider off,
        // a Rigidbody2D added and y below 4.
        a.life.healthPoints = 0;
        Engine.Run(0.5f);
        Assert.False(a.blade.GetComponent<CircleCollider2D>().enabled);
        Assert.NotNull(a.blade.GetComponent<Rigidbody2D>());
        Assert.True(a.blade.transform.position.y < 4);
    }

    [Fact]
    public void B3_BossCastsArcaneAuraAndThunder()
    {
        Arena a = Build();
        // With the hero at x 8, left of the boss at 12, the skin faces left with x scale -1.
        Teleport(a.h, 8);
        Engine.Frame();
        Assert.Equal(-1, a.skin.transform.localScale.x);
        // Dropping to 8 health casts the arcane spell within 0.4 seconds, placed on the LaserShoot
        // marker picked by towerNumber.
        a.life.healthPoints = 8;
        Engine.Run(0.4f);
        Assert.True(a.arcane.activeSelf);
        Assert.True(a.skin.GetComponent<Animator>().Playing("Attack"));
        GameObject tower = GameObject.Find("LaserShoot" + a.arcane.GetComponent<Arcane>().towerNumber);
        Assert.Equal(tower.transform.position, a.arcane.transform.position);
        // At that marker's x and height 3, the hero's hit object reads NoTag; 0.2 seconds after
        // leaving, it reads Attack again.
        Teleport(a.h, tower.transform.position.x, 3);
        Engine.Frame();
        Assert.Equal("NoTag", a.h.hit.tag);
        Teleport(a.h, 10);
        Engine.Run(0.2f);
        Assert.Equal("Attack", a.h.hit.tag);
        // After 3.3 more seconds, the aura holds the hero at its position, and 2 seconds later it
        // lets go.
        Engine.Run(3.3f);
        Assert.True(a.aura.activeSelf);
        Assert.False(a.h.ctl.move);
        Assert.Equal(a.h.position, a.aura.transform.position);
        Engine.Run(2);
        Assert.False(a.aura.activeSelf);
        Assert.True(a.h.ctl.move);
        Engine.Run(4.5f);
        Assert.False(a.arcane.activeSelf);
        // At 7 health with the attack timer reset, thunder comes between 7.9 and 8.1 seconds and
        // sits at y 7. Its Brushed bolt is destroyed within 3 seconds, leaving an Impact.
        a.life.healthPoints = 7;
        a.ctl.attackTime = 0;
        Engine.Run(7.9f);
        Assert.False(a.thunder.activeSelf);
        Engine.Run(0.2f);
        Assert.True(a.thunder.activeSelf);
        Assert.Equal(7, a.thunder.transform.position.y);
        GameObject bolt = GameObject.Find("Brushed(Clone)");
        Assert.NotNull(bolt);
        Engine.Run(3);
        Assert.False(bolt);
        Assert.False(a.thunder.activeSelf);
        Assert.NotNull(GameObject.Find("Impact(Clone)"));
    }

    [Fact]
    public void B3_ArcaneOnceAtEachHealthStepAndThunderSpeedsUp()
    {
        Arena a = Build();
        // Sets the health, expects the arcane spell within 0.4 seconds, switches it off and
        // expects it to stay off, so each health step casts once.
        void CastsOnceAt(int health)
        {
            a.life.healthPoints = health;
            Engine.Run(0.4f);
            Assert.True(a.arcane.activeSelf);
            a.arcane.SetActive(false);
            Engine.Run(0.4f);
            Assert.False(a.arcane.activeSelf);
        }
        CastsOnceAt(8);
        CastsOnceAt(6);
        CastsOnceAt(4);
        // At 3 health, thunder comes between 4.9 and 5.1 seconds, against 7.9 to 8.1 at 7 health
        // in the test above.
        a.life.healthPoints = 3;
        a.ctl.attackTime = 0;
        a.thunder.SetActive(false);
        Engine.Run(4.9f);
        Assert.False(a.thunder.activeSelf);
        Engine.Run(0.2f);
        Assert.True(a.thunder.activeSelf);
        CastsOnceAt(2);
    }

    [Fact]
    public void B4_TowerPairsShootEnergyBallsAtTheBoss()
    {
        Arena a = Build();
        a.blade.GetComponent<Blade>().enabled = true;
        // One struck tower lights its laser but fires nothing; a ball needs both towers of the
        // pair.
        Strike(a, a.towerA);
        Assert.True(GameObject.Find("LaserShoot1").GetComponent<Animator>().GetBool("active"));
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("EnergyBall(Clone)"));
        Strike(a, a.towerB);
        Engine.Run(0.3f);
        // Find returns only the first match, so the clones are counted among all running Untagged
        // objects.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "EnergyBall(Clone)"));
        Assert.False(GameObject.Find("LaserShoot2").GetComponent<Animator>().GetBool("active"));
        Engine.Run(1.5f);
        // Two balls of hitPoint 2 take the boss from 10 to 6.
        Assert.Equal(6, a.life.healthPoints);
        Assert.Null(GameObject.Find("EnergyBall(Clone)"));
        Assert.NotNull(GameObject.Find("Effect(Clone)"));
        GameObject ball = a.towerA.GetComponent<Tower_Manager>().energyBall;
        // A second pair using Tower_Controller at x 8 and 9 reuses the ball template and takes 4
        // more, down to 2.
        GameObject c = Tower<Tower_Controller>("Tower3", 8, ball), d = Tower<Tower_Controller>("Tower4", 9, ball);
        Set(c.GetComponent<Tower_Controller>(), "tower2", d.transform);
        Set(d.GetComponent<Tower_Controller>(), "tower2", c.transform);
        Strike(a, c);
        Strike(a, d);
        Engine.Run(1.5f);
        Assert.Equal(2, a.life.healthPoints);
        // With the boss at 0 health, strikes on either pair are expected to leave no ball, no
        // further damage and an empty Engine.log.
        a.life.healthPoints = 0;
        Strike(a, a.towerA);
        Strike(a, a.towerB);
        Strike(a, a.towerB);
        Strike(a, a.towerA);
        Engine.Run(0.7f);
        Assert.Null(GameObject.Find("EnergyBall(Clone)"));
        Assert.Equal(0, a.life.healthPoints);
        Assert.Empty(Engine.log);
    }

    [Fact]
    public void B5_LifeBarScalesWithBossHealth()
    {
        Arena a = Build();
        Assert.Equal(1, a.bar.transform.localScale.x);
        // 4 damage from 10 leaves 6, so the bar's x scale is expected at 6 / 10 = 0.6.
        a.life.EnemyDamage(4);
        Engine.Frame();
        Assert.Equal(0.6f, a.bar.transform.localScale.x, 3);
    }

    [Fact]
    public void B6_FightFromTheGateToThePortal()
    {
        Arena a = Build();
        // Level2 is built when loaded, with ground at x 50 and a SpawnScene point at (50, 1),
        // where the hero is expected after the portal.
        Engine.scenes["Level2"] = () =>
        {
            Ground(50, 0, 10);
            Make("Spawn", 50, 1, "SpawnScene");
        };
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Run(6);
        Input.SetAxisRaw("Horizontal", 0);
        Assert.Equal(5, a.h.ctl.speed);
        // Three rounds of pair strikes take 4 each, from 10 to -2, hence the check for at most 0.
        for (int i = 0; i < 3; i++)
        {
            Strike(a, a.towerA);
            Strike(a, a.towerB);
            Engine.Run(1.5f);
        }
        Assert.True(a.life.healthPoints <= 0);
        Assert.False(a.ctl.enabled);
        Assert.False(a.blade.GetComponent<CircleCollider2D>().enabled);
        GameObject skull = GameObject.Find("DeathSkull(Clone)");
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "DeathSkull(Clone)");
        Assert.True(skull.GetComponent<AudioSource>().enabled);
        Assert.True(a.gear.GetComponentInChildren<Animator>().GetBool("active") && a.ctl.activeGear);
        Assert.True(a.lifeBar.GetComponent<Animator>().GetBool("NoActive"));
        Assert.False(a.gateTrigger.GetComponent<BoxCollider2D>().enabled);
        Assert.True(a.heart.activeSelf && a.archers.activeSelf);
        Assert.False(a.gate.GetComponent<Gate_Controller>().isLocked);
        Assert.Equal(6, a.gate.transform.position.y, 1);
        Assert.True(a.portal.GetComponent<Animator>().GetBool("Active"));
        // The skull is gone a second later. After five more seconds, boss music has faded out and
        // the camera music is back at 0.1.
        Engine.Run(1);
        Assert.False(skull);
        Engine.Run(5);
        Assert.Equal(0, a.h.bossMusic.volume);
        Assert.False(a.h.bossMusic.enabled);
        Assert.Equal(0.1f, a.music.volume, 3);
        Strike(a, a.pole);
        Assert.True(a.platforms.activeSelf);
        Assert.True(a.pole.GetComponent<Animator>().Playing("Active"));
        Assert.True(a.pole.GetComponent<AudioSource>().isPlaying);
        Assert.False(a.pole.GetComponent<CapsuleCollider2D>().enabled);
        // At the portal's x 19, the hero starts disappearing within 0.4 seconds and loses control;
        // the scene changes only in the following second.
        Teleport(a.h, 19);
        Engine.Run(0.4f);
        Assert.True(a.h.anim.Playing("Desappear"));
        Assert.False(a.h.ctl.move);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Engine.Run(1);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(50, a.h.position.x, 1);
        Assert.False(a.boss);
        Assert.Empty(Engine.log);
    }

    [Fact]
    public void B_PortalPoleAndTowersWaitForTheirCues()
    {
        Arena a = Build();
        a.blade.GetComponent<Blade>().enabled = true;
        // Before the boss dies, the portal and the pole do nothing: no disappearing, control kept,
        // platforms off and pole collider still on.
        Teleport(a.h, 19);
        Engine.Run(1.5f);
        Assert.False(a.h.anim.Playing("Desappear"));
        Assert.True(a.h.ctl.move);
        Strike(a, a.pole);
        Assert.False(a.platforms.activeSelf);
        Assert.True(a.pole.GetComponent<CapsuleCollider2D>().enabled);
        // A rock with a body at tower A's x overlaps its box for 0.1 seconds, and the tower is
        // expected to stay off, as only a strike counts.
        GameObject rock = Make("Rock", 6, 1.5f);
        rock.Add<Rigidbody2D>("gravityScale", 0f);
        rock.Box(0.5f, 0.5f);
        Engine.Run(0.1f);
        Assert.False(a.towerA.GetComponent<Tower_Manager>().activeTower);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }
}
