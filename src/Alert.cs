/*
 * Lays out and shows one modal alert built from GUITexture elements. A caller sets one of the
 * flags, or clears them all with Reset, and then calls Setup. Setup sizes every element from
 * GetFactor, hides them all, places the reward text for the device, and then shows only the first
 * flagged alert. The order is mission success, auto-land, restore success, restore failed, restore
 * wait. The flags are read only in Setup, so a flag change shows nothing until Setup runs again.
 */
using UnityEngine;

[System.Serializable]
public class Alert : MonoBehaviour
{
	public bool autoLand;
	public bool missionSuccess;
	public bool restoreFailed;
	public bool restoreSuccess;
	public bool restoreWait;
	public GUITexture missionSuccessBackground;
	public GUITexture restoreFailedBackground;
	public GUITexture restoreWaitBackground;
	public GUITexture restoreSuccessBackground;
	public GUITexture autoLandBackground;
	public GUITexture alertButtonCancel;
	public GUITexture alertButtonNo;
	public GUITexture alertButtonOk;
	public GUITexture missionSuccessAlertButtonOk;
	public GUITexture restoreAlertButtonOk;
	public GUITexture restoreAlertButtonCancel;
	public GUITexture alertButtonYes;
	public GUITexture alertButtonUnlock;
	public GUIText alertRewardText;

	// Gets a scale factor based on screen resolution
	public float GetFactor()
	{
		float factor = 1.0f;
		// Takes the average of width and height, times 0.1. A 1920x1080 screen gives (3000/2)*0.1
		// = 150, and that value is the unit for every alert size below.
		factor = Screen.height + Screen.width;
		factor /= 2;
		factor *= 0.1f;
		return factor;
	}

	// resets the alert flags
	public void Reset()
	{
		// Only clears the flags and hides nothing on screen. Setup has to run afterwards for the
		// change to show.
		autoLand = false;
		missionSuccess = false;
		restoreFailed = false;
		restoreSuccess = false;
		restoreWait = false;
	}

