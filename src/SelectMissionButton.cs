/*
 * Starts a mission when this object's own GUITexture is tapped. Update copies this button's
 * airports, reward and plane into the static Game and Settings fields. If Locks.IsLocked reports
 * the plane unlocked, it shows the loading texture and loads the MenuMapLoader scene. Otherwise it
 * hands the plane to alertBox and activates it. Both paths first call
 * missionSelect.SetAcceptInput(false).
 */
using System;
using UnityEngine;

[System.Serializable]
public class SelectMissionButton : MonoBehaviour
{
	private bool		alwaysTrue;
	public int			takeoffAirport;
	public int			destinationAirport;
	public int			missionReward;
	public int			planeIndex;
	public Locks		locks;
	public MissionSelect missionSelect;
	public UnlockAlertScript alertBox;
	public bool			acceptInput = true;
	
	public GUITexture	lockGUITexture;
	public GUITexture	loadingPleaseWait;
	
	public SelectMissionButton(){
		alwaysTrue	=true;
		acceptInput = true;
	}
	public virtual void Start()
	{
		locks = (Locks)GameObject.Find("Locks").GetComponent(typeof(Locks));	
		acceptInput = true;
	}
	
	//------------- UPDATE ------------
	public virtual void Update()
	{
		// Touches are ignored while acceptInput is false, and the constructor and Start both set
		// it to true.
		if(!acceptInput)return;
				
		foreach (Touch touch in Input.touches) 
			if (touch.phase == TouchPhase.Ended && ((GUITexture)this.gameObject.GetComponent(typeof(GUITexture))).HitTest(touch.position)) 
			{
				// These are written before the lock check, so picking a locked plane still updates
				// the selection.
				Game.takeoffAirport			=	takeoffAirport;
				Game.destinationAirport		=	destinationAirport;
				Game.missionReward			=	missionReward;
				Settings.planeIndex			=	planeIndex;
				Settings.planeName			=	Locks.planeNames[planeIndex];
	
				if(!Locks.IsLocked(planeIndex))
				{	
					//---------------------------------------------
					missionSelect.SetAcceptInput(false);
					loadingPleaseWait.gameObject.SetActive(true);
					Application.LoadLevel("MenuMapLoader");
				}	
				else
				{
					//----- AEREO BLOCCATO (pagamento !!!) -------
					//----- DEVO MOSTRARE LA RICHESTA DI SBLOCCO -----
					missionSelect.SetAcceptInput(false);
					alertBox.planeIndex				= planeIndex;
					alertBox.packIndex				= -1;
					alertBox.Setup();
					alertBox.missionSelect	= missionSelect;
					alertBox.gameObject.SetActive(true);
					
				}					
			
			}
		//-------------------------------
		
	}
	public virtual void Main() {
	}
}
