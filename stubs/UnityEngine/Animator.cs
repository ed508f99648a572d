// Stand-in for UnityEngine's Animator and Avatar, with the prefab's AnimatorStateData and AnimationEventData (engine not available here): nothing is
// sampled; the prefab lists the states that the code plays, with the length and the events of their clips,
// and the events are sent as a state plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Avatar : Object { }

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
        AnimatorStateData state;
        float fTime;

        public float speed = 1f;
        public Avatar avatar;
        public AnimatorStateData[] states = new AnimatorStateData[0];

        public void SetInteger(string name, int value)
        {
            AnimatorStateData s = Array.Find(states, x => x.parameter == name && x.value == value);
            if (s != null && s != state) Enter(s);
        }

        // the first state is the controller's default one: it plays when the Animator comes alive
        internal override void Live(bool on)
        {
            base.Live(on);
            if (on && state == null && states.Length > 0) Enter(states[0]);
        }

        public void Play(string stateName)
        {
            Enter(Array.Find(states, x => x.name == stateName || stateName.EndsWith("." + x.name)));
        }

        void Enter(AnimatorStateData s)
        {
            state = s; fTime = 0f;
            if (!listLive.Contains(this)) listLive.Add(this);
        }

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
                if (s == null || !a.enabled || !a.gameObject.activeInHierarchy || s.events == null || !s.loop && a.fTime >= s.length) continue;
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
