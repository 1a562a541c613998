/*
 * Builds a mission-selection menu with seven slots. Each slot pairs a plane with a random takeoff
 * location, a different destination and a coin reward, and tapping a slot either starts the map
 * scene or opens an unlock alert. Start fills slots 0–6 through createMissionButton, which stores
 * each slot's plane, locations and reward in parallel private arrays that MissionPressed later
 * reads, so Start must run before any tap is handled. The planes list shared across those calls
 * stops randomly chosen planes from repeating. The buttonsDisabled flag and enableButtons block
 * input while a scene load or alert is pending, and OnAlertClose reopens input after hiding lock
 * icons for planes that are now unlocked.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;

/// <summary>
/// Every per-slot inspector array below is indexed by slot 0–6: plane textures, labels and the lock
/// icon arrays. Each needs at least seven entries or Start throws an index error.
/// </summary>
[Serializable]
public class MenuMission : MonoBehaviour
{
	/// <summary>
	/// Supplies, per plane, the cargo text, the cargo amount and the coin formula used when slot
	/// descriptions and rewards are built.
	/// </summary>
	public MissionSelect missionSelect;

	/// <summary>
	/// Plane index shown in each slot. createMissionButton writes it; MissionPressed reads it to
	/// choose the plane, and ClearLock reads it to match slots to an unlocked plane.
	/// </summary>
	private int[] planeIndexes = new int[7];

	/// <summary>
	/// Location index of each slot's takeoff. Values below 20 index airportNames; values of 20 and
	/// up index seaportNames after subtracting 20.
	/// </summary>
	private int[] takeoffAirports = new int[7];

	/// <summary>
	/// Destination of each slot, using the same encoding as takeoffAirports; createMissionButton
	/// keeps it different from the takeoff.
	/// </summary>
	private int[] destinationAirports = new int[7];

	/// <summary>
	/// Coin reward per slot, copied to Game.missionReward when the slot is chosen.
	/// </summary>
	private int[] missionRewards = new int[7];

	/// <summary>
	/// UIButton components that enableButtons switches on and off together.
	/// </summary>
	public UIButton[] buttonsToDisable;

	/// <summary>
	/// Mirrors the last enableButtons call. Tapped returns early while it is true, which also
	/// blocks taps routed through buttons not listed in buttonsToDisable.
	/// </summary>
	private bool buttonsDisabled;

	/// <summary>
	/// Deactivated just before the map scene is loaded, at the same time as the please-wait
	/// indicator is shown.
	/// </summary>
	public GameObject[] objsToHideOnExit;

	public UITexture[] missionPlanes;

	public UILabel[] missionDescriptions;

	public UILabel[] missionDistanceAndCoins;

	/// <summary>
	/// Per-slot icon for a plain lock. The arrays that follow hold the icons for the other lock
	/// types, and createMissionButton activates the one matching the plane's lock type.
	/// </summary>
	public GameObject[] missionPlaneLocks;

	public GameObject[] missionPlaneFacebookLocks;

	public GameObject[] missionPlaneYouTubeLocks;

	public GameObject[] missionPlaneInAppLocks;

	public GameObject[] missionPlaneTwitterLocks;

	public GameObject[] missionPlaneCompanyLocks;

	/// <summary>
	/// Plane indices already placed in slots during the current Start, held boxed in a UnityScript
	/// array; the random pick in createMissionButton rejects any index found here.
	/// </summary>
	public UnityScript.Lang.Array planes;

	/// <summary>
	/// Static 36-by-36 table indexed on both axes by location index, in the takeoffAirports
	/// encoding. Rows 0, 19 and 20 are all zeros, and the other rows also hold 0 at columns 0, 19
	/// and 20 and on the diagonal. For example, distances[1][2] and distances[2][1] both hold 1081.
	/// Slot distances come from computeDistance, not from this table.
	/// </summary>
	[NonSerialized]
	public static int[][] distances = new int[][]
	{
		new int[36],
		new int[]
		{
			0,
			0,
			1081,
			725,
			857,
			484,
			938,
			735,
			556,
			898,
			292,
			810,
			789,
			498,
			521,
			537,
			319,
			828,
			1042,
			0,
			0,
			211,
			725,
			1017,
			600,
			813,
			830,
			934,
			921,
			1061,
			598,
			886,
			722,
			270,
			967,
			1026
		},
		new int[]
		{
			0,
			1081,
			0,
			379,
			1362,
			597,
			1771,
			445,
			629,
			219,
			967,
			1628,
			989,
			1537,
			697,
			576,
			849,
			378,
			413,
			0,
			0,
			1079,
			1164,
			380,
			497,
			300,
			1682,
			1683,
			1922,
			1789,
			588,
			1521,
			399,
			843,
			122,
			57
		},
		new int[]
		{
			0,
			725,
			379,
			0,
			1186,
			254,
			1514,
			124,
			256,
			179,
			589,
			1371,
			680,
			1162,
			325,
			199,
			550,
			157,
			381,
			0,
			0,
			703,
			823,
			344,
			233,
			88,
			1416,
			1450,
			1609,
			1568,
			220,
			1316,
			246,
			519,
			287,
			323
		},
		new int[]
		{
			0,
			857,
			1362,
			1186,
			0,
			977,
			529,
			1278,
			1198,
			1294,
			1116,
			429,
			1590,
			1188,
			1208,
			1106,
			704,
			1342,
			1567,
			0,
			0,
			1066,
			1570,
			1528,
			954,
			1248,
			497,
			388,
			874,
			457,
			1219,
			191,
			991,
			778,
			1248,
			1324
		},
		new int[]
		{
			0,
			484,
			597,
			254,
			977,
			0,
			1267,
			310,
			238,
			421,
			418,
			1125,
			698,
			950,
			275,
			132,
			302,
			390,
			619,
			0,
			0,
			505,
			776,
			586,
			145,
			339,
			1167,
			1212,
			1355,
			1332,
			247,
			1089,
			267,
			265,
			484,
			542
		},
		new int[]
		{
			0,
			938,
			1771,
			1514,
			529,
			1267,
			0,
			1576,
			1441,
			1656,
			1230,
			143,
			1726,
			1033,
			1426,
			1378,
			966,
			1657,
			1887,
			0,
			0,
			1131,
			1638,
			1853,
			1300,
			1591,
			108,
			153,
			400,
			201,
			1474,
			347,
			1374,
			1011,
			1650,
			1725
		},
		new int[]
		{
			0,
			735,
			445,
			124,
			1278,
			310,
			1576,
			0,
			199,
			233,
			552,
			1434,
			567,
			1136,
			262,
			203,
			611,
			94,
			314,
			0,
			0,
			676,
			724,
			284,
			336,
			154,
			1475,
			1522,
			1643,
			1642,
			153,
			1398,
			369,
			566,
			378,
			393
		},
		new int[]
		{
			0,
			556,
			629,
			256,
			1198,
			238,
			1441,
			199,
			0,
			417,
			354,
			1301,
			468,
			938,
			68,
			113,
			499,
			291,
			488,
			0,
			0,
			479,
			579,
			466,
			346,
			329,
			1336,
			1402,
			1475,
			1525,
			46,
			1297,
			436,
			436,
			544,
			574
		},
		new int[]
		{
			0,
			898,
			219,
			179,
			1294,
			421,
			1656,
			233,
			417,
			0,
			759,
			1513,
			785,
			1336,
			484,
			374,
			702,
			177,
			306,
			0,
			0,
			876,
			953,
			266,
			358,
			97,
			1561,
			1583,
			1771,
			1696,
			375,
			1436,
			307,
			681,
			164,
			167
		},
		new int[]
		{
			0,
			292,
			967,
			589,
			1116,
			418,
			1230,
			552,
			354,
			759,
			0,
			1101,
			497,
			585,
			296,
			392,
			457,
			644,
			829,
			0,
			0,
			133,
			457,
			812,
			562,
			671,
			1122,
			1224,
			1189,
			1351,
			399,
			1165,
			685,
			377,
			869,
			911
		},
		new int[]
		{
			0,
			810,
			1628,
			1371,
			429,
			1125,
			143,
			1434,
			1301,
			1513,
			1101,
			0,
			1599,
			954,
			1288,
			1236,
			823,
			1515,
			1744,
			0,
			0,
			1009,
			1521,
			1711,
			1157,
			1448,
			69,
			147,
			448,
			264,
			1334,
			268,
			1232,
			870,
			1507,
			1582
		},
		new int[]
		{
			0,
			789,
			989,
			680,
			1590,
			698,
			1726,
			567,
			468,
			785,
			497,
			1599,
			0,
			932,
			422,
			580,
			894,
			612,
			658,
			0,
			0,
			599,
			220,
			667,
			814,
			719,
			1618,
			1721,
			1657,
			1848,
			481,
			1655,
			898,
			816,
			941,
			944
		},
		new int[]
		{
			0,
			498,
			1537,
			1162,
			1188,
			950,
			1033,
			1136,
			938,
			1336,
			585,
			954,
			932,
			0,
			879,
			963,
			815,
			1228,
			1409,
			0,
			0,
			460,
			757,
			1394,
			1081,
			1247,
			938,
			1101,
			811,
			1214,
			983,
			1142,
			1206,
			767,
			1430,
			1480
		},
		new int[]
		{
			0,
			521,
			697,
			325,
			1208,
			275,
			1426,
			262,
			68,
			484,
			296,
			1288,
			422,
			879,
			0,
			165,
			505,
			351,
			535,
			0,
			0,
			424,
			517,
			516,
			398,
			397,
			1320,
			1394,
			1442,
			1519,
			110,
			1298,
			495,
			435,
			612,
			642
		},
		new int[]
		{
			0,
			537,
			576,
			199,
			1106,
			132,
			1378,
			203,
			113,
			374,
			392,
			1236,
			580,
			963,
			165,
			0,
			419,
			293,
			516,
			0,
			0,
			504,
			682,
			487,
			234,
			285,
			1276,
			1329,
			1440,
			1451,
			116,
			1214,
			331,
			366,
			477,
			520
		},
		new int[]
		{
			0,
			319,
			849,
			550,
			704,
			302,
			966,
			611,
			499,
			702,
			457,
			823,
			894,
			815,
			505,
			419,
			0,
			691,
			921,
			0,
			0,
			464,
			906,
			888,
			353,
			630,
			866,
			911,
			1074,
			1032,
			525,
			798,
			456,
			81,
			727,
			796
		},
		new int[]
		{
			0,
			828,
			378,
			157,
			1342,
			390,
			1657,
			94,
			291,
			177,
			644,
			1515,
			612,
			1228,
			351,
			293,
			691,
			0,
			230,
			0,
			0,
			769,
			786,
			197,
			390,
			129,
			1557,
			1599,
			1733,
			1717,
			245,
			1469,
			394,
			651,
			333,
			331
		},
		new int[]
		{
			0,
			1042,
			413,
			381,
			1567,
			619,
			1887,
			314,
			488,
			306,
			829,
			1744,
			658,
			1409,
			535,
			516,
			921,
			230,
			0,
			0,
			0,
			959,
			864,
			41,
			613,
			323,
			1787,
			1829,
			1955,
			1947,
			444,
			1697,
			595,
			879,
			436,
			393
		},
		new int[36],
		new int[36],
		new int[]
		{
			0,
			211,
			1079,
			703,
			1066,
			505,
			1131,
			676,
			479,
			876,
			133,
			1009,
			599,
			460,
			424,
			504,
			464,
			769,
			959,
			0,
			0,
			0,
			516,
			941,
			644,
			787,
			1023,
			1138,
			1066,
			1264,
			525,
			1096,
			770,
			391,
			976,
			1023
		},
		new int[]
		{
			0,
			725,
			1164,
			823,
			1570,
			776,
			1638,
			724,
			579,
			953,
			457,
			1521,
			220,
			757,
			517,
			682,
			906,
			786,
			864,
			0,
			0,
			516,
			0,
			869,
			910,
			878,
			1531,
			1652,
			1524,
			1779,
			606,
			1611,
			1012,
			824,
			1101,
			1115
		},
		new int[]
		{
			0,
			1017,
			380,
			344,
			1528,
			586,
			1853,
			284,
			466,
			266,
			812,
			1711,
			667,
			1394,
			516,
			487,
			888,
			197,
			41,
			0,
			0,
			941,
			869,
			0,
			575,
			283,
			1754,
			1793,
			1927,
			1911,
			421,
			1660,
			555,
			847,
			397,
			356
		},
		new int[]
		{
			0,
			600,
			497,
			233,
			954,
			145,
			1300,
			336,
			346,
			358,
			562,
			1157,
			814,
			1081,
			398,
			234,
			353,
			390,
			613,
			0,
			0,
			644,
			910,
			575,
			0,
			296,
			1205,
			1228,
			1426,
			1343,
			338,
			1087,
			126,
			347,
			377,
			444
		},
		new int[]
		{
			0,
			813,
			300,
			88,
			1248,
			339,
			1591,
			154,
			329,
			97,
			671,
			1448,
			719,
			1247,
			397,
			285,
			630,
			129,
			323,
			0,
			0,
			787,
			878,
			283,
			296,
			0,
			1494,
			1523,
			1694,
			1639,
			288,
			1383,
			274,
			603,
			224,
			245
		},
		new int[]
		{
			0,
			830,
			1682,
			1416,
			497,
			1167,
			108,
			1475,
			1336,
			1561,
			1122,
			69,
			1618,
			938,
			1320,
			1276,
			866,
			1557,
			1787,
			0,
			0,
			1023,
			1531,
			1754,
			1205,
			1494,
			0,
			181,
			383,
			278,
			1370,
			332,
			1284,
			909,
			1560,
			1635
		},
		new int[]
		{
			0,
			934,
			1683,
			1450,
			388,
			1212,
			153,
			1522,
			1402,
			1583,
			1224,
			147,
			1721,
			1101,
			1394,
			1329,
			911,
			1599,
			1829,
			0,
			0,
			1138,
			1652,
			1793,
			1228,
			1523,
			181,
			0,
			546,
			127,
			1432,
			203,
			1292,
			966,
			1564,
			1640
		},
		new int[]
		{
			0,
			921,
			1922,
			1609,
			874,
			1355,
			400,
			1643,
			1475,
			1771,
			1189,
			448,
			1657,
			811,
			1442,
			1440,
			1074,
			1733,
			1955,
			0,
			0,
			1066,
			1524,
			1927,
			1426,
			1694,
			383,
			546,
			0,
			595,
			1515,
			714,
			1525,
			1091,
			1800,
			1870
		},
		new int[]
		{
			0,
			1061,
			1789,
			1568,
			457,
			1332,
			201,
			1642,
			1525,
			1696,
			1351,
			264,
			1848,
			1214,
			1519,
			1451,
			1032,
			1717,
			1947,
			0,
			0,
			1264,
			1779,
			1911,
			1343,
			1639,
			278,
			127,
			595,
			0,
			1555,
			276,
			1402,
			1090,
			1671,
			1747
		},
		new int[]
		{
			0,
			598,
			588,
			220,
			1219,
			247,
			1474,
			153,
			46,
			375,
			399,
			1334,
			481,
			983,
			110,
			116,
			525,
			245,
			444,
			0,
			0,
			525,
			606,
			421,
			338,
			288,
			1370,
			1432,
			1515,
			1555,
			0,
			1322,
			418,
			465,
			506,
			534
		},
		new int[]
		{
			0,
			886,
			1521,
			1316,
			191,
			1089,
			347,
			1398,
			1297,
			1436,
			1165,
			268,
			1655,
			1142,
			1298,
			1214,
			798,
			1469,
			1697,
			0,
			0,
			1096,
			1611,
			1660,
			1087,
			1383,
			332,
			203,
			714,
			276,
			1322,
			0,
			1138,
			863,
			1404,
			1480
		},
		new int[]
		{
			0,
			722,
			399,
			246,
			991,
			267,
			1374,
			369,
			436,
			307,
			685,
			1232,
			898,
			1206,
			495,
			331,
			456,
			394,
			595,
			0,
			0,
			770,
			1012,
			555,
			126,
			274,
			1284,
			1292,
			1525,
			1402,
			418,
			1138,
			0,
			463,
			277,
			351
		},
		new int[]
		{
			0,
			270,
			843,
			519,
			778,
			265,
			1011,
			566,
			436,
			681,
			377,
			870,
			816,
			767,
			435,
			366,
			81,
			651,
			879,
			0,
			0,
			391,
			824,
			847,
			347,
			603,
			909,
			966,
			1091,
			1090,
			465,
			863,
			463,
			0,
			724,
			789
		},
		new int[]
		{
			0,
			967,
			122,
			287,
			1248,
			484,
			1650,
			378,
			544,
			164,
			869,
			1507,
			941,
			1430,
			612,
			477,
			727,
			333,
			436,
			0,
			0,
			976,
			1101,
			397,
			377,
			224,
			1560,
			1564,
			1800,
			1671,
			506,
			1404,
			277,
			724,
			0,
			77
		},
		new int[]
		{
			0,
			1026,
			57,
			323,
			1324,
			542,
			1725,
			393,
			574,
			167,
			911,
			1582,
			944,
			1480,
			642,
			520,
			796,
			331,
			393,
			0,
			0,
			1023,
			1115,
			356,
			444,
			245,
			1635,
			1640,
			1870,
			1747,
			534,
			1480,
			351,
			789,
			77,
			0
		}
	};

	/// <summary>
	/// Airport display names, reached by location indices below 20. GetAirport never returns index
	/// 0, and because of the below-20 test only the first 20 entries can be told apart from
	/// seaports.
	/// </summary>
	public string[] airportNames;

	/// <summary>
	/// Seaport display names, reached by location index minus 20. Location 20, entry 0 here, is
	/// never picked by GetAirport.
	/// </summary>
	public string[] seaportNames;

	public GameObject pleaseWait;

	/// <summary>
	/// Widgets pushed down when a banner ad appears. widgetMoveRatio is read at the same index, so
	/// it must be at least as long as this array.
	/// </summary>
	public UIWidget[] widgetsToMoveUnderAd;

	/// <summary>
	/// Fraction of the ad height each widget moves by: 1 moves it the full ad height, 0.5 moves it
	/// half.
	/// </summary>
	public float[] widgetMoveRatio;

	public Camera cam;

	public Transform center;

	/// <summary>
	/// Bonus computed in Start from the difficulty and environment preferences.
	/// </summary>
	private int missionPointsPlus;

	/// <summary>
	/// Set once the ad relayout has moved the widgets, so they are shifted only one time.
	/// </summary>
	private bool adShown;

	/// <summary>
	/// Receives the locked plane's index before an unlock or purchase alert is shown.
	/// </summary>
	public AlertParent alertParent;

	/// <summary>
	/// Alert for planes with any lock type except InApp; purchasePlaneAlert below is shown for
	/// InApp locks.
	/// </summary>
	public GameObject unlockPlaneAlert;

	public GameObject purchasePlaneAlert;

	public UICamera uiCamera;

	/// <summary>
	/// Runs the ad relayout only when Locks.LoadBannerAd reports true. Doing it in Awake shifts the
	/// layout before Start and before the first frame is drawn.
	/// </summary>
	public virtual void Awake()
	{
		if (Locks.LoadBannerAd())
		{
			AdRelayout();
		}
	}

	public virtual void Start()
	{
		// Frees assets the previous scene left unreferenced, then restores normal game speed
		// whatever time scale an earlier scene set.
		Resources.UnloadUnusedAssets();
		Time.timeScale = 1f;
		// The bonus starts at 0 and adds a difficulty part. "easy" adds 0 and "hard" adds 500; any
		// other value adds 250, including the empty string returned when the key was never saved.
		missionPointsPlus = 0;
		string difficulty = PlayerPrefs.GetString("optiondifficulty");
		if (difficulty == "easy")
		{
			missionPointsPlus += 0;
		}
		else if (difficulty == "hard")
		{
			missionPointsPlus += 500;
		}
		else
		{
			missionPointsPlus += 250;
		}
		// Environment defaults to "day", which, like any unlisted value, adds nothing. For
		// example, "hard" with "fog" gives 500 + 1000 = 1500.
		string environment = PlayerPrefs.GetString("optionenvironment", "day");
		if (environment.Equals("dusk"))
		{
			missionPointsPlus += 100;
		}
		else if (environment.Equals("wind"))
		{
			missionPointsPlus += 300;
		}
		else if (environment.Equals("fog"))
		{
			missionPointsPlus += 1000;
		}
		else if (environment.Equals("night"))
		{
			missionPointsPlus += 200;
		}
		else if (environment.Equals("storm"))
		{
			missionPointsPlus += 400;
		}
		else if (environment.Equals("snow"))
		{
			missionPointsPlus += 500;
		}
		else if (environment.Equals("blizzard"))
		{
			missionPointsPlus += 1000;
		}
		// Cleared before the slots are built, so the duplicate check only sees planes placed on
		// this screen.
		planes = new UnityScript.Lang.Array();
		// Slots 0–2 all show the current plane. Slots 3–6 pass -1, which makes createMissionButton
		// pick a random plane not already used. If the lookup returned -1, slots 0–2 would be
		// randomized too.
		int currentPlaneIndex = Locks.LookupPlaneIndex(Settings.planeName);
		createMissionButton(0, missionPlanes[0], currentPlaneIndex, missionPlaneLocks[0], missionPlaneFacebookLocks[0], missionPlaneYouTubeLocks[0], missionPlaneTwitterLocks[0], missionPlaneCompanyLocks[0], missionPlaneInAppLocks[0], missionDescriptions[0], missionDistanceAndCoins[0]);
		createMissionButton(1, missionPlanes[1], currentPlaneIndex, missionPlaneLocks[1], missionPlaneFacebookLocks[1], missionPlaneYouTubeLocks[1], missionPlaneTwitterLocks[1], missionPlaneCompanyLocks[1], missionPlaneInAppLocks[1], missionDescriptions[1], missionDistanceAndCoins[1]);
		createMissionButton(2, missionPlanes[2], currentPlaneIndex, missionPlaneLocks[2], missionPlaneFacebookLocks[2], missionPlaneYouTubeLocks[2], missionPlaneTwitterLocks[2], missionPlaneCompanyLocks[2], missionPlaneInAppLocks[2], missionDescriptions[2], missionDistanceAndCoins[2]);
		createMissionButton(3, missionPlanes[3], -1, missionPlaneLocks[3], missionPlaneFacebookLocks[3], missionPlaneYouTubeLocks[3], missionPlaneTwitterLocks[3], missionPlaneCompanyLocks[3], missionPlaneInAppLocks[3], missionDescriptions[3], missionDistanceAndCoins[3]);
		createMissionButton(4, missionPlanes[4], -1, missionPlaneLocks[4], missionPlaneFacebookLocks[4], missionPlaneYouTubeLocks[4], missionPlaneTwitterLocks[4], missionPlaneCompanyLocks[4], missionPlaneInAppLocks[4], missionDescriptions[4], missionDistanceAndCoins[4]);
		createMissionButton(5, missionPlanes[5], -1, missionPlaneLocks[5], missionPlaneFacebookLocks[5], missionPlaneYouTubeLocks[5], missionPlaneTwitterLocks[5], missionPlaneCompanyLocks[5], missionPlaneInAppLocks[5], missionDescriptions[5], missionDistanceAndCoins[5]);
		createMissionButton(6, missionPlanes[6], -1, missionPlaneLocks[6], missionPlaneFacebookLocks[6], missionPlaneYouTubeLocks[6], missionPlaneTwitterLocks[6], missionPlaneCompanyLocks[6], missionPlaneInAppLocks[6], missionDescriptions[6], missionDistanceAndCoins[6]);
	}

	public virtual void AdRelayout()
	{
		if (!adShown)
		{
			// The ad height must exceed 1 for anything to move. At 1 or less, adShown stays false,
			// so a later call can try again.
			float adHeight = Locks.AdHeight(cam, center);
			if (adHeight > 1f)
			{
				adShown = true;
				for (int i = 0; i < widgetsToMoveUnderAd.Length; i++)
				{
					UIWidget widget = widgetsToMoveUnderAd[i];
					// Both anchors drop by the same amount, so the widget keeps its height. For
					// adHeight 90 and ratio 0.35, an anchor at 40 becomes (int)(40 - 31.5) = 8.
					widget.topAnchor.absolute = (int)(widget.topAnchor.absolute - adHeight * widgetMoveRatio[i]);
					widget.bottomAnchor.absolute = (int)(widget.bottomAnchor.absolute - adHeight * widgetMoveRatio[i]);
				}
			}
		}
	}

	/// <summary>
	/// Keeps the flag and the UIButton states in step. It is called with false before a scene load
	/// or alert, and with true from OnAlertClose.
	/// </summary>
	public virtual void enableButtons(bool enable)
	{
		buttonsDisabled = !enable;
		foreach (UIButton button in buttonsToDisable)
		{
			button.enabled = enable;
		}
	}

	/// <summary>
	/// Rechecks every plane's lock after an alert closes. A plane unlocked through the alert loses
	/// its lock icons on every slot that shows it, and then input is reopened.
	/// </summary>
	public virtual void OnAlertClose()
	{
		for (int i = 0; i < Locks.numPlanes; i++)
		{
			if (!Locks.IsLocked(i))
			{
				ClearLock(i);
			}
		}
		enableButtons(true);
	}

	/// <summary>
	/// Hides the passed lock icons of slot i only when that slot shows planeIndex; other slots are
	/// left as they are.
	/// </summary>
	public virtual void ClearLock(int i, GameObject lockObject, GameObject facebook, GameObject youtube, GameObject twitter, GameObject inapp, int planeIndex)
	{
		if (planeIndexes[i] == planeIndex)
		{
			lockObject.SetActive(false);
			facebook.SetActive(false);
			youtube.SetActive(false);
			twitter.SetActive(false);
			inapp.SetActive(false);
		}
	}

	/// <summary>
	/// Applies the slot check to all seven slots, because one plane can appear in several; slots
	/// 0–2 normally share the current plane.
	/// </summary>
	public virtual void ClearLock(int planeIndex)
	{
		ClearLock(0, missionPlaneLocks[0], missionPlaneFacebookLocks[0], missionPlaneYouTubeLocks[0], missionPlaneTwitterLocks[0], missionPlaneInAppLocks[0], planeIndex);
		ClearLock(1, missionPlaneLocks[1], missionPlaneFacebookLocks[1], missionPlaneYouTubeLocks[1], missionPlaneTwitterLocks[1], missionPlaneInAppLocks[1], planeIndex);
		ClearLock(2, missionPlaneLocks[2], missionPlaneFacebookLocks[2], missionPlaneYouTubeLocks[2], missionPlaneTwitterLocks[2], missionPlaneInAppLocks[2], planeIndex);
		ClearLock(3, missionPlaneLocks[3], missionPlaneFacebookLocks[3], missionPlaneYouTubeLocks[3], missionPlaneTwitterLocks[3], missionPlaneInAppLocks[3], planeIndex);
		ClearLock(4, missionPlaneLocks[4], missionPlaneFacebookLocks[4], missionPlaneYouTubeLocks[4], missionPlaneTwitterLocks[4], missionPlaneInAppLocks[4], planeIndex);
		ClearLock(5, missionPlaneLocks[5], missionPlaneFacebookLocks[5], missionPlaneYouTubeLocks[5], missionPlaneTwitterLocks[5], missionPlaneInAppLocks[5], planeIndex);
		ClearLock(6, missionPlaneLocks[6], missionPlaneFacebookLocks[6], missionPlaneYouTubeLocks[6], missionPlaneTwitterLocks[6], missionPlaneInAppLocks[6], planeIndex);
	}

	/// <summary>
	/// Finds the MissionButton on the touched object. Its button number is 1-based, so button 1
	/// maps to slot 0. Touches on objects without a MissionButton, or made while input is disabled,
	/// do nothing.
	/// </summary>
	public virtual void Tapped()
	{
		if (buttonsDisabled)
		{
			return;
		}
		if (UICamera.currentTouch.current != null)
		{
			MissionButton missionButton = (MissionButton)UICamera.currentTouch.current.GetComponent(typeof(MissionButton));
			if (missionButton != null)
			{
				MissionPressed(missionButton.button - 1, missionButton);
			}
		}
	}

	/// <summary>
	/// Takes the same exit path as an unlocked mission: input off, wait indicator on, listed
	/// objects hidden, then "MenuMapLoader" loaded with whatever Game and Settings values were last
	/// set.
	/// </summary>
	public virtual void AdShown()
	{
		enableButtons(false);
		pleaseWait.SetActive(true);
		foreach (GameObject obj in objsToHideOnExit)
		{
			obj.SetActive(false);
		}
		Application.LoadLevel("MenuMapLoader");
	}

	public virtual void MissionPressed(int i, MissionButton missionButton)
	{
		// Game and Settings are written before the lock check, so a locked choice also leaves its
		// route, reward and plane name in place.
		Game.takeoffAirport = takeoffAirports[i];
		Game.destinationAirport = destinationAirports[i];
		Game.missionReward = missionRewards[i];
		Settings.planeName = Locks.planeNames[planeIndexes[i]];
		// For an unlocked plane, input stays off for good, because the scene is replaced.
		if (!Locks.IsLocked(planeIndexes[i]))
		{
			enableButtons(false);
			pleaseWait.SetActive(true);
			foreach (GameObject obj in objsToHideOnExit)
			{
				obj.SetActive(false);
			}
			Application.LoadLevel("MenuMapLoader");
		}
		else
		{
			// For a locked plane, input stays off until OnAlertClose re-enables it when the alert
			// closes.
			missionButton.SendMessage("UnHighlight");
			enableButtons(false);
			alertParent.planeIndex = planeIndexes[i];
			// InApp locks get the purchase alert and every other lock type gets the unlock alert.
			// Both alerts carry the same UnlockPlaneAlert component, which fills in the plane
			// text.
			if (Locks.GetLockType(planeIndexes[i]) != LockType.InApp)
			{
				((UnlockPlaneAlert)unlockPlaneAlert.GetComponent(typeof(UnlockPlaneAlert))).SetupPlaneText(planeIndexes[i]);
				unlockPlaneAlert.SetActive(true);
			}
			else
			{
				((UnlockPlaneAlert)purchasePlaneAlert.GetComponent(typeof(UnlockPlaneAlert))).SetupPlaneText(planeIndexes[i]);
				purchasePlaneAlert.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fills one slot: resolves the plane, shows its picture and lock icon, picks two different
	/// locations, writes the localized description and computes the reward. It then stores plane,
	/// locations and reward at index for MissionPressed and ClearLock.
	/// </summary>
	public virtual void createMissionButton(int index, UITexture planeTexture, int planeIndex, GameObject missionPlaneLock, GameObject missionPlaneLockFacebook, GameObject missionPlaneLockYouTube, GameObject missionPlaneLockTwitter, GameObject missionPlaneLockCompany, GameObject missionPlaneLockInApp, UILabel descriptionUiLabel, UILabel distanceAndCoinsUiLabel)
	{
		// The random pick repeats until it finds a plane other than 9 and 10 that is not already
		// in planes. Integer Random.Range excludes its upper bound, so candidates run from 0 to
		// numPlanes-1. At least one such plane must remain or this loop never ends.
		while (planeIndex == -1)
		{
			planeIndex = UnityEngine.Random.Range(0, Locks.numPlanes);
			if (planeIndex == 9 || planeIndex == 10)
			{
				planeIndex = -1;
				continue;
			}
			IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(planes);
			while (enumerator.MoveNext())
			{
				int usedPlaneIndex = RuntimeServices.UnboxInt32(enumerator.Current);
				if (planeIndex == usedPlaneIndex)
				{
					planeIndex = -1;
					break;
				}
			}
		}
		// Fixed planes are added as well, so random slots never repeat the current plane.
		planes.Add(planeIndex);
		bool isHelicopter = Locks.helicopter[planeIndex];
		bool isSeaplane = Locks.seaplane[planeIndex];
		bool isSeaAndLandPlane = Locks.seaAndLandPlane[planeIndex];
		// The texture is loaded from Resources at "MissionButtons/<plane name>". When it is
		// absent, a message is printed and the slot gets a null texture.
		Texture texture = (Texture2D)Resources.Load("MissionButtons/" + Locks.planeNames[planeIndex], typeof(Texture2D));
		if (texture == null)
		{
			MonoBehaviour.print(RuntimeServices.op_Addition("Could not find planeIndex ", planeIndex) + " image \"MissionButtons/" + Locks.planeNames[planeIndex] + "\"");
		}
		planeTexture.mainTexture = texture;
		// Only activates icons. Normal, Facebook, YouTube and InApp lock types each show their own
		// icon, and an unlocked plane gets none here.
		if (Locks.IsLocked(planeIndex))
		{
			if (Locks.GetLockType(planeIndex) == LockType.Normal)
			{
				missionPlaneLock.SetActive(true);
			}
			else if (Locks.GetLockType(planeIndex) == LockType.Facebook)
			{
				missionPlaneLockFacebook.SetActive(true);
			}
			else if (Locks.GetLockType(planeIndex) == LockType.YouTube)
			{
				missionPlaneLockYouTube.SetActive(true);
			}
			else if (Locks.GetLockType(planeIndex) == LockType.InApp)
			{
				missionPlaneLockInApp.SetActive(true);
			}
		}
		// The destination is redrawn until it differs from the takeoff, so the plane's kind must
		// allow at least two locations. For example, a seaplane with two seaport names can only
		// get 21, and this loop would not end.
		int airport = GetAirport(false, isSeaplane, isSeaAndLandPlane, isHelicopter);
		int destination = airport;
		while (destination == airport)
		{
			destination = GetAirport(true, isSeaplane, isSeaAndLandPlane, isHelicopter);
		}
		// Indices below 20 name airports; 20 and up name seaports at index minus 20, so 23 reads
		// seaportNames[3].
		string takeoffName = airport < 20 ? airportNames[airport] : seaportNames[airport - 20];
		string destinationName = destination < 20 ? airportNames[destination] : seaportNames[destination - 20];
		// Builds a localization key by trimming and removing spaces, dots and apostrophes, so "Big
		// Lake" becomes the term "LocationBigLake". The destination below follows the same rule.
		takeoffName = takeoffName.Trim();
		takeoffName = takeoffName.Replace(" ", string.Empty);
		takeoffName = takeoffName.Replace(".", string.Empty);
		takeoffName = takeoffName.Replace("'", string.Empty);
		takeoffName = I2.Loc.LocalizationManager.GetTermTranslation("Location" + takeoffName);
		// A translated leading "The " is lowercased so the name reads correctly mid-sentence in
		// the description.
		if (takeoffName.StartsWith("The "))
		{
			takeoffName = "the " + takeoffName.Substring(4);
		}
		destinationName = destinationName.Trim();
		destinationName = destinationName.Replace(" ", string.Empty);
		destinationName = destinationName.Replace(".", string.Empty);
		destinationName = destinationName.Replace("'", string.Empty);
		destinationName = I2.Loc.LocalizationManager.GetTermTranslation("Location" + destinationName);
		if (destinationName.StartsWith("The "))
		{
			destinationName = "the " + destinationName.Substring(4);
		}
		int reward;
		// A null cargo string means the description names only the route. The reward is then
		// 75–100% of the plane's value: planeValue 1000 with a draw of 0.8 gives 800.
		string cargoString = missionSelect.getCargoString(planeIndex);
		// computeDistance returns nonzero values only when both locations are in 1–8.
		int distance = computeDistance(airport, destination);
		if (cargoString == null)
		{
			descriptionUiLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("MissionFromTo"), takeoffName, destinationName);
			reward = (int)Mathf.Round(UnityEngine.Random.Range(0.75f, 1f) * Locks.planeValue[planeIndex]);
		}
		else
		{
			cargoString = I2.Loc.LocalizationManager.GetTermTranslation(cargoString);
			int cargo = missionSelect.getCargo(planeIndex);
			// For plane 4, the template's "{0}" placeholder and the space beside it are cut out,
			// so no cargo count appears; the empty first argument has nothing left to fill.
			if (planeIndex == 4)
			{
				string cargoTemplate = I2.Loc.LocalizationManager.GetTermTranslation("MissionCargoFromTo");
				cargoTemplate = cargoTemplate.Replace("{0} ", string.Empty).Replace(" {0}", string.Empty);
				descriptionUiLabel.text = string.Format(cargoTemplate, string.Empty, cargoString, takeoffName, destinationName);
			}
			else
			{
				descriptionUiLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("MissionCargoFromTo"), RuntimeServices.op_Addition(string.Empty, cargo), cargoString, takeoffName, destinationName);
			}
			// With cargo, a positive plane value still uses the 75–100% rule. A value of 0 or less
			// hands the reward to missionSelect.getCoins, using the cargo amount and distance.
			reward = Locks.planeValue[planeIndex] > 0 ? (int)Mathf.Round(UnityEngine.Random.Range(0.75f, 1f) * Locks.planeValue[planeIndex]) : missionSelect.getCoins(planeIndex, cargo, distance);
		}
		// A reward of exactly 666 is stored and shown as 665; every other value is kept as
		// computed.
		if (reward == 666)
		{
			reward = 665;
		}
		// These are the values MissionPressed and ClearLock read back for this slot.
		takeoffAirports[index] = airport;
		destinationAirports[index] = destination;
		planeIndexes[index] = planeIndex;
		missionRewards[index] = reward;
		// Shows the distance on one line and the reward on the next, each through its own
		// localized format.
		string distanceAndCoins = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("Distance"), distance);
		distanceAndCoins += "\n" + string.Format(I2.Loc.LocalizationManager.GetTermTranslation("Coins"), reward);
		distanceAndCoinsUiLabel.text = distanceAndCoins;
	}

	/// <summary>
	/// Returns a location index in the shared encoding, checking helicopter first, then
	/// sea-and-land, then seaplane; the destination argument does not change the result. Airports
	/// come from 1 to airportNames.Length-1 and seaports from 21 to 20+seaportNames.Length-1, so
	/// five seaport names give 21–24.
	/// </summary>
	public virtual int GetAirport(bool destination, bool seaplane, bool seaAndLandPlane, bool helicopter)
	{
		if (helicopter)
		{
			return UnityEngine.Random.Range(1, airportNames.Length);
		}
		if (seaAndLandPlane)
		{
			// Sea-and-land planes get a seaport or an airport with equal chance on each draw, so
			// takeoff and destination can be of different kinds.
			if (UnityEngine.Random.value <= 0.5f)
			{
				return UnityEngine.Random.Range(1, seaportNames.Length) + 20;
			}
			return UnityEngine.Random.Range(1, airportNames.Length);
		}
		if (seaplane)
		{
			return UnityEngine.Random.Range(1, seaportNames.Length) + 20;
		}
		return UnityEngine.Random.Range(1, airportNames.Length);
	}

	/// <summary>
	/// Hard-coded distances for locations 1–8, giving the same value in either direction: 2 to 3
	/// and 3 to 2 both give 71. The same location gives 0.
	/// </summary>
	public virtual int computeDistance(int takeoffAirport, int destinationAirport)
	{
		if (takeoffAirport == 1)
		{
			if (destinationAirport == 1)
			{
				return 0;
			}
			if (destinationAirport == 2)
			{
				return 681;
			}
			if (destinationAirport == 3)
			{
				return 706;
			}
			if (destinationAirport == 4)
			{
				return 609;
			}
			if (destinationAirport == 5)
			{
				return 692;
			}
			if (destinationAirport == 6)
			{
				return 844;
			}
			if (destinationAirport == 7)
			{
				return 566;
			}
			if (destinationAirport == 8)
			{
				return 584;
			}
		}
		else if (takeoffAirport == 2)
		{
			if (destinationAirport == 1)
			{
				return 681;
			}
			if (destinationAirport == 2)
			{
				return 0;
			}
			if (destinationAirport == 3)
			{
				return 71;
			}
			if (destinationAirport == 4)
			{
				return 1284;
			}
			if (destinationAirport == 5)
			{
				return 696;
			}
			if (destinationAirport == 6)
			{
				return 1466;
			}
			if (destinationAirport == 7)
			{
				return 1099;
			}
			if (destinationAirport == 8)
			{
				return 709;
			}
		}
		else if (takeoffAirport == 3)
		{
			if (destinationAirport == 1)
			{
				return 706;
			}
			if (destinationAirport == 2)
			{
				return 71;
			}
			if (destinationAirport == 3)
			{
				return 0;
			}
			if (destinationAirport == 4)
			{
				return 1301;
			}
			if (destinationAirport == 5)
			{
				return 765;
			}
			if (destinationAirport == 6)
			{
				return 1508;
			}
			if (destinationAirport == 7)
			{
				return 1092;
			}
			if (destinationAirport == 8)
			{
				return 675;
			}
		}
		else if (takeoffAirport == 4)
		{
			if (destinationAirport == 1)
			{
				return 609;
			}
			if (destinationAirport == 2)
			{
				return 1284;
			}
			if (destinationAirport == 3)
			{
				return 1301;
			}
			if (destinationAirport == 4)
			{
				return 0;
			}
			if (destinationAirport == 5)
			{
				return 1183;
			}
			if (destinationAirport == 6)
			{
				return 584;
			}
			if (destinationAirport == 7)
			{
				return 452;
			}
			if (destinationAirport == 8)
			{
				return 919;
			}
		}
		else if (takeoffAirport == 5)
		{
			if (destinationAirport == 1)
			{
				return 692;
			}
			if (destinationAirport == 2)
			{
				return 696;
			}
			if (destinationAirport == 3)
			{
				return 765;
			}
			if (destinationAirport == 4)
			{
				return 1183;
			}
			if (destinationAirport == 5)
			{
				return 0;
			}
			if (destinationAirport == 6)
			{
				return 1061;
			}
			if (destinationAirport == 7)
			{
				return 1256;
			}
			if (destinationAirport == 8)
			{
				return 1150;
			}
		}
		else if (takeoffAirport == 6)
		{
			if (destinationAirport == 1)
			{
				return 844;
			}
			if (destinationAirport == 2)
			{
				return 1466;
			}
			if (destinationAirport == 3)
			{
				return 1508;
			}
			if (destinationAirport == 4)
			{
				return 584;
			}
			if (destinationAirport == 5)
			{
				return 1061;
			}
			if (destinationAirport == 6)
			{
				return 0;
			}
			if (destinationAirport == 7)
			{
				return 1006;
			}
			if (destinationAirport == 8)
			{
				return 1362;
			}
		}
		else if (takeoffAirport == 7)
		{
			if (destinationAirport == 1)
			{
				return 566;
			}
			if (destinationAirport == 2)
			{
				return 1099;
			}
			if (destinationAirport == 3)
			{
				return 1092;
			}
			if (destinationAirport == 4)
			{
				return 452;
			}
			if (destinationAirport == 5)
			{
				return 1256;
			}
			if (destinationAirport == 6)
			{
				return 1006;
			}
			if (destinationAirport == 7)
			{
				return 0;
			}
			if (destinationAirport == 8)
			{
				return 537;
			}
		}
		else if (takeoffAirport == 8)
		{
			if (destinationAirport == 1)
			{
				return 584;
			}
			if (destinationAirport == 2)
			{
				return 709;
			}
			if (destinationAirport == 3)
			{
				return 675;
			}
			if (destinationAirport == 4)
			{
				return 919;
			}
			if (destinationAirport == 5)
			{
				return 1150;
			}
			if (destinationAirport == 6)
			{
				return 1362;
			}
			if (destinationAirport == 7)
			{
				return 537;
			}
			if (destinationAirport == 8)
			{
				return 0;
			}
		}
		// Any pair with either side outside 1–8, including every seaport index, ends here with 0.
		return 0;
	}
}
