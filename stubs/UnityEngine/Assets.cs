// Stand-in for the Unity engine's assets: Resources (loaded through the host's asset loader),
// TextAsset, Texture, Texture2D, AudioClip and Material.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        /// <summary>The same object for the same path until it is unloaded; null for an unknown path.</summary>
        public static Object Load(string path)
        {
            if (!s_loaded.TryGetValue(path, out Object asset))
            {
                Engine.loadingAsset = true;
                try { asset = Engine.assets?.Invoke(path); }
                finally { Engine.loadingAsset = false; }
                if (asset != null)
                    s_loaded[path] = asset;
            }
            return asset;
        }

        /// <summary>Nothing counts uses here, so every asset is made again on its next Load.</summary>
        public static void UnloadUnusedAssets() => s_loaded.Clear();

        public static void UnloadAsset(Object asset)
        {
            foreach (string path in s_loaded.Where(p => ReferenceEquals(p.Value, asset)).Select(p => p.Key).ToList())
                s_loaded.Remove(path);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes) { this.bytes = bytes; }

        public byte[] bytes { get; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }
}
