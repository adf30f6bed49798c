/*
 * Drives each enemy behaviour through a scripted scene and checks the outcome with xUnit asserts.
 * Each test starts a Hero through OnGround with 20 as its second argument and builds the enemy
 * from Scene helpers. It then advances time with Engine.Run or single Engine.Frame calls and
 * asserts on positions, facing, animation state, health, and disabled or destroyed objects.
 * Because Run and Frame advance the whole scene, the order of teleports, damage calls and time
 * steps decides which state each assert sees. The helpers Trigger, Walker, Patrol and Seeker only
 * assemble objects or sample positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// Jobs E1 to E10: the enemies.
public class EnemyTests
{
    /// <summary>
    /// One-bit masks built from the layer indices, so each selects only the floor or only the
    /// player layer. Controllers receive them as their ground and player search masks.
    /// </summary>
    static readonly LayerMask floor = 1 << FloorLayer, player = 1 << PlayerLayer;

    /// <summary>
    /// Builds a w by h box, 1 by 2 by default, on a new object named "Trigger" at (x, y). The wake
    /// scripts added to it react when the hero is moved into this volume, and several tests assert
    /// the object is gone once it has fired.
    /// </summary>
    static GameObject Trigger(float x, float y, float w = 1, float h = 2)
    {
        GameObject t = Make("Trigger", x, y);
        t.Box(w, h, true);
        return t;
    }

    [Fact]
    public void E1_BatsWakeChaseHitAndFall()
    {
        // The hero starts at x 0, outside the trigger at x 3, so the disabled bat must stay
        // asleep.
        Hero h = OnGround(0, 20);
        GameObject bat = Make("Bat", 8, 3);
        bat.Add<Rigidbody2D>("gravityScale", 0f, "drag", 5f);
        bat.Add<CircleCollider2D>("radius", 0.2f);
        Character_Manager life = bat.Life(1);
        bat.Add<Bat_Controller>("player", h.go.transform, "hitPoint", 1).enabled = false;
        Trigger(3, 1).Add<Bat_Trigger>("bat", new[] { bat.transform });
        Engine.Run(1);
        // After one second the bat is still at x 8, so only the trigger can enable its controller.
        Assert.Equal(8, bat.transform.position.x);
        Teleport(h, 3);
        Engine.Run(2);
        Assert.True(Vector2.Distance(bat.transform.position, h.position) <= 1.5f);
        // Closing in does no damage by itself; health only drops during the following 1.6 seconds.
        Assert.Equal(20, h.health);
        Engine.Run(1.6f);
        // With hitPoint 1, health of 16 to 18 means two to four hits landed, which allows some
        // slack in attack timing.
        Assert.InRange(h.health, 16, 18);
        // One point of damage against Life(1) kills the bat. Its height is sampled right after, so
        // the next check measures the fall.
        life.EnemyDamage(1);
        float y = bat.transform.position.y;
        Engine.Run(0.3f);
        Assert.True(bat.transform.position.y < y - 0.2f);
        Assert.False(bat.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void E2_DemonPatrolsAttacksHurtsAndDies()
    {
        // The hero waits at x 20, far from the patrol between A at 3 and B at -3.
        Hero h = OnGround(20, 20);
        GameObject demon = Make("Demon", 0, 1);
        GameObject skin = Make("DemonSkin", 0, 1, null, demon.transform);
        Animator anim = skin.Anim(("Attack", 0.5f));
        // The Die clip fires DeathAudio at 0.1 s and DisableAudio at 0.2 s, both inside the 0.3
        // seconds run after the kill.
        anim.AddEvent("Die", 0.1f, "DeathAudio");
        anim.AddEvent("Die", 0.2f, "DisableAudio");
        skin.Add<AudioSource>();
        var deathSound = new AudioClip("demonDeath");
        skin.Add<AudioDemon>("deathSound", deathSound);
        Make("Body", 0, 1, "Enemy", skin.transform).Add<CapsuleCollider2D>("isTrigger", true);
        AudioSource voice = demon.Add<AudioSource>();
        // Two life points; the later EnemyDamage(2) spends exactly both.
        Character_Manager life = demon.Life(2, skin.transform);
        demon.Add<CapsuleCollider2D>("size", new Vector2(4, 1), "isTrigger", true);
        demon.Add<Demon_Controller>("pointA", Make("A", 3, 1).transform, "pointB", Make("B", -3, 1).transform,
            "skin", skin.transform, "player", h.go.transform, "scale", 1f);
        demon.Add<DemonRange>("player", h.go.transform, "skin", skin.transform);
        Make("Claw", 0, 1, null, demon.transform).Box(0.5f, 0.5f, true).gameObject.Add<Demon_AttackCollider>("hitPoint", 2);
        Engine.Run(2);
        // After two seconds the demon has turned toward B and faces left (x scale -1). After 1.5
        // more it faces right again and is back inside x 3.
        Assert.Equal(-1, demon.transform.localScale.x);
        Engine.Run(1.5f);
        Assert.Equal(1, demon.transform.localScale.x);
        Assert.True(demon.transform.position.x < 3);
        // A hero 1.5 units to the left is inside the demon's 4-wide trigger capsule, whose half
        // width is 2.
        Teleport(h, demon.transform.position.x - 1.5f);
        // Two 0.02-second frames are enough to start the Attack clip.
        Engine.Run(0.04f);
        Assert.True(anim.Playing("Attack"));
        float x = demon.transform.position.x;
        Engine.Run(0.2f);
        // The demon must not move while attacking.
        Assert.Equal(x, demon.transform.position.x);
        // On the claw box, one frame of contact takes hitPoint 2 from 20, leaving 18.
        Teleport(h, demon.transform.position.x);
        Engine.Frame();
        Assert.Equal(18, h.health);
        life.EnemyDamage(2);
        Engine.Run(0.3f);
        Assert.False(demon.GetComponent<Demon_Controller>().enabled);
        Assert.False(demon.GetComponent<CapsuleCollider2D>().enabled);
        Assert.False(skin.GetComponentInChildren<CapsuleCollider2D>().enabled);
        // The skin's source records the death sound with 0.4 as its second value, and the demon's
        // own voice source ends disabled.
        Assert.Contains((deathSound, 0.4f), skin.GetComponent<AudioSource>().oneShots);
        Assert.False(voice.enabled);
    }

    [Fact]
    public void E3_FlyingEyesWakeChaseBiteAndFall()
    {
        Hero h = OnGround(0, 20);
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
        // Until a trigger exists, the disabled controller leaves the eye at x 6.
        Engine.Run(0.5f);
        Assert.Equal(6, eye.transform.position.x);
        // The trigger is placed only now, directly on the hero at x 0, so the wake happens in the
        // following steps.
        Trigger(0, 1).Add<FlyingTrigger>("flyingEye", new[] { eye.transform });
        Engine.Run(1.5f);
        // Within 1.5 seconds the eye closes to 1.1 units and faces left (x scale -1), toward the
        // hero.
        Assert.True(Vector2.Distance(eye.transform.position, h.position) <= 1.1f);
        Assert.Equal(-1, eye.transform.localScale.x);
        // The Attack clip's event at 0.1 s plays the bite clip, recorded with 0.1 as its second
        // value.
        Assert.Contains((bite, 0.1f), skin.GetComponent<AudioSource>().oneShots);
        Teleport(h, eye.transform.position.x);
        // One frame overlapping the Bite box costs exactly one health point.
        Engine.Frame();
        Assert.Equal(19, h.health);
        life.EnemyDamage(1);
        Engine.Frame();
        // One frame after the killing blow, the skin's sortingOrder is 4.
        Assert.Equal(4, skin.GetComponent<SpriteRenderer>().sortingOrder);
        float y = eye.transform.position.y;
        Engine.Run(0.3f);
        Assert.True(eye.transform.position.y < y - 0.2f);
    }

    [Fact]
    public void E4_EyeLightFollowsInsideItsRadiusAndDiesIntoTheSecondEye()
    {
        Hero h = OnGround(0, 20);
        // A child tagged PositionPlayer1 sits 1.5 units above the hero's origin.
        Make("Pivot", 0, 1.5f, "PositionPlayer1", h.go.transform);
        GameObject glow = Make("Glow"), second = Make("SecondEye");
        // The second eye starts inactive and must be switched on by the first eye's death.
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
        // The trigger is destroyed after firing and has enabled the controller.
        Assert.False(trigger);
        Assert.True(eye.GetComponent<EyeLight_Controller>().enabled);
        // At x 0 the hero is 10 units away, outside radiusAggro 4, so the eye stays at x 10.
        Assert.Equal(10, eye.transform.position.x);
        // At x 7 the hero is 3 units away, inside the radius. In half a second the eye moves 1.3
        // to 1.5 units toward it.
        Teleport(h, 7);
        Engine.Run(0.5f);
        Assert.InRange(eye.transform.position.x, 10 - 1.5f, 10 - 1.3f);
        // Stopping the cry first means isPlaying at the end can only come from the Die clip's
        // DeathAudio event.
        cry.Stop();
        life.EnemyDamage(1);
        Engine.Run(0.2f);
        // Death destroys the glow, activates the second eye, and disables the eye's collider and
        // audio source.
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

    /// <summary>
    /// Advances one frame per 0.02 seconds of the requested time and records x after each frame.
    /// Five seconds gives about 250 samples, whose minimum and maximum show how far the patrol
    /// reached each way.
    /// </summary>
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
        // The hero at x -30 is well off the ground the hound walks on.
        Hero h = OnGround(-30, 20);
        GameObject hound = Walker("Hound");
        GameObject range = Make("Range", 0, 1, null, hound.transform);
        // The range box is 6 wide, so a hero counts as in range up to 3 units from its centre.
        range.Box(6, 2, true);
        range.Add<HelHound_AttackRange>("hellHound", hound);
        var ctl = hound.Add<HellHound_Controller>("houndRb", hound.GetComponent<Rigidbody2D>(), "animHound", hound.GetComponent<Animator>(),
            "range", range, "speed", 3f, "offsetRight", new Vector2(0.6f, -0.4f), "offsetLeft", new Vector2(-0.6f, -0.4f), "wallSide", floor);
        // Over five seconds the hound comes within a unit of both ground ends without passing
        // them, so it turns at the edges.
        float[] xs = Patrol(hound, 5);
        Assert.InRange(xs.Max(), 4, 5);
        Assert.InRange(xs.Min(), -5, -4);
        // A hero 2.5 units ahead is inside the range. Within two frames speed doubles from 3 to 6,
        // direction is 1 and Run plays.
        Teleport(h, hound.transform.position.x + 2.5f);
        Engine.Run(0.04f);
        Assert.Equal(6, ctl.speed);
        Assert.Equal(1, ctl.direction);
        Assert.True(hound.GetComponent<Animator>().Playing("Run"));
        Engine.Run(0.5f);
        // Half a second of contact costs one health point.
        Assert.Equal(19, h.health);
        hound.GetComponent<Character_Manager>().EnemyDamage(1);
        Engine.Frame();
        Engine.Frame();
        // Two frames after the kill the range object is gone. The hound survives 0.64 seconds and
        // is destroyed by 0.84.
        Assert.False(range);
        Engine.Run(0.6f);
        Assert.True(hound);
        Engine.Run(0.2f);
        Assert.False(hound);
    }

    [Fact]
    public void E6_NinjaPatrolsAndPausesToAttack()
    {
        Hero h = OnGround(20, 20);
        GameObject ninja = Make("Ninja", 0, 1);
        GameObject skin = Make("NinjaSkin", 0, 1, null, ninja.transform);
        Animator anim = skin.Anim(("Attack", 0.5f));
        // Patrol points A at 2 and B at -2, at speed 2.
        ninja.Add<Ninja_Controller>("pointA", Make("A", 2, 1).transform, "pointB", Make("B", -2, 1).transform, "skin", skin.transform, "speed", 2f);
        GameObject range = Make("NinjaRange", 0, 1, null, ninja.transform);
        // The range box is 3 wide, so a hero 1 unit away is inside it.
        range.Box(3, 2, true);
        range.Add<NinjaRange>("skin", skin.transform, "player", h.go.transform);
        float[] xs = Patrol(ninja, 2.5f);
        // In 2.5 seconds the ninja reaches x 2 (to one decimal) and turns back, leaving its skin
        // facing left.
        Assert.Equal(2, xs.Max(), 1);
        Assert.Equal(-1, skin.transform.localScale.x);
        // With the hero one unit to the right, the skin faces right and Attack plays within two
        // frames.
        Teleport(h, ninja.transform.position.x + 1);
        Engine.Run(0.04f);
        Assert.Equal(1, skin.transform.localScale.x);
        Assert.True(anim.Playing("Attack"));
        float x = ninja.transform.position.x;
        Engine.Run(0.3f);
        // The position sampled before must not change while the hero stays in range.
        Assert.Equal(x, ninja.transform.position.x);
        // Once the hero is at x 20, out of range, the patrol resumes.
        Teleport(h, 20);
        Engine.Run(1);
        Assert.NotEqual(x, ninja.transform.position.x);
    }

    [Fact]
    public void E7_SkeletonPatrolsAttacksAndLeavesAnArcher()
    {
        Hero h = OnGround(-30, 20);
        GameObject skel = Walker("Skeleton");
        Animator anim = skel.GetComponent<Animator>();
        // A 0.5-second Attack clip, plus a Die event at 0.1 s that calls AudioDeath.
        anim.SetClip("Attack", 0.5f);
        anim.AddEvent("Die", 0.1f, "AudioDeath");
        skel.Add<AudioSource>();
        GameObject archer = Make("Archer");
        // The archer left behind starts inactive.
        archer.SetActive(false);
        var bones = new AudioClip("bones");
        skel.Add<Skeleton_Controller>("wallSide", floor, "playerLayer", player, "skeletonRb2d", skel.GetComponent<Rigidbody2D>(),
            "skeletonAnim", anim, "offsetRight", new Vector2(0.6f, -0.4f), "offsetLeft", new Vector2(-0.6f, -0.4f),
            "boxSize", new Vector2(1.2f, 1), "boxSizeAttack", new Vector2(3, 1), "archer", archer, "deathAudio", bones);
        GameObject range = Make("SkeletonRange", 0, 1, null, skel.transform);
        range.Box(3, 1, true);
        range.Add<SkeletonRange>();
        Make("Sword", 0, 1, null, skel.transform).Box(0.4f, 0.4f, true).gameObject.Add<Skeleton_AttackCollider>("hitPoint", 3);
        // Ten seconds of patrol reach both ground ends, as for the hound.
        float[] xs = Patrol(skel, 10);
        Assert.InRange(xs.Max(), 4, 5);
        Assert.InRange(xs.Min(), -5, -4);
        // One unit to the left: after one frame Attack plays, and the skeleton faces left through
        // a 180-degree y rotation, not a negative scale.
        Teleport(h, skel.transform.position.x - 1);
        Engine.Frame();
        Assert.True(anim.Playing("Attack"));
        Assert.Equal(180, skel.transform.eulerAngles.y, 1);
        Engine.Run(0.2f);
        // Horizontal velocity is zero while attacking.
        Assert.Equal(0, skel.GetComponent<Rigidbody2D>().velocity.x, 2);
        // On the sword box, one frame costs hitPoint 3, leaving 17.
        Teleport(h, skel.transform.position.x);
        Engine.Frame();
        Assert.Equal(17, h.health);
        // The hero is sent away before the kill so no further hits land.
        Teleport(h, -30);
        skel.GetComponent<Character_Manager>().EnemyDamage(1);
        Engine.Run(0.3f);
        // The archer is still inactive 0.3 seconds after death and active by 0.5; the bones clip
        // is recorded with 0.5.
        Assert.False(archer.activeSelf);
        Engine.Run(0.2f);
        Assert.True(archer.activeSelf);
        Assert.Contains((bones, 0.5f), skel.GetComponent<AudioSource>().oneShots);
    }

    // A seeker as the scene holds it: asleep, its collider off and no gravity.
    static GameObject Seeker(float x, Hero h)
    {
        GameObject go = Make("Seeker", x, 1);
        // The object stays inactive while its parts are added and is activated at the end. Its
        // controller stays disabled and its body collider off.
        go.SetActive(false);
        Rigidbody2D rb = go.Add<Rigidbody2D>("gravityScale", 0f);
        CapsuleCollider2D body = go.Add<CapsuleCollider2D>("size", new Vector2(0.8f, 1));
        body.enabled = false;
        go.Life(1);
        go.Add<Seeker_Controller>("seekerAnim", go.GetComponent<Animator>(), "seekerSR", go.Add<SpriteRenderer>(), "seekerRB", rb,
            "seekerCC", body, "playerLayer", player, "boxSize", new Vector2(12, 3), "speed", 2f, "radiusAttack", 1f).enabled = false;
        // The Axe box sits 1 unit to the right of the seeker.
        Make("Axe", x + 1, 1, null, go.transform).Box(1.4f, 0.5f, true).gameObject.Add<Seeker_AttackCollider>();
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void E8_SeekersWakeOneAfterAnother()
    {
        Hero h = OnGround(0, 20);
        // Seekers at x 6, -6 and 8. Only the first one's collider and body are given to the
        // trigger directly.
        GameObject[] s = { Seeker(6, h), Seeker(-6, h), Seeker(8, h) };
        GameObject trigger = Trigger(2, 1);
        trigger.Add<SeekerTrigger>("skeletonSeeker", s[0], "skeletonSeeker2", s[1], "skeletonSeeker3", s[2],
            "skeletonCollider", s[0].GetComponent<CapsuleCollider2D>(), "skeletonRB", s[0].GetComponent<Rigidbody2D>());
        Engine.Run(0.5f);
        // The 1-wide trigger at x 2 spans 1.5 to 2.5, so a hero at x 0 leaves the first seeker at
        // x 6.
        Assert.Equal(6, s[0].transform.position.x);
        // With the hero in the trigger, the first seeker within 0.2 s has canSpawn set, moves left
        // at speed 2 (velocity -2) and faces left.
        Teleport(h, 2);
        Engine.Run(0.2f);
        Assert.True(s[0].GetComponent<Animator>().GetBool("canSpawn"));
        Assert.Equal(-2, s[0].GetComponent<Rigidbody2D>().velocity.x, 2);
        Assert.Equal(180, s[0].transform.eulerAngles.y, 1);
        // 2.5 seconds later it is attacking and stopped, the hero has lost two points, and the
        // second seeker still waits.
        Engine.Run(2.5f);
        Assert.True(s[0].GetComponent<Animator>().GetBool("canAttack"));
        Assert.Equal(0, s[0].GetComponent<Rigidbody2D>().velocity.x, 2);
        Assert.Equal(18, h.health);
        Assert.False(s[1].GetComponent<Seeker_Controller>().enabled);
        // Seekers are killed in turn. Two frames after each kill it is dead with its collider off,
        // and for the first two the next seeker's controller and collider are on.
        for (int i = 0; i < 3; i++)
        {
            s[i].GetComponent<Character_Manager>().EnemyDamage(1);
            Engine.Frame();
            Engine.Frame();
            Assert.True(s[i].GetComponent<Seeker_Controller>().isDead);
            Assert.False(s[i].GetComponent<CapsuleCollider2D>().enabled);
            if (i < 2)
            {
                Assert.True(s[i + 1].GetComponent<Seeker_Controller>().enabled);
                Assert.True(s[i + 1].GetComponent<CapsuleCollider2D>().enabled);
            }
        }
        // The trigger outlives the chain and is destroyed within half a second of the third death.
        Assert.True(trigger);
        Engine.Run(0.5f);
        Assert.False(trigger);
    }

    [Fact]
    public void E9_WormSpitsFireballsAtASeenPlayer()
    {
        Hero h = OnGround(-30, 20);
        GameObject worm = Walker("Worm");
        Animator anim = worm.GetComponent<Animator>();
        anim.SetClip("Attack", 0.5f);
        anim.AddEvent("Attack", 0.1f, "AudioFireball");
        anim.AddEvent("Attack", 0.3f, "Attack");
        AudioSource audio = worm.Add<AudioSource>();
        GameObject ball = Engine.Prefab("Fireball_Worm");
        ball.Add<Rigidbody2D>("gravityScale", 0f);
        ball.Box(0.3f, 0.3f, true);
        ball.Anim(("Explosion", 0.3f));
        ball.Add<Fireball_Worm>("fireballSpeed", 6f, "lifeTimeFireball", 3f, "fireballRb", ball.GetComponent<Rigidbody2D>(), "fireballAnim", ball.GetComponent<Animator>());
        GameObject mouth = Make("Mouth", 0.6f, 1.2f, null, worm.transform);
        GameObject top = Make("Top", 0, 1.6f, null, worm.transform);
        var spit = new AudioClip("spit");
        var die = new AudioClip("wormDie");
        worm.Add<Worm_Controller>("wormSpeed", 1f, "offsetRight", new Vector2(0.6f, -0.4f), "offsetLeft", new Vector2(-0.6f, -0.4f),
            "boxSize", new Vector2(1, 1), "boxSizeAttack", new Vector2(14, 2), "wallSide", floor, "playerLayer", player, "wormAnim", anim,
            "audioSource", audio, "wormRb", worm.GetComponent<Rigidbody2D>(), "fireball", ball, "fireballPosition", mouth,
            "contactTopCollider", top.Add<CapsuleCollider2D>(), "wormFireball", spit, "wormDie", die);
        float[] xs = Patrol(worm, 1);
        // At wormSpeed 1, one second of patrol moves the worm about one unit to the right.
        Assert.Equal(1, xs.Last() - xs.First(), 1);
        // At x -4 the hero is about five units left of the worm, inside the half width of 7 of the
        // 14-wide attack box.
        Teleport(h, -4);
        // After 0.8 seconds the worm faces left and stands still. The Attack event at 0.1 s has
        // played spit, recorded with 0.2.
        Engine.Run(0.8f);
        Assert.Equal(180, worm.transform.eulerAngles.y, 1);
        Assert.Equal(0, worm.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Contains((spit, 0.2f), audio.oneShots);
        // The Attack event at 0.3 s has spawned a clone of the fireball prefab moving left at
        // fireballSpeed 6.
        GameObject fire = GameObject.Find("Fireball_Worm(Clone)");
        Assert.Equal(-6, fire.GetComponent<Rigidbody2D>().velocity.x, 2);
        // Steps frame by frame, for at most 100 frames, until the fireball's hit lowers health.
        for (int i = 0; i < 100 && h.health == 20; i++)
        {
            Engine.Frame();
        }
        // 0.1 s after the hit the ball has stopped. After 1.4 s more it is destroyed and the
        // damage remains.
        Engine.Run(0.1f);
        Assert.Equal(Vector2.zero, fire.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(1.4f);
        Assert.True(h.health < 20);
        Assert.False(fire);
        // After the kill the die clip is recorded with 0.1. The worm still exists at 1.9 seconds
        // and is gone by 2.1.
        worm.GetComponent<Character_Manager>().EnemyDamage(1);
        Engine.Run(1.9f);
        Assert.Contains((die, 0.1f), audio.oneShots);
        Assert.True(worm);
        Engine.Run(0.2f);
        Assert.False(worm);
    }

    [Fact]
    public void E10_ArcaneArchersAppearRollAndShoot()
    {
        Hero h = OnGround(0, 20);
        Make("Wall", -8, 1, "Wallside").Box(0.5f, 4);
        GameObject shot = Engine.Prefab("Projectile_Arcane");
        shot.Add<Rigidbody2D>("gravityScale", 0f);
        shot.Box(0.3f, 0.3f, true);
        GameObject glow = Make("Glow", 0, 0, null, shot.transform);
        glow.SetActive(false);
        GameObject burst = Engine.Prefab("Impact");
        shot.Add<Projectile_Arcane>("speedProjectile", 8f, "lifeTimeProjectile", 3f, "projectileImpact", burst, "lightProjectile", glow);
        GameObject archer = Make("Archer", 5, 1);
        archer.SetActive(false);
        Rigidbody2D rb = archer.Add<Rigidbody2D>();
        archer.Add<CapsuleCollider2D>("size", new Vector2(0.8f, 1));
        Animator anim = archer.Life(1).GetComponent<Animator>();
        // Attack lasts 0.25 s and fires Shooter at 0.2 s; Roll lasts 0.4 s.
        anim.SetClip("Attack", 0.25f);
        anim.SetClip("Roll", 0.4f);
        anim.AddEvent("Attack", 0.2f, "Shooter");
        GameObject range = Make("Range", 5, 1, null, archer.transform);
        // The 12 by 2 range capsule centred at x 5 spans x -1 to 11, so a hero at x 0 is in range.
        range.Add<CapsuleCollider2D>("size", new Vector2(12, 2), "isTrigger", true);
        range.Add<Attack_Range>("animatorArcher", anim);
        archer.Add<Shoot>("projectile", shot, "shootPos", Make("Bow", 5.5f, 1.2f, null, archer.transform));
        archer.Add<ArcherArcane_Controller>("disableRange", range, "rollForce", 4f, "offsetUp", new Vector2(0, 1.2f),
            "boxSizeBottom", new Vector2(1.6f, 1), "boxSizeTop", new Vector2(1, 0.4f), "playerLayer", player, "arcaneRb", rb,
            "arcaneAnim", anim, "audioSource", archer.Add<AudioSource>());
        GameObject trigger = Trigger(0, 1);
        trigger.Add<ArcherArcane_Trigger>("archerArcane", new[] { archer });
        // The trigger sits on the hero: within 0.1 s the archer is active and the trigger is
        // destroyed.
        Engine.Run(0.1f);
        Assert.True(archer.activeSelf);
        Assert.False(trigger);
        Engine.Run(0.1f);
        // One more 0.1 s and the archer faces left, toward the hero.
        Assert.Equal(180, archer.transform.eulerAngles.y, 1);
        // Within 1.5 s a shot has hit the hero and left an Impact clone.
        Engine.Run(1.5f);
        Assert.True(h.health < 20);
        Assert.NotNull(GameObject.Find("Impact(Clone)"));
        // With the hero at 5.6, right beside the archer, mass is 100 after three frames.
        Teleport(h, 5.6f);
        Engine.Run(0.06f);
        Assert.Equal(100, rb.mass);
        // The hero is placed 1.3 above the archer, inside the top box at offsetUp 1.2. One frame
        // starts Roll with velocity -4, rollForce 4 to the left.
        h.go.transform.position = new Vector3(5, 2.3f, 0);
        Engine.Frame();
        Assert.True(anim.Playing("Roll"));
        Assert.Equal(-4, rb.velocity.x, 2);
        // At x 8 the hero is in neither box, so mass returns to 1 and the archer faces right.
        Teleport(h, 8);
        Engine.Frame();
        Assert.Equal(1, rb.mass);
        Assert.Equal(0, archer.transform.eulerAngles.y, 1);
        // Stopping audio first means isPlaying proves the death started the sound; the range
        // collider is disabled as well.
        archer.GetComponent<AudioSource>().Stop();
        archer.GetComponent<Character_Manager>().EnemyDamage(1);
        Engine.Frame();
        Assert.False(range.GetComponent<CapsuleCollider2D>().enabled);
        Assert.True(archer.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void E10_ProjectileBurstsOnWallsAndLightsUpOutsideLevel1()
    {
        Hero h = OnGround(0, 20);
        // The scene is reset under the level name Level2 to reach the branch outside Level1.
        Engine.Reset("Level2");
        Make("Wall", -3, 1, "Wallside").Box(0.5f, 4);
        // A separate object tagged Player waits far off at (20, 20).
        Make("Player", 20, 20, "Player");
        GameObject glow = Make("Glow");
        glow.SetActive(false);
        GameObject shot = Make("Shot", 0, 1);
        // A 180-degree y rotation points the shot left, toward the wall at x -3.
        shot.transform.rotation = Quaternion.Euler(0, 180, 0);
        shot.Add<Rigidbody2D>("gravityScale", 0f);
        shot.Box(0.3f, 0.3f, true);
        glow.transform.SetParent(shot.transform);
        shot.Add<Projectile_Arcane>("speedProjectile", 8f, "lifeTimeProjectile", 3f, "projectileImpact", Engine.Prefab("Impact"), "lightProjectile", glow);
        Engine.Frame();
        // Outside Level1 the glow is on after the first frame.
        Assert.True(glow.activeSelf);
        // At speed 8 the shot travels 4 units in 0.5 s, more than the 3 to the wall. It is
        // destroyed and leaves an Impact clone.
        Engine.Run(0.5f);
        Assert.False(shot);
        Assert.NotNull(GameObject.Find("Impact(Clone)"));
    }

    [Fact]
    public void E_WakeTriggersIgnoreOtherColliders()
    {
        Hero h = OnGround(0, 20);
        GameObject bat = Make("Bat", 8, 3);
        bat.Add<Bat_Controller>("player", h.go.transform).enabled = false;
        GameObject eye = Make("Eye", 8, 3);
        eye.Add<FlyingEye_Controller>("player", h.go.transform).enabled = false;
        // The zone at x 5 is away from the hero at x 0, and both wake scripts share it.
        GameObject zone = Trigger(5, 1);
        zone.Add<Bat_Trigger>("bat", new[] { bat.transform });
        zone.Add<FlyingTrigger>("flyingEye", new[] { eye.transform });
        // A rock with a non-trigger box and no gravity sits inside the zone.
        GameObject rock = Make("Rock", 5, 1);
        rock.Add<Rigidbody2D>("gravityScale", 0f);
        rock.Box(0.5f, 0.5f);
        Engine.Run(0.2f);
        // After 0.2 s neither controller is enabled and FlyingTrigger is still enabled, so the
        // rock fires neither wake script.
        Assert.False(bat.GetComponent<Bat_Controller>().enabled || eye.GetComponent<FlyingEye_Controller>().enabled);
        Assert.True(zone.GetComponent<FlyingTrigger>().enabled);
    }
}
