// Stand-in for the Unity engine (not rebuilt): objects, components and hierarchy copies, just as far
// as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None, HideAndDontSave }
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is thrown away and AddComponent never reads this attribute, so, unlike Unity,
        /// the required component is not added automatically.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (!original)
                throw new ArgumentException("The thing you want to instantiate is null.");
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            GameObject copy = Scene.Copy(source, position, rotation);
            if (original is GameObject)
                return copy;
            return copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
                Scene.ScheduleDestroy(obj, t);
        }

        /// <summary>
        /// Only each object's own active flag is tested, so components under an inactive parent are
        /// still returned, where Unity skips objects not active in the hierarchy.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in Scene.objects)
                if (g.activeSelf)
                    foreach (Component c in g.components)
                        if (type.IsInstanceOfType(c))
                            found.Add(c);
            return found.ToArray();
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
                Scene.DestroyNow(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool inScene;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            components.Add(new Transform());
            components[0].gameObject = this;
            inScene = true;
            Scene.objects.Add(this);
            foreach (Type type in types)
                AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }

        public bool active
        {
            get { return activeSelf; }
            set
            {
                if (value == activeSelf)
                    return;
                activeSelf = value;
                if (inScene && !Scene.loading)
                    Scene.SendToAll(this, value ? "OnEnable" : "OnDisable");
                if (!value)
                    Coroutines.StopAll(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.SetActiveRecursively(state);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeSelf && !Scene.loading)
                Scene.Send(c, "OnEnable");
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>
        /// No active flag is checked, so components on inactive objects are returned too, which
        /// Unity's GetComponentInChildren does not do.
        /// </summary>
        public Component GetComponentInChildren(Type type)
        {
            Component c = GetComponent(type);
            if (c)
                return c;
            foreach (Transform child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c)
                    return c;
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// A message with no receiver is only passed to Debug.Log, where Unity by default reports
        /// it as an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    received |= Scene.Send(c, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name)
        {
            if (name.StartsWith("/") || name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Scene.objects)
                {
                    if (root.transform.parent != null || root.name != parts[0] || !root.activeSelf)
                        continue;
                    Transform at = root.transform;
                    for (int i = 1; at != null && i < parts.Length; i++)
                        at = at.children.Find(t => t.name == parts[i] && t.gameObject.activeSelf);
                    if (at != null)
                        return at.gameObject;
                }
                return null;
            }
            return Scene.objects.Find(g => g.name == name && g.activeSelf);
        }

        /// <summary>
        /// An undefined tag simply yields null here, while Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Scene.objects.Find(g => g.tag == tag && g.activeSelf);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public GUIText guiText { get { return gameObject.guiText; } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponentInChildren(Type type)
        {
            return gameObject.GetComponentInChildren(type);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTr; }
            // World position and rotation are kept across reparenting, but localScale is left
            // unchanged rather than adjusted as Unity does.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTr != null)
                    parentTr.children.Remove(this);
                parentTr = value;
                if (value != null)
                    value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentTr == null ? this : parentTr.root; } }

        public Vector3 position
        {
            // Parent scale is ignored, so under a scaled parent the world position differs from
            // Unity's.
            get { return parentTr == null ? localPos : parentTr.position + parentTr.rotation * localPos; }
            set { localPos = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * (value - parentTr.position); }
        }

        public Quaternion rotation
        {
            get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
            set { localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }

        internal void CopyLocal(Transform from)
        {
            localPos = from.localPos;
            localRot = from.localRot;
            localScale = from.localScale;
        }
    }
}
