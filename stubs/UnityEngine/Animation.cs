// Stand-in for the Unity engine: Animator (parameters, states, StateMachineBehaviour calls) and the legacy Animation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        internal float len, time;
        public bool IsName(string n) => name != null && (n == name || n.EndsWith("." + name));
        public float length => len;
        public float normalizedTime => time / len;
    }

    public class Animator : Behaviour
    {
        class State
        {
            public float length;
            public StateMachineBehaviour[] behaviours;
        }
        readonly Dictionary<string, State> states = new Dictionary<string, State>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string current;
        float stateTime;
        bool entered;
        public bool applyRootMotion;
        public float speed = 1;

        // Host side: declares a state; the first one declared is the starting state.
        public void AddState(string name, float length, params StateMachineBehaviour[] behaviours)
        {
            states[name] = new State { length = length, behaviours = behaviours };
            current ??= name;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = current, len = Current?.length ?? 1, time = stateTime };
        State Current => current != null && states.TryGetValue(current, out State s) ? s : null;
        void Each(Action<StateMachineBehaviour, AnimatorStateInfo> f)
        {
            foreach (StateMachineBehaviour b in Current?.behaviours ?? Array.Empty<StateMachineBehaviour>()) f(b, GetCurrentAnimatorStateInfo(0));
        }

        /// <summary>
        /// Play ignores normalizedTime and layer and always restarts the state at time zero, unlike
        /// Unity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) { Enter(stateName); }
        /// <summary>
        /// CrossFade switches state at once here and ignores transitionDuration, while Unity blends
        /// the two states over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1) { Enter(stateName); }
        void Enter(string name)
        {
            if (entered) Each((b, i) => b.OnStateExit(this, i, 0));
            current = name;
            stateTime = 0;
            entered = true;
            Each((b, i) => b.OnStateEnter(this, i, 0));
        }
        internal void Tick()
        {
            if (!enabled || current == null) return;
            try
            {
                if (!entered)
                {
                    entered = true;
                    Each((b, i) => b.OnStateEnter(this, i, 0));
                }
                stateTime += Time.deltaTime * speed;
                Each((b, i) => b.OnStateUpdate(this, i, 0));
            }
            catch (Exception e) { EngineHost.LogException(e); }
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>
        /// The damped overload stores the target value at once and ignores dampTime and deltaTime,
        /// while Unity's moves the parameter toward it gradually.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
    }

    public class AnimationState
    {
        public string name;
        public float length, speed = 1;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In this stub isPlaying stays true from here on. In Unity it turns false when the clip
        /// ends, and Play returns false when there is no default clip.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public IEnumerator GetEnumerator() => states.GetEnumerator();
    }
}
