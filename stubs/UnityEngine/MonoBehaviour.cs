// Stand-in for the Unity engine (not rebuilt): MonoBehaviour with coroutines and invokes. The
// message methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationPause) are
// found by name and called by the host's loop, as Unity does.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Passes each coroutine and delayed or repeated call to Host with this behaviour; a coroutine
    /// named by string is found by reflection and given the value if it takes a parameter.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return new Coroutine { done = true };
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            return Host.StartCoroutine(this, routine, methodName);
        }

        public void StopAllCoroutines() { Host.StopCoroutines(this); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.AddInvoke(this, methodName, time, repeatRate > 0f ? repeatRate : 0.0001f);
        }
        public void CancelInvoke() { Host.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Host.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }

    }
}
