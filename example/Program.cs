// The start: plays a Level1 slice on the engine stand-in with a fixed input and prints what the
// scripts computed. The program only does the engine's part: it builds the scene and feeds input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly string[] states = { "Attack1", "Attack2", "Dash", "Die" };

    static GameObject Make(string name, float x, float y, string tag = null, Transform parent = null, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        go.tag = tag ?? go.tag;
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.Set(c, (string)fields[i], fields[i + 1]);
        }
        return c;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false) => Add<BoxCollider2D>(go, "size", new Vector2(w, h), "isTrigger", trigger);

    static void Main()
    {
        Engine.Reset("Level1");
        Box(Make("Ground", 20, 0, "Ground", null, 6), 50, 1);

        // HUD, cameras and the arena objects that Camera_Controller and Hero_Controller look up.
        Text heartText = Add<Text>(Make("HeartText", 0, 0));
        GameObject heartIcon = Make("HeartIcon", 0, 0);
        Add<Animator>(heartIcon);
        GameObject bossCam = Make("MiniBossCamPos", 30, 4, "MiniBossCam");
        Add<AudioSource>(bossCam).enabled = false;
        Make("CameraPivot", 30, 8, "CameraPivot");
        Add<Gate_Controller>(Make("Gate", 40, 6, "Gate")).enabled = false;
        GameObject boss = Make("Boss", 45, 1, "Boss");
        Add<Animator>(boss);
        Add<Character_Manager>(boss, "healthPoints", 10, "skin", boss.transform);
        Add<Animator>(Make("BackgroundLifeBar", 0, 0));

        // The hero: body, skin, the hitbox under the skin so it turns with him, and the floor probe.
        GameObject hero = Make("Hero", 0, 1, "Player", null, 8);
        Add<Rigidbody2D>(hero);
        Box(hero, 0.5f, 1);
        Add<AudioSource>(hero);
        GameObject skin = Make("Skin", 0, 1, "SkinPlayer", hero.transform);
        Animator anim = Add<Animator>(skin);
        foreach (string clip in states.Take(3))
        {
            anim.SetClip(clip, clip == "Dash" ? 0.3f : 0.4f);
        }
        Add<SpriteRenderer>(skin);
        Add<AudioSource>(skin);
        Character_Manager life = Add<Character_Manager>(hero, "healthPoints", 5, "skin", skin.transform);
        GameObject hit = Make("Hit", 0.9f, 1, "Attack", skin.transform, 8);
        BoxCollider2D hitBox = Box(hit, 1.6f, 1.5f, true);
        Add<AudioSource>(hit);
        Add<Attack_Collider>(hit, "player", hero.transform, "skin", skin.transform, "hitPoint", 1, "attacks", new[] { new AudioClip("hit1"), new AudioClip("hit2") });
        GameObject floor = Make("Floor", 0, 0.5f, null, hero.transform);
        GameObject rig = Make("CameraRig", 0, 3);
        GameObject mainCam = Make("MainCamera", 0, 3, "MainCamera", rig.transform);
        Add<Camera>(mainCam);
        Add<AudioSource>(mainCam);
        Hero_Controller ctl = Add<Hero_Controller>(hero, "heroAnimator", anim, "skin", skin.transform, "hit", hit.transform,
            "floorCollider", floor.transform, "floorLayer", (LayerMask)(1 << 6), "heartText", heartText, "heartIcon", heartIcon.transform,
            "camPlayer", mainCam.transform, "jumpForce", 7f);
        Add<Camera_Controller>(rig, "player", hero.transform, "playerSkin", skin.transform, "speed", 7f);

        // Two bats woken by a trigger, a spike trap and a heart pickup with its effect.
        var bats = new[] { Make("Bat1", 12, 1.5f, "Enemy"), Make("Bat2", 13, 1.5f, "Enemy") };
        foreach (GameObject bat in bats)
        {
            Add<Rigidbody2D>(bat, "gravityScale", 0f);
            Add<CircleCollider2D>(bat, "radius", 0.3f);
            Add<Animator>(bat);
            Add<Character_Manager>(bat, "healthPoints", 1, "skin", bat.transform);
            Add<Bat_Controller>(bat, "player", hero.transform, "hitPoint", 1).enabled = false;
        }
        Box(Make("BatTrigger", 6, 1), 1, 2, true);
        Add<Bat_Trigger>(GameObject.Find("BatTrigger"), "bat", bats.Select(b => b.transform).ToArray());
        GameObject spikes = Make("SpikeTrap", 16, 0.75f);
        Box(spikes, 1, 0.5f, true);
        Add<SpikeTrap>(spikes);
        GameObject effect = Make("HeartEffect", 0, 0);
        Add<Animator>(effect).AddEvent("Idle", 0.6f, "Destroy");
        Add<HeartEffect>(effect);
        effect.SetActive(false);
        GameObject heart = Make("Heart", 20, 1);
        Box(heart, 0.5f, 0.5f, true);
        Add<Heart_Controller>(heart, "heartEffect", effect);

        // The fixed input, by time: run right, jump, stop for the bats, attack, walk on over the trap to the heart.
        var plan = new (float time, Action act)[]
        {
            (0.6f, () => Input.SetAxisRaw("Horizontal", 1)),
            (1.0f, () => Input.SetButton("Jump", true)),
            (1.1f, () => Input.SetButton("Jump", false)),
            (4.0f, () => Input.SetAxisRaw("Horizontal", 0)),
            (5.6f, () => Input.SetButton("Fire1", true)),
            (5.7f, () => Input.SetButton("Fire1", false)),
            (6.1f, () => Input.SetButton("Fire1", true)),
            (6.2f, () => Input.SetButton("Fire1", false)),
            (6.6f, () => Input.SetAxisRaw("Horizontal", 1)),
            (13.6f, () => Input.SetAxisRaw("Horizontal", 0)),
        };
        int health = life.healthPoints;
        bool[] down = new bool[bats.Length];
        bool taken = false;
        for (int frame = 1; frame <= 700; frame++)
        {
            float t = frame * Time.deltaTime;
            foreach (var step in plan.Where(p => Math.Abs(p.time - t) < 0.001f))
            {
                step.act();
            }
            // The attack clips switch the hitbox on, as the scene's animation does.
            hitBox.enabled = anim.GetCurrentAnimatorStateInfo(0).IsName("Attack1") || anim.GetCurrentAnimatorStateInfo(0).IsName("Attack2");
            Engine.Frame();
            if (life.healthPoints != health)
            {
                Console.WriteLine($"  {t,5:0.00}s  {(life.healthPoints < health ? "hit taken" : "health gained")}: health {health} -> {life.healthPoints}");
                health = life.healthPoints;
            }
            for (int i = 0; i < bats.Length; i++)
            {
                if (!down[i] && bats[i].GetComponent<Character_Manager>().healthPoints <= 0)
                {
                    down[i] = true;
                    Console.WriteLine($"  {t,5:0.00}s  bat down: {bats[i].name}");
                }
            }
            if (!taken && !heart)
            {
                taken = true;
                Console.WriteLine($"  {t,5:0.00}s  heart taken");
            }
            if (frame % 25 == 0)
            {
                string state = states.FirstOrDefault(s => anim.GetCurrentAnimatorStateInfo(0).IsName(s)) ?? (anim.GetBool("isJump") ? "Jump" : anim.GetBool("isRun") ? "Run" : "Idle");
                Console.WriteLine($"t={t,5:0.0}s  hero {hero.transform.position}  health {life.healthPoints}  heart text {heartText.text}  state {state}");
            }
        }
        foreach (string error in Engine.log)
        {
            Console.WriteLine("script error: " + error);
        }
    }
}
