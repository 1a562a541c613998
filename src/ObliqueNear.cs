using System;
using UnityEngine;
[Serializable]
public class ObliqueNear : MonoBehaviour
{
    public Transform plane;
    public ObliqueNear()
    {
    }

    /// <summary>
    /// Rewrites the third row (indices 2, 6, 10, 14) so the near plane becomes clipPlane, given in
    /// camera space.
    /// </summary>
    public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
    {
        Vector4 _q;
        // Frustum corner opposite the plane, chosen by the signs of its normal.
        _q = projection.inverse * new Vector4(Mathf.Sign(clipPlane[0]), Mathf.Sign(clipPlane[1]), 1, 1);
        Vector4 _c;
        // Scaling the plane this way makes the far plane pass through that corner.
        _c = clipPlane * (2 / Vector4.Dot(clipPlane, _q));
        projection[2] = _c.x - projection[3];
        projection[6] = _c.y - projection[7];
        projection[10] = _c.z - projection[11];
        projection[14] = _c.w - projection[15];
        return projection;
    }

    public virtual void OnPreCull()
    {
        Matrix4x4 _p;
        _p = GetComponent<Camera>().projectionMatrix;
        Matrix4x4 _m;
        _m = GetComponent<Camera>().worldToCameraMatrix;
        Vector3 _cameraSpacePlanePos;
        _cameraSpacePlanePos = _m.MultiplyPoint(plane.position);
        Vector3 _normal;
        // Only the plane's position is used; the normal is always world down, whatever its
        // rotation.
        _normal = _m.MultiplyVector(-Vector3.up);
        _normal.Normalize();
        Vector4 _cp;
        {
            Vector4 _1 = new Vector4();
            _1[0] = _normal.x;
            _1[1] = _normal.y;
            _1[2] = _normal.z;
            _cp = _1;
            // w places the plane through plane.position.
            _cp[3] = -Vector3.Dot(_normal, _cameraSpacePlanePos);
        }
        GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix(_p, _cp);
    }

    public virtual void Main()
    {
    }
}
