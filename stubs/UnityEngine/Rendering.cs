// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Plain data classes imitating Unity's texture, sprite, camera, audio, physics and
    /// asset-bundle types; most members only store values, while drawing, pixel reads and canvas
    /// updates do nothing.
    /// </summary>
    public enum TextureFormat { Alpha8 = 1, ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public partial class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }
        public string text
        {
            get
            {
                var b = m_Bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0; // skip a UTF-8 BOM
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }
        public override string ToString() => text;
    }

    public partial class Texture : Object
    {
        internal int m_Width, m_Height;
        public int width => m_Width;
        public int height => m_Height;
    }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        /// <summary>
        /// The format and mip-chain arguments are ignored in this stub, unlike Unity, which creates
        /// the texture in the given format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Copies no pixels in this stub, unlike Unity, which reads them from the active render
        /// target; Apply uploads nothing either.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
    }

    public partial class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer);
        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.m_Destroyed = true; }
        public bool IsCreated() => !m_Destroyed;
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        /// <summary>
        /// The pivot is dropped in this stub, unlike Unity, where Sprite.pivot keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) => Create(texture, rect, pivot, pixelsPerUnit);
    }

    public partial class Material : Object
    {
        readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        public void SetVector(string name, Vector4 value) => m_Vectors[name] = value;
    }

    public partial class AudioClip : Object { }

    public partial class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }
    public partial class MeshRenderer : Renderer { }
    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public partial class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public float depth { get; set; }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which renders into targetTexture or the
        /// screen.
        /// </summary>
        public void Render() { }
    }

    public partial class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which rebuilds pending canvas layouts.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public partial class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;

        public partial struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            [Obsolete("Please use Particle.remainingLifetime instead. (UnityUpgradable) -> UnityEngine.ParticleSystem/Particle.remainingLifetime")]
            public float lifetime { get => remainingLifetime; set => remainingLifetime = value; }
            public float startLifetime { get; set; }
        }
    }

    public partial class Collider2D : Behaviour { }
    public partial class Collision2D
    {
        public Collider2D collider { get; set; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }
    public partial class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    // Records what it plays, for tests.
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> Played = new List<AudioClip>(); // stand-in only
        public void Play() { isPlaying = clip != null; if (clip != null) Played.Add(clip); }
        public void PlayOneShot(AudioClip clip) { if (clip != null) Played.Add(clip); }
        public void Stop() => isPlaying = false;
    }

    // No bundles are built for the stand-in: a bundle loads when its file exists, and holds what the file holds (AssetBundle.cs).
    public partial class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path), m_Path = path } : null;
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var req = new AssetBundleCreateRequest();
            EngineCore.NextFrame.Add(() => { req.m_Bundle = LoadFromFile(path); req.Complete(); });
            return req;
        }
    }
    public partial class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        public AssetBundle assetBundle => m_Bundle;
    }
    public partial class AssetBundleRequest : AsyncOperation { }
}
