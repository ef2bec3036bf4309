// Stand-in for Unity's serializer as Instantiate and the scene loader use it: serialized fields are
// public or [SerializeField]; strings, lists, arrays and [Serializable] classes are copied by value, and
// references to objects inside the cloned hierarchy are pointed at their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly object skip = new object();

        static FieldInfo[] serialized(Type type)
        {
            if (fieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool isSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        /// <summary>Gives each null string, list, array and [Serializable] field an empty value, as a scene does.</summary>
        internal static void FillEmpty(Component c)
        {
            foreach (var f in serialized(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (isSerializableClass(t)) f.SetValue(c, Activator.CreateInstance(t, true));
            }
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = cloneObject(source, map, pairs);
            root.name = source.name + "(Clone)";
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            root.transform.localScale = source.transform.lossyScale;
            if (parent != null) root.transform.SetParent(parent, false);
            foreach (var (from, to) in pairs)
            {
                foreach (var f in serialized(from.GetType()))
                {
                    var v = copy(f.GetValue(from), map);
                    if (v != skip) f.SetValue(to, v);
                }
            }
            Engine.AwakeClones(pairs.Select(p => p.Item2).Prepend(root.transform));
            return (T)map[original];
        }

        static GameObject cloneObject(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag, layer = source.layer };
            go.active = source.active;
            var st = source.transform;
            var tt = go.transform;
            tt.localPosition = st.localPosition; tt.localRotation = st.localRotation; tt.localScale = st.localScale;
            if (st is RectTransform sr) { ((RectTransform)tt).offsetMin = sr.offsetMin; ((RectTransform)tt).offsetMax = sr.offsetMax; }
            map[source] = go;
            map[st] = tt;
            foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                go.attach(clone);
                map[c] = clone;
                pairs.Add((c, clone));
            }
            foreach (var child in st.children)
            {
                var cc = cloneObject(child.gameObject, map, pairs);
                cc.transform.parentTransform = tt;
                tt.children.Add(cc.transform);
            }
            return go;
        }

        static object copy(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var clone) ? clone : o;
            var t = value.GetType();
            if (t.IsValueType || t == typeof(string)) return value;
            if (value is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(copy(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value) list.Add(copy(item, map));
                return list;
            }
            if (value is UnityEventBase e)
            {
                var ne = (UnityEventBase)Activator.CreateInstance(t, true);
                // Listeners added at run time with AddListener are copied here and rebound to the
                // clones. Unity's Instantiate carries over only persistent listeners, so a clone
                // in this stub keeps runtime listeners that a Unity clone would not have.
                ne.calls.AddRange(e.calls.Select(d => rebind(d, map)));
                return ne;
            }
            if (!isSerializableClass(t)) return skip;
            var n = Activator.CreateInstance(t, true);
            foreach (var f in serialized(t))
            {
                var v = copy(f.GetValue(value), map);
                if (v != skip) f.SetValue(n, v);
            }
            return n;
        }

        /// <summary>A listener whose target, or an object its lambda captured, was cloned calls the clone.</summary>
        static Delegate rebind(Delegate d, Dictionary<object, object> map)
        {
            var target = d.Target;
            if (target == null) return d;
            var newTarget = remapTarget(target, map);
            return newTarget == target ? d : Delegate.CreateDelegate(d.GetType(), newTarget, d.Method);
        }

        static object remapTarget(object target, Dictionary<object, object> map)
        {
            if (target is Object o) return map.TryGetValue(o, out var clone) ? clone : o;
            if (!target.GetType().IsDefined(typeof(CompilerGeneratedAttribute))) return target;
            var copyOf = target.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
            bool changed = false;
            foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var v = f.GetValue(target);
                if (v == null || !(v is Object || v.GetType().IsDefined(typeof(CompilerGeneratedAttribute)))) continue;
                var nv = remapTarget(v, map);
                if (nv != v) { f.SetValue(copyOf, nv); changed = true; }
            }
            return changed ? copyOf : target;
        }
    }
}