	// Setup is treated like the start of the Alert game object
	public void Setup()
	{
		float factor = GetFactor();
		float x = factor * 5;
		// The auto-land box sits 45 pixels below the bottom edge. Its Yes/No buttons are lowered
		// later by the same amount less 10.
		int landOffset = 45;

		// A centred square with side 5*factor, which is 750 pixels when factor is 150.
		missionSuccessBackground.pixelInset = new Rect((Screen.width - x) / 2, (Screen.height - x) / 2, x, x);
		autoLandBackground.pixelInset = new Rect(0, -landOffset, x, x); 

		missionSuccessBackground.enabled = false;
		autoLandBackground.enabled = false;

		// Buttons stack at the left. Ok, Yes and Unlock share the upper slot at 1.5*factor, and
		// Cancel and No share the lower slot at 0.2*factor. Each is 3*factor wide and factor tall.
		alertButtonOk.pixelInset = new Rect(factor, factor * 1.5f, factor * 3, factor);
		alertButtonYes.pixelInset = new Rect(factor, factor * 1.5f, factor * 3, factor);
		alertButtonUnlock.pixelInset = new Rect(factor, factor * 1.5f, factor * 3, factor);
		alertButtonCancel.pixelInset = new Rect(factor, factor * 0.2f, factor * 3, factor);
		alertButtonNo.pixelInset = new Rect(factor, factor * 0.2f, factor * 3, factor);

		// Everything starts hidden so that only the branch chosen below becomes visible.
		missionSuccessAlertButtonOk.enabled = false;
		alertButtonOk.enabled = false;
		alertButtonYes.enabled = false;
		alertButtonUnlock.enabled = false;
		alertButtonCancel.enabled = false;
		alertButtonNo.enabled = false;

		// The restore elements go through SetEnabled, so an unassigned one is skipped.
		SetEnabled(restoreAlertButtonOk, false);
		SetEnabled(restoreAlertButtonCancel, false);
		SetEnabled(restoreSuccessBackground, false);
		SetEnabled(restoreFailedBackground, false);
		SetEnabled(restoreWaitBackground, false);

		//mission success text
		if(Locks.device == Device.iPad)
		{
			// The reward text sits a quarter factor right of centre. On an iPad screen 1024 wide
			// or less, the downward offset falls from 0.27*factor to 0.11*factor. A device
			// matching none of the three branches keeps its text position, size and enabled state.
			alertRewardText.pixelOffset = new Vector2(Screen.width/2 + (factor*0.25f), Screen.height/2 - (factor*0.27f));
			alertRewardText.material.color = Color.white;
			
			alertRewardText.enabled = false;

			alertRewardText.fontSize = 60;

			if(Screen.width <= 1024 )
				alertRewardText.pixelOffset = new Vector2(Screen.width/2 + (factor*0.25f), Screen.height/2 - (factor*0.11f));
				
		} else if (Locks.device == Device.iPhone) {

			alertRewardText.pixelOffset = new Vector2(Screen.width / 2 + (factor * 0.25f), Screen.height / 2 - (factor * 0.27f));
			alertRewardText.material.color = Color.white;

			alertRewardText.enabled = false;

			alertRewardText.fontSize = 30;

		} else if (Locks.os == OS.Android) {

			alertRewardText.pixelOffset = new Vector2(Screen.width / 2 + (factor * 0.25f), Screen.height / 2 - (factor * 0.27f));
			alertRewardText.material.color = Color.white;

			alertRewardText.enabled = false;

			alertRewardText.fontSize = 60;
			// Android screens narrower than 1300 get left-anchored text, placed 0.43*factor below
			// centre.
			if(Screen.width < 1300)
			{
				alertRewardText.anchor = TextAnchor.MiddleLeft;
				alertRewardText.pixelOffset = new Vector2(Screen.width / 2 + (factor * 0.25f), Screen.height / 2 - (factor * 0.43f));
			}

		}

		// The flags are tested in priority order, so when several are set only the first is shown.
		// When none is set, every alert stays hidden.
		if (missionSuccess)
		{
			missionSuccessBackground.enabled = true;
			missionSuccessAlertButtonOk.enabled = true;
			alertRewardText.enabled = true;
			// Centred horizontally by moving half of its 3*factor width left of centre, and placed
			// 2.1*factor below centre.
			missionSuccessAlertButtonOk.pixelInset = new Rect(Screen.width / 2 - (factor * 1.5f), Screen.height / 2 - (factor * 2.1f), factor * 3, factor);
		}
		else if (autoLand)
		{
			autoLandBackground.enabled = true;
			alertButtonYes.enabled = true;
			alertButtonNo.enabled = true;
			// Lowered by landOffset less 10, which is 35 pixels, to follow the lowered background.
			alertButtonYes.pixelInset = new Rect(factor, factor * 1.5f - landOffset + 10, factor * 3, factor);
			alertButtonNo.pixelInset = new Rect(factor, factor * 0.2f - landOffset + 10, factor * 3, factor);
		}
		else if (restoreSuccess)
		{
			restoreSuccessBackground.enabled = true;
			restoreAlertButtonOk.enabled = true;
			// The restore dialog is 4*factor by 5*factor and centred. Its Ok button is 2*factor
			// wide, 0.6*factor tall and 1.5*factor below centre.
			restoreSuccessBackground.pixelInset = new Rect(Screen.width / 2 - factor * 2, Screen.height / 2 - factor * 2.5f, factor * 4, factor * 5);
			restoreAlertButtonOk.pixelInset = new Rect(Screen.width / 2 - factor, Screen.height / 2 - factor * 1.5f, factor * 2, factor * 2 * 0.3f);
		}
		else if (restoreFailed)
		{
			restoreFailedBackground.enabled = true;
			restoreAlertButtonOk.enabled = true;
			restoreFailedBackground.pixelInset = new Rect(Screen.width / 2 - factor * 2, Screen.height / 2 - factor * 2.5f, factor * 4, factor * 5);
			restoreAlertButtonOk.pixelInset = new Rect(Screen.width / 2 - factor, Screen.height / 2 - factor * 1.5f, factor * 2, factor * 2 * 0.3f);
		}
		else if (restoreWait)
		{
			// The wait dialog enables no button.
			restoreWaitBackground.enabled = true;
			restoreWaitBackground.pixelInset = new Rect(Screen.width / 2 - factor * 2, Screen.height / 2 - factor * 2.5f, factor * 4, factor * 5);
		}
	}

	// called only by Setup to disable GUITextures
	public void SetEnabled(GUITexture guiTexture, bool active)
	{
		// A missing or destroyed Unity object tests false, so such a texture is skipped.
		if (guiTexture)
			guiTexture.enabled = active;
	}
    public void Main(){}
}
