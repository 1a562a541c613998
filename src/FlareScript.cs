/*
 * Each frame, moves the flare to a point a fifth of the way from the current plane toward its
 * parent's position.
 */
using System;
using UnityEngine;

[Serializable]
public class FlareScript : MonoBehaviour
{
	public Settings settings;

	public Transform plane;

	public virtual void Update()
	{
		if (gameObject.activeInHierarchy && plane)
		{
			transform.position = Vector3.Lerp(plane.position, transform.parent.position, 0.2f);
		}
	}

	public virtual void SwitchPlane()
	{
		plane = settings.target;
	}

	public virtual void Main()
	{
	}
}
