/*
 * Turns this indicator so it points along the line from the destination airport to the current
 * plane, as a rotation in the screen plane. SwitchPlane picks both targets, Start decides per
 * device whether this indicator is shown, and Update rotates it only when shown.
 */
using UnityEngine;

[System.Serializable]
public class MissionScript : MonoBehaviour
{
	public GameObject destination;
	private GameObject plane;
	public Settings settings;
	public bool outlinedIndicator; 	//Toggles between the arrow pointer and a solid indicator
	public bool on;

	public virtual void SwitchPlane()
	{
		// Airport numbers of zero or below keep the previous destination.
		if(Game.destinationAirport > 0)
			destination = GameObject.Find("Airport" + Game.destinationAirport + "SafeLandingZone");
		plane = settings.target.gameObject;
	}

	public virtual void Start()
	{
		Behaviour indicator = GetComponent("UITexture") as Behaviour;
		//On tablets hide the outlined indicator and show the other one
		if(Locks.device == Device.AndroidTablet || Locks.device == Device.iPad){
			if(outlinedIndicator){
				indicator.enabled = false;
				on = false;
			}else{
				indicator.enabled = true;
				on = true;
			}
		}else{
			if(outlinedIndicator){
				on = true;
				indicator.enabled = true;
			}else{
				on = false;
				indicator.enabled = false;
			}
		}
	}

	public virtual void Update()
	{
		if(on){
			if(plane != null){
				if(destination != null){
					Vector3 direction = plane.transform.position - destination.transform.position;
					Quaternion rot = Quaternion.LookRotation(direction);
					// The negated yaw of the destination-to-plane vector becomes the z rotation; x
					// and y rotation are kept.
					float angle = -rot.eulerAngles.y;
					Quaternion angle2 = transform.localRotation;
					Vector3 euler = angle2.eulerAngles;
					euler.z = angle;
					angle2.eulerAngles = euler;
					transform.localRotation = angle2;
				}
			}
		}

	}
}
