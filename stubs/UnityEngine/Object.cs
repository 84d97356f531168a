// Stand-in for Unity's Object: the base of engine objects. A destroyed object compares equal to null and
// converts to false; Instantiate clones a whole hierarchy with its components; Destroy waits for the end of
// the frame (EngineLoop).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        [NonSerialized] string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] readonly int m_InstanceId = ++s_NextId;

        public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }

        public int GetInstanceID() { return m_InstanceId; }
        public override int GetHashCode() { return m_InstanceId; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) obj.DestroyNow();
        }

        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.GameObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.m_Components.Where(c => type.IsInstanceOfType(c)));
            }
            found.AddRange(EngineLoop.Assets.Where(a => a && type.IsInstanceOfType(a)));
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, null, null, false); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, position, rotation, true);
        }

        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Cloner.CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                EngineLoop.Assets.Add(copy);
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = Cloner.CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            if (parent != null)
            {
                Vector3 world = source.transform.position;
                Quaternion worldRot = source.transform.rotation;
                t.SetParentRaw(parent);
                if (worldSpace) { t.position = world; t.rotation = worldRot; }
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            GameObject.RefreshHierarchy(clone);
            return map[original];
        }
    }

    /// <summary>Copies what Unity's serializer would: for the game's classes their public and [SerializeField]
    /// fields, for the engine stand-ins all their fields but the bookkeeping marked [NonSerialized]; references to
    /// objects inside the copied hierarchy point at their copies.</summary>
    static class Cloner
    {
        public static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var pairs = new List<(GameObject, GameObject)>();
            GameObject root = CloneObjects(source, null, map, pairs);
            foreach (var (from, to) in pairs)
                for (int i = 0; i < from.m_Components.Count; i++)
                    CopyFields(from.m_Components[i], to.m_Components[i], map);
            return root;
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(GameObject, GameObject)> pairs)
        {
            var clone = new GameObject(source.name, source.transform.GetType());
            clone.m_ActiveSelf = source.m_ActiveSelf;
            clone.layer = source.layer;
            clone.tag = source.tag;
            map[source] = clone;
            map[source.transform] = clone.transform;
            pairs.Add((source, clone));
            if (parent != null) clone.transform.SetParentRaw(parent);
            foreach (Component c in source.m_Components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children.ToList())
                CloneObjects(child.gameObject, clone.transform, map, pairs);
            return clone;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>As Unity's serializer leaves them on a script or asset of the game: a serialized string, array,
        /// list or [Serializable] class is never null. Without classes (a script made by AddComponent, which nothing
        /// deserializes), a [Serializable] class field stays as the script leaves it: MetaManager loads its null
        /// userPrefs from PlayerPrefs.</summary>
        public static void FillDefaults(object target, int depth = 0, bool classes = true)
        {
            for (Type t = target.GetType(); t != null && !IsEngineType(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.GetValue(target) != null) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (classes && depth < 7 && ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(ft);
                        FillDefaults(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
        }

        public static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object value = Copy(f.GetValue(from), map, depth, engine);
                    if (value != Skip) f.SetValue(to, value);
                }
            }
        }

        static readonly object Skip = new object();

        static object Copy(object value, Dictionary<Object, Object> map, int depth, bool engine)
        {
            // A null field stays null in the copy. Unity's serializer stores no null for a
            // serialized string, array, list or [Serializable] class, so in Unity the clone would
            // hold an empty value there. Object references stay null in both.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            Type t = value.GetType();
            // Every struct is copied whole, private fields included. Unity serializes only the
            // serialized fields of a game struct marked [Serializable], and does not serialize a
            // game struct without that attribute at all.
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
            if (depth > 10) return Skip;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Unskip(Copy(a.GetValue(i), map, depth + 1, engine)), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (object item in (System.Collections.IList)value) list.Add(Unskip(Copy(item, map, depth + 1, engine)));
                return list;
            }
            if (engine && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dict = (System.Collections.IDictionary)Activator.CreateInstance(t);
                foreach (System.Collections.DictionaryEntry e in (System.Collections.IDictionary)value)
                    dict[e.Key] = Unskip(Copy(e.Value, map, depth + 1, engine));
                return dict;
            }
            // The copy takes the runtime type of the value. Without [SerializeReference], Unity's
            // serializer stores a plain class field as its declared type, so a derived instance
            // would come back as the base class with only the base fields.
            if (t.IsSerializable || IsEngineType(t))
            {
                object copy = t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return engine ? value : Skip;
        }

        static object Unskip(object value) { return value == Skip ? null : value; }
    }
}
