/*
 * Each physics step, sets this object's yaw to that of every active camera in Settings.cameras,
 * plus the rotated offset. When several cameras are active, the last one in the list wins.
 */
using UnityEngine;

[System.Serializable]
public class AutoFaceCamera : MonoBehaviour

{
    public Settings settings;
	public float rotated = 90;

	public void Start()
	{
            settings = (Settings)GameObject.Find("Settings").GetComponent(typeof(Settings));
	}

    public void FixedUpdate()
    {
        foreach (Camera cam in settings.cameras)
        {
            if (cam.gameObject.activeSelf)
            {
                Quaternion q = transform.rotation;
                Vector3 euler = q.eulerAngles;
                euler.y = cam.transform.rotation.eulerAngles.y + rotated;
                q.eulerAngles = euler;
                transform.rotation = q;
            }
        }
    }
    public void Main(){}
}
