// Stand-in for Unity's built-in components and assets (UnityEngine): they hold the state that the
// scripts set and read. Nothing is drawn or heard; there is no physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera over a Screen-sized view.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Host.components.OfType<Camera>().FirstOrDefault(c => c && c.isActiveAndEnabled && c.tag == "MainCamera");

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        float HalfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x + HalfWidth) / (2 * HalfWidth) * pixelWidth,
                (p.y - c.y + orthographicSize) / (2 * orthographicSize) * pixelHeight, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x - HalfWidth + s.x / pixelWidth * 2 * HalfWidth,
                c.y - orthographicSize + s.y / pixelHeight * 2 * orthographicSize, c.z + s.z);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> { ["_MainTex"] = Vector2.zero };

        public bool HasProperty(string property) => colors.ContainsKey(property) || offsets.ContainsKey(property);
        public void SetColor(string property, Color color) { colors[property] = color; }
        public Color GetColor(string property) => colors[property];
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
        public Vector2 GetTextureOffset(string property) => offsets[property];
    }

    public class Renderer : Component
    {
        Material shared;

        public bool enabled = true;
        public Material material => shared ??= new Material();
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

        /// <summary>A stable hash of the name (FNV-1a), the same in every run.</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in name)
                    h = (h ^ ch) * 16777619;
                return h;
            }
        }

        public void SetBool(int id, bool value) { bools[id] = value; }
        public bool GetBool(int id) => bools.TryGetValue(id, out bool v) && v;
        public bool GetBool(string name) => GetBool(StringToHash(name));
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays for its clip's length in real time, or until stopped.</summary>
    public class AudioSource : Behaviour
    {
        float startedAt;
        bool playing;

        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying => playing && clip != null && Time.realtimeSinceStartup - startedAt < clip.length;

        public void Play()
        {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = false; }
    }

    public class ParticleSystem : Component
    {
        bool emitting = true;

        public float startLifetime = 5f;

        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;
        Color color = Color.white;

        public void SetAlpha(float value) { alpha = value; }
        public float GetAlpha() => alpha;
        public void SetColor(Color value) { color = value; }
        public Color GetColor() => color;
    }
}
