// The host's level builders. No scene files exist here: each level is built as the plainest set of
// objects that its scripts look up, with the names, tags, components and inspector fields they
// read. Art is a blank placeholder; layout is left to the scripts.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code each level the game scripts load by name, and answers the Resources paths they
/// ask for. Build switches on the level name and creates GameObjects with the names, tags and
/// components the scripts look up, then wires their public fields by hand. Small helpers (Make,
/// Add, Label, Click) create and parent objects and bind NGUI clicks, and LegacyAlert and Dialog
/// assemble closed alert trees for the menus. Fill uses reflection to give a script's still-empty
/// GameObject and GUI fields a child each, so it runs after the hand wiring and keeps those values.
/// Load serves Resources requests, building a new plane object on every Planes/ path.
/// </summary>
public static class Levels
{
    /// <summary>
    /// The order of these six names sets each environment tile's environmentIndex and the order of
    /// the legacy alert's envBackgrounds, which keeps the two matched by index.
    /// </summary>
    static readonly string[] environments = { "day", "dusk", "wind", "fog", "night", "storm" };

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The parent test uses Unity's bool conversion, so a null parent leaves the object at the
        // root. Passing false keeps the new object's identity local transform, so a child starts
        // at its parent's origin.
        if (parent) go.transform.SetParent(parent, false);
        // The object is switched off before any component is added, and it stays off until a
        // script activates it, as the closed alerts, menus and tips do.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns the component, not the object; callers reach the object through .gameObject.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Make(name, parent, active).AddComponent<T>();

    static UILabel Label(string name, string text, Transform parent)
    {
        var label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A tap reaches the game through this delegate: Host.Tap finds the object by name and calls
    /// the UIButton's OnClick, which invokes the named method on target, such as
    /// MenuMainPlay.Press.
    /// </summary>
    static UIButton Click(GameObject go, MonoBehaviour target, string method)
    {
        var button = go.AddComponent<UIButton>();
        button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    static UIButton Click(string name, Transform parent, MonoBehaviour target, string method) => Click(Make(name, parent), target, method);

    /// <summary>
    /// Fill creates components only for fields of exactly these types. Arrays, numbers and fields
    /// of other script types are left untouched.
    /// </summary>
    static readonly System.Type[] fillable = { typeof(GUITexture), typeof(GUIText), typeof(UILabel), typeof(UITexture), typeof(UIWidget) };

    /// <summary>Gives each empty public object or GUI field of the script, but those it never reads,
    /// a new child named after the field.</summary>
    static void Fill(MonoBehaviour script, params string[] unread)
    {
        // Only public instance fields are considered, and properties never are.
        foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // A field is skipped when it already holds a live Unity Object (the second test uses
            // Unity's bool conversion) or when its name is listed in unread. Fill therefore keeps
            // anything wired before it runs, and callers call it after their own assignments.
            if ((f.GetValue(script) is Object o && o) || unread.Contains(f.Name)) continue;
            // The child is named after the field and gets a component of the field's exact type,
            // so a UIWidget field gets a plain UIWidget. For example, Fill(s) in BuildGame gives
            // Settings.pleaseWait a child named pleaseWait, which BuildGame then fits with a
            // GUITexture and a spinner.
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make(f.Name, script.transform));
            else if (fillable.Contains(f.FieldType)) f.SetValue(script, Make(f.Name, script.transform).AddComponent(f.FieldType));
        }
    }

    /// <summary>
    /// Every slot holds the same item. For a reference type, all entries share one object, as the
    /// legacy alert's plane backgrounds do.
    /// </summary>
    static T[] Repeat<T>(T item, int count) => Enumerable.Repeat(item, count).ToArray();

    /// <summary>Badge templates by LockType number; Unlocked has none.</summary>
    static GUITexture[] Badges() =>
        Enumerable.Range(0, 6).Select(i => i == 0 ? null : Add<GUITexture>("Badge" + (LockType)i, null, false)).ToArray();

    static BackButton Back(string level)
    {
        // The back button is a GUITexture object that also carries HighlightButton. The BackButton
        // script is returned so the menu tiles can refer to it.
        var back = Add<GUITexture>("BackButton").gameObject;
        back.AddComponent<HighlightButton>();
        var script = back.AddComponent<BackButton>();
        script.levelToLoad = level;
        return script;
    }

    static void CoinLabel(GUITexture background)
    {
        // The label's background is the menu's backgroundCoin, so this runs after Fill(menu) has
        // created that texture.
        var coins = Add<GUIText>("CoinLabel").gameObject.AddComponent<Coins>();
        coins.coinBackgroundTexture = background;
    }

    static GUITexture Background(string name, Transform parent)
    {
        var background = Add<GUITexture>(name, parent);
        // A disabled texture is left out of Host.Show, which lists only enabled GUITextures, until
        // a script enables it.
        background.enabled = false;
        return background;
    }

