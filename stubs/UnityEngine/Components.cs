// Stand-in for the Unity 4 engine API: built-in components (Camera, Renderer, colliders, Animation, Animator, ParticleSystem, AudioSource) holding plain state.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        /// <summary>First enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
    }

    public class Renderer : Component { public bool enabled = true; }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }

    /// <summary>Collision data; the host makes one to deliver OnCollisionEnter by SendMessage.</summary>
    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider;
        public GameObject gameObject { get { return collider ? collider.gameObject : null; } }
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    /// <summary>Legacy animation. No art is loaded, so every clip is a blank one second long.</summary>
    public class Animation : Behaviour
    {
        internal const float ClipLength = 1f;
        string m_clip;
        double m_end;
        public bool isPlaying { get { return m_clip != null && Time.s_time < m_end; } }
        public bool IsPlaying(string name) { return isPlaying && m_clip == name; }
        public bool Play() { return Play("default"); }
        public bool Play(string name) { m_clip = name; m_end = Time.s_time + ClipLength; return true; }
        public void Stop() { m_clip = null; }
    }

    public struct AnimatorTransitionInfo { public int nameHash; }

    /// <summary>Mecanim animator: keeps its parameters; no state machine is loaded, so it is never in a transition.</summary>
    public class Animator : Behaviour
    {
        System.Collections.Generic.Dictionary<int, bool> m_bools = new System.Collections.Generic.Dictionary<int, bool>();
        internal override void ResetEngineState(GameObject go)
        {
            base.ResetEngineState(go);
            m_bools = new System.Collections.Generic.Dictionary<int, bool>(m_bools);
        }
        public float speed = 1f;
        public bool applyRootMotion;
        public static int StringToHash(string name)
        {
            unchecked { int h = (int)2166136261; foreach (char c in name) h = (h ^ c) * 16777619; return h; }
        }
        public void SetBool(string name, bool v) { m_bools[StringToHash(name)] = v; }
        public bool GetBool(string name) { bool v; return m_bools.TryGetValue(StringToHash(name), out v) && v; }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return new AnimatorTransitionInfo(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps play state; a clip (no sound data is loaded) counts as one second long.</summary>
    public class AudioSource : Behaviour
    {
        double m_end = -1;
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get { return clip != null && m_end >= 0 && (loop || Time.s_time < m_end); } }
        public void Play() { m_end = Time.s_time + Animation.ClipLength; }
        public void Stop() { m_end = -1; }
    }
}
