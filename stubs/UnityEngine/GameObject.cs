// Stand-in for the Unity 4 engine API: GameObject and Component (components, active state, tags, messages, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true, m_inScene, m_placeholder, m_dontDestroy;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, true) { Engine.Register(this); }
        public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }
        internal GameObject(string name, bool inScene, bool withTransform)
        {
            this.name = name;
            m_inScene = inScene;
            if (withTransform)
            {
                m_transform = new Transform();
                m_transform.m_gameObject = this;
                m_components.Add(m_transform);
            }
        }

        /// <summary>Made by the stand-in for missing art (not part of the Unity API).</summary>
        public bool isPlaceholder { get { return m_placeholder; } }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any string is stored as the tag in this stub, and null becomes "Untagged"; Unity instead
        /// throws when the tag is not defined in its tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        /// <summary>
        /// This stub keeps any int as the layer, unlike Unity, which accepts only 0 to 31 and logs
        /// an error for other values.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string t) { return m_tag == t; }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Engine.Refresh(this);
        }

        // ---- components
        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a concrete component type");
                return null;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (m_inScene && c is MonoBehaviour)
            {
                Engine.s_behaviours.Add((MonoBehaviour)c);
                Engine.RefreshBehaviour((MonoBehaviour)c);
            }
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = Engine.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no script class named '" + className + "'"); return null; }
            return AddComponent(t);
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }
        // On a placeholder a missing component of a concrete type is added on first request.
        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            if (c == null && m_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && !type.ContainsGenericParameters && type != typeof(Transform))
                c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_components) if (!c.m_destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            if (m_placeholder) { Type t = Engine.FindType(type); if (t != null) return GetComponent(t); }
            return null;
        }
        public Component[] GetComponents(Type type) { return m_components.Where(c => type.IsInstanceOfType(c) && !c.m_destroyed).ToArray(); }
        public T[] GetComponents<T>() { return m_components.Where(c => c is T && !c.m_destroyed).Cast<T>().ToArray(); }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform t in m_transform.m_children.ToArray())
                foreach (GameObject g in t.gameObject.Tree(includeInactive)) yield return g;
        }
        // On a placeholder tree that has none, the placeholder itself gets one (as GetComponent does).
        public Component GetComponentInChildren(Type type)
        {
            foreach (GameObject g in Tree(false)) { Component c = g.FindComponent(type); if (c != null) return c; }
            return m_placeholder && activeInHierarchy ? GetComponent(type) : null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        /// <summary>
        /// Unity returns an empty array when nothing matches. On a placeholder this stub returns a
        /// one-element array holding the component that GetComponent attaches.
        /// </summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            Component[] r = Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
            Component own;
            return r.Length == 0 && m_placeholder && (includeInactive || activeInHierarchy) && (own = GetComponent(type)) != null ? new[] { own } : r;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        // ---- Unity 4 shortcut properties
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        // ---- messages
        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, 0); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, 0); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, 0); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options, 0); }
        public void BroadcastMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, 1); }
        public void BroadcastMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, 1); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, 1); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options, 1); }
        public void SendMessageUpwards(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, -1); }
        public void SendMessageUpwards(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, -1); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, -1); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options, -1); }

        // ---- lookup in the scene
        /// <summary>Active object by name or '/'-path; if none, a placeholder made there (reused on later lookups).</summary>
        public static GameObject Find(string name)
        {
            GameObject go = Engine.FindActive(name);
            if (go != null) return go;
            string[] segs = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return null;
            GameObject root = Engine.RootsNamed(segs[0]).OrderByDescending(r => r.activeSelf).FirstOrDefault(r => segs.Length > 1 || r.m_placeholder);
            if (root == null)
            {
                root = new GameObject(segs[0], true, true) { m_placeholder = true };
                Engine.Register(root);
            }
            return segs.Length == 1 ? root : root.transform.Find(string.Join("/", segs, 1, segs.Length - 1)).gameObject;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// This stub returns an empty array for a tag that is not defined, unlike Unity, which
        /// throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.s_objects.Where(g => !g.m_destroyed && g.m_tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.m_transform; } }
        public override string name
        {
            get { return m_gameObject == null ? base.name : m_gameObject.name; }
            set { if (m_gameObject == null) base.name = value; else m_gameObject.name = value; }
        }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public bool CompareTag(string t) { return m_gameObject.CompareTag(t); }
        internal virtual void ResetEngineState(GameObject go) { m_gameObject = go; }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_gameObject.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

        public Collider collider { get { return m_gameObject.collider; } }
        public Renderer renderer { get { return m_gameObject.renderer; } }
        public Animation animation { get { return m_gameObject.animation; } }
        public Camera camera { get { return m_gameObject.camera; } }

        public void SendMessage(string m) { m_gameObject.SendMessage(m); }
        public void SendMessage(string m, object v) { m_gameObject.SendMessage(m, v); }
        public void SendMessage(string m, SendMessageOptions o) { m_gameObject.SendMessage(m, o); }
        public void SendMessage(string m, object v, SendMessageOptions o) { m_gameObject.SendMessage(m, v, o); }
        public void BroadcastMessage(string m) { m_gameObject.BroadcastMessage(m); }
        public void BroadcastMessage(string m, object v) { m_gameObject.BroadcastMessage(m, v); }
        public void BroadcastMessage(string m, SendMessageOptions o) { m_gameObject.BroadcastMessage(m, o); }
        public void BroadcastMessage(string m, object v, SendMessageOptions o) { m_gameObject.BroadcastMessage(m, v, o); }
        public void SendMessageUpwards(string m) { m_gameObject.SendMessageUpwards(m); }
        public void SendMessageUpwards(string m, object v) { m_gameObject.SendMessageUpwards(m, v); }
        public void SendMessageUpwards(string m, SendMessageOptions o) { m_gameObject.SendMessageUpwards(m, o); }
        public void SendMessageUpwards(string m, object v, SendMessageOptions o) { m_gameObject.SendMessageUpwards(m, v, o); }
    }
}
