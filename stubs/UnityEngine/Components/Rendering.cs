// Plain stand-in of the engine's rendering parts: renderers, materials, textures, lights, line and
// text meshes and particle systems keep the state the code sets and reads. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal Texture() { }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public sealed class Sprite : Object
    {
        internal Rect m_rect;
        internal Sprite() { }
        public Rect rect { get { return m_rect; } }

        // The only way to make a sprite with its area, as there is no art to load one from.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class Material : Object
    {
        internal Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        internal Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        internal Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        internal Material() { }
        public Material(Material source)
        {
            name = source.name;
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_textures = new Dictionary<string, Texture>(source.m_textures);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { Texture t; return m_textures.TryGetValue("_MainTex", out t) ? t : null; } set { m_textures["_MainTex"] = value; } }

        public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
    }

    public class Renderer : Component
    {
        internal bool m_enabled = true;
        internal Material m_shared;
        internal bool m_instanced;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        // As in the engine, reading `material` gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (!m_instanced)
                {
                    m_shared = m_shared == null ? new Material { name = "Default-Material (Instance)" } : new Material(m_shared) { name = m_shared.name + " (Instance)" };
                    m_instanced = true;
                }
                return m_shared;
            }
            set { m_shared = value; m_instanced = true; }
        }

        // A clone shares its original's shared material until it asks for its own.
        protected internal override void OnEngineAwake() { m_instanced = false; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        internal Vector3[] m_positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            m_positions[index] = position;
        }

        public Vector3 GetPosition(int index) { return m_positions[index]; }
    }

    public sealed class Light : Behaviour
    {
        float m_intensity = 1f;
        // The engine keeps a light's intensity at zero or above.
        public float intensity { get { return m_intensity; } set { m_intensity = Mathf.Max(0f, value); } }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public int fontSize;   // 0: the font's own size
    }

    public sealed class ParticleSystem : Component
    {
        internal bool m_playing, m_paused;
        public float emissionRate = 10f;
        public bool enableEmission = true;
        public float startSize = 1f;

        public bool isPlaying { get { return m_playing && !m_paused; } }
        public void Play() { m_playing = true; m_paused = false; }
        public void Stop() { m_playing = false; m_paused = false; }
        public void Pause() { if (m_playing) m_paused = true; }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit = true;
    }
}
