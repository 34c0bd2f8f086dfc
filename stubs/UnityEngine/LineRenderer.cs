// Stand-in for the Unity engine's LineRenderer: a plain class that keeps what is set on it; it draws nothing
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[0];
        public int numPositions { get { return m_positions.Length; } set { System.Array.Resize(ref m_positions, value); } }
        public int positionCount { get { return numPositions; } set { numPositions = value; } }
        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_positions[index]; }
    }
}
