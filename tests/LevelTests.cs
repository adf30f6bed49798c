/*
 * Checks level flow across scene loads, along with the Level3 platforms and the reaper. Scenes are
 * registered in Engine.scenes as lambdas that build their objects on load, and captured locals let
 * the asserts reach those objects. The rig from Rig keeps 2 units above the hero's skin. Once an
 * L3_Platform sets moveCam, it heads for CameraPivot instead.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scene;

// Jobs L1 and L2: Level 2 and Level 3.
public class LevelTests
{
    // The camera rig that survives scene loads, with the main camera and the Level2 music under it.
    static Camera_Controller Rig(Hero h, L3_Platform platform = null)
    {
        GameObject rig = Make("CameraRig", h.position.x, 3);
        GameObject cam = Make("MainCamera", h.position.x, 3, "MainCamera", rig.transform);
        cam.Add<Camera>();
        cam.Add<AudioSource>();
        GameObject music2 = Make("AudioLevel2", 0, 0, null, rig.transform);
        music2.Add<AudioSource>();
        music2.SetActive(false);
        Make("CameraPivot", 0, 8, "CameraPivot");
        // platform may be null for scenes without a sinking platform.
        return rig.Add<Camera_Controller>("player", h.go.transform, "playerSkin", h.skin.transform, "speed", 7f, "audioLevel2", music2, "platformL3", platform);
    }

    [Fact]
    public void L1_Level2AppearsFollowsAndLeavesForLevel3()
    {
        Hero h = OnGround();
        Make("Gate", 0, 9, "Gate").Add<Gate_Controller>().enabled = false;
        Make("Boss", 0, 9, "Boss").Life(10);
        Camera_Controller rig = Rig(h);
        // Filled in by the Level2 lambda, so they stay null until that scene loads.
        Animator portal = null;
        GameObject follower = null;
        Engine.scenes["Level2"] = () =>
        {
            Ground(50, 0, 20);
            Make("Spawn", 50, 1, "SpawnScene");
            GameObject appear = Make("Appear", 50, 1);
            appear.Box(1, 2, true);
            appear.Add<PlayerAppear>();
            GameObject door = Make("Portal", 56, 1);
            door.Box(0.5f, 2, true);
            portal = door.Add<Animator>();
            door.Add<TransitionScenes2>("animPortal", portal);
            Make("Level2").Add<Level2>("portalAnim", portal);
            follower = Make("Camera2");
            follower.transform.position = new Vector3(0, 0, -10);
            follower.Add<Camera_Level2>();
        };
        L3_Platform sink = null;
        Engine.scenes["Level3"] = () =>
        {
            Ground(60, 0, 20);
            Make("Spawn", 60, 1, "SpawnScene");
            Make("CameraPivot", 61, 5, "CameraPivot");
            sink = Make("L3Platform", 65, 0).Add<L3_Platform>();
        };
        Engine.Run(0.2f);
        SceneManager.LoadScene("Level2");
        Engine.Run(0.2f);
        // Right after the load, the hero plays Appear with movement locked. The main camera is
        // size 7 with its audio off, the rig's Level2 music plays, and the Level2 camera sits on
        // the hero at z -10.
        Assert.True(h.anim.Playing("Appear"));
        Assert.False(h.ctl.move);
        Assert.Equal(7, GameObject.Find("MainCamera").GetComponent<Camera>().orthographicSize);
        Assert.False(GameObject.Find("MainCamera").GetComponent<AudioSource>().enabled);
        Assert.True(GameObject.Find("AudioLevel2").GetComponent<AudioSource>().isPlaying);
        Assert.True(portal.GetBool("Active"));
        Assert.Equal(h.position + new Vector3(0, 0, -10), follower.transform.position);
        Engine.Run(1);
        Assert.True(h.ctl.move);
        Assert.Equal(h.skin.transform.position + new Vector3(0, 2, 0), rig.transform.position);
        // At speed 2 from x 50, the hero's 0.5-wide box meets the portal box (55.75 to 56.25) at x
        // 55.5, about 2.75 s in. That is why Desappear is playing by 3.2 s.
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Run(1);
        Assert.Null(GameObject.Find("Appear"));
        Engine.Run(2.2f);
        Assert.True(h.anim.Playing("Desappear"));
        Assert.False(h.ctl.move);
        Engine.Run(1);
        // A second later Level3 is active, the hero stands at its spawn at x 60, and the rig is
        // back above his skin.
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
        Assert.Equal(60, h.position.x, 1);
        Assert.Equal(h.skin.transform.position + new Vector3(0, 2, 0), rig.transform.position);
        // Setting moveCam sends the rig to Level3's CameraPivot within a second.
        sink.moveCam = true;
        Engine.Run(1);
        Assert.Equal(GameObject.Find("CameraPivot").transform.position, rig.transform.position);
        Assert.Empty(Engine.log);
    }

    [Fact]
    public void L2_MovingPlatformCarriesTheHero()
    {
        Engine.Reset("Level3");
        // A floor-layer platform moves between A at x 4 and B at x -4. It carries the hero as a
        // child while he stands on it, and a 0.2 s jump unparents him.
        GameObject platform = Make("Platform", 0, 0, null, null, FloorLayer);
        platform.Box(3, 1);
        platform.Add<Plataform_Moving>("pointA", Make("A", 4, 0).transform, "pointB", Make("B", -4, 0).transform, "goRight", true);
        Hero h = MakeHero(0, 1);
        Engine.Run(1);
        Assert.Equal(platform.transform, h.go.transform.parent);
        Assert.Equal(platform.transform.position.x, h.position.x, 1);
        Engine.Run(5);
        Assert.InRange(platform.transform.position.x, 1, 3);
        Assert.Equal(platform.transform.position.x, h.position.x, 1);
        Input.SetButton("Jump", true);
        Engine.Run(0.2f);
        Assert.Null(h.go.transform.parent);
    }

    [Fact]
    public void L2_SinkingPlatformPullsTheCameraAndTheReaperPatrols()
    {
        Engine.Reset("Level3");
        Hero h = MakeHero(0, 1);
        GameObject platform = Make("L3Platform", 0, 0);
        platform.Box(3, 1);
        // The event at 0.4 s of the 0.5 s Dissolve clip calls DisabledBoxes. The masks select
        // player layer 8 and the wall on layer 9 at y -5.
        Rigidbody2D body = platform.Add<Rigidbody2D>("isKinematic", true);
        Animator anim = platform.Anim(("Dissolve", 0.5f));
        anim.AddEvent("Dissolve", 0.4f, "DisabledBoxes");
        L3_Platform sink = platform.Add<L3_Platform>("boxSize", new Vector2(3, 2), "stopSize", new Vector2(3, 1.2f),
            "playerLayer", (LayerMask)(1 << PlayerLayer), "wallLayer", (LayerMask)(1 << 9), "platformRB", body, "platformAnim", anim);
        Make("Wall", 0, -5, null, null, 9).Box(6, 1);
        Camera_Controller rig = Rig(h, sink);
        GameObject pivot = GameObject.Find("CameraPivot");
        Make("BossZone", 0, -3).Box(6, 1, true).gameObject.Add<Boss_Camera>("cameraPivot", pivot.transform);
        // Expected sequence: still for 0.3 s, then sinking faster than 0.5 by 0.8 s with the hero
        // locked. By 3.3 s it has nearly stopped with moveCam set. By 3.9 s it is disabled,
        // control is back and the pivot has dropped from 8 to 0.3.
        Engine.Run(0.3f);
        Assert.Equal(0, body.velocity.y);
        Engine.Run(0.5f);
        Assert.True(body.velocity.y < -0.5f);
        Assert.False(h.ctl.move);
        Engine.Run(2.5f);
        Assert.True(sink.moveCam);
        Assert.True(body.velocity.y > -0.1f);
        Assert.True(anim.Playing("Dissolve") || !sink.enabled);
        Engine.Run(0.6f);
        Assert.False(sink.enabled);
        Assert.True(h.ctl.move);
        Assert.Equal(0.3f, pivot.transform.position.y, 3);
        Engine.Run(1);
        Assert.Equal(pivot.transform.position, rig.transform.position);

        // The reaper starts on P0 with speed 6. Each frame, the index of the point it sits on
        // exactly is recorded, skipping repeats. The expected 1, 2, 1, 0, 1 means it patrols back
        // and forth, and its start at P0 is not recorded first.
        GameObject reaper = Make("Reaper", -3, 6);
        Transform[] points = { Make("P0", -3, 6).transform, Make("P1", 0, 6).transform, Make("P2", 3, 6).transform };
        reaper.Add<ReaperBoss_Controller>("points", points, "speed", 6f);
        var visits = new System.Collections.Generic.List<int>();
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame();
            int at = System.Array.FindIndex(points, p => p.position == reaper.transform.position);
            if (at >= 0 && (visits.Count == 0 || visits.Last() != at))
            {
                visits.Add(at);
            }
        }
        Assert.Equal(new[] { 1, 2, 1, 0, 1 }, visits.Take(5));
    }
}
