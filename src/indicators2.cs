/*
 * Draws one altitude dial with IMGUI in the same place as the second dial of indicators: a
 * background box, then a needle rotated about the dial's centre by altitude degrees.
 */
using UnityEngine;

[System.Serializable]
public class indicators2 : MonoBehaviour
{
    public Texture indicatorAltitude;

    public Texture indicatorAltitude2;

    public float altitude;

    public GUIStyle styleButton;

    public float rotAngle;

    public Vector2 pivotPoint2;

    public indicators2()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        GUI.Box(new Rect(((Screen.height / 6) + ((Screen.height / 6) * 0.25f)), 10, (Screen.height / 6), (Screen.height / 6)), indicatorAltitude, styleButton);

        // The pivot is the box centre, 1.25 sides plus half a side across and 10 plus half a side
        // down; at a height of 1080 that is (315, 100).
        pivotPoint2 = new Vector2(((Screen.height / 6) + ((Screen.height / 6) * 0.25f) + ((Screen.height / 6) * 0.5f)), (10 + ((Screen.height / 6) * 0.5f)));
        GUIUtility.RotateAroundPivot(altitude, pivotPoint2);
        GUI.Box(new Rect(((Screen.height / 6) + ((Screen.height / 6) * 0.25f)), 10, (Screen.height / 6), (Screen.height / 6)), indicatorAltitude2, styleButton);
    }

    public virtual void Main()
    {
    }
}
