/*
 * Drives the in-flight help layer: tutorial tips, the auto-land button and its confirmation, the
 * map overlay and one NGUI alert panel. Init reads PlayerPrefs, device and language to choose how
 * tips appear. Phones and non-English devices get localized alert text, and other devices get
 * on-screen GUITexture graphics. The gameplay callbacks then move through a tip sequence of
 * throttle, takeoff, direction and taxi, saving each finished tip as "false" in PlayerPrefs.
 * Update polls touches for the map and auto-land buttons. ShowMap records which tips and which
 * alert were visible in fields that HideMap restores, so the two must be called as a pair.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class Helps : MonoBehaviour {
	
	/// <summary>
	/// Makes the scene search in DoubleCheckMapTerrain run at most once per instance, even when
	/// that search finds nothing.
	/// </summary>
	private bool mapTerrainDoubleCheck;
	
	/// <summary>
	/// When false, a game-over call to ShowMap skips the map and leaves straight for the main menu
	/// through gameOverMapClosePressed.
	/// </summary>
	public bool showMapOnCrash;
	
	public GameObject autoLandAlert;
	
	/// <summary>
	/// Private and never reassigned here, so the animated branches of ShowAlert and HideAlert run
	/// whenever callers pass true.
	/// </summary>
	private bool animateHelpAlert = true;
	/// <summary>
	/// Lets DirHelp start the direction-tip coroutine only once per instance.
	/// </summary>
	private bool dirHelpShown;
	
	/// <summary>
	/// Holds text queued while the alert animates out; FinishHidingAlert shows it once the hide
	/// tween is done, and null means nothing is queued.
	/// </summary>
	private string alertToShow;
	private bool mapActive;
	
	public GameObject missionFailed;
	public GameObject mapTerrain;
	public GameObject map;
	public GameObject mapUI;
	
	public GameObject missionSelectUI;
	
	public GameObject distanceLabel;
		
	public GameObject mapBackiPhone;
	public GameObject mapBackiPad;
	
	public GameObject warpButtons;
	
	public GameObject buttonCamera;
	public GameObject buttonPause;
	
	public Settings settings;
	
	public GameObject destination;

	/// <summary>
	/// Decides whether the auto-land button should be visible. SwitchPlane sets it from
	/// settings.debug, the destination trigger sets it on entry and clears it on exit, and HideMap
	/// restores the button from it.
	/// </summary>
	public bool autoLandActive = false;
	public GUITexture autoLand;
	
	
	
	private bool alwaysTrue = true;
	
	
	
	public Alert alert;
	/// <summary>
	/// Set when ShowAlert shows text and cleared at once by HideAlert, even while the hide
	/// animation is still running; FinishHidingAlert reads it so it does not deactivate an alert
	/// that was shown again meanwhile.
	/// </summary>
	public bool alertShowing = false;
	
	
		
	/// <summary>
	/// Gates the auto-land touch handling in Update; it is cleared while the map or the auto-land
	/// confirmation is up.
	/// </summary>
	public bool acceptInput = true;
	
	public Game game;
		
	public GUITexture buttonYes;
	public GUITexture buttonNo;
	
	
	public Pause pause;
	
	
	public GUITexture buttonMap;
	public GUITexture buttonMapFore;
	
	public UILabel alertLabel;
	public GameObject nguiAlert;


	public GameObject blankStopTip;
	public GameObject StopTip;
	
	/// <summary>
	/// Indexed by airport number; Init leaves slot 0 empty and fills slots 1..N from "tipStop1",
	/// "tipStop2" and so on.
	/// </summary>
	public GameObject[] stopTips;
	public bool showStopTips = true;
	
	public GUITexture tipAccelerator;
	public GUITexture tipJoystick;
	public GUITexture tipDirection;
	
	public bool tipAcceleratorActive = false;
	public bool tipJoystickActive = false;
	public bool tipDirectionActive = false;
	
	public GameObject tipDirectionBlank;
	public bool tipDirectionBlankActive = false;
	

	public bool showAccel = true;
	public bool showTakeoff = true;
	public bool showDestinationDir = true;
	public bool showTaxi = true;
	
	
	/// <summary>
	/// "normal" unless stored otherwise; "reversed" and values starting with "accelerometer" select
	/// different takeoff tips.
	/// </summary>
	public string prefOptionJoystick;
	
	
	
	
	
	/// <summary>
	/// Label text of an alert that ShowMap hid; null means HideMap has nothing to restore.
	/// </summary>
	public string alertShowingBeforeMap;
	
	/// <summary>
	/// True for phones and for any language not starting with "English". In that case tips are
	/// shown as localized alert text instead of GUITexture graphics.
	/// </summary>
	private bool foreignOrPhone;
	/// <summary>
	/// Records whether the most recent began touch started on the auto-land button, so a drag that
	/// only ends on it does not trigger it.
	/// </summary>
	private bool buttonBeganInAutoLand;
	
	
	/// <summary>
	/// Sets stopTips, foreignOrPhone, prefOptionJoystick and the show flags, which SwitchPlane and
	/// the tip methods read, so this must run before them.
	/// </summary>
	public virtual  void  Init (){
		
		
		// One extra slot so airport numbers index directly: with 3 airports the array has 4
		// entries and slots 1..3 hold tipStop1..tipStop3. A marker that is not found stays null,
		// and SwitchPlane checks for that.
		stopTips = new GameObject[settings.airports.Length + 1];
		for (int i = 1; i < stopTips.Length; i++)
			{
			stopTips[i] = GameObject.Find("tipStop" + i);
			}
		
		string deviceLanguage = Locks.currentLanguage();
		// A null, blank or "English…" language counts as English.
		if(deviceLanguage == null || deviceLanguage.Trim().Length == 0 || deviceLanguage.StartsWith ("English")) foreignOrPhone = false;
		else foreignOrPhone = true;
		
		// Phones use the alert-text style whatever the language.
		if(Locks.device == Device.AndroidPhone || Locks.device == Device.iPhone) foreignOrPhone = true;
		
		//set sizes of map button
		buttonMap.pixelInset = new Rect(Screen.width - Screen.height * 0.12f, Screen.height * 0.68f, Screen.height * 0.085f, Screen.height * 0.085f);
		
		// Sizes are in units of screen height so the button stays square. On a 1136x640 iPhone it
		// is 76.8 px wide at x = 1136 − 89.6 = 1046.4 and y = 390.4.
		if(Locks.device == Device.iPhone) buttonMap.pixelInset = new Rect(Screen.width - Screen.height * 0.14f, Screen.height * 0.61f, Screen.height * 0.12f, Screen.height * 0.12f);
		else if(Locks.device == Device.AndroidPhone) buttonMap.pixelInset = new Rect(Screen.width - Screen.height * 0.14f, Screen.height * 0.61f, Screen.height * 0.12f, Screen.height * 0.12f);
		else if(Locks.device == Device.AndroidTablet) buttonMap.pixelInset = new Rect(Screen.width * 0.92f, Screen.height * 0.63f, Screen.height * 0.1f, Screen.height * 0.1f);
		
		
		// Insets the foreground 8% of the width on each side: a 100 px button gives shrinkage 8
		// and an 84 px foreground sharing its centre.
		float shrinkage = buttonMap.pixelInset.width * 0.08f;
		buttonMapFore.pixelInset = new Rect(buttonMap.pixelInset.xMin + shrinkage, buttonMap.pixelInset.yMin + shrinkage, buttonMap.pixelInset.width - shrinkage * 2, buttonMap.pixelInset.height - shrinkage * 2);
		
		
		
		bool helpsOn = false;
		
		
		prefOptionJoystick = PlayerPrefs.GetString("optionjoystick", "normal");
		
		
		// Only the exact value "off" disables helps; any other stored value, or none, enables
		// them.
		string prefOptionHelps = PlayerPrefs.GetString("optionhelps");
		if(prefOptionHelps == "off") helpsOn = false;
		else helpsOn = true;
		
		
		
		// May write "off" and clear settings.helpsOn once more than three landings are recorded;
		// helpsOn above was read before this call, and showStopTips is reassigned below.
		CheckSuccessfulLandings();
		
		acceptInput = true;
		
		
		if(!helpsOn)
			{
			showStopTips = false;
			showAccel = false;
			showTakeoff = false;
			showDestinationDir = false;
			showTaxi = false;
			}
		else
			{
			showStopTips = true;
			// Each tip's state persists across sessions as the strings "true" and "false", with
			// "true" as the default.
			showAccel = (PlayerPrefs.GetString("tips_showAccel", "true") == "true");
			showTakeoff = (PlayerPrefs.GetString("tips_showTakeoff", "true") == "true");
			showDestinationDir = (PlayerPrefs.GetString("tips_showDestinationDir", "true") == "true");
			showTaxi = true;
			}
		
		
		
		// In alert-text mode every graphic tip is hidden and the throttle tip appears as localized
		// alert text.
		if (foreignOrPhone)
			{
			tipAccelerator.gameObject.SetActive(false);
			tipJoystick.gameObject.SetActive(false);
			tipDirection.gameObject.SetActive(false);
			
			if(showAccel) ShowAlert(I2.Loc.LocalizationManager.GetTermTranslation("TipThrottle", false), true);
			}
		else
			{
			//this will position the ony-screen instructions properly
			//set the tip positions
			tipAccelerator.pixelInset = new Rect(Screen.width * 0.15f, Screen.height * 0.2f, Screen.height * 0.2f, Screen.height * 0.2f);
			tipJoystick.pixelInset = new Rect(Screen.width * 0.7f, Screen.height * 0.2f, Screen.height * 0.2f, Screen.height * 0.2f);
			
			// Picks one of three layouts by aspect ratio: below 1.4 (4:3 is 1.33), 1.58 and above
			// (16:9 is 1.78), or the middle band (3:2 is 1.5).
			float screenRatio = (float)Screen.width / Screen.height;
			if(screenRatio < 1.4f) {
				tipDirection.pixelInset = new Rect(Screen.width * 0.132f, Screen.height * 0.59f, Screen.height * 0.2f, Screen.height * 0.2f);
			}
			else if(screenRatio >= 1.58f) {
				tipDirection.pixelInset = new Rect(Screen.width * 0.111f, Screen.height * 0.6f, Screen.height * 0.2f, Screen.height * 0.2f);
			}
			else {
				tipDirection.pixelInset = new Rect(Screen.width * 0.15f, Screen.height * 0.57f, Screen.height * 0.2f, Screen.height * 0.2f);
			}
			
			
			// Only the accelerator tip shows at start; TakeoffHelp and showDirHelp show the later
			// ones.
			tipAccelerator.gameObject.SetActive(showAccel);
			tipJoystick.gameObject.SetActive(false);
			tipDirection.gameObject.SetActive(false);
			}
		
		
		
		
	}
	
	
	
	
	
	
	/// <summary>
	/// With warp speed showing on iPad the button drops to 0.48 of screen height from 0.58;
	/// otherwise phones and Android tablets override the default rect.
	/// </summary>
	public virtual  void  layoutAutoland (){
		if(Locks.device == Device.iPad && ((Pause)settings.pause.GetComponent(typeof(Pause))).warpSpeedShowing) {
			autoLand.pixelInset = new Rect(Screen.width - Screen.height * 0.12f, Screen.height * 0.48f, Screen.height * 0.085f, Screen.height * 0.085f);
			}
		else {
			autoLand.pixelInset = new Rect(Screen.width - Screen.height * 0.12f, Screen.height * 0.58f, Screen.height * 0.085f, Screen.height * 0.085f);
			
			if(Locks.device == Device.iPhone) autoLand.pixelInset = new Rect(Screen.width - Screen.height * 0.14f, Screen.height * 0.48f, Screen.height * 0.12f, Screen.height * 0.12f);
			else if(Locks.device == Device.AndroidPhone) autoLand.pixelInset = new Rect(Screen.width - Screen.height * 0.14f, Screen.height * 0.48f, Screen.height * 0.12f, Screen.height * 0.12f);
			else if(Locks.device == Device.AndroidTablet) autoLand.pixelInset = new Rect(Screen.width * 0.92f, Screen.height * 0.5f, Screen.height * 0.1f, Screen.height * 0.1f);
			}
		
		
		
		
		}
	

	
	
	
	

	/// <summary>
	/// Moves both stop-tip variants onto the destination airport's marker. It then finds the zone
	/// named "Airport&lt;n&gt;AutoLandZone" that the trigger callbacks compare against. The
	/// auto-land button starts visible only in debug mode.
	/// </summary>
	public virtual  void  SwitchPlane (){
		
		
		// The bounds check keeps any destination number from indexing past stopTips; slot 0 and
		// markers that were not found are null, and the next line skips them.
		if(showStopTips && Game.destinationAirport >= 0 && Game.destinationAirport < stopTips.Length) 
			{
			
			if(stopTips[Game.destinationAirport]) 
				{
				StopTip.transform.position = stopTips[Game.destinationAirport].transform.position;
				blankStopTip.transform.position = stopTips[Game.destinationAirport].transform.position;
				}
		
			// Alert-text mode shows the blank variant of the stop tip instead of the graphic one.
			if(foreignOrPhone)
				{
				StopTip.SetActive(false);
				blankStopTip.SetActive(true);
				}
			else
				{
				blankStopTip.SetActive(false);
				StopTip.SetActive(true);
				}
			
			}
		
		  // Find returns null when no zone has that name, and then no trigger object will match
		  // destination.
		  destination = GameObject.Find("Airport" + Game.destinationAirport + "AutoLandZone");
		  
		  autoLandActive = settings.debug;
		  
		  
		  autoLand.gameObject.SetActive(autoLandActive);
		
		}
		
		
		
		
		
		
		 /// <summary>
		 /// In debug mode the button stays on after leaving the zone.
		 /// </summary>
		 public virtual  void  ExitTriggered ( GameObject  gameObject  )
        {
                if(!settings.debug && gameObject == destination)
                  {
                  autoLandActive = false;
                 	autoLand.gameObject.SetActive(autoLandActive);
                  }
                }
		
	public virtual  void  EnterTriggered ( GameObject  gameObject  )
        {
                if(gameObject == destination)
                  {
                  autoLandActive = true;
                 	autoLand.gameObject.SetActive(autoLandActive);
                  }
                }
		
		
		
	
	
	
//BEGIN MAP BUTTON

	
	
	public virtual  void  DoubleCheckMapTerrain (){
		// Falls back to the first MapTerrain in the scene, and only on the first call.
		if (!mapTerrainDoubleCheck)
			{
			mapTerrainDoubleCheck = true;
			
			if(!mapTerrain) {
				//attempt to find it on this level
				MapTerrain[] ar = FindObjectsOfType(typeof(MapTerrain)) as MapTerrain[];
				if(ar.Length > 0) mapTerrain = ar[0].mapTerrain;
				}
			
			
			
			}
		}
		
			 /// <summary>
			 /// Turns the map terrain back on if it was deactivated while the map is showing.
			 /// </summary>
			 public virtual  void  CheckMapTerrain (){
				
			//this method handles the case when the level model disappears from a map switch
				//	it doesn't enable the numbered terrains until the map terrain itself has been turned off
				//otherwise you would see its model briefly even if it editor says off
			
			if ( mapTerrain && map.activeInHierarchy && !mapTerrain.activeInHierarchy)
				{
				mapTerrain.SetActive(true);
				}
			
			}
		

	
	
	
	
	
	
	
	
	
	public virtual  void  Update (){
		
			
		
		// Everything here, the map button included, is ignored while the HUD is off.
		if(!game.hudActive) return;					//handle case of Milestone alert view happening on top of pause menu
		
		
		
		
		
		
		//handle MapButton separately
		// because it should work even when the instructions are up
		Vector2  touch;
		
		// The map button fires on touch end. This loop runs before the acceptInput check so the
		// map still opens while tips are up, and ShowMap itself refuses while the game is paused.
		foreach (Touch currentTouch in Input.touches) {
			touch = currentTouch.position;
			
			
			if(currentTouch.phase == TouchPhase.Ended)
				{
				
				if(buttonMap.gameObject.activeSelf && buttonMap.HitTest(touch)) ShowMap(false);
				
				}
			
			
		}
		
		
		
		
		
		//can't touch when we're pausing, etc.
		if(!acceptInput) return;
		// A hidden button means the plane is outside the auto-land zone, which is always the case
		// outside debug mode.
		if(!autoLand.gameObject.activeSelf) return;
		if(settings.crashed) return;
		
		
		
		
		
		
		
		
		foreach (Touch currentTouch in Input.touches) {
			
			// The else belongs to the inner if, so every began touch sets the flag either way;
			// with several touches in one frame, the last began touch wins.
			if(currentTouch.phase == TouchPhase.Began)
				if(autoLand.HitTest(currentTouch.position)) buttonBeganInAutoLand = true;
				else buttonBeganInAutoLand = false;
			
			if(currentTouch.phase == TouchPhase.Ended && autoLand.HitTest(currentTouch.position))
				{
				
				if(!buttonBeganInAutoLand) continue;
				
				
				
				// Pauses the game, blocks input and shows the yes/no confirmation;
				// autoLandYesPressed and autoLandNoPressed undo this.
				settings.inputOK = false;
				pause.SetPause(true, false);
				acceptInput = false;

				autoLandAlert.SetActive(true);

				if(settings.compassCanvas) settings.compassCanvas.SetActive(false);
				
				}
			}
		
		
		
		
		}
	
	
	
	
		/// <summary>
		/// Stores "MainMenu" in Locks.LevelToLoad and loads the InterstitialAd scene.
		/// </summary>
		public virtual  void  gameOverMapClosePressed (){
	
			Resources.UnloadUnusedAssets();
			Locks.LevelToLoad = "MainMenu";
			Application.LoadLevel("InterstitialAd");
		
		}
		 
	/// <summary>
	/// Unpauses and restores input before handing over to game.AutoLand; the compass canvas hidden
	/// by Update is not shown again on this path.
	/// </summary>
	public virtual  void  autoLandYesPressed (){

		settings.inputOK = true;
		autoLandAlert.SetActive(false);
		acceptInput = true;
		pause.SetPause(false, false);
	
		game.AutoLand();
	
	}
	
	
	
	/// <summary>
	/// Undoes everything Update did when the button was pressed, compass included.
	/// </summary>
	public virtual  void  autoLandNoPressed (){
		settings.inputOK = true;
		autoLandAlert.SetActive(false);
		acceptInput = true;

		if(settings.compassCanvas) settings.compassCanvas.SetActive(true);
		
		pause.SetPause(false, false);
		}
	
	
	
	
	
		/// <summary>
		/// Clears every tip without animation, for when the plane lands itself.
		/// </summary>
		public virtual  void  AutoLandedHideTips (){
			
			if(blankStopTip) blankStopTip.SetActive(false);
			if(StopTip) StopTip.SetActive(false);
			
			HideAlert(false);
			
			if(tipDirectionBlank) tipDirectionBlank.SetActive(false);
			
			}
	
	
	
	
	
	
	/// <summary>
	/// The count is capped at 100. The fourth landing makes it 4, which is above 3, so
	/// CheckSuccessfulLandings turns helps off.
	/// </summary>
	public virtual  void  BumpSuccessfulLandings (){
		int successfulLandings = PlayerPrefs.GetInt("tips_successfulLandings", 0);
		if(successfulLandings < 100) successfulLandings++;
		PlayerPrefs.SetInt("tips_successfulLandings", successfulLandings);
		
		CheckSuccessfulLandings();
		}
	
	public virtual  void  CheckSuccessfulLandings (){
		int successfulLandings = PlayerPrefs.GetInt("tips_successfulLandings", 0);
		if(successfulLandings > 3)
			{
			 showStopTips = false;
			 PlayerPrefs.SetString("optionhelps", "off");
			 settings.helpsOn = false;
			}
		}
		
		
	
	
	
	
	
	/// <summary>
	/// Retires the accelerator tip for good even when helps are off; the takeoff tip shows only
	/// when helps are on.
	/// </summary>
	public virtual  void  TakeoffHelp (){
		
		
		if(showAccel)
			{
			showAccel = false;
			tipAccelerator.gameObject.SetActive(false);
			PlayerPrefs.SetString("tips_showAccel", "false");
			}
		if(!settings.helpsOn) return;
		
		if (foreignOrPhone)
			{
			if(showTakeoff)
				{
				// Each control scheme gets its own localized takeoff tip.
				if(prefOptionJoystick.Equals("reversed")) ShowAlert(I2.Loc.LocalizationManager.GetTermTranslation("TipReversed", false), true);
				else if(prefOptionJoystick.StartsWith("accelerometer")) ShowAlert(I2.Loc.LocalizationManager.GetTermTranslation("TipAccel", false), true);
				else ShowAlert(I2.Loc.LocalizationManager.GetTermTranslation("TipJoystick", false), true);
				}
			}
		else
			{
			// In graphic mode only the normal joystick has a takeoff graphic; reversed and
			// accelerometer layouts get no tip.
			if(showTakeoff && !prefOptionJoystick.Equals("reversed") && !prefOptionJoystick.StartsWith("accelerometer")) tipJoystick.gameObject.SetActive(true);
			}
		
		
		
		}
	
	/// <summary>
	/// Retires the accelerator and takeoff tips, then starts the direction tip once, provided helps
	/// are on.
	/// </summary>
	public virtual  void  DirHelp (){
		
		if(showAccel)
			{
			showAccel = false;
			tipAccelerator.gameObject.SetActive(false);
			HideAlert(true);
			PlayerPrefs.SetString("tips_showAccel", "false");
			}
		if(showTakeoff)
			{
			showTakeoff = false;
			tipJoystick.gameObject.SetActive(false);
			HideAlert(true);
			PlayerPrefs.SetString("tips_showTakeoff", "false");
			}
			
		
		if(!settings.helpsOn) return;
		
		
		if(showDestinationDir && !dirHelpShown)
			{
			dirHelpShown = true;
			
			// With digital instruments the direction tip is skipped and FlyingSteady retires all
			// pending tips at once.
			if(settings.digitalInstruments) FlyingSteady();		//then don't bother
			else StartCoroutine(showDirHelp());
			
			}
			
		}
	
	/// <summary>
	/// Waits 8 s, then shows the direction tip unless the plane has crashed; 24 s later it retires
	/// the tip if that has not already happened.
	/// </summary>
	public virtual IEnumerator  showDirHelp (){
		//let it get far enough away from the takeoff airspot before displaying this
		yield return new WaitForSeconds (8);
		
		
		// The else belongs to the inner if, so after a crash neither tip variant appears.
		if(settings && settings.planeMovement && !settings.planeMovement.crashed)
			if(foreignOrPhone) {
				ShowAlert(I2.Loc.LocalizationManager.GetTermTranslation("TipDirection", false), true);
				if(tipDirectionBlank) tipDirectionBlank.SetActive(true);
				}
			else tipDirection.gameObject.SetActive(true);
		
		
		//let it run long enough to be helpful, then switch
		yield return new WaitForSeconds (24);
		
		if(showDestinationDir) FlyingSteady();
		
		}
	
	
	
	/// <summary>
	/// Retires each tip still pending and saves it as "false". HideAlert(true) can run up to three
	/// times, and each call after the first finds the alert already on its way out.
	/// </summary>
	public virtual  void  FlyingSteady (){
		if(showAccel)
			{
			showAccel = false;
			tipAccelerator.gameObject.SetActive(false);
			HideAlert(true);
			PlayerPrefs.SetString("tips_showAccel", "false");
			}
		if(showTakeoff)
			{
			showTakeoff = false;
			tipJoystick.gameObject.SetActive(false);
			HideAlert(true);
			PlayerPrefs.SetString("tips_showTakeoff", "false");
			}
		
		if(showDestinationDir)
			{
			showDestinationDir = false;
			tipDirection.gameObject.SetActive(false);
			HideAlert(true);
			if(tipDirectionBlank) tipDirectionBlank.SetActive(false);
			PlayerPrefs.SetString("tips_showDestinationDir", "false");
			}
		
		
		}
	
	
	/// <summary>
	/// Taxi tip is shown only in alert-text mode, at most once per Init.
	/// </summary>
	public virtual  void  TouchedDown (){
		if(foreignOrPhone && showTaxi)
			{
			StartCoroutine(showTouchedDownTip());
			
			showTaxi = false;
			}
		
		}
	
	
		/// <summary>
		/// Shows the taxi alert 0.5 s after touchdown unless the plane has crashed, then hides
		/// whatever alert is up 20 s later.
		/// </summary>
		public virtual  IEnumerator  showTouchedDownTip (){
			
			yield return new WaitForSeconds (0.5f);
			
			if(settings && settings.planeMovement && !settings.planeMovement.crashed) ShowAlert(I2.Loc.LocalizationManager.GetTermTranslation("TipTaxiByArrow", false), true);
			
			yield return new WaitForSeconds (20);
			
			HideTaxiTip();
			
			}
		
		public virtual  void  HideTaxiTip (){
			HideAlert(true);
			}
	
	
	
	
	
	
	
	/// <summary>
	/// While paused, only the game-over map may open. It saves the visible alert and tips, pauses,
	/// hides the flight HUD and buttons, and shows the map; HideMap reverses each of these steps.
	/// </summary>
	public virtual  void  ShowMap ( bool  gameOver  ){
		//allow game over map if it's unforgiving mission mode
		
		if(!pause.pauseIsActive || gameOver)
			{
			
			// Without showMapOnCrash a crash goes straight back to the main menu.
			if(gameOver && !showMapOnCrash)
				{
				gameOverMapClosePressed();
				}
			else
				{
				
				DoubleCheckMapTerrain();
				
				if(mapTerrain) mapTerrain.SetActive(true);
				
				if(gameOver && distanceLabel != null)
					{
					
					distanceLabel.SetActive(false);
					}
				
				
				
				// Saves the open alert's text and hides it without animation so it does not tween
				// over the map.
				alertShowingBeforeMap = null;
				if(nguiAlert != null && nguiAlert.activeInHierarchy)
					{
					alertShowingBeforeMap = alertLabel.text;
					
					HideAlert(false);
					
					
					// The blank direction tip's state is saved only when an alert was open,
					// because it belongs to the alert-text tip.
					tipDirectionBlankActive = false;
					if(tipDirectionBlank && tipDirectionBlank.activeInHierarchy)
						{
						tipDirectionBlankActive = true;
						tipDirectionBlank.SetActive(false);
						}
					
					}
				
				//touches will still register on the button mesh unless you turn off acceptInput
				acceptInput = false;
				
				pause.SetPause(true, false);

				settings.HideCamera();
			
				
				
				map.SetActive(true);
				mapUI.SetActive(true);
			
				if(!gameOver)
					{
					// Phones and Android tablets share one back button and iPad uses the other;
					// the game-over map gets neither.
					if(Locks.device == Device.iPhone || Locks.device == Device.AndroidPhone || Locks.device == Device.AndroidTablet) mapBackiPhone.SetActive(true);
					else mapBackiPad.SetActive(true);
					}
				else
					{
					mapBackiPhone.SetActive(false);
					mapBackiPad.SetActive(false);
					}
				
				
			
				
				game.SetHud(false);
				
				
				buttonMap.gameObject.SetActive(false);
				warpButtons.SetActive(false);
				buttonCamera.SetActive(false);
				buttonPause.SetActive(false);
				
				autoLand.gameObject.SetActive(false);
				
				
				if(gameOver)
					{
					((MapCamera)map.GetComponent(typeof(MapCamera))).HideArrow();
					
					missionFailed.SetActive(true);
					}
					
				if(distanceLabel != null) distanceLabel.SetActive(false);
				
				
				// Records which graphic tips were visible before hiding them so HideMap can
				// restore exactly those.
				tipAcceleratorActive = tipAccelerator.gameObject.activeInHierarchy;
				tipJoystickActive = tipJoystick.gameObject.activeInHierarchy;
				tipDirectionActive = tipDirection.gameObject.activeInHierarchy;
							
				
				tipAccelerator.gameObject.SetActive(false);
				tipJoystick.gameObject.SetActive(false);
				tipDirection.gameObject.SetActive(false);
				
				}
			
			}
		
		}
		
		
		
	/// <summary>
	/// Reuses ShowMap's normal path, then swaps the back buttons for the mission-select UI.
	/// </summary>
	public virtual  void  ShowMapForMissionSelect (){
		ShowMap(false);
		
		if(distanceLabel != null) distanceLabel.SetActive(false);
		
		mapBackiPhone.SetActive(false);
		mapBackiPad.SetActive(false);

		
		missionSelectUI.SetActive(true);
		
		
		}
		
	
	/// <summary>
	/// Restores state in reverse of ShowMap: the saved alert comes back without animation and the
	/// saved tips are reactivated. The saved flags are then cleared so a later HideMap does not
	/// restore stale tips.
	/// </summary>
	public virtual  void  HideMap (){
		
		if(mapTerrain) mapTerrain.SetActive(false);
		
		
		missionSelectUI.SetActive(false);
		
		
		// The blank direction tip is restored only alongside the saved alert, matching how ShowMap
		// recorded it.
		if(alertShowingBeforeMap != null) {
			ShowAlert(alertShowingBeforeMap, false);
			alertShowingBeforeMap = null;
			
			if(tipDirectionBlank) tipDirectionBlank.SetActive(tipDirectionBlankActive);
			}
		
	
		
		//turn the distance label back on
		if(distanceLabel != null) distanceLabel.SetActive(true);
		
		
		acceptInput = true;
	
		
		
		settings.ShowCamera();
		
		game.SetHud(true);

		map.SetActive(false);
		mapUI.SetActive(false);
		
		
		pause.SetPause(false, false);
		
		
		
		buttonMap.gameObject.SetActive(true);
		warpButtons.SetActive(true);
		buttonCamera.SetActive(true);
		buttonPause.SetActive(true);
		
		// The button comes back only if the plane is still in the zone or in debug mode.
		autoLand.gameObject.SetActive(autoLandActive);
		
		tipAccelerator.gameObject.SetActive(tipAcceleratorActive);
		tipJoystick.gameObject.SetActive(tipJoystickActive);
		tipDirection.gameObject.SetActive(tipDirectionActive);
		
		tipAcceleratorActive = false;
		tipJoystickActive = false;
		tipDirectionActive = false;
		
		}
		
		

		//END MAP BUTTON

	






//BEGIN ALERT

	
	 public virtual  void  HideAlert ( bool  animate  ){
		 
		 
		 // Marks the alert as hidden at once, before any animation finishes.
		 alertShowing = false;
		 
		
		
		// Without animation the panel is deactivated at once; otherwise it reverses its tween and
		// deactivates after it ends.
		if(!animate || ! animateHelpAlert)	
			{
			if(nguiAlert != null) nguiAlert.SetActive(false);
			}
		else if(nguiAlert != null && nguiAlert.activeInHierarchy)
			{
			
			//this will send the animation the opposite way
			nguiAlert.SendMessage("Toggle");
			
			//we don't need to set visible false, because it's at the back of the stack now, and we'll not
			// script anything new until we're calling an alert anyway
			
			//start a pause to let the animation finish
			StartCoroutine(waitForTween());
			}
		
		}
	
		/// <summary>
		/// Uses real time so the 0.5 s wait is unaffected by Time.timeScale.
		/// </summary>
		public virtual  IEnumerator  waitForTween (){
			//just wait for half a second and it'll be off screen, we'll worry about shuffling objects off screen later
			yield return StartCoroutine(WaitForRealSeconds (0.5f));
			
			FinishHidingAlert();
			}
		
		/// <summary>
		/// Deactivates the panel only if nothing has shown it since the hide began, then shows any
		/// queued text with its own open animation.
		/// </summary>
		public virtual  void  FinishHidingAlert (){
			
			//if it's currently showing, you shouldn't really be here
			if(!alertShowing)
				{
				
				nguiAlert.SetActive(false);
				
				}
			
			
			//we asked for this to be hidden, in which time the alert to show got set, so show it now
			if(alertToShow != null) ShowAlert(alertToShow, true);
			}
	
	
	
	
	
	
	
	
	
	
	
		/// <summary>
		/// Counts Time.realtimeSinceStartup, which Time.timeScale does not affect, yielding one
		/// frame at a time until the interval passes.
		/// </summary>
		public virtual  IEnumerator  WaitForRealSeconds ( float  time  ){
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start + time)
			{
				yield return null;
			}
		}
	
	
	/// <summary>
	/// Has three paths. Without animation the text is set at once. If the panel is already up, the
	/// text is queued and the panel animated out first. Otherwise the panel is opened with its
	/// "Play" animation.
	/// </summary>
	public virtual  void  ShowAlert ( string  alert  ,  bool  animate  ){
		
		
		//the rare case when there is no alert on the scene (like in the editor)
		if(nguiAlert == null)
			{
			return;
			}
		
		
		
		if(!animate || ! animateHelpAlert)
			{
			
			alertShowing = true;
			alertToShow = null;
			
			nguiAlert.SetActive(true);
			alertLabel.text = alert;
			
			
			
			}
		else if(nguiAlert.activeInHierarchy)
			{
			//it's up already - that means that it will close at the move
			// the easiest graceful way to do it is to ask that it be closed
			// then when it's done, have it open back true
			
			//display message when it hides
			alertToShow = alert;
			
			
			// FinishHidingAlert later calls back here with the queued text once the panel is
			// closed.
			HideAlert(true);
			
			
			}
		else
			{
			
			alertShowing = true;
			alertToShow = null;
			
			//it's not currently up, we can have it appear normally
			nguiAlert.SetActive(true);
			
			nguiAlert.SendMessage("Play");
			
			
			alertLabel.text = alert;
			
			
			
			
			
			}
		
		
		
		
		
		}
		
		//end ALERT


}
