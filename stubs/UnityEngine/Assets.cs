// Stand-in for the Unity 4 engine API: assets (Resources, TextAsset, Shader, Material, Textures, WWW, AssetBundle).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_bytes = new byte[0];
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    /// <summary>Shipped files under Engine.ResourcesPath; anything else is a blank placeholder asset.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        internal static void Reset() { s_cache.Clear(); }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (type == null ? "" : type.FullName);
            Object o;
            if (s_cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string file = FindFile(path);
            if (file != null && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
                o = new TextAsset { name = name, m_bytes = File.ReadAllBytes(file) };
            else if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // A path with no matching file still yields a placeholder prefab here, or the
                // component of that type on it, where Unity's Resources.Load returns null for a
                // missing asset.
                var prefab = PlaceholderPrefab(path, name);
                o = type == null || !typeof(Component).IsAssignableFrom(type) ? (Object)prefab : prefab.GetComponent(type);
            }
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type))
            {
                // Any other concrete Object type also comes back as a new blank instance named
                // after the path, instead of null as in Unity when nothing is there.
                o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
            }
            if (o != null) s_cache[key] = o;
            return o;
        }
        static GameObject PlaceholderPrefab(string path, string name)
        {
            Object o;
            if (s_cache.TryGetValue(path + "|prefab", out o) && !Object.IsNull(o)) return (GameObject)o;
            var go = new GameObject(name, false, true) { m_placeholder = true };
            s_cache[path + "|prefab"] = go;
            return go;
        }
        static string FindFile(string path)
        {
            string dir = Path.Combine(Engine.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(path);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem);
        }
        /// <summary>
        /// Nothing is unloaded here, and the operation is already done when returned, unlike Unity,
        /// which frees unused assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    /// <summary>Shader globals (by property name) and keywords are kept where tests can read them.</summary>
    public class Shader : Object
    {
        public static readonly Dictionary<string, object> Globals = new Dictionary<string, object>();
        public static readonly HashSet<string> Keywords = new HashSet<string>();
        static readonly List<string> s_ids = new List<string>();
        internal static void Reset() { Globals.Clear(); Keywords.Clear(); }
        public static int PropertyToID(string name)
        {
            if (!s_ids.Contains(name)) s_ids.Add(name);
            return s_ids.IndexOf(name) + 1;
        }
        static string IdName(int id) { return id >= 1 && id <= s_ids.Count ? s_ids[id - 1] : "#" + id; }
        public static void SetGlobalFloat(string name, float v) { Globals[name] = v; }
        public static void SetGlobalFloat(int id, float v) { Globals[IdName(id)] = v; }
        public static void SetGlobalColor(int id, Color v) { Globals[IdName(id)] = v; }
        public static void SetGlobalVector(int id, Vector4 v) { Globals[IdName(id)] = v; }
        public static void SetGlobalTexture(int id, Texture v) { Globals[IdName(id)] = v; }
        public static void SetGlobalMatrix(int id, Matrix4x4 v) { Globals[IdName(id)] = v; }
        public static void EnableKeyword(string k) { Keywords.Add(k); }
        public static void DisableKeyword(string k) { Keywords.Remove(k); }
        public static bool IsKeywordEnabled(string k) { return Keywords.Contains(k); }
    }

    public class Material : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Cubemap : Texture { }

    // ---- WWW: real HTTP GET on a background task; jar:/file: URLs give an asset bundle of placeholders
    public class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        volatile bool m_done;
        byte[] m_bytes = new byte[0];
        string m_error;
        AssetBundle m_bundle;
        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("jar:") || url.StartsWith("file:"))
            {
                // The bundle file is never read in this stub: the bundle only has the URL's file
                // stem as its name, and its assets are placeholders, unlike Unity, which loads the
                // bundle's real contents.
                string stem = Path.GetFileNameWithoutExtension(url.Replace('!', '/'));
                m_bundle = new AssetBundle { name = stem };
                // As the engine reads a bundle: on another thread, done a moment later.
                Task.Run(async () => { await Task.Delay(10); m_done = true; });
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage r = await s_http.GetAsync(url))
                    {
                        m_bytes = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e) { m_error = e.InnerException != null ? e.InnerException.Message : e.Message; }
                m_done = true;
            });
        }
        /// <summary>
        /// The version argument is ignored and nothing is cached here, unlike Unity, which keeps
        /// downloaded bundles in a cache keyed by URL and version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 in this stub, where Unity reports partial progress
        /// while the download runs.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
        public string text { get { return m_done ? Encoding.UTF8.GetString(m_bytes) : ""; } }
        public AssetBundle assetBundle { get { return m_done ? m_bundle : null; } }
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Load(name); } }
        public Object Load(string assetName) { return Resources.Load("AssetBundle:" + name + "/" + assetName, typeof(GameObject)); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
