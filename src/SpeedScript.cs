/*
 * Each frame writes the speed of the PlaneMovement found on settings.target into the attached
 * GUIText as a whole number.
 */
using System;
using UnityEngine;
[Serializable]
public class SpeedScript : MonoBehaviour
{
    private PlaneMovement planeMovement;
    public Settings settings;
    public float showSpeed;
    public SpeedScript()
    {
    }

    /// <summary>
    /// Until this runs, planeMovement is null and Update leaves the text unchanged.
    /// </summary>
    public virtual void SwitchPlane()
    {
        planeMovement = (PlaneMovement)settings.target.gameObject.GetComponent("PlaneMovement");
    }

    public virtual void Update()
    {
        if (planeMovement != null)
        {
            GetComponent<GUIText>().text = planeMovement.speed.ToString("0");
            showSpeed = planeMovement.speed;
            // The "0" format rounds to no decimals, so 123.6 shows as 124.
            GetComponent<GUIText>().text = showSpeed.ToString("0");
        }
    }

    public virtual void Main()
    {
    }
}
