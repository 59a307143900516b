// Stand-in for the Unity 4 engine API: the engine core (frame loop, scenes, lifecycle, messages) and its host-facing API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Not Unity API: what the host program and the tests use to drive the engine stand-in.</summary>
    public static class Engine
    {
        /// <summary>Scene list: scene name -> builder that creates the scene's objects.</summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Folder holding the shipped Resources files.</summary>
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Seconds per frame (unscaled).</summary>
        public static float Step = 0.02f;
        public static string CurrentScene { get; private set; }
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Text written by GUI/GUILayout during the last frame's OnGUI.</summary>
        public static readonly List<string> GuiText = new List<string>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        internal static readonly List<Action> s_nextFrame = new List<Action>();
        internal static readonly List<AsyncOperation> s_asyncLoads = new List<AsyncOperation>();
        internal static readonly List<string> s_guiClicks = new List<string>();
        internal static bool s_inFrame, s_loading, s_deferring;
        internal static string s_pendingScene;
        static readonly object s_logLock = new object();

        internal class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; }

        // ================= host API
        public static IEnumerable<GameObject> Roots { get { return s_objects.Where(g => !g.m_destroyed && g.m_transform.m_parent == null).ToList(); } }

        /// <summary>Object by name or '/'-path, active ones first, then inactive; never makes a placeholder; null if none.</summary>
        public static GameObject FindExisting(string path) { return Lookup(path, true) ?? Lookup(path, false); }

        /// <summary>Queues a click on the GUI.Button / GUILayout.Button with this caption for the next OnGUI.</summary>
        public static void ClickGui(string caption) { s_guiClicks.Add(caption); }

        public static void Reset()
        {
            foreach (GameObject g in s_objects) { g.m_destroyed = true; foreach (Component c in g.m_components) c.m_destroyed = true; }
            s_objects.Clear(); s_behaviours.Clear(); s_destroyQueue.Clear(); s_coroutines.Clear(); s_invokes.Clear();
            s_nextFrame.Clear(); s_asyncLoads.Clear(); s_guiClicks.Clear();
            s_inFrame = s_loading = s_deferring = false; s_pendingScene = null; CurrentScene = null;
            lock (s_logLock) { Log.Clear(); Errors.Clear(); }
            GuiText.Clear(); QuitRequested = false;
            Time.Reset(); Input.Reset(); Random.seed = 0; Shader.Reset(); Resources.Reset(); PlayerPrefs.Reset();
            Screen.width = 1280; Screen.height = 720; Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            AndroidJavaObject.s_answerPaid = false;
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (name == null || !Scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            bool wasLoading = s_loading;
            s_loading = true;
            try
            {
                // again for objects that OnDestroy handlers looked up (and so made) during the teardown
                for (int pass = 0; pass < 3; pass++) foreach (GameObject g in Roots) if (!g.m_dontDestroy) DestroyNow(g);
                s_destroyQueue.RemoveAll(e => Object.IsNull(e.Key));
                CurrentScene = name;
                s_deferring = true;
                try { build(); }
                catch (Exception e) { Debug.LogException(e); }
                finally { s_deferring = false; }
                foreach (MonoBehaviour mb in s_behaviours.ToArray()) RefreshBehaviour(mb);
            }
            finally { s_loading = wasLoading; }
            if (!s_loading && !s_inFrame) AfterFrameWork();
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Frame()
        {
            if (s_inFrame || s_loading) throw new InvalidOperationException("Engine.Frame called from inside a frame or a scene load");
            s_inFrame = true;
            try
            {
                // Each frame advances time by the fixed Step, not by measured wall-clock time as
                // Unity's deltaTime does.
                Time.BeginFrame(Step);
                Input.BeginFrame();
                Action[] acts = s_nextFrame.ToArray(); s_nextFrame.Clear();
                foreach (Action a in acts) { try { a(); } catch (Exception e) { Debug.LogException(e); } }
                MonoBehaviour[] snap = s_behaviours.ToArray();
                foreach (MonoBehaviour mb in snap) if (Live(mb)) EnsureStarted(mb);
                // FixedUpdate runs once per frame here, with no separate fixed timestep, whereas
                // Unity may call it zero or several times in one frame.
                foreach (MonoBehaviour mb in snap) Tick(mb, "FixedUpdate");
                foreach (MonoBehaviour mb in snap) Tick(mb, "Update");
                RunCoroutines(false);
                RunInvokes();
                foreach (MonoBehaviour mb in snap) Tick(mb, "LateUpdate");
                GuiText.Clear();
                // OnGUI is called once per frame here, unlike Unity, which calls it once for each
                // GUI event, such as layout and repaint, and so often several times a frame.
                foreach (MonoBehaviour mb in s_behaviours.ToArray()) Tick(mb, "OnGUI");
                s_guiClicks.Clear();
                RunCoroutines(true);
                FlushDestroys();
                foreach (AsyncOperation op in s_asyncLoads.ToArray())
                {
                    // Load progress rises by a fixed 0.3 a frame up to 0.9, whatever the scene
                    // holds, rather than following real loading work as in Unity. With
                    // allowSceneActivation set, one more frame arms the operation and the frame
                    // after that completes it and queues the scene.
                    if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    else if (op.allowSceneActivation)
                    {
                        if (!op.m_armed) op.m_armed = true;
                        else { s_asyncLoads.Remove(op); op.progress = 1f; op.isDone = true; s_pendingScene = op.m_scene; }
                    }
                }
                s_objects.RemoveAll(g => g.m_destroyed);
                s_behaviours.RemoveAll(b => b.m_destroyed);
            }
            finally { s_inFrame = false; }
            AfterFrameWork();
        }

        static void AfterFrameWork()
        {
            FlushDestroys();
            for (int guard = 0; s_pendingScene != null && guard < 10; guard++)
            {
                string p = s_pendingScene; s_pendingScene = null;
                LoadScene(p);
            }
        }

        public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void ApplicationQuit() { Broadcast("OnApplicationQuit", null); }
        static void Broadcast(string msg, object value)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_awoken && mb.gameObject.activeInHierarchy) Deliver(mb, msg, value, value != null);
        }

        // ================= internals: registry, lifecycle
        internal static void Register(GameObject go)
        {
            go.m_inScene = true;
            s_objects.Add(go);
            foreach (Component c in go.m_components) if (c is MonoBehaviour) s_behaviours.Add((MonoBehaviour)c);
        }

        internal static void Refresh(GameObject root)
        {
            if (!root.m_inScene || s_deferring) return;
            foreach (GameObject g in root.Tree(true).ToList())
                foreach (Component c in g.m_components.ToArray())
                    if (c is MonoBehaviour) RefreshBehaviour((MonoBehaviour)c);
        }

        // Brings one script's Awake/OnEnable/OnDisable in line with its object's active state and enabled flag.
        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (s_deferring || mb.m_destroyed || mb.gameObject == null || !mb.gameObject.m_inScene) return;
            if (!mb.m_awoken && mb.gameObject.activeInHierarchy)
            {
                mb.m_awoken = true;
                CallLifecycle(mb, "Awake");
            }
            bool active = mb.gameObject.activeInHierarchy;
            bool want = active && mb.enabled && mb.m_awoken && !mb.m_destroyed;
            if (want && !mb.m_enableCalled) { mb.m_enableCalled = true; CallLifecycle(mb, "OnEnable"); }
            else if (!want && mb.m_enableCalled)
            {
                mb.m_enableCalled = false;
                CallLifecycle(mb, "OnDisable");
                if (!active) mb.StopAllCoroutines();
            }
        }

        static bool Live(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_enableCalled && mb.enabled && mb.gameObject.activeInHierarchy; }
        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.m_started) return;
            mb.m_started = true;
            CallLifecycle(mb, "Start");
        }
        static void Tick(MonoBehaviour mb, string method)
        {
            if (!Live(mb)) return;
            EnsureStarted(mb);
            if (Live(mb)) CallLifecycle(mb, method);
        }
        static void CallLifecycle(MonoBehaviour mb, string method)
        {
            MethodInfo m = FindMethod(mb.GetType(), method, false);
            if (m != null && m.GetParameters().Length == 0) Invoke(mb, m, null);
        }
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator) return StartCoroutine(mb, (IEnumerator)r, m.Name);
                return r;
            }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            var go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = go.Tree(true).ToList();
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                    {
                        var mb = c as MonoBehaviour;
                        if (mb != null && mb.m_enableCalled) { mb.m_enableCalled = false; CallLifecycle(mb, "OnDisable"); }
                    }
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                    {
                        var mb = c as MonoBehaviour;
                        if (mb != null && mb.m_awoken && !mb.m_destroyed) CallLifecycle(mb, "OnDestroy");
                    }
                foreach (GameObject g in tree) { g.m_destroyed = true; foreach (Component c in g.m_components) c.m_destroyed = true; }
                Transform p = go.m_transform.m_parent;
                if (p != null) p.m_children.Remove(go.m_transform);
                return;
            }
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
            var comp = obj as Component;
            if (comp != null)
            {
                var mb = comp as MonoBehaviour;
                if (mb != null && mb.m_enableCalled) { mb.m_enableCalled = false; CallLifecycle(mb, "OnDisable"); }
                if (mb != null && mb.m_awoken) CallLifecycle(mb, "OnDestroy");
                comp.m_destroyed = true;
                if (comp.m_gameObject != null) comp.m_gameObject.m_components.Remove(comp);
                return;
            }
            obj.m_destroyed = true;
        }

        static void FlushDestroys()
        {
            foreach (var e in s_destroyQueue.ToArray())
                if (e.Value <= Time.s_time + 1e-6) { s_destroyQueue.Remove(e); DestroyNow(e.Key); }
        }

        // ================= coroutines and invokes
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (mb.m_destroyed || (mb.gameObject != null && mb.gameObject.m_inScene && !mb.gameObject.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = mb, m_routine = routine, m_method = method };
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            StepCoroutine(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_coroutines) if (c.m_owner == (object)mb && which(c)) c.m_done = true;
        }

        static void StepCoroutine(Coroutine co)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_done = true; return; }
                if (co.m_done) return;
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { co.m_done = true; ResumeWaiters(co); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
                co.m_wait = y;
                co.m_yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) co.m_until = Time.s_time + ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }

        // A coroutine waiting on one that just ended goes on at once.
        static void ResumeWaiters(Coroutine done)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done && c.m_wait == (object)done) { c.m_wait = null; StepCoroutine(c); }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.m_wait;
            if (w is WaitForEndOfFrame) return true;
            if (w is WaitForSeconds) return Time.s_time + 1e-6 >= co.m_until;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).m_done;
            return Time.frameCount > co.m_yieldFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                MonoBehaviour o = co.m_owner;
                if (o.m_destroyed || (o.gameObject.m_inScene && !o.gameObject.activeInHierarchy)) { co.m_done = true; continue; }
                if ((co.m_wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (Ready(co)) StepCoroutine(co);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(e)) continue;
                if (e.owner.m_destroyed) { s_invokes.Remove(e); continue; }
                if (Time.s_time + 1e-6 < e.due) continue;
                if (e.rate < 0) s_invokes.Remove(e); else e.due += e.rate;
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, false);
                if (m == null || m.GetParameters().Length != 0)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Invoke(e.owner, m, null);
            }
        }

        // ================= messages
        static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> s_methods = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

        // Instance methods (public or not, base classes too) with 0 or 1 parameters, most derived first.
        static List<MethodInfo> Methods(Type type, string name)
        {
            Dictionary<string, List<MethodInfo>> byName;
            if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, List<MethodInfo>>();
            List<MethodInfo> r;
            if (byName.TryGetValue(name, out r)) return r;
            r = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
                    if (r.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() || SameParams(x, m))) continue;
                    r.Add(m);
                }
            byName[name] = r;
            return r;
        }
        static bool SameParams(MethodInfo a, MethodInfo b)
        {
            return a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
        }
        internal static MethodInfo FindMethod(Type type, string name, bool oneArg)
        {
            List<MethodInfo> ms = Methods(type, name);
            return ms.FirstOrDefault(m => m.GetParameters().Length == (oneArg ? 1 : 0)) ?? ms.FirstOrDefault();
        }

        // Calls the message method on one script; false if it has none of that name.
        static bool Deliver(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            List<MethodInfo> ms = Methods(mb.GetType(), name);
            if (ms.Count == 0) return false;
            MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && Fits(m.GetParameters()[0].ParameterType, value));
            MethodInfo none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (hasValue && value != null && one != null) Invoke(mb, one, new[] { value });
            else if (none != null) Invoke(mb, none, null);
            else if (one != null) Invoke(mb, one, new[] { value ?? Default(one.GetParameters()[0].ParameterType) });
            else
            {
                MethodInfo m = ms[0];
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the value passed (" +
                    (value == null ? "null" : value.GetType().Name) + ") does not fit the parameter (" + m.GetParameters()[0].ParameterType.Name + ")");
            }
            return true;
        }
        static bool Fits(Type t, object v) { return v == null ? !t.IsValueType || Nullable.GetUnderlyingType(t) != null : t.IsInstanceOfType(v); }
        static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        /// <summary>direction: 0 = this object, 1 = this and children (Broadcast), -1 = this and parents (Upwards).</summary>
        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, int direction)
        {
            IEnumerable<GameObject> targets = direction > 0 ? go.Tree(false)
                : direction < 0 ? Ancestors(go) : new[] { go };
            bool received = false;
            foreach (GameObject g in targets.ToList())
            {
                if (g.m_destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.m_components.ToArray())
                    if (c is MonoBehaviour && !c.m_destroyed && Deliver((MonoBehaviour)c, name, value, hasValue)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (object '" + go.name + "')");
        }
        static IEnumerable<GameObject> Ancestors(GameObject go) { for (Transform t = go.m_transform; t != null; t = t.m_parent) yield return t.gameObject; }

        // ================= lookup and placeholders
        static GameObject Lookup(string path, bool activeOnly)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] segs = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return null;
            if (segs.Length == 1 && !path.StartsWith("/"))
                return s_objects.FirstOrDefault(g => !g.m_destroyed && g.name == segs[0] && (!activeOnly || g.activeInHierarchy));
            foreach (GameObject r in RootsNamed(segs[0]))
            {
                GameObject found = Walk(r.m_transform, segs, 1, activeOnly);
                if (found != null) return found;
            }
            return null;
        }
        static GameObject Walk(Transform t, string[] segs, int i, bool activeOnly)
        {
            if (i == segs.Length) return !activeOnly || t.gameObject.activeInHierarchy ? t.gameObject : null;
            foreach (Transform c in t.m_children)
                if (c.name == segs[i]) { GameObject g = Walk(c, segs, i + 1, activeOnly); if (g != null) return g; }
            return null;
        }
        internal static GameObject FindActive(string path) { return Lookup(path, true); }
        internal static IEnumerable<GameObject> RootsNamed(string name)
        {
            return s_objects.Where(g => !g.m_destroyed && g.m_transform.m_parent == null && g.name == name);
        }
        internal static Transform MakePlaceholderChild(Transform parent, string name)
        {
            var go = new GameObject(name, parent.gameObject.m_inScene, true) { m_placeholder = true, layer = parent.gameObject.layer };
            go.m_transform.m_parent = parent;
            parent.m_children.Add(go.m_transform);
            if (go.m_inScene) Register(go);
            return go.m_transform;
        }

        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            Type t;
            if (s_types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                t = types.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.Name == name || x.FullName == name));
                if (t != null) break;
            }
            if (t != null) s_types[name] = t;
            return t;
        }

        // ================= logging
        internal static void Write(string line, bool error)
        {
            lock (s_logLock)
            {
                Log.Add(line);
                if (error) Errors.Add(line);
                Console.Out.WriteLine(line);
            }
        }
        internal static bool ConsumeGuiClick(string caption) { return s_guiClicks.Remove(caption); }
    }
}
