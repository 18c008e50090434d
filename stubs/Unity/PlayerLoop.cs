// Stand-in for the Unity engine: the player loop, the scene's object list, the MonoBehaviour messages and their order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        sealed class Invocation { internal MonoBehaviour owner; internal string method; internal double at; internal int frame; }

        static bool inStep;
        static string pendingScene;
        static readonly List<Object> destroys = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        const double Epsilon = 1e-5;

        // One frame: time, UnitySendMessages, Start, Update, coroutines, Invoke, triggers, LateUpdate,
        // deferred destroys, a scene load asked for during the frame.
        internal static void Step(float deltaTime)
        {
            inStep = true;
            try
            {
                Time.deltaTime = deltaTime;
                Time.now += deltaTime;
                Time.frameCount++;
                EngineHost.DeliverMessages();
                ForEachBehaviour(false, b => { b.started = true; Messages.Call(b, "Start"); });
                ForEachBehaviour(true, b => Messages.Call(b, "Update"));
                Coroutines.Run();
                RunInvokes();
                // Triggers are checked after Update, coroutines and Invoke, and no FixedUpdate
                // runs; Unity sends trigger messages from its physics step, which comes before
                // Update.
                Triggers.Check();
                ForEachBehaviour(true, b => Messages.Call(b, "LateUpdate"));
                RunDestroys();
                if (pendingScene != null)
                {
                    string scene = pendingScene;
                    pendingScene = null;
                    LoadNow(scene);
                }
                InputState.NextFrame();
            }
            finally { inStep = false; }
        }

        // Active and enabled behaviours: those not started yet (started=false) or the started ones.
        static void ForEachBehaviour(bool started, Action<MonoBehaviour> action)
        {
            foreach (GameObject go in Scene.Snapshot())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && !b.isDestroyed && b.started == started && b.enabledFlag && go.activeInHierarchy)
                        action(b);
        }

        internal static void ScheduleDestroy(Object obj) => destroys.Add(obj);

        // Destroys asked for by OnDestroy run in the same pass.
        static void RunDestroys()
        {
            while (destroys.Count > 0)
            {
                Object[] due = destroys.ToArray();
                destroys.Clear();
                foreach (Object obj in due) Object.DestroyImmediate(obj);
            }
        }

        internal static void ScheduleInvoke(MonoBehaviour owner, string method, float time) =>
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.now + time, frame = Time.frameCount });

        internal static void CancelInvokes(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == (object)owner);

        // Runs even on disabled behaviours and inactive objects, as in Unity; not on destroyed ones.
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.frame == Time.frameCount || i.at > Time.now + Epsilon) continue;
                invokes.Remove(i);
                if (i.owner) Messages.Call(i.owner, i.method);
            }
        }

        // During a frame the load happens at its end (as Unity loads on the next frame); outside, at once.
        internal static void LoadScene(string sceneName)
        {
            if (inStep) pendingScene = sceneName;
            else LoadNow(sceneName);
        }

        static void LoadNow(string sceneName)
        {
            foreach (GameObject root in Scene.Roots())
                if (!root.keepOnLoad) Lifecycle.DestroyGameObject(root);
            EngineHost.SceneBuilder?.Invoke(sceneName);
        }
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static GameObject[] Snapshot() => objects.ToArray();

        internal static List<GameObject> Roots() => objects.FindAll(go => go.transform.parentT == null);

        // By reference: a destroyed Object equals every other destroyed one, as in Unity.
        internal static void RemoveRef<T>(this List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }
    }

    // Awake / OnEnable / OnDisable / OnDestroy, called like Unity when activity changes.
    internal static class Lifecycle
    {
        internal static void BecameActive(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Call(b, "Awake");
            }
            if (b.enabledFlag && !b.onEnableCalled && !b.isDestroyed && b.go.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Messages.Call(b, "OnEnable");
            }
        }

        static void BecameInactive(MonoBehaviour b)
        {
            Coroutines.StopAll(b);
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Messages.Call(b, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.go == null || b.go.isAsset || b.isDestroyed || !b.go.activeInHierarchy) return;
            if (b.enabledFlag) BecameActive(b);
            else if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Messages.Call(b, "OnDisable");
            }
        }

        // After SetActive/SetParent/Instantiate: `was` is activeInHierarchy before the change.
        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.isAsset || go.isDestroyed) return;
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        // Parent first, then children; a message that deactivates the object stops the walk.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour b && !b.isDestroyed) BecameActive(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.isDestroyed) BecameInactive(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) Deactivate(child.gameObject);
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.isDestroyed) return;
            if (!go.isAsset && go.activeInHierarchy) Deactivate(go);
            MarkDestroyed(go);
            go.transform.parentT?.children.RemoveRef(go.transform);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.isDestroyed && b.awoken && !go.isAsset)
                {
                    Coroutines.StopAll(b);
                    PlayerLoop.CancelInvokes(b);
                    Messages.Call(b, "OnDestroy");
                }
                c.isDestroyed = true;
            }
            go.isDestroyed = true;
            Scene.objects.RemoveRef(go);
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b && !c.go.isAsset)
            {
                if (c.go.activeInHierarchy) BecameInactive(b);
                PlayerLoop.CancelInvokes(b);
                if (b.awoken) Messages.Call(b, "OnDestroy");
            }
            c.isDestroyed = true;
            c.go.components.RemoveRef(c);
        }
    }

    // Finds message methods by name (private ones too; the most derived declaration wins) and calls them.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Find(Type type, string name, bool hasValue)
        {
            if (cache.TryGetValue((type, name, hasValue), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                MethodInfo other = null;
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int count = m.GetParameters().Length;
                    if (count == (hasValue ? 1 : 0)) { found = m; break; }
                    if (count <= 1) other ??= m;
                }
                found ??= other;
            }
            cache[(type, name, hasValue)] = found;
            return found;
        }

        // False when the behaviour has no such method. A returned IEnumerator runs as a coroutine.
        internal static bool Call(MonoBehaviour b, string name, object value = null, bool hasValue = false)
        {
            MethodInfo m = Find(b.GetType(), name, hasValue);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
                // Every message that returns an IEnumerator becomes a coroutine, Update and Awake
                // included; Unity accepts a coroutine only for some messages, such as Start, and
                // not for Awake or Update.
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return true;
        }

        // Like Unity's log of an exception: printed, and the frame goes on.
        internal static void Report(Exception e) => Console.Error.WriteLine(e);
    }
}
