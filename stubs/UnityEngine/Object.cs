// Plain stand-in of the engine's base Object: names, ids, the "destroyed compares == null" rule,
// Instantiate (deep clone of a hierarchy with references re-pointed to the clone), Destroy and finds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        static int s_nextId;
        int m_id = ++s_nextId;
        string m_name = "";
        internal bool destroyed;
        internal bool keepOnLoad;
        public HideFlags hideFlags;

        public string name
        {
            get { return this is Component c && !(c.gameObject is null) ? c.gameObject.m_name : m_name; }
            set { if (this is Component c && !(c.gameObject is null)) c.gameObject.m_name = value; else m_name = value; }
        }

        public int GetInstanceID() { return m_id; }
        internal bool IsDestroyed { get { return destroyed; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool Alive(Object o) { return !(o is null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool an = !Alive(a), bn = !Alive(b);
            // Here, any two objects that are each real null or destroyed compare equal, so two
            // distinct destroyed objects are ==. Unity returns true only when a real null is
            // involved. Otherwise Unity compares instance ids, which gives false for two different
            // destroyed objects.
            return an && bn;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return m_id; }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) { return Clone(original, null, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, null, null, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, null, null, parent); }

        static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo is null)
            {
                // An object outside a hierarchy gets a shallow memberwise copy with a fresh id.
                // Its reference fields, such as lists, stay shared with the original. Unity copies
                // the serialized data of such an asset instead.
                var asset = (Object)original.MemberwiseClone();
                asset.m_id = ++s_nextId;
                asset.m_name = original.m_name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<object, object>();
            GameObject copy = CloneHierarchy(srcGo, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            Transform t = copy.transform;
            Vector3 worldPos = srcGo.transform.position; Quaternion worldRot = srcGo.transform.rotation;
            if (parent != null) t.SetParent(parent, false);
            if (pos.HasValue || parent == null)
            {
                t.position = pos ?? worldPos;
                t.rotation = rot ?? worldRot;
            }
            copy.name = srcGo.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>()) c.OnEngineAwake();
            Engine.Activate(copy, false);
            return (Object)map[original];
        }

        static GameObject CloneHierarchy(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false);
            map[src] = go;
            go.tag = src.tag; go.layer = src.layer; go.SetActiveSilently(src.activeSelf);
            var st = src.transform; var dt = go.transform;
            map[st] = dt;
            dt.CopyLocalFrom(st);
            foreach (var c in src.AllComponents.ToList())
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = nc;
                go.Attach(nc);
            }
            foreach (Transform child in st.ChildList.ToList())
            {
                if (child.gameObject.destroyed) continue;
                var cgo = CloneHierarchy(child.gameObject, map);
                cgo.transform.SetParentRaw(dt);
            }
            return go;
        }

        static readonly HashSet<Type> CoreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            bool builtIn = src.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && !CoreTypes.Contains(t) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!builtIn && !IsSerialized(f)) continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map));
                }
            }
            if (src is Behaviour b) ((Behaviour)dst).m_enabled = b.m_enabled;
        }

        // The engine's serializer never leaves a serialized array, list or [Serializable] class field null.
        internal static void FillSerializedObjects(Component c)
        {
            for (Type t = c.GetType(); t != null && !CoreTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (!IsSerialized(f) || f.GetValue(c) != null || !ft.IsClass || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft)) continue;
                    if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if ((ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) || (ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null))
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
            return !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            // Each value already copied during this clone is looked up in map. So a [Serializable]
            // instance reached through two fields becomes one shared copy here, and cycles end.
            // Unity's serializer stores such classes by value and gives separate copies.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array arr)
            {
                var na = (Array)arr.Clone();
                map[v] = na;
                for (int i = 0; i < na.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in list) nl.Add(CloneValue(e, map));
                return nl;
            }
            // A serialized field that holds a class without [Serializable], such as a Dictionary,
            // still points at the original's instance in the clone. Unity does not serialize such
            // a field, so its clone keeps whatever the new component's field initializer set.
            if (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            object copy = Activator.CreateInstance(t, true);
            map[v] = copy;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CloneValue(f.GetValue(v), map));
            return copy;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj)) return;
            Engine.pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub. Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null) { if (!(target is null)) target.keepOnLoad = true; return; }
            go.transform.root.gameObject.keepOnLoad = true;
        }

        // ---- Finds (active objects only, as the engine does) ----
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (var go in Engine.objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.AllComponents)
                    if (!c.destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }
    }
}
