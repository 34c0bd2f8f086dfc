/*
 * Reshapes a six-vertex radar-chart mesh from integer scores and keeps the world positions of its
 * scored corners. InitGraphics turns the inputs into rates, moves each vertex that has a real
 * angle along its spoke, and gives meshFilter a fresh Mesh built from the shared mesh's other
 * data. ComputeVerticesPos then refills the list that GetVerticesPos returns.
 */
using UnityEngine;
using System.Collections.Generic;
public class CapacityGraphics : MonoBehaviour {
    public MeshFilter meshFilter;
    private bool m_bInitPoint = false;
    /// <summary>
    /// Spoke angle in degrees for each mesh vertex, matched by index; -1 marks a vertex that is
    /// never moved and never reported.
    /// </summary>
    private int[] angles = new int[] { 90,-1,162,18,-54,-126 };
    private float[] rates = new float[9] { 0.9f, 0.8f, 0.0f, 0.6f, 0.5f, 0.5f, 0.3f, 0.8f, 0.1f };
    private List<GameObject> m_listSkillPoints = new List<GameObject>();
    private List<Vector3> m_listVerticesPos = new List<Vector3>();
    private Mesh m_createdMesh;
    /// <summary>
    /// 属性总个数
    /// </summary>
    int m_propertyNums = 6;
    void Start () {
     
}
    /// <summary>
    /// 初始化放射状属性图表
    /// </summary>
    /// <param name="intputData">木头：物理项，火：防御项，火土中间：魔法项 水：特殊项，水木中间：速度项，土：躲避项</param>
    public void InitGraphics(int[] intputData)
    {
        // 将0到6范围的输入 映射到0到1的范围
        rates = new float[6] { ((float)intputData[0]) / m_propertyNums, 0f, ((float)intputData[4]) / m_propertyNums, ((float)intputData[1]) /m_propertyNums, ((float)intputData[2]) / m_propertyNums, ((float)intputData[3]) / m_propertyNums };
        Mesh m = this.gameObject.GetComponent<MeshFilter>().sharedMesh;
        // The object is deactivated here while the mesh is rebuilt and turned back on at the end.
        this.gameObject.SetActive(false);
        int[] tri = m.triangles;
        Vector3[] vt = m.vertices;
        Vector3[] nr = m.normals;
        // Each vertex lands at radius 1.5 × rate, and z is unchanged. Input 0 goes to 90°, 4 to
        // 162°, 1 to 18°, 2 to -54° and 3 to -126°. For example, input 3 gives rate 3/6 = 0.5, so
        // the 90° vertex moves to (0, 0.75).
        for (int i = 0; i < vt.Length; i++)
        {
            if (angles[i] != -1)
            {
                vt[i].x = (1.5f) * rates[i] * Mathf.Cos(angles[i] * Mathf.Deg2Rad);
                vt[i].y = (1.5f) * rates[i] * Mathf.Sin(angles[i] * Mathf.Deg2Rad);
            }
        }
        // A new Mesh is built so the shared mesh keeps its shape, and the generated mesh from the
        // previous call is destroyed below.
        Mesh newMesh = new Mesh();
        newMesh.vertices = vt;
        newMesh.normals = m.normals;
        newMesh.triangles = m.triangles;
        newMesh.uv = m.uv;
        newMesh.uv2 = m.uv2;
        newMesh.tangents = m.tangents;
        meshFilter.mesh = newMesh;
        if (m_createdMesh != null)
        {
            Destroy(m_createdMesh);
        }
        m_createdMesh = newMesh;
        ComputeVerticesPos(vt);
        this.gameObject.SetActive(true);
    }
    void Update () {
	
	}

    public List<Vector3> GetVerticesPos()
    {
        return m_listVerticesPos;
    }
    /// <summary>
    /// Uses the transform as it is now and skips angle -1 entries, giving one world point per
    /// scored corner in vertex order.
    /// </summary>
    private void ComputeVerticesPos(Vector3[] vertices)
    {
        Matrix4x4 _localToWorld = this.transform.localToWorldMatrix;
        m_listVerticesPos.Clear();
        for (int i =0; i < vertices.Length; i++)
        {
            if (angles[i] != -1)
            {
                Vector3 _worldPos = _localToWorld.MultiplyPoint(vertices[i]);
                m_listVerticesPos.Add(_worldPos);
            }
        }
    }
}
