// Stand-in for Unity's Instantiate: a deep copy of the object tree and of its components' serialized fields,
// with references inside the tree pointed at the copies (as Unity's serialization does).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Clone
    {
        internal static Object copy(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component, such as a Material or
            // ScriptableObject, comes back as the same object. Unity's Instantiate returns a new
            // copy of it.
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.begin_defer();
            GameObject copy_root;
            try
            {
                copy_root = copy_tree(source, map);
                copy_root.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) copy_fields(from, (Component)pair.Value, map);
                if (parent != null) copy_root.transform.SetParent(parent, false);
                if (position.HasValue) copy_root.transform.position = position.Value;
                if (rotation.HasValue) copy_root.transform.rotation = rotation.Value;
            }
            finally
            {
                Engine.end_defer();
            }
            return map[original];
        }

        static GameObject copy_tree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name);
            map[source] = g;
            map[source.transform] = g.transform;
            g.tag = source.tag;
            g.layer = source.layer;
            g.active_self = source.active_self;
            Transform st = source.transform, gt = g.transform;
            gt.local_position = st.local_position;
            gt.local_euler = st.local_euler;
            gt.local_scale = st.local_scale;
            if (st is RectTransform sr && gt is RectTransform gr) { gr.sizeDelta = sr.sizeDelta; gr.offsetMax = sr.offsetMax; }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.attach(g);
                if (c is Behaviour b && !b.enabled) ((Behaviour)n).enabled = false;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cg = copy_tree(child.gameObject, map);
                Engine.remove_root(cg);
                cg.transform.parent_transform = gt;
                gt.children.Add(cg.transform);
            }
            return g;
        }

        static bool engine_type(Type t) => t.Assembly == typeof(Object).Assembly;

        /// <summary>
        /// What deserializing a scene or prefab leaves in a script: a serialized string, list, array or
        /// [Serializable] class field is never null (empty string, empty list or array, a new instance).
        /// </summary>
        internal static void fill_serialized(Component c)
        {
            for (Type t = c.GetType(); t != null && !engine_type(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!serialized(f, false) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (plain_serializable(ft) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
        }

        static bool plain_serializable(Type t) => t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

        static void copy_fields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(from) is UnityEvent wired && f.GetValue(to) is UnityEvent fresh)
                        foreach (var p in wired.persistent) fresh.persistent.Add((p.target != null && map.TryGetValue(p.target, out Object copy) ? copy : p.target, p.method, p.arg));
                    if (!serialized(f, engine_type(t)) || !copied(f.FieldType)) continue;
                    f.SetValue(to, copy_value(f.GetValue(from), map, 0));
                }
            }
        }

        static bool serialized(FieldInfo f, bool in_engine)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (in_engine) return true;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        /// <summary>Unity serializes values, engine objects, [Serializable] classes and lists or arrays of them; any other field keeps what the copy's own initializer gave it.</summary>
        static bool copied(Type t)
        {
            if (t.IsArray) return copied(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return copied(t.GetGenericArguments()[0]);
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            return plain_serializable(t);
        }

        static object copy_value(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
            if (depth > 10) return null;
            if (value is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(copy_value(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)value) n.Add(copy_value(e, map, depth + 1));
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                copy_fields_plain(value, n, map, depth + 1);
                return n;
            }
            return value;
        }

        static void copy_fields_plain(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (serialized(f, engine_type(t)) && copied(f.FieldType)) f.SetValue(to, copy_value(f.GetValue(from), map, depth));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
