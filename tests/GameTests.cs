/*
 * Drives the game end to end as a player would, through Play and Host: a fact boots with chosen
 * prefs or screen options, taps named controls, runs frames or seconds of game time, and asserts
 * on the level, Locks, PlayerPrefs and scene objects. Player advances its clocks by fixed frame
 * steps, so the same inputs and durations give the same flight on every run, and the timed flights
 * below depend on that. Boot is called again inside a fact to start fresh, and one fact reboots
 * the host on the saved prefs file to check that it persists. Facts that build helper objects by
 * hand rely on Player's lifecycle order: Awake and OnEnable run inside AddComponent on an active
 * object, and Start runs on the next frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game as a player drives it, through the host's levels.</summary>
public class GameTests
{
    /// <summary>
    /// Matches only objects that are active in the hierarchy, because Player.Objects filters on
    /// activeInHierarchy. Hidden copies are therefore not counted, and clones carry the "(Clone)"
    /// suffix that Player.Clone adds.
    /// </summary>
    static GameObject[] Named(string name) => Player.Objects.Where(g => g.name == name).ToArray();

    [Fact]
    public void BootChoosesQualityThenMainMenu()
    {
        // With no prefs given, boot must land on MainMenu with AndroidHigh chosen both in Locks
        // and in QualitySettings, and with a Locks object findable in the scene.
        Play.Boot();
        Assert.Equal("MainMenu", Play.Level);
        Assert.Equal(Quality.AndroidHigh, Locks.quality);
        Assert.Equal("AndroidHigh", QualitySettings.names[QualitySettings.GetQualityLevel()]);
        Assert.True(GameObject.Find("Locks") != null);
        Play.NoErrors();
    }

    [Fact]
    public void MainMenuOpensEnvironmentOptionsAndTutorial()
    {
        Play.Boot();
        // BackButton and buttonDone are expected to return to MainMenu, since the taps that follow
        // find Options and Tutorial there.
        Play.Tap("Play");
        Assert.Equal("MenuEnvironment", Play.Level);
        Play.Tap("BackButton");
        Play.Tap("Options");
        Assert.Equal("MenuOptions", Play.Level);
        Play.Tap("buttonDone");
        Play.Tap("Tutorial");
        Assert.Equal("Tutorial", Play.Level);
        Play.NoErrors();
    }

    [Fact]
    public void OptionsCycleSettingsAndSave()
    {
        // Helps start off and the landing counter starts at 5, so the assertions below can see
        // helps switched on and the counter reset.
        Play.Boot(("optionhelps", "off"), ("tips_showAccel", "false"), ("tips_successfulLandings", 5));
        Play.Tap("Options");
        Assert.True(Play.Find<GUITexture>("optionHelpsOff").enabled);
        // Two taps on difficulty are needed to reach "easy" from the state this boot starts in.
        // Afterwards only the easy marker is shown.
        Play.Tap("buttonDifficulty");
        Play.Tap("buttonDifficulty");
        Play.Tap("buttonJoystick");
        Play.Tap("buttonSound");
        Play.Tap("buttonHelps");
        Assert.Equal("easy", PlayerPrefs.GetString("optiondifficulty"));
        Assert.True(Play.Find<GUITexture>("optionEasy").enabled);
        Assert.False(Play.Find<GUITexture>("optionNormal").enabled);
        Assert.Equal("reversed", PlayerPrefs.GetString("optionjoystick"));
        Assert.Equal("off", PlayerPrefs.GetString("optionsound"));
        Assert.Equal("on", PlayerPrefs.GetString("optionhelps"));
        Assert.Equal("true", PlayerPrefs.GetString("tips_showAccel"));
        // The default of -1 tells a missing key apart from a stored 0. After these taps the
        // counter must be written as 0, not deleted.
        Assert.Equal(0, PlayerPrefs.GetInt("tips_successfulLandings", -1));
        Play.Tap("buttonDone");
        Assert.Equal("MainMenu", Play.Level);
        // Saved prefs go to the file one per line, as key, type and value separated by tabs, and
        // they must be written by the time Done returns to MainMenu.
        Assert.Contains("optiondifficulty\tstring\teasy", File.ReadAllLines(Play.PrefsFile));
    }

    [Fact]
    public void TutorialStepsThenReturns()
    {
        Play.Boot();
        // A touch anywhere, here at (10, 10), advances one screen. After one touch the second
        // screen shows, after two the button reads NEXT, after three DONE, and a fourth returns to
        // MainMenu.
        Play.Tap("Tutorial");
        Assert.True(Play.Active("Screen1"));
        Host.Touch(10, 10);
        Assert.False(Play.Active("Screen1"));
        Assert.True(Play.Active("Screen2"));
        Host.Touch(10, 10);
        Assert.Equal("NEXT", Play.Find<UILabel>("ButtonLabel").text);
        Host.Touch(10, 10);
        Assert.Equal("DONE", Play.Find<UILabel>("ButtonLabel").text);
        Host.Touch(10, 10);
        Assert.Equal("MainMenu", Play.Level);
    }

    [Fact]
    public void EnvironmentChoice()
    {
        // The 1234 coins are shown without a thousands separator here, unlike the "1,720" reward
        // labels in the game.
        Play.Boot(("coins", 1234));
        Play.Tap("Play");
        // All six environment buttons must be laid out with a positive width.
        Assert.All(new[] { "buttonDay", "buttonDusk", "buttonWind", "buttonFog", "buttonNight", "buttonStorm" },
            b => Assert.True(Play.Find<GUITexture>(b).pixelInset.width > 0));
        // With no environments unlocked by prefs, five normal badges are expected.
        Assert.Equal(5, Named("BadgeNormal(Clone)").Length);
        Assert.Equal("Coins: 1234", Play.Find<GUIText>("CoinLabel").text);
        // Tapping locked dusk opens the unlock alert and still stores dusk as the choice. While
        // the alert is up, tapping day stays in this menu. Only after cancel does day get stored
        // and lead on to plane selection.
        Play.Tap("buttonDusk");
        Assert.True(Play.Active("UnlockAlert"));
        Assert.Equal("dusk", PlayerPrefs.GetString("optionenvironment"));
        Play.Tap("buttonDay");
        Assert.Equal("MenuEnvironment", Play.Level);
        Play.Tap("alertButtonCancel");
        Assert.False(Play.Active("UnlockAlert"));
        Play.Tap("buttonDay");
        Assert.Equal("day", PlayerPrefs.GetString("optionenvironment"));
        Assert.Equal("MenuPlaneSelect", Play.Level);
        Play.Tap("BackButton");
        Assert.Equal("MenuEnvironment", Play.Level);
        Play.NoErrors();
    }

    [Fact]
    public void CoinUnlockKeepsAfterRestart()
    {
        Play.Boot(("coins", 5000));
        Play.Tap("Play");
        Play.Tap("buttonNight");
        Play.Tap("alertButtonCancel");
        Play.Tap("buttonNight");
        // With 5000 coins, night offers an unlock button, yet the coins stay at 5000 until an
        // unlock is confirmed.
        Assert.True(Play.Active("alertButtonUnlock"));
        Assert.Equal(5000, Locks.coins);
        Play.Tap("alertButtonCancel");
        Play.Tap("buttonDusk");
        // Unlocking dusk costs 1000: 5000 becomes 4000, Locks marks environment 1 open, and the
        // dusk lock overlay is switched off.
        Play.Tap("alertButtonUnlock");
        Assert.Equal(4000, Locks.coins);
        Assert.False(Locks.IsEnvLocked(1));
        Assert.False(Play.Find<EnvironmentSelect>("buttonDusk").lockGameObject.enabled);
        // Storm offers no coin unlock, even with 4000 coins in hand.
        Play.Tap("buttonStorm");
        Assert.False(Play.Active("alertButtonUnlock"));
        Play.Tap("alertButtonCancel");
        Play.Tap("buttonDay");
        // OB17 is opened and cancelled before MB52 is tried. MB52's alert must not show the
        // restore wait background.
        Play.Tap("buttonOB17");
        Play.Tap("alertButtonCancel");
        Play.Tap("buttonMB52");
        Assert.True(Play.Active("UnlockAlert"));
        Assert.False(Play.Find<GUITexture>("restoreWaitingBackground").enabled);
        Play.Tap("alertButtonCancel");
        Play.Tap("buttonOB17");
        // Unlocking OB17 costs 2000: 4000 becomes 2000.
        Play.Tap("alertButtonUnlock");
        Assert.Equal(2000, Locks.coins);
        Assert.False(Locks.IsLocked(3));
        Assert.False(Play.Find<PlaneSelected>("buttonOB17").lockGameObject.enabled);

        // Booting the host again on the same prefs file, with its output discarded, checks that
        // the coin total and both unlocks were saved. Plane 4 must still be locked.
        Host.Boot(new HostOptions { prefsFile = Play.PrefsFile, output = TextWriter.Null });
        Assert.Equal(2000, Locks.coins);
        Assert.False(Locks.IsEnvLocked(1));
        Assert.False(Locks.IsLocked(3));
        Assert.True(Locks.IsLocked(4));
    }

    [Fact]
    public void StoreAnswersUnpaidAndNothingUnlocks()
    {
        // No coins or unlock prefs are given, so each purchase below ends in the store error and
        // the items stay locked.
        Play.Boot();
        Play.Tap("Play");
        Play.Tap("buttonStorm");
        Play.Tap("alertButtonPurchaseEnvironment");
        Assert.True(Play.Find<GUITexture>("iapErrorBackground").enabled);
        Play.Tap("alertButtonOk");
        Assert.False(Play.Active("UnlockAlert"));
        Assert.True(Locks.IsEnvLocked(5));
        Play.Tap("buttonDay");
        Play.Tap("buttonP747");
        Play.Tap("alertButtonPurchasePlane");
        Assert.True(Play.Find<GUITexture>("iapErrorBackground").enabled);
        Play.Tap("alertButtonOk");
        Play.Tap("unlockPassenger");
        Play.Tap("alertButtonPurchasePack");
        Play.Tap("alertButtonOk");
        Play.Tap("buttonP747");
        // Restore shows its wait background. Within 7 seconds of game time the alert must close
        // with nothing unlocked.
        Play.Tap("alertButtonRestore");
        Assert.True(Play.Find<GUITexture>("restoreWaitingBackground").enabled);
        Host.Seconds(7);
        Assert.False(Play.Active("UnlockAlert"));
        // Range(12, 9) covers plane indices 12 to 20.
        Assert.All(Enumerable.Range(12, 9), i => Assert.True(Locks.IsLocked(i)));
        Play.NoErrors();
    }

    [Fact]
    public void PlaneChoice()
    {
        // Range(11, 10) marks planes 11 to 20 as unlocked. With that, the passenger pack button is
        // hidden and the cargo one stays. With plays at 2, the rate prompt is expected when a
        // plane is chosen.
        Play.Boot(Enumerable.Range(11, 10).Select(i => ("planeunlocked" + i, (object)1)).Append(("plays", 2)).ToArray());
        Play.Tap("Play");
        Play.Tap("buttonDay");
        Assert.False(Play.Active("unlockPassenger"));
        Assert.True(Play.Active("unlockCargo"));
        // With this unlock set, 18 in-app badges and 8 normal badges are expected.
        Assert.Equal(18, Named("BadgeInApp(Clone)").Length);
        Assert.Equal(8, Named("BadgeNormal(Clone)").Length);
        Play.Tap("buttonOB17");
        Assert.True(Play.Active("UnlockAlert"));
        Play.Tap("alertButtonCancel");
        Play.Tap("buttonOCessna182");
        // Choosing a plane here first shows the rate prompt and records rate_shown as 1. Declining
        // it goes on into the map loader with plane index 0.
        Assert.True(Play.Find<GUITexture>("rateBackground").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("rate_shown"));
        Play.Tap("alertButtonNo");
        Assert.Equal(0, Settings.planeIndex);
        // The check is StartsWith because Player.loadedLevel appends each additive level after a
        // space.
        Assert.StartsWith("MenuMapLoader", Play.Level);

        // A fresh boot without plays gets no prompt. P737 goes straight to index 11, and its clone
        // becomes the settings target.
        Play.Boot();
        Play.Tap("Play");
        Play.Tap("buttonDay");
        Play.Tap("buttonP737");
        Assert.Equal(11, Settings.planeIndex);
        Assert.Equal("P737(Clone)", Play.Settings.target.name);
        Play.NoErrors();

        // On a 1136 x 640 iPhone screen a plane button is 7% of the screen width, 1136 * 0.07 =
        // 79.52, checked to two decimals. No pack buttons show.
        Play.Boot(new HostOptions { platform = RuntimePlatform.IPhonePlayer, width = 1136, height = 640, dpi = 326 });
        Play.Tap("Play");
        Play.Tap("buttonDay");
        Assert.Equal(1136 * 0.07f, Play.Find<GUITexture>("buttonP737").pixelInset.width, 2);
        Assert.False(Play.Active("unlockPassenger") || Play.Active("unlockCargo") || Play.Active("unlockMilitary"));
    }

    [Fact]
    public void MissionList()
    {
        Play.Boot(("coins", 9000));
        Play.Tap("Play");
        // One frame is run in the environment menu first. The mission menu is then loaded
        // directly, and a further frame lets that requested load take effect before the lookup.
        Host.Frames(1);
        UnityEngine.Application.LoadLevel("MenuMission");
        Host.Frames(1);
        var menu = Play.Find<MenuMission>("MenuMission");
        // menu.planes is cast to int element by element. The first three missions use plane 34,
        // and among the rest there are four distinct planes other than 9, 10 and 34.
        var planes = menu.planes.Cast<int>().ToArray();
        Assert.Equal(new[] { 34, 34, 34 }, planes.Take(3));
        Assert.Equal(4, planes.Skip(3).Distinct().Count(p => p != 9 && p != 10 && p != 34));
        // A description must read "Fly ... from ... to ..." with no braces left in it. Each
        // distance label holds whole miles and coins on two lines.
        Assert.All(menu.missionDescriptions, l => Assert.Matches("^Fly .+ from .+ to [^{}]+$", l.text));
        Assert.All(menu.missionDistanceAndCoins, l => Assert.Matches(@"^Distance: \d+ miles\nCoins: \d+$", l.text));
        Assert.True(Play.Active("Lock7"));
        Assert.True(Play.Active("InAppLock4"));
        Play.Tap("Mission7");
        Assert.True(Play.Active("UnlockPlaneAlert"));
        // While the unlock dialog is up, the first entry of buttonsToDisable is disabled.
        // Unlocking with 9000 coins removes Lock7 and enables that button again.
        Assert.False(menu.buttonsToDisable[0].enabled);
        Play.Tap("Unlock");
        Assert.False(Play.Active("Lock7"));
        Assert.True(menu.buttonsToDisable[0].enabled);
        // A second tap on the now unlocked mission starts it: the Concorde is chosen, the takeoff
        // and destination airports differ, and the map loader begins.
        Play.Tap("Mission7");
        Assert.Equal("OConcorde", Settings.planeName);
        Assert.True(Game.destinationAirport != Game.takeoffAirport);
        Assert.StartsWith("MenuMapLoader", Play.Level);
        Play.NoErrors();
    }

    [Fact]
    public void UnlockAndPurchaseDialogs()
    {
        // 4999 coins is one short of the Concorde's 5000, so neither the unlock button nor the ad
        // button is enabled.
        Play.Boot(("coins", 4999));
        UnityEngine.Application.LoadLevel("MenuMission");
        Host.Frames(1);
        var menu = Play.Find<MenuMission>("MenuMission");
        Play.Tap("Mission7");
        var dialog = Play.Find<UnlockPlaneAlert>("UnlockPlaneAlert");
        Assert.Equal("Unlock\nOConcorde", dialog.title.text);
        Assert.Equal("Unlock the Concorde for 5,000 coins.", dialog.description.text);
        Assert.False(dialog.unlockButton.isEnabled);
        Assert.False(dialog.adButton.isEnabled);
        Play.Tap("Cancel");
        Assert.False(Play.Active("UnlockPlaneAlert"));
        Assert.True(menu.buttonsToDisable[6].enabled);
        // Mission4 opens the purchase dialog instead. Its Purchase label is expected as "PURCHASE
        // " with a trailing space.
        Play.Tap("Mission4");
        dialog = Play.Find<UnlockPlaneAlert>("PurchasePlaneAlert");
        Assert.Equal("Purchase the CC5, or all aircraft at once.", dialog.description.text);
        Assert.Equal("PURCHASE PACK 2", dialog.purchasePackLabel.text);
        Assert.Equal("PURCHASE ", Play.Find<UILabel>("Purchase").text);
        Assert.Equal("PURCHASE\nALL AIRCRAFT", dialog.purchaseFullGameLabel.text);
        // The Setup methods are called directly on the open dialog to check each set of texts. The
        // cases are pack 0, dusk at 1000 coins (4999 covers it, so unlock is enabled), location 1
        // (unlock disabled), and index -1 for each kind.
        dialog.SetupPackText(0);
        Assert.Equal("Passenger Plane Pack", dialog.title.text);
        Assert.Equal("Purchase all ten aircraft of this pack.", dialog.description.text);
        dialog.SetupEnvironmentText(1, "dusk");
        Assert.Equal("Unlock Dusk", dialog.title.text);
        Assert.Equal("Unlock dusk flights for 1,000 coins.", dialog.description.text);
        Assert.True(dialog.unlockButton.isEnabled);
        dialog.SetupLocationText(1, "loc2");
        Assert.Equal("Unlock\nCoast", dialog.title.text);
        Assert.False(dialog.unlockButton.isEnabled);
        dialog.SetupPlaneText(-1);
        Assert.Equal("Purchase this aircraft, or all aircraft at once.", dialog.description.text);
        Assert.Equal("PURCHASE PACK 2", dialog.purchasePackLabel.text);
        dialog.SetupEnvironmentText(-1, "fog");
        Assert.Equal("Unlock Fog", dialog.title.text);
        dialog.SetupLocationText(-1, "islands");
        Assert.Equal("Unlock\nIslands", dialog.title.text);
        // Tapping Purchase closes the dialog but buys nothing: plane 26 stays locked and the coins
        // stay at 4999.
        Play.Tap("Purchase");
        Assert.False(Play.Active("PurchasePlaneAlert"));
        Assert.True(Locks.IsLocked(26));
        Assert.Equal(4999, Locks.coins);
        Play.NoErrors();
    }

    [Fact]
    public void MapLoaderLoadsGameAndLocation()
    {
        // With the location pref at loc2, MenuMapLoader is loaded first and then "game" and
        // "LocationLoc2" additively. Player.LoadNow joins them into "MenuMapLoader game
        // LocationLoc2".
        Play.Boot(("optionlocation", "loc2"));
        Play.Tap("Play");
        Play.Tap("buttonDay");
        Play.Tap("buttonOCessna182");
        Assert.Equal("MenuMapLoader game LocationLoc2", Play.Level);
        Assert.False(Play.Active("WaitScreen"));
        Assert.Equal(2, Play.Settings.airportCount);
    }

    [Fact]
    public void GameSetupFollowsPrefs()
    {
        // Night is unlocked, and difficulty, joystick and sound are set to hard, reversed and off.
        // ToGame goes through the night and P737 buttons into the game.
        Play.Boot(("envunlocked4", 1), ("optiondifficulty", "hard"), ("optionjoystick", "reversed"), ("optionsound", "off"));
        Play.ToGame("buttonNight", "buttonP737");
        var s = Play.Settings;
        Assert.Equal("P737(Clone)", s.target.name);
        Assert.Equal("Night(Clone)", RenderSettings.skybox.name);
        Assert.True(RenderSettings.fog);
        // For night, lights 4 and 5 are on and light 0 is off. Sound off also pauses the
        // AudioListener.
        Assert.True(s.lights[4].enabled && s.lights[5].enabled && !s.lights[0].enabled);
        Assert.True(s.hardDifficulty && s.joystickReversed && !s.soundOn && AudioListener.pause);
        Assert.Equal(2, s.airportCount);
        Assert.Equal(s.smallExplosion, s.planeMovement.explosion);
        Assert.Equal(2.8f, s.followDistanceFactor);
        Assert.True(s.airspeedDialEnglish.activeSelf);
        Assert.True(s.helps.showAccel && s.helps.tipAcceleratorActive);
        Assert.True(Play.Active("MissionSelectUI"));
        Assert.False(Play.Active("pleaseWait"));
        Play.NoErrors();

        // Render takes the RenderSettings values in one tuple, so two snapshots compare field by
        // field.
        object Render() => (RenderSettings.ambientLight, RenderSettings.ambientIntensity, RenderSettings.fog, RenderSettings.fogColor,
            RenderSettings.fogStartDistance, RenderSettings.fogEndDistance, RenderSettings.fogMode);
        // The fact leaves the night game through pause and the main menu, then enters a default
        // game. That game must end with the same RenderSettings as a default game after a fresh
        // boot. A non-additive load calls RenderSettings.Reset in Player.LoadNow.
        Play.Tap("StartMission");
        Play.Tap("ButtonPause");
        Play.Tap("MainMenuButton");
        Play.ToGame();
        var dayAfterNight = Render();
        Play.Boot();
        Play.ToGame();
        Assert.Equal(Render(), dayAfterNight);
    }

    [Fact]
    public void MissionChoiceAndStart()
    {
        Play.Boot(("envunlocked4", 1));
        Play.ToGame("buttonNight");
        // The pause button stays hidden until a mission starts.
        Assert.False(Play.Active("ButtonPause"));
        Play.Tap("ChangeMission");
        Assert.NotEqual(Game.takeoffAirport, Game.destinationAirport);
        Assert.Equal("Reward: 1,720 coins", Play.Find<UILabel>("MissionReward").text);
        // The map arrow must sit at the takeoff point's z, to one decimal, and point along the
        // route. A dot product above 0.99 times the distance keeps a unit-length forward within
        // about 8 degrees of the route (acos 0.99 ≈ 8.1°).
        var arrow = Play.Settings.mapCamera.GetComponent<MapCamera>().arrow.transform;
        var from = GameObject.Find("Airport" + Game.takeoffAirport + "StartingPoint").transform.position;
        var to = GameObject.Find("Airport" + Game.destinationAirport + "FinishPoint").transform.position;
        Assert.Equal(from.z, arrow.position.z, 1);
        Assert.True(Vector3.Dot(arrow.forward, to - from) > 0.99f * (to - from).magnitude);
        Play.Tap("StartMission");
        // Starting the mission hides the selector, lights both runways, selects the follow camera
        // and leaves time at normal speed.
        Assert.False(Play.Active("MissionSelectUI"));
        Assert.True(Play.Active("Runway1Lights") && Play.Active("Runway2Lights"));
        Assert.Equal(0, Play.Settings.cameraIndex);
        Assert.True(Play.Find<Camera>("FollowCamera").enabled);
        Assert.False(Play.Active("WingCamera"));
        Assert.Equal(1f, Time.timeScale);
        Play.NoErrors();
    }

    [Fact]
    public void FlightClimbsTurnsAndInstrumentsFollow()
    {
        Play.Boot(("envunlocked1", 1));
        Play.ToGame("buttonDusk");
        Play.Tap("StartMission");
        var plane = Play.Plane;
        // After 3 s at full throttle the plane must still be on the ground with a speed between
        // 900 and 1800. The Airspeed text shows that speed rounded to a whole number.
        Host.SetThrottle(1);
        Host.Seconds(3);
        Assert.True(plane.grounded);
        Assert.InRange(plane.speed, 900, 1800);
        Assert.Equal(plane.speed.ToString("0"), Play.Find<GUIText>("Airspeed").text);
        // After 3 more seconds, half back stick (-0.5) for 1.5 s lifts the plane off. With the
        // stick centred it must then gain more than 10 in height within 2 s.
        Host.Seconds(3);
        Host.SetStick(0, -0.5f);
        Host.Seconds(1.5f);
        Assert.False(plane.grounded);
        float height = plane.transform.position.y;
        Host.SetStick(0, 0);
        Host.Seconds(2);
        Assert.True(plane.transform.position.y > height + 10);
        Assert.True(Play.Find<Transform>("Runway" + Game.takeoffAirport).position.y > 0);
        var flare = Play.Find<Transform>("DuskFlare");
        // The dusk flare must sit 20% of the way from the plane to the flare's parent, Lerp(plane,
        // parent, 0.2). Precision 0 allows a distance under half a unit.
        Assert.Equal(0, Vector3.Distance(flare.position, Vector3.Lerp(plane.transform.position, flare.parent.position, 0.2f)), 0);
        // Once the plane has climbed, the fast altitude needle must no longer read 180 degrees.
        Assert.NotEqual(180f, Play.Find<Transform>("AltitudeFast").localEulerAngles.z, 0);
        string distance = Play.Find<UILabel>("DistanceTablet").text;
        Assert.StartsWith("DISTANCE: ", distance);
        float heading = plane.transform.eulerAngles.y;
        // Full right stick for 2 s must change the heading and roll the plane. Its z euler angle
        // then lies above 180, which is a negative roll wrapped into the 180 to 360 range.
        Host.SetStick(1, 0);
        Host.Seconds(2);
        Assert.NotEqual(heading, plane.transform.eulerAngles.y, 0);
        Assert.True(plane.transform.eulerAngles.z > 180);
        Assert.NotEqual(distance, Play.Find<UILabel>("DistanceTablet").text);
        // The follow camera must stay between 1 and 200 from the plane.
        Assert.InRange(Vector3.Distance(Play.Find<Transform>("FollowCamera").position, plane.transform.position), 1, 200);
        Play.NoErrors();
    }

    /// <summary>From airport 2 towards airport 1: cruise, slow down to sink onto the runway, brake.</summary>
    static void FlyAndLand()
    {
        // TakeOff is followed by 20 s of cruise, 20 s at -0.5 throttle and 10 s at -1. Player's
        // fixed frame steps make these same durations give the same landing on every run.
        Play.TakeOff();
        Host.Seconds(20);
        Host.SetThrottle(-0.5f);
        Host.Seconds(20);
        Host.SetThrottle(-1);
        Host.Seconds(10);
    }

    [Fact]
    public void LandingPaysTheReward()
    {
        Play.Boot(("coins", 100));
        Play.ToGame();
        FlyAndLand();
        // The 1720 reward plus the 100 coins from boot gives 1820, both in Locks and in the saved
        // prefs. The successful-landing counter reads 1.
        Assert.Equal(1820, Locks.coins);
        Assert.Equal(1820, PlayerPrefs.GetInt("coins"));
        Assert.Equal("Coins: 1,720", Play.Find<UILabel>("RewardLabel").text);
        Assert.Equal(1, PlayerPrefs.GetInt("tips_successfulLandings"));
        Play.Tap("SuccessOk");
        Assert.Equal("MenuPlaneSelect", Play.Level);
        // Player writes each output as "kind: text", so the load of the InterstitialAd level that
        // LoadNow reports shows up as "load: InterstitialAd".
        Assert.Contains("load: InterstitialAd", Play.Output);

        Play.Boot(Play.Phone);
        Play.ToGame();
        Play.TakeOff();
        Host.Seconds(20);
        Host.SetThrottle(-0.5f);
        // On the phone profile, frames run one at a time until touchdown, at most 600 of them (20
        // s at the default 1/30 s frame). Two more seconds pass before the taxi tip is checked.
        for (int i = 0; i < 600 && !Play.Plane.grounded; i++) Host.Frames(1);
        Host.Seconds(2);
        Assert.Equal("Taxi by the arrow and come to a stop.", Play.Find<UILabel>("TipText").text);
        Play.NoErrors();
    }

    [Fact]
    public void CrashReturnsToMainMenu()
    {
        Play.Boot();
        Play.ToGame();
        Play.TakeOff();
        // Full forward stick (1) for 3 s after takeoff must crash the plane, show the small
        // explosion and switch to camera 1. Another 6.5 s later the game is back at MainMenu, by
        // way of the interstitial ad.
        Host.SetStick(0, 1);
        Host.Seconds(3);
        Assert.True(Play.Plane.crashed);
        Assert.True(Play.Active("SmallExplosion"));
        Assert.Equal(1, Play.Settings.cameraIndex);
        Host.Seconds(6.5f);
        Assert.Equal("MainMenu", Play.Level);
        Assert.Contains("load: InterstitialAd", Play.Output);
    }

    [Fact]
    public void AutoLandHalvesTheReward()
    {
        Play.Boot();
        Play.ToGame();
        Play.TakeOff();
        Host.Seconds(16);
        Assert.True(Play.Active("AutoLandButton"));
        Play.Tap("AutoLandButton");
        // The auto-land question stops time at 0 until it is answered; answering No restores 1.
        Assert.Equal(0f, Time.timeScale);
        Play.Tap("AutoLandNo");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Active("AutoLandAlert"));
        // Button1x is tapped first to raise the time scale. Answering Yes still leaves it at 1
        // with Button1x shown, and halves the 1720 reward to 860. The plane stops at the finish
        // point's z, and 4 s later 860 coins are paid.
        Play.Tap("Button1x");
        Play.Tap("AutoLandButton");
        Play.Tap("AutoLandYes");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Active("Button1x"));
        Assert.Equal(860, Game.missionReward);
        Assert.Equal(0, Play.Plane.speed);
        Assert.Equal(GameObject.Find("Airport" + Game.destinationAirport + "FinishPoint").transform.position.z, Play.Plane.transform.position.z, 1);
        Assert.Equal(1, Play.Settings.cameraIndex);
        Host.Seconds(4);
        Assert.Equal(860, Locks.coins);
        Play.NoErrors();
    }

    [Fact]
    public void PauseAndWarp()
    {
        Play.Boot();
        Play.ToGame();
        Play.Tap("StartMission");
        Play.Tap("ButtonPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Active("PauseMenu"));
        // While paused, the warp button leaves time stopped. After Resume, Button1x sets the scale
        // to 3 and Button2x sets it back to 1.
        Play.Tap("Button1x");
        Assert.Equal(0f, Time.timeScale);
        Play.Tap("Resume");
        Assert.False(Play.Active("PauseMenu"));
        Play.Tap("Button1x");
        Assert.Equal(3f, Time.timeScale);
        Play.Tap("Button2x");
        Assert.Equal(1f, Time.timeScale);
        // A background command followed by a foreground command must leave the pause menu active,
        // with its RESUME label in Host.Show.
        Host.Run(new StringReader("background\nforeground"));
        Assert.True(Play.Find<Pause>("Pause").pauseIsActive);
        Assert.Contains("text ResumeLabel \"RESUME\"", Host.Show());
        Play.Tap("Exit");
        // Exit is expected to produce a "log: Application.Quit" output line, and the main menu
        // button must still work after it.
        Assert.Contains("log: Application.Quit", Play.Output);
        Play.Tap("MainMenuButton");
        Assert.Equal("MainMenu", Play.Level);
    }

    [Fact]
    public void CameraButtonCyclesCameras()
    {
        Play.Boot();
        Play.ToGame();
        Play.Tap("StartMission");
        // Cameras lists the rendered cameras that Host.Show reports. The reflection camera stays
        // listed with either view.
        string[] Cameras() => Host.Show().Where(l => l.StartsWith("camera ")).ToArray();
        Assert.Equal(new[] { "camera FollowCamera", "camera ReflectionCamera" }, Cameras());
        Play.Tap("ButtonCamera");
        Assert.Equal(1, Play.Settings.cameraIndex);
        Assert.Equal(new[] { "camera WingCamera", "camera ReflectionCamera" }, Cameras());
        // Two frames run before the wing camera's distance from the plane is checked against 1 to
        // 200.
        Host.Frames(2);
        Assert.InRange(Vector3.Distance(Play.Find<Transform>("WingCamera").position, Play.Plane.transform.position), 1, 200);
        Assert.False(Play.Active("FollowCamera"));
        Play.Tap("ButtonCamera");
        Assert.Equal(0, Play.Settings.cameraIndex);
        Assert.Equal(new[] { "camera FollowCamera", "camera ReflectionCamera" }, Cameras());
        Play.NoErrors();
    }

    [Fact]
    public void MapHidesAndRestoresTheHud()
    {
        Play.Boot();
        Play.ToGame();
        Play.Tap("StartMission");
        // The map hides the dials, the accelerator tip and the follow camera. MapBack hides itself
        // and the map, and brings the HUD back.
        Play.Tap("ButtonMap");
        Assert.True(Play.Active("Map"));
        Assert.False(Play.Active("Dials"));
        Assert.False(Play.Active("tipAccelerator"));
        Assert.False(Play.Find<Camera>("FollowCamera").enabled);
        Play.Tap("MapBack");
        Assert.False(Play.Active("MapBack"));
        Assert.False(Play.Active("Map"));
        Assert.True(Play.Active("Dials"));
        Assert.True(Play.Active("tipAccelerator"));
        Play.NoErrors();
    }

    [Fact]
    public void TipsByDeviceAndLanguage()
    {
        Play.Boot();
        Play.ToGame();
        Play.Tap("StartMission");
        // Five seconds at full throttle replace the accelerator tip with the joystick tip and
        // store tips_showAccel as "false".
        Host.SetThrottle(1);
        Host.Seconds(5);
        Assert.False(Play.Active("tipAccelerator"));
        Assert.True(Play.Active("tipJoystick"));
        Assert.Equal("false", PlayerPrefs.GetString("tips_showAccel"));

        // The phone profile and the French language both show the same English throttle tip in
        // place of the accelerator tip.
        Play.Boot(Play.Phone);
        Play.ToGame();
        Play.Tap("StartMission");
        Assert.Equal("Slide the throttle up to roll down the runway.", Play.Find<UILabel>("TipText").text);
        Assert.False(Play.Active("tipAccelerator"));

        Play.Boot(HostOptions.Parse(new[] { "--language", "French" }));
        Play.ToGame();
        Play.Tap("StartMission");
        Assert.Equal("Slide the throttle up to roll down the runway.", Play.Find<UILabel>("TipText").text);
        Assert.False(Play.Active("tipAccelerator"));

        // With 4 earlier landings the accelerator tip still shows, but helps are already stored as
        // off, and in the next game the tip is gone.
        Play.Boot(("tips_successfulLandings", 4));
        Play.ToGame();
        Play.Tap("StartMission");
        Assert.True(Play.Active("tipAccelerator"));
        Assert.Equal("off", PlayerPrefs.GetString("optionhelps"));
        Play.Tap("ButtonPause");
        Play.Tap("MainMenuButton");
        Play.ToGame();
        Play.Tap("StartMission");
        Assert.False(Play.Active("tipAccelerator"));
    }

    [Fact]
    public void Weather()
    {
        // envunlocked5, 2 and 3 open storm, wind and fog, the environments tapped below.
        Play.Boot(("envunlocked5", 1), ("envunlocked2", 1), ("envunlocked3", 1));
        Play.ToGame("buttonStorm");
        Play.TakeOff();
        var s = Play.Settings;
        var skyName = Play.Find<GUIText>("SwitchSkybox");
        Assert.Equal("Stormy(Clone)", skyName.text);
        Assert.Equal(12, Named("StormCloud(Clone)").Length);
        Assert.Equal("Mobile/Diffuse", Named("StormCloud(Clone)")[0].GetComponent<MeshRenderer>().material.shader.name);
        Assert.Equal(s.target, Named("Rain(Clone)")[0].transform.parent);
        bool flashed = false, faded = false;
        // Up to 30 * 60 = 1800 frames are run (60 s at the default 1/30 s frame) until lightning
        // shows, meaning the lightning skybox, an ambient red of at least 0.75 and the sky label
        // all at once. A cloud fading below 1 in any of those frames counts as faded.
        for (int i = 0; i < 30 * 60 && !flashed; i++)
        {
            Host.Frames(1);
            flashed = RenderSettings.skybox == s.lightningSkybox && RenderSettings.ambientLight.r >= 0.75f && skyName.text == "Lightning(Clone)";
            faded |= Named("StormCloud(Clone)")[0].GetComponent<CS_Cloud>().Fading < 1;
        }
        Assert.True(flashed && faded);
        // Lightning also plays a "Close" one-shot on the plane. The rain, parented to the plane,
        // sits 70 up in the plane's local frame.
        Assert.Equal("Close", s.target.GetComponent<AudioSource>().lastOneShot.name);
        Assert.Equal(70, Named("Rain(Clone)")[0].transform.localPosition.y, 1);

        Play.Boot(("envunlocked2", 1));
        Play.ToGame("buttonWind");
        Play.TakeOff();
        Host.Seconds(3);
        Assert.True(Play.Settings.stormEffect.windy);
        // Wind must push the plane off x = 0, to one decimal, within 3 s of takeoff.
        Assert.NotEqual(0f, Play.Plane.transform.position.x, 1);

        var day = RenderSettings.skybox;
        // SwitchSkybox replaces the current skybox with a Day clone.
        Play.Tap("SwitchSkybox");
        Assert.NotEqual(day, RenderSettings.skybox);
        Assert.Equal("Day(Clone)", RenderSettings.skybox.name);

        Play.Boot(("envunlocked3", 1));
        Play.ToGame("buttonFog");
        // Fog spawns 12 fog clouds and turns RenderSettings fog on.
        Assert.Equal(12, Named("FogCloud(Clone)").Length);
        Assert.True(RenderSettings.fog);
        Play.NoErrors();
    }

    [Fact]
    public void UnlockCodeStaysClosed()
    {
        Play.Boot();
        UnityEngine.Application.LoadLevel("UnlockAll");
        Host.Frames(1);
        // Twenty-five digits are typed and the input keeps 22 of them, "1234567890123456789012".
        // Delete leaves the 21 shown, and OK with that code unlocks nothing.
        foreach (var d in "1234567890123456789012345") Play.Tap(d.ToString());
        var input = Play.Find<UILabel>("Input");
        Assert.Equal(22, input.text.Length);
        Play.Tap("Delete");
        Assert.Equal("123456789012345678901", input.text);
        Play.Tap("OK");
        Assert.Equal("MainMenu", Play.Level);
        Assert.True(Locks.IsLocked(3) && Locks.IsEnvLocked(1));
        UnityEngine.Application.LoadLevel("UnlockAll");
        Host.Frames(1);
        Play.Tap("Cancel");
        Assert.Equal("MainMenu", Play.Level);
    }

    [Fact]
    public void DebugMenuUnlocksAndResets()
    {
        Play.Boot(("coins", 300), ("optionsound", "off"));
        // These objects are built by hand on active objects, so Awake and OnEnable run inside
        // AddComponent, before the fields below are set. Start comes on the next frame, after the
        // fields are set.
        var debug = new GameObject("DebugMainMenu").AddComponent<DebugMainMenu>();
        debug.unlockAll = new GameObject("UnlockAllText").AddComponent<GUIText>();
        debug.unlockAll.text = "UNLOCK ALL";
        debug.unlockAll.pixelOffset = new Vector2(100, 100);
        debug.resetPreferences = new GameObject("ResetText").AddComponent<GUIText>();
        debug.resetPreferences.text = "RESET";
        debug.resetPreferences.pixelOffset = new Vector2(100, 300);
        Play.Tap("UnlockAllText");
        // Unlock all opens every plane index below numPlanes and hides its own text. Reset then
        // locks plane 3 again, zeroes the coins and deletes the sound pref.
        Assert.All(Enumerable.Range(0, Locks.numPlanes), i => Assert.False(Locks.IsLocked(i)));
        Assert.False(Play.Active("UnlockAllText"));
        Play.Tap("ResetText");
        Assert.True(Locks.IsLocked(3));
        Assert.Equal(0, Locks.coins);
        Assert.False(PlayerPrefs.HasKey("optionsound"));
    }

    [Fact]
    public void ScreenHelpers()
    {
        // A 1024 x 768 screen at 132 dpi on iPhonePlayer counts as iPad. debug_fps is turned on.
        Play.Boot(new HostOptions { width = 1024, height = 768, platform = RuntimePlatform.IPhonePlayer, dpi = 132 }, ("debug_fps", 1));
        Assert.Equal(Device.iPad, Locks.device);
        UnityEngine.Application.LoadLevel("MenuMission");
        Host.Frames(1);
        Play.Tap("Mission7");
        // On iPad the Mission7 description uses font size 18.
        Assert.Equal(18, Play.Find<UILabel>("Description").fontSize);
        var widget = new GameObject("Widget").AddComponent<UIWidget>();
        widget.topAnchor.absolute = 100;
        // ShrinkOniPad wakes inside AddComponent, so the anchor set to 100 beforehand already
        // reads 79 without a frame being run.
        widget.gameObject.AddComponent<ShrinkOniPad>();
        Assert.Equal(79, widget.topAnchor.absolute);
        var label = new GameObject("Short").AddComponent<UILabel>();
        label.text = " Long Name ";
        var shortName = label.gameObject.AddComponent<ShortName>();
        shortName.longName = "Long Name";
        shortName.shortName = "Short";
        var spinner = new GameObject("Spinner").AddComponent<SpinPleaseWait>();
        var dials = new GameObject("Dials").AddComponent<indicators>();
        dials.speed = 1;
        // Player.guiDrawn is cleared before each OnGUI pass. After this frame it holds only this
        // frame's drawing, which must include the dial's rotation entry.
        Host.Frames(1);
        Assert.Contains("rotate 365 74 74", Player.guiDrawn);
        // After 2.1 s the label text " Long Name " must read "Short", and the spinner must stand
        // at 20 degrees.
        Host.Seconds(2.1f);
        Assert.Equal("Short", label.text);
        Assert.Equal(20, spinner.transform.eulerAngles.z, 1);

        // On a 2048 x 1536 iPhone screen at 264 dpi, the FPS label reports quality iOSHigh after 1
        // s of flight. Back in the menu, the coin label uses size 36 and shows only the number.
        Play.Boot(new HostOptions { width = 2048, height = 1536, platform = RuntimePlatform.IPhonePlayer, dpi = 264 }, ("debug_fps", 1), ("coins", 42));
        Play.ToGame();
        Play.Tap("StartMission");
        Host.Seconds(1);
        Assert.StartsWith("qual=iOSHigh, fps=", Play.Find<UILabel>("FPS").text);
        Play.Tap("ButtonPause");
        Play.Tap("MainMenuButton");
        Play.Tap("Play");
        Assert.Equal(36, Play.Find<GUIText>("CoinLabel").fontSize);
        Assert.Equal("42", Play.Find<GUIText>("CoinLabel").text);

        // On the phone profile the unlock dialog is stretched to 0.8 relative height, with a title
        // in size 64.
        Play.Boot(Play.Phone);
        UnityEngine.Application.LoadLevel("MenuMission");
        Host.Frames(1);
        Play.Tap("Mission7");
        var stretch = Play.Find<UIStretch>("UnlockPlaneAlert");
        Assert.True(stretch.enabled);
        Assert.Equal(0.8f, stretch.relativeSize.y);
        Assert.Equal(64, Play.Find<UILabel>("Title").fontSize);
        UnityEngine.Application.LoadLevel("MenuEnvironment");
        Host.Frames(1);
        var back = Play.Find<HighlightButton>("BackButton");
        // Holding one pixel inside the back button's screen rect shows its selected colour.
        // Releasing returns to MainMenu.
        Host.Hold(back.GetComponent<GUITexture>().screenRect.x + 1, back.GetComponent<GUITexture>().screenRect.y + 1);
        Host.Frames(1);
        Assert.Equal(back.selectedColor, back.GetComponent<GUITexture>().color);
        Host.Release();
        Assert.Equal("MainMenu", Play.Level);

        Play.Boot();
        // SelectMission is added while its holder is inactive, so Player.ComponentAdded does not
        // wake it. Its GUITexture fields are filled by reflection first, and SetActive(true) then
        // runs Awake and OnEnable with the fields already set.
        var holder = new GameObject("SelectMission");
        holder.SetActive(false);
        var select = holder.AddComponent<SelectMission>();
        foreach (var f in new[] { "buttonSelectMission", "selectMissionBackground", "selectMissionText", "buttonSelectMission1a", "buttonSelectMission1b" })
            typeof(SelectMission).GetField(f).SetValue(select, new GameObject(f).AddComponent<GUITexture>());
        holder.SetActive(true);
        Host.Frames(1);
        // After the first tap the selector is inactive and its background hidden; the second tap
        // shows the background again.
        Play.Tap("buttonSelectMission");
        Assert.False(select.missionSelectIsActive);
        Assert.False(select.selectMissionBackground.enabled);
        Play.Tap("buttonSelectMission");
        Assert.True(select.selectMissionBackground.enabled);

        // Every public GUITexture field of Alert gets its own object by reflection before Setup is
        // called.
        var alert = new GameObject("Alert").AddComponent<Alert>();
        foreach (var f in typeof(Alert).GetFields().Where(f => f.FieldType == typeof(GUITexture)))
            f.SetValue(alert, new GameObject(f.Name).AddComponent<GUITexture>());
        alert.alertRewardText = new GameObject("Reward").AddComponent<GUIText>();
        alert.missionSuccess = true;
        alert.Setup();
        Assert.True(alert.missionSuccessBackground.enabled && alert.alertRewardText.enabled && !alert.autoLandBackground.enabled);
        // A success box 520 wide, centred in 1280, starts at (1280 - 520) / 2 = 380.
        Assert.Equal((1280 - 520) / 2f, alert.missionSuccessBackground.pixelInset.x);
        Assert.Equal(TextAnchor.MiddleLeft, alert.alertRewardText.anchor);
        // An altitude of 90 must draw a rotation of 90 about a point whose x is 233 in the next
        // frame.
        new GameObject("Altimeter").AddComponent<indicators2>().altitude = 90;
        Host.Frames(1);
        Assert.Contains(Player.guiDrawn, d => d.StartsWith("rotate 90 233 "));
    }

    [Fact]
    public void SceneHelpers()
    {
        Play.Boot();
        Play.ToGame();
        Play.Tap("StartMission");
        Host.SetThrottle(1);
        Host.Seconds(2);
        var camera = Play.Find<Transform>("FollowCamera");
        // The palm faces 90 degrees round from the camera's yaw, wrapped into 0 to 360. A camera
        // yaw of 300, for example, gives 390 - 360 = 30.
        Assert.Equal(camera.eulerAngles.y + 90 - 360 * (camera.eulerAngles.y + 90 >= 360 ? 1 : 0), Play.Find<Transform>("Palm").eulerAngles.y, 1);
        // The sign faces the camera's way to within about 8 degrees, and the water follows the
        // camera's z.
        Assert.True(Vector3.Dot(Play.Find<Transform>("Sign").forward, camera.forward) > 0.99f);
        Assert.Equal(camera.position.z, Play.Find<Transform>("Water").position.z, 1);
        var projection = Play.Find<Camera>("ReflectionCamera").projectionMatrix;
        // The reflection camera's projection must differ from a plain 60-degree perspective at
        // aspect 1.6, and must hold only finite numbers.
        Assert.NotEqual(Matrix4x4.Perspective(60, 1.6f, 0.3f, 1000), projection);
        Assert.All(Enumerable.Range(0, 16), i => Assert.True(float.IsFinite(projection[i])));
        Assert.Equal(GameObject.Find("MapTerrain").transform.FindChild("MapTerrainModel"), Play.Settings.helps.mapTerrain.transform);
        // On the default Android boot the Android runways show and the iOS ones are hidden.
        Assert.False(Play.Active("RunwaysiOS"));
        Assert.True(Play.Active("RunwaysAndroid"));

        // Two markers sit at z 0 and 3000, each under a parent named "Island" plus its z. The log
        // names the parents and must give 30 for the 3000-unit gap in both directions.
        var islands = new[] { 0, 3000 }.Select(z =>
        {
            var island = new GameObject("Marker");
            island.transform.parent = new GameObject("Island" + z).transform;
            island.transform.position = new Vector3(0, 0, z);
            return island;
        }).ToArray();
        new GameObject("Distances").AddComponent<ComputeDistances>().islands = islands;
        Host.Frames(1);
        Assert.Contains("log: Island0 to Island3000 = 30", Play.Output);
        Assert.Contains("log: Island3000 to Island0 = 30", Play.Output);
    }

    [Fact]
    public void LegacyMissionRows()
    {
        Play.Boot(("coins", 9000));
        Play.Tap("Play");
        Play.Tap("buttonDay");
        var alert = Play.Find<PlaneSelected>("buttonOB17").alertBox;
        // A legacy MissionSelect gets eight hand-built rows. Each row is a 56 x 40 GUITexture at x
        // 1220, with rows 50 pixels apart in y. Row 1 is for plane 3 and the rest for plane 2, and
        // fields border1 to border8 are filled by reflection.
        var missions = new GameObject("MissionSelect").AddComponent<MissionSelect>();
        missions.backButton = Play.Find<BackButton>("BackButton");
        missions.loadingPleaseWait = new GameObject("Loading").AddComponent<GUITexture>();
        var rows = new GUITexture[8];
        for (int i = 0; i < 8; i++)
        {
            rows[i] = new GameObject("Row" + (i + 1)).AddComponent<GUITexture>();
            rows[i].pixelInset = new Rect(1220, i * 50, 56, 40);
            rows[i].gameObject.AddComponent<HighlightButton>();
            var row = rows[i].gameObject.AddComponent<SelectMissionButton>();
            row.missionSelect = missions;
            row.alertBox = alert;
            row.loadingPleaseWait = missions.loadingPleaseWait;
            row.planeIndex = i == 0 ? 3 : 2;
            row.takeoffAirport = 1;
            row.destinationAirport = 2;
            row.missionReward = 500;
            typeof(MissionSelect).GetField("border" + (i + 1)).SetValue(missions, rows[i]);
        }
        // This frame runs Start on the hand-made rows after their fields are set. Row 1's badge is
        // assigned only afterwards.
        Host.Frames(1);
        rows[0].GetComponent<SelectMissionButton>().lockGUITexture = new GameObject("RowBadge").AddComponent<GUITexture>();
        // Row 1's plane 3 is locked, so the shared unlock alert opens and is tied to this
        // MissionSelect. Unlocking with 9000 coins opens plane 3 and hides the badge.
        Play.Tap("Row1");
        Assert.True(Play.Active("UnlockAlert"));
        Assert.Equal(alert.missionSelect, missions);
        Play.Tap("alertButtonUnlock");
        Assert.False(Locks.IsLocked(3));
        Assert.False(rows[0].GetComponent<SelectMissionButton>().lockGUITexture.enabled);
        // Row 2's plane, "OLear60", is already open, so tapping the row goes straight to the map
        // loader.
        Play.Tap("Row2");
        Assert.Equal("OLear60", Settings.planeName);
        Assert.StartsWith("MenuMapLoader", Play.Level);
    }
}
