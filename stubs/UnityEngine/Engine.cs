// Stand-in for the Unity engine: the player loop. It keeps the live objects, calls the life-cycle
// messages, resumes coroutines and Invokes, destroys at the end of the frame and loads scenes.
// UnityEngine.StandIn.Host drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation { public string method; public float due; public float repeat; }

        class PendingDestroy { public Object target; public float due; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<PendingDestroy> pendingDestroy = new List<PendingDestroy>();
        internal static readonly List<Action> beginFrame = new List<Action>();
        internal static readonly List<Action> onReset = new List<Action>();
        static float fixedAccumulator;

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(o => !o.destroyed).ToArray();

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            fixedAccumulator = 0f;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            Component c = go.AddComponentInternal(type);
            if (go.activeInHierarchy) Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Messages.Call(mb, "Awake");
                }
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnEnable");
            }
            else if (c is IEngineComponent ec && (!(c is Behaviour b) || b.enabled)) ec.OnEnabled();
        }

        static void Sleep(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.awoken && mb.enabled) Messages.Call(mb, "OnDisable");
            }
            else if (c is IEngineComponent ec) ec.OnDisabled();
        }

        internal static void HierarchyActivationChanged(GameObject root, bool active)
        {
            foreach (Transform t in root.transform.SelfAndDescendants().ToArray())
            {
                GameObject go = t.gameObject;
                if (go != root && !go.activeSelf) continue;
                if (active && !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (active) Wake(c); else Sleep(c);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.activeInHierarchy || b.destroyed) return;
            if (b is MonoBehaviour mb)
            {
                if (!mb.awoken) return;
                Messages.Call(mb, b.enabled ? "OnEnable" : "OnDisable");
            }
            else if (b is IEngineComponent ec)
            {
                if (b.enabled) ec.OnEnabled(); else ec.OnDisabled();
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is GameObject go && go.isAsset || obj is Component c && c.gameObject != null && c.gameObject.isAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            pendingDestroy.Add(new PendingDestroy { target = obj, due = Time.time + delay });
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    Transform[] tree = go.transform.SelfAndDescendants().ToArray();
                    bool wasActive = go.activeInHierarchy;
                    foreach (Transform t in tree)
                    {
                        bool live = wasActive && t.gameObject.activeInHierarchy;
                        foreach (Component comp in t.gameObject.components.ToArray())
                        {
                            if (live) Sleep(comp);
                            if (comp is MonoBehaviour mb)
                            {
                                mb.invocations.Clear();
                                if (mb.awoken) Messages.Call(mb, "OnDestroy");
                            }
                            comp.destroyed = true;
                        }
                    }
                    foreach (Transform t in tree) t.gameObject.destroyed = true;
                    go.transform.DetachFromParent();
                    objects.RemoveAll(o => o.destroyed);
                    break;
                case Transform _:
                    Debug.LogError("Can't destroy Transform component");
                    break;
                case Component comp:
                    if (comp.gameObject.activeInHierarchy) Sleep(comp);
                    if (comp is MonoBehaviour m)
                    {
                        m.invocations.Clear();
                        if (m.awoken) Messages.Call(m, "OnDestroy");
                    }
                    comp.destroyed = true;
                    comp.gameObject.components.Remove(comp);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
            }
        }

        static void CallUpdates(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, message);
        }

        static void ResumeCoroutines(Coroutine.Phase phase)
        {
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (!mb.destroyed && mb.gameObject.activeInHierarchy && co.Ready(phase)) co.Advance();
        }

        // One frame of the player loop, dt seconds of unscaled time long.
        internal static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            Input.BeginFrame();
            foreach (Action a in beginFrame.ToArray()) a();
            float scaled = dt * Time.timeScale;

            fixedAccumulator += scaled;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallUpdates("FixedUpdate");
                ResumeCoroutines(Coroutine.Phase.FixedUpdate);
                Time.inFixedStep = false;
            }

            // Start runs only after this frame's fixed steps, and FixedUpdate needs started, so a
            // newly added script gets its first FixedUpdate a frame later; Unity calls Start
            // before the frame's first FixedUpdate.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started || !mb.enabled || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Messages.Call(mb, "Start");
            }

            CallUpdates("Update");

            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) RunInvocations(mb);

            ResumeCoroutines(Coroutine.Phase.Update);

            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is IEngineUpdate u && !c.destroyed && (!(c is Behaviour b) || b.enabled)) u.EngineUpdate(scaled);

            CallUpdates("LateUpdate");

            ResumeCoroutines(Coroutine.Phase.EndOfFrame);

            foreach (PendingDestroy p in pendingDestroy.ToArray())
                if (p.due <= Time.time)
                {
                    pendingDestroy.Remove(p);
                    DestroyNow(p.target);
                }

            SceneManagement.SceneManager.ProcessPendingLoads();
        }

        static void RunInvocations(MonoBehaviour mb)
        {
            foreach (Invocation inv in mb.invocations.ToArray())
            {
                if (inv.due > Time.time || !mb.invocations.Contains(inv)) continue;
                if (inv.repeat > 0f) inv.due += inv.repeat; else mb.invocations.Remove(inv);
                // A name with no matching method is skipped without a message, while Unity logs an
                // error that the invoked method couldn't be called.
                if (!mb.destroyed) Messages.Call(mb, inv.method);
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours()) Messages.Call(mb, "OnApplicationQuit");
        }
    }

    // Engine components that change each frame on their own (a playing sound, an agent walking).
    internal interface IEngineUpdate
    {
        void EngineUpdate(float deltaTime);
    }

    // Engine components that are not scripts but react to being enabled (audio that plays on awake,
    // for instance).
    internal interface IEngineComponent
    {
        void OnEnabled();
        void OnDisabled();
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            cache[(type, name)] = found;
            return found;
        }

        internal static bool Call(MonoBehaviour target, string name) => Send(target, name, null);

        internal static bool Send(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value };
            if (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType) args = new[] { Activator.CreateInstance(ps[0].ParameterType) };
            try
            {
                object result = m.Invoke(target, args);
                if (result is System.Collections.IEnumerator routine && target.gameObject.activeInHierarchy) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }
}
