// Stand-in for the Unity 4 engine API: Input (keys, mouse, touches set by the host), KeyCode, Touch, Time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public struct Touch { public Vector2 position; }

    /// <summary>State is set by the host (SetKey, SetMouse); a change is seen in the next frame, one change per key per frame.</summary>
    public static class Input
    {
        struct Change { public object key; public bool down; public Vector3? pos; }
        static readonly Queue<Change> s_queue = new Queue<Change>();
        static readonly HashSet<object> s_held = new HashSet<object>(), s_down = new HashSet<object>(), s_up = new HashSet<object>();
        static Vector3 s_mouse;

        // ---- host side (not Unity API)
        public static void SetKey(KeyCode key, bool down) { s_queue.Enqueue(new Change { key = key, down = down }); }
        /// <summary>Mouse button 0 state and position (the position is taken when the change is seen).</summary>
        public static void SetMouse(Vector3 position, bool down) { s_queue.Enqueue(new Change { key = KeyCode.Mouse0, down = down, pos = position }); }

        internal static void Reset() { s_queue.Clear(); s_held.Clear(); s_down.Clear(); s_up.Clear(); s_mouse = Vector3.zero; }
        internal static void BeginFrame()
        {
            s_down.Clear(); s_up.Clear();
            var changed = new HashSet<object>();
            while (s_queue.Count > 0 && !changed.Contains(s_queue.Peek().key))
            {
                Change c = s_queue.Dequeue();
                changed.Add(c.key);
                if (c.pos.HasValue) s_mouse = c.pos.Value;
                if (c.down && s_held.Add(c.key)) s_down.Add(c.key);
                else if (!c.down && s_held.Remove(c.key)) s_up.Add(c.key);
            }
        }

        // ---- Unity API
        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }
        /// <summary>
        /// Moves only when BeginFrame takes a queued SetMouse change, unlike Unity, which follows
        /// the pointer each frame.
        /// </summary>
        public static Vector3 mousePosition { get { return s_mouse; } }
        /// <summary>
        /// Always 0 in this stub, so no touch is ever reported, unlike Unity, which gives the
        /// number of touches on the screen of a touch device.
        /// </summary>
        public static int touchCount { get { return 0; } }
    }

    /// <summary>Frame time: advanced by Engine.Step (times timeScale for scaled time) each frame.</summary>
    public static class Time
    {
        internal static double s_time, s_realtime;
        public static float time { get { return (float)s_time; } }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; }
        public static float fixedDeltaTime { get; set; }
        public static float realtimeSinceStartup { get { return (float)s_realtime; } }
        public static int frameCount { get; private set; }
        static Time() { Reset(); }
        internal static void Reset() { s_time = s_realtime = 0; deltaTime = 0; timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0; }
        internal static void BeginFrame(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            s_time += deltaTime;
            s_realtime += step;
        }
    }
}
