// Stand-in for UnityEngine's Animator, AnimatorStateInfo and Avatar (engine not available here): holds parameters and the last played state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Avatar : Object { }

    public struct AnimatorStateInfo
    {
        internal string strName;
        // "Layer.State" or the bare state name, as Unity accepts.
        public bool IsName(string name) { return strName != null && (strName == name || strName.EndsWith("." + name)); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> dicInt = new Dictionary<string, int>();
        string strState;

        public float speed = 1f;
        public Avatar avatar;

        public void SetInteger(string name, int value) { dicInt[name] = value; }
        public int GetInteger(string name) { int v; return dicInt.TryGetValue(name, out v) ? v : 0; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { strState = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { strName = strState }; }

        // Nothing is evaluated here: there are no clips to sample and no match target to cancel.
        public void Update(float deltaTime) { }
        public void InterruptMatchTarget(bool completeMatch = true) { }
    }
}
