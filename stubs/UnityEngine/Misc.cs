// Stand-in for the engine's API, written from this project's calls: input, scenes, renderers,
// camera, lights, UI text and the debug drawing that has nothing to draw on here.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space,
        UpArrow,
        LeftShift,
        LeftControl
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> heldLastFrame = new HashSet<string>();
        static HashSet<string> heldThisFrame = new HashSet<string>();

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => Down(buttonName);
        public static bool GetKey(KeyCode key) => heldThisFrame.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => Down(key.ToString());
        public static bool GetKeyUp(KeyCode key) => heldLastFrame.Contains(key.ToString()) && !heldThisFrame.Contains(key.ToString());

        static bool Down(string name) => heldThisFrame.Contains(name) && !heldLastFrame.Contains(name);

        // Host API: what the player holds from the next frame on.
        public static void SetAxisRaw(string axis, float value) => axes[axis] = value;

        public static void SetButton(string button, bool down)
        {
            if (down)
            {
                held.Add(button);
            }
            else
            {
                held.Remove(button);
            }
        }

        public static void SetKey(KeyCode key, bool down) => SetButton(key.ToString(), down);

        internal static void NextFrame()
        {
            heldLastFrame = heldThisFrame;
            heldThisFrame = new HashSet<string>(held);
        }

        internal static void Release()
        {
            axes.Clear();
            held.Clear();
            heldLastFrame.Clear();
            heldThisFrame.Clear();
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class ParticleSystem : Component
    {
    }

    public class Material : Object
    {
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };

        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1;
    }
}

namespace UnityEngine.Rendering.Universal
{
    // The namespace that the scripts import beside the one that holds Light2D.
    internal static class Universal
    {
    }
}
