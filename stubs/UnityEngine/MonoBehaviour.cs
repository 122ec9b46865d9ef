// Plain stand-in of the engine's MonoBehaviour, coroutines, yield instructions and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        internal object waitFor;     // what it waits on
        internal float resumeTime;
        internal int resumeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        Coroutine StartCoroutine(IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = this, methodName = name };
            // A null routine gives a Coroutine that is already marked done here. This also covers
            // a named method whose result is not an IEnumerator. Unity's StartCoroutine throws a
            // NullReferenceException when it is passed a null IEnumerator directly.
            if (routine == null) { co.done = true; return co; }
            // For an inactive game object, this stub logs the error and returns a Coroutine
            // already marked done. Unity logs the error and returns null instead.
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            Engine.Call(this, methodName, value, value != null, out object result, false);
            return StartCoroutine(result as IEnumerator, methodName);
        }

        public void StopCoroutine(string methodName) { foreach (var c in coroutines.Where(c => c.methodName == methodName).ToList()) Engine.Stop(c); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines.Where(c => c.stack.Contains(routine)).ToList()) Engine.Stop(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.Stop(routine); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToList()) Engine.Stop(c); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time, repeat = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time, repeat = repeatRate }); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == (object)this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName); }
        public bool IsInvoking() { return Engine.invokes.Any(i => i.target == (object)this); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Any(i => i.target == (object)this && i.method == methodName); }
    }
}
