// Stand-in for the Unity 4 engine API: Object (null rules, Instantiate, Destroy, FindObjectsOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        int m_id = ++s_nextId;
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }
        public int GetInstanceID() { return m_id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o == null ? IsNull(this) : ReferenceEquals(this, o); }
        public override int GetHashCode() { return m_id; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        internal Object RawClone() { Object c = (Object)MemberwiseClone(); c.m_id = ++s_nextId; c.m_destroyed = false; return c; }

        // ---- Instantiate: deep copy of a GameObject tree; references into the tree point at the copies.
        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        // The copy is placed before its scripts get Awake/OnEnable, as in the engine.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (go == null)
            {
                Object c = original.RawClone();
                c.name = original.name + "(Clone)";
                return c;
            }
            var map = new Dictionary<object, object>();
            var made = new List<GameObject>();
            GameObject copy = CloneTree(go, map, made);
            copy.name = go.name + "(Clone)";
            Transform st = go.transform, ct = copy.transform;
            ct.localPosition = position ?? st.position; ct.localRotation = rotation ?? st.rotation; ct.localScale = st.localScale;
            foreach (var o in map.Values.OfType<Component>().ToList()) RemapFields(o, map);
            foreach (var g in made) Engine.Register(g);
            Engine.Refresh(copy);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<GameObject> made)
        {
            var go = new GameObject(src.name, false, false);
            go.m_inScene = true;
            go.m_placeholder = src.m_placeholder;
            go.m_activeSelf = src.m_activeSelf;
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go; made.Add(go);
            foreach (Component c in src.m_components)
            {
                var c2 = (Component)c.RawClone();
                c2.ResetEngineState(go);
                go.m_components.Add(c2);
                map[c] = c2;
                if (c2 is Transform) go.m_transform = (Transform)c2;
            }
            go.m_transform.m_children = new List<Transform>();
            foreach (Transform child in src.m_transform.m_children)
            {
                GameObject cc = CloneTree(child.gameObject, map, made);
                cc.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(cc.m_transform);
            }
            go.m_transform.m_parent = null;
            return go;
        }

        static readonly Type[] s_engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
        // Fields of kinds the engine serializes are deep-copied; others (dictionaries, delegates, plain
        // class instances) get the value a fresh instance has, so copies share no hidden state.
        static void RemapFields(Component c, Dictionary<object, object> map)
        {
            object fresh = null;
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                Type t = f.FieldType;
                // Nested containers such as a List of Lists are copied as well, though Unity's
                // serializer skips them.
                if (typeof(Object).IsAssignableFrom(t) || t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || ScriptSerializable(t))
                    f.SetValue(c, CopyValue(f.GetValue(c), map, 0));
                else f.SetValue(c, f.GetValue(fresh ?? (fresh = Activator.CreateInstance(c.GetType(), true))));
            }
        }
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo s_clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        // The fields a copy must look at: those of the script classes, not the engine's own state.
        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] r;
            if (s_fields.TryGetValue(type, out r)) return r;
            var l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && Array.IndexOf(s_engineBases, t) < 0; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) l.Add(f);
            return s_fields[type] = l.ToArray();
        }
        // A [Serializable] class of the scripts (not a framework type such as Dictionary).
        static bool ScriptSerializable(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);
        }
        // Like the engine's serializer: containers are copied, serializable plain objects too, and
        // references to objects inside the copied tree are pointed at the copies.
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || depth > 6) return v;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            Type t = v.GetType();
            if (t.IsPrimitive || v is string || v is Delegate || t.IsEnum) return v;
            if (t.IsArray)
            {
                var a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth + 1));
                return l;
            }
            if (ScriptSerializable(t))
            {
                object c = s_clone.Invoke(v, null);
                foreach (FieldInfo f in Fields(t)) f.SetValue(c, CopyValue(f.GetValue(c), map, depth + 1));
                return c;
            }
            return v;
        }

        // ---- Destroy
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            // Done at the end of the frame (outside a frame: at the end of the next one, or after a scene load).
            if (!IsNull(obj)) Engine.s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_time + Math.Max(0f, t)));
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.transform.root.gameObject.m_dontDestroy = true;
        }

        // ---- Find by type (active scene objects only)
        public static Object[] FindObjectsOfType(Type type)
        {
            var r = new List<Object>();
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (Component c in go.m_components) if (type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }
}
