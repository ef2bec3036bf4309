// Stand-in for Unity's sound, animation, particles, rendering and cameras: they keep state only and
// make no sound or picture.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public float time;
        public bool loop;
        bool playing, paused;

        /// <summary>
        /// Stays true until Stop or Pause, even for a clip that does not loop; Unity's turns false
        /// when such a clip ends.
        /// </summary>
        public bool isPlaying { get { return playing && !paused; } }

        public void Play() { playing = true; paused = false; }
        public void PlayOneShot(AudioClip oneShot) { playing = true; paused = false; }
        public void Stop() { playing = paused = false; }
        public void Pause() { paused = playing; }
        public void UnPause() { paused = false; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public bool isPlaying { get; private set; }

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
        public AnimationClip GetClip(string clipName) { return clips.TryGetValue(clipName, out var c) ? c : null; }
        /// <summary>
        /// Returns true and sets isPlaying even when no clip has been added; Unity's Play returns
        /// false when there is nothing to play.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        float stateLength;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { length = stateLength }; }

        /// <summary>Host side: the length the current state reports, as its clip would.</summary>
        public void SetStateLength(float length) { stateLength = length; }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem system;

            public bool loop { get { return system.looping; } set { system.looping = value; } }
            public float duration { get { return system.length; } set { system.length = value; } }
        }

        [SerializeField] bool looping;
        [SerializeField] float length = 5;

        public MainModule main { get { return new MainModule { system = this }; } }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name) { this.name = name; }

        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        Material[] instances;

        /// <summary>Each shared material is instanced once, named as Unity names instances.</summary>
        public Material[] materials
        {
            get
            {
                if (instances == null)
                    instances = sharedMaterials.Select(m => new Material(m) { name = m.name + " (Instance)" }).ToArray();
                return instances;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Only enabled is checked, so a camera on an inactive object can be returned; Unity's
            // skips cameras that are not active.
            get { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
    }
}
