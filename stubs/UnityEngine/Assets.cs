// Stand-in for the Unity engine: textures, sprites, shaders, materials, renderers (with Unity's
// per-renderer material copies) and the Animator's parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public sealed class Sprite : Object
    {
        private Sprite(Texture2D texture)
        {
            this.texture = texture;
        }

        public Texture2D texture { get; }

        /// <summary>
        /// The rect and pivot are ignored and only the texture is kept, unlike Unity, whose sprite
        /// covers just that rect around that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite(texture);
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader, where Unity returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
        }

        public Shader shader { get; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
    }

    public class Renderer : Component
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        private bool _instanced;

        public Material[] sharedMaterials
        {
            get { return m_Materials.ToArray(); }
            set { m_Materials = value.ToArray(); _instanced = false; }
        }

        /// <summary>
        /// The first access gives this renderer its own copies, named "&lt;name&gt; (Instance)".
        /// </summary>
        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    m_Materials = m_Materials
                        .Select(v => new Material(v) { name = v.name + " (Instance)" })
                        .ToArray();
                    _instanced = true;
                }
                return m_Materials.ToArray();
            }
        }

        public Material material { get { return materials[0]; } }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>Keeps the parameters it is given; a trigger reads back as a set bool.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> _integers = new Dictionary<string, int>();
        private readonly HashSet<string> _triggers = new HashSet<string>();

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name) { _triggers.Add(name); }
        public void ResetTrigger(string name) { _triggers.Remove(name); }
        /// <summary>
        /// Triggers stay set until ResetTrigger, while Unity clears a trigger once a transition
        /// consumes it.
        /// </summary>
        public bool GetBool(string name) { return _triggers.Contains(name); }
        public void SetInteger(string name, int value) { _integers[name] = value; }
        public int GetInteger(string name) { return _integers.TryGetValue(name, out var value) ? value : 0; }
    }
}
