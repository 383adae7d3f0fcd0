// Stand-in for the Unity engine (not rebuilt): the scene, its frame loop, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static bool loading;
        internal static string pendingLevel;
        internal static bool quit;
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<double, Object>> timedDestroys = new List<KeyValuePair<double, Object>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1)
                        m = candidate;
            methods[key] = m;
            return m;
        }

        internal static bool Send(Component c, string method, object arg = null)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.destroyed)
                return false;
            MethodInfo m = Find(c.GetType(), method);
            if (m == null)
                return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg == null || ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, ps[0].ParameterType) };
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator)
                    mb.StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Host.exceptions++;
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }

        internal static void SendToAll(GameObject g, string method, object arg = null)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour && ((Behaviour)c).enabled)
                    Send(c, method, arg);
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform child in g.transform.children)
                Collect(child.gameObject, into);
        }

        internal static GameObject Copy(GameObject source, Vector3 position, Quaternion rotation)
        {
            List<GameObject> originals = new List<GameObject>();
            Collect(source, originals);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            foreach (GameObject g in originals)
            {
                GameObject copy = new GameObject(g == source ? g.name + "(Clone)" : g.name);
                copy.tag = g.tag;
                copy.layer = g.layer;
                copy.activeSelf = g.activeSelf;
                map[g] = copy;
                map[g.transform] = copy.transform;
                foreach (Component c in g.components)
                    if (!(c is Transform))
                    {
                        Component n = (Component)Activator.CreateInstance(c.GetType());
                        n.gameObject = copy;
                        copy.components.Add(n);
                        map[c] = n;
                    }
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component))
                    continue;
                // Only public instance fields reach the copy, and any value other than an engine
                // object, an array or a material is shared with the source; Unity also copies
                // private fields marked SerializeField and gives the copy its own lists and
                // serializable objects.
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
                Transform t = pair.Key as Transform;
                if (t != null)
                {
                    Transform n = (Transform)pair.Value;
                    if (t.parentTr != null && t != source.transform)
                    {
                        n.parentTr = (Transform)map[t.parentTr];
                        n.parentTr.children.Add(n);
                    }
                    n.CopyLocal(t);
                }
            }
            GameObject root = (GameObject)map[source];
            root.transform.position = position;
            root.transform.rotation = rotation;
            if (!loading)
                foreach (GameObject g in originals)
                    if (g.activeSelf)
                        SendToAll((GameObject)map[g], "OnEnable");
            return root;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null)
                return map.ContainsKey(o) ? map[o] : o;
            if (value is Material)
                return new Material((Material)value);
            Array array = value as Array;
            if (array != null)
            {
                Array n = (Array)array.Clone();
                for (int i = 0; i < n.Length; i++)
                    n.SetValue(CopyValue(n.GetValue(i), map), i);
                return n;
            }
            return value;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t <= 0)
                destroyQueue.Add(obj);
            else
                timedDestroys.Add(new KeyValuePair<double, Object>(Time.clock + t, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            Component c = obj as Component;
            if (c != null)
            {
                // A destroyed component gets no OnDisable or OnDestroy here, and a destroyed
                // object gets OnDisable only, whereas Unity sends OnDestroy in both cases.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Coroutines.StopAll(c);
                return;
            }
            GameObject g = (GameObject)obj;
            if (g.activeSelf && g.inScene)
                SendToAll(g, "OnDisable");
            foreach (Transform child in g.transform.children.ToArray())
                DestroyNow(child.gameObject);
            Coroutines.StopAll(g);
            g.destroyed = true;
            foreach (Component each in g.components)
                each.destroyed = true;
            if (g.transform.parentTr != null)
                g.transform.parentTr.children.Remove(g.transform);
            objects.Remove(g);
        }

        internal static void Frame()
        {
            Time.Advance();
            List<GameObject> snapshot = new List<GameObject>(objects);
            foreach (GameObject g in snapshot)
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.started && mb.enabled && g.activeSelf && !g.destroyed)
                    {
                        mb.started = true;
                        Send(mb, "Start");
                    }
                }
            // Physics steps once per frame here, after the Start calls and before Update, whereas
            // Unity steps it at a fixed timestep, zero or more times in one frame.
            Physics.Step();
            foreach (GameObject g in snapshot)
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.started && mb.enabled && g.activeSelf && !g.destroyed)
                        Send(mb, "Update");
                }
            Coroutines.Tick();
            for (int i = timedDestroys.Count - 1; i >= 0; i--)
                if (timedDestroys[i].Key <= Time.clock)
                {
                    destroyQueue.Add(timedDestroys[i].Value);
                    timedDestroys.RemoveAt(i);
                }
            foreach (Object o in destroyQueue.ToArray())
                DestroyNow(o);
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
        }

        internal static void Load(string level)
        {
            Action builder;
            if (!builders.TryGetValue(level, out builder))
            {
                Debug.Log("No scene named " + level);
                return;
            }
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parentTr == null)
                    DestroyNow(g);
            objects.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            Coroutines.Clear();
            Physics.Clear();
            Time.levelStart = Time.clock;
            Application.loadedLevelName = level;
            loading = true;
            try
            {
                builder();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject g in objects.ToArray())
                if (g.activeSelf)
                    SendToAll(g, "OnEnable");
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeTime;
        internal int wakeFrame;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            if (Step(co))
                running.Add(co);
            return co;
        }

        static bool Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Host.exceptions++;
                Console.Error.WriteLine(e);
                return false;
            }
            // Anything yielded other than WaitForSeconds, a Coroutine included, resumes the
            // routine one frame later; Unity waits for a yielded Coroutine to finish.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.wakeTime = wait != null ? Time.clock + wait.seconds : 0;
            co.wakeFrame = Time.frameCount + 1;
            return true;
        }

        internal static void Tick()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (!running.Contains(co) || Time.frameCount < co.wakeFrame || Time.clock < co.wakeTime - 1e-6)
                    continue;
                if (!Step(co))
                    running.Remove(co);
            }
        }

        internal static void StopAll(Object owner)
        {
            running.RemoveAll(co => co.owner == owner || co.owner.gameObject == owner);
        }

        internal static void Clear()
        {
            running.Clear();
        }
    }
}
