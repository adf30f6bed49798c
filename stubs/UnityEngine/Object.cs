// Stand-in for the engine's API, written from this project's calls: Object, GameObject and
// Component, with lookup, activation, destruction and copying.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        // The object goes at the end of the frame.
        public static void Destroy(Object o)
        {
            if (!IsNull(o))
            {
                Engine.destroyQueue.Add(o);
            }
        }

        /// <summary>
        /// This stub marks the root of the object's hierarchy, so a child's whole tree is kept,
        /// while Unity keeps only root objects and warns when given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        // The first component of type T on an active object of the scene.
        public static T FindObjectOfType<T>() where T : Object => Engine.Running().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf)
            {
                copy.Activated();
            }
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelf = source.activeSelf;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                Engine.Register(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Copies every instance field declared below Component, private ones included, while Unity
        /// copies only serialized fields. Arrays are cloned only when their element type is an
        /// Object. Other arrays, lists and plain class fields stay shared with the source, where
        /// Unity makes its own copies of serialized ones.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        value = mapped;
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                            {
                                copy.SetValue(m, i);
                            }
                        }
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
            }
            to.AfterCopy();
        }
    }

    public class GameObject : Object
    {
        public Transform transform { get; }
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool keptOnLoad;

        /// <summary>
        /// The default name here is GameObject, while Unity names a new object New Game Object.
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        internal bool inScene => !destroyed && !transform.root.gameObject.prefab;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool running => inScene && activeInHierarchy;

        public bool CompareTag(string value) => tag == value;

        // As in the engine, a destroyed object has no components to give.
        public T GetComponent<T>() => destroyed ? throw new MissingReferenceException(name + " has been destroyed") : components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This stub checks this object's own components even when it is inactive, and only
        /// activeSelf on children, where Unity returns nothing from an object that is not active in
        /// the hierarchy.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                if (child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Any(c => need.type.IsInstanceOfType(c)))
                {
                    AddComponent(need.type);
                }
            }
            var made = (Component)Activator.CreateInstance(type, true);
            made.gameObject = this;
            components.Add(made);
            Engine.Register(made);
            if (running && made is Behaviour b)
            {
                b.Enabled();
            }
            return made;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = running;
            activeSelf = value;
            if (!was && running)
            {
                Activated();
            }
            else if (was && !running)
            {
                Deactivated();
            }
        }

        // Runs OnEnable (and the engine's own start-up) for this object and its active children.
        internal void Activated()
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
            {
                if (b.enabled && running)
                {
                    b.Enabled();
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Activated();
                }
            }
        }

        internal void Deactivated()
        {
            foreach (Behaviour b in components.OfType<Behaviour>())
            {
                b.Disabled();
            }
            Engine.StopCoroutines(this);
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Deactivated();
                }
            }
        }

        public static GameObject Find(string name) => Engine.Running().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Running().FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Running().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public bool CompareTag(string value) => gameObject.tag == value;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        // Called on a copy made by Instantiate once its fields are copied.
        internal virtual void AfterCopy()
        {
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (gameObject.running)
                {
                    if (value)
                    {
                        Enabled();
                    }
                    else
                    {
                        Disabled();
                    }
                }
            }
        }

        internal bool isActiveAndEnabled => isEnabled && gameObject.running;

        // The behaviour became enabled on an active object.
        internal virtual void Enabled()
        {
        }

        /// <summary>
        /// The body is empty and MonoBehaviour overrides only Enabled, so disabling a behaviour or
        /// deactivating its object sends no OnDisable here, unlike Unity.
        /// </summary>
        internal virtual void Disabled()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Enabled() => Engine.Send(this, "OnEnable");

        internal override void AfterCopy() => started = false;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(this, methodName, Engine.time + time));

        public Coroutine StartCoroutine(string methodName)
        {
            var routine = (System.Collections.IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null);
            var pending = new Engine.Pending(this, routine, Engine.time);
            Engine.Step(pending);
            return new Coroutine();
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
