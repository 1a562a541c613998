/*
 * Runs the in-flight pause button, the pause menu and a 1x/2x speed toggle. Both pause and speed
 * work through Time.timeScale. The chosen speed is kept in timeScale, so SetPause can set
 * Time.timeScale to 0 and later restore the speed. Update polls touches each frame while the HUD
 * is active. SetPause also handles audio, the pause menu or the screenshot controls, and
 * settings.paused. OnApplicationPause pauses the game when the app goes to the background.
 */
using UnityEngine;

[System.Serializable]
public class Pause : MonoBehaviour {
    public GUITexture buttonPause;
    public GameObject pauseMenu;
    public GameObject buttonExitGame;
    public bool pauseIsActive;
    public Settings settings;
    public GUITexture button1x;
    public GUITexture button2x;
    public UIWidget resumeButton;
    public float debugTimeScale = 12;
    /// <summary>
    /// The game speed to return to after a pause: 1 normally, 3 or debugTimeScale while warp is on.
    /// </summary>
    float timeScale = 1;
    bool alwaysTrue = true;
    public bool warpSpeedShowing = false;
    public Game game;
    GameObject throttleLine;
    
    /// <summary>
    /// Sizes come from Screen.height so the buttons stay square. Device checks override the default
    /// layout per platform.
    /// </summary>
    public virtual void Start ()
    {
        buttonPause.pixelInset = new Rect (Screen.width - Screen.height * 0.12f, Screen.height * 0.88f, Screen.height * 0.085f, Screen.height * 0.085f);
        if (Locks.device == Device.iPhone)
            buttonPause.pixelInset = new Rect (Screen.width - Screen.height * 0.14f, Screen.height * 0.87f, Screen.height * 0.12f, Screen.height * 0.12f);
        else if (Locks.device == Device.AndroidPhone)
            buttonPause.pixelInset = new Rect (Screen.width - Screen.height * 0.14f, Screen.height * 0.87f, Screen.height * 0.12f, Screen.height * 0.12f);
        else if (Locks.device == Device.AndroidTablet)
            buttonPause.pixelInset = new Rect (Screen.width * 0.92f, Screen.height * 0.89f, Screen.height * 0.1f, Screen.height * 0.1f);
        
        if (Locks.device == Device.iPad)
            button1x.pixelInset = new Rect (Screen.width - Screen.height * 0.12f, Screen.height * 0.58f, Screen.height * 0.085f, Screen.height * 0.085f);
        else {
            button1x.pixelInset = new Rect (Screen.width - Screen.height * 0.22f, Screen.height * 0.88f, Screen.height * 0.085f, Screen.height * 0.085f);
            if (Locks.device == Device.iPhone)
                button1x.pixelInset = new Rect (Screen.width - Screen.height * 0.28f, Screen.height * 0.87f, Screen.height * 0.12f, Screen.height * 0.12f);
            else if (Locks.device == Device.AndroidPhone)
                button1x.pixelInset = new Rect (Screen.width - Screen.height * 0.28f, Screen.height * 0.87f, Screen.height * 0.12f, Screen.height * 0.12f);
            else if (Locks.device == Device.AndroidTablet)
                button1x.pixelInset = new Rect (Screen.width * 0.92f - Screen.height * 0.13f, Screen.height * 0.89f, Screen.height * 0.1f, Screen.height * 0.1f);
        }
        
        // Both speed buttons share one rectangle, and at most one is shown at a time.
        button2x.pixelInset = button1x.pixelInset;
                
        // The exit button is shown on every platform except iOS.
        if (Locks.os == OS.iOS) 		
            buttonExitGame.SetActive (false);
        else 
            buttonExitGame.SetActive (true);
        
        buttonPause.gameObject.SetActive (true);
        
        settings.helps.layoutAutoland ();
        // Both anchors move by the same 50, which shifts the resume button without changing its
        // height.
        resumeButton.topAnchor.absolute = resumeButton.topAnchor.absolute + 50;
        resumeButton.bottomAnchor.absolute = resumeButton.bottomAnchor.absolute + 50;
    } 

    public virtual void SwitchPlane ()
    {
        int planeIndex = Settings.planeIndex;
        // Shows the 1x button and goes back to normal speed, so a newly switched plane starts
        // from the normal-speed state.
        warpSpeedShowing = true;
        timeScale = 1;
        // While paused, only the stored speed changes, and SetPause applies it on resume.
        if (!pauseIsActive)
            UnityEngine.Time.timeScale = timeScale;
        button1x.gameObject.SetActive (true);
        button2x.gameObject.SetActive (false);
        settings.helps.layoutAutoland ();
    }
	/**
	 * called when Home button is pressed.
     * @param {bool} true when the app is paused for external reasons (e.g. another activity being displayed);
     * false when you return to the app.
	 * */
    public virtual void OnApplicationPause (bool pause)
    {
        // The game is paused automatically only if it is not already paused and Time.timeScale is
        // above zero.
        if (pause && !pauseIsActive && !(UnityEngine.Time.timeScale <= 0))
            SetPause (true, true);
		
        // When the app returns while the game is paused, audio stays paused until the player
        // resumes.
        if (!pause && pauseIsActive) {
            AudioListener audioListener;                    
            for (int i = 0; i < settings.cameras.Length; i++) {
                audioListener = (AudioListener)settings.cameras [i].gameObject.GetComponent ("AudioListener");
                AudioListener.pause = true;                
            }
        }
    }
	
