// Stand-in for the Unity engine's MeshFilter: a plain class that keeps what is set on it; on a placeholder (a
// prefab that is not on disk) it holds a blank mesh, as the prefab's would hold its mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
        public Mesh sharedMesh { get { return m_mesh == null && m_gameObject != null && m_gameObject.m_placeholder ? mesh : m_mesh; } set { m_mesh = value; } }
    }
}
