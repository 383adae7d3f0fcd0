// Stand-in for the Unity engine (not rebuilt): simulated time, level loading, saved settings, input
// and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum KeyCode { None, Escape }

    public static class Time
    {
        internal const double frame = 1.0 / 30;
        internal static double clock;
        internal static double levelStart;
        static int frames;
        public static float timeScale = 1;

        /// <summary>
        /// Here this is always a thirtieth of a second times timeScale, whereas Unity measures the
        /// real length of the last frame.
        /// </summary>
        public static float deltaTime { get { return (float)(frame * timeScale); } }
        public static float timeSinceLevelLoad { get { return (float)(clock - levelStart); } }
        public static int frameCount { get { return frames; } }
        /// <summary>
        /// Derived from the frame count at a thirtieth of a second per frame, so unlike Unity's it
        /// is not real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)(frames * frame); } }

        internal static void Advance()
        {
            frames++;
            clock += frame * timeScale;
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(string name)
        {
            Scene.pendingLevel = name;
        }

        public static void Quit()
        {
            Scene.quit = true;
        }

        /// <summary>
        /// Only prints the address, where Unity would open it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Keep(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                        values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
        }

        public static string GetString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            if (file == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static float horizontal;
        internal static float vertical;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
