// The start: does the engine host's part. Fills the scene list, loads "Login", runs frames and reads typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    static bool s_realTime;

    public static void Main(string[] args)
    {
        s_realTime = true;
        Settings(Path.Combine(AppContext.BaseDirectory, "host.settings"));
        SceneList.Fill();
        Engine.LoadScene("Login");
        Engine.Frame();
        Console.WriteLine("commands: frames N | click PATH | key NAME | swipe left|right|up|down | collide PATH TAG|OBJECT [NAME] | send PATH METHOD [ARG] | type PATH TEXT | pause on|off | show [PATH] | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output.Length > 0) Console.Write(output);
            if (line.Trim() == "quit") break;
            // Application.Quit from the game: the engine sends OnApplicationQuit before it ends.
            if (Engine.QuitRequested) { Run("quit"); break; }
        }
    }

    /// <summary>Reads key=value lines: server (host:port), pay (URL), prefs (PlayerPrefs file).</summary>
    public static void Settings(string file)
    {
        NetConnect.s_strServerIp = "127.0.0.1";
        NetConnect.s_iServerPort = 20005;
        HTTP.url = "http://127.0.0.1:20081/index.php?r=pay/pay";
        foreach (string raw in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
        {
            string l = raw.Trim();
            int eq = l.IndexOf('=');
            if (l.StartsWith("#") || eq < 0) continue;
            string key = l.Substring(0, eq).Trim(), value = l.Substring(eq + 1).Trim();
            if (key == "server")
            {
                NetConnect.s_strServerIp = value.Split(':')[0];
                NetConnect.s_iServerPort = int.Parse(value.Split(':')[1]);
            }
            else if (key == "pay") HTTP.url = value;
            else if (key == "prefs") PlayerPrefs.FilePath = value;
        }
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string rest = line.Trim().Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "frames":
                for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0; i--)
                {
                    Engine.Frame();
                    // The program's frames take real time, as on a device, so the network's answers arrive between them.
                    if (s_realTime) Thread.Sleep((int)(Engine.Step * 1000));
                }
                return "";
            case "click":
                {
                    GameObject go = Find(rest);
                    if (go == null) return "no object " + rest + "\n";
                    // As NGUI's camera: only an active object whose collider is on takes the click.
                    Collider c = go.GetComponents<Collider>().FirstOrDefault();
                    if (!go.activeInHierarchy || (c != null && !c.enabled)) return "not clickable " + rest + "\n";
                    go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Engine.Frame();
                    return "";
                }
            case "key":
                {
                    KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                    Input.SetKey(k, true);
                    Input.SetKey(k, false);
                    Engine.RunFrames(2);
                    return "";
                }
            case "swipe":
                {
                    Vector3 from = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                    Vector3 by = w[1] == "left" ? new Vector3(-1, 0, 0) : w[1] == "right" ? new Vector3(1, 0, 0) : w[1] == "up" ? new Vector3(0, 1, 0) : new Vector3(0, -1, 0);
                    // As a finger does: pressed, moved while held over two frames (the game takes a swipe of 0.03 s or more), released.
                    Input.SetMouse(from, true);
                    Input.SetMouse(from + by * 100f, true);
                    Input.SetMouse(from + by * 200f, true);
                    Input.SetMouse(from + by * 200f, false);
                    Engine.RunFrames(4);
                    return "";
                }
            case "collide":
                {
                    // What the physics engine would deliver: the hit object is the one at the given path, or a
                    // blank object with that tag (and a blank parent, as track pieces have); a NAME always makes a new one.
                    GameObject go = Find(w[1]);
                    if (go == null || w.Length < 3) return "no object " + (w.Length > 1 ? w[1] : "") + "\n";
                    GameObject other = w.Length > 3 ? null : Find(w[2]);
                    if (other == null)
                    {
                        other = new GameObject(w.Length > 3 ? w[3] : w[2]);
                        other.tag = w[2];
                        other.transform.parent = new GameObject("hit").transform;
                    }
                    Collider c = other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>();
                    if (!other.activeInHierarchy || !c.enabled) return "no contact " + w[2] + "\n";   // a switched-off collider hits nothing
                    go.SendMessage("OnCollisionEnter", new Collision(c), SendMessageOptions.DontRequireReceiver);
                    Engine.Frame();
                    return "";
                }
            case "send":
                {
                    int n;
                    GameObject go = LeadingPath(w, out n);
                    if (go == null || w.Length < n + 2) return "no object " + rest + "\n";
                    if (w[n + 1] == "MsgPay") return "refused: pay results come from the billing stand-in (AndroidJavaObject.Pay)\n";
                    if (w.Length > n + 2) go.SendMessage(w[n + 1], w[n + 2], SendMessageOptions.DontRequireReceiver);
                    else go.SendMessage(w[n + 1], SendMessageOptions.DontRequireReceiver);
                    Engine.Frame();
                    return "";
                }
            case "type":
                {
                    // Text typed into an input field: its label holds what the code reads.
                    int n;
                    GameObject go = LeadingPath(w, out n);
                    UILabel label = go == null ? null : go.GetComponentInChildren<UILabel>();
                    if (label == null) return "no label at " + rest + "\n";
                    label.text = string.Join(" ", w, n + 1, w.Length - n - 1);
                    Engine.Frame();
                    return "";
                }
            case "pause":
                Engine.ApplicationPause(w.Length < 2 || w[1] != "off");
                return "";
            case "show":
                {
                    var sb = new StringBuilder();
                    sb.AppendLine("scene " + Engine.CurrentScene);
                    GameObject at = rest.Length == 0 ? null : Find(rest);
                    if (rest.Length == 0) foreach (GameObject g in Engine.Roots) Show(g.transform, 0, sb);
                    else if (at != null) Show(at.transform, 0, sb);
                    else sb.AppendLine("no object " + rest);
                    return sb.ToString();
                }
            case "quit":
                Engine.ApplicationQuit();
                return "";
            default:
                return "unknown command " + w[0] + "\n";
        }
    }

    /// <summary>An object by path, where "NAME#N" is the N-th (from 1) of the children so named; null if none.</summary>
    static GameObject Find(string path)
    {
        int at = path.IndexOf('#');
        if (at < 0) return Engine.FindExisting(path);
        int slash = path.LastIndexOf('/', at);
        GameObject parent = slash < 0 ? null : Engine.FindExisting(path.Substring(0, slash));
        if (slash >= 0 && parent == null) return null;
        IEnumerable<Transform> kids = Children(parent == null ? null : parent.transform);
        Transform t = null;
        foreach (string seg in path.Substring(slash + 1).Split('/'))
        {
            string[] p = seg.Split('#');
            int n;
            t = kids.Where(c => c.name == p[0]).ElementAtOrDefault(p.Length > 1 && int.TryParse(p[1], out n) ? n - 1 : 0);
            if (t == null) return null;
            kids = Children(t);
        }
        return t.gameObject;
    }

    /// <summary>The children of t; the scene's roots for null.</summary>
    static IEnumerable<Transform> Children(Transform t)
    {
        return t == null ? Engine.Roots.Select(g => g.transform) : t.Cast<Transform>();
    }

    /// <summary>The path may hold spaces ("UI Root"): the most leading words after the command that name an object.</summary>
    static GameObject LeadingPath(string[] w, out int n)
    {
        for (n = w.Length - 1; n > 0; n--)
        {
            GameObject go = Find(string.Join(" ", w, 1, n));
            if (go != null) return go;
        }
        return null;
    }

    /// <summary>Prints the active objects under t with their label texts and sprite names; a name that repeats among
    /// its siblings gets "#N", as a path names it.</summary>
    static void Show(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(new string(' ', depth * 2)).Append(t.name);
        Transform[] same = Children(t.parent).Where(c => c.name == t.name).ToArray();
        if (same.Length > 1) sb.Append('#').Append(Array.IndexOf(same, t) + 1);
        UILabel label = t.gameObject.GetComponents<UILabel>().FirstOrDefault();
        if (label != null) sb.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = t.gameObject.GetComponents<UISprite>().FirstOrDefault();
        if (sprite != null) sb.Append(" [").Append(sprite.spriteName).Append(']');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, sb);
    }
}
