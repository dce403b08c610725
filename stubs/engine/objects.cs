// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform.
// Not Unity: a plain tree of objects with components, woken, found and destroyed as Unity documents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A Unity-style object model held as an in-memory tree. Each GameObject keeps a list of
    /// components whose first entry is its Transform, and Transforms link parents to children.
    /// Creation, activation, enabling, destruction, coroutines and scene-wide searches are handed
    /// to the static Engine. Under == and the bool conversion, an object flagged destroyed counts
    /// as null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        /// <summary>Destroy was called without delay: it goes at the end of the frame, and a component of it starts no more.</summary>
        internal bool doomed;
        string object_name = "";
        public virtual string name { get => object_name; set => object_name = value; }

        static bool is_null(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = is_null(a), bn = is_null(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !is_null(o);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && destroyed);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone.copy(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone.copy(original, parent, null, null);
        /// <summary>
        /// world_position_stays is not passed on, so this overload acts like the two-argument one,
        /// where Unity given false keeps the original's values as local ones under the parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool world_position_stays) where T : Object => (T)Clone.copy(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone.copy(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone.copy(original, parent, position, rotation);
        public static Object Instantiate(Object original) => Clone.copy(original, null, null, null);

        public static void Destroy(Object obj) => Engine.destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child's root object is marked, where Unity acts only on root objects and warns
            // when given a child.
            if (go != null) go.transform.root.gameObject.dont_destroy = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Engine.live_components(false)) if (c is T t) return t;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in Engine.live_components(false)) if (c is T t) found.Add(t);
            return found.ToArray();
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true;
        internal bool dont_destroy;
        internal bool template;
        internal bool woken;
        public string tag = "Untagged";
        public int layer;
        Transform own_transform;
        /// <summary>As Unity: reading it from a destroyed object throws MissingReferenceException (scripts catch it to drop dead entries).</summary>
        public Transform transform
        {
            get => !destroyed ? own_transform : throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            private set => own_transform = value;
        }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            // Every object gets a RectTransform, where Unity gives a plain Transform unless a
            // RectTransform is requested; the loop below skips both types because one already
            // exists.
            transform = new RectTransform();
            transform.attach(this);
            components.Add(transform);
            Engine.created(this);
            foreach (Type t in types) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeSelf => active_self;
        public bool activeInHierarchy => !template && !destroyed && active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;
        public void SetActive(bool value)
        {
            if (active_self == value) return;
            bool was = activeInHierarchy;
            active_self = value;
            Engine.active_changed(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (find_on(this, r.type) == null) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.attach(this);
            components.Add(c);
            Engine.component_added(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)find_on(this, typeof(T));
        public Component GetComponent(Type type) => (Component)find_on(this, type);
        public T GetComponentInChildren<T>(bool include_inactive = false) => (T)(object)find_down(this, typeof(T), include_inactive);
        public T GetComponentInParent<T>(bool include_inactive = false) => (T)(object)find_up(this, typeof(T), include_inactive);
        public T[] GetComponents<T>() => all_down<T>(this, true, false);
        public T[] GetComponentsInChildren<T>(bool include_inactive = false) => all_down<T>(this, include_inactive, true);

        internal static object find_on(GameObject go, Type type)
        {
            foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        internal static object find_down(GameObject go, Type type, bool include_inactive)
        {
            if (!include_inactive && !go.activeInHierarchy && !go.template) return null;
            object c = find_on(go, type);
            if (c != null) return c;
            foreach (Transform child in go.transform.children)
            {
                object found = find_down(child.gameObject, type, include_inactive);
                if (found != null) return found;
            }
            return null;
        }
        internal static object find_up(GameObject go, Type type, bool include_inactive)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (!include_inactive && !t.gameObject.activeInHierarchy && !t.gameObject.template) continue;
                object c = find_on(t.gameObject, type);
                if (c != null) return c;
            }
            return null;
        }
        static T[] all_down<T>(GameObject go, bool include_inactive, bool deep)
        {
            List<T> found = new List<T>();
            void walk(GameObject g)
            {
                if (!include_inactive && !g.activeInHierarchy && !g.template) return;
                foreach (Component c in g.components) if (!c.destroyed && c is T t) found.Add(t);
                if (deep) foreach (Transform child in g.transform.children) walk(child.gameObject);
            }
            walk(go);
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string path = name.TrimStart('/');
                string first = path.Split('/')[0];
                foreach (GameObject root in Engine.roots_snapshot())
                {
                    if (root.name != first || !root.activeInHierarchy) continue;
                    if (path == first) return root;
                    Transform t = root.transform.Find(path.Substring(first.Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject g in Engine.live_objects(false)) if (g.name == name) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.live_objects(false)) if (g.tag == tag) return g;
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in Engine.live_objects(false)) if (g.tag == tag) found.Add(g);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal bool awoken;
        internal void attach(GameObject go) { owner = go; }
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }
        public bool CompareTag(string t) => owner.tag == t;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T GetComponentInChildren<T>(bool include_inactive = false) => owner.GetComponentInChildren<T>(include_inactive);
        public T GetComponentInParent<T>(bool include_inactive = false) => owner.GetComponentInParent<T>(include_inactive);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool include_inactive = false) => owner.GetComponentsInChildren<T>(include_inactive);
    }

    public class Behaviour : Component
    {
        bool is_enabled = true;
        public bool enabled
        {
            get => is_enabled;
            set
            {
                if (is_enabled == value) return;
                is_enabled = value;
                Engine.enabled_changed(this);
            }
        }
        public bool isActiveAndEnabled => is_enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.start_coroutine(this, routine);
        public void Invoke(string method, float time) => Engine.invoke(this, method, time, -1f);
        public void InvokeRepeating(string method, float time, float repeat_rate) => Engine.invoke(this, method, time, repeat_rate);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs here, where Unity's CreateInstance also calls Awake and
        /// OnEnable on the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local_position;
        internal Vector3 local_euler;
        internal Vector3 local_scale = Vector3.one;

        public Transform parent { get => parent_transform; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.parent_transform != null) t = t.parent_transform; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place, where Unity reorders it among the scene's root
            // objects.
            if (parent_transform == null) return;
            List<Transform> list = parent_transform.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public void SetParent(Transform new_parent) => SetParent(new_parent, true);
        public void SetParent(Transform new_parent, bool world_position_stays)
        {
            if (new_parent == parent_transform) return;
            Vector3 world = position;
            float world_z = eulerAngles.z;
            Vector3 world_scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (parent_transform != null) parent_transform.children.Remove(this);
            else Engine.remove_root(gameObject);
            parent_transform = new_parent;
            if (new_parent != null)
            {
                new_parent.children.Add(this);
                if (new_parent.gameObject.template) Engine.mark_template(gameObject);
            }
            else Engine.add_root(gameObject);
            if (world_position_stays)
            {
                Vector3 ps = new_parent != null ? new_parent.lossyScale : Vector3.one;
                local_scale = new Vector3(div(world_scale.x, ps.x), div(world_scale.y, ps.y), div(world_scale.z, ps.z));
                local_euler.z = world_z - (new_parent != null ? new_parent.eulerAngles.z : 0f);
                position = world;
            }
            Engine.active_changed(gameObject, was);
        }
        static float div(float a, float b) => b == 0f ? a : a / b;

        public Vector3 localPosition { get => local_position; set => local_position = value; }
        public Vector3 localScale { get => local_scale; set => local_scale = value; }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = local_scale;
                for (Transform p = parent_transform; p != null; p = p.parent_transform) s = new Vector3(s.x * p.local_scale.x, s.y * p.local_scale.y, s.z * p.local_scale.z);
                return s;
            }
        }
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 e = local_euler;
                for (Transform p = parent_transform; p != null; p = p.parent_transform) e += p.local_euler;
                return norm(e);
            }
            set
            {
                local_euler = value;
                if (parent_transform != null) local_euler -= parent_transform.eulerAngles;
            }
        }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
        static Vector3 norm(Vector3 e) => new Vector3(wrap(e.x), wrap(e.y), wrap(e.z));
        static float wrap(float a) { a %= 360f; if (a < 0f) a += 360f; return a; }

        public Vector3 position
        {
            get => parent_transform == null ? local_position : parent_transform.TransformPoint(local_position);
            set => local_position = parent_transform == null ? value : parent_transform.InverseTransformPoint(value);
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 scaled = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
            return position + rotation * scaled;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Euler(0, 0, -eulerAngles.z) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(div(d.x, s.x), div(d.y, s.y), div(d.z, s.z));
        }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relative_to) => Translate(new Vector3(x, y, z), relative_to);
        public void Translate(Vector3 translation, Space relative_to)
        {
            position += relative_to == Space.World ? translation : rotation * translation;
        }
        public void Rotate(Vector3 euler) => local_euler += euler;
        public void Rotate(float x, float y, float z) => local_euler += new Vector3(x, y, z);
        /// <summary>
        /// relative_to is not read: the angles are added to the world eulerAngles for either Space.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relative_to) => eulerAngles += new Vector3(x, y, z);

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// offsetMax is a plain field, not tied to sizeDelta or the anchors as Unity's derived
        /// property is.
        /// </summary>
        public Vector2 offsetMax;
    }
}
