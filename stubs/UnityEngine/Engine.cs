// Plain stand-in of the engine's player loop: life-cycle messages, coroutines, Invoke timers,
// end-of-frame destroys and scene loads. Driven by the host through StandIn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingScene;
        internal static bool pendingAdditive;
        internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        static float fixedAccumulator;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal class Invocation { public MonoBehaviour target; public string method; public float time; public float repeat; }

        static MethodInfo[] Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
            return methods[(type, name)] = list.ToArray();
        }

        // Calls a message method (public or private, 0 or 1 argument) by name; an exception is logged.
        internal static bool Call(MonoBehaviour target, string name, object arg, bool hasArg, out object result, bool startCoroutine = true)
        {
            result = null;
            var candidates = Find(target.GetType(), name);
            if (candidates.Length == 0) return false;
            MethodInfo m = (hasArg && arg != null ? candidates.FirstOrDefault(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) : null)
                ?? candidates.FirstOrDefault(c => c.GetParameters().Length == 0) ?? candidates[0];
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return true; }
            catch (ArgumentException e) { Debug.LogException(e); return true; }
            // Any message that returns an IEnumerator is started as a coroutine here, Update
            // included; Unity does this only for some messages such as Start, and reports an error
            // for an Update coroutine.
            if (startCoroutine && result is IEnumerator routine && !target.destroyed && target.gameObject.activeInHierarchy) target.StartCoroutine(routine);
            return true;
        }
        static void Call(MonoBehaviour target, string name) { Call(target, name, null, false, out _); }

        // ---- activation ----
        internal static void Awaken(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is MonoBehaviour mb)
            {
                Call(mb, "Awake");
                if (!mb.destroyed && mb.m_enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
        }

        static void BecameActive(GameObject g)
        {
            foreach (var c in g.AllComponents.ToList())
            {
                if (c.destroyed || !g.activeInHierarchy) continue;
                if (!c.awoken) Awaken(c);
                else if (c is MonoBehaviour mb && mb.m_enabled) Call(mb, "OnEnable");
            }
        }

        static void BecameInactive(GameObject g)
        {
            foreach (var mb in g.AllComponents.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                if (mb.awoken && mb.m_enabled) Call(mb, "OnDisable");
                mb.StopAllCoroutines();
            }
        }

        static List<GameObject> Subtree(GameObject go)
        {
            return go.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
        }

        internal static void ChangeActivation(GameObject go, Action change)
        {
            var tree = Subtree(go);
            var before = tree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].destroyed) continue;
                bool after = tree[i].activeInHierarchy;
                if (after == before[i]) continue;
                if (after) BecameActive(tree[i]); else BecameInactive(tree[i]);
            }
        }

        internal static void Activate(GameObject root, bool unused)
        {
            foreach (var g in Subtree(root)) if (!g.destroyed && g.activeInHierarchy) BecameActive(g);
        }

        // ---- destroy ----
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.ChildList.ToList()) DestroyNow(child.gameObject);
                bool wasActive = go.activeInHierarchy;
                foreach (var c in go.AllComponents.ToList()) DestroyComponent(c, wasActive);
                go.transform.SetParentRaw(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.Detach(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c, bool wasActive)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && wasActive && mb.m_enabled) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.target == mb);
            }
            c.OnEngineDestroy();
            c.destroyed = true;
        }

        // ---- coroutines ----
        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner.destroyed) { Stop(co); return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Stop(co); return; }
                    continue;
                }
                object cur = top.Current;
                co.waitFor = cur;
                switch (cur)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case Coroutine other: if (other.done) continue; return;
                    case WaitForSeconds w: co.resumeTime = Time.time + w.seconds; return;
                    case AsyncOperation op: if (op.isDone) continue; return;
                    case WaitForFixedUpdate _: return;
                    case WaitForEndOfFrame _: return;
                    default: co.waitFor = null; co.resumeFrame = Time.frameCount + 1; return;
                }
            }
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner?.coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case null: return Time.frameCount >= co.resumeFrame;
                case WaitForSeconds _: return Time.time >= co.resumeTime;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return false;
            }
        }

        static void ResumeWhere(Func<Coroutine, bool> pred)
        {
            foreach (var mb in Behaviours().ToList())
                foreach (var co in mb.coroutines.ToList())
                    if (!co.done && pred(co)) Step(co);
        }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in objects.ToList())
                foreach (var mb in go.AllComponents.OfType<MonoBehaviour>().ToList())
                    yield return mb;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.m_enabled && mb.gameObject.activeInHierarchy; }

        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.started || !Live(mb)) return;
            mb.started = true;
            Call(mb, "Start");
        }

        static void Pass(string message)
        {
            foreach (var mb in Behaviours().ToList())
            {
                EnsureStarted(mb);
                if (Live(mb)) Call(mb, message);
            }
        }

        internal static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            Input.BeginFrame();
            foreach (var mb in Behaviours().ToList()) EnsureStarted(mb);

            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedTimeStep = true;
                Pass("FixedUpdate");
                // Coroutines waiting on WaitForFixedUpdate resume here before Physics.FixedStep;
                // in Unity they resume after the physics step.
                ResumeWhere(co => co.waitFor is WaitForFixedUpdate);
                Physics.FixedStep();
                Time.inFixedTimeStep = false;
            }

            Pass("Update");
            foreach (var go in objects.ToList())
                foreach (var c in go.AllComponents.ToList())
                    if (!c.destroyed && !(c is MonoBehaviour) && go.activeInHierarchy && (!(c is Behaviour b) || b.m_enabled)) c.OnEngineUpdate();
            ResumeWhere(Ready);
            RunInvokes();
            Pass("LateUpdate");
            // OnGUI gets one call per frame here; Unity calls OnGUI once per GUI event, so at
            // least twice a frame, for layout and for repaint.
            Pass("OnGUI");
            ResumeWhere(co => co.waitFor is WaitForEndOfFrame);

            foreach (var d in pendingDestroy.ToList())
                if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
            LoadPendingScene();
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(inv) || inv.time > Time.time) continue;
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
                if (!Call(inv.target, inv.method, null, false, out _))
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string scene = pendingScene; bool additive = pendingAdditive;
            pendingScene = null;
            if (!additive)
            {
                foreach (var go in objects.ToList())
                    if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
                pendingDestroy.RemoveAll(d => d.Key.destroyed);
            }
            Application.SetLoaded(scene);
            StandIn.SceneBuilder?.Invoke(scene);
            foreach (var op in pendingOps) op.isDone = true;
            pendingOps.Clear();
            foreach (var mb in Behaviours().ToList())
                if (Live(mb)) Call(mb, "OnLevelWasLoaded", Application.loadedLevel, true, out _);
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (var mb in Behaviours().ToList())
                if (Live(mb)) Call(mb, message, arg, arg != null, out _);
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            objects.Clear(); pendingDestroy.Clear(); invokes.Clear(); pendingOps.Clear();
            pendingScene = null; fixedAccumulator = 0;
        }
    }
}
