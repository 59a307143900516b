// Stand-in for the Unity 4 engine API: Behaviour, MonoBehaviour, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// For a Behaviour that is not a MonoBehaviour, this stub only stores the flag. In Unity,
    /// disabling a built-in Behaviour such as a Camera stops its work.
    /// </summary>
    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour) Engine.RefreshBehaviour((MonoBehaviour)this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_enableCalled;
        internal override void ResetEngineState(GameObject go)
        {
            base.ResetEngineState(go);
            m_awoken = m_started = m_enableCalled = false;
        }
        // ---- coroutines
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            var r = m.Invoke(this, args) as IEnumerator;
            return r == null ? null : Engine.StartCoroutine(this, r, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.m_method == methodName); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.m_routine == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        // ---- Invoke
        public void Invoke(string methodName, float time) { Engine.s_invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Time.s_time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.s_invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Time.s_time + time, rate = repeatRate });
        }
        public void CancelInvoke() { Engine.s_invokes.RemoveAll(e => e.owner == (object)this); }
        public void CancelInvoke(string methodName) { Engine.s_invokes.RemoveAll(e => e.owner == (object)this && e.method == methodName); }
        public bool IsInvoking() { return Engine.s_invokes.Exists(e => e.owner == (object)this); }
        public bool IsInvoking(string methodName) { return Engine.s_invokes.Exists(e => e.owner == (object)this && e.method == methodName); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_method;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal double m_until;
        internal int m_yieldFrame;
        internal bool m_done;
        internal Coroutine() { }
    }
}
