/*
 * Turns a speed needle. SwitchPlane caches the target plane's PlaneMovement, and until that has
 * been done Update does nothing. After that, each frame maps the plane's speed to the needle's z
 * rotation.
 */
using UnityEngine;

[System.Serializable]
public class Airspeed : MonoBehaviour
{
	private PlaneMovement planeMovement;
	public Settings settings;
	private float speed;

	public void SwitchPlane()
	{
		planeMovement = (PlaneMovement)settings.target.gameObject.GetComponent("PlaneMovement");
	}

	// Update is called once per frame
	public void Update()
	{
		if (planeMovement != null)
		{
			// Example: maxSpeed 300 and speed 250 give 250/500*365 = 182.5, so z = 180 - 182.5 =
			// -2.5. At speed 0 the needle rests at 180.
			speed = planeMovement.speed / (planeMovement.maxSpeed + 200);
			speed *= 365;
			float fromAngle = -speed + 180;
			Quaternion q = transform.localRotation;
			Vector3 euler = q.eulerAngles;
			euler.z = fromAngle;
			q.eulerAngles = euler;
			transform.localRotation = q;
		}
	}
    public void Main(){}
}
