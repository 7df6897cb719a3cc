// Stand-in for the Unity engine's player loop (the host's part, not a Unity API): frames, fixed
// steps, the life cycle messages, coroutines, tweens and end-of-frame destroys; and Unity's Time,
// Input, KeyCode, Screen, Debug, Application and the yield instructions. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        public static int frame;
        /// <summary>True while a scene is built: the life cycle waits for Awaken.</summary>
        public static bool Loading;
        /// <summary>Exceptions the game's code threw; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Called once a frame after the coroutines: the tweens of DOTween.</summary>
        public static event Action LateTick;

        /// <summary>Forgets the scene and the clock, for a new run in the same process.</summary>
        public static void Reset()
        {
            // The scene is unloaded as Unity does it: every active object is disabled first.
            foreach (var root in objects.Where(o => o.transform.parent == null && o.activeInHierarchy && !o.destroyed).ToList())
                Deactivated(root);
            foreach (var o in objects) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
            Physics.Clear();
            objects.Clear(); coroutines.Clear(); toDestroy.Clear(); held.Clear(); down.Clear(); heldBefore.Clear();
            Errors.Clear(); frame = 0; Time.time = 0; Loading = false;
            DG.Tweening.DOTween.Kill();
        }

        internal static void Register(GameObject go) => objects.Add(go);
        public static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed).ToList();

        static IEnumerable<Behaviour> Behaviours(GameObject root, bool activeOnly) =>
            root.transform.Hierarchy().Where(g => !activeOnly || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Behaviour>()).Where(b => !b.destroyed).ToList();

        public static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                var inner = e is System.Reflection.TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Errors.Add(inner);
                Console.WriteLine("Exception: " + inner);
            }
        }

        static void Awake(Behaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Guard(() => Messages.Call(b, "Awake"));
        }

        /// <summary>Ends the scene's build: Awake on every active object, then OnEnable.</summary>
        public static void Awaken()
        {
            Loading = false;
            var all = objects.Where(o => o.transform.parent == null && o.activeInHierarchy).SelectMany(o => Behaviours(o, true)).ToList();
            foreach (var b in all) Awake(b);
            foreach (var b in all) if (b.enabled && b.gameObject.activeInHierarchy) Guard(() => Messages.Call(b, "OnEnable"));
        }

        internal static void Added(Component c)
        {
            if (Loading || !(c is Behaviour b)) return;
            Awake(b);
            if (b.enabled) Guard(() => Messages.Call(b, "OnEnable"));
        }

        internal static void Activated(GameObject go)
        {
            if (Loading) return;
            foreach (var b in Behaviours(go, true))
            {
                Awake(b);
                if (b.enabled && b.gameObject.activeInHierarchy) Guard(() => Messages.Call(b, "OnEnable"));
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (Loading) return;
            Awake(b);
            Guard(() => Messages.Call(b, "OnEnable"));
        }

        internal static void Deactivated(GameObject go)
        {
            if (Loading) return;
            var was = go.transform.Hierarchy().Where(g => g == go || g.activeInHierarchy || ActiveUnder(g, go)).ToList();
            foreach (var b in was.SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                coroutines.RemoveAll(c => c.owner == b);
                if (b.awoken && b.enabled) Guard(() => Messages.Call(b, "OnDisable"));
            }
        }

        // Whether g was active while root was: every object between them is active itself.
        static bool ActiveUnder(GameObject g, GameObject root)
        {
            for (var t = g.transform; t != null && t.gameObject != root; t = t.parent)
                if (!t.gameObject.activeSelf) return false;
            return true;
        }

        internal static void Destroy(Object o) { if (o) toDestroy.Add(o); }

        /// <summary>
        /// Destroyed behaviours get OnDisable here but never OnDestroy, which Unity sends to each
        /// destroyed behaviour that had been awoken.
        /// </summary>
        static void DestroyNow()
        {
            var list = toDestroy.ToList();
            toDestroy.Clear();
            foreach (var o in list)
            {
                if (o.destroyed) continue;
                if (o is GameObject go)
                {
                    if (go.activeInHierarchy) Deactivated(go);
                    go.transform.SetParent(null, false);
                    foreach (var g in go.transform.Hierarchy().ToList())
                    {
                        g.destroyed = true;
                        foreach (var c in g.components) { c.destroyed = true; coroutines.RemoveAll(x => x.owner == c); }
                    }
                    objects.RemoveAll(x => x.destroyed);
                }
                else if (o is Component c)
                {
                    if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Guard(() => Messages.Call(b, "OnDisable"));
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    coroutines.RemoveAll(x => x.owner == c);
                }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && (routine == null || c.routine == routine)).ToList())
            { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more || c.done) { c.done = true; coroutines.Remove(c); return; }
            c.wait = c.routine.Current;
            c.frame = frame;
            c.until = c.wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToList())
                if (!c.done && coroutines.Contains(c) && ready(c)) Step(c);
        }

        // ---- the loop ----
        /// <summary>One frame of 0.02 s: one fixed step, Start, Update, coroutines, tweens, destroys, end of frame.</summary>
        public static void Frame()
        {
            if (Loading) Awaken();
            frame++;
            down.Clear();
            foreach (var k in held) if (!heldBefore.Contains(k)) down.Add(k);
            heldBefore.Clear(); heldBefore.UnionWith(held);
            // Each frame advances the clock by fixedDeltaTime and sets deltaTime to the same
            // value, so exactly one fixed step runs a frame; in Unity deltaTime follows the time
            // the frame took and a frame may run no fixed step or several.
            Time.time += Time.fixedDeltaTime;
            Time.deltaTime = Time.fixedDeltaTime;

            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => !b.destroyed).ToList();
            // FixedUpdate needs started, and Start is sent only further down, so a behaviour's
            // first FixedUpdate comes a frame after its Start; Unity sends Start before the first
            // FixedUpdate of that same frame.
            foreach (var b in live) if (b.enabled && b.started && b.gameObject.activeInHierarchy) Guard(() => Messages.Call(b, "FixedUpdate"));
            Physics.Step();
            Resume(c => c.wait is WaitForFixedUpdate && c.frame < frame);

            foreach (var b in live)
                if (b.enabled && !b.started && b.awoken && b.gameObject.activeInHierarchy && !b.destroyed)
                { b.started = true; Guard(() => Messages.Call(b, "Start")); }
            foreach (var b in live) if (b.enabled && b.started && b.gameObject.activeInHierarchy && !b.destroyed) Guard(() => Messages.Call(b, "Update"));
            Resume(c => c.frame < frame && (c.wait == null || c.wait is WaitForSeconds && Time.time >= c.until - 1e-4f
                || c.wait is WWW www && www.Wait() || c.wait is Coroutine o && o.done));
            // No LateUpdate message is sent in this loop, unlike Unity, which calls LateUpdate on
            // enabled behaviours after Update.
            Guard(() => LateTick?.Invoke());
            DestroyNow();
            Resume(c => c.wait is WaitForEndOfFrame);
            DestroyNow();
        }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Hold(KeyCode k, bool on) { if (on) held.Add(k); else held.Remove(k); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { A = 97, Alpha0 = 48, Alpha1 = 49 }

    public static class Input
    {
        public static bool GetKey(KeyCode k) => Engine.held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => Engine.down.Contains(k);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values that nothing here updates; Unity reports the size of the actual screen or
        /// window.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        // The start runs as a development build; a test may set false for a release build.
        public static bool isDebugBuild { get; set; } = true;
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        /// <summary>Where saves go; the host sets it.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "range-saves");
    }
}
