// Unity engine stand-in: renderers, materials, textures and meshes hold state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Renderers hand out a material copied once per renderer, line renderers keep their points,
    /// colors and widths, and meshes keep vertex arrays and can rebuild normals, all without
    /// drawing.
    /// </summary>
    public class Renderer : Component
    {
        public Material sharedMaterial;

        public Material material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial.owner != this)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    sharedMaterial.owner = this;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// Always a one-element array holding the renderer's own material, unlike Unity, which
        /// returns one material for each material slot of the renderer.
        /// </summary>
        public Material[] materials => new[] { material };
    }

    public class MeshRenderer : Renderer {}

    public class SkinnedMeshRenderer : Renderer {}

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        Color colorStart = Color.white, colorEnd = Color.white;
        float widthStart = 1f, widthEnd = 1f;

        public void SetVertexCount(int count) => System.Array.Resize(ref points, count);
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public void SetPositions(Vector3[] positions) => System.Array.Copy(positions, points, System.Math.Min(positions.Length, points.Length));
        public void SetColors(Color start, Color end) { colorStart = start; colorEnd = end; }
        public void SetWidth(float start, float end) { widthStart = start; widthEnd = end; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        internal Renderer owner;
        public int renderQueue = -1;

        internal Material() {}
        public Material(Material source) { name = source.name; renderQueue = source.renderQueue; props = new Dictionary<string, object>(source.props); }

        T Get<T>(string key, T fallback) => props.TryGetValue(key, out object v) && v is T t ? t : fallback;

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => Get("_MainTex.offset", Vector2.zero); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => Get("_MainTex.scale", Vector2.one); set => SetTextureScale("_MainTex", value); }

        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => Get(name, default(Color));
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => Get(name, 0f);
        public void SetInt(string name, int value) => props[name] = (float)value;
        public void SetVector(string name, Vector4 value) => props[name] = value;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetTextureOffset(string name, Vector2 value) => props[name + ".offset"] = value;
        public void SetTextureScale(string name, Vector2 value) => props[name + ".scale"] = value;
    }

    public class Texture : Object {}

    public class Texture2D : Texture {}

    public class Sprite : Object {}

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Vector4[] tangents = new Vector4[0];
        public int[] triangles = new int[0];

        public void MarkDynamic() {}
        public void Optimize() {}
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which recomputes the mesh bounds from its
        /// vertices.
        /// </summary>
        public void RecalculateBounds() {}

        public void RecalculateNormals()
        {
            normals = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 n = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                normals[a] += n; normals[b] += n; normals[c] += n;
            }
            for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
        }
    }

    public class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
    }
}
