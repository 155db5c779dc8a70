// Stand-in for the Unity engine's Object and GameObject: names, the destroyed-equals-null check,
// Instantiate, Destroy, DontDestroyOnLoad, components and Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

        /// <summary>
        /// Copies a GameObject with its children and components; public fields are copied, and those
        /// that point inside the original point at the copy. Other objects are copied member by member.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // A component is only copied member by member and attached to nothing, unlike Unity,
            // which copies the whole GameObject the component sits on and returns the copy's
            // component.
            if (!(original is GameObject source))
                return (Object)original.MemberwiseClone();
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CopyTree(map);
            copy.name = source.name + "(Clone)";
            // Only public fields carry over: private [SerializeField] fields keep their defaults,
            // and public fields holding a List or other class keep what the new component made,
            // unlike Unity, which copies every serialized field.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Object o)
                        field.SetValue(pair.Value, map.TryGetValue(o, out Object inCopy) ? inCopy : o);
                    else if (value is Array array)
                        field.SetValue(pair.Value, array.Clone());
                    else if (value is string || field.FieldType.IsValueType)
                        field.SetValue(pair.Value, value);
                }
            Engine.Wake(copy);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene = !Engine.loadingAsset;
        internal bool keep;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
                Engine.roots.Add(transform);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = activeInHierarchy ? GetComponent<T>() : default;
            foreach (Transform child in transform)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>Calls the named method, private or public, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped quietly, where Unity's SendMessage by default
            // logs an error.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.Message(methodName, value);
        }

        /// <summary>Finds an active object by name, or by a path such as "a/b/c" up its parents.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Engine.Active().FirstOrDefault(g =>
            {
                Transform t = g.transform;
                for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != path[i])
                        return false;
                return true;
            });
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                var twin = (Component)Activator.CreateInstance(c.GetType());
                twin.gameObject = copy;
                copy.components.Add(twin);
                map[c] = twin;
            }
            foreach (Transform child in transform)
                child.gameObject.CopyTree(map).transform.parent = copy.transform;
            return copy;
        }
    }
}
