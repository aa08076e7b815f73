// Stand-in for Unity's engine (UnityEngine): cameras, renderers, materials, shaders, textures and meshes, kept as plain state (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode
    {
        Bilinear = 1
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        ARGBHalf = 2,
        Default = 7
    }

    public class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();

        public bool hdr;

        public Camera()
        {
            s_Cameras.Add(this);
        }

        /// <summary>The first live, active and enabled camera whose object is tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                s_Cameras.RemoveAll(c => c == null);
                foreach (Camera c in s_Cameras)
                {
                    if (c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];

        public bool enabled = true;

        /// <summary>The first shared material; setting it replaces the first slot.</summary>
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                else m_Materials = (Material[])m_Materials.Clone();
                m_Materials[0] = value;
            }
        }

        /// <summary>
        /// As in Unity, reading it gives this renderer its own copy of the shared material (made once),
        /// so changing it does not touch other renderers.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[] { null };
                m_Materials[0] = OwnInstance(m_Materials[0]);
                return m_Materials[0];
            }
            set { sharedMaterial = value; }
        }

        private Material OwnInstance(Material shared)
        {
            if (shared != null && shared.instanceOwner == this) return shared;
            Material instance = shared != null ? new Material(shared) : new Material((Shader)null);
            instance.name = shared != null ? shared.name + " (Instance)" : "Default-Material (Instance)";
            instance.instanceOwner = this;
            return instance;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        // The renderer that made this copy through Renderer.material.
        internal Renderer instanceOwner;

        public Shader shader;

        // Blank material (a placeholder made by Resources.Load).
        internal Material() : this((Shader)null)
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
            foreach (KeyValuePair<string, float> p in source.m_Floats) m_Floats[p.Key] = p.Value;
            foreach (KeyValuePair<string, Color> p in source.m_Colors) m_Colors[p.Key] = p.Value;
            foreach (KeyValuePair<string, Vector4> p in source.m_Vectors) m_Vectors[p.Key] = p.Value;
            foreach (KeyValuePair<string, Texture> p in source.m_Textures) m_Textures[p.Key] = p.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Color GetColor(string name) { Color v; return m_Colors.TryGetValue(name, out v) ? v : Color.white; }
        public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public Texture GetTexture(string name) { Texture v; return m_Textures.TryGetValue(name, out v) ? v : null; }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly HashSet<string> s_Keywords = new HashSet<string>();
        private static readonly Dictionary<string, float> s_GlobalFloats = new Dictionary<string, float>();

        public static int globalMaximumLOD = int.MaxValue;

        // Blank shader (a placeholder made by Resources.Load).
        internal Shader() : this("")
        {
        }

        private Shader(string shaderName)
        {
            name = shaderName;
        }

        /// <summary>The shader with that name (one object a name).</summary>
        public static Shader Find(string name)
        {
            Shader s;
            // Unlike Unity, which gives null for a name that matches no shader, this stub makes a
            // shader for any name and returns that same object on later calls.
            if (!s_Shaders.TryGetValue(name, out s))
            {
                s = new Shader(name);
                s_Shaders[name] = s;
            }
            return s;
        }

        /// <summary>
        /// Keywords, global floats and globalMaximumLOD are only recorded in this stub; unlike
        /// Unity, nothing here lets them change how anything is drawn.
        /// </summary>
        public static void EnableKeyword(string keyword) { s_Keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_Keywords.Remove(keyword); }

        public static void SetGlobalFloat(string name, float value) { s_GlobalFloats[name] = value; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        // Blank texture (a placeholder made by Resources.Load).
        internal Texture2D() : this(0, 0)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> s_FreeTemporaries = new List<RenderTexture>();

        public int depth;
        public RenderTextureFormat format;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        /// <summary>A texture from the pool of released temporaries with the same size and format, else a new one.</summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            for (int i = 0; i < s_FreeTemporaries.Count; i++)
            {
                RenderTexture t = s_FreeTemporaries[i];
                if (t.width == width && t.height == height && t.depth == depthBuffer && t.format == format)
                {
                    s_FreeTemporaries.RemoveAt(i);
                    return t;
                }
            }
            return new RenderTexture(width, height, depthBuffer, format) { name = "TempBuffer " + width + "x" + height };
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !s_FreeTemporaries.Contains(temp)) s_FreeTemporaries.Add(temp);
        }

        /// <summary>
        /// This is empty in this stub, which keeps no pixels; in Unity it discards the texture's
        /// contents.
        /// </summary>
        public void DiscardContents()
        {
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            Blit(source, dest, null, -1);
        }

        /// <summary>
        /// This is empty in this stub: unlike Unity, which draws source into dest (through the
        /// material's pass when one is given), nothing is copied and dest is left unchanged.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
        }
    }

    public class Mesh : Object
    {
        public Mesh()
        {
            name = "";
        }
    }

    public class MeshFilter : Component
    {
        private bool m_OwnsMesh;

        public Mesh sharedMesh;

        /// <summary>As in Unity, reading it gives this filter its own copy ("name Instance") of the shared mesh.</summary>
        public Mesh mesh
        {
            get
            {
                if (!m_OwnsMesh && sharedMesh != null)
                {
                    sharedMesh = new Mesh { name = sharedMesh.name + " Instance" };
                    m_OwnsMesh = true;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                m_OwnsMesh = true;
            }
        }
    }

    public class Font : Object
    {
        public Font() : this("")
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }
}
