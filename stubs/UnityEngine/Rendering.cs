// Stand-in for the Unity engine (UnityEngine): rendering, text, audio, animation and particles are placeholders that
// keep what they are given and draw nothing. TextMesh and GUIText keep their text for the host's screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material _material;
        public bool enabled = true;
        public bool castShadows, receiveShadows;
        /// <summary>
        /// Tied to enabled here, unlike Unity, where it is true only while some camera sees the
        /// renderer.
        /// </summary>
        public bool isVisible { get { return enabled; } }
        public Material material { get { if (_material == null) _material = new Material((Shader)null); return _material; } set { _material = value; } }
        /// <summary>
        /// Holds just one material: the getter wraps it in a one-element array and the setter keeps
        /// only the first element, unlike Unity, which keeps one per submesh. sharedMaterials is
        /// this same material too.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) _material = value[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        /// <summary>The world bounds of the object's mesh, where it has one; else a unit box at its scale.</summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter f = GetComponent<MeshFilter>();
                return f == null ? new Bounds(transform.position, transform.lossyScale) : Collider.World(transform, f.mesh.bounds.center, f.mesh.bounds.size);
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time; }
    public class ParticleRenderer : Renderer { public float lengthScale; }

    public class Material : Object
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000;
        public Material(Shader s) { shader = s; }
        public Material(Material m) { shader = m.shader; color = m.color; mainTexture = m.mainTexture; renderQueue = m.renderQueue; foreach (var p in m._props) _props[p.Key] = p.Value; }
        internal Material() { }
        internal Material Copy() { Material m = new Material(this); m.name = name; return m; }
        public void SetColor(string n, Color c) { _props[n] = c; if (n == "_Color") color = c; }
        public Color GetColor(string n) { return _props.TryGetValue(n, out object v) ? (Color)v : color; }
        public void SetFloat(string n, float f) { _props[n] = f; }
        public float GetFloat(string n) { return _props.TryGetValue(n, out object v) ? (float)v : 0f; }
        public void SetTexture(string n, Texture t) { _props[n] = t; }
        public Texture GetTexture(string n) { return _props.TryGetValue(n, out object v) ? (Texture)v : n == "_MainTex" ? mainTexture : null; }
        /// <summary>
        /// Always true here, unlike Unity, which gives false for a property the shader lacks.
        /// </summary>
        public bool HasProperty(string n) { return true; }
        public bool SetPass(int pass) { return true; }
    }

    public class Shader : Object
    {
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        /// <summary>
        /// Always returns a new shader under the asked name, unlike Unity, which gives null for a
        /// shader it can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 16;
        public virtual int height { get; set; } = 16;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int w, int h) { width = w; height = h; }
        public void ReadPixels(Rect r, int x, int y) { }
        public void Apply() { }
    }
    public class RenderTexture : Texture
    {
        public RenderTexture() { }
        public RenderTexture(int w, int h, int depth) { width = w; height = h; }
        public static RenderTexture active { get; set; }
    }
    public class Cubemap : Texture { }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// A new mesh claims 24 vertices and a unit bounds box here, unlike Unity, where a new mesh
        /// is empty.
        /// </summary>
        public int vertexCount { get; set; } = 24;
        public int subMeshCount { get; set; } = 1;
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }
    public class MeshFilter : Component
    {
        Mesh _mesh;
        public Mesh mesh { get { if (_mesh == null) _mesh = new Mesh(); return _mesh; } set { _mesh = value; } }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public static class GL
    {
        public const int TRIANGLES = 4;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float l, float r, float b, float t) { }
        public static void Color(Color c) { }
        public static void Begin(int mode) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void End() { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public sealed class TextMesh : Component
    {
        public string text = "";
        public TextAnchor anchor;
        public int fontSize;
        public float characterSize = 1f;
        public Color color = Color.white;
    }
    public class GUIElement : Behaviour { }
    public sealed class GUIText : GUIElement
    {
        public string text = "";
        public Material material;
        public Vector2 pixelOffset;
    }

    public class GUIStyleState { public Color textColor { get; set; } public Texture2D background { get; set; } }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize { get; set; }
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
    }

    /// <summary>Immediate GUI: what OnGUI draws is kept for the frame (screen coordinates, y from the top).</summary>
    public static class GUI
    {
        internal static readonly List<KeyValuePair<Vector2, string>> _drawn = new List<KeyValuePair<Vector2, string>>();
        internal static void BeginFrame() { _drawn.Clear(); }
        static void Keep(Rect r, string text) { _drawn.Add(new KeyValuePair<Vector2, string>(new Vector2(r.x, r.y), text)); }
        public static string TextArea(Rect r, string text) { Keep(r, text); return text; }
        public static string TextArea(Rect r, string text, GUIStyle style) { Keep(r, text); return text; }
    }

    public class TextAsset : Object
    {
        readonly string _text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { _text = text; }
        public string text { get { return _text; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(_text); } }
    }

    public sealed class AudioClip : Object { public float length { get; set; } = 1f; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool _playing;
        public bool isPlaying { get { return _playing; } }
        /// <summary>
        /// isPlaying then stays true until Stop, unlike Unity, where it turns false when a clip
        /// that doesn't loop ends.
        /// </summary>
        public void Play() { _playing = clip != null; }
        public void Stop() { _playing = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float v) { }
    }

    public class AnimationClip : Object { public float length = 1f; }
    /// <summary>Plays nothing; isPlaying stays true for the clip's length.</summary>
    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public float length;
        float _until = -1;
        public bool isPlaying { get { return Time.time < _until; } }
        float Length(string name) { return clip != null ? clip.length : length; }
        public bool Play() { return Play(clip != null ? clip.name : ""); }
        public bool Play(string name) { float l = Length(name); _until = l > 0 ? Time.time + l : -1; return l > 0; }
        public void Stop() { _until = -1; }
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
        public Color color { get; set; }
        public float size { get; set; }
    }
    public class ParticleSystem : Component
    {
        public struct Particle { public Vector3 position; }
        bool _playing = true;
        public float emissionRate;
        public bool isPlaying { get { return _playing; } }
        public void Play() { _playing = true; }
        public void Stop() { _playing = false; }
        /// <summary>
        /// Always returns 0 and fills nothing, unlike Unity, which copies the live particles.
        /// </summary>
        public int GetParticles(Particle[] ps) { return 0; }
    }
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public UnityEngine.Particle[] particles { get; set; } = new UnityEngine.Particle[0];
    }
    public class ParticleAnimator : Component { public float sizeGrow; public bool autodestruct; }
}