    /// <summary>The legacy GUITexture unlock alert, closed.</summary>
    static UnlockAlertScript LegacyAlert()
    {
        var alert = Add<UnlockAlertScript>("UnlockAlert");
        // Each field is set by its name. A name that UnlockAlertScript lacks makes GetField return
        // null, and SetValue then throws.
        foreach (var name in new[] { "iapErrorBackground", "purchaseWaitingBackground", "restoreWaitingBackground", "alreadyPurchasedBackground", "rateBackground" })
            typeof(UnlockAlertScript).GetField(name).SetValue(alert, Background(name, alert.transform));
        // One background object is repeated once per plane, and the same array is assigned to both
        // the Android and the default field.
        alert.backgrounds = alert.backgroundsAndroid = Repeat(Background("PlaneAlertBackground", alert.transform), Locks.numPlanes);
        // One background per environment, named with the environment word, in the order of
        // environments.
        alert.envBackgrounds = environments.Select(e => Background("EnvAlertBackground_" + e, alert.transform)).ToArray();
        // Three pack backgrounds, with a single array shared by both fields.
        alert.packBackgrounds = alert.packBackgroundsAndroid = Enumerable.Range(0, 3).Select(i => Background("PackAlertBackground" + i, alert.transform)).ToArray();
        Fill(alert);
        // Only the root is switched off, and only after all its children exist. The children stay
        // active themselves, so opening the alert shows whichever backgrounds the script has
        // enabled.
        alert.gameObject.SetActive(false);
        return alert;
    }

    /// <summary>An NGUI unlock or purchase dialog of the mission list, closed.</summary>
    static UnlockPlaneAlert Dialog(string name, AlertParent parent, bool purchase)
    {
        // The dialog sits under the AlertParent, and its Unlock, Cancel and Purchase clicks call
        // methods on that parent, so both mission dialogs answer through one object.
        var dialog = Add<UnlockPlaneAlert>(name, parent.transform);
        var t = dialog.transform;
        dialog.labelEnabledColor = Color.white;
        dialog.labelDisabledColor = new Color(0.5f, 0.5f, 0.5f, 1);
        dialog.title = Label("Title", "", t);
        dialog.description = Label("Description", "", t);
        dialog.description.gameObject.AddComponent<FontOniPad>();
        dialog.unlockButton = Click("Unlock", t, parent, "Unlock");
        dialog.unlockLabel = Label("UnlockLabel", "UNLOCK", dialog.unlockButton.transform);
        // The unlock widget is the label itself, and the cancel widget below is also a label,
        // while the parent objects hold only the clicks.
        dialog.unlockWidget = dialog.unlockLabel;
        dialog.cancelWidget = Label("CancelLabel", "CANCEL", Click("Cancel", t, parent, "Cancel").transform);
        dialog.purchasePackLabel = Label("PurchasePackLabel", "", t);
        dialog.purchaseFullGame = Make("PurchaseFullGame", t);
        dialog.purchaseFullGameLabel = Label("PurchaseFullGameLabel", "PURCHASE ALL AIRCRAFT", dialog.purchaseFullGame.transform);
        dialog.purchaseFullGameLabel.gameObject.AddComponent<PurchaseFullGameFix>();
        dialog.ad = Add<AdNetwork>("Ad", t).gameObject;
        dialog.adButton = Make("AdButton", t).AddComponent<UIButton>();
        dialog.adLabel = Label("AdLabel", "WATCH AD", dialog.adButton.transform);
        dialog.adGraphic = Add<UITexture>("AdGraphic", dialog.adButton.transform);
        // Only the purchase dialog gets a Purchase button. That button object also carries a
        // UILabel and a PurchaseButton that points back at the parent.
        if (purchase)
        {
            var button = Click("Purchase", t, parent, "Purchase").gameObject;
            button.AddComponent<UILabel>();
            button.AddComponent<PurchaseButton>().alertParent = parent;
        }
        // UIStretch is present but disabled, and StretchAsNeeded is wired to the title and to the
        // unlock and cancel widgets.
        var stretch = dialog.gameObject.AddComponent<UIStretch>();
        stretch.enabled = false;
        var fit = dialog.gameObject.AddComponent<StretchAsNeeded>();
        fit.titleLabel = dialog.title;
        fit.button1 = dialog.unlockWidget;
        fit.button3 = dialog.cancelWidget;
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    /// <summary>
    /// Returns true when it built the named level and false for any name it does not know. Host
    /// installs this method as Player.levelBuilder, and Boot loads Start first.
    /// </summary>
    public static bool Build(string level)
    {
        switch (level)
        {
            case "Start":
                Add<Locks>("Locks");
                Add<SetQualityLevel>("SetQualityLevel");
                return true;
            case "MainMenu":
                var menuMain = Add<MenuMain>("MenuMain");
                var play = Add<MenuMainPlay>("Play");
                var options = Add<MenuMainOptions>("Options");
                var tutorial = Add<MenuMainTutorial>("Tutorial");
                // The three menu buttons share one MenuMain, and each button calls Press on its
                // own script.
                play.menuMain = options.menuMain = tutorial.menuMain = menuMain;
                Click(play.gameObject, play, "Press");
                Click(options.gameObject, options, "Press");
                Click(tutorial.gameObject, tutorial, "Press");
                return true;
            case "MenuOptions":
                Fill(Add<MenuOptions>("MenuOptions"));
                return true;
            case "Tutorial":
                var tour = Add<Tutorial>("Tutorial");
                // Four children, Screen1 to Screen4, in order; the button is a UILabel reading
                // NEXT.
                tour.screens = Enumerable.Range(1, 4).Select(i => Make("Screen" + i, tour.transform)).ToArray();
                tour.button = Label("ButtonLabel", "NEXT", tour.transform);
                return true;
            case "MenuEnvironment":
                BuildMenuEnvironment();
                return true;
            case "MenuPlaneSelect":
                BuildMenuPlaneSelect();
                return true;
            case "MenuMission":
                BuildMenuMission();
                return true;
            case "MenuMapLoader":
                var loader = Add<LocationLoader>("LocationLoader");
                // The wait screen is a GUITexture object with a spinner as its child.
                loader.waitScreen = Add<GUITexture>("WaitScreen").gameObject;
                Add<SpinPleaseWait>("Spinner", loader.waitScreen.transform);
                return true;
            case "InterstitialAd":
                // The next level is read from Locks.LevelToLoad once, at build time.
                Add<InterstitialAd>("InterstitialAd").nextLevel = Locks.LevelToLoad;
                return true;
            case "UnlockAll":
                var unlock = Add<UnlockAll>("UnlockAll");
                unlock.input = Label("Input", "", unlock.transform);
                string[] digits = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };
                // Button "0" to "9" each call the method named by the matching English word; for
                // example, the button named 7 calls Seven. Delete, OK and Cancel then call methods
                // of their own names.
                for (int i = 0; i < 10; i++) Click(i.ToString(), unlock.transform, unlock, digits[i]);
                foreach (var name in new[] { "Delete", "OK", "Cancel" }) Click(name, unlock.transform, unlock, name);
                return true;
            case "game":
                BuildGame();
                return true;
            case "LocationIslands":
                // The two location levels differ only in the x offset passed to BuildLocation,
                // which shifts every object the level builds.
                BuildLocation(0);
                return true;
            case "LocationLoc2":
                BuildLocation(20000);
                return true;
        }
        return false;
    }

