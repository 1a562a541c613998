/*
 * Sets up and runs a flight scene. Awake reads stored options into the static Locks state and
 * picks analog or digital instruments. Start finds the numbered airports, applies the
 * environment's lighting, fog and skybox, and spawns the chosen plane through ChangePlane.
 * ChangePlane instantiates the plane prefab, wires its PlaneMovement back to this object and calls
 * ChangeMissionExec, which picks random takeoff and destination airports, sets the reward and
 * places the plane. StartMission then turns on lights, sends SwitchPlane messages to other scripts
 * and cycles the cameras. Update raises fog with altitude, samples the flight path into a ring
 * buffer and, after Crash, leaves for the menu.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Settings : MonoBehaviour
{
	/// <summary>
	/// Static so it outlives scene loads; Awake recomputes it from planeName, and ChangePlane and
	/// ChangeMissionExec read it.
	/// </summary>
	[NonSerialized]
	public static int planeIndex = 0;
	/// <summary>
	/// ChangePlane also looks for a child named planeName plus Parts on the spawned plane, so this
	/// must match the prefab's child names.
	/// </summary>
	[NonSerialized]
	public static string planeName = "MF18";
	public bool debug = false;
	public Transform compassCamera;
	public GameObject compass;
	public GameObject compassCanvas;
	public GameObject dials;
	public float lightsMaxScale = 3.0f;
	public float lightsMinScale = 0.4f;
	public float lightsMaxDistance = 5000000;
	public float lightsMinDistance = 1500000;
	public Transform takeoffAirportTransform;
	public Transform destinationAirportTransform;
	public GameObject[] airportLocations;
	public GameObject pleaseWait;
	public bool digitalInstruments = false;
	public bool takingScreenshot = true;
	public GameObject androidShadow;
	public GameObject mapCamera;
	public Game game;
	public GameObject debugObject;
	public GameObject normalWater;
	public bool missionStarted = false;
	bool islandsMap = true;
	public GameObject[] airports;
	/// <summary>
	/// One flag per airport, at slot airport number minus one; sized in Start once the airports are
	/// counted.
	/// </summary>
	public bool[] airportLightsOn;
	bool lightsOn;
	public StormEffect stormEffect;
	public UILabel missionSelectRewardLabel;
	/// <summary>
	/// Number of consecutively numbered airports found in Start; random airport picks range over 1
	/// to airportCount.
	/// </summary>
	public int airportCount = 0;
	public AudioSource stormAudioSource;
	public AudioClip landingAudioClip;
	public AudioClip explosionAudioClip;
	public AudioClip stormAudioClip;
	public AudioClip[] closeThunderAudioClips;
	public AudioClip[] distantThunderAudioClips;
	public string[] closeThunderAudioClipNames;
	public string[] distantThunderAudioClipNames;
	public float[] distantThunderVolumeMultiplier;
	public GameObject airspeedDialEnglish;
	public GameObject airspeedDialForeign;
	public GameObject altitudeDialEnglish;
	public GameObject altitudeDialForeign;
	public Joystick joystick1;
	public Joystick joystick2;
	public bool soundOn = true;
	public Light[] lights;
	public LensFlare[] duskFlares;
	/// <summary>
	/// Per-plane arrays indexed like targetArray; ChangePlane copies the chosen plane's entries
	/// into followDistanceFactor and followHeightFactor.
	/// </summary>
	public float[] followDistanceFactorArray;
	public float[] followHeightFactorArray;
	public float followDistanceFactor;
	public float followHeightFactor;
	public Transform target;
	public MeshRenderer targetRenderer;
	public Transform targetRendererParts;
	/// <summary>
	/// Parallel arrays indexed by plane index: the Resources path of the plane prefab, and the name
	/// of the child holding its main MeshRenderer.
	/// </summary>
	public string[] targetArray;
	public string[] targetRendererArray;
	/// <summary>
	/// Per-plane shadow sizes; an entry of -1 is computed once from the renderer bounds in
	/// ChangePlane and stored back here.
	/// </summary>
	public float[] shadowSize;
	public Material currentSkybox = null;
	public bool crashed = false;
	/// <summary>
	/// Plane index of the current target, set first thing in ChangePlane; -1 until a plane is
	/// loaded.
	/// </summary>
	public int index = -1;
	public float fogStartDistance;
	public float fogEndDistance;
	public float fogFogEndDistance = 2000;
	public float nightFogEndDistance = 3200;
	/// <summary>
	/// Fog units added to the fog end per unit of plane height while adjustFogEndDistance is set;
	/// see Update.
	/// </summary>
	public float fogFactor = 1;
	public bool adjustFogEndDistance;
	public bool adjustFogStartDistance;
	public bool useSkyboxCamera = false;
	public GameObject planeFollow;
	public GameObject wingCamera;
	public GameObject directionScript;
	public GameObject altitudeFastScript;
	public GameObject altitudeSlowScript;
	public GameObject speedScript;
	public GameObject debugSpeedScript;
	public GameObject missionScript;
	public GameObject missionScript2;
	public Pause pause;
	public bool paused = false;
	public Distance distanceTablet;
	public Distance distancePhone;
	public Distance distance;
	public GameObject speedScript2;
	public Helps helps;
	public GameObject smallExplosion;
	public GameObject smallSecondExplosion;
	public GameObject bigExplosion;
	public GameObject bigSecondExplosion;
	public GameObject zepExplosion;
	public GameObject debugStartingLocation;
	public float debugStartingSpeed = 5000;
	/// <summary>
	/// Real time of the crash, compared in Update against secondsToWaitAfterCrash.
	/// </summary>
	float crashTimerStartTime;
	public float secondsToWaitAfterCrash = 6;
	public Camera[]	cameras;
	public Camera[]	skyboxCameras;
	public int	cameraIndex;
	public bool inputOK = true;
	public bool joystickReversed;
	public bool accelerometer;
	public bool accelerometerLowSensitivity;
	public bool easyDifficulty = true;
	public bool normalDifficulty;
	public bool hardDifficulty;
	public string[] daySkybox;
	public string[] duskSkybox;
	public Material stormySkybox;
	public string stormySkyboxName;
	public string lightningSkyboxName;
	public Material lightningSkybox;
	public string[] nightSkybox;
	public string fogSkyboxName;
	/// <summary>
	/// Ring buffer of sampled plane positions: pathLocsAt is the next slot, pathLocsCount grows
	/// until the buffer first fills, and pathLocsCycled marks that older samples are being
	/// overwritten.
	/// </summary>
	float lastPathLocTime = 0;
	public float pathLocTimespan = 1.5f; 
	public int pathLocsCount = 0;
	public int pathLocsAt = 0;
	public bool pathLocsCycled = false;
	public Vector3[] pathLocs;
	public Material skybox;
	public bool helpsOn = true;
	public PlaneMovement planeMovement;
	public GameObject[] landscapes;
   
   public virtual void Awake()
   {
	   // Any stored map option other than islands clears islandsMap.
	   string option = PlayerPrefs.GetString("optionmap", "islands");
	   if (!option.Equals("islands"))
		   islandsMap = false;
	   
	   pleaseWait.SetActive(true); // turned off if success
	   
		Locks.InitLocalization();

	   Locks.AdTempPlaneUnlocked = -1;
	   Locks.AdTempEnvUnlocked = -1;
	   Locks.AdTempLocUnlocked = -1;
	   
      //*** landscape mode ***
      Screen.autorotateToLandscapeLeft = false;
      Screen.autorotateToLandscapeRight = false;
      
		// digital instuments ?
		
		digitalInstruments = PlayerPrefs.GetInt("optiondigital", 0) == 1;
      
		// Analog keeps the dials and destroys the digital compass and second speed readout;
		// digital destroys the dials and activates those parts instead. Start and ChangePlane
		// check digitalInstruments before touching compass or compassCamera.
		if (!digitalInstruments) // true analog
		{
			Destroy(compassCamera.gameObject);
			Destroy(compass);
			Destroy(speedScript2);
		}
		else	// digital
		{
			Destroy(dials);
			compassCamera.gameObject.SetActive(true);
			compass.SetActive(true);
			speedScript2.SetActive(true);
		}
		
		// plane id from name and validate
		
		planeIndex = Locks.LookupPlaneIndex(planeName);
   		
		// check environment

		string environmentOption = PlayerPrefs.GetString("optionenvironment", "day");
		
		if (Locks.env == Env.Day && !environmentOption.Equals("day")) // if the locks env is day, use stored env, otherwise go with the locks
		{
			// An unrecognised stored name falls back to Day.
			if (environmentOption.Equals("dusk"))
				Locks.env = Env.Dusk;
			else if (environmentOption.Equals("wind"))
				Locks.env = Env.Wind;
			else if (environmentOption.Equals("fog"))
				Locks.env = Env.Fog;
			else if (environmentOption.Equals("night"))
				Locks.env = Env.Night;
			else if (environmentOption.Equals("storm"))
				Locks.env = Env.Storm;
			else if (environmentOption.Equals("snow"))
				Locks.env = Env.Snow;
			else if (environmentOption.Equals("blizzard"))
				Locks.env = Env.Blizzard;
			else
				Locks.env = Env.Day;
		}

		//  determine if should use skybox camera
		
		if (Locks.store == Store.Amazon)
			useSkyboxCamera = true;
		// A skybox camera is used on the Amazon store and on device models or GPUs matching these
		// prefixes; SwitchSkybox then sets the material on skyboxCameras instead of
		// RenderSettings.
		if (Locks.device == Device.iPhone && !String.IsNullOrEmpty(SystemInfo.deviceModel) && SystemInfo.deviceModel.StartsWith("iPhone6"))
			useSkyboxCamera = true;
		if (Locks.device == Device.iPad && !String.IsNullOrEmpty(SystemInfo.deviceModel) && SystemInfo.deviceModel.StartsWith("iPad4"))
			useSkyboxCamera = true;
		if ((Locks.device == Device.AndroidTablet || Locks.device == Device.AndroidPhone)
			&& !String.IsNullOrEmpty(SystemInfo.graphicsDeviceName) && SystemInfo.graphicsDeviceName.Contains("GC1000"))
			useSkyboxCamera = true;

		// Fog turns the skybox camera off whatever the device.
		if (Locks.env == Env.Fog)
			useSkyboxCamera = false;
   }
	
	
	public virtual void Start()
   {
   		Screen.sleepTimeout =  SleepTimeout.NeverSleep;

		// Counts airports by probing Airport1FinishPoint, Airport2FinishPoint and so on until the
		// first missing name; with Airport1 to Airport3 present and no Airport4, ap ends at 4 and
		// airportCount is 3. Numbering must have no gaps, since anything after a gap is never
		// found.
		int ap = 1; 
		bool ap_f = true;
		GameObject airportObject;
		while (ap_f)
		{
			airportObject = GameObject.Find("Airport" + ap + "FinishPoint");
			if (airportObject != null)
				ap++;
			else
				ap_f = false;
		}
		airportCount = ap - 1;
		airports = new GameObject[airportCount];
		airportLightsOn = new bool[airportCount];
		
		// The second pass repeats the same probe to fill airports, slot ap-1 for airport ap, now
		// that the array is sized.
		ap = 1; 
		ap_f = true;
		while (ap_f)
		{
			airportObject = GameObject.Find("Airport" + ap + "FinishPoint");
			if (airportObject != null)
			{
				airports[ap - 1] = airportObject;
				ap++;
			}
			else
				ap_f = false;
		}
		
		if (Locks.rateAlertShown == 0) // don't count plays after shows rating
		{
			Locks.numberOfPlays++;
			PlayerPrefs.SetInt("plays", Locks.numberOfPlays);
			PlayerPrefs.Save();
		}

      // Tablets use the tablet distance display and hide the phone one; every other device uses
      // the phone one, which must be assigned.
      if (Locks.device == Device.iPad || Locks.device == Device.AndroidTablet)
      {
         distance = distanceTablet;
		 if (distancePhone != null)
		 	distancePhone.gameObject.SetActive(false);
      }
      else
      {
         distance = distancePhone;
         distance.gameObject.SetActive(true);
		 if (distanceTablet != null)
			distanceTablet.gameObject.SetActive(false);
      }
      
		inputOK = true;
		
		// With digital instruments, the distance display is hooked to the compass and its own
		// label is hidden.
		if (digitalInstruments)
		{
			distance.theCompass = compass;
			distance.showLabel = false;
			((UILabel)distance.GetComponent(typeof(UILabel))).enabled = false;
		}
		
		// The plane is spawned and placed at its takeoff airport before the options below are
		// read.
		ChangePlane(planeIndex);
		cameraIndex = 0;
      crashed = false;

		string helpString  = PlayerPrefs.GetString("optionhelps", null);
		if (helpString == "off")
			helpsOn = false;
		else
			helpsOn = true;
		
		// Only the value reversed flips the joystick, and the two accelerometer values turn on
		// tilt control. For any other value, accelerometer and accelerometerLowSensitivity keep
		// whatever they held before.
		string joystickString = PlayerPrefs.GetString("optionjoystick");
		if(joystickString == "reversed")
			joystickReversed = true;
		else
			joystickReversed = false;

		if(joystickString == "accelerometerhigh")
		{
			accelerometer = true;
			accelerometerLowSensitivity = false;
		}
		else if(joystickString == "accelerometerlow")
		{
			accelerometer = true;
			accelerometerLowSensitivity = true;
		}
		
		// Exactly one difficulty flag ends up true; a missing or unknown value selects normal.
		easyDifficulty = false;
		normalDifficulty = false;
		hardDifficulty = false;
		String difficultyString  = PlayerPrefs.GetString("optiondifficulty", null);
		if (difficultyString == "normal") normalDifficulty = true;
		else if (difficultyString == "easy") easyDifficulty = true;
		else if (difficultyString == "hard") hardDifficulty = true;
		else normalDifficulty = true;

		// All environment lights start off and each branch below enables its own by index, so
		// lights needs at least six entries for night.
		foreach (Light light  in lights)
			light.enabled = false;
		string selectedSkybox = null;
		stormEffect.stormy = false;
		adjustFogEndDistance = false;
		adjustFogStartDistance = false;
		soundOn = true;
		string sound =  PlayerPrefs.GetString("optionsound", null);
		if (sound == "off")
			soundOn = false;
		bool skyboxTypeBright = false;
		bool skyboxTypeDark = false;
		
		// Branches on the stored option string itself, not on Locks.env, which Awake may have set
		// differently.
		string environment = PlayerPrefs.GetString("optionenvironment", null);
		if(environment == "dusk")
		{
			Color ambientLight = RenderSettings.ambientLight;
			ambientLight.r = ambientLight.g = ambientLight.b = 0.41f;
			RenderSettings.ambientLight = ambientLight;
			skyboxTypeBright = true;
			RenderSettings.fog = false;
         		var i  = UnityEngine.Random.Range(0, duskSkybox.Length);			
			i = 0;
			// The first dusk skybox is used, together with the flare at the same index.
			selectedSkybox = duskSkybox[i];
	         duskFlares[i].gameObject.SetActive(true);
         		duskFlares[i].gameObject.SendMessage("SwitchPlane");
			lights[1].enabled = true;
		}
		else if(environment == "storm")
		{
			stormEffect.stormy = true;
			RenderSettings.fog = true;
				
			// Thunder clips are loaded by name from Resources, one per name, keeping the name
			// arrays' order.
			closeThunderAudioClips = new AudioClip[closeThunderAudioClipNames.Length];
			int t = 0;
			for (; t < closeThunderAudioClipNames.Length; t++)
				closeThunderAudioClips[t] = (AudioClip)Resources.Load(closeThunderAudioClipNames[t]);
			
			distantThunderAudioClips = new AudioClip[distantThunderAudioClipNames.Length];
			t = 0;
			for (; t < distantThunderAudioClipNames.Length; t++)
				distantThunderAudioClips[t] = (AudioClip)Resources.Load(distantThunderAudioClipNames[t]);
			
			// The storm material is instantiated and applied here, and selectedSkybox stays null,
			// so the general skybox step below leaves it in place. OnDestroy destroys both storm
			// copies.
			stormySkybox = (Material)Instantiate(Resources.Load(stormySkyboxName));
			SwitchSkybox(stormySkybox);
			lightningSkybox = (Material)Instantiate(Resources.Load(lightningSkyboxName));
			Color fogColor = RenderSettings.fogColor;
			fogColor.a = 1;
			fogColor.r = 0.13f;
			fogColor.g = 0.16f;
			fogColor.b = 0.20f;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogStartDistance = 0;
			
			// Linear fog runs from 0 to 18000; Update then raises the end by 3 per unit of height,
			// so at height 1000 the end is 21000.
			fogEndDistance = 18000;
			fogFactor = 3;
			
			RenderSettings.fogEndDistance = fogEndDistance;
			RenderSettings.fogMode = FogMode.Linear;
			lights[2].enabled = true;
			adjustFogEndDistance = true;
		}
		else if (environment == "night")
		{			
			skyboxTypeDark = true;
			Color ambientLight = RenderSettings.ambientLight;
			ambientLight.r = ambientLight.g = ambientLight.b = 0.2f;
			RenderSettings.ambientLight = ambientLight;
			RenderSettings.ambientIntensity = 0.468f;
			skyboxTypeBright = true;
			RenderSettings.fog = true;
			selectedSkybox = nightSkybox[UnityEngine.Random.Range(0, nightSkybox.Length)];
			selectedSkybox = nightSkybox[0];
			Color fogColor = RenderSettings.fogColor;
			fogColor.a = 1;
			fogColor.r = 0.02f;
			fogColor.g = 0.02f;
			fogColor.b = 0.02f;
			RenderSettings.fogColor = fogColor;
			// Night fog runs from 1000 to nightFogEndDistance; at height 1000 with the defaults,
			// Update moves the end to 3200 + 1000 × 2.3 = 5500.
			fogFactor = 2.3f;
			fogStartDistance = 1000;
			fogEndDistance = nightFogEndDistance;
			RenderSettings.fogStartDistance = fogStartDistance;
			RenderSettings.fogEndDistance = fogEndDistance;		
			RenderSettings.fogMode = FogMode.Linear;
			adjustFogEndDistance = true;
			adjustFogStartDistance = true;
			lights[4].enabled = true;
			lights[5].enabled = true;
		}
		else if(environment == "fog")
		{
			skyboxTypeDark = true;
			stormEffect.foggy = true;
			RenderSettings.fog = true;
			selectedSkybox = fogSkyboxName;
			// Cameras clear to a solid color, so the fog color fills the background. With start
			// -1200 and end 2000, linear fog is already 1 - 2000/3200 = 0.375 dense at the camera.
			foreach (Camera camera in cameras)
				camera.clearFlags = CameraClearFlags.SolidColor;
			Color fogColor = RenderSettings.fogColor;
			fogColor.a = 1;
			fogColor.r = 0.247f;
			fogColor.g = 0.298f;
			fogColor.b = 0.341f;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogStartDistance = -1200;
			fogEndDistance = fogFogEndDistance;
			fogFactor = 1.2f;
			RenderSettings.fogEndDistance = fogEndDistance;
			RenderSettings.fogMode = FogMode.Linear;
			adjustFogEndDistance = true;
			lights[3].enabled = true;
		}
		else if(environment == "wind")
		{
			skyboxTypeBright = true;
			stormEffect.windy = true;
			RenderSettings.fog = false;
			selectedSkybox = daySkybox[UnityEngine.Random.Range(0, daySkybox.Length)];
			// Integer Random.Range excludes its upper bound, so Range(0, 1) is always 0 and the
			// first day skybox is the one used.
			selectedSkybox = daySkybox[UnityEngine.Random.Range(0, 1)];
			lights[0].enabled = true;
		}
		else // day
		{
			RenderSettings.fog = false;
		    skyboxTypeBright = true;
			selectedSkybox = daySkybox[UnityEngine.Random.Range(0, daySkybox.Length)];
			selectedSkybox = daySkybox[UnityEngine.Random.Range(0, 1)];
			lights[0].enabled = true;
		}
		
		// Only storm and fog leave skyboxTypeBright false, so they get this darker ambient light
		// at full intensity.
		if (!skyboxTypeBright)
		{
			Color ambientLight = RenderSettings.ambientLight;
			ambientLight.r = ambientLight.g = ambientLight.b = 0.2f;
			RenderSettings.ambientLight = ambientLight;
			RenderSettings.ambientIntensity = 1;
		}
		// The skybox is an instantiated copy, so OnDestroy and SwitchSkybox can destroy it without
		// touching the loaded asset.
		if (!String.IsNullOrEmpty(selectedSkybox))
		{
			skybox = (Material)Instantiate(Resources.Load(selectedSkybox));
			SwitchSkybox(skybox);
		}
		
		foreach (Camera camera in cameras)
		{
			AudioListener audioListener = (AudioListener)camera.gameObject.GetComponent(typeof(AudioListener));
			// AudioListener.pause is one global flag, so with sound off all listeners are paused.
			AudioListener.pause = !soundOn;
		}

		if(soundOn)
		{
			// With sound on, the plane's own source is made fully 2D and centred, so its level
			// does not depend on where the camera is.
			var audioSource = (AudioSource)target.gameObject.GetComponent(typeof(AudioSource));
			if (audioSource)
			{
			    audioSource.panStereo = 0;
			    audioSource.spatialBlend = 0;
			}
		}
		
		stormEffect.Setup();
		
		var language = Locks.currentLanguage();
		// A missing, blank or English language keeps the English dials and destroys the foreign
		// ones; other languages only switch which pair is active.
		if(language == null || language.Trim().Length == 0 || language.StartsWith("English"))
		{
			airspeedDialEnglish.SetActive(true);
			airspeedDialForeign.SetActive(false);
			altitudeDialEnglish.SetActive(true);
			altitudeDialForeign.SetActive(false);	
			Destroy(altitudeDialForeign);
			Destroy(airspeedDialForeign);
		}
		else
		{
			airspeedDialEnglish.SetActive(false);
			airspeedDialForeign.SetActive(true);
			altitudeDialEnglish.SetActive(false);
			altitudeDialForeign.SetActive(true);
		}
		
		// Start ends by hiding the wait screen that Awake showed and opening the map so a mission
		// can be picked.
		helps.Init();
		HidePleaseWait();		
		helps.ShowMapForMissionSelect();
	}
	
	public virtual void HidePleaseWait()
	{
		pleaseWait.SetActive(false);
	}
	
	public virtual void OnDestroy()
	{
		// Destroys the spawned plane and the skybox material copies that this component
		// instantiated.
		if (target && target.gameObject) Destroy(target.gameObject);
		if (lightningSkybox) Destroy(lightningSkybox);
		if (stormySkybox) Destroy(stormySkybox);
		if (skybox) Destroy(skybox);
	}
	
	public virtual void Update()
	{	
		if(crashed)
		{
			// Waits secondsToWaitAfterCrash seconds of real time, which timeScale does not affect,
			// and only while the map camera is hidden. It then unloads unused assets and loads the
			// interstitial scene with MainMenu as the next level.
			if(((Time.realtimeSinceStartup - crashTimerStartTime) > secondsToWaitAfterCrash) && !mapCamera.activeInHierarchy)
			{
				Resources.UnloadUnusedAssets();
				Locks.LevelToLoad = "MainMenu";
				Application.LoadLevel("InterstitialAd");
			}
		}
		
		if (adjustFogEndDistance && planeMovement) // extra falloff at altitude
			RenderSettings.fogEndDistance = fogEndDistance + target.position.y * fogFactor;
		
		// Samples the plane position at most once every pathLocTimespan seconds after a mission
		// starts; a lastPathLocTime of 0 lets the first sample through at once.
		if (target != null && missionStarted && (Time.time - lastPathLocTime > pathLocTimespan || lastPathLocTime == 0))
		{
			lastPathLocTime = Time.time;
			// A sample within about 31.6 units of the previous one is skipped; right after
			// pathLocsAt wraps to 0 there is no comparison, so that sample is always stored.
			if (pathLocsAt == 0 || !V3Equal(pathLocs[pathLocsAt - 1], target.transform.position)) // if already previously made this
			{
				int slot = pathLocsAt++;
				pathLocs[slot] = target.transform.position;
				if (!pathLocsCycled)
					pathLocsCount++;
				// With a 100-slot buffer, the 100th stored sample sets pathLocsAt back to 0 and
				// pathLocsCycled to true, and pathLocsCount stays at 100 from then on.
				if (pathLocsAt >= pathLocs.Length)
				{
					pathLocsAt = 0;
					pathLocsCycled = true;
				}
				
			}
		}
   	}
   	
	public virtual bool V3Equal(Vector3 a, Vector3 b)
	{
		 // Compares squared distance, so the threshold of 1000 means closer than about 31.6 units.
		 return Vector3.SqrMagnitude(a - b) < 1000;
	}

   	/// <summary>
   	/// Returns the per-plane value that ChangePlane copied in.
   	/// </summary>
   	public virtual float getFollowDistance()
   	{
   		return followDistanceFactor;
   	}
   	
   	public virtual float getFollowHeight()
   	{
   		return followHeightFactor;
   	}
   	
   	public virtual void ShowCamera()
   	{
   		// Enables the current camera and its AudioListener; each camera must carry an
   		// AudioListener.
   		cameras[cameraIndex].enabled = true;
   		AudioListener audioListener = (AudioListener)cameras[cameraIndex].GetComponent(typeof(AudioListener));
      	audioListener.enabled = true;
   	}
   	
	/// <summary>
	/// Hides the current camera and shows the next one, wrapping. StartMission calls it once per
	/// camera, so each camera's scripts start once with the new plane. A camera inside the plane
	/// is the cockpit view, which hides the plane's own parts.
	/// </summary>
	public virtual void ChangeCamera(bool startingMission)
	{
		HideCamera();
		cameras[cameraIndex].gameObject.SetActive(false);
		// The modulo wraps the index: with three cameras, index 2 goes to 0. Called once per
		// camera, the index ends where it began.
		cameraIndex = (cameraIndex + 1) % cameras.Length;
		cameras[cameraIndex].gameObject.SetActive(true);
		ShowCamera();
		bool cockpit = target != null && cameras[cameraIndex].transform.parent == target;
		if (planeMovement && planeMovement.disableOnCockpitView)
			planeMovement.disableOnCockpitView.enabled = !cockpit;
		if (targetRendererParts)
			targetRendererParts.gameObject.SetActive(!cockpit);
	}

   	public virtual void HideCamera()
   	{
   		cameras[cameraIndex].enabled = false;
   		AudioListener audioListener = (AudioListener)cameras[cameraIndex].GetComponent(typeof(AudioListener));
      	audioListener.enabled = false;
   	}
   	
	public virtual void ChangePlane(int plane)
	{
		// index is set before anything else because the lookups below read the per-plane arrays
		// through it.
		index = plane;		
		if (target != null)
		{
			// Destroy only takes effect at the end of the frame, so the old plane is deactivated
			// first to hide it at once.
			target.gameObject.SetActive(false);
			Destroy(target.gameObject);
		}
		
		Resources.UnloadUnusedAssets();
		
		GameObject newTarget;
			
	    // Spawns the prefab named by targetArray[index] from Resources; the instance name gets the
	    // (Clone) suffix that the gear lookup below strips.
	    newTarget = (GameObject)Instantiate(Resources.Load(targetArray[index]));

		if(digitalInstruments)
		{
			// The digital compass camera is moved onto the new plane, at its origin.
			compassCamera.parent = newTarget.transform;
			compassCamera.localPosition = new Vector3(0, 0, 0);
      	}
		
		target = newTarget.transform;
		
		AudioSource audioSource = (AudioSource)target.gameObject.GetComponent(typeof(AudioSource));
		if (audioSource)
			audioSource.volume = 0; // just try setting volume to 0 to get rid of play engine sound while using an audio switcher, fallback is disabled component
		
		// Finds the main renderer by its per-plane child name, and finds the parts group by
		// planeName plus Parts; ChangeCamera hides that group in cockpit view.
		targetRenderer = (MeshRenderer)newTarget.transform.FindChild(targetRendererArray[index]).GetComponent(typeof(MeshRenderer));
		targetRendererParts = newTarget.transform.FindChild(planeName + "Parts");
		
		planeMovement = (PlaneMovement)target.GetComponent(typeof(PlaneMovement));
		if (index > 53 && index <= 66) // hack, update these values instead of in code
		{
			// Planes 54 to 66 get 1.6 times their max speed and throttle rate. A VTOL among them
			// whose vtolHoverMax is still -1 gets hover and transition limits of 150 and 8000.
			planeMovement.maxSpeed = planeMovement.maxSpeed * 1.6f;
			planeMovement.throttleRate = planeMovement.throttleRate * 1.6f;
			if (planeMovement.vtol && planeMovement.vtolHoverMax == -1) // bird jet
			{
				planeMovement.vtolHoverMax = 150;
				planeMovement.vtolTransMax = 8000;
			}	
		}
		
		// Hands the shared joysticks and this object to the plane's movement script.
		planeMovement.joystick1 = joystick1;
		planeMovement.joystick2 = joystick2;
		planeMovement.settings = this;
	
		target.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
		// Builds the landing gear child name from the instance name: Jet(Clone) becomes Jet, then
		// JetGear. Gear is assigned only if that child exists.
		var n = target.name;
		n = n.Trim();
		if (target.name.EndsWith("(Clone)"))
			n = n.Substring(0, n.Length - "(Clone)".Length); // Trim() doesn't work, dup string!!
		n += "Gear";
		var gear = target.FindChild(n);
		if (gear)
			planeMovement.gear = gear.gameObject;
		
		// On Android or at lowest to medium quality, the plane's own Shadow children are switched
		// off and a single simple shadow is parented to the plane instead.
		if (Locks.os == OS.Android || Locks.quality == Quality.Lowest || Locks.quality == Quality.Low || Locks.quality == Quality.Medium)
		{
			foreach (Transform child in target) 
				if (child.gameObject.name.Contains("Shadow"))
					child.gameObject.SetActive(false);
			
			// The size is the bounds extent divided by a factor that rises from 1.5 to 3 as the
			// extent grows from 7.5 to 50, and Lerp clamps. Extent 6 gives 6/1.5 = 4, extent 28.75
			// gives 28.75/2.25 ≈ 12.8, and extent 100 gives 100/3 ≈ 33.3.
			if (shadowSize[index] == -1) // compute
			{
				var shadowMax = 7.5f; // ((Ve-Vs)/(Smax-Smin))*(S-Smin)+Vs
				shadowSize[index] = targetRenderer.bounds.extents.magnitude / Mathf.Lerp(1.5f, 3, (Mathf.Max(shadowMax, targetRenderer.bounds.extents.magnitude) - shadowMax)/(50-shadowMax));
			}
			
			androidShadow.SetActive(true);
			((FS_ShadowSimple)androidShadow.GetComponent(typeof(FS_ShadowSimple))).SetSize(shadowSize[index]);
			if (index == 5) // zep
			{
				((FS_ShadowSimple)androidShadow.GetComponent(typeof(FS_ShadowSimple))).shadowHoverHeight = 0.55f;
				((FS_ShadowSimple)androidShadow.GetComponent(typeof(FS_ShadowSimple))).adjustSize = false;
			}
			androidShadow.transform.parent = target.transform;
			androidShadow.transform.localPosition = Vector3.zero;
		}
		
		// The plane is reset to the origin before planeFollow measures distances;
		// ChangeMissionExec then moves it to the airport.
		target.transform.position = Vector3.zero;
		target.transform.rotation = Quaternion.identity;

		planeFollow.SendMessage("CalculateDistances");

		
		// Extents of 15 or less choose the small explosions; planeIndex 5 overrides both with its
		// own single explosion.
		if (targetRenderer.bounds.extents.magnitude <=15)
		{
			planeMovement.explosion = smallExplosion;
			planeMovement.explosion2 = smallSecondExplosion;
		}
		else
		{
			planeMovement.explosion = bigExplosion;
			planeMovement.explosion2 = bigSecondExplosion;
		}
		if(planeIndex == 5)
		{
			planeMovement.explosion = zepExplosion;
			planeMovement.explosion2 = null;
		}
		
		// The first-time mission pick needs target and planeMovement set above, since it moves the
		// plane and reads groundedRotation.
		ChangeMissionExec(true);
		
		followDistanceFactor = followDistanceFactorArray[plane];
		followHeightFactor = followHeightFactorArray[plane];
		
		target.gameObject.SetActive(true);
	}
      
   	public virtual void ChangeMission()
   	{
   		ChangeMissionExec(false);
   	}
   	
	public virtual void ChangeMissionExec(bool firstTime)
	{
		// Any call other than the first drops a saved last position, so changing the mission
		// always starts from a random airport.
		if (!firstTime)
			Game.lastPlaneLocation = false;
		
		// Integer Random.Range excludes the top, so (1, airportCount + 1) gives 1 to airportCount;
		// with 4 airports that is 1 to 4.
		if (Game.lastPlaneLocation)
			Game.takeoffAirport = Game.lastAirport;
		else
			Game.takeoffAirport = UnityEngine.Random.Range(1, airportCount + 1);

		Game.destinationAirport = Game.takeoffAirport;
		// Redraws until the destination differs from the takeoff, which needs at least two
		// airports; with only one the loop cannot end.
		while (Game.destinationAirport == Game.takeoffAirport)
			Game.destinationAirport = UnityEngine.Random.Range(1, airportCount + 1);

		int totalReward = 1000;
		 
		 // The reward is 1000 plus ten per distance unit: a distance of 2500 gives 26000, and
		 // planeIndex 5 turns that into 130000.
		 totalReward = (int)(totalReward + computeDistance(Game.takeoffAirport, Game.destinationAirport) * 10);

		if (planeIndex == 5)
			totalReward *= 5; // weird but what the heck
		
		Game.missionReward = totalReward;
		// The localized MissionReward term is used as a format string that receives the formatted
		// reward.
		missionSelectRewardLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("MissionReward"), Locks.FormatPoints(Game.missionReward));
		
		if (mapCamera != null)
			((MapCamera)mapCamera.GetComponent(typeof(MapCamera))).MissionChanged();

		// The saved pose is restored only for the same plane; its pitch is then replaced by
		// groundedRotation so the plane sits at its ground attitude.
		if (Game.lastPlaneLocation && Game.lastPlaneIndex == planeIndex)
		{
			target.transform.position = Game.lastPlanePosition;
        	target.transform.localRotation = Game.lastPlaneRotation;
	        var z1 = planeMovement.groundedRotation;
    	    var x1 = target.transform.rotation;
        	var xx = x1.eulerAngles;
        	xx.x = z1;
        	x1.eulerAngles = xx;
        	target.transform.rotation = x1;
        }
        else
        {
			// place where starting from with correct ground orientation
    	    var ap = Game.takeoffAirport;
    		// A takeoff airport of 0 or less falls back to airport 1.
    		if (ap <= 0)
    			ap = 1;

    	    GameObject ap_o = GameObject.Find("Airport" + ap + "StartingPoint");
    	    if (ap_o != null)
    	    {
		        target.transform.position = ap_o.transform.position;

    	        // Takes roll, then heading, from the starting point's local Euler angles, then
    	        // sets pitch to groundedRotation in world space; each step writes back before the
    	        // next one reads.
    	        var z1 = ap_o.transform.localRotation.eulerAngles.z;
    	        var x1 = target.transform.localRotation;
    	        var xx = x1.eulerAngles;
    	        xx.z = z1;
    	        x1.eulerAngles = xx;
    	        target.transform.localRotation = x1;
    	
       			var y2 = ap_o.transform.localRotation.eulerAngles.y;
        		var x2 = target.transform.localRotation;
        		var xxx = x2.eulerAngles;
        		xxx.y = y2;
        		x2.eulerAngles = xxx;
        		target.transform.localRotation = x2;
	
       			var z3 = planeMovement.groundedRotation;
    	        var x3 = target.transform.rotation;
    	        var xxxx = x3.eulerAngles;
    	        xxxx.x = z3;
    	        x3.eulerAngles = xxxx;
    	        target.transform.rotation = x3;
    	    }
    	    
    	    // for vtol place on finish point
    	    if (planeMovement.vtol)
    	    {
    	    	// VTOL planes are then moved to the finish point, keeping the rotation set above.
    	    	ap_o = GameObject.Find("Airport" + ap + "FinishPoint");		
    			target.transform.position = ap_o.transform.position;
    	    }
    	}
    	
		// Cleared so that a saved position is used at most once.
		Game.lastPlaneLocation = false;
	}
   
	public virtual void StartMission()
	{
		// missionStarted lets Update begin sampling the path.
		missionStarted = true;

		helps.HideMap();
		
		if(digitalInstruments)
			compass.SendMessage("SetDestination", GameObject.Find("Airport" + Game.destinationAirport + "StartingPoint").transform);
		
		string environmentOption = PlayerPrefs.GetString("optionenvironment", null);
		// For night, storm and fog, every direct child of the plane whose name ends in Light is
		// switched on.
		if(environmentOption == "night" || environmentOption == "storm" || environmentOption == "fog")
		{
			foreach( Transform child in target.transform ) 
			{
				if (child is Transform)
				{
					Transform t = (Transform)child;
					if(t.name.EndsWith("Light"))
						t.gameObject.SetActive(true);
				}
			}
		}
		
		// Only the takeoff and destination airports get their lights turned on.
		if(environmentOption == "night" || environmentOption == "dusk" || environmentOption == "storm" || environmentOption == "fog")
		{
			lightsOn = true;
			for(int ap = 1; ap <= airportCount; ap++)
			{
				if (ap != Game.takeoffAirport && ap != Game.destinationAirport) continue;
				TurnOnAirportLights(ap);
			}
		}
		
		// SwitchPlane messages go out before the camera cycle, and timeScale 1 resumes normal
		// time.
		PokeScripts();
		for (int i = 0; i < cameras.Length; i++)
			ChangeCamera(true);
		Time.timeScale = 1f;
	}
	
	public virtual void DeleteLights(int airportIndex)
	{
		// Looks two levels down under AirportN and destroys only inactive objects whose names end
		// in Lights, so lights already turned on stay.
		var go = GameObject.Find("Airport" + airportIndex);
		
		foreach( Transform t in go.transform ) 
		{
			foreach( Transform child in t ) 
			{
				if(child.name.EndsWith("Lights") && child.gameObject.activeInHierarchy == false)
				{
					Destroy(child.gameObject);
				}
			}
		}
	}
	
	public virtual void TurnOnAirportLights(int airportIndex)
	{
		// airportIndex is 1-based; airport 1 uses slot 0.
		airportLightsOn[airportIndex - 1] = true;
		
		var go = GameObject.Find("Airport" + airportIndex);
		
		foreach( Transform t in go.transform ) 
		{
				foreach( Transform child in t ) 
				{
					if(child.name.EndsWith("Lights"))
						child.gameObject.SetActive(true);
				}
		} 
	}
	
	public virtual void PokeScripts()
	{
		// By default SendMessage logs an error when no component on the receiver has the method,
		// so each target must implement SwitchPlane. planeFollow, helps and pause are used without
		// a null check; the rest are skipped when unassigned, and several also when inactive.
		if(planeFollow.gameObject.activeInHierarchy)
			planeFollow.SendMessage("SwitchPlane");
		helps.gameObject.SendMessage("SwitchPlane");
		if(wingCamera && wingCamera.gameObject.activeInHierarchy)
			wingCamera.SendMessage("SwitchPlane");
		if(directionScript)
			directionScript.SendMessage("SwitchPlane");
		if(altitudeFastScript)
			altitudeFastScript.SendMessage("SwitchPlane");
		if(altitudeSlowScript)
			altitudeSlowScript.SendMessage("SwitchPlane");
		if(speedScript)
			speedScript.SendMessage("SwitchPlane");
		if(missionScript && missionScript.gameObject.activeInHierarchy)
			missionScript.SendMessage("SwitchPlane");
		if(missionScript2 && missionScript2.gameObject.activeInHierarchy)
			missionScript2.SendMessage("SwitchPlane");
		if(speedScript2 != null && speedScript2.activeInHierarchy)
			speedScript2.SendMessage("SwitchPlane");
		if(pause.gameObject.activeInHierarchy)
			pause.SendMessage("SwitchPlane");
		if(distance && distance.gameObject.activeInHierarchy)
			distance.SendMessage("SwitchPlane");
	}
   
   public virtual void Crash()
   {
   		// Switches to the next camera and starts the real-time timer that Update checks before
   		// leaving the scene.
   		crashed = true;
   		ChangeCamera(false);
   		crashTimerStartTime = Time.realtimeSinceStartup;
   }
   
	public virtual void SwitchSkybox()
	{
		// Picks a fresh random skybox for the stored option; storm and fog choose none and keep
		// the current one.
		string selectedSkybox = null;
		string environmentOption = PlayerPrefs.GetString("optionenvironment", null);
		if(environmentOption == "dusk")
		{
			selectedSkybox = duskSkybox[UnityEngine.Random.Range(0, duskSkybox.Length)];
		}
		else if(environmentOption == "storm")
		{
		}
		else if (environmentOption == "night")
		{
			selectedSkybox = nightSkybox[UnityEngine.Random.Range(0, nightSkybox.Length)];
		}
		else if (environmentOption == "fog")
		{
		}
		else if(environmentOption == "wind")
		{
			selectedSkybox = daySkybox[UnityEngine.Random.Range(0, daySkybox.Length)];
		}
		else // day
		{
			selectedSkybox = daySkybox[UnityEngine.Random.Range(0, daySkybox.Length)];			
		}
		if (!String.IsNullOrEmpty(selectedSkybox))
		{
			// The new copy is applied before the old one is destroyed, so the sky is never left
			// pointing at a destroyed material.
			Material oldSkybox = skybox;
			skybox = (Material)Instantiate(Resources.Load(selectedSkybox));
			SwitchSkybox(skybox);
			if (oldSkybox) Destroy(oldSkybox);
		}
	}

	public virtual void SwitchSkybox(Material skybox)
	{
		currentSkybox = skybox;
		
		// With a skybox camera, each entry in skyboxCameras must carry a Skybox component.
		if (useSkyboxCamera)
		{
			foreach (Camera camera in skyboxCameras) 
				camera.GetComponent<Skybox>().material = skybox;
		}
		else
			RenderSettings.skybox = skybox;
	}
   
	public virtual void LevelAirports()
	{
		// Calls Done on every RunwayZfight found in the scene.
		var os = (RunwayZfight[])FindObjectsOfType(typeof(RunwayZfight)); 
		foreach (RunwayZfight o in os)
			o.Done();
	}
   	
   	public virtual float computeDistance(int ap1, int ap2)
   	{
   		float dist;
   		
   		// The same airport, or a missing starting or finish point, gives 0. Otherwise the
   		// straight-line distance from start point to finish point is divided by 100 and rounded
   		// half to even, so 250000 units gives 2500 and 250050 gives 2500.
   		if (ap1 == ap2)
   			dist = 0;
   		else
   		{
   			GameObject ap1_o, ap2_o;
   			ap1_o = GameObject.Find("Airport" + ap1 + "StartingPoint");
	   		ap2_o = GameObject.Find("Airport" + ap2 + "FinishPoint");
		
   			if (ap1_o == null || ap2_o == null)
   				dist = 0;
   			else
   			{
				// These transform fields are updated as a side effect of computing the distance.
				takeoffAirportTransform = ap1_o.transform;
				destinationAirportTransform = ap2_o.transform;
		
   				var d = Vector3.Distance(ap1_o.transform.position, ap2_o.transform.position);
				d = d / 100;
				d = (float)Math.Round(d,0);
				dist = d;
   			}
   		}
   		return dist;
   	}
	
   	public virtual void Main()
   	{
   	}
}
