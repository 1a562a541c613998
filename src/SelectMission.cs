/*
 * Toggles a mission list panel on and off with a touch button. Start opens the panel. In Update,
 * each touch released over buttonSelectMission flips missionSelectIsActive and shows or hides the
 * background, title and both mission buttons together, while the toggle button itself stays
 * visible. Main places all five textures relative to the screen size.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SelectMission : MonoBehaviour
{
	public GUITexture buttonSelectMission;
	public GUITexture selectMissionBackground;
	public GUITexture selectMissionText;
	public GUITexture buttonSelectMission1a;
	public GUITexture buttonSelectMission1b;
	/// <summary>
	/// Tracks whether the four panel textures are shown, and Update reads it to choose between
	/// opening and closing.
	/// </summary>
	public bool		 missionSelectIsActive = false;
	public GUIText	 missionSelect1Text;
	public SelectMission(){}
	/// <summary>
	/// All mission list elements start visible, so the list starts open.
	/// </summary>
	public virtual void Start()
	{
		missionSelectIsActive = true;
		buttonSelectMission.enabled = true;
		selectMissionBackground.enabled=true;
		selectMissionText.enabled = true;
		buttonSelectMission1a.enabled = true;
		buttonSelectMission1b.enabled = true;
	}
	public virtual void Update()
	{
		// Since alwaysTrue is true, the else branch below closes the panel whenever it is open.
		bool alwaysTrue = true;
		
			
		//---------- AL TOCCO ------------------
		foreach (Touch touch in Input.touches) 
			if (touch.phase == TouchPhase.Ended && buttonSelectMission.HitTest(touch.position))
			{
				//---- danno il via alla visualizzazione delle misioni ---
				if (!missionSelectIsActive)
				{
					missionSelectIsActive = true;
					selectMissionBackground.enabled=true;
					selectMissionText.enabled = true;
					buttonSelectMission1a.enabled = true;
					buttonSelectMission1b.enabled = true;
				}
				else
				if (missionSelectIsActive==alwaysTrue)
				{
					//----- ripristino tutto ---------
					missionSelectIsActive = false;
					selectMissionBackground.enabled=false;
					selectMissionText.enabled = false;
					buttonSelectMission1a.enabled = false;
					buttonSelectMission1b.enabled = false;
				}
				
			}
		//-------------------------------
		
	}
	public virtual void Main() {
		// Widths and heights scale with Screen.height, which keeps the button square. At 1920x1080
		// the button sits at x 1651.2, y 928.8 with a size of 108x108.
		buttonSelectMission.pixelInset = new Rect(Screen.width*0.86f, Screen.height*0.86f, Screen.height*0.10f, Screen.height*0.10f);
		selectMissionBackground.pixelInset = new Rect(Screen.width*0.20f, Screen.height*0.10f, Screen.height*0.936f, Screen.height*0.80f);
		selectMissionText.pixelInset = new Rect(Screen.width*0.20f, Screen.height*0.8f, Screen.height*0.936f, Screen.height*0.08f*1.17f);
		buttonSelectMission1a.pixelInset = new Rect(Screen.width*0.23f, Screen.height*0.7f, Screen.height*0.14f,Screen.height*0.07f);
		buttonSelectMission1b.pixelInset = new Rect(Screen.width*0.35f, Screen.height*0.7f, Screen.height*0.14f,Screen.height*0.07f);
	}
}
