/*
 * Checks scripted event components. Each scene is built from the Scene helpers, the hero is
 * teleported into trigger zones at x 3, and the engine clock is advanced with Engine.Run or
 * Engine.Frame. The asserts then read positions, audio, animator states, activation and
 * destruction. Every test starts from a fresh Level1 through OnGround, so no objects carry over
 * between tests. Destroyed objects read false through Unity's bool conversion.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;
using static Scene;

// Jobs V1 to V3: scripted events, lights and sounds.
public class EventTests
{
    /// <summary>
    /// A 1 by 2 trigger box at height 1. At x 3 it spans 2.5 to 3.5, clear of the hero at x 0, so
    /// Teleport(h, 3) is what puts him inside.
    /// </summary>
    static GameObject Zone(string name, float x = 0)
    {
        GameObject zone = Make(name, x, 1);
        zone.Box(1, 2, true);
        return zone;
    }

    /// <summary>
    /// The bat's sound and BatDecoration start disabled so a trigger can be seen enabling them. The
    /// Roost 8 units to the right is where a started bat ends up: a bat at -5 finishes at 3.
    /// </summary>
    static GameObject Bat(float x)
    {
        GameObject bat = Make("Bat", x, 5);
        bat.Add<AudioSource>().enabled = false;
        bat.Add<BatDecoration>("pointA", Make("Roost", x + 8, 5).transform).enabled = false;
        return bat;
    }

    [Fact]
    public void V1_BatAndGhostEventsStart()
    {
        Hero h = OnGround();
        GameObject bat = Bat(-5), bat2 = Bat(-10);
        GameObject ghost = Make("GhostD", 0, 6);
        ghost.Add<ghostD_Controller>("pointA", Make("GhostEnd", 15, 6).transform).enabled = false;
        GameObject bats = Zone("BatTrigger", 3);
        bats.Add<BatTrigger>("bat", new[] { bat.transform });
        GameObject ghosts = Zone("GhostTrigger", 3);
        AudioSource horror = ghosts.Add<AudioSource>();
        horror.Stop();
        ghosts.Add<GhostD_Trigger>("ghost", ghost.transform, "bat", new[] { bat2.transform });
        // A rock held in the zone by zero gravity is a non-hero collider. The first run asserts
        // the bat has not moved, so the zone must ignore the rock.
        GameObject rock = Make("Rock", 3, 1);
        rock.Add<Rigidbody2D>("gravityScale", 0f);
        rock.Box(0.5f, 0.5f);
        Engine.Run(0.5f);
        Assert.Equal(-5, bat.transform.position.x);
        Teleport(h, 3);
        Engine.Run(0.5f);
        // The bat covers 4 units in 0.5 s and rests at its roost at 3 after the 2 s run. The ghost
        // likewise ends at GhostEnd at 15.
        Assert.Equal(-1, bat.transform.position.x, 2);
        Assert.True(bat.GetComponent<AudioSource>().isPlaying);
        Assert.False(bats.GetComponent<BoxCollider2D>().enabled || bats.GetComponent<BatTrigger>().enabled);
        Assert.Equal(7.5f, ghost.transform.position.x, 2);
        Assert.True(horror.isPlaying);
        // The ghost trigger starts bat2's decoration but leaves its sound off, unlike the bat
        // trigger.
        Assert.True(bat2.GetComponent<BatDecoration>().enabled);
        Assert.False(bat2.GetComponent<AudioSource>().enabled);
        Assert.False(ghosts.GetComponent<BoxCollider2D>().enabled);
        Engine.Run(2);
        Assert.Equal(3, bat.transform.position.x, 2);
        Assert.Equal(15, ghost.transform.position.x, 2);
    }

    [Fact]
    public void V1_GhostShadowSoundsAndSpriteOrder()
    {
        Hero h = OnGround();
        GameObject ghost = Make("Ghost", 5, 3);
        SpriteRenderer look = ghost.Add<SpriteRenderer>();
        look.enabled = false;
        AudioSource wail = ghost.Add<AudioSource>();
        wail.enabled = false;
        Animator anim = ghost.Add<Animator>();
        GameObject shadow = Make("Shadow", 5, 0);
        shadow.Add<MoveShadow>("speed", 1f);
        shadow.SetActive(false);
        // All the zones in this test sit at x 3, so one teleport sets them all off together.
        Zone("TriggerG", 3).Add<Trigger_G>("ghost", ghost, "ghostAudio", wail, "ghostAnim", anim, "ghostShadow", shadow);
        GameObject seen = Zone("Sound1", 3);
        var iSeeYou = new AudioClip("iSeeYou");
        seen.Add<AudioSource>();
        seen.Add<Sound_1>("iSeeYou", iSeeYou);
        GameObject music = Zone("Audio1", 3);
        AudioSource track = music.Add<AudioSource>();
        track.enabled = false;
        music.Add<Trigger_Audio1>("audioSource", track, "box", music.GetComponent<BoxCollider2D>());
        GameObject back = Make("Back");
        SpriteRenderer order = back.Add<SpriteRenderer>();
        Zone("Teste", 3).Add<teste>("player", back);
        // One frame passes with the hero at x 0, outside every zone, before he is moved in.
        Engine.Frame();
        Teleport(h, 3);
        Engine.Run(0.3f);
        // The ghost is still hidden at 0.3 s and shows by 0.5 s, so its appearance is expected
        // after a delay.
        Assert.False(look.enabled);
        Assert.Equal(1, order.sortingOrder);
        // Exactly one one-shot, iSeeYou at 0.4, is expected, and the zone's box is disabled
        // afterwards.
        Assert.Equal(new[] { (iSeeYou, 0.4f) }, seen.GetComponent<AudioSource>().oneShots);
        Assert.False(seen.GetComponent<BoxCollider2D>().enabled);
        Assert.True(track.isPlaying);
        Engine.Run(0.2f);
        Assert.True(look.enabled && wail.isPlaying && anim.Playing("Active") && shadow.activeSelf);
        Engine.Run(1);
        Assert.InRange(shadow.transform.position.y, 1, 1.2f);
        Teleport(h, -5);
        Engine.Run(0.2f);
        Assert.Equal(4, order.sortingOrder);
        Engine.Run(4.5f);
        // Counting from the teleport, the music object is gone by 6.2 s, while the ghost lasts
        // until between 6.2 and 6.8 s.
        Assert.False(music);
        Assert.True(ghost);
        Engine.Run(0.6f);
        Assert.False(ghost);
    }

    [Fact]
    public void V2_WizardEventRunsInOrder()
    {
        Hero h = OnGround();
        GameObject wizard = Make("Wizard");
        wizard.SetActive(false);
        Animator anim = wizard.Add<Animator>();
        GameObject[] fly = { Make("Fly1"), Make("Fly2") };
        foreach (GameObject f in fly)
        {
            f.Add<AudioSource>().enabled = false;
        }
        GameObject[] skulls = new GameObject[7], ghosts = new GameObject[3];
        // Indices 0 to 6 fill skulls and 7 to 9 fill ghosts, because i % 7 maps 8 to ghosts[1].
        for (int i = 0; i < 10; i++)
        {
            GameObject go = Make("Thing" + i);
            go.SetActive(false);
            (i < 7 ? skulls : ghosts)[i % 7] = go;
        }
        GameObject zone = Zone("WizardTrigger", 3);
        zone.Add<WizardTrigger>("wizard", wizard, "wizardFly", fly, "fireSkulls", skulls, "ghosts", ghosts,
            "wizardSR", wizard.Add<SpriteRenderer>(), "wizardAnim", anim, "wizardSpeed", 10f);
        Teleport(h, 3);
        Engine.Frame();
        Assert.True(wizard.activeSelf);
        // Times accumulate from the teleport frame. The first fly sounds and has moved right by
        // 1.8 s, and the second has moved left by 4.3 s. Skulls 0, 2 and 1 appear by 7.7, 9.9 and
        // 12.3 s, skull 6 by 13.1 s, and the ghosts by 16 s.
        Engine.Run(1.8f);
        Assert.True(fly[0].GetComponent<AudioSource>().enabled);
        Assert.True(fly[0].transform.position.x > 0);
        Assert.False(fly[1].GetComponent<AudioSource>().enabled);
        Engine.Run(2.5f);
        Assert.True(fly[1].transform.position.x < 0);
        Engine.Run(3.4f);
        Assert.True(skulls[0].activeSelf && !skulls[2].activeSelf);
        Engine.Run(2.2f);
        Assert.True(skulls[2].activeSelf && !skulls[1].activeSelf);
        Engine.Run(2.4f);
        Assert.True(skulls[1].activeSelf && !skulls[3].activeSelf);
        Engine.Run(0.8f);
        Assert.True(skulls[6].activeSelf && !ghosts[0].activeSelf);
        Engine.Run(2.9f);
        Assert.True(ghosts[0].activeSelf && ghosts[2].activeSelf);
        Engine.Run(3);
        Assert.True(anim.Playing("Disappear"));
        // The wizard and the zone are both alive at 19 s and both gone by 20.4 s.
        Assert.True(wizard && zone);
        Engine.Run(1.4f);
        Assert.False(wizard || zone);
    }

    [Fact]
    public void V3_LightsSwingDimAndFollow()
    {
        Hero h = OnGround();
        // Lights starting at 1.2 and 0.3 are expected near 1 and 0.5 after 3 s, and the high one
        // is still near 1 a second later.
        Light2D high = Make("High").Add<Light2D>("intensity", 1.2f);
        Make("Swing").Add<Control_Intensity>("controlLight", high);
        Light2D low = Make("Low").Add<Light2D>("intensity", 0.3f);
        Make("Swing2").Add<Control_Intensity>("controlLight", low);
        // The player light starts far off at (40, 40). It is expected to end up parented to the
        // skin and at its position.
        GameObject playerLight = Make("PlayerLight", 40, 40);
        playerLight.Add<Light_Player>();
        Light2D world = Make("World").Add<Light2D>();
        GameObject dark = Zone("Dark", 3);
        dark.Add<TriggerLightPlayer>("lightPlayer", playerLight, "lightIntensity", world);
        Engine.Run(3);
        Assert.InRange(high.intensity, 0.99f, 1);
        Assert.InRange(low.intensity, 0.5f, 0.51f);
        Engine.Run(1);
        Assert.InRange(high.intensity, 0.99f, 1);
        Assert.Equal(h.skin.transform, playerLight.transform.parent);
        Assert.Equal(h.skin.transform.position, playerLight.transform.position);
        Teleport(h, 3);
        Engine.Run(0.5f);
        // Inside Dark the world light reads about 0.5 at 0.5 s and 0 by 1.1 s. By then the player
        // light is off and the zone is destroyed.
        Assert.InRange(world.intensity, 0.45f, 0.55f);
        Engine.Run(0.6f);
        Assert.Equal(0, world.intensity);
        Assert.False(playerLight.activeSelf);
        Assert.False(dark);
    }
}
