/*
 * Checks damage sources against a hero from Scene.MakeHero: traps, lava, fireballs cloned from a
 * prefab, the heart pickup, and breakable doors and obstacles. Results are read from health, HUD
 * text, rigidbody velocity, animator states, one-shots and destroyed objects reading false. The
 * Trap helper drops one trap on the hero for a single frame and then removes it. This lets one
 * test run a chain of traps against a single health pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scene;

// Jobs T1 to T4: traps, lava, the heart pickup and breakables.
public class HazardTests
{
    // Puts a trap on the hero for one frame and checks what it cost and how it pushed.
    static void Trap<T>(Hero h, bool trigger, float dx, float vx, float vy, params object[] fields) where T : Component
    {
        // Resetting position and velocity and settling a frame gives each trap the same start, so
        // an earlier push cannot leak into the velocity checked below.
        h.go.transform.position = new Vector3(0, 1, 0);
        h.rb.velocity = Vector2.zero;
        Engine.Frame();
        int before = h.health;
        // The trap is placed dx to the side. With dx 0.75 the solid SpikeCollider box spans 0.25
        // to 1.25, which just meets the hero's edge at 0.25 instead of overlapping him.
        GameObject trap = Make(typeof(T).Name, dx, 1);
        trap.Box(1, 1, trigger);
        trap.Add<T>(fields);
        // One frame after the trap appears, it must have cost exactly one health and set the
        // velocity to (vx, vy) within two decimals.
        Engine.Frame();
        Assert.Equal(before - 1, h.health);
        Assert.Equal(vx, h.rb.velocity.x, 2);
        Assert.Equal(vy, h.rb.velocity.y, 2);
        Object.Destroy(trap);
        Engine.Frame();
    }

    [Fact]
    public void T1_TrapsHurtAndPush()
    {
        // Health 20 leaves room for seven traps at one each: 20 − 7 = 13, the value checked after
        // the last trap.
        Hero h = OnGround(0, 20);
        Trap<SpikeTrap>(h, true, 0, -10, 0);
        Trap<SpikeWall>(h, true, 0, 0, 0, "player", h.go.transform);
        Assert.Equal(2, h.audio.oneShots.Count);
        Trap<SpikeCollider>(h, false, 0.75f, 0, 12, "player", h.go.transform);
        Trap<SpikeGround>(h, true, 0, 0, 6, "forceSpike", 6f);
        Trap<Spike_Collider_L2>(h, true, 0, 0, 8, "forceSpike", 8f);
        Trap<PushHit>(h, true, 0, 10, 2, "player", h.go.transform, "pushForce", 500f, "push", 100f);
        Trap<ContactTop>(h, true, 0, 3, 5, "force", 5f);
        Assert.Equal(13, h.health);

        // A rock falling through a spike trigger must cost no health and write nothing to
        // Engine.log.
        GameObject rock = Make("Rock", 30, 3);
        rock.Add<Rigidbody2D>();
        rock.Box(0.5f, 0.5f);
        GameObject spike = Make("Spike", 30, 0.75f);
        spike.Box(1, 1, true);
        spike.Add<SpikeTrap>();
        Engine.Run(1);
        Assert.Equal(13, h.health);
        Assert.Empty(Engine.log);
    }

    [Fact]
    public void T2_LavaKillsAndSendsTheSkinBehind()
    {
        Hero h = OnGround();
        GameObject lava = Make("Lava", 5, 1, "Lava");
        lava.Box(2, 1, true);
        lava.Add<LavaHitKill>("player", h.go.transform, "heartText", h.heart);
        // Placed inside the lava box, the hero must within one frame drop to 0 health, show 0 on
        // the HUD, lose his controller and have his skin moved to sorting order -3.
        h.go.transform.position = new Vector3(5, 1, 0);
        Engine.Frame();
        Assert.Equal(0, h.health);
        Assert.Equal("0", h.heart.text);
        Assert.False(h.ctl.enabled);
        Assert.Equal(-3, h.skin.GetComponent<SpriteRenderer>().sortingOrder);
    }

    /// <summary>
    /// The prefab is turned -90 degrees with no gravity, so speed 5 is expected as velocity (0,
    /// -5). The Destroy event sits at 0.3 s of the 0.4 s Explosion clip.
    /// </summary>
    static GameObject FireballPrefab()
    {
        GameObject ball = Engine.Prefab("Fireball");
        ball.transform.rotation = Quaternion.Euler(0, 0, -90);
        Rigidbody2D rb = ball.Add<Rigidbody2D>("gravityScale", 0f);
        ball.Box(0.3f, 0.3f, true);
        Animator anim = ball.Anim(("Explosion", 0.4f));
        anim.AddEvent("Explosion", 0.3f, "Destroy");
        ball.Add<Fireball>("speed", 5f, "fireRb", rb, "fireAnim", anim);
        return ball;
    }

    [Fact]
    public void T2_LavaFireballsFlyExplodeAndGo()
    {
        Hero h = OnGround();
        GameObject prefab = FireballPrefab();
        GameObject lava = Make("LavaOverHero", 0, 5);
        lava.Add<Fireball_Lava>("fireball", prefab);
        // By 2.3 s the lava above the hero has fired a clone. Half a second later it has exploded
        // on him, taking health from 3 to 2, and 0.4 s after that it is gone.
        Engine.Run(2.3f);
        GameObject ball = GameObject.Find("Fireball(Clone)");
        Assert.NotNull(ball);
        Assert.Equal(-5, ball.GetComponent<Rigidbody2D>().velocity.y, 3);
        Engine.Run(0.5f);
        Assert.True(ball.GetComponent<Animator>().Playing("Explosion"));
        Assert.Equal(2, h.health);
        Engine.Run(0.4f);
        Assert.False(ball);

        lava.transform.position = new Vector3(10, 5, 0);
        // With the spawner moved to x 10, away from the hero, frames run until Find returns a
        // fresh clone.
        for (ball = null; !ball; ball = GameObject.Find("Fireball(Clone)"))
        {
            Engine.Frame();
        }
        Engine.Run(1);
        // This clone explodes above y 0.5, the ground's top, and health stays at 2.
        Assert.True(ball.transform.position.y > 0.5f);
        Assert.True(ball.GetComponent<Animator>().Playing("Explosion"));
        Engine.Run(0.4f);
        Assert.False(ball);
        Assert.Equal(2, h.health);
    }

    [Fact]
    public void T3_HeartPickupHealsAndItsEffectFollowsTheSkin()
    {
        Hero h = OnGround();
        GameObject effect = Make("HeartEffect");
        effect.Anim().AddEvent("Idle", 0.5f, "Destroy");
        effect.Add<HeartEffect>();
        effect.SetActive(false);
        GameObject heart = Make("Heart", 2, 1);
        heart.Box(0.5f, 0.5f, true);
        heart.Add<Heart_Controller>("heartEffect", effect);
        // Walking right carries the hero into the heart at x 2 within the second. Health goes from
        // 3 to 4 and is still 4 after the effect is destroyed.
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Run(1);
        Assert.Equal(4, h.health);
        Assert.False(heart);
        Assert.True(effect.activeSelf);
        Assert.Equal(h.skin.transform.position.x, effect.transform.position.x, 1);
        Engine.Run(0.5f);
        Assert.False(effect);
        Assert.Equal(4, h.health);
    }

    [Fact]
    public void T4_DoorBreaksAndLightsTheFire()
    {
        // Level1 is reset without a hero, and damage is applied by calling PlayerDamage directly.
        Engine.Reset("Level1");
        GameObject door = Make("Door", 0, 0, null, null, ObjectLayer);
        Objects_Manager life = door.Add<Objects_Manager>("lifePoints", 2);
        Animator anim = door.Anim(("Hurt", 0.2f));
        door.Add<AudioSource>().enabled = false;
        door.Add<CapsuleCollider2D>();
        door.Add<Door_Damage>();
        GameObject fire = Make("Fire"), glow = Make("Glow");
        fire.SetActive(false);
        glow.SetActive(false);
        Make("Torch").Add<FireLightOn>("door", door, "fire", fire, "glow", glow);
        Engine.Frame();
        // With 2 life points, the first hit plays Hurt on animator layer 1 and leaves sound and
        // fire off. The second plays Die, starts the sound, turns off the capsule and shows both
        // fire and glow.
        life.PlayerDamage(1);
        Engine.Frame();
        Assert.True(anim.Playing("Hurt", 1));
        Assert.False(door.GetComponent<AudioSource>().enabled);
        Assert.False(fire.activeSelf);
        life.PlayerDamage(1);
        Engine.Frame();
        Assert.True(anim.Playing("Die"));
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
        Assert.False(door.GetComponent<CapsuleCollider2D>().enabled);
        Assert.True(fire.activeSelf && glow.activeSelf);
    }

    [Fact]
    public void T4_ObstaclesBreakInTwoStages()
    {
        Engine.Reset("Level1");
        GameObject wall = Make("Obstacles");
        Objects_Manager life = wall.Add<Objects_Manager>("lifePoints", 3);
        GameObject a = Make("A"), b = Make("B"), c = Make("C");
        BoxCollider2D box1 = wall.Box(1, 1), box2 = wall.Box(1, 2);
        AudioSource audio = wall.Add<AudioSource>();
        audio.enabled = false;
        wall.Add<Obstacles>("obstacles1", new[] { a, b }, "obstacle2", c, "box1", box1, "box2", box2, "audioSource", audio);
        Engine.Frame();
        // Three damage ends the first stage: a and b are destroyed, box1 goes off and the sound is
        // enabled. Two frames run before the check.
        life.PlayerDamage(3);
        Engine.Frame();
        Engine.Frame();
        Assert.False(a || b);
        Assert.False(box1.enabled);
        Assert.True(audio.enabled);
        // The pool is back at 4 for the second stage. The next 3 damage leaves 1, so c survives
        // until the final hit of 1.
        Assert.Equal(4, life.lifePoints);
        Engine.Run(2);
        Assert.False(audio.enabled);
        life.PlayerDamage(3);
        Engine.Run(1);
        Assert.True(c && box2.enabled);
        life.PlayerDamage(1);
        Engine.Frame();
        Engine.Frame();
        Assert.False(c);
        Assert.False(box2.enabled);
        // After the last stage the wall stays briefly and is gone within 2 s.
        Assert.True(wall);
        Engine.Run(2);
        Assert.False(wall);
    }

    [Fact]
    public void T_PickupLavaAndFireballIgnoreOtherColliders()
    {
        // Every collider here touches the heart, lava or fireball without being the hero. A rock
        // falls onto the heart and through the lava, and the unrotated fireball flies toward a
        // post at x -3.
        Hero h = OnGround();
        GameObject effect = Make("HeartEffect");
        effect.SetActive(false);
        GameObject heart = Make("Heart", 5, 3);
        heart.Box(0.5f, 0.5f, true);
        heart.Add<Heart_Controller>("heartEffect", effect);
        GameObject lava = Make("Lava", 5, 1, "Lava");
        lava.Box(1, 1, true);
        lava.Add<LavaHitKill>("player", h.go.transform, "heartText", h.heart);
        GameObject rock = Make("Rock", 5, 4);
        rock.Add<Rigidbody2D>();
        rock.Box(0.3f, 0.3f);
        GameObject ball = Object.Instantiate(FireballPrefab(), new Vector3(-5, 4, 0), Quaternion.Euler(0, 0, 0));
        Make("Post", -3, 4).Box(0.5f, 0.5f);
        Engine.Run(1);
        Assert.True(heart && !effect.activeSelf);
        Assert.Equal(3, h.health);
        // Passing x -1 within a second, from a start at -5, means the post did not stop the ball,
        // and no Explosion is playing.
        Assert.True(ball.transform.position.x > -1);
        Assert.False(ball.GetComponent<Animator>().Playing("Explosion"));
    }
}
