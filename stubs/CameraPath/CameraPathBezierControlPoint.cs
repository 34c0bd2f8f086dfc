// Stand-in for CameraPath's CameraPathBezierControlPoint (a point of a bezier camera path): only its
// object's transform is used.
using UnityEngine;

public class CameraPathBezierControlPoint : MonoBehaviour
{
}
