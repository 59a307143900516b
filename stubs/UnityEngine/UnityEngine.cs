// Stand-in for the Unity 4 engine API (namespace UnityEngine).
namespace UnityEngine { public class Object { } }
