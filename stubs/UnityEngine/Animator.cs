// Stand-in for UnityEngine's Animator, AnimatorStateInfo and Avatar (engine not available here): nothing is
// sampled; the prefab lists the states that the code plays, with the length and the events of their clips,
// and the events are sent as a state plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Avatar : Object { }

    public struct AnimatorStateInfo
    {
        internal string strName;
        internal float fTime, fLength;
        // "Layer.State" or the bare state name, as Unity accepts.
        public bool IsName(string name) { return strName != null && (strName == name || strName.EndsWith("." + name)); }
        public float normalizedTime { get { return fLength > 0 ? fTime / fLength : 1f; } }
    }

    // a state of the controller: entered by Play, or when the integer parameter takes its value
    [Serializable]
    public class AnimatorStateData
    {
        public string name;
        public string parameter;
        public int value;
        public float length;
        public bool loop;
        public AnimationEventData[] events;
    }

    // an event of the state's clip: functionName(intParameter) at time seconds
    [Serializable]
    public class AnimationEventData
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public class Animator : Behaviour
    {
        static readonly List<Animator> listLive = new List<Animator>();
        readonly Dictionary<string, int> dicInt = new Dictionary<string, int>();
        AnimatorStateData state;
        string strState;
        float fTime;

        public float speed = 1f;
        public Avatar avatar;
        public AnimatorStateData[] states = new AnimatorStateData[0];

        public void SetInteger(string name, int value)
        {
            dicInt[name] = value;
            AnimatorStateData s = Array.Find(states, x => x.parameter == name && x.value == value);
            if (s != null && s != state) Enter(s, s.name);
        }
        public int GetInteger(string name) { int v; return dicInt.TryGetValue(name, out v) ? v : 0; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Enter(Array.Find(states, x => x.name == stateName || stateName.EndsWith("." + x.name)), stateName);
        }

        // the first state is the controller's default one: it plays when the Animator comes alive
        internal override void Live(bool on)
        {
            base.Live(on);
            if (on && state == null && states.Length > 0) Enter(states[0], states[0].name);
        }

        void Enter(AnimatorStateData s, string name)
        {
            state = s; strState = name; fTime = 0f;
            if (!listLive.Contains(this)) listLive.Add(this);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { strName = strState, fTime = fTime, fLength = state == null ? 0f : state.length }; }

        // nothing is sampled here; the events go with the engine's step (Tick)
        public void Update(float deltaTime) { }
        public void InterruptMatchTarget(bool completeMatch = true) { }

        // the engine's animation step, after Update: the state's clip moves on and sends the events it passes
        internal static void Tick(float dt)
        {
            listLive.RemoveAll(a => !a);
            foreach (Animator a in listLive.ToArray())
            {
                AnimatorStateData s = a.state;
                if (s == null || !a.enabled || !a.gameObject.activeInHierarchy || s.events == null) continue;
                float from = a.fTime, to = from + dt * a.speed;
                a.fTime = s.loop && s.length > 0 && to >= s.length ? to - s.length : Mathf.Min(to, s.length);
                foreach (AnimationEventData e in s.events)
                    if (e.time >= from && e.time < to || e.time == s.length && to >= s.length && from < s.length)
                    {
                        a.gameObject.SendMessage(e.functionName, e.intParameter, SendMessageOptions.DontRequireReceiver);
                        if (a.state != s) break;
                    }
            }
        }
    }
}
