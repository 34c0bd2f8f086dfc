/*
 * Unity component holding one public float, fov, for other code to read.
 */
using UnityEngine;
public class CameraAnchorFov : MonoBehaviour
{
    public float fov;
}
