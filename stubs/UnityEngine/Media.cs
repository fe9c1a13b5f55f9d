// Stand-in for Unity's sound, animation, cameras and rendering (AudioClip, AudioSource, Animation, AnimationState,
// MovieTexture, Camera, Renderer, Material, Texture, Texture2D, Light, ParticleSystem, Mesh, MeshFilter).
// Nothing is heard or drawn. Written here from the game's calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        [NonSerialized] float playedAt = float.NaN;

        public bool isPlaying => clip != null && !float.IsNaN(playedAt) && Time.time - playedAt < clip.length;
        public void Play() { playedAt = Time.time; }
        public void Stop() { playedAt = float.NaN; }
        /// <summary>
        /// The volumeScale argument is ignored here, while Unity scales the one-shot's loudness by
        /// it; the clip is only recorded as heard and isPlaying is left unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Host.heard.Add(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.heard.Add(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Host.heard.Add(clip);
    }

    public class AnimationState
    {
        internal string name;
        internal float length;
        public float time;
        public float speed = 1;
        internal bool playing;
    }

    public class Animation : Behaviour, IEnumerable
    {
        [NonSerialized] List<AnimationState> states = new List<AnimationState>();

        public void AddClip(string name, float length) => states.Add(new AnimationState { name = name, length = length });

        internal override void AfterClone(Component original)
        {
            foreach (var s in ((Animation)original).states) AddClip(s.name, s.length);
        }

        public AnimationState this[string name] => states.Find(s => s.name == name);
        public IEnumerator GetEnumerator() => states.GetEnumerator();

        public bool Play(string name)
        {
            var state = this[name];
            if (state == null) return false;
            foreach (var s in states) if (s != state) { s.playing = false; s.time = 0; }
            state.playing = true;
            return true;
        }
        public bool Play() => states.Count > 0 && Play(states[0].name);
        public void Stop(string name) { var s = this[name]; if (s != null) { s.playing = false; s.time = 0; } }
        public void Stop() { foreach (var s in states) { s.playing = false; s.time = 0; } }
        public void Rewind(string name) { var s = this[name]; if (s != null) s.time = 0; }
        /// <summary>
        /// Empty in this stub, while Unity's Sample applies the current state of every playing clip
        /// to the object at once.
        /// </summary>
        public void Sample() { }
        public bool IsPlaying(string name) => this[name]?.playing == true;
        public bool isPlaying => states.Exists(s => s.playing);

        internal void Advance()
        {
            foreach (var s in states)
                if (s.playing)
                {
                    s.time += Time.deltaTime * s.speed;
                    if (s.time >= s.length) s.playing = false;
                }
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        // A blank placeholder: nothing is drawn, so its pixels are not kept.
        public Texture2D(int width, int height) { }
    }

    public class MovieTexture : Texture
    {
        public float duration;
        [NonSerialized] float startedAt = float.NaN;
        public void Play() { startedAt = Time.time; }
        public void Stop() { startedAt = float.NaN; }
        public bool isPlaying => !float.IsNaN(startedAt) && (duration <= 0 || Time.time - startedAt < duration);
    }

    public class Material : Object
    {
        [NonSerialized] internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
        [NonSerialized] internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture;

        internal Material Copy() => new Material
        {
            name = name, mainTexture = mainTexture,
            colors = new Dictionary<string, Color>(colors), offsets = new Dictionary<string, Vector2>(offsets)
        };

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;
        public void SetColor(string property, Color color) => colors[property] = color;
        public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out var v) ? v : new Vector2();
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] sharedMaterials = { new Material() };
        [NonSerialized] bool own;

        Material[] Own()
        {
            if (!own)
            {
                sharedMaterials = Array.ConvertAll(sharedMaterials, m => m?.Copy());
                own = true;
            }
            return sharedMaterials;
        }

        public Material material => Own()[0];
        public Material[] materials
        {
            get => (Material[])Own().Clone();
            set { sharedMaterials = (Material[])value.Clone(); own = true; }
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        public float range = 10;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Clear() { }
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        // As in Unity, the mesh keeps its own copy of the vertices and hands out copies.
        public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];

        public void RecalculateNormals()
        {
            var n = new Vector3[points.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 f = Vector3.Cross(points[b] - points[a], points[c] - points[a]);
                n[a] += f; n[b] += f; n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = Vector3.Normalize(n[i]);
            normals = n;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 60 here, while Unity's Camera.fieldOfView is a settable property that only
        /// starts at 60; both viewport mappings below assume this value.
        /// </summary>
        const float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (var go in Host.SceneObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        var cam = (Camera)go.GetComponent(typeof(Camera));
                        if (cam != null && cam.enabled) return cam;
                    }
                return null;
            }
        }
        public static Camera mainCamera => main;

        float Tan => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float Aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (Math.Abs(l.z) < 1e-6f) return new Vector3(0.5f, 0.5f, 0);
            return new Vector3(0.5f + l.x / (l.z * Tan * Aspect) / 2, 0.5f + l.y / (l.z * Tan) / 2, l.z);
        }

        internal Vector3 ScreenDirection(Vector3 screen)
        {
            float vx = screen.x / Screen.width * 2 - 1, vy = screen.y / Screen.height * 2 - 1;
            return Vector3.Normalize(transform.rotation * new Vector3(vx * Tan * Aspect, vy * Tan, 1));
        }
    }
}
