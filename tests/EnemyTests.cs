using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// Jobs E1 to E10: the enemies.
public class EnemyTests
{
    static readonly LayerMask floor = 1 << FloorLayer, player = 1 << PlayerLayer;

    static Hero OnGround(float x = 0)
    {
        Engine.Reset("Level1");
        Ground(x, 0, 20);
        Hero h = MakeHero(x, 1, 20);
        Engine.Run(0.6f);
        return h;
    }

    static GameObject Trigger(float x, float y, float w = 1, float h = 2)
    {
        GameObject t = Make("Trigger", x, y);
        t.Box(w, h, true);
        return t;
    }

    static void Teleport(Hero h, float x)
    {
        h.go.transform.position = new Vector3(x, 1, 0);
        h.rb.velocity = Vector2.zero;
    }

    [Fact]
    public void E1_BatsWakeChaseHitAndFall()
    {
        Hero h = OnGround();
        GameObject bat = Make("Bat", 8, 3);
        bat.Add<Rigidbody2D>("gravityScale", 0f, "drag", 5f);
        bat.Add<CircleCollider2D>("radius", 0.2f);
        Character_Manager life = bat.Life(1);
        bat.Add<Bat_Controller>("player", h.go.transform, "hitPoint", 1).enabled = false;
        Trigger(3, 1).Add<Bat_Trigger>("bat", new[] { bat.transform });
        Engine.Run(1);
        Assert.Equal(8, bat.transform.position.x);
        Teleport(h, 3);
        Engine.Run(2);
        Assert.True(Vector2.Distance(bat.transform.position, h.position) <= 1.5f);
        Assert.Equal(20, h.health);
        Engine.Run(1.6f);
        Assert.InRange(h.health, 16, 18);
        life.EnemyDamage(1);
        float y = bat.transform.position.y;
        Engine.Run(0.3f);
        Assert.True(bat.transform.position.y < y - 0.2f);
        Assert.False(bat.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void E2_DemonPatrolsAttacksHurtsAndDies()
    {
        Hero h = OnGround(20);
        GameObject demon = Make("Demon", 0, 1);
        GameObject skin = Make("DemonSkin", 0, 1, null, demon.transform);
        Animator anim = skin.Anim(("Attack", 0.5f));
        anim.AddEvent("Die", 0.1f, "DeathAudio");
        anim.AddEvent("Die", 0.2f, "DisableAudio");
        skin.Add<AudioSource>();
        var deathSound = new AudioClip("demonDeath");
        skin.Add<AudioDemon>("deathSound", deathSound);
        Make("Body", 0, 1, "Enemy", skin.transform).Add<CapsuleCollider2D>("isTrigger", true);
        AudioSource voice = demon.Add<AudioSource>();
        Character_Manager life = demon.Life(2, skin.transform);
        demon.Add<CapsuleCollider2D>("size", new Vector2(4, 1), "isTrigger", true);
        demon.Add<Demon_Controller>("pointA", Make("A", 3, 1).transform, "pointB", Make("B", -3, 1).transform,
            "skin", skin.transform, "player", h.go.transform, "scale", 1f);
        demon.Add<DemonRange>("player", h.go.transform, "skin", skin.transform);
        Make("Claw", 0, 1, null, demon.transform).Box(0.5f, 0.5f, true).gameObject.Add<Demon_AttackCollider>("hitPoint", 2);
        Engine.Run(2);
        Assert.Equal(-1, demon.transform.localScale.x);
        Engine.Run(1.5f);
        Assert.Equal(1, demon.transform.localScale.x);
        Assert.True(demon.transform.position.x < 3);
        Teleport(h, demon.transform.position.x - 1.5f);
        Engine.Run(0.04f);
        Assert.True(anim.Playing("Attack"));
        float x = demon.transform.position.x;
        Engine.Run(0.2f);
        Assert.Equal(x, demon.transform.position.x);
        Teleport(h, demon.transform.position.x);
        Engine.Frame();
        Assert.Equal(18, h.health);
        life.EnemyDamage(2);
        Engine.Run(0.3f);
        Assert.False(demon.GetComponent<Demon_Controller>().enabled);
        Assert.False(demon.GetComponent<CapsuleCollider2D>().enabled);
        Assert.False(skin.GetComponentInChildren<CapsuleCollider2D>().enabled);
        Assert.Contains((deathSound, 0.4f), skin.GetComponent<AudioSource>().oneShots);
        Assert.False(voice.enabled);
    }

    [Fact]
    public void E3_FlyingEyesWakeChaseBiteAndFall()
    {
        Hero h = OnGround();
        GameObject eye = Make("Eye", 6, 3);
        GameObject skin = Make("EyeSkin", 6, 3, null, eye.transform);
        Animator anim = skin.Anim(("Attack", 0.3f));
        anim.AddEvent("Attack", 0.1f, "Attack");
        skin.Add<SpriteRenderer>();
        skin.Add<AudioSource>();
        var bite = new AudioClip("bite");
        skin.Add<FlyingEye_Audio>("attack", bite);
        eye.Add<CircleCollider2D>("radius", 0.3f);
        Character_Manager life = eye.Life(1, skin.transform);
        eye.Add<FlyingEye_Controller>("player", h.go.transform, "skin", skin.transform).enabled = false;
        Make("Bite", 6, 3, null, eye.transform).Box(0.8f, 0.8f, true).gameObject.Add<FlyingEye_Attack>("player", h.go.transform);
        Engine.Run(0.5f);
        Assert.Equal(6, eye.transform.position.x);
        Trigger(0, 1).Add<FlyingTrigger>("flyingEye", new[] { eye.transform });
        Engine.Run(1.5f);
        Assert.True(Vector2.Distance(eye.transform.position, h.position) <= 1.1f);
        Assert.Equal(-1, eye.transform.localScale.x);
        Assert.Contains((bite, 0.1f), skin.GetComponent<AudioSource>().oneShots);
        Teleport(h, eye.transform.position.x);
        Engine.Frame();
        Assert.Equal(19, h.health);
        life.EnemyDamage(1);
        Engine.Frame();
        Assert.Equal(4, skin.GetComponent<SpriteRenderer>().sortingOrder);
        float y = eye.transform.position.y;
        Engine.Run(0.3f);
        Assert.True(eye.transform.position.y < y - 0.2f);
    }

    [Fact]
    public void E4_EyeLightFollowsInsideItsRadiusAndDiesIntoTheSecondEye()
    {
        Hero h = OnGround();
        Make("Pivot", 0, 1.5f, "PositionPlayer1", h.go.transform);
        GameObject glow = Make("Glow"), second = Make("SecondEye");
        second.SetActive(false);
        GameObject eye = Make("EyeLight", 10, 2);
        GameObject skin = Make("EyeLightSkin", 10, 2, null, eye.transform);
        skin.Anim().AddEvent("Die", 0.1f, "DeathAudio");
        AudioSource cry = skin.Add<AudioSource>();
        skin.Add<EyeLight_AudioDeath>();
        eye.Add<CircleCollider2D>();
        eye.Add<AudioSource>();
        Character_Manager life = eye.Life(1, skin.transform);
        eye.Add<Active_EyeLight>("eyeLight2", second);
        eye.Add<EyeLight_Controller>("glowEye", glow, "radiusAggro", 4f, "playerLayer", player).enabled = false;
        GameObject trigger = Trigger(0, 1);
        trigger.Add<EyeLight_Trigger>("eyeLight", eye);
        Engine.Run(0.5f);
        Assert.False(trigger);
        Assert.True(eye.GetComponent<EyeLight_Controller>().enabled);
        Assert.Equal(10, eye.transform.position.x);
        Teleport(h, 7);
        Engine.Run(0.5f);
        Assert.InRange(eye.transform.position.x, 10 - 1.5f, 10 - 1.3f);
        cry.Stop();
        life.EnemyDamage(1);
        Engine.Run(0.2f);
        Assert.False(glow);
        Assert.True(second.activeSelf);
        Assert.False(eye.GetComponent<CircleCollider2D>().enabled);
        Assert.False(eye.GetComponent<AudioSource>().enabled);
        Assert.True(cry.isPlaying);
    }

    // A patrolling walker on a ground that ends at x = -5 and x = 5.
    static GameObject Walker(string name)
    {
        Ground(0, 0, 10);
        GameObject go = Make(name, 0, 1);
        go.Add<Rigidbody2D>();
        go.Add<CapsuleCollider2D>("size", new Vector2(1, 1));
        go.Life(1);
        return go;
    }

    static float[] Patrol(GameObject go, float seconds)
    {
        var xs = new System.Collections.Generic.List<float>();
        for (int i = 0; i < seconds / 0.02f; i++)
        {
            Engine.Frame();
            xs.Add(go.transform.position.x);
        }
        return xs.ToArray();
    }

    [Fact]
    public void E5_HellhoundTurnsAtEdgesRunsAtThePlayerAndDies()
    {
        Hero h = OnGround(-30);
        GameObject hound = Walker("Hound");
        GameObject range = Make("Range", 0, 1, null, hound.transform);
        range.Box(6, 2, true);
        range.Add<HelHound_AttackRange>("hellHound", hound);
        var ctl = hound.Add<HellHound_Controller>("houndRb", hound.GetComponent<Rigidbody2D>(), "animHound", hound.GetComponent<Animator>(),
            "range", range, "speed", 3f, "offsetRight", new Vector2(0.6f, -0.4f), "offsetLeft", new Vector2(-0.6f, -0.4f), "wallSide", floor);
        float[] xs = Patrol(hound, 5);
        Assert.InRange(xs.Max(), 4, 5);
        Assert.InRange(xs.Min(), -5, -4);
        Teleport(h, hound.transform.position.x + 2.5f);
        Engine.Run(0.04f);
        Assert.Equal(6, ctl.speed);
        Assert.Equal(1, ctl.direction);
        Assert.True(hound.GetComponent<Animator>().Playing("Run"));
        Engine.Run(0.5f);
        Assert.Equal(19, h.health);
        hound.GetComponent<Character_Manager>().EnemyDamage(1);
        Engine.Frame();
        Engine.Frame();
        Assert.False(range);
        Engine.Run(0.6f);
        Assert.True(hound);
        Engine.Run(0.2f);
        Assert.False(hound);
    }

    [Fact]
    public void E6_NinjaPatrolsAndPausesToAttack()
    {
        Hero h = OnGround(20);
        GameObject ninja = Make("Ninja", 0, 1);
        GameObject skin = Make("NinjaSkin", 0, 1, null, ninja.transform);
        Animator anim = skin.Anim(("Attack", 0.5f));
        ninja.Add<Ninja_Controller>("pointA", Make("A", 2, 1).transform, "pointB", Make("B", -2, 1).transform, "skin", skin.transform, "speed", 2f);
        GameObject range = Make("NinjaRange", 0, 1, null, ninja.transform);
        range.Box(3, 2, true);
        range.Add<NinjaRange>("skin", skin.transform, "player", h.go.transform);
        float[] xs = Patrol(ninja, 2.5f);
        Assert.Equal(2, xs.Max(), 1);
        Assert.Equal(-1, skin.transform.localScale.x);
        Teleport(h, ninja.transform.position.x + 1);
        Engine.Run(0.04f);
        Assert.Equal(1, skin.transform.localScale.x);
        Assert.True(anim.Playing("Attack"));
        float x = ninja.transform.position.x;
        Engine.Run(0.3f);
        Assert.Equal(x, ninja.transform.position.x);
        Teleport(h, 20);
        Engine.Run(1);
        Assert.NotEqual(x, ninja.transform.position.x);
    }

    [Fact]
    public void E7_SkeletonPatrolsAttacksAndLeavesAnArcher()
    {
        Hero h = OnGround(-30);
        GameObject skel = Walker("Skeleton");
        Animator anim = skel.GetComponent<Animator>();
        anim.SetClip("Attack", 0.5f);
        anim.AddEvent("Die", 0.1f, "AudioDeath");
        skel.Add<AudioSource>();
        GameObject archer = Make("Archer");
        archer.SetActive(false);
        var bones = new AudioClip("bones");
        skel.Add<Skeleton_Controller>("wallSide", floor, "playerLayer", player, "skeletonRb2d", skel.GetComponent<Rigidbody2D>(),
            "skeletonAnim", anim, "offsetRight", new Vector2(0.6f, -0.4f), "offsetLeft", new Vector2(-0.6f, -0.4f),
            "boxSize", new Vector2(1.2f, 1), "boxSizeAttack", new Vector2(3, 1), "archer", archer, "deathAudio", bones);
        GameObject range = Make("SkeletonRange", 0, 1, null, skel.transform);
        range.Box(3, 1, true);
        range.Add<SkeletonRange>();
        Make("Sword", 0, 1, null, skel.transform).Box(0.4f, 0.4f, true).gameObject.Add<Skeleton_AttackCollider>("hitPoint", 3);
        float[] xs = Patrol(skel, 10);
        Assert.InRange(xs.Max(), 4, 5);
        Assert.InRange(xs.Min(), -5, -4);
        Teleport(h, skel.transform.position.x - 1);
        Engine.Frame();
        Assert.True(anim.Playing("Attack"));
        Assert.Equal(180, skel.transform.eulerAngles.y, 1);
        Engine.Run(0.2f);
        Assert.Equal(0, skel.GetComponent<Rigidbody2D>().velocity.x, 2);
        Teleport(h, skel.transform.position.x);
        Engine.Frame();
        Assert.Equal(17, h.health);
        Teleport(h, -30);
        skel.GetComponent<Character_Manager>().EnemyDamage(1);
        Engine.Run(0.3f);
        Assert.False(archer.activeSelf);
        Engine.Run(0.2f);
        Assert.True(archer.activeSelf);
        Assert.Contains((bones, 0.5f), skel.GetComponent<AudioSource>().oneShots);
    }
}
