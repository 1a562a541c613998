/*
 * Turns an altimeter needle. SwitchPlane caches the target plane's PlaneMovement, and Update then
 * maps the plane's y position to a z rotation of 180 minus the scaled altitude.
 */
using UnityEngine;

[System.Serializable]
public class AltitudeScript : MonoBehaviour
{
	public float factor = 2;
	private PlaneMovement planeMovement;
	public Settings settings;
	public bool slowIndicator;
	private float altitude;

	public void SwitchPlane()
	{
		planeMovement = (PlaneMovement)settings.target.gameObject.GetComponent("PlaneMovement");
	}

	// Update is called once per frame
	public void Update()
	{
		if (planeMovement != null)
		{
			altitude = planeMovement.positiony;

			// different calibrations to reach 360 degrees (0-3600 overall changes done by 0.1f)
			if (slowIndicator)
				altitude *= (0.01f * factor);
			else
				altitude *= (0.1f * factor);
			float fromAngle = -altitude + 180;
			Quaternion q = transform.localRotation;
			Vector3 euler = q.eulerAngles;
			euler.z = fromAngle;
			q.eulerAngles = euler;
			transform.localRotation = q;
		}
	}
    public void Main(){}
}
