// Stand-in for Unity's player loop: waking, Start, FixedUpdate/Update, coroutines, Invoke, Destroy and scene loads, driven one frame at a time by the host.
// Not Unity: the host (host/) calls Engine.frame() and registers the scenes that it builds in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Wall time of one frame; one fixed step a frame at time scale 1.</summary>
        public const float frame_time = 0.02f;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<GameObject> deferred = new List<GameObject>();
        static int defer_depth;
        static readonly List<(Object target, float when)> destroy_queue = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<invocation> invocations = new List<invocation>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static int pending_scene = -1;
        static float fixed_accumulator;
        internal static int active_scene = -1;
        /// <summary>Every exception a script threw (Unity logs it and goes on; so does the host).</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quit_requested;
        public static Action<string> output = Console.WriteLine;

        class invocation
        {
            public MonoBehaviour target;
            public string method;
            public float when;
            public float repeat;
        }

        // ---- the host's side ----
        public static void register_scene(int build_index, string name, Action build) { scenes[build_index] = (name, build); }
        internal static int scene_index(string name)
        {
            foreach (var s in scenes) if (s.Value.name == name) return s.Key;
            return -1;
        }
        internal static string scene_name(int index) => scenes.TryGetValue(index, out var s) ? s.name : "";
        internal static void request_scene(int index)
        {
            if (!scenes.ContainsKey(index))
            {
                Debug.LogError("Scene couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending_scene = index;
        }
        /// <summary>Clears every object and timer, as a fresh start of the player.</summary>
        public static void reset()
        {
            Physics2D.reset();
            foreach (GameObject g in roots.ToArray()) destroy_now(g);
            roots.Clear(); deferred.Clear(); destroy_queue.Clear(); coroutines.Clear(); invocations.Clear(); errors.Clear(); reported.Clear();
            pending_scene = -1; active_scene = -1; quit_requested = false; fixed_accumulator = 0;
            Time.reset();
            Input.reset();
            Physics2D.reset();
        }
        /// <summary>Loads a scene at once (the player's first scene).</summary>
        public static void load_scene_now(int index) { pending_scene = index; apply_scene_load(); }
        /// <summary>Makes a template of the object tree: outside every scene, never woken, ticked or found; Instantiate gives live copies.</summary>
        public static GameObject make_prefab(GameObject go)
        {
            remove_root(go);
            mark_template(go);
            return go;
        }
        /// <summary>Runs the builder with waking held back, then wakes what it made (as a scene load deserializes, then wakes).</summary>
        public static void build(Action builder)
        {
            defer_depth++;
            try { builder(); }
            finally { end_defer(); }
        }

        // ---- object bookkeeping ----
        internal static void created(GameObject g)
        {
            roots.Add(g);
            if (defer_depth > 0) deferred.Add(g);
            else g.woken = true;
        }
        internal static void add_root(GameObject g) { if (!roots.Contains(g) && !g.template && !g.destroyed) roots.Add(g); }
        internal static void remove_root(GameObject g) { roots.Remove(g); }
        internal static void mark_template(GameObject g)
        {
            g.template = true;
            foreach (Transform c in g.transform.children) mark_template(c.gameObject);
        }
        internal static List<GameObject> roots_snapshot() => new List<GameObject>(roots);
        /// <summary>The live root objects, inactive ones too (for the host's `scene` and `show`).</summary>
        public static List<GameObject> scene_roots() => roots_snapshot();
        /// <summary>An object by its path from a root, inactive ones too; the first root of that name that has the path.</summary>
        public static GameObject find(string path)
        {
            string[] parts = path.Trim('/').Split('/', 2);
            foreach (GameObject r in roots_snapshot())
            {
                if (r.name != parts[0]) continue;
                if (parts.Length == 1) return r;
                Transform t = r.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }
        internal static IEnumerable<GameObject> live_objects(bool include_inactive)
        {
            foreach (GameObject r in roots_snapshot())
                foreach (GameObject g in walk(r, include_inactive)) yield return g;
        }
        static IEnumerable<GameObject> walk(GameObject g, bool include_inactive)
        {
            if (g.destroyed || (!include_inactive && !g.active_self)) yield break;
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                foreach (GameObject d in walk(c.gameObject, include_inactive)) yield return d;
        }
        internal static IEnumerable<Component> live_components(bool include_inactive)
        {
            foreach (GameObject g in live_objects(include_inactive))
                foreach (Component c in g.components.ToArray())
                    if (!c.destroyed) yield return c;
        }

        internal static void begin_defer() { defer_depth++; }
        internal static void end_defer()
        {
            if (--defer_depth > 0) return;
            List<GameObject> list = new List<GameObject>(deferred);
            deferred.Clear();
            foreach (GameObject g in list)
            {
                g.woken = true;
                foreach (Component c in g.components) Clone.fill_serialized(c);
            }
            foreach (GameObject g in list) wake_tree(g);
        }
        internal static void component_added(Component c)
        {
            if (c.gameObject.woken && c.gameObject.activeInHierarchy) wake(c);
        }
        internal static void active_changed(GameObject g, bool was_active)
        {
            if (!was_active && g.activeInHierarchy) wake_tree(g);
        }
        /// <summary>
        /// The body is empty. No part of this loop sends OnEnable or OnDisable, which Unity sends
        /// when a behaviour or its object is switched on or off.
        /// </summary>
        internal static void enabled_changed(Behaviour b) { }
        static void wake_tree(GameObject g)
        {
            if (!g.woken || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) wake(c);
            foreach (Transform t in g.transform.children.ToArray()) wake_tree(t.gameObject);
        }
        static void wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            send(c, "Awake");
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> method_cache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo message(Type type, string name)
        {
            if (method_cache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsAbstract) { m = mi; goto found; }
            }
        found:
            method_cache[(type, name)] = m;
            return m;
        }
        internal static void send(Component c, string name, object arg = null)
        {
            MethodInfo m = message(c.GetType(), name);
            if (m == null) return;
            call(c, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        public static object call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                report(e.InnerException ?? e);
                return null;
            }
        }
        static readonly HashSet<string> reported = new HashSet<string>();
        /// <summary>Prints a script's exception (the first time that one is thrown from that place) and keeps it in errors.</summary>
        public static void report(Exception e)
        {
            errors.Add(e);
            string trace = e.StackTrace ?? "";
            if (!reported.Add(e.GetType().Name + trace)) return;
            int cut = trace.IndexOf("   at InvokeStub", StringComparison.Ordinal);
            if (cut < 0) cut = trace.IndexOf("   at System.", StringComparison.Ordinal);
            // Each exception is kept in errors, but only the first one for each type and stack
            // trace is printed, while Unity logs every one.
            output("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + (cut > 0 ? trace.Substring(0, cut).TrimEnd() : trace.TrimEnd()) + (trace.Length == 0 ? e.ToString() : ""));
        }

        // ---- the frame ----
        /// <summary>One frame: Start, fixed steps with physics, Update, coroutines, Invoke, LateUpdate, then destroys and a requested scene load.</summary>
        public static void frame()
        {
            Time.begin_frame(frame_time);
            run_starts();
            fixed_accumulator += Time.deltaTime;
            float frame_delta = Time.deltaTime;
            // With the defaults, each 0.02 s frame gives exactly one fixed step. At timeScale 0.5,
            // deltaTime is 0.01, so a step runs every second frame; at timeScale 0, none run. In
            // Unity the frame length varies with rendering, and the number of steps per frame
            // varies with it.
            while (Time.timeScale > 0f && fixed_accumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixed_accumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                run_starts();
                tick("FixedUpdate");
                Physics2D.step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frame_delta;
            run_starts();
            tick("Update");
            run_coroutines();
            run_invocations();
            tick("LateUpdate");
            send_visibility();
            end_of_frame();
            Input.end_frame();
        }
        /// <summary>OnBecameVisible/OnBecameInvisible, as rendering sends them: a sprite drawn where the main camera looks.</summary>
        static void send_visibility()
        {
            Camera cam = Camera.main;
            foreach (Component c in live_components(false))
            {
                if (!(c is SpriteRenderer r)) continue;
                // Only Camera.main counts here, while Unity treats a renderer as visible while any
                // camera, including the editor's Scene view, sees it.
                bool seen = cam != null && r.enabled && r.sprite != null && cam.view().Intersects(r.bounds);
                if (seen == r.isVisible) continue;
                r.isVisible = seen;
                foreach (Component m in r.gameObject.components.ToArray())
                    if (m is MonoBehaviour mb && mb.awoken && !mb.destroyed) send(mb, seen ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
        static void run_starts()
        {
            foreach (Component c in live_components(false))
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.doomed && !mb.gameObject.doomed)
                {
                    mb.started = true;
                    send(mb, "Start");
                }
            }
        }
        static void tick(string name)
        {
            foreach (Component c in live_components(false))
                if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) send(mb, name);
        }
        static void end_of_frame()
        {
            foreach (var d in destroy_queue.ToArray())
            {
                if (d.when > Time.time) continue;
                destroy_queue.Remove(d);
                destroy_now(d.target);
            }
            if (pending_scene >= 0) apply_scene_load();
        }
        static void apply_scene_load()
        {
            int index = pending_scene;
            pending_scene = -1;
            foreach (GameObject g in roots.ToArray()) if (!g.dont_destroy) destroy_now(g);
            active_scene = index;
            build(scenes[index].build);
        }

        // ---- destroy ----
        internal static void destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (delay <= 0f) obj.doomed = true;
            destroy_queue.Add((obj, Time.time + delay));
        }
        public static void destroy_now(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) destroy_now(child.gameObject);
                Physics2D.gone(g);
                foreach (Component c in g.components.ToArray()) destroy_component(c);
                if (g.transform.parent_transform != null) g.transform.parent_transform.children.Remove(g.transform);
                g.destroyed = true;
                roots.Remove(g);
            }
            else if (obj is Transform t) destroy_now(t.gameObject);
            else if (obj is Component comp)
            {
                destroy_component(comp);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }
        static void destroy_component(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken && c is MonoBehaviour) send(c, "OnDestroy");
            c.destroyed = true;
            coroutines.RemoveAll(r => r.owner == c);
            invocations.RemoveAll(i => i.target == c);
        }

        // ---- coroutines ----
        internal static Coroutine start_coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            step_coroutine(co);
            return co;
        }
        internal static void stop_coroutine(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
        }
        static void run_coroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { stop_coroutine(co); continue; }
                if (co.ready()) step_coroutine(co);
            }
        }
        static void step_coroutine(Coroutine co)
        {
            co.wait_until = -1f; co.wait_for = null; co.wait_request = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { report(e); more = false; co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Only WaitForSeconds, another Coroutine and AsyncOperation make the routine wait.
                // Any other yielded value, null included, resumes it after the next frame's
                // Update, while Unity gives some yield instructions, such as WaitForFixedUpdate,
                // their own resume point.
                if (y is WaitForSeconds w) co.wait_until = Time.time + w.seconds;
                else if (y is Coroutine other) co.wait_for = other;
                else if (y is AsyncOperation op) co.wait_request = op;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        // ---- Invoke ----
        internal static void invoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invocations.Add(new invocation { target = target, method = method, when = Time.time + time, repeat = repeat });
        }
        static void run_invocations()
        {
            foreach (invocation i in invocations.ToArray())
            {
                if (i.when > Time.time || !invocations.Contains(i)) continue;
                if (i.target.destroyed) { invocations.Remove(i); continue; }
                if (i.repeat > 0f) i.when += i.repeat; else invocations.Remove(i);
                MethodInfo m = message(i.target.GetType(), i.method);
                if (m != null) call(i.target, m, null);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal float wait_until = -1f;
        internal Coroutine wait_for;
        internal AsyncOperation wait_request;
        internal bool ready()
        {
            if (wait_until >= 0f) return Time.time >= wait_until - 1e-5f;
            if (wait_for != null) return wait_for.done;
            if (wait_request != null) return wait_request.isDone;
            return true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        internal static void begin_frame(float dt)
        {
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void reset()
        {
            time = 0; unscaledTime = 0; deltaTime = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }
}
