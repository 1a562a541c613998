/*
 * Before each cull, replaces the attached camera's projection with an oblique one whose near plane
 * lies on a horizontal plane through the plane transform's position.
 */
using System;
using UnityEngine;
[Serializable]
public class ObliqueNear : MonoBehaviour
{
    public Transform plane;
    public ObliqueNear()
    {
    }

    public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
    {
        // q is the clip-space corner opposite the plane, mapped back to camera space; scaling the
        // plane by 2/dot(plane, q) makes the new far plane pass through that corner.
        Vector4 q = projection.inverse * new Vector4(Mathf.Sign(clipPlane[0]), Mathf.Sign(clipPlane[1]), 1, 1);
        Vector4 c = clipPlane * (2 / Vector4.Dot(clipPlane, q));
        // Elements 2, 6, 10 and 14 form the third row in column-major order, which becomes the
        // scaled plane minus the fourth row.
        projection[2] = c.x - projection[3];
        projection[6] = c.y - projection[7];
        projection[10] = c.z - projection[11];
        projection[14] = c.w - projection[15];
        return projection;
    }

    public virtual void OnPreCull()
    {
        Matrix4x4 projection = GetComponent<Camera>().projectionMatrix;
        Matrix4x4 worldToCamera = GetComponent<Camera>().worldToCameraMatrix;
        Vector3 cameraSpacePlanePos = worldToCamera.MultiplyPoint(plane.position);
        Vector3 normal = worldToCamera.MultiplyVector(-Vector3.up);
        normal.Normalize();
        // The w term puts the plane through the plane transform's camera-space position.
        Vector4 clipPlane = new Vector4(normal.x, normal.y, normal.z, -Vector3.Dot(normal, cameraSpacePlanePos));
        GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix(projection, clipPlane);
    }

    public virtual void Main()
    {
    }
}
