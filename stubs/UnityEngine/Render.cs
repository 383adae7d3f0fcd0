// Stand-in for the Unity engine (not rebuilt): cameras, renderers, animation, sound and on-screen
// text. Nothing is drawn or played; each keeps the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default, Once, Loop }

    public class Camera : Behaviour
    {
        public float pixelWidth = 480;
        public float pixelHeight = 320;
        public float nearClipPlane = 0.3f;
        public float orthographicSize = 5;

        float Scale { get { return pixelHeight / (2 * orthographicSize); } }

        /// <summary>
        /// Always orthographic with no perspective divide, whereas a Unity camera projects in
        /// perspective unless set orthographic.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(pixelWidth / 2 + local.x * Scale, pixelHeight / 2 + local.y * Scale, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x - pixelWidth / 2) / Scale, (position.y - pixelHeight / 2) / Scale, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Material
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class AnimationState
    {
        public WrapMode wrapMode;
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                    states[name] = new AnimationState();
                return states[name];
            }
        }

        public void CrossFade(string animation)
        {
            playing = animation;
        }

        public void Stop()
        {
            playing = null;
        }

        /// <summary>
        /// Stays true until Stop or another CrossFade; Unity returns false once a non-looping clip
        /// ends.
        /// </summary>
        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true until Stop; Unity clears it when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Vector2 pixelOffset;
    }

    public class GUISkin : Object { }
}
