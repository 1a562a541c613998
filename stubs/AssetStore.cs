// Stand-ins for asset-store scripts the game uses: the on-screen Joystick (its position is set by
// the host's touches), the cloud shader's CS_Cloud fade value and the FS_ShadowSimple blob shadow.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    /// <summary>Where the stick rests untouched; a throttle rests at the bottom.</summary>
    public Vector2 restPosition;
    public Vector2 position;

    public void Awake() { position = restPosition; }

    public void Stop() { position = restPosition; }
}

public class CS_Cloud : MonoBehaviour
{
    public float Fading = 1;
}

public class FS_ShadowSimple : MonoBehaviour
{
    public float size = 1, shadowHoverHeight = 0.2f;
    public bool adjustSize = true;

    public void SetSize(float newSize) { size = newSize; }
}
