// Stand-in for the Unity 4 engine API: Debug, Random, Screen, SystemInfo, Application, Physics, RenderSettings, GUI/GUILayout, attributes.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Every line goes to Engine.Log and the console; errors and exceptions also to Engine.Errors.</summary>
    public static class Debug
    {
        static string Str(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Engine.Write(Str(message), false); }
        public static void LogError(object message) { Engine.Write("Error: " + Str(message), true); }
        // The stack is shown without the engine's own reflection frames.
        public static void LogException(Exception e)
        {
            Engine.Write("Exception: " + string.Join("\n", e.ToString().Split('\n').Select(l => l.TrimEnd('\r'))
                .Where(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_") && !l.Contains(" UnityEngine.Engine."))), true);
        }
    }

    /// <summary>Seeded random numbers (Engine.Reset seeds with 0), so runs repeat.</summary>
    public static class Random
    {
        static System.Random s_rng = new System.Random(0);
        static int s_seed;
        public static int seed { get { return s_seed; } set { s_seed = value; s_rng = new System.Random(value); } }
        public static float value { get { return (float)s_rng.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : s_rng.Next(min, max); }
        /// <summary>
        /// The result runs from min up to but not including max, because NextDouble stays below 1;
        /// Unity's float Range can also return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)s_rng.NextDouble(); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields; in Unity they are read-only properties that report the
        /// real screen size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "stand-in-device-0001";
        public static string deviceModel = "Stand-in Android device";
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_scene;
        internal bool m_armed;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; }
        internal AsyncOperation() { allowSceneActivation = true; }
    }

    public static class Application
    {
        /// <summary>
        /// Both values are fixed, so code always takes its non-editor Android branches; Unity
        /// reports the platform it actually runs on.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string loadedLevelName { get { return Engine.CurrentScene ?? ""; } }
        /// <summary>Switches at the end of the current frame, or at once outside a frame.</summary>
        public static void LoadLevel(string name)
        {
            if (Engine.s_inFrame || Engine.s_loading) Engine.s_pendingScene = name;
            else Engine.LoadScene(name);
        }
        /// <summary>By index in the order the scene list was filled.</summary>
        public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < Engine.Scenes.Count ? Engine.Scenes.Keys.ElementAt(index) : "#" + index); }
        /// <summary>Progress climbs to 0.9 over frames; the switch comes the frame after activation is allowed there.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { m_scene = name };
            if (Engine.Scenes.ContainsKey(name)) Engine.s_asyncLoads.Add(op);
            else { Engine.LoadScene(name); op.isDone = true; op.progress = 1f; }
            return op;
        }
        /// <summary>
        /// Quit only sets a flag and logs, and OpenURL only logs; in Unity the player closes and
        /// the link opens in the system browser.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    // ---- physics: no geometry is loaded, so casts hit nothing
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return new RaycastHit[0]; }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) { hit = default(RaycastHit); return false; }
    }

    public static class RenderSettings { public static bool fog; }

    // ---- immediate-mode GUI: text lines into Engine.GuiText; buttons fire on Engine.ClickGui(caption)
    public class GUIStyleState { public Color textColor = Color.white; }
    public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }
    public class GUISkin : Object { public GUIStyle label = new GUIStyle(); }
    public sealed class GUILayoutOption { }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        internal static void Write(string kind, string text) { Engine.GuiText.Add(kind + ": " + text); }
        public static void Label(Rect r, string text) { Write("Label", text); }
        public static void Box(Rect r, string text) { Write("Box", text); }
        public static bool Button(Rect r, string text) { Write("Button", text); return Engine.ConsumeGuiClick(text); }
    }
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] o) { GUI.Write("Label", text); }
        public static void Box(string text, params GUILayoutOption[] o) { GUI.Write("Box", text); }
        public static bool Button(string text, params GUILayoutOption[] o) { GUI.Write("Button", text); return Engine.ConsumeGuiClick(text); }
        /// <summary>
        /// Layout options and horizontal groups are ignored, so no control positions are worked
        /// out, unlike Unity, which arranges the controls with them.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
