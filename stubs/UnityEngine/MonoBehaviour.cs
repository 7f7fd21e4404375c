// Stand-in for UnityEngine.MonoBehaviour: the script life (Awake, Start, Update), coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void DoAwake()
        {
            if (awoken || destroyed) return;
            awoken = true;
            Engine.Track(this);
            Engine.Send(this, "Awake");
        }

        internal void DoStart()
        {
            started = true;
            if (Engine.Send(this, "Start") is IEnumerator routine) StartCoroutine(routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Engine.StartRoutine(this, Engine.Send(this, methodName, value) as IEnumerator, methodName);
        }

        /// <summary>Stops only the coroutines that were started by this name.</summary>
        public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Engine.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }

        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }

        internal void StopAll()
        {
            Engine.StopRoutines(this, null);
            Engine.CancelInvokes(this, null);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal bool done, atEndOfFrame;
        internal float resumeAt;
        internal int lastFrame;
        internal Coroutine waitFor;
    }

    public class AsyncOperation : YieldInstruction { }
}
