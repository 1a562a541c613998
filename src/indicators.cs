/*
 * Draws three dial gauges in a row at the top left using IMGUI. For each dial, the background box
 * is drawn first, then GUIUtility.RotateAroundPivot turns the GUI matrix about the dial's centre
 * before the needle texture is drawn. speed, altitude and direction give the needle angles in
 * degrees, and Update scales speed and caps altitude before drawing.
 */
using UnityEngine;

[System.Serializable]
public class indicators : MonoBehaviour
{
    public Texture indicatorAirSpeed;

    public Texture indicatorAirSpeed2;

    public Texture indicatorAltitude;

    public Texture indicatorAltitude2;

    public Texture indicatorDirection;

    public Texture indicatorDirection2;

    public GUIStyle styleButton;

    public float rotAngle;

    public Vector2 pivotPoint;

    public float speed;

    public float altitude;

    public float direction;

    public indicators()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {

        speed*= 365;
        // Caps altitude at 365 degrees of needle rotation and leaves lower values unchanged.
        if (!((altitude < 365)))
        {
        altitude = 365;
        }
    }

    public virtual void OnGUI()
    {
        // Screen.height / 6 is integer division, so 1080 gives 180 and 1000 gives 166; the dials
        // start at x = 10, 1.25 sides and 2.5 sides, which is 10, 225 and 450 at a height of 1080.
        GUI.Box(new Rect(10, 10, (Screen.height / 6), (Screen.height / 6)), indicatorAirSpeed, styleButton);
        GUI.Box(new Rect(((Screen.height / 6) + ((Screen.height / 6) * 0.25f)), 10, (Screen.height / 6), (Screen.height / 6)), indicatorAltitude, styleButton);
        GUI.Box(new Rect(((Screen.height / 6) + ((Screen.height / 6) * 1.5f)), 10, (Screen.height / 6), (Screen.height / 6)), indicatorDirection, styleButton);

        pivotPoint = new Vector2((10 + ((Screen.height / 6) * 0.5f)), (10 + ((Screen.height / 6) * 0.5f)));
        GUIUtility.RotateAroundPivot(speed, pivotPoint);
        GUI.Box(new Rect(10, 10, (Screen.height / 6), (Screen.height / 6)), indicatorAirSpeed2, styleButton);
        // Rotating back by the same angle restores the matrix, so the next dial is drawn upright.
        GUIUtility.RotateAroundPivot(-speed, pivotPoint);

        pivotPoint = new Vector2(((Screen.height / 6) + ((Screen.height / 6) * 0.25f) + ((Screen.height / 6) * 0.5f)), (10 + ((Screen.height / 6) * 0.5f)));
        GUIUtility.RotateAroundPivot(altitude, pivotPoint);
        GUI.Box(new Rect(((Screen.height / 6) + ((Screen.height / 6) * 0.25f)), 10, (Screen.height / 6), (Screen.height / 6)), indicatorAltitude2, styleButton);
        GUIUtility.RotateAroundPivot(-altitude, pivotPoint);

        pivotPoint = new Vector2(((Screen.height / 6) + ((Screen.height / 6) * 1.5f) + ((Screen.height / 6) * 0.5f)), (10 + ((Screen.height / 6) * 0.5f)));
        GUIUtility.RotateAroundPivot(direction, pivotPoint);
        GUI.Box(new Rect(((Screen.height / 6) + ((Screen.height / 6) * 1.5f)), 10, (Screen.height / 6), (Screen.height / 6)), indicatorDirection2, styleButton);
    }

    public virtual void Main()
    {
    }
}
