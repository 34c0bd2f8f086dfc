/*
 * A debug helper that draws the normals of this object's MeshFilter mesh as scene gizmos. Each
 * vertex gets a red line along its normal and a green sphere on the vertex itself. The mesh is
 * captured in Start, so nothing is drawn until play mode has started.
 */
using UnityEngine;

/// <summary>
/// 显示mesh的法线
/// </summary>
public class ShowMeshNormal : MonoBehaviour {

    Mesh m_curMesh = null;

    public float m_fLineLength = 1;
    public float m_fPointRadius = 0.1f;

	// Use this for initialization
	void Start () {
        MeshFilter mf = transform.GetComponent<MeshFilter>();
        m_curMesh = mf.sharedMesh;
        // The triangle count is the index count divided by three.
        Debug.Log("mesh(" + m_curMesh.name + "):iVertexCount(" + m_curMesh.vertexCount + "),iTriangles(" + m_curMesh.triangles.Length / 3 + ")");
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (m_curMesh != null)
        {
            Vector3[] Points = m_curMesh.vertices;
            Vector3[] Normals = m_curMesh.normals;

            Matrix4x4 obj2World = transform.localToWorldMatrix;

            for (int i = 0; i < Points.Length; i++)
            {
                Gizmos.color = Color.red;
                //世界空间的点
                Vector3 worldPos = obj2World.MultiplyPoint(Points[i]);
                //世界空间的法线终点
                Vector3 vecNormalEnd = obj2World.MultiplyPoint(Points[i] + Normals[i] * m_fLineLength);


                Gizmos.DrawLine(worldPos, vecNormalEnd);

                Gizmos.color = Color.green;
                Gizmos.DrawSphere(worldPos, m_fPointRadius);
            }
        }
    }
}
