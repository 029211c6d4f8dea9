// Stand-in for the Unity engine's rendering classes (Camera, Renderer, MeshRenderer, TextMesh, Material, Shader,
// Texture, RenderTexture, Graphics, RenderSettings, Light, LensFlare, Font, Sprite): headless, for running the
// game's scripts under .NET. Nothing is drawn: cameras project points, renderers report bounds, materials keep
// their properties, and each frame a blank image is passed through the cameras' OnRenderImage chain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, DefaultHDR = 9 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        /// <summary>
        /// There is only a getter here, computed as the whole screen's width over its height.
        /// Unity's aspect can also be set, and by default it follows the camera's viewport.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera of an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                List<Component> all = World.Components;
                for (int i = 0; i < all.Count; i++)
                    if (all[i] is Camera c && !c.m_Destroyed && c.m_Enabled && c.CompareTag("MainCamera") && c.m_GameObject.activeInHierarchy) return c;
                return null;
            }
        }

        public static Camera[] allCameras { get { return Live().ToArray(); } }

        static List<Camera> Live()
        {
            List<Camera> list = new List<Camera>();
            List<Component> all = World.Components;
            for (int i = 0; i < all.Count; i++)
                if (all[i] is Camera cam && !cam.m_Destroyed && cam.m_Enabled && cam.m_GameObject.activeInHierarchy) list.Add(cam);
            return list;
        }

        /// <summary>Half the view's height and width at this distance along the camera's forward.</summary>
        Vector2 HalfExtents(float distance)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
            return new Vector2(h * aspect, h);
        }

        /// <summary>x, y in 0..1 across the view; z is the distance along the camera's forward.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
            Vector2 half = HalfExtents(v.z);
            if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, v.z);
            return new Vector3((v.x / half.x + 1f) * 0.5f, (v.y / half.y + 1f) * 0.5f, v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>Screen pixels (z = distance along the camera's forward) to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        /// <summary>Each enabled camera, by depth, passes a blank screen image through the OnRenderImage
        /// methods of its enabled behaviours, each getting the previous one's destination.</summary>
        internal static void RenderAll()
        {
            // Unity passes each OnRenderImage the camera's rendered frame. Here nothing is ever
            // drawn into these textures: each camera starts from a new empty RenderTexture, and
            // each step gets a new one as its destination.
            List<Camera> cams = Live();
            cams.Sort((a, b) => a.depth.CompareTo(b.depth));
            foreach (Camera cam in cams)
            {
                if (cam.m_Destroyed || !cam.m_Enabled || !cam.m_GameObject.activeInHierarchy) continue;
                RenderTexture source = new RenderTexture(Screen.width, Screen.height, 24);
                foreach (Component c in cam.m_GameObject.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed || !mb.m_EnabledState || !Messages.Has(mb, "OnRenderImage")) continue;
                    RenderTexture destination = new RenderTexture(Screen.width, Screen.height, 24);
                    Messages.Invoke(mb, "OnRenderImage", source, destination);
                    source = destination;
                }
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        internal Material[] m_Materials = new Material[0];
        /// <summary>Copies this renderer made of its shared materials (Unity's "(Instance)" materials).</summary>
        [NonSerialized] internal List<Material> m_Owned = new List<Material>();

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>First access copies the shared material for this renderer alone, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
                return Own(0);
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Own(i);
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        Material Own(int i)
        {
            Material m = m_Materials[i];
            if (m == null || m_Owned.Contains(m)) return m;
            Material copy = new Material(m) { name = m.name + " (Instance)" };
            m_Owned.Add(copy);
            return m_Materials[i] = copy;
        }

        /// <summary>A unit cube around the object scaled by its lossy scale; a TextMesh's box comes from its text.</summary>
        public Bounds bounds
        {
            get
            {
                // Unity gives the world-space box of the actual mesh, which accounts for rotation.
                // Here the mesh and the rotation are both ignored, so a rotated or non-cube object
                // reports a box sized by its scale alone.
                TextMesh text = m_GameObject.GetComponent<TextMesh>();
                if (text != null) return text.TextBounds();
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>3D text; lives beside a MeshRenderer, whose bounds grow with the text.</summary>
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public TextAlignment alignment { get; set; }
        public TextAnchor anchor { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public FontStyle fontStyle { get; set; }

        /// <summary>Width = longest line's characters x 0.6 em, height = lines x 1 em, with
        /// em = characterSize x 0.1 x fontSize (13 when 0), in world units, placed per the anchor.</summary>
        internal Bounds TextBounds()
        {
            // Unity measures the glyph mesh that the font generates. This estimate uses only
            // character counts, fontSize, characterSize and scale; font, fontStyle, lineSpacing
            // and alignment never affect it.
            Transform t = transform;
            if (string.IsNullOrEmpty(text)) return new Bounds(t.position, Vector3.zero);
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.TrimEnd('\r').Length);
            float em = characterSize * 0.1f * (fontSize == 0 ? 13 : fontSize);
            Vector3 s = t.lossyScale;
            float w = longest * em * 0.6f * Math.Abs(s.x), h = lines.Length * em * Math.Abs(s.y);
            int a = (int)anchor;
            Vector3 offset = new Vector3((1 - a % 3) * w * 0.5f, (a / 3 - 1) * h * 0.5f, 0f);
            return new Bounds(t.position + t.rotation * offset, new Vector3(w, h, 0f));
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
        readonly List<string> m_Keywords = new List<string>();
        /// <summary>The pass of the last Graphics.Blit drawn through this material.</summary>
        internal int m_LastPass = -1;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (KeyValuePair<string, Color> kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, float> kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector4> kv in source.m_Vectors) m_Vectors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Texture> kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in source.m_Offsets) m_Offsets[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in source.m_Scales) m_Scales[kv.Key] = kv.Value;
            m_Keywords.AddRange(source.m_Keywords);
        }

        internal override Object CloneAsset() { return new Material(this); }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        /// <summary>White when never set (the usual shader default).</summary>
        public Color GetColor(string name) { return m_Colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float f) ? f : 0f; }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
        public Texture GetTexture(string name) { return m_Textures.TryGetValue(name, out Texture t) ? t : null; }
        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public Vector2 GetTextureOffset(string name) { return m_Offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
        public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
        Vector2 GetTextureScale(string name) { return m_Scales.TryGetValue(name, out Vector2 v) ? v : Vector2.one; }
        void SetTextureScale(string name, Vector2 value) { m_Scales[name] = value; }

        public string[] shaderKeywords
        {
            get { return m_Keywords.ToArray(); }
            set
            {
                m_Keywords.Clear();
                if (value != null) m_Keywords.AddRange(value);
            }
        }

        public void EnableKeyword(string keyword)
        {
            if (!m_Keywords.Contains(keyword)) m_Keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<int, Vector4> s_GlobalVectors = new Dictionary<int, Vector4>();

        Shader(string name) { this.name = name; }

        /// <summary>
        /// This is always true in this stub. Unity reports whether the shader can run on the
        /// current graphics hardware.
        /// </summary>
        public bool isSupported { get { return true; } }

        /// <summary>Any name gives a shader of that name (the same object each time).</summary>
        public static Shader Find(string name)
        {
            // Unity returns null for a shader name it cannot find. This stub creates a shader for
            // any non-null name, so a misspelt name still yields a shader.
            if (name == null) return null;
            if (!s_Found.TryGetValue(name, out Shader s)) s_Found[name] = s = new Shader(name);
            return s;
        }

        public static int PropertyToID(string name)
        {
            if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }

        public static void SetGlobalVector(int nameID, Vector4 value) { s_GlobalVectors[nameID] = value; }
        public static void SetGlobalVector(string name, Vector4 value) { SetGlobalVector(PropertyToID(name), value); }

        internal static void Reset()
        {
            s_Found.Clear();
            s_GlobalVectors.Clear();
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            // Only the size is kept. Unlike Unity's Texture2D, there is no pixel data to read or
            // write.
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> s_Free = new List<RenderTexture>();
        /// <summary>Temporary textures handed out and not yet released.</summary>
        internal static int s_TemporaryInUse;
        /// <summary>How many times something was drawn into it (Graphics.Blit).</summary>
        internal int m_Writes;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            s_TemporaryInUse++;
            RenderTexture rt = s_Free.Find(t => t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
            if (rt == null) return new RenderTexture(width, height, depthBuffer, format);
            s_Free.Remove(rt);
            rt.m_Writes = 0;
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp == null || s_Free.Contains(temp)) return;
            s_TemporaryInUse--;
            s_Free.Add(temp);
        }

        internal static void Reset()
        {
            s_Free.Clear();
            s_TemporaryInUse = 0;
            active = null;
        }
    }

    public static class Graphics
    {
        /// <summary>Copies source into dest (null: the screen), drawn through the material's pass when given.</summary>
        public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null, -1); }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1)
        {
            // Nothing is copied or drawn, unlike in Unity. The call only records the pass on the
            // material and counts a write on dest, so dest never holds an image.
            if (mat != null) mat.m_LastPass = pass;
            if (dest != null) dest.m_Writes++;
        }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientSkyColor { get; set; }
        public static float ambientIntensity { get; set; } = 1f;
        public static Material skybox { get; set; }

        internal static void Reset()
        {
            fog = false;
            fogColor = ambientSkyColor = default(Color);
            fogStartDistance = 0f;
            fogEndDistance = 300f;
            ambientIntensity = 1f;
            skybox = null;
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public class LensFlare : Behaviour { }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        /// <summary>
        /// The size argument is ignored, and the font holds only its name. Unity creates a dynamic
        /// font from the named OS font at that size.
        /// </summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname); }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }
}
