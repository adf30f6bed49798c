/*
 * Builds the objects the job tests assert on. Make places a named, tagged, layered object. Add
 * attaches a component to it and fills the fields from name/value pairs through Engine.Set, and
 * the smaller helpers build common setups the same way. MakeHero joins these into the hero and
 * wires Hero_Controller's fields to the pieces, and OnGround wraps that in a reset Level1. The
 * assembly attribute turns off xunit's parallel runs, because the tests share static Engine and
 * Input state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the objects that the scripts look up, as a scene would, for the job tests.
static class Scene
{
    /// <summary>
    /// Layer indices. Masks are built as 1 &lt;&lt; layer, so FloorLayer 6 gives 64.
    /// </summary>
    public const int FloorLayer = 6, PlayerLayer = 8, ObjectLayer = 13;

    public static GameObject Make(string name, float x = 0, float y = 0, string tag = null, Transform parent = null, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        // A null tag keeps the new object's default tag.
        go.tag = tag ?? go.tag;
        go.transform.SetParent(parent);
        // This sets world position, so x and y hold even when a parent is given.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // Adds a component and sets its fields by name, as the scene loader does.
    public static T Add<T>(this GameObject go, params object[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        Set(c, fields);
        return c;
    }

    /// <summary>
    /// Fields alternate a string name and its value, stepping by two. A trailing name with no value
    /// makes fields[i + 1] throw.
    /// </summary>
    public static T Set<T>(T target, params object[] fields) where T : Object
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.Set(target, (string)fields[i], fields[i + 1]);
        }
        return target;
    }

    public static BoxCollider2D Box(this GameObject go, float w, float h, bool trigger = false)
    {
        // Each call adds another collider, so a second call on the same object gives it two boxes.
        return go.Add<BoxCollider2D>("size", new Vector2(w, h), "isTrigger", trigger);
    }

    /// <summary>
    /// Tagged Ground on FloorLayer. With the default height 1, ground at y 0 has its top at 0.5,
    /// where a 1-tall body centred at y 1 rests.
    /// </summary>
    public static GameObject Ground(float x, float y, float w, float h = 1)
    {
        GameObject ground = Make("Ground", x, y, "Ground", null, FloorLayer);
        ground.Box(w, h);
        return ground;
    }

    public static Animator Anim(this GameObject go, params (string state, float length)[] clips)
    {
        Animator anim = go.Add<Animator>();
        foreach (var clip in clips)
        {
            anim.SetClip(clip.state, clip.length);
        }
        return anim;
    }

    public static bool Playing(this Animator anim, string state, int layer = 0) => anim.GetCurrentAnimatorStateInfo(layer).IsName(state);

    // An enemy that the hero's hitbox and the scripts can hurt.
    public static Character_Manager Life(this GameObject go, int health, Transform skin = null)
    {
        // An Animator is added only when no skin is given and none exists yet. The object's own
        // transform then serves as the skin.
        if (skin == null && go.GetComponent<Animator>() == null)
        {
            go.Add<Animator>();
        }
        return go.Add<Character_Manager>("healthPoints", health, "skin", skin ?? go.transform);
    }

    // Level1 with the hero standing on a ground 20 wide, his scripts started.
    public static Hero OnGround(float x = 0, int health = 3)
    {
        Engine.Reset("Level1");
        Ground(x, 0, 20);
        Hero h = MakeHero(x, 1, health);
        // Running 0.6 s lets the hero settle before the test acts.
        Engine.Run(0.6f);
        return h;
    }

    public static void Teleport(Hero h, float x, float y = 1)
    {
        h.go.transform.position = new Vector3(x, y, 0);
        // Velocity is zeroed so motion from before the move does not carry over.
        h.rb.velocity = Vector2.zero;
    }

    /// <summary>
    /// Handles to the hero's parts. The clips are made once per Hero, so asserts can match them
    /// against recorded one-shots.
    /// </summary>
    public class Hero
    {
        public GameObject go, skin, hit, floor, icon;
        public Hero_Controller ctl;
        public Character_Manager life;
        public Rigidbody2D rb;
        public Animator anim;
        public AudioSource audio, music, bossMusic, hitAudio;
        public Text heart;
        public readonly AudioClip hurt = new AudioClip("hurt"), gameOver = new AudioClip("gameOver"),
            death = new AudioClip("death"), addLife = new AudioClip("addLife"), hit1 = new AudioClip("hit1"), hit2 = new AudioClip("hit2");
        public Vector3 position => go.transform.position;
        public int health => life.healthPoints;
    }

    // The hero as Level1 joins him: body, skin, hitbox, floor probe, HUD and the cameras his Start finds.
    public static Hero MakeHero(float x = 0, float y = 1, int health = 3)
    {
        var h = new Hero();
        h.music = Make("CameraPlayer").Add<AudioSource>();
        h.bossMusic = Make("MiniBossCamPos", 0, 0, "MiniBossCam").Add<AudioSource>();
        h.heart = Make("HeartText").Add<Text>();
        h.icon = Make("HeartIcon");
        h.icon.Add<Animator>();
        h.go = Make("Hero", x, y, "Player", null, PlayerLayer);
        h.rb = h.go.Add<Rigidbody2D>();
        h.go.Box(0.5f, 1);
        h.audio = h.go.Add<AudioSource>();
        // The skin is a child at the body's position. Its animator has Attack1 and Attack2 at 0.4
        // s, Dash at 0.3 s and Hurt at 0.2 s.
        h.skin = Make("Skin", x, y, "SkinPlayer", h.go.transform);
        h.anim = h.skin.Anim(("Attack1", 0.4f), ("Attack2", 0.4f), ("Dash", 0.3f), ("Hurt", 0.2f));
        h.skin.Add<SpriteRenderer>();
        h.skin.Add<AudioSource>();
        h.life = h.go.Life(health, h.skin.transform);
        // The hitbox sits 0.6 ahead of the body as a 0.6 by 1 trigger on the player layer.
        h.hit = Make("Hit", x + 0.6f, y, "Attack", h.go.transform, PlayerLayer);
        h.hit.Box(0.6f, 1, true);
        h.hitAudio = h.hit.Add<AudioSource>();
        h.hit.Add<Attack_Collider>("player", h.go.transform, "skin", h.skin.transform, "hitPoint", 1, "attacks", new[] { h.hit1, h.hit2 });
        // The floor probe is 0.5 below the centre, at the bottom edge of the 1-tall body box.
        h.floor = Make("Floor", x, y - 0.5f, null, h.go.transform);
        h.ctl = h.go.Add<Hero_Controller>("heroAnimator", h.anim, "skin", h.skin.transform, "hit", h.hit.transform,
            "floorCollider", h.floor.transform, "floorLayer", (LayerMask)(1 << FloorLayer), "heartText", h.heart,
            "heartIcon", h.icon.transform, "camPlayer", h.music.transform, "jumpForce", 7f, "hurtDamageSound", h.hurt,
            "gameOverSound", h.gameOver, "deathSound", h.death, "addLifeSound", h.addLife);
        return h;
    }
}
