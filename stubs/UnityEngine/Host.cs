// Stand-in for the Unity engine (not rebuilt): the part the host program drives, in place of the
// player and the engine's own loop.
using System;

namespace UnityEngine
{
    public static class Host
    {
        public static int exceptions;

        public static bool quit { get { return Scene.quit; } }

        public static void AddScene(string level, Action builder)
        {
            Scene.builders[level] = builder;
        }

        public static void Load(string level)
        {
            Scene.Load(level);
        }

        public static void Frame()
        {
            Scene.Frame();
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Scene.Frame();
            Input.held.Remove(key);
        }

        public static void Stick(float x, float z)
        {
            Input.horizontal = x;
            Input.vertical = z;
        }

        public static void Prefab(GameObject g)
        {
            g.inScene = false;
            Scene.objects.Remove(g);
            foreach (Transform child in g.transform.children)
                Prefab(child.gameObject);
        }

        public static void KeepPrefs(string path)
        {
            PlayerPrefs.Keep(path);
        }
    }
}
