// Stand-in for Unity's rendering types (UnityEngine): own code. Renderers report bounds from their sprites; textures
// hold pixel buffers; GL draws its quads as filled rectangles into the active render texture.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
        private Material m_Material;

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return base.bounds;
                }
                // Rotation is not applied here, unlike Unity, whose renderer bounds enclose the
                // rotated sprite in world space.
                Vector3 scale = transform.lossyScale, pos = transform.position;
                Bounds b = sprite.bounds;
                Vector3 centre = new Vector3(pos.x + b.center.x * scale.x, pos.y + b.center.y * scale.y, pos.z);
                return new Bounds(centre, new Vector3(Math.Abs(b.size.x * scale.x), Math.Abs(b.size.y * scale.y), 0));
            }
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // Local bounds in world units, around the pivot (a null texture makes a blank sprite of rect's size).
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                Vector3 centre = new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0);
                return new Bounds(centre, size);
            }
        }

        // pivot is normalised (0.5, 0.5 is the centre), as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            Sprite sprite = new Sprite();
            sprite.rect = rect;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.pixelsPerUnit = pixelsPerUnit;
            sprite.name = texture != null ? texture.name : "";
            return sprite;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        public int passCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Only returns true; Unity's SetPass activates the material's shader pass for the GL
        /// drawing that follows.
        /// </summary>
        public bool SetPass(int pass)
        {
            return true;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }

        public bool HasProperty(string name)
        {
            return floats.ContainsKey(name);
        }
    }

    public class Texture : Object
    {
        protected int w, h;
        protected Color[] pixels;

        public virtual int width
        {
            get { return w; }
            set { w = value; }
        }

        public virtual int height
        {
            get { return h; }
            set { h = value; }
        }

        internal Color[] Pixels
        {
            get
            {
                if (pixels == null)
                {
                    pixels = new Color[w * h];
                }
                return pixels;
            }
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
        }

        public Color GetPixel(int x, int y)
        {
            return Pixels[Math.Clamp(y, 0, h - 1) * w + Math.Clamp(x, 0, w - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h)
            {
                Pixels[y * w + x] = color;
            }
        }

        // Copies the source rectangle of the active render texture (origin bottom left) to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            RenderTexture rt = RenderTexture.active;
            if (rt == null)
            {
                return;
            }
            int sx = (int)source.x, sy = (int)source.y;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    if (sx + x >= 0 && sy + y >= 0 && sx + x < rt.width && sy + y < rt.height)
                    {
                        SetPixel(destX + x, destY + y, rt.Pixels[(sy + y) * rt.width + sx + x]);
                    }
                }
            }
        }

        /// <summary>
        /// Empty, as pixels live only in the colour array; Unity's Apply uploads SetPixel changes
        /// to the GPU.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }

        /// <summary>
        /// Empty; Unity's Compress converts the texture to a compressed format, while this stub
        /// keeps the colour array as it is.
        /// </summary>
        public void Compress(bool highQuality)
        {
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth = 0)
        {
            w = width;
            h = height;
        }

        // The size can change only until the texture is created (Create, or the first drawing into it).
        public override int width
        {
            get { return w; }
            set { if (pixels == null) w = value; }
        }

        public override int height
        {
            get { return h; }
            set { if (pixels == null) h = value; }
        }

        public bool IsCreated()
        {
            return pixels != null;
        }

        internal void Fill(float x0, float y0, float x1, float y1, Color color)
        {
            int ax = Math.Max(0, (int)Math.Round(x0 * w)), bx = Math.Min(w, (int)Math.Round(x1 * w));
            int ay = Math.Max(0, (int)Math.Round(y0 * h)), by = Math.Min(h, (int)Math.Round(y1 * h));
            for (int y = ay; y < by; y++)
            {
                for (int x = ax; x < bx; x++)
                {
                    Pixels[y * w + x] = color;
                }
            }
        }
    }

    public static class GL
    {
        public const int QUADS = 7;
        private static Color current = UnityEngine.Color.white;
        private static int mode = -1;
        private static bool ortho;
        private static Stack<bool> matrices = new Stack<bool>();
        private static List<Vector3> vertices = new List<Vector3>();

        public static void PushMatrix()
        {
            matrices.Push(ortho);
        }

        public static void PopMatrix()
        {
            ortho = matrices.Count > 0 && matrices.Pop();
        }

        public static void LoadOrtho()
        {
            ortho = true;
        }

        public static void Begin(int glMode)
        {
            mode = glMode;
            vertices.Clear();
        }

        public static void End()
        {
            mode = -1;
            vertices.Clear();
        }

        public static void Color(Color c)
        {
            current = c;
        }

        /// <summary>
        /// Ignored here; Unity's GL uses texture coordinates to sample the material's texture,
        /// while this stub fills quads with the current colour only.
        /// </summary>
        public static void TexCoord2(float x, float y)
        {
        }

        // Each fourth vertex of a quad fills the rectangle round the four, in LoadOrtho space (0..1).
        public static void Vertex3(float x, float y, float z)
        {
            // Unlike Unity, which draws the real geometry, only QUADS drawn after LoadOrtho reach
            // the active render texture, each as the axis-aligned rectangle round its four
            // corners.
            vertices.Add(new Vector3(x, y, z));
            if (mode != QUADS || vertices.Count < 4)
            {
                return;
            }
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (Vector3 v in vertices)
            {
                x0 = Math.Min(x0, v.x);
                y0 = Math.Min(y0, v.y);
                x1 = Math.Max(x1, v.x);
                y1 = Math.Max(y1, v.y);
            }
            vertices.Clear();
            if (ortho && RenderTexture.active != null)
            {
                RenderTexture.active.Fill(x0, y0, x1, y1, current);
            }
        }

        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f)
        {
            if (clearColor && RenderTexture.active != null)
            {
                RenderTexture.active.Fill(0, 0, 1, 1, backgroundColor);
            }
        }
    }
}
