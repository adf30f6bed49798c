// Stand-in for the engine's API, written from this project's calls: the Animator, with states per
// layer, clip lengths, clip events and bool parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public string defaultState = "Idle";
        Dictionary<int, string> states = new Dictionary<int, string>();
        Dictionary<int, float> times = new Dictionary<int, float>();
        Dictionary<string, float> clips = new Dictionary<string, float>();
        List<(string state, float time, string method)> events = new List<(string, float, string)>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        string State(int layer) => states.TryGetValue(layer, out string s) ? s : defaultState;

        // Layer -1 means the base layer; playing the state already playing keeps its time.
        public void Play(string stateName, int layer = -1)
        {
            layer = layer < 0 ? 0 : layer;
            if (State(layer) != stateName)
            {
                states[layer] = stateName;
                times[layer] = -1;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = State(layerIndex) };

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        // Host API: the length of a state's clip; a state without one loops.
        public void SetClip(string state, float length) => clips[state] = length;

        // Host API: a clip event that calls a method by name on this object at that time.
        public void AddEvent(string state, float time, string method) => events.Add((state, time, method));

        // One frame: events on the way fire, and a clip that ends returns its layer to the default.
        internal void Advance(float deltaTime)
        {
            if (!states.ContainsKey(0))
            {
                states[0] = defaultState;
                times[0] = -1;
            }
            foreach (int layer in states.Keys.ToList())
            {
                string state = states[layer];
                float before = times[layer];
                float after = before < 0 ? 0 : before + deltaTime;
                times[layer] = after;
                foreach (var e in events.Where(e => e.state == state && e.time > before && e.time <= after).ToList())
                {
                    Engine.SendAll(gameObject, e.method);
                }
                if (states.TryGetValue(layer, out string still) && still == state && clips.TryGetValue(state, out float length) && after >= length)
                {
                    states.Remove(layer);
                    times.Remove(layer);
                }
            }
        }

        // As in the engine, an animator starts over when its object or itself is enabled again.
        internal override void Enabled()
        {
            states.Clear();
            times.Clear();
        }

        internal override void AfterCopy()
        {
            states = new Dictionary<int, string>(states);
            times = new Dictionary<int, float>(times);
            clips = new Dictionary<string, float>(clips);
            events = events.ToList();
            bools = new Dictionary<string, bool>(bools);
        }
    }
}
