// Stand-in for Unity's rendering types: Texture2D, Sprite, Material, Shader, Mesh, Renderer, Camera, Canvas ... (no engine; see README). Nothing is drawn: state only.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5
    }

    public enum FilterMode
    {
        Point, Bilinear, Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat, Clamp
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace
    }

    public enum CameraClearFlags
    {
        Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        int w, h;

        internal Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        public override int width
        {
            get { return w; }
        }

        public override int height
        {
            get { return h; }
        }

        public bool Resize(int width, int height)
        {
            w = Math.Max(width, 0);
            h = Math.Max(height, 0);
            pixels = new Color[w * h];
            return true;
        }

        /// <summary>
        /// Coordinates outside the texture are always clamped in this stub, whatever wrapMode says;
        /// Unity clamps or repeats them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            return w == 0 || h == 0 ? Color.clear : pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h)
            {
                pixels[y * w + x] = color;
            }
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, w, h, colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        /// <summary>
        /// Does nothing in this stub, because the pixels only live in the managed array; Unity
        /// uploads the changed pixels to the GPU here.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Does nothing in this stub, so format stays as it was; Unity compresses the texture and
        /// changes its format.
        /// </summary>
        public void Compress(bool highQuality)
        {
        }

        /// <summary>
        /// Fills the target block with Color.clear in this stub; Unity copies the pixels from the
        /// screen or from the active render texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int j = 0; j < (int)source.height; j++)
            {
                for (int i = 0; i < (int)source.width; i++)
                {
                    SetPixel(destX + i, destY + j, Color.clear);
                }
            }
        }

        /// <summary>
        /// In this stub only a PNG header is read, for width and height, and the resized texture is
        /// left all clear. Other or broken data leaves the size as it was and still returns true,
        /// while Unity decodes PNG or JPG pixels and returns false on data it cannot load.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[12] == (byte)'I')
            {
                Resize(BigEndian(data, 16), BigEndian(data, 20));
            }
            return true;
        }

        static int BigEndian(byte[] d, int at)
        {
            return d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3];
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
            {
                raw.WriteTo(zs);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new byte[13];
            Put(ihdr, 0, w);
            Put(ihdr, 4, h);
            ihdr[8] = 8;
            ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            Put(b, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                b[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            Put(b, data.Length + 8, (int)~crc);
            s.Write(b, 0, b.Length);
        }

        /// <summary>
        /// A texture that does not fit within maximumAtlasSize keeps its full size in this stub,
        /// and the pixels beyond the atlas are dropped by SetPixel; Unity scales textures down
        /// until they fit.
        /// </summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            int size = 1;
            Vector2[] at = null;
            while (size <= maximumAtlasSize)
            {
                at = Place(textures, padding, size);
                if (at != null)
                {
                    break;
                }
                size *= 2;
            }
            size = Math.Min(size, maximumAtlasSize);
            at = at ?? Place(textures, padding, int.MaxValue / 4);
            Resize(size, size);
            var rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                var t = textures[i];
                SetPixels((int)at[i].x, (int)at[i].y, t.w, t.h, t.pixels);
                rects[i] = new Rect(at[i].x / size, at[i].y / size, (float)t.w / size, (float)t.h / size);
            }
            return rects;
        }

        static Vector2[] Place(Texture2D[] textures, int padding, int size)
        {
            var at = new Vector2[textures.Length];
            int x = 0, y = 0, row = 0;
            foreach (var i in Enumerable.Range(0, textures.Length).OrderByDescending(i => textures[i].h))
            {
                var t = textures[i];
                if (x + t.w > size)
                {
                    x = 0;
                    y += row + padding;
                    row = 0;
                }
                if (t.w > size || y + t.h > size)
                {
                    return null;
                }
                at[i] = new Vector2(x, y);
                x += t.w + padding;
                row = Math.Max(row, t.h);
            }
            return at;
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() : this(256, 256, 0)
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public static RenderTexture active { get; set; }
    }

    public sealed class Sprite : Object
    {
        internal Sprite()
        {
            texture = new Texture2D(2, 2);
            rect = new Rect(0f, 0f, 2f, 2f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        /// <summary>
        /// Pivot and pixelsPerUnit are ignored in this stub; Unity stores both and uses them for
        /// the sprite's size and anchor.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
    }

    public sealed class Shader : Object
    {
        internal Shader()
        {
        }

        /// <summary>
        /// Any name gives a new shader in this stub; Unity returns null when no shader has that
        /// name.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            props = new Dictionary<string, object>(source.props);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        T Get<T>(string name, T otherwise)
        {
            object v;
            return props.TryGetValue(name, out v) && v is T ? (T)v : otherwise;
        }

        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
    }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// These are plain public arrays here, so a caller that changes an element changes the mesh
        /// itself; Unity's mesh properties return copies, and changes only take effect once the
        /// array is assigned back.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Vector2[] uv1 = new Vector2[0];
        public int[] triangles = new int[0];
        public Bounds bounds;

        public void RecalculateBounds()
        {
            bounds = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero);
            foreach (var v in vertices)
            {
                bounds.Encapsulate(v);
            }
        }

        public void RecalculateNormals()
        {
            var n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                var f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                n[a] += f;
                n[b] += f;
                n[c] += f;
            }
            normals = n.Select(v => v.normalized).ToArray();
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// Here this returns the shared mesh itself; Unity gives the filter its own copy of a
        /// shared mesh on first access, so that changes do not reach other users of that mesh.
        /// </summary>
        public Mesh mesh
        {
            get { return sharedMesh ?? (sharedMesh = new Mesh()); }
            set { sharedMesh = value; }
        }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool own;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
        public bool useLightProbes { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; }
        public int sortingOrder { get; set; }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); own = false; }
        }

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] materials
        {
            get
            {
                if (!own)
                {
                    shared = shared.Select(m => m == null ? null : new Material(m)).ToArray();
                    own = true;
                }
                return (Material[])shared.Clone();
            }
            set { sharedMaterials = value; own = true; }
        }

        public Material material
        {
            get { var m = materials; return m.Length > 0 ? m[0] : null; }
            set { materials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class Camera : Behaviour
    {
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public float farClipPlane { get; set; } = 1000f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Matrix4x4 projectionMatrix { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }

        public bool isOrthoGraphic
        {
            get { return orthographic; }
            set { orthographic = value; }
        }

        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        public static Camera[] allCameras
        {
            get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); }
        }

        public float pixelWidth { get { return rect.width * (targetTexture != null ? targetTexture.width : Screen.width); } }
        public float pixelHeight { get { return rect.height * (targetTexture != null ? targetTexture.height : Screen.height); } }
        public float aspect { get { return pixelHeight == 0f ? 1f : pixelWidth / pixelHeight; } }

        /// <summary>
        /// Draws nothing in this stub, and targetTexture is left as it was; Unity renders the
        /// camera's view here.
        /// </summary>
        public void Render()
        {
        }

        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * z;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float hh = HalfHeight(l.z);
            return hh == 0f ? new Vector3(0.5f, 0.5f, l.z) : new Vector3(l.x / (hh * aspect * 2f) + 0.5f, l.y / (hh * 2f) + 0.5f, l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float vx = (s.x - rect.x * Screen.width) / pixelWidth - 0.5f, vy = (s.y - rect.y * Screen.height) / pixelHeight - 0.5f;
            float hh = HalfHeight(s.z);
            return transform.position + transform.rotation * new Vector3(vx * 2f * hh * aspect, vy * 2f * hh, s.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            var a = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            var b = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1f));
            return new Ray(a, b - a);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        public bool isMask { get; set; }
    }

    public sealed class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class Font : Object
    {
    }
}
