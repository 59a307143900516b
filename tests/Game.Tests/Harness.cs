using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Base of the game tests: a clean engine, the game's statics as at a fresh launch, a temporary PlayerPrefs
/// file, the host's scene list, and the host's typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string PrefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        Relaunch();
        SceneList.Fill();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }

    /// <summary>Runs host commands (see host/Program.cs) and returns what they print.</summary>
    protected static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(Program.Run));
    }

    /// <summary>A new launch of the program: the game's statics start over, the PlayerPrefs file stays. The network
    /// goes to a closed loopback port unless a test starts the stand-in server.</summary>
    protected void Relaunch()
    {
        Engine.Reset();
        ResetStatics(typeof(GameSetting).Assembly);
        PlayerPrefs.FilePath = PrefsFile;
        NetConnect.s_strServerIp = "127.0.0.1";
        NetConnect.s_iServerPort = 1;
        HTTP.url = "http://127.0.0.1:1/index.php?r=pay/pay";
    }

    /// <summary>Title -> loading -> menu, as a user starts the game.</summary>
    protected static void StartToMenu()
    {
        Engine.LoadScene("Login");
        Run("frames 1", "click UI Root/btn", "frames 150");
    }

    protected static T Find<T>(string path) where T : Component
    {
        GameObject go = Engine.FindExisting(path);
        return go == null ? null : go.GetComponent<T>();
    }

    protected const string Tip = "UI Root/UI_TIPS/tips_info/";
    protected static string Label(string path) { return Find<UILabel>(path).text; }
    protected static bool Active(string path) { GameObject go = Engine.FindExisting(path); return go != null && go.activeInHierarchy; }

    /// <summary>A time as GameSetting saves it ("yyyy,MM,dd,HH,mm,ss,").</summary>
    protected static string Stamp(DateTime t) { return t.ToString("yyyy,MM,dd,HH,mm,ss,"); }

    /// <summary>The prefs the game saves once both tutorials are done.</summary>
    protected static void SaveTutorialsDone()
    {
        PlayerPrefs.SetInt(GameSetting.NEW_GUIDE, 0);
        PlayerPrefs.SetInt(GameSetting.NEW_UIGUIDE, 0);
    }

    static List<KeyValuePair<FieldInfo, object>> s_startValues;

    /// <summary>Sets every static field of the game's types back to its value at start-up (taken once, deep-copied).</summary>
    static void ResetStatics(Assembly asm)
    {
        if (s_startValues == null)
        {
            s_startValues = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type t in asm.GetTypes().Where(t => !t.ContainsGenericParameters)
                .Concat(asm.GetTypes().Select(t => t.BaseType).Where(b => b != null && b.IsGenericType && !b.ContainsGenericParameters && b.Assembly == asm)).Distinct())
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) s_startValues.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null), new Dictionary<object, object>(ReferenceEqualityComparer.Instance))));
                }
            }
        }
        foreach (var kv in s_startValues) kv.Key.SetValue(null, Copy(kv.Value, new Dictionary<object, object>(ReferenceEqualityComparer.Instance)));
    }

    static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>Deep copy of plain data (arrays, collections, the game's own data classes); engine objects, strings and delegates are kept.</summary>
    static object Copy(object o, Dictionary<object, object> done)
    {
        if (o == null || o is string || o is Delegate || o is UnityEngine.Object || o is Type || o is Pointer) return o;
        Type t = o.GetType();
        if (t.IsPrimitive || t.IsEnum) return o;
        object c;
        if (done.TryGetValue(o, out c)) return c;
        c = s_memberwiseClone.Invoke(o, null);
        if (!t.IsValueType) done[o] = c;
        Array a = c as Array;
        if (a != null)
        {
            if (!t.GetElementType().IsPrimitive)
            {
                int[] idx = new int[a.Rank];
                for (int i = 0; i < a.Length; i++)
                {
                    int rest = i;
                    for (int d = a.Rank - 1; d >= 0; d--) { idx[d] = rest % a.GetLength(d) + a.GetLowerBound(d); rest /= a.GetLength(d); }
                    a.SetValue(Copy(a.GetValue(idx), done), idx);
                }
            }
            return c;
        }
        for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
        {
            foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.FieldType.IsPrimitive) f.SetValue(c, Copy(f.GetValue(c), done));
            }
        }
        return c;
    }
}