    /// <summary>
    /// buttons chooses whether on-screen elements change as well. With false, pausing only hides an
    /// open pause menu.
    /// </summary>
    public virtual void SetPause (bool pause, bool buttons)
    {        
        pauseIsActive = pause;
        // settings.paused is kept equal to pauseIsActive.
        settings.paused = pause;
        
        if (pause)
            UnityEngine.Time.timeScale = 0;
        else {
            // Resumes at the stored speed, so a 3x warp set before pausing comes back.
            UnityEngine.Time.timeScale = timeScale;
            if (settings.soundOn) 
                ((PlaneMovement)settings.target.gameObject.GetComponent (typeof(PlaneMovement))).SoundOn ();
        }
                
        // AudioListener.pause is a static flag shared by all listeners. Unpausing only lifts it
        // when sound is on, so muted audio stays silent.
        if (settings.soundOn || pause) {
            AudioListener audioListener;            
            for (int i = 0; i < settings.cameras.Length; i++) {
                audioListener = (AudioListener)settings.cameras [i].gameObject.GetComponent ("AudioListener");
                AudioListener.pause = pause;                
            }
        }
                
        if (pause && !buttons && pauseMenu.activeInHierarchy) 
            pauseMenu.SetActive (false);
        else if (buttons) {
            // In screenshot mode, the joysticks and throttle line are hidden while paused instead
            // of showing the menu. The second joystick is handled only when the accelerometer is
            // off.
            if (settings.takingScreenshot) {
                settings.joystick1.gameObject.SetActive (!pause);
                if (!settings.accelerometer)
                    settings.joystick2.gameObject.SetActive (!pause);
                if(throttleLine != null)
                	throttleLine.SetActive (!pause);		
            } else {
                // The compass canvas is hidden while the pause menu is up.
                pauseMenu.SetActive (pause);
                if (settings.compassCanvas)
                    settings.compassCanvas.SetActive (!pause);                            
            }
        }        
    }

    public virtual void Update ()
    {        
        bool ok = true;
        
        // Touches are ignored while the HUD is inactive or settings.inputOK is false.
        if (!game.hudActive)
            return;

        if (!settings.inputOK)
            return;
        
        foreach (Touch touch in Input.touches) {
        
            Vector2 touchPosition = touch.position;
            // Only lifted touches count, so a held finger triggers a button once.
            if (touch.phase == TouchPhase.Ended) {
                
                // The pause button toggles between paused and running.
                if (buttonPause.HitTest (touchPosition))
                    if (pauseIsActive == false)
                        SetPause (true, true);
                    else if (pauseIsActive == ok)
                        SetPause (false, true);
                
                // The speed buttons are ignored while paused.
                if (!pauseIsActive)
                    if (button1x.gameObject.activeSelf && button1x.HitTest (touchPosition)) {
                        
                        // Warp runs at 3x, or at debugTimeScale in debug mode. Swapping which
                        // button is shown makes the next tap go back to 1x.
                        timeScale = 3;
                        if (settings.debug)
                            timeScale = debugTimeScale;
                        
                        if (!pauseIsActive)
                            UnityEngine.Time.timeScale = timeScale;
                        
                        button1x.gameObject.SetActive (false);
                        button2x.gameObject.SetActive (true);
                    } else if (button2x.gameObject.activeSelf && button2x.HitTest (touchPosition)) {
                        
                        timeScale = 1;
                        if (!pauseIsActive)
                            UnityEngine.Time.timeScale = timeScale;
                        
                        button1x.gameObject.SetActive (true);
                        button2x.gameObject.SetActive (false);
                    }       
            }
        }
    }

    public virtual void ResumePressed ()
    {
        // Resumes with buttons set to true, so the pause menu or the screenshot controls are
        // restored.
        SetPause (false, true);
    }

    public virtual void MainMenuPressed ()
    {
        Resources.UnloadUnusedAssets ();
        // The target scene name goes into the static Locks.LevelToLoad, and the InterstitialAd
        // scene is loaded instead of MainMenu itself.
        Locks.LevelToLoad = "MainMenu";
        Application.LoadLevel ("InterstitialAd");
    }

    public virtual void ExitPressed ()
    {
        Application.Quit ();
    }
}
