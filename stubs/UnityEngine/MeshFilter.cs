// Stand-in for the Unity engine's MeshFilter: a plain class that keeps what is set on it (on a placeholder, the
// prefab's mesh is a blank one)
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
        public Mesh sharedMesh { get { return m_mesh ?? (gameObject.m_placeholder ? m_mesh = new Mesh() : null); } set { m_mesh = value; } }
    }
}
