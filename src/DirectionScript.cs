/*
 * Rotates this object about its z axis to follow the current plane's heading, once SwitchPlane has
 * fetched the PlaneMovement from Settings.target.
 */
using System;
using UnityEngine;

[Serializable]
public class DirectionScript : MonoBehaviour
{
	private PlaneMovement planeMovement;

	public Settings settings;

	public virtual void SwitchPlane()
	{
		planeMovement = (PlaneMovement)settings.target.gameObject.GetComponent("PlaneMovement");
	}

	public virtual void Update()
	{
		if (planeMovement != null)
		{
			// For example, a rotationy of 90 gives z = 90, and a rotationy of 0 gives z = 180.
			float z = -planeMovement.rotationy + 180;
			Quaternion localRotation = transform.localRotation;
			Vector3 eulerAngles = localRotation.eulerAngles;
			eulerAngles.z = z;
			localRotation.eulerAngles = eulerAngles;
			transform.localRotation = localRotation;
		}
	}

	public virtual void Main()
	{
	}
}
