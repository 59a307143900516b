// Stand-in for iTween: MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo, ShakeRotation, ValueTo, Hash, Stop, StopByName, Pause, Resume.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One running tween: a component that the static calls add to the tweened GameObject. Arguments come
/// as a Hashtable (keys are not case sensitive): time (default 1), delay, easetype (EaseType or its name,
/// default easeOutExpo), looptype (none, loop, pingPong), islocal, name, position/rotation/scale/amount
/// or x/y/z, path (Vector3[]), from/to (float/int, Vector2, Vector3, Color, Rect), onstart, onupdate,
/// oncomplete (+ ...target, default the tweened object, and ...params). The tween advances in Update
/// by Time.deltaTime; start values are taken when the delay has passed. onupdate of a ValueTo gets the
/// current value (a number as the int/float/double the receiver takes, else as int when from and to
/// are ints, else float; Vector2/3, Color, Rect as such); oncomplete is sent
/// at the end, after the component is removed. A move, rotate, scale or shake tween replaces one of the
/// same kind already on the object.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInCubic, easeInQuart, easeOutSine, easeOutExpo, easeInOutExpo, easeInOutBack }
    public enum LoopType { none, loop, pingPong }

    /// <summary>The "name" argument ("" when none was given).</summary>
    public string _name = "";
    public string type;
    public float time = 1f;
    public float delay;
    public EaseType easeType = EaseType.easeOutExpo;
    public LoopType loopType = LoopType.none;
    public bool isRunning;
    public bool isPaused;

    static readonly List<iTween> s_running = new List<iTween>();

    Hashtable mArgs;
    bool mStarted, mDone, mLocal;
    float mElapsed, mDelayLeft;
    Vector3 mStart, mEnd;
    Quaternion mStartRot;
    Vector3[] mPath;
    object mFrom, mTo;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), "scale"); }
    public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "shake"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

    /// <summary>Stops every iTween in the scene.</summary>
    public static void Stop() { foreach (iTween t in s_running.ToArray()) t.Kill(); }
    public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.Kill(); }
    /// <summary>Stops every iTween in the scene whose _name is name.</summary>
    public static void StopByName(string name) { foreach (iTween t in s_running.ToArray()) if (t._name == name) t.Kill(); }
    public static void StopByName(GameObject target, string name) { foreach (iTween t in target.GetComponents<iTween>()) if (t._name == name) t.Kill(); }
    public static void Pause(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.isPaused = true; }
    public static void Resume(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.isPaused = false; }

    static void Launch(GameObject target, Hashtable args, string type)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        if (type != "value")
            foreach (iTween old in target.GetComponents<iTween>())
                if (old.type == type) old.Kill();
        iTween tw = target.AddComponent<iTween>();
        tw.type = type;
        tw.mArgs = a;
        if (a.Contains("name")) tw._name = Convert.ToString(a["name"]);
        if (a.Contains("time")) tw.time = Convert.ToSingle(a["time"]);
        if (a.Contains("delay")) tw.delay = Convert.ToSingle(a["delay"]);
        tw.mDelayLeft = tw.delay;
        tw.mLocal = a.Contains("islocal") && Convert.ToBoolean(a["islocal"]);
        if (type == "shake") tw.easeType = EaseType.linear;
        if (a.Contains("easetype")) tw.easeType = ParseEnum(a["easetype"], tw.easeType);
        if (a.Contains("looptype")) tw.loopType = ParseEnum(a["looptype"], tw.loopType);
    }

    static T ParseEnum<T>(object v, T fallback) where T : struct
    {
        if (v is T) return (T)v;
        T r;
        return Enum.TryParse(Convert.ToString(v), true, out r) ? r : fallback;
    }

    void Kill()
    {
        mDone = true;
        isRunning = false;
        s_running.Remove(this);
        Destroy(this);
    }

    void Awake() { s_running.Add(this); }

    void OnDestroy() { mDone = true; s_running.Remove(this); }

    void Update()
    {
        if (mDone || isPaused) return;
        float dt = Time.deltaTime;
        if (!mStarted)
        {
            if (mDelayLeft > 0f)
            {
                mDelayLeft -= dt;
                if (mDelayLeft > 0f) return;
                dt = -mDelayLeft;
            }
            mStarted = isRunning = true;
            TakeStartValues();
            Send("onstart", "onstartparams", null);
        }
        mElapsed += dt;
        float p = time > 0f ? mElapsed / time : 1f;
        if (loopType == LoopType.none && p >= 1f)
        {
            Apply(1f);
            Kill();
            Send("oncomplete", "oncompleteparams", null);
            return;
        }
        if (loopType == LoopType.loop) p -= (float)Math.Floor(p);
        else if (loopType == LoopType.pingPong) { float c = p % 2f; p = c > 1f ? 2f - c : c; }
        Apply(p);
    }

    Vector3 Vec(string key, Vector3 v)
    {
        object o = mArgs[key];
        if (o is Vector3) v = (Vector3)o;
        else if (o is Transform && key == "rotation") v = mLocal ? ((Transform)o).localEulerAngles : ((Transform)o).eulerAngles;
        else if (o is Transform && key == "position") v = mLocal ? ((Transform)o).localPosition : ((Transform)o).position;
        else if (o is Transform) v = ((Transform)o).localScale;
        if (mArgs.Contains("x")) v.x = Convert.ToSingle(mArgs["x"]);
        if (mArgs.Contains("y")) v.y = Convert.ToSingle(mArgs["y"]);
        if (mArgs.Contains("z")) v.z = Convert.ToSingle(mArgs["z"]);
        return v;
    }

    void TakeStartValues()
    {
        Transform t = transform;
        switch (type)
        {
            case "move":
                mStart = mLocal ? t.localPosition : t.position;
                mEnd = Vec("position", mStart);
                Vector3[] path = mArgs["path"] as Vector3[];
                if (path != null && path.Length > 0)
                {
                    List<Vector3> nodes = new List<Vector3>(path);
                    if (nodes[0] != mStart) nodes.Insert(0, mStart);
                    mPath = nodes.ToArray();
                }
                break;
            case "moveby":
                mStart = t.position;
                mEnd = mStart + t.rotation * Vec("amount", Vector3.zero);
                break;
            case "rotate":
                mStart = mLocal ? t.localEulerAngles : t.eulerAngles;
                mEnd = Vec("rotation", mStart);
                break;
            case "rotateby":
                mStartRot = t.localRotation;
                mEnd = Vec("amount", Vector3.zero) * 360f;
                break;
            case "scale":
                mStart = t.localScale;
                mEnd = Vec("scale", mStart);
                break;
            case "shake":
                mStartRot = t.localRotation;
                mEnd = Vec("amount", Vector3.zero);
                break;
            case "value":
                mFrom = mArgs["from"];
                mTo = mArgs["to"];
                break;
        }
    }

    /// <summary>Applies the tween at progress p (0..1).</summary>
    void Apply(float p)
    {
        Transform t = transform;
        float e = Ease(easeType, p);
        switch (type)
        {
            case "move":
                Vector3 pos = mPath != null ? PathPoint(mPath, Math.Max(0f, Math.Min(1f, e))) : mStart + (mEnd - mStart) * e;
                if (mLocal) t.localPosition = pos; else t.position = pos;
                break;
            case "moveby":
                t.position = mStart + (mEnd - mStart) * e;
                break;
            case "rotate":
                if (mLocal) t.localEulerAngles = mStart + (mEnd - mStart) * e; else t.eulerAngles = mStart + (mEnd - mStart) * e;
                break;
            case "rotateby":
                t.localRotation = mStartRot * Quaternion.Euler(mEnd * e);
                break;
            case "scale":
                t.localScale = mStart + (mEnd - mStart) * e;
                break;
            case "shake":
                float k = 1f - p;
                t.localRotation = p >= 1f ? mStartRot : mStartRot * Quaternion.Euler(new Vector3(
                    UnityEngine.Random.Range(-1f, 1f) * mEnd.x * k, UnityEngine.Random.Range(-1f, 1f) * mEnd.y * k, UnityEngine.Random.Range(-1f, 1f) * mEnd.z * k));
                break;
            case "value":
                Send("onupdate", null, Value(mFrom, mTo, e));
                return;
        }
        Send("onupdate", "onupdateparams", null);
    }

    static object Value(object from, object to, float e)
    {
        if (from is Vector3 && to is Vector3) { Vector3 a = (Vector3)from, b = (Vector3)to; return a + (b - a) * e; }
        if (from is Vector2 && to is Vector2) { Vector2 a = (Vector2)from, b = (Vector2)to; return a + (b - a) * e; }
        if (from is Color && to is Color)
        {
            Color a = (Color)from, b = (Color)to;
            return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
        }
        if (from is Rect && to is Rect)
        {
            Rect a = (Rect)from, b = (Rect)to;
            return new Rect(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.width + (b.width - a.width) * e, a.height + (b.height - a.height) * e);
        }
        float fa = Convert.ToSingle(from), fb = Convert.ToSingle(to);
        return fa + (fb - fa) * e;
    }

    /// <summary>Sends the message named by args[key] to args[key + "target"] (default this object), with the value or args[paramsKey].</summary>
    void Send(string key, string paramsKey, object value)
    {
        string method = mArgs[key] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = mArgs[key + "target"] as GameObject;
        if (target == null) target = gameObject;
        if (target == null) return;
        if (value == null && paramsKey != null) value = mArgs[paramsKey];
        if (value is float) value = AsParameter(target, method, (float)value, mFrom is int && mTo is int);
        if (value != null) target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// A number goes over as the number type (int, float, double) that the receiving method takes, so the
    /// message fits it; an int is cut toward zero. With no such method: an int when from and to were ints.
    /// </summary>
    static object AsParameter(GameObject target, string method, float v, bool ints)
    {
        foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
            for (Type t = mb.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != method || ps.Length != 1) continue;
                    if (ps[0].ParameterType == typeof(int)) return (int)v;
                    if (ps[0].ParameterType == typeof(float)) return v;
                    if (ps[0].ParameterType == typeof(double)) return (double)v;
                }
        return ints ? (object)(int)v : v;
    }

    /// <summary>A point on the smooth curve (Catmull-Rom) through the nodes, at u in 0..1 spread evenly over the segments.</summary>
    static Vector3 PathPoint(Vector3[] n, float u)
    {
        if (n.Length == 1) return n[0];
        int segs = n.Length - 1;
        float f = u * segs;
        int i = Math.Min((int)Math.Floor(f), segs - 1);
        float s = f - i;
        Vector3 p0 = n[Math.Max(i - 1, 0)], p1 = n[i], p2 = n[i + 1], p3 = n[Math.Min(i + 2, segs)];
        return 0.5f * ((2f * p1) + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (s * s) + (3f * p1 - p0 - 3f * p2 + p3) * (s * s * s));
    }

    /// <summary>The eased progress for t in 0..1 (0 at the start, 1 at the end; spring and back overshoot between).</summary>
    static float Ease(EaseType e, float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        switch (e)
        {
            case EaseType.spring: return 1f - (float)(Math.Pow(1 - t, 3) * Math.Cos(3 * Math.PI * t));
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeInQuart: return t * t * t * t;
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInOutExpo: return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
            case EaseType.easeInOutBack:
                const float c = 1.70158f * 1.525f;
                float u = 2f * t;
                return u < 1f ? 0.5f * u * u * ((c + 1) * u - c) : 0.5f * ((u - 2) * (u - 2) * ((c + 1) * (u - 2) + c) + 2);
            default: return t;
        }
    }
}
