// Stand-in for Unity's built-in components and assets: renderers and materials, Rigidbody, colliders,
// audio, Animator, Canvas and Camera. No rendering, physics engine or sound output.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Cubemap : Texture { }
    public class Sprite : Object { }

    public class Material : Object {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material() { }

        public Material(Material source) {
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => properties.TryGetValue("_MainTex_ST", out object v) ? (Vector2)v : Vector2.zero; set => properties["_MainTex_ST"] = value; }

        public void SetTexture(string name, Texture value) => properties[name] = value;
        public Texture GetTexture(string name) => properties.TryGetValue(name, out object v) ? (Texture)v : null;
        public void SetColor(string name, Color value) => properties[name] = value;
        public Color GetColor(string name) => properties.TryGetValue(name, out object v) ? (Color)v : Color.white;
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] private bool ownsMaterial;

        /// <summary>
        /// The first read gives this renderer its own copy of sharedMaterial.
        /// </summary>
        public Material material {
            get {
                if (!ownsMaterial) {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
            set {
                sharedMaterial = value;
                ownsMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer {
        private readonly Vector3[] positions = new Vector3[3];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Collider : Component {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    /// <summary>
    /// Forces added during a step move a non-kinematic body at the end of that step.
    /// </summary>
    public class Rigidbody : Component {
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 velocity;
        [NonSerialized] private Vector3 force;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 f) => force = force + f;

        internal void Step(float deltaTime) {
            if (!isKinematic) {
                velocity = velocity + force / mass * deltaTime;
                transform.position = transform.position + velocity * deltaTime;
            }
            force = Vector3.zero;
        }
    }

    public class AudioClip : Object {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays nothing, but isPlaying stays true for the clip's length of game time. Play after Pause
    /// resumes what was left; setting the clip stops it, as in Unity.
    /// </summary>
    public class AudioSource : Behaviour {
        private AudioClip playedClip;
        public float volume = 1f;
        [NonSerialized] private float endTime = -1f;
        [NonSerialized] private float pausedTimeLeft;

        public AudioClip clip { get => playedClip; set { playedClip = value; Stop(); } }

        public bool isPlaying => clip != null && Time.time < endTime;

        public void Play() {
            endTime = clip == null ? -1f : Time.time + (pausedTimeLeft > 0f ? pausedTimeLeft : clip.length);
            pausedTimeLeft = 0f;
        }

        public void Stop() {
            endTime = -1f;
            pausedTimeLeft = 0f;
        }

        public void Pause() {
            if (isPlaying) pausedTimeLeft = endTime - Time.time;
            endTime = -1f;
        }
    }

    public class Animator : Behaviour {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour {
        public Camera worldCamera;
    }

    public static class RenderSettings {
        public static Texture customReflection { get; set; }
    }
}
