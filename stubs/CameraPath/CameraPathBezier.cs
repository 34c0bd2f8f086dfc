// Stand-in for CameraPath's CameraPathBezier (a bezier path for a camera): it keeps its control points
// and look-at target as set; with no path asset loaded it starts with two control points.
using UnityEngine;

public class CameraPathBezier : MonoBehaviour
{
    public CameraPathBezierControlPoint[] controlPoints;
    public Transform target;

    void Awake()
    {
        if (controlPoints == null || controlPoints.Length == 0)
        {
            controlPoints = new CameraPathBezierControlPoint[2];
            for (int i = 0; i < controlPoints.Length; i++)
            {
                GameObject point = new GameObject("Point " + i);
                point.transform.parent = transform;
                controlPoints[i] = point.AddComponent<CameraPathBezierControlPoint>();
            }
        }
    }
}
