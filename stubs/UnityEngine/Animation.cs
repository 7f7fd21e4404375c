// Stand-in for Unity's legacy Animation: with no art a clip has length 0 and ends on the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play() { return true; }
        public bool Play(string name) { return true; }
        public void Stop() { }
    }

    public class AnimationState
    {
        public float time;
        public float speed = 1f;
        public AnimationClip clip = new AnimationClip();
    }

    public class AnimationClip : Object
    {
        public float length;
    }
}
