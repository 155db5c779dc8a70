// Stand-in for the Unity engine's player services: Application, Screen, Time, Input, Debug,
// PlayerPrefs (kept in a file beside the saved database) and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum KeyCode { None, Space, Escape }

    public static class Application
    {
        private static string s_dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "navalbattle");

        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The save folder; it is made when first asked for.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(s_dataPath).FullName;
            set => s_dataPath = value;
        }

        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.nextLevel = name;

        /// <summary>
        /// Only logs the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step, so fifty frames make a second, where Unity measures each real frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Debug
    {
        public static Action<string> output = Console.WriteLine;

        public static void Log(object message) => output(message?.ToString());
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> s_values;
        private static string s_file;

        public static int GetInt(string key) => Values().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // Every SetInt rewrites the whole file at once, where Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllLines(s_file, s_values.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>Reads the file again whenever the save folder has changed.</summary>
        private static Dictionary<string, int> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "prefs.txt");
            if (file != s_file)
            {
                s_file = file;
                s_values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return s_values;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }
}
