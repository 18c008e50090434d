// Stand-in for the Unity engine: Instantiate's deep copy of a hierarchy, and Unity's serialization defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;
        const int MaxDepth = 10;

        // Copies the GameObject (or the object of the component) with its children; Awake/OnEnable
        // run for the copy's active objects once every field is copied.
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // The copy shares every field value with the original, reference fields included;
                // Unity clones such an object through serialization, so its serialized lists and
                // [Serializable] objects would be new instances.
                Object plain = original.ShallowCopy();
                plain.name = original.name + "(Clone)";
                return plain;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = Build(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, from.GetType(), map, 0);
                SerializationDefaults.Apply(to);
            }

            Transform t = root.transform, s = source.transform;
            if (position.HasValue)
            {
                t.Link(parent);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent == null)
            {
                t.localPosition = s.position;
                t.localRotation = s.rotation;
            }
            else
            {
                t.Link(parent);
                if (worldPositionStays) { t.position = s.position; t.rotation = s.rotation; }
            }
            if (root.activeInHierarchy) Lifecycle.Activate(root);
            return (Object)map[original];
        }

        // New scene objects and components, no messages yet.
        static GameObject Build(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name, false) { activeSelfFlag = source.activeSelfFlag };
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                if (c is Behaviour b) ((Behaviour)cc).enabledFlag = b.enabledFlag;
                map[c] = cc;
                pairs.Add((c, cc));
            }
            foreach (Transform child in st.children) Build(child.gameObject, map, pairs).transform.Link(ct);
            return copy;
        }

        static bool IsEngineBase(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(object);

        // Unity copies public and [SerializeField] fields; in the stand-ins' own types every field is
        // state that Unity would serialize natively. Delegates are never copied.
        static bool Copied(FieldInfo f)
        {
            if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.DeclaringType.Assembly == engine) return true;
            return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (Copied(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        // References inside the copied hierarchy are remapped, lists and arrays copied element-wise,
        // [Serializable] objects deep-copied; other references are kept.
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || depth > MaxDepth) return v;
            // An object reached a second time gives back the copy made the first time, so plain
            // objects shared in the original stay shared in the clone; without
            // [SerializeReference], Unity's serializer gives each field its own copy.
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Array array)
            {
                var copy = (Array)array.Clone();
                map[v] = copy;
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (IsSerializableClass(t))
            {
                object copy = New(t);
                map[v] = copy;
                CopyFields(v, copy, t, map, depth + 1);
                return copy;
            }
            // Any other reference, a Dictionary for example, ends up shared by original and clone;
            // Unity does not serialize such a field, so its clone keeps whatever the field
            // initializer made.
            return v;
        }

        internal static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0
            && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && !(t.Namespace ?? "").StartsWith("System");

        // With its parameterless constructor when it has one, as Unity does.
        internal static object New(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
    }

    // Public and [SerializeField] fields: null [Serializable] objects get new instances (nested ones
    // too), null strings "", null lists and arrays empty ones.
    internal static class SerializationDefaults
    {
        const int MaxDepth = 7;

        internal static void Apply(Component c) => FillFields(c, c.GetType(), 0);

        static void FillFields(object obj, Type type, int depth)
        {
            for (Type t = type; t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Cloner.Declared))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    object v = f.GetValue(obj), filled = Fill(v, f.FieldType, depth);
                    if (!ReferenceEquals(v, filled)) f.SetValue(obj, filled);
                }
        }

        static object Fill(object v, Type type, int depth)
        {
            if (depth > MaxDepth || type.IsValueType) return v;
            if (type == typeof(string)) return v ?? "";
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                var items = (IList)(v ?? (type.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(type)));
                if (element == typeof(string) || Cloner.IsSerializableClass(element))
                    for (int i = 0; i < items.Count; i++) items[i] = Fill(items[i], element, depth + 1);
                return items;
            }
            if (!Cloner.IsSerializableClass(type)) return v;
            v ??= Cloner.New(type);
            FillFields(v, type, depth + 1);
            return v;
        }
    }
}
