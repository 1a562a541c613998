/*
 * Each frame, copies the forward and up directions of every active camera, so the last active
 * camera in Settings.cameras decides the facing.
 */
using UnityEngine;

[System.Serializable]
public class Billboard : MonoBehaviour

{
    public Settings settings;
	public float rotated = 90;

	public void Start()
	{
		settings = (Settings)GameObject.Find("Settings").GetComponent(typeof(Settings));
	}

	public void Update()
    {
        foreach (Camera cam in settings.cameras)
        {
            if (cam.gameObject.activeSelf)
                transform.LookAt(transform.position + cam.transform.rotation * Vector3.forward, cam.transform.rotation * Vector3.up);
        }
    }
	public void Main(){}
}