    static void BuildMenuEnvironment()
    {
        var menu = Add<MenuEnvironment>("MenuEnvironment");
        // Fill must come first, because the tile array below reads the GUITexture fields that Fill
        // creates; without it, tiles[i].gameObject would throw.
        Fill(menu);
        var back = Back("MainMenu");
        var alert = LegacyAlert();
        // All six tiles share one badge array and one alert.
        var badges = Badges();
        GUITexture[] tiles = { menu.buttonDay, menu.buttonDusk, menu.buttonWind, menu.buttonFog, menu.buttonNight, menu.buttonStorm };
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i].gameObject.AddComponent<HighlightButton>();
            var select = tiles[i].gameObject.AddComponent<EnvironmentSelect>();
            select.environment = environments[i];
            select.environmentIndex = i;
            select.lockGUITextures = badges;
            select.alertBox = alert;
            select.menuEnvironment = menu;
            select.backButton = back;
        }
        CoinLabel(menu.backgroundCoin);
    }

    static void BuildMenuPlaneSelect()
    {
        var menu = Add<MenuPlaneSelect>("MenuPlaneSelect");
        // Badges are assigned by hand; Fill below then creates each plane and pack tile texture.
        menu.locks = Badges();
        Fill(menu);
        var back = Back("MenuEnvironment");
        // The alert comes after the tiles, above them, so a touch that closes it is not also theirs.
        var alert = LegacyAlert();
        alert.menuPlaneSelect = menu;
        menu.alertBox = alert.gameObject;
        // The first numPlanes passes wire plane tiles, found through the field "button" plus the
        // plane name. The last three wire packs. For example, i = numPlanes + 1 reads unlockCargo
        // and gets planeIndex -1 and packIndex 1.
        for (int i = 0; i < Locks.numPlanes + 3; i++)
        {
            bool pack = i >= Locks.numPlanes;
            string field = pack ? new[] { "unlockPassenger", "unlockCargo", "unlockMilitary" }[i - Locks.numPlanes] : "button" + Locks.planeNames[i];
            // The field is looked up by name. A missing field, or one that Fill left null, throws
            // at this point.
            var tile = ((GUITexture)typeof(MenuPlaneSelect).GetField(field).GetValue(menu)).gameObject.AddComponent<PlaneSelected>();
            tile.pack = pack;
            tile.planeIndex = pack ? -1 : i;
            tile.packIndex = pack ? i - Locks.numPlanes : -1;
            tile.alertBox = alert;
            tile.menuPlaneSelect = menu;
            tile.backButton = back;
        }
        CoinLabel(menu.backgroundCoin);
    }

    static void BuildMenuMission()
    {
        var menu = Add<MenuMission>("MenuMission");
        var select = Add<MissionSelect>("MissionSelect");
        // Per plane: the most it carries, what it carries (MissionSelect.getCargoString) and its coin rate.
        select.cargoMax = new[] { 2, 1, 8, 10, 1, 40, 100, 2, 40, 4, 4 }.Concat(Repeat(300, 10)).Concat(Repeat(60, 10)).Concat(Repeat(12, 10)).ToArray();
        // Both arrays have 41 entries (11 + 10 + 10 + 10) and are indexed by plane number.
        select.cargoType = new[] { 0, 0, 0, 3, 2, 0, 0, 4, 1, 5, 5 }.Concat(Repeat(0, 10)).Concat(Repeat(1, 10)).Concat(new[] { 3, 3, 5, 5, 5, 5, 3, 3, 4, 5 }).ToArray();
        select.coinMultiplier = Repeat(1f, Locks.numPlanes);
        menu.missionSelect = select;
        // Entry 0 of each list is empty, followed by eight airport names and three seaport names.
        menu.airportNames = new[] { "", "Coral Bay", "Palm Island", "St. Mark's", "Port Royal", "The Lagoon", "Eagle Point", "Sunset Beach", "Harbor Town" };
        menu.seaportNames = new[] { "", "North Bay", "South Cove", "Lighthouse Reef" };
        menu.pleaseWait = Make("PleaseWait", menu.transform, false);
        Add<SpinPleaseWait>("Spinner", menu.pleaseWait.transform);
        // One object carries both Camera and UICamera, and its transform also serves as the menu
        // centre.
        var camera = Make("UICamera");
        menu.cam = camera.AddComponent<Camera>();
        menu.uiCamera = camera.AddComponent<UICamera>();
        menu.center = camera.transform;
        // These fields are given empty arrays, not left null.
        menu.objsToHideOnExit = new GameObject[0];
        menu.widgetsToMoveUnderAd = new UIWidget[0];
        menu.widgetMoveRatio = new float[0];
        menu.missionPlanes = new UITexture[7];
        menu.missionDescriptions = new UILabel[7];
        menu.missionDistanceAndCoins = new UILabel[7];
        menu.buttonsToDisable = new UIButton[7];
        string[] lockKinds = { "Lock", "FacebookLock", "YouTubeLock", "InAppLock", "TwitterLock", "CompanyLock" };
        // Six arrays of seven, one per lock kind, in the order of lockKinds, which the assignments
        // after the loop follow.
        var locks = lockKinds.Select(k => new GameObject[7]).ToArray();
        for (int i = 0; i < 7; i++)
        {
            // For example, i = 2 builds Mission3 with Description3, DistanceAndCoins3, six
            // inactive locks from Lock3 to CompanyLock3, and a MissionButton numbered 3.
            var slot = Make("Mission" + (i + 1), menu.transform);
            menu.missionPlanes[i] = slot.AddComponent<UITexture>();
            menu.missionDescriptions[i] = Label("Description" + (i + 1), "", slot.transform);
            menu.missionDistanceAndCoins[i] = Label("DistanceAndCoins" + (i + 1), "", slot.transform);
            for (int k = 0; k < lockKinds.Length; k++) locks[k][i] = Make(lockKinds[k] + (i + 1), slot.transform, false);
            slot.AddComponent<MissionButton>().button = i + 1;
            // Tapping any slot calls menu.Tapped, and the same button is listed in
            // buttonsToDisable.
            menu.buttonsToDisable[i] = Click(slot, menu, "Tapped");
        }
        menu.missionPlaneLocks = locks[0];
        menu.missionPlaneFacebookLocks = locks[1];
        menu.missionPlaneYouTubeLocks = locks[2];
        menu.missionPlaneInAppLocks = locks[3];
        menu.missionPlaneTwitterLocks = locks[4];
        menu.missionPlaneCompanyLocks = locks[5];
        // The parent and the menu refer to each other, and both dialogs route their buttons to
        // this parent.
        var parent = Add<AlertParent>("AlertParent");
        parent.menuMission = menu;
        menu.alertParent = parent;
        menu.unlockPlaneAlert = Dialog("UnlockPlaneAlert", parent, false).gameObject;
        menu.purchasePlaneAlert = Dialog("PurchasePlaneAlert", parent, true).gameObject;
    }

    static void BuildGame()
    {
        // Pause starts before Settings, which hides the pause button for the mission-select map.
        var pause = Add<Pause>("Pause");
        var s = Add<Settings>("Settings");
        s.takingScreenshot = false;
        var game = Add<Game>("Game");
        var helps = Add<Helps>("Helps");
        var storm = Add<StormEffect>("StormEffect");
        // Settings, Game, Helps, Pause and StormEffect are wired to one another by hand rather
        // than by lookup.
        s.game = helps.game = pause.game = game;
        s.helps = helps;
        s.pause = helps.pause = pause;
        s.stormEffect = storm;
        game.settings = helps.settings = pause.settings = storm.settings = s;

        // Planes, skies and sounds come from Resources (Load below); the arrays follow plane numbers.
        s.targetArray = Locks.planeNames.Select(n => "Planes/" + n).ToArray();
        // These renderer names match the child that Plane() names after the plane with "Body"
        // added.
        s.targetRendererArray = Locks.planeNames.Select(n => n + "Body").ToArray();
        s.shadowSize = Repeat(-1f, Locks.numPlanes);
        s.followDistanceFactorArray = Repeat(2.8f, Locks.numPlanes);
        s.followHeightFactorArray = Repeat(0.42f, Locks.numPlanes);
        // Load turns each skybox path into a Material named after the part after the slash; for
        // example, Skyboxes/Day becomes Day.
        s.daySkybox = new[] { "Skyboxes/Day" };
        s.duskSkybox = new[] { "Skyboxes/Dusk" };
        s.nightSkybox = new[] { "Skyboxes/Night" };
        s.fogSkyboxName = "Skyboxes/Fog";
        s.stormySkyboxName = "Skyboxes/Stormy";
        s.lightningSkyboxName = "Skyboxes/Lightning";
        s.closeThunderAudioClipNames = new[] { "Thunder/Close" };
        s.distantThunderAudioClipNames = new[] { "Thunder/Distant" };
        s.distantThunderVolumeMultiplier = new[] { 1f };
        // The landing and explosion clips are made here directly, not through Load.
        s.landingAudioClip = new AudioClip { name = "Landing" };
        s.explosionAudioClip = new AudioClip { name = "Explosion" };
        s.pathLocs = new Vector3[100];
        // The airport locations and the landscapes share one empty array.
        s.airportLocations = s.landscapes = new GameObject[0];
        s.lights = Enumerable.Range(0, 6).Select(i => Add<Light>("Light" + i)).ToArray();
        // The flare starts inactive under a Sun object, and the line below positions that Sun
        // parent, not the flare.
        var flare = Add<LensFlare>("DuskFlare", Make("Sun").transform, false);
        flare.gameObject.AddComponent<FlareScript>().settings = s;
        flare.transform.parent.position = new Vector3(0, 3000, 30000);
        s.duskFlares = new[] { flare };
        s.compassCamera = Make("CompassCamera", null, false).transform;
        s.androidShadow = Add<FS_ShadowSimple>("AndroidShadow", null, false).gameObject;
        // The joystick names matter: Host.SetThrottle finds "Throttle" and Host.SetStick finds
        // "Stick". Throttle gets a rest position of (0, -1).
        s.joystick1 = Add<Joystick>("Throttle");
        s.joystick1.restPosition = new Vector2(0, -1);
        s.joystick2 = Add<Joystick>("Stick");

        // Cameras: the follow camera first, then the wing camera, which starts off.
        var follow = Add<Camera>("FollowCamera");
        // Each camera carries its own AudioListener. The wing camera object starts inactive.
        follow.gameObject.AddComponent<AudioListener>();
        follow.gameObject.AddComponent<PlaneFollow>().settings = s;
        var wing = Add<Camera>("WingCamera", null, false);
        wing.gameObject.AddComponent<AudioListener>();
        var wingScript = wing.gameObject.AddComponent<WingCameraScript>();
        wingScript.settings = s;
        wingScript.followCamera = follow;
        s.cameras = new[] { follow, wing };
        s.skyboxCameras = new Camera[0];
        s.planeFollow = follow.gameObject;
        s.wingCamera = wing.gameObject;
        // The water moves with the follow camera; the reflection camera rides above its plane.
        var water = Make("Water");
        water.AddComponent<FollowTransform>().targetTransform = follow.transform;
        var reflection = Add<Camera>("ReflectionCamera", water.transform);
        // The reflection camera sits 10 units above the water object, which follows the follow
        // camera.
        reflection.transform.localPosition = new Vector3(0, 10, 0);
        reflection.gameObject.AddComponent<ObliqueNear>().plane = water.transform;

        // Instruments.
        var dials = Make("Dials");
        s.dials = dials;
        var airspeed = Add<Airspeed>("Airspeed", dials.transform);
        airspeed.settings = s;
        // The Airspeed object also carries a GUIText and a SpeedScript, and it becomes
        // Settings.speedScript.
        airspeed.gameObject.AddComponent<GUIText>();
        airspeed.gameObject.AddComponent<SpeedScript>().settings = s;
        s.speedScript = airspeed.gameObject;
        var altitudeFast = Add<AltitudeScript>("AltitudeFast", dials.transform);
        var altitudeSlow = Add<AltitudeScript>("AltitudeSlow", dials.transform);
        altitudeFast.settings = altitudeSlow.settings = s;
        // The two altitude dials differ only in the slowIndicator flag.
        altitudeSlow.slowIndicator = true;
        s.altitudeFastScript = altitudeFast.gameObject;
        s.altitudeSlowScript = altitudeSlow.gameObject;
        var direction = Add<DirectionScript>("Direction", dials.transform);
        direction.settings = s;
        s.directionScript = direction.gameObject;
        var distanceLabel = Make("DistanceLabel");
        helps.distanceLabel = distanceLabel;
        foreach (var name in new[] { "DistanceTablet", "DistancePhone" })
        {
            var distance = Add<UILabel>(name, distanceLabel.transform).gameObject.AddComponent<Distance>();
            distance.settings = s;
            // The tablet label goes to distanceTablet and the phone label to distancePhone.
            if (name == "DistanceTablet") s.distanceTablet = distance; else s.distancePhone = distance;
        }
        foreach (var outlined in new[] { false, true })
        {
            var arrow = Add<UITexture>(outlined ? "MissionArrowOutlined" : "MissionArrow", distanceLabel.transform).gameObject.AddComponent<MissionScript>();
            arrow.settings = s;
            arrow.outlinedIndicator = outlined;
            // The plain arrow becomes missionScript and the outlined one missionScript2.
            if (outlined) s.missionScript2 = arrow.gameObject; else s.missionScript = arrow.gameObject;
        }
        Add<FPSScript>("FPS", Make("FPSReadout").transform).gameObject.AddComponent<UILabel>();
        Add<GUIText>("SwitchSkybox").gameObject.AddComponent<SwitchSkybox>().settings = s;

        // Map, mission choice and the alerts the NGUI buttons answer.
        var map = Add<MapCamera>("Map", null, false);
        map.gameObject.AddComponent<Camera>();
        map.arrow = Make("MapArrow", map.transform);
        s.mapCamera = helps.map = map.gameObject;
        var missionUI = Make("MissionSelectUI", null, false);
        helps.missionSelectUI = missionUI;
        s.missionSelectRewardLabel = Label("MissionReward", "", missionUI.transform);
        // The mission-choice buttons call ChangeMission and StartMission on Settings, under an
        // inactive MissionSelectUI.
        Click("ChangeMission", missionUI.transform, s, "ChangeMission");
        Click("StartMission", missionUI.transform, s, "StartMission");
        helps.mapUI = Make("mapUI", helps.transform, false);
        // Both map back buttons call HideMap, and they start inactive inside the already inactive
        // mapUI.
        helps.mapBackiPhone = Click("MapBack", helps.mapUI.transform, helps, "HideMap").gameObject;
        helps.mapBackiPad = Click("MapBackPad", helps.mapUI.transform, helps, "HideMap").gameObject;
        helps.mapBackiPhone.SetActive(false);
        helps.mapBackiPad.SetActive(false);
        helps.autoLandAlert = Make("AutoLandAlert", null, false);
        Click("AutoLandYes", helps.autoLandAlert.transform, helps, "autoLandYesPressed");
        Click("AutoLandNo", helps.autoLandAlert.transform, helps, "autoLandNoPressed");
        helps.nguiAlert = Add<UITweener>("TipAlert", null, false).gameObject;
        helps.alertLabel = Label("TipText", "", helps.nguiAlert.transform);
        helps.buttonCamera = Add<GUITexture>("ButtonCamera").gameObject;
        // The CameraButton script sits on its own object and points at the ButtonCamera texture,
        // which Helps also holds.
        var cameraButton = Add<CameraButton>("CameraButton");
        cameraButton.buttonCamera = helps.buttonCamera.GetComponent<GUITexture>();
        cameraButton.settings = s;
        cameraButton.game = game;
        helps.buttonPause = Add<GUITexture>("ButtonPause").gameObject;
        pause.buttonPause = helps.buttonPause.GetComponent<GUITexture>();
        helps.warpButtons = Make("WarpButtons");
        pause.button1x = Add<GUITexture>("Button1x", helps.warpButtons.transform);
        pause.button2x = Add<GUITexture>("Button2x", helps.warpButtons.transform);
        // The pause menu starts inactive. Its Resume, MainMenuButton and Exit buttons call Pause
        // methods and carry labels, and Resume also gets a UIWidget.
        pause.pauseMenu = Make("PauseMenu", null, false);
        var resume = Click("Resume", pause.pauseMenu.transform, pause, "ResumePressed");
        pause.resumeButton = resume.gameObject.AddComponent<UIWidget>();
        var mainMenu = Click("MainMenuButton", pause.pauseMenu.transform, pause, "MainMenuPressed");
        pause.buttonExitGame = Click("Exit", pause.pauseMenu.transform, pause, "ExitPressed").gameObject;
        Label("ResumeLabel", "RESUME", resume.transform);
        Label("MainMenuLabel", "MAIN MENU", mainMenu.transform);
        Label("ExitLabel", "EXIT", pause.buttonExitGame.transform);
        // The success panel starts inactive, and its SuccessOk button calls GameDone.
        game.missionSuccess = Make("MissionSuccess", null, false);
        game.rewardLabel = Label("RewardLabel", "", game.missionSuccess.transform);
        Click("SuccessOk", game.missionSuccess.transform, game, "GameDone");
        helps.autoLand = Add<GUITexture>("AutoLandButton", null, false);
        helps.buttonMap = Add<GUITexture>("ButtonMap");
        helps.buttonMapFore = Add<GUITexture>("ButtonMapFore", helps.buttonMap.transform);
        // The HUD list holds the dials and both joystick objects.
        game.hud = new[] { dials, s.joystick1.gameObject, s.joystick2.gameObject };
        // The four named fields are left as they were.
        Fill(helps, "buttonYes", "buttonNo", "destination", "mapTerrain");
        // These tip objects exist only because of the Fill above, so this line must follow it.
        foreach (var tip in new GameObject[] { helps.blankStopTip, helps.StopTip, helps.tipDirectionBlank, helps.missionFailed }) tip.SetActive(false);
        Fill(pause);
        Fill(s);
        // pleaseWait comes from Fill(s) above, so this needs that call first.
        s.pleaseWait.AddComponent<GUITexture>();
        Add<SpinPleaseWait>("Spinner", s.pleaseWait.transform);

        // Explosions and weather: the prefabs the scripts copy.
        foreach (var explosion in new[] { s.smallExplosion, s.smallSecondExplosion, s.bigExplosion, s.bigSecondExplosion, s.zepExplosion })
        {
            // Fill names each object after its field. The first letter is raised here, so
            // smallExplosion becomes SmallExplosion, and each object is then switched off.
            explosion.name = char.ToUpper(explosion.name[0]) + explosion.name.Substring(1);
            explosion.SetActive(false);
        }
        // Each prefab is built inside a function passed to Player.MakeAsset.
        storm.lightningPrefabs = new[] { Player.MakeAsset(() => new GameObject("Lightning")) };
        storm.rainPrefab = Player.MakeAsset(() =>
        {
            var rain = new GameObject("Rain");
            rain.AddComponent<ParticleEmitter>();
            rain.AddComponent<ParticleSystem>();
            // The colour animation holds five identical white keys at alpha 0.4.
            rain.AddComponent<ParticleAnimator>().colorAnimation = Repeat(new Color(1, 1, 1, 0.4f), 5);
            rain.AddComponent<RainEffect>();
            return rain;
        });
        storm.cloudPrefabs = new[] { Cloud("StormCloud") };
        storm.fogPrefabs = new[] { Cloud("FogCloud") };
        // Clouds and fog share a count and a horizontal range of -20000 to 20000 on both x and z.
        // They differ in height and rotation bounds.
        storm.cloudCount = storm.fogCount = 12;
        storm.cloudXMin = storm.cloudZMin = storm.fogXMin = storm.fogZMin = -20000;
        storm.cloudXMax = storm.cloudZMax = storm.fogXMax = storm.fogZMax = 20000;
        storm.cloudYMin = 1500;
        storm.cloudYMax = 4000;
        storm.cloudYRotMin = 2000;
        storm.fogYMax = 600;
        storm.fogYRotMin = 300;
    }

    /// <summary>
    /// A cloud template whose MeshRenderer shares a material named Cloud, with the three cloud
    /// scripts attached.
    /// </summary>
    static GameObject Cloud(string name) => Player.MakeAsset(() =>
    {
        var cloud = new GameObject(name);
        cloud.AddComponent<CS_Cloud>();
        cloud.AddComponent<FadeCloud>();
        cloud.AddComponent<TransparentShaderFix>();
        cloud.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Cloud" };
        return cloud;
    });

    /// <summary>
    /// The tag is set on the whole object. Triggers move to the Ignore Raycast layer, while solid
    /// boxes keep their layer; Plane() resets that layer afterwards.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, string tag, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        go.tag = tag;
        if (trigger) go.layer = Physics.IgnoreRaycastLayer;
        return box;
    }

    /// <summary>Two airports 6000 apart along z, their runways along z with the top at 0, each
    /// starting point facing the other airport; zones for landing, gear and auto land (on the
    /// Ignore Raycast layer), and ground that crashes a plane.</summary>
    static void BuildLocation(float x)
    {
        for (int n = 1; n <= 2; n++)
        {
            var airport = Make("Airport" + n);
            // Airport 1 is at z 0 and airport 2 at z 6000, both at the given x. Airport 1 faces
            // +z, and airport 2, turned 180 degrees, faces -z.
            airport.transform.position = new Vector3(x, 0, n == 1 ? 0 : 6000);
            var a = airport.transform;
            var heading = Quaternion.Euler(0, n == 1 ? 0 : 180, 0);
            var runway = Make("Runway" + n, a);
            // Centred half a unit down and 1 thick, the runway's top is at y 0. It spans local z
            // from -1500 to 1500 and is 60 wide.
            Box(runway, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 3000), "runway", false);
            runway.AddComponent<RunwayZfight>();
            Make("Runway" + n + "Lights", runway.transform, false);
            var start = Make("Airport" + n + "StartingPoint", a).transform;
            // Airport 1's start is at local z -1200. Turned 180 degrees, airport 2's start is at
            // local z +1200, which is world z 7200. Both starts lie on their runways.
            start.localPosition = heading * new Vector3(0, 0.13f, -1200);
            start.localRotation = heading;
            var finish = Make("Airport" + n + "FinishPoint", a).transform;
            // The finish point is at the airport's origin, with the same heading.
            finish.localPosition = new Vector3(0, 0.13f, 0);
            finish.localRotation = heading;
            Make("Airport" + n + "SafeLandingZone", a);
            Box(Make("Airport" + n + "AutoLandZone", a), new Vector3(0, 300, 0), new Vector3(600, 600, 5000), "helps", true);
            // The landing zone covers the runway from y 0 to 20, tagged airport.
            Box(Make("Airport" + n + "LandingZone", a), new Vector3(0, 10, 0), new Vector3(80, 20, 3000), "airport", true);
            // The gear zone covers the approach and the runway past the point where a plane from the
            // starting point has lifted off; the two airports' zones do not meet.
            Box(Make("Airport" + n + "GearZone", a), heading * new Vector3(0, 150, 1000), new Vector3(200, 300, 3000), "gearcontroller", true);
            Make("tipStop" + n).transform.position = airport.transform.position;
        }
        // The ground's top is at y -0.5, below the runway tops at 0. It is 100000 square, centred
        // midway between the airports at z 3000.
        Box(Make("Ground"), new Vector3(x, -5.5f, 3000), new Vector3(100000, 10, 100000), "Untagged", false);
        var terrain = Add<MapTerrain>("MapTerrain");
        terrain.mapTerrain = Make("MapTerrainModel", terrain.transform, false);
        var runways = Add<Runways>("Runways");
        // The iOS runway object is active and the Android one is inactive.
        runways.iOSRunways = new[] { Make("RunwaysiOS") };
        runways.AndroidRunways = new[] { Make("RunwaysAndroid", null, false) };
        Add<AutoFaceCamera>("Palm").transform.position = new Vector3(x + 100, 0, 0);
        Add<Billboard>("Sign").transform.position = new Vector3(x - 100, 0, 0);
    }

    /// <summary>Resources: plane prefabs built on request; skies, sounds and mission pictures are blank.</summary>
    public static Object Load(string path)
    {
        // Keeps what follows the first slash, so Skyboxes/Day gives Day, and a path with no slash
        // is kept whole. Every call builds a new object. An unknown prefix returns null.
        string name = path.Substring(path.IndexOf('/') + 1);
        if (path.StartsWith("Planes/")) return Plane(name);
        if (path.StartsWith("Skyboxes/")) return new Material { name = name };
        if (path.StartsWith("Thunder/")) return new AudioClip { name = name };
        if (path.StartsWith("MissionButtons/")) return new Texture2D { name = name };
        return null;
    }

    static GameObject Plane(string name)
    {
        var plane = new GameObject(name);
        var movement = plane.AddComponent<PlaneMovement>();
        plane.AddComponent<AudioSource>();
        plane.AddComponent<Rigidbody>();
        // The trigger box first moves the plane to Ignore Raycast, and this line then sets it back
        // to layer 0, so the order matters.
        Box(plane, new Vector3(0, 1.5f, 0), new Vector3(6, 1, 10), "Untagged", true).gameObject.layer = 0;
        var body = Add<MeshRenderer>(name + "Body", plane.transform);
        // An object named OZeppelin gets a 20 by 20 by 60 body; every other plane gets 10 by 3 by
        // 12.
        body.size = name == "OZeppelin" ? new Vector3(20, 20, 60) : new Vector3(10, 3, 12);
        movement.disableOnCockpitView = body;
        // The gear and parts children are active, and the light child starts inactive. Each is
        // named after the plane.
        Make(name + "Gear", plane.transform);
        Make(name + "Parts", plane.transform);
        Make(name + "Light", plane.transform, false);
        return plane;
    }
}
