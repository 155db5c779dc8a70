// Stand-in for the Unity engine's Component, Transform, Behaviour and MonoBehaviour: the hierarchy,
// positions, Invoke, InvokeRepeating, CancelInvoke and coroutines that wait on a WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Collider collider => GetComponent<Collider>();

        public Camera camera => GetComponent<Camera>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Position is the parent's position plus the local one; rotation and scale do not carry down.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get => m_parent;
            set
            {
                Vector3 world = position;
                Siblings().Remove(this);
                m_parent = value;
                Siblings().Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.position + localPosition;
            set => localPosition = m_parent == null ? value : value - m_parent.position;
        }

        public int childCount => children.Count;

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        public void Translate(Vector3 translation) => localPosition += translation;

        public void Rotate(Vector3 eulerAngles) => rotation *= Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        private List<Transform> Siblings() =>
            m_parent != null ? m_parent.children : gameObject.inScene ? Engine.roots : new List<Transform>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: switching it sends no OnEnable or OnDisable, unlike Unity's
        /// property, which sends both; it only decides whether Engine.Frame starts, updates and
        /// ticks the script.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), List<MethodInfo>> s_methods = new Dictionary<(Type, string), List<MethodInfo>>();
        private readonly List<Timer> m_timers = new List<Timer>();
        private readonly List<IEnumerator> m_routines = new List<IEnumerator>();
        internal bool awoken, started;

        private class Timer
        {
            public string method;
            public double due;
            public float rate;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            m_timers.Add(new Timer { method = methodName, due = Engine.now + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => m_timers.RemoveAll(t => t.method == methodName);

        /// <summary>
        /// Only a yielded WWW that is not done holds a coroutine back; any other yielded value,
        /// such as a WaitForSeconds, resumes it on the next frame, unlike Unity, which waits out
        /// the time. The first step runs at once, as in Unity, but nothing is returned to stop it
        /// by.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine))
                m_routines.Add(routine);
        }

        /// <summary>Runs the invokes that are due and steps the coroutines that are not waiting.</summary>
        internal void Tick()
        {
            foreach (Timer timer in m_timers.ToList())
            {
                if (!m_timers.Contains(timer) || timer.due > Engine.now + 1e-6)
                    continue;
                if (timer.rate < 0)
                    m_timers.Remove(timer);
                else
                    timer.due += timer.rate;
                Message(timer.method);
            }
            foreach (IEnumerator routine in m_routines.ToList())
                if (!(routine.Current is WWW www && !www.isDone) && !Step(routine))
                    m_routines.Remove(routine);
        }

        /// <summary>Calls the named method with no argument or with one that fits; a throw is logged.</summary>
        internal void Message(string method, object value = null)
        {
            if (!s_methods.TryGetValue((GetType(), method), out List<MethodInfo> found))
            {
                found = new List<MethodInfo>();
                for (Type type = GetType(); type != null; type = type.BaseType)
                    found.AddRange(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == method));
                s_methods[(GetType(), method)] = found;
            }
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] parameters = m.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(value) || parameters.Length == 0 && value == null)
                {
                    try { m.Invoke(this, parameters.Length == 0 ? null : new[] { value }); }
                    catch (TargetInvocationException e) { Debug.Log("Exception: " + e.InnerException); }
                    return;
                }
            }
        }

        private static bool Step(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Debug.Log("Exception: " + e); return false; }
        }
    }
}
