// Stand-in for the Unity engine's player loop, for the host: the scene's objects, the frame step
// (Start, Update, invokes and coroutines, LateUpdate, then destroys and scene loads), the host's
// scene builders and asset loader, and key presses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds the scene of that name into the empty scene; Application.LoadLevel calls it.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Makes the asset at a Resources path, or null; objects made here are not in the scene.</summary>
        public static Func<string, Object> assets;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool loadingAsset;
        internal static double now;
        internal static string nextLevel;

        /// <summary>The key counts as pressed during the next frame.</summary>
        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>The scene's objects that are active, parents before their children.</summary>
        public static IEnumerable<GameObject> Active() => Active(roots);

        private static IEnumerable<GameObject> Active(List<Transform> level)
        {
            foreach (Transform t in level.ToList().Where(t => t.gameObject.activeSelf))
            {
                yield return t.gameObject;
                foreach (GameObject child in Active(t.children))
                    yield return child;
            }
        }

        /// <summary>Runs one frame; true when it ended by loading a scene.</summary>
        public static bool Frame()
        {
            now += Time.deltaTime;
            List<MonoBehaviour> live = Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour script in live.Where(b => !b.started))
            {
                script.started = true;
                script.Message("Start");
            }
            live.ForEach(b => b.Message("Update"));
            live.ForEach(b => b.Tick());
            live.ForEach(b => b.Message("LateUpdate"));
            keys.Clear();
            doomed.ToList().ForEach(Kill);
            doomed.Clear();
            if (nextLevel == null)
                return false;
            Application.loadedLevelName = nextLevel;
            nextLevel = null;
            roots.Where(t => !t.gameObject.keep).ToList().ForEach(t => Kill(t.gameObject));
            scenes[Application.loadedLevelName]();
            return true;
        }

        /// <summary>Calls Awake once on each script of an active scene object and its children.</summary>
        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy)
                return;
            foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                script.Message("Awake");
            }
            foreach (Transform child in g.transform)
                Wake(child.gameObject);
        }

        private static void Kill(Object o)
        {
            if (o is Component c)
                c.gameObject.components.Remove(c);
            else if (o is GameObject g)
            {
                (g.transform.parent != null ? g.transform.parent.children : roots).Remove(g.transform);
                Bury(g);
            }
            o.destroyed = true;
        }

        private static void Bury(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ForEach(t => Bury(t.gameObject));
        }
    }
}
