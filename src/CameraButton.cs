/*
 * Shows a square camera button sized from screen height, with a layout chosen per device in Start;
 * when a touch ends on it while the HUD is active and Settings accepts input, it calls
 * Settings.ChangeCamera.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraButton : MonoBehaviour
{
	public GUITexture buttonCamera;

	public Settings settings;

	public Game game;

	private bool alwaysTrue;

	public virtual void Start()
	{
		// This is the default layout for devices not matched below; for example, at 1920x1080 the
		// button is about 92 px square at x 1790.
		buttonCamera.pixelInset = new Rect(Screen.width - Screen.height * 0.12f, Screen.height * 0.78f, Screen.height * 0.085f, Screen.height * 0.085f);
		if (Locks.device == Device.iPhone)
		{
			buttonCamera.pixelInset = new Rect(Screen.width - Screen.height * 0.14f, Screen.height * 0.74f, Screen.height * 0.12f, Screen.height * 0.12f);
		}
		else
		{
			if (Locks.device == Device.AndroidPhone)
			{
				buttonCamera.pixelInset = new Rect(Screen.width - Screen.height * 0.14f, Screen.height * 0.74f, Screen.height * 0.12f, Screen.height * 0.12f);
			}
			else
			{
				if (Locks.device == Device.AndroidTablet)
				{
					buttonCamera.pixelInset = new Rect(Screen.width * 0.92f, Screen.height * 0.76f, Screen.height * 0.1f, Screen.height * 0.1f);
				}
			}
		}
		buttonCamera.enabled = true;
	}

	public virtual void Update()
	{
		if (!game.hudActive)
		{
			return;
		}
		if (!settings.inputOK)
		{
			return;
		}
		// Each touch that ends on the button in the same frame triggers its own camera change.
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended && buttonCamera.HitTest(touch.position))
			{
				settings.ChangeCamera(false);
			}
		}
	}

	public virtual void Main()
	{
	}

	public CameraButton()
	{
		this.alwaysTrue = true;
	}
}
