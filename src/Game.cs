/*
 * Runs a flight mission: it tracks the HUD, scores the landing and ends the level. Static fields
 * carry the takeoff and destination airports, the reward and the last plane's pose across scene
 * loads. landed expects repeated calls with the plane's speed. Once the plane has stayed at speed
 * 1 or below for three seconds at the destination airport, landed pays the reward, saves it,
 * records the plane's pose, pauses time and shows the success panel. AutoLand instead puts the
 * plane on the destination's finish point for a reduced reward, and GameDone resumes time and
 * loads the ad scene.
 */
using Boo.Lang.Runtime;
using I2.Loc;
using System;
using UnityEngine;

[Serializable]
public class Game : MonoBehaviour
{
	public bool autoLanded;

	public bool hudActive;

	private bool alwaysTrue;

	public float landingWaitEndTime;

	public GameObject missionSuccess;

	[NonSerialized]
	public static int takeoffAirport = 1;

	[NonSerialized]
	public static int destinationAirport = 2;

	[NonSerialized]
	public static int missionReward = 100;

	public UILabel rewardLabel;

	public Settings settings;

	public float autoLandRewardModifier;

	private bool done;

	[NonSerialized]
	public static bool firstTimeLoading = true;

	[NonSerialized]
	public static bool lastPlaneLocation;

	[NonSerialized]
	public static int lastPlaneIndex;

	[NonSerialized]
	public static Vector3 lastPlanePosition;

	[NonSerialized]
	public static Quaternion lastPlaneRotation;

	[NonSerialized]
	public static int lastAirport;

	public GameObject[] hud;

	public Game()
	{
		this.alwaysTrue = true;
		this.autoLandRewardModifier = 0.5f;
	}

	public virtual void Awake()
	{
		HideAds();
	}

	public virtual void HideAds()
	{
	}

	public virtual void Start()
	{
		autoLanded = false;
	}

	public virtual void AutoLand()
	{
		autoLanded = true;
		settings.helps.AutoLandedHideTips();
		// With the default modifier the pending reward is halved, e.g. 100 becomes 50; the int
		// cast truncates, so 25 becomes 12.
		missionReward = (int)(missionReward * autoLandRewardModifier);
		PlaneMovement planeMovement = (PlaneMovement)settings.target.GetComponent(typeof(PlaneMovement));
		settings.LevelAirports();
		GameObject gameObject = GameObject.Find(RuntimeServices.op_Addition("Airport", destinationAirport) + "FinishPoint");
		settings.target.transform.position = gameObject.transform.position;
		float z = gameObject.transform.rotation.eulerAngles.z;
		Quaternion rotation = settings.target.transform.rotation;
		Vector3 eulerAngles = rotation.eulerAngles;
		eulerAngles.z = z;
		rotation.eulerAngles = eulerAngles;
		settings.target.transform.rotation = rotation;
		float y = gameObject.transform.rotation.eulerAngles.y;
		Quaternion rotation2 = settings.target.transform.rotation;
		Vector3 eulerAngles2 = rotation2.eulerAngles;
		eulerAngles2.y = y;
		rotation2.eulerAngles = eulerAngles2;
		settings.target.transform.rotation = rotation2;
		float groundedRotation = planeMovement.groundedRotation;
		Quaternion rotation3 = settings.target.transform.rotation;
		Vector3 eulerAngles3 = rotation3.eulerAngles;
		eulerAngles3.x = groundedRotation;
		rotation3.eulerAngles = eulerAngles3;
		settings.target.transform.rotation = rotation3;
		planeMovement.Stop();
		settings.PokeScripts();
		while (settings.cameraIndex != 1)
		{
			settings.ChangeCamera(false);
		}
	}

	public virtual void touchedDown(string airport)
	{
		settings.helps.TouchedDown();
	}

	public virtual bool landed(string airport, Transform plane, int speed)
	{
		bool landedHere;
		if (speed <= 1)
		{
			// The first slow call starts a three-second wait; any call above speed 1 resets it in
			// the else branch below, so the plane must stay slow the whole time.
			if (landingWaitEndTime == 0)
			{
				landingWaitEndTime = Time.timeSinceLevelLoad + 3;
			}
			if (!(Time.timeSinceLevelLoad >= landingWaitEndTime))
			{
				landedHere = false;
			}
			else
			{
				settings.helps.HideTaxiTip();
				// Airport names must be "Airport" followed by the destination number, e.g.
				// "Airport2" for the default destination.
				if (!string.IsNullOrEmpty(airport) && destinationAirport > 0 && airport.Equals(RuntimeServices.op_Addition("Airport", destinationAirport)))
				{
					// missionReward is zeroed after payment, so later calls still return true but
					// pay nothing more.
					if (missionReward > 0)
					{
						Locks.coins += missionReward;
						if (Locks.coins > 0)
						{
							PlayerPrefs.SetInt("coins", Locks.coins);
							PlayerPrefs.Save();
						}
						if (plane)
						{
							lastPlaneLocation = true;
							lastPlaneIndex = Settings.planeIndex;
							lastPlanePosition = plane.position;
							lastPlaneRotation = plane.localRotation;
							lastAirport = destinationAirport;
						}
						// Setting the time scale to zero halts physics and time-based motion until
						// GameDone restores it.
						Time.timeScale = 0f;
						SetHud(false);
						missionSuccess.SetActive(true);
						rewardLabel.text = string.Format(LocalizationManager.GetTermTranslation("Coins", false), Locks.FormatPoints(missionReward));
						missionReward = 0;
						done = true;
					}
					landedHere = true;
				}
				else
				{
					landedHere = false;
				}
			}
		}
		else
		{
			landingWaitEndTime = 0;
			landedHere = false;
		}
		return landedHere;
	}

	public virtual void GameDone()
	{
		Resources.UnloadUnusedAssets();
		Time.timeScale = 1f;
		if (lastPlaneLocation)
		{
			// lastPlaneLocation is set by a paid landing in landed, which leads to plane select
			// instead of the main menu.
			Locks.LevelToLoad = "MenuPlaneSelect";
		}
		else
		{
			Locks.LevelToLoad = "MainMenu";
		}
		Application.LoadLevel("InterstitialAd");
	}

	public virtual void SetHud(bool active)
	{
		hudActive = active;
		foreach (GameObject hudObject in hud)
		{
			if (hudObject != null)
			{
				hudObject.SetActive(active);
			}
		}
	}

	public virtual void Main()
	{
	}
}
