/*
 * A tappable tile for one environment on the environment menu. Setup overlays a lock icon when the
 * environment is locked. A touch ending on the tile saves the environment name to PlayerPrefs. It
 * then either loads the plane-select scene or, if the environment is locked, opens the unlock
 * alert linked back to this tile and disables the menu buttons. OnAlertClose clears the lock icon
 * if the environment is now unlocked and turns the buttons back on.
 */
using I2.Loc;
using System;
using UnityEngine;

[Serializable]
public class EnvironmentSelect : MonoBehaviour
{
	public string environment;

	/// <summary>0-based index</summary>
	public int environmentIndex;

	private Locks locks;

	public GUITexture[] lockGUITextures;

	public GUITexture lockGameObject;

	public UnlockAlertScript alertBox;

	public MenuEnvironment menuEnvironment;

	public bool acceptInput;

	public BackButton backButton;

	private bool alwaysTrue;

	private float factor;

	public EnvironmentSelect()
	{
		this.acceptInput = true;
		this.alwaysTrue = true;
		this.factor = 1;
	}

	public virtual void Setup()
	{
		locks = (Locks)GameObject.Find("Locks").GetComponent(typeof(Locks));
		// factor is a tenth of the mean screen side, e.g. (1280 + 720) / 2 * 0.1 = 100 px, and the
		// lock is drawn as a square at 80% of that.
		factor = Screen.height + Screen.width;
		factor /= 2;
		factor *= 0.1f;
		acceptInput = true;
		if (Locks.IsEnvLocked(environmentIndex))
		{
			lockGameObject = GetLock();
			// offset is minus a sixth of the lock width. Subtracting it pushes the lock out past the
			// tile's top-right corner.
			float offset = -lockGameObject.pixelInset.width / 6;
			float x = GetComponent<GUITexture>().pixelInset.xMax - lockGameObject.pixelInset.width - offset;
			Rect pixelInset = lockGameObject.pixelInset;
			pixelInset.x = x;
			lockGameObject.pixelInset = pixelInset;
			float y = GetComponent<GUITexture>().pixelInset.yMax - lockGameObject.pixelInset.height - offset;
			pixelInset = lockGameObject.pixelInset;
			pixelInset.y = y;
			lockGameObject.pixelInset = pixelInset;
			lockGameObject.pixelInset = new Rect(GetComponent<GUITexture>().pixelInset.xMax - lockGameObject.pixelInset.width - offset, GetComponent<GUITexture>().pixelInset.yMax - lockGameObject.pixelInset.height - offset, factor * 0.8f, factor * 0.8f);
		}
	}

	/// <summary>
	/// Also passes the flag to the back button, so both stop taking touches together.
	/// </summary>
	public virtual void SetAcceptInput(bool accept)
	{
		acceptInput = accept;
		backButton.SetAcceptInput(accept);
	}

	public virtual void Update()
	{
		if (!acceptInput)
		{
			return;
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended && GetComponent<GUITexture>().HitTest(touch.position))
			{
				if (!Locks.IsEnvLocked(environmentIndex))
				{
					// The name is saved before the lock check, so a locked choice is stored too.
					PlayerPrefs.SetString("optionenvironment", environment);
					Application.LoadLevel("MenuPlaneSelect");
				}
				else
				{
					PlayerPrefs.SetString("optionenvironment", environment);
					alertBox.environmentIndex = environmentIndex;
					alertBox.environmentSelect = this;
					alertBox.Setup();
					alertBox.gameObject.SetActive(true);
					menuEnvironment.enableButtons(false);
				}
			}
		}
	}

	public virtual void ClearLock()
	{
		if (lockGameObject)
		{
			lockGameObject.enabled = false;
		}
	}

	public virtual void OnAlertClose()
	{
		if (!Locks.IsEnvLocked(environmentIndex))
		{
			ClearLock();
		}
		menuEnvironment.enableButtons(true);
	}

	public virtual GUITexture GetLock()
	{
		// The environment's lock status indexes the texture array, so each status value needs a
		// matching texture.
		GUITexture template = lockGUITextures[Locks.envLockStatus[environmentIndex]];
		GUITexture clone = (GUITexture)UnityEngine.Object.Instantiate(template, new Vector3(0f, 0f, 8f), Quaternion.identity);
		clone.gameObject.SetActive(true);
		clone.pixelInset = template.pixelInset;
		return clone;
	}

	public virtual void Main()
	{
	}
}
