/*
 * Checks the game's rules against a freshly booted host. Each test first calls Play.Boot, which
 * writes a new temporary prefs file holding only the given keys and clears the captured output.
 * Static state such as Locks, AppStore.paid and Game is shared between tests, so the assembly
 * turns off parallel runs. Tests either call rule methods directly or drive the scene with taps,
 * throttle, stick and simulated seconds, then inspect the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on: locks and coins, mission rewards, landing, flight limits.</summary>
public class RuleTests
{
    /// <summary>
    /// Looked up on each use because every Boot builds new scene objects; Find fails the test if no
    /// active object has this name.
    /// </summary>
    static Locks TheLocks => Play.Find<Locks>("Locks");

    [Fact]
    public void LockStatusAndCoinChecks()
    {
        // The prefs set planeunlocked5 to the int 1, so plane 5 starts open; plane 34 is the one
        // Settings names (see the lookup below) and needs no pref.
        Play.Boot(("planeunlocked5", 1));
        Assert.False(Locks.IsLocked(0));
        Assert.False(Locks.IsLocked(34));
        Assert.False(Locks.IsLocked(5));
        Assert.Equal(LockType.Normal, Locks.GetLockType(4));
        Assert.True(TheLocks.IsBuyable(4));
        Assert.Equal(LockType.InApp, Locks.GetLockType(12));
        Assert.False(TheLocks.IsBuyable(12));
        Assert.False(TheLocks.IsFacebook(4) || TheLocks.IsYouTube(4) || TheLocks.IsRate(4));
        Assert.True(Locks.IsEnvLocked(5) && !Locks.IsEnvLocked(0));
        Assert.Equal(34, Locks.LookupPlaneIndex(Settings.planeName));
        // An unknown name falls back to index 0 rather than failing.
        Assert.Equal(0, Locks.LookupPlaneIndex("NoSuchPlane"));
        Assert.Null(Locks.GetPlaneName(-1));
        Assert.Equal("1,234,567", Locks.FormatPoints(1234567));
        Assert.Null(Locks.GetPlanePrice(12));

        Locks.UnlockAll();
        Assert.True(Enumerable.Range(0, Locks.numPlanes).All(i => !Locks.IsLocked(i)) && !Locks.IsEnvLocked(5));
        // Reset locks plane 5 again even though the prefs file still holds planeunlocked5.
        Locks.Reset();
        Assert.True(Locks.IsLocked(5) && Locks.IsLocked(12) && Locks.IsEnvLocked(5));
    }

    [Fact]
    public void OnlyAPaidStoreAnswerOpensInAppItems()
    {
        Play.Boot();
        // Without a paid store entry, Purchase leaves the plane locked.
        TheLocks.Purchase("plane12");
        Assert.True(Locks.IsLocked(12));
        AppStore.paid.Add("plane12");
        AppStore.paid.Add("pack1");
        // With pack1 also paid, Purchase of plane12 still opens only that plane; 22 stays locked
        // until ProcessRestorePurchases opens the ten planes 21 to 30, but not 31.
        TheLocks.Purchase("plane12");
        Assert.False(Locks.IsLocked(12));
        Assert.True(Locks.IsLocked(22));
        Locks.ProcessRestorePurchases();
        Assert.True(Enumerable.Range(21, 10).All(i => !Locks.IsLocked(i)));
        Assert.True(Locks.IsLocked(31));
    }

    [Fact]
    public void MissionRewardAndDistanceRules()
    {
        Play.Boot();
        UnityEngine.Application.LoadLevel("MenuMission");
        // One frame lets the loaded level create its objects before Find.
        Host.Frames(1);
        var menu = Play.Find<MenuMission>("MenuMission");
        var select = menu.missionSelect;
        for (int a = 1; a <= 8; a++)
            for (int b = 1; b <= 8; b++)
                Assert.Equal(menu.computeDistance(a, b), menu.computeDistance(b, a));
        // Indices from 21 up are seaports (see the ranges below); pairing one with an airport
        // index is expected to give zero distance.
        Assert.Equal(0, menu.computeDistance(21, 2));
        // GetAirport and getCargo are random, so their ranges are sampled 50 times.
        for (int i = 0; i < 50; i++)
        {
            Assert.InRange(menu.GetAirport(true, true, false, true), 1, menu.airportNames.Length - 1);
            Assert.InRange(menu.GetAirport(false, true, false, false), 21, 20 + menu.seaportNames.Length - 1);
            int either = menu.GetAirport(false, false, true, false);
            Assert.True(either >= 21 || either < menu.airportNames.Length);
            Assert.InRange(select.getCargo(21), 30, 60);
        }
        // With a cargo maximum of zero, getCargo is expected to return 1, not 0.
        select.cargoMax[0] = 0;
        Assert.Equal(1, select.getCargo(0));
        Assert.Null(select.getCargoString(Locks.numPlanes));
        Assert.Equal("CargoPresident", select.getCargoString(4));
        Assert.Equal(15, select.getCoins(21, 5, 300));

        menu.planes = new UnityScript.Lang.Array();
        var label = menu.missionDistanceAndCoins[0];
        menu.createMissionButton(0, menu.missionPlanes[0], 8, menu.missionPlaneLocks[0], menu.missionPlaneFacebookLocks[0], menu.missionPlaneYouTubeLocks[0], menu.missionPlaneTwitterLocks[0], menu.missionPlaneCompanyLocks[0], menu.missionPlaneInAppLocks[0], menu.missionDescriptions[0], label);
        // The coin count is the last space-separated word of the label.
        int coins = int.Parse(label.text.Split(' ').Last());
        Assert.InRange(coins, 1500, 2000);
        Assert.Contains("tons of cargo from", menu.missionDescriptions[0].text);
        menu.createMissionButton(1, menu.missionPlanes[1], 4, menu.missionPlaneLocks[1], menu.missionPlaneFacebookLocks[1], menu.missionPlaneYouTubeLocks[1], menu.missionPlaneTwitterLocks[1], menu.missionPlaneCompanyLocks[1], menu.missionPlaneInAppLocks[1], menu.missionDescriptions[1], menu.missionDistanceAndCoins[1]);
        Assert.StartsWith("Fly the President from ", menu.missionDescriptions[1].text);
        Assert.True(menu.missionPlaneLocks[1].activeSelf);
        menu.createMissionButton(2, menu.missionPlanes[2], 21, menu.missionPlaneLocks[2], menu.missionPlaneFacebookLocks[2], menu.missionPlaneYouTubeLocks[2], menu.missionPlaneTwitterLocks[2], menu.missionPlaneCompanyLocks[2], menu.missionPlaneInAppLocks[2], menu.missionDescriptions[2], menu.missionDistanceAndCoins[2]);
        // The label holds two lines: "word distance" then "Coins: n". The description's second
        // word is the cargo, and the coins must equal getCoins for that cargo and distance.
        var text = menu.missionDistanceAndCoins[2].text.Split('\n');
        int distance = int.Parse(text[0].Split(' ')[1]);
        int cargo = int.Parse(menu.missionDescriptions[2].text.Split(' ')[1]);
        Assert.Equal("Coins: " + select.getCoins(21, cargo, distance), text[1]);
    }

    [Fact]
    public void LandingWaitsThreeSecondsAtTheDestinationAndPaysOnce()
    {
        Play.Boot();
        Play.ToGame();
        Play.Tap("StartMission");
        var game = Play.Find<Game>("Game");
        var plane = Play.Plane.transform;
        string destination = "Airport" + Game.destinationAirport, other = "Airport" + Game.takeoffAirport;
        // False at 0 and after 2 seconds; after a further 3.1 seconds only the destination airport
        // returns true.
        Assert.False(game.landed(destination, plane, 0));
        Host.Seconds(2);
        Assert.False(game.landed(destination, plane, 1));
        Assert.False(game.landed(destination, plane, 5));
        Assert.False(game.landed(destination, plane, 0));
        Host.Seconds(3.1f);
        Assert.False(game.landed(other, plane, 0));
        Assert.Equal(0, Locks.coins);
        Assert.True(game.landed(destination, plane, 0));
        // The first true result pays 1720 coins and stops time with timeScale 0; the next true
        // result pays nothing more.
        Assert.Equal(1720, Locks.coins);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.landed(destination, plane, 0));
        Assert.Equal(1720, Locks.coins);
        Assert.True(Game.lastPlaneLocation);
    }

    [Fact]
    public void FlightKeepsMinimumAirspeedAndTheAltitudeCap()
    {
        Play.Boot();
        Play.ToGame();
        Play.TakeOff();
        var plane = Play.Plane;
        // At negative throttle the speed stays at minimumAirspeed and the plane stays airborne,
        // sinking 5 to 11 units over one second.
        Host.SetThrottle(-1);
        Host.Seconds(3);
        float height = plane.transform.position.y;
        Host.Seconds(1);
        Assert.Equal(plane.minimumAirspeed, plane.speed);
        Assert.False(plane.grounded);
        Assert.InRange(height - plane.transform.position.y, 5, 11);

        // A second Boot restarts from a clean state. With maxY lowered to 300, a full pull held
        // for 20 seconds must end between 300 and 600 with the nose level, meaning pitch within 1
        // degree of 0 on either side of the 360 wrap.
        Play.Boot();
        Play.ToGame();
        Play.Tap("StartMission");
        Play.Plane.maxY = 300;
        Host.SetThrottle(1);
        Host.Seconds(6);
        Host.SetStick(0, -1);
        Host.Seconds(20);
        Assert.InRange(Play.Plane.transform.position.y, 300, 600);
        Assert.True(Play.Plane.transform.eulerAngles.x < 1 || Play.Plane.transform.eulerAngles.x > 359);
    }

    [Fact]
    public void MissionChoiceRewardAndCameraCycle()
    {
        Play.Boot(("planeunlocked5", 1));
        Play.ToGame("buttonDay", "buttonOZeppelin");
        var s = Play.Settings;
        // The Zeppelin mission pays five times the 1720 base.
        Assert.Equal(5 * 1720, Game.missionReward);
        Assert.Equal(0, s.computeDistance(1, 1));
        Assert.Equal(0, s.computeDistance(1, 3));
        Assert.Equal("ZepExplosion", s.planeMovement.explosion.name);
        Assert.Null(s.planeMovement.explosion2);
        Play.Tap("StartMission");
        for (int i = 1; i <= 4; i++)
        {
            // Starting from camera 0, each call switches to the other of two cameras and leaves
            // only that one active.
            s.ChangeCamera(false);
            Assert.Equal(i % 2, s.cameraIndex);
            Assert.True(s.cameras[i % 2].gameObject.activeSelf && !s.cameras[(i + 1) % 2].gameObject.activeSelf);
        }
        // Fails if any captured output line starts with "error:".
        Play.NoErrors();
    }
}
