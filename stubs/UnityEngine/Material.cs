// Stand-in for Unity's Material and Shader: a material holds its shader and its named float, colour and texture
// properties (by Shader.PropertyToID), which read back what was set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
        Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();
        Dictionary<int, Vector2> m_Offsets = new Dictionary<int, Vector2>();
        Dictionary<int, Vector2> m_Scales = new Dictionary<int, Vector2>();

        static readonly int s_Color = Shader.PropertyToID("_Color");
        static readonly int s_MainTex = Shader.PropertyToID("_MainTex");

        /// <summary>
        /// Unity also has a public Material(Shader) constructor; this stub has none, so code
        /// outside it can only make a material by copying another one.
        /// </summary>
        Material() { }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (var p in source.m_Floats) m_Floats[p.Key] = p.Value;
            foreach (var p in source.m_Colors) m_Colors[p.Key] = p.Value;
            foreach (var p in source.m_Textures) m_Textures[p.Key] = p.Value;
            foreach (var p in source.m_Offsets) m_Offsets[p.Key] = p.Value;
            foreach (var p in source.m_Scales) m_Scales[p.Key] = p.Value;
        }

        /// <summary>The "_Color" property; white until set.</summary>
        public Color color
        {
            get { return m_Colors.TryGetValue(s_Color, out Color c) ? c : Color.white; }
            set { m_Colors[s_Color] = value; }
        }

        /// <summary>The "_MainTex" property, with its offset.</summary>
        public Texture mainTexture
        {
            get { return m_Textures.TryGetValue(s_MainTex, out Texture t) ? t : null; }
            set { m_Textures[s_MainTex] = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return m_Offsets.TryGetValue(s_MainTex, out Vector2 o) ? o : Vector2.zero; }
            set { m_Offsets[s_MainTex] = value; }
        }

        public void SetFloat(int nameID, float value) { m_Floats[nameID] = value; }
        public float GetFloat(string name) { return m_Floats.TryGetValue(Shader.PropertyToID(name), out float f) ? f : 0f; }
        public Color GetColor(string name) { return m_Colors.TryGetValue(Shader.PropertyToID(name), out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { m_Colors[Shader.PropertyToID(name)] = value; }
        public void SetTextureOffset(string name, Vector2 value) { m_Offsets[Shader.PropertyToID(name)] = value; }
        public void SetTextureScale(string name, Vector2 value) { m_Scales[Shader.PropertyToID(name)] = value; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        Shader() { }

        /// <summary>The same number for the same property name, for the run.</summary>
        public static int PropertyToID(string name)
        {
            lock (s_Ids)
            {
                if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
                return id;
            }
        }
    }
}
