/*
 * Holds three inspector-set floats, x, y and z, with no behaviour.
 */
using System;

[Serializable]
public class CameraSettings : UnityEngine.MonoBehaviour
{
	public float x;

	public float y;

	public float z;

	public virtual void Main()
	{
	}
}
