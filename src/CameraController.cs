/*
 * Moves this object to follow a target transform in LateUpdate, which runs after Update-phase
 * movement. Without tranModel, it copies the target's position and rotation, and can mirror it by
 * flipping the z of the forward vector. With tranModel set, it copies tranModel's local pose onto
 * tranChangeModel and the target's local pose onto tranChangeCamera. It then takes its position
 * from tranChangeCamera and its rotation from the target. The Draw helpers set Gizmos.color and
 * draw lines and cubes that show these transforms.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public bool mirror;
    public Transform target;
    public Transform tranModel;
    /// <summary>
    /// Scale applied in tranModel's local space by DrawMatrixChange before the target's local
    /// position is mapped to world space.
    /// </summary>
    public Vector3 vecScale;
    public Transform tranChangeModel;
    public Transform tranChangeCamera;
    GameObject objDrawChange;

    public void LateUpdate()
    {
        if (target != null && tranModel == null)
        {
            Quaternion rotation;

            // Mirroring negates only forward.z, so (0.6,0,0.8) becomes (0.6,0,-0.8); LookRotation
            // then rebuilds the rotation with world up, which drops any roll of the target.
            if (mirror)
            {
                var forward = target.forward;
                forward.z = -forward.z;
                rotation = Quaternion.LookRotation(forward);
            }
            else
            {
                rotation = target.rotation;
            }

            transform.position = target.position;
            transform.rotation = rotation;
        }
        else if (target != null)
        {
            // Local pose is copied, so the result is relative to each copy's own parent rather
            // than to the source's world pose.
            if (tranChangeModel != null)
            {
                tranChangeModel.localPosition = tranModel.localPosition;
                tranChangeModel.localRotation = tranModel.localRotation;
            }

            if (tranChangeCamera != null)
            {
                tranChangeCamera.localPosition = target.localPosition;
                tranChangeCamera.localRotation = target.localRotation;
            }

            Quaternion rotation;
            rotation = target.rotation;
            // The position is read from tranChangeCamera after the copy above, while the rotation
            // stays the target's world rotation.
            transform.position = tranChangeCamera.position;
            transform.rotation = rotation;
        }
    }

    void OnDrawGizmos()
    {
    }

    void DrawLine(Vector3 vecStart, Vector3 vecDest, Color colorCur)
    {
        // Gizmos.color is shared state, so each helper sets it right before drawing.
        Gizmos.color = colorCur;
        Gizmos.DrawLine(vecStart, vecDest);
    }

    void DrawCube(Vector3 vecCenter,Vector3 vecSize,Color colorCur)
    {
        Gizmos.color = colorCur;
        Gizmos.DrawCube(vecCenter, vecSize);
    }

    void DrawChangeCamera()
    {
        if (tranChangeCamera != null)
        {
            // Created once and reused as a helper transform whose forward gives the mirrored or
            // target direction.
            if (objDrawChange == null)
            {
                objDrawChange = new GameObject();
                objDrawChange.name = "DrawChange";
            }

            objDrawChange.transform.position = tranChangeCamera.position;

            Quaternion rotation;

            if (mirror)
            {
                var forward = tranChangeCamera.forward;
                forward.z = -forward.z;
                rotation = Quaternion.LookRotation(forward);
            }
            else
            {
                rotation = target.rotation;
            }

            objDrawChange.transform.rotation = rotation;

            Vector3 vecStart = tranChangeCamera.position;
            // The line runs 10 units backward from the camera point, opposite objDrawChange's
            // forward.
            Vector3 vecEnd = vecStart - objDrawChange.transform.forward * 10.0f;

            DrawLine(vecStart,vecEnd,Color.yellow);
            DrawCube(vecStart, Vector3.one * 0.2f, Color.yellow);
        }
    }

    void DrawMatrixChange()
    {
        if (tranModel!=null)
        {
            Matrix4x4 tranTrans = tranModel.localToWorldMatrix;
             // The product applies the scale first and then tranModel's transform, so
             // target.localPosition is scaled and then placed in world space.
             Matrix4x4 tranTargetLocal = tranTrans * Matrix4x4.Scale(vecScale);
            Vector3 vecStart = tranTargetLocal.MultiplyPoint(target.localPosition);
            // The direction uses the target's unscaled world forward.
            Vector3 vecEnd = vecStart + target.forward * 10.0f;

            DrawLine(vecStart, vecEnd, Color.blue);
            DrawCube(vecStart, Vector3.one * 0.2f, Color.blue);
        }
    }
}
