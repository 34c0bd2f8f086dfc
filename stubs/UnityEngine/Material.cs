// Stand-in for the Unity engine's Material: a plain class that keeps what is set on it (shader, texture, named properties); it draws nothing
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Default-Material" : shader.name; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value;
        }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { object v; return m_props.TryGetValue("_MainTex_ST_offset", out v) ? (Vector2)v : Vector2.zero; } set { m_props["_MainTex_ST_offset"] = value; } }
        public Vector2 mainTextureScale { get { object v; return m_props.TryGetValue("_MainTex_ST_scale", out v) ? (Vector2)v : Vector2.one; } set { m_props["_MainTex_ST_scale"] = value; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        /// <summary>
        /// HasProperty is true here only for a name that was set on this material, whereas Unity's
        /// HasProperty reports whether the material's shader declares that property, set or not.
        /// </summary>
        public bool HasProperty(string propertyName) { return m_props.ContainsKey(propertyName); }
        public void SetColor(string propertyName, Color value) { m_props[propertyName] = value; }
        public Color GetColor(string propertyName) { object v; return m_props.TryGetValue(propertyName, out v) && v is Color c ? c : Color.white; }
        public void SetTexture(string propertyName, Texture value) { m_props[propertyName] = value; }
        public Texture GetTexture(string propertyName) { object v; return m_props.TryGetValue(propertyName, out v) ? v as Texture : null; }
        public void SetVector(string propertyName, Vector4 value) { m_props[propertyName] = value; }
        public void SetFloat(string propertyName, float value) { m_props[propertyName] = value; }
        public void SetInt(string propertyName, int value) { m_props[propertyName] = value; }
        public void SetInt(int nameID, int value) { SetInt(Shader.IdToName(nameID), value); }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IdToName(nameID), value); }
        public void SetVector(int nameID, Vector4 value) { SetVector(Shader.IdToName(nameID), value); }
    }
}
