/*
 * Reports the horizontal distance from the plane to the destination airport's finish point, in
 * units of 100 world units, either on a localized HUD label or by sending it to a compass object.
 * SwitchPlane must run first to set target and destination; until then FixedUpdate returns at
 * once.
 */
using Boo.Lang.Runtime;
using I2.Loc;
using System;
using UnityEngine;

[Serializable]
public class Distance : MonoBehaviour
{
	public Settings settings;

	private Transform target;

	public Transform destination;

	private float startingDistance;

	public bool tooClose;

	public UILabel label;

	public int updateCount;

	public bool showLabel;

	public int distance;

	public GameObject theCompass;

	public bool atAirport;

	private string labelText;

	public Distance()
	{
		this.showLabel = true;
	}

	public virtual void Start()
	{
		label = (UILabel)GetComponent(typeof(UILabel));
		updateCount = 100;
		// Falls back to an English format string when the "HudDistance" term has no translation.
		labelText = LocalizationManager.GetTermTranslation("HudDistance", false);
		if (labelText == null || labelText.Equals(string.Empty))
		{
			labelText = "DISTANCE: {0}";
		}
	}

	public virtual void SwitchPlane()
	{
		target = settings.target;
		destination = GameObject.Find(RuntimeServices.op_Addition("Airport", Game.destinationAirport) + "FinishPoint").transform;
		if (target && destination)
		{
			startingDistance = Vector3.Distance(target.position, destination.position) * 0.01f;
		}
	}

	public virtual void FixedUpdate()
	{
		if (!target || !destination)
		{
			return;
		}
		// updateCount starts at 100, so the first step measures at once; after that the distance
		// is recomputed on every seventh fixed step.
		if (updateCount++ > 5)
		{
			updateCount = 0;
			distance = (int)(Vector3.Distance(new Vector3(target.position.x, 0, target.position.z), new Vector3(destination.position.x, 0, destination.position.z)) * 0.01f);
		}
		if (!showLabel && theCompass != null)
		{
			if (atAirport)
			{
				theCompass.SendMessage("SetDistance", 0f);
			}
			else
			{
				theCompass.SendMessage("SetDistance", distance);
			}
		}
		else if (tooClose)
		{
			// Holding the counter high while too close means the distance is measured again on the
			// next step.
			updateCount = 100;
			if (showLabel)
			{
				label.text = string.Format(labelText, "-");
			}
		}
		else
		{
			if (showLabel)
			{
				label.text = string.Format(labelText, distance);
			}
		}
	}

	public virtual void Main()
	{
	}
}
