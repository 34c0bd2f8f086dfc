// Stand-in for the Unity engine's Renderer: a plain class that keeps what is set on it; it draws nothing
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; } }
        public Material material
        {
            get { if (m_materials.Length == 0 || m_materials[0] == null) m_materials = new[] { new Material(Shader.Find("Standard")) }; return m_materials[0]; }
            set { m_materials = new[] { value }; }
        }
        public Material[] materials { get { return m_materials; } set { m_materials = value ?? new Material[0]; } }
        public Material[] sharedMaterials { get { return m_materials; } set { m_materials = value ?? new Material[0]; } }
    }
}
