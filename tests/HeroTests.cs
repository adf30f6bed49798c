/*
 * Drives Hero_Controller and Character_Manager, and separately PlayerController, through the
 * static Input shim. Axes, buttons and keys are set and the engine clock is advanced. Results are
 * read from position, velocity, animator parameters and states, health, HUD text and recorded
 * one-shots. Most tests start from OnGround, with the hero settled at y 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// Jobs H1 to H8: the hero and the player controller.
public class HeroTests
{
    /// <summary>
    /// Holds the button for exactly one frame and then releases it, so the controller sees one
    /// press.
    /// </summary>
    static void Press(string button)
    {
        Input.SetButton(button, true);
        Engine.Frame();
        Input.SetButton(button, false);
    }

    [Fact]
    public void H1_RunsBothWaysAndFacesTheWay()
    {
        Hero h = OnGround();
        float x = h.position.x;
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Run(1);
        // About 2 units in 1 s gives a run speed of 2, which matches the -2 velocity checked after
        // turning.
        Assert.InRange(h.position.x - x, 1.9f, 2.1f);
        Assert.Equal(1, h.skin.transform.localScale.x);
        Assert.True(h.anim.GetBool("isRun"));
        Input.SetAxisRaw("Horizontal", -1);
        Engine.Run(0.5f);
        Assert.Equal(-1, h.skin.transform.localScale.x);
        Assert.Equal(-2, h.rb.velocity.x, 3);
        Input.SetAxisRaw("Horizontal", 0);
        Engine.Run(0.5f);
        Assert.False(h.anim.GetBool("isRun"));
        // stopTime is expected above 0.3 after half a second standing still.
        Assert.True(h.ctl.stopTime > 0.3f);
        Assert.Empty(Engine.log);
    }

    [Fact]
    public void H2_JumpsFromTheGroundAndLands()
    {
        Hero h = OnGround();
        Press("Jump");
        Engine.Run(0.1f);
        Assert.True(h.position.y > 1.3f);
        Assert.True(h.anim.GetBool("isJump"));
        // Dashing is off in the air. A second press mid-air must not restore the 7 jump force, so
        // vertical speed stays below 6.8.
        Assert.False(h.ctl.canDash);
        Press("Jump");
        Assert.True(h.rb.velocity.y < 7 - 0.2f);
        Engine.Run(1.5f);
        Assert.Equal(1, h.position.y, 1);
        Assert.False(h.anim.GetBool("isJump"));
        // With the Dash state forced, a jump press leaves the hero on the ground.
        h.anim.Play("Dash");
        Press("Jump");
        Engine.Run(0.1f);
        Assert.Equal(1, h.position.y, 1);
    }

    [Fact]
    public void H3_DashPushesAlongTheFacingOncePerSecond()
    {
        Hero h = OnGround();
        Input.SetAxisRaw("Horizontal", -1);
        Engine.Run(0.5f);
        Input.SetAxisRaw("Horizontal", 0);
        Input.SetKey(KeyCode.LeftShift, true);
        Engine.Frame();
        Assert.True(h.anim.Playing("Dash"));
        // Facing left from the walk, the first dash frame sets horizontal velocity to -475 × 0.02
        // = -9.5.
        Assert.Equal(-475 * 0.02f, h.rb.velocity.x, 3);
        Engine.Run(0.8f);
        Assert.False(h.anim.Playing("Dash"));
        // Shift stays held the whole time, so Dash starting again between 0.8 and 1.1 s needs no
        // new key press.
        Engine.Run(0.3f);
        Assert.True(h.anim.Playing("Dash"));
    }

    [Fact]
    public void H4_ComboHitsEnemiesAndObjects()
    {
        Hero h = OnGround();
        // The enemy and crate start far off at x 20 and 30. Each is moved onto the hitbox only for
        // the swing meant to hit it.
        GameObject enemy = Make("Enemy", 20, 1, "Enemy");
        enemy.Box(0.5f, 1);
        Character_Manager foe = enemy.Life(10);
        GameObject crate = Make("Crate", 30, 1, null, null, ObjectLayer);
        crate.Box(0.5f, 1);
        Objects_Manager box = crate.Add<Objects_Manager>("lifePoints", 10);
        Input.SetAxisRaw("Horizontal", 1);
        Press("Fire1");
        Engine.Frame();
        Assert.True(h.anim.Playing("Attack1"));
        // Attacking stops the run: horizontal velocity is 0 while the axis is still held.
        Assert.Equal(0, h.rb.velocity.x);
        Input.SetAxisRaw("Horizontal", 0);
        enemy.transform.position = h.hit.transform.position;
        Engine.Frame();
        // One hit takes the enemy from 10 to 9 and plays hit1 at 0.5 on the hitbox's audio.
        Assert.Equal(9, foe.healthPoints);
        Assert.Contains((h.hit1, 0.5f), h.hitAudio.oneShots);
        Engine.Run(0.3f);
        Press("Fire1");
        Assert.True(h.anim.Playing("Attack2"));
        crate.transform.position = h.hit.transform.position;
        Engine.Frame();
        Assert.Equal(8, box.lifePoints);
        Engine.Run(0.3f);
        Press("Fire1");
        // A third press after Attack2 reads comboAttack 1, and 0.6 s idle resets it to 0. Two
        // back-to-back presses leave it at 1.
        Assert.Equal(1, h.ctl.comboAttack);
        Engine.Run(0.6f);
        Assert.Equal(0, h.ctl.comboAttack);
        Press("Fire1");
        Press("Fire1");
        Assert.Equal(1, h.ctl.comboAttack);
    }

    [Fact]
    public void H5_LongFallsHurtShortOnesDoNot()
    {
        Engine.Reset("Level1");
        // The ledge at y 5 and the high ground at y 12 give falls of about 5 and 12 units. The
        // short fall leaves health at 3, and the long one costs exactly one, with a single hurt
        // clip.
        Ground(0, 0, 60);
        GameObject ledge = Ground(0, 5, 4);
        GameObject high = Ground(10, 12, 4);
        Hero h = MakeHero(0, 6);
        Engine.Run(0.5f);
        ledge.GetComponent<BoxCollider2D>().enabled = false;
        Engine.Run(1.5f);
        Assert.Equal(3, h.health);
        h.go.transform.position = new Vector3(10, 13, 0);
        Engine.Run(0.5f);
        high.SetActive(false);
        Engine.Run(2);
        Assert.Equal(2, h.health);
        Assert.Single(h.audio.oneShots, s => s.clip == h.hurt);
    }

    [Fact]
    public void H6_HealthHudAndDeath()
    {
        Hero h = OnGround();
        h.life.EnemyDamage(1);
        Engine.Frame();
        Assert.True(h.anim.Playing("Hurt", 1));
        Assert.Equal("2", h.heart.text);
        h.life.AddLifePlayer();
        Engine.Run(0.2f);
        Assert.Equal("3", h.heart.text);
        Assert.Equal(new[] { (h.hurt, 0.1f), (h.addLife, 0.4f) }, h.audio.oneShots);
        // 3 − 1 − 5 would be −3, but health reads 0. Death disables control and physics, retags
        // the hero, sets layer 0 and stops both music sources.
        h.life.TrapDamage();
        h.life.EnemyDamage(5);
        Engine.Frame();
        Assert.Equal(0, h.health);
        Assert.Equal("0", h.heart.text);
        Assert.False(h.ctl.enabled);
        Assert.False(h.rb.simulated);
        Assert.Equal("DeadPlayer", h.go.tag);
        Assert.Equal(0, h.go.layer);
        Assert.True(h.icon.GetComponent<Animator>().Playing("NoHeart"));
        Assert.Contains((h.death, 0.1f), h.audio.oneShots);
        Assert.Contains((h.gameOver, 0.8f), h.audio.oneShots);
        Assert.False(h.music.isPlaying);
        Assert.False(h.bossMusic.isPlaying);
        Assert.True(h.anim.Playing("Die"));
        // Input after death must not move the hero or take him out of Die.
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Run(0.5f);
        Assert.True(h.anim.Playing("Die"));
        Assert.Equal(0, h.rb.velocity.x);
    }

    [Fact]
    public void H7_HeroSurvivesASceneLoadAtTheSpawnPoint()
    {
        Hero h = OnGround();
        GameObject trap = Make("Trap");
        // Only the music and the icon are kept through the load. The trap is expected gone while
        // the hero survives at the spawn.
        Object.DontDestroyOnLoad(h.music);
        Object.DontDestroyOnLoad(h.icon);
        // The lambda stored under Level2 builds that scene's objects when it loads.
        Engine.scenes["Level2"] = () =>
        {
            Ground(50, 0, 10);
            Make("Spawn", 50, 1, "SpawnScene");
        };
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level2");
        Engine.Run(0.5f);
        Assert.False(trap);
        Assert.True(h.go);
        Assert.Equal(50, h.position.x, 2);
        Assert.Equal(1, h.position.y, 1);
        h.life.EnemyDamage(3);
        Engine.Frame();
        Assert.Contains((h.gameOver, 0.8f), h.audio.oneShots);
        Assert.Empty(Engine.log);
    }

    [Fact]
    public void H8_PlayerControllerWalksRunsAttacksAndJumps()
    {
        // PlayerController is tested on a bare body, without the hero rig from MakeHero.
        Engine.Reset("Level1");
        Ground(0, 0, 60);
        GameObject p = Make("Player", 0, 1, "Player");
        p.Add<SpriteRenderer>();
        Animator anim = p.Add<Animator>();
        p.Add<Rigidbody2D>();
        p.Box(0.5f, 1);
        PlayerController pc = p.Add<PlayerController>();
        Engine.Run(0.2f);
        Input.SetAxisRaw("Horizontal", -1);
        Engine.Run(0.2f);
        // 0.2 s walking left reaches -2.5 and sets flipX. One frame with LeftControl then moves on
        // to -5.75 and sets isRunning.
        Assert.Equal(-2.5f, p.transform.position.x, 3);
        Assert.True(p.GetComponent<SpriteRenderer>().flipX);
        Assert.True(anim.GetBool("isWalking"));
        Input.SetKey(KeyCode.LeftControl, true);
        Engine.Frame();
        Assert.Equal(-5.75f, p.transform.position.x, 3);
        Assert.True(anim.GetBool("isRunning"));
        Input.SetKey(KeyCode.LeftControl, false);
        Input.SetAxisRaw("Horizontal", 0);
        Input.SetKey(KeyCode.Space, true);
        Engine.Frame();
        // Space sets isAttacking and clears isRunning. Releasing Space while pushing right clears
        // isAttacking.
        Assert.True(anim.GetBool("isAttacking"));
        Assert.False(anim.GetBool("isRunning"));
        Input.SetAxisRaw("Horizontal", 1);
        Input.SetKey(KeyCode.Space, false);
        Engine.Frame();
        Assert.False(anim.GetBool("isAttacking"));
        Input.SetAxisRaw("Horizontal", 0);
        Input.SetKey(KeyCode.UpArrow, true);
        Engine.Run(0.1f);
        Assert.True(anim.GetBool("isJumping"));
        Assert.False(pc.isGround);
        Input.SetKey(KeyCode.UpArrow, false);
        // Releasing and pressing UpArrow again in the air leaves vertical speed between 3 and 5.
        // Within 2 s the body is grounded again.
        Engine.Frame();
        Input.SetKey(KeyCode.UpArrow, true);
        Engine.Frame();
        Assert.InRange(p.GetComponent<Rigidbody2D>().velocity.y, 3, 5);
        Engine.Run(2);
        Assert.True(pc.isGround);
        Assert.False(anim.GetBool("isJumping"));
    }
}
