/*
 * Builds the mission-select screen: Startx sizes every element from one scale factor, then fills
 * seven rows top to bottom with createMissionButton and hides the eighth. The first three rows
 * offer the plane in Settings.planeIndex. The other four each draw a random plane not yet listed
 * in planes. Each row gets random cargo, a cargo label, two distinct airports and an optional lock
 * badge, all stored on the row's SelectMissionButton. SetAcceptInput turns input on or off for
 * every row and the back button. OnAlertClose and ClearLock hide the lock badges of planes that
 * have become unlocked.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MissionSelect : MonoBehaviour {
    public bool acceptInput = true;
    public int[] cargoMax;
    public int[] cargoType;
    public float[] coinMultiplier;
    bool longiPhone = false;
    /// <summary>
    /// Plane indices already placed on the screen; Startx refills it, and createMissionButton reads
    /// it to avoid offering the same random plane twice.
    /// </summary>
    public UnityScript.Lang.Array planes;
    public Locks locks;
    public GUITexture[] lockPrefabs;
    public GUITexture background;
    public GUITexture menuLogo;

    public GUITexture border1;
    public GUITexture border2;
    public GUITexture border3;
    public GUITexture border4;
    public GUITexture border5;
    public GUITexture border6;
    public GUITexture border7;
    public GUITexture border8;
    public GameObject[] planeButtons;

    public string[] airportNames;

    public GUIText descriptionText1;
    public GUIText descriptionText2;
    public GUIText descriptionText3;
    public GUIText descriptionText4;
    public GUIText descriptionText5;
    public GUIText descriptionText6;
    public GUIText descriptionText7;
    public GUIText descriptionText8;

    public GUIText distanceCoinsText1;
    public GUIText distanceCoinsText2;
    public GUIText distanceCoinsText3;
    public GUIText distanceCoinsText4;
    public GUIText distanceCoinsText5;
    public GUIText distanceCoinsText6;
    public GUIText distanceCoinsText7;
    public GUIText distanceCoinsText8;

    public GUITexture loadingPleaseWait;
    public GUITexture backgroundCoin;

    public int fontSize = 18;
    public BackButton backButton;
    /// <summary>
    /// Layout scale in pixels: one tenth of the mean of screen width and height. Startx sets it,
    /// and every size and position on the screen is a multiple of it.
    /// </summary>
    float factor = 1;
    public bool loadingButtonActive;
    public bool popUpActive;

    bool alwaysTrue = true;

    /// <summary>
    /// Must run before any row is built, because createMissionButton reads factor, fontSize,
    /// longiPhone and planes, which are set here.
    /// </summary>
    public virtual void Startx ()
    {
        Resources.UnloadUnusedAssets ();
        locks = (Locks)GameObject.Find ("Locks").GetComponent (typeof(Locks));
        
        if (Locks.device == Device.iPhone && Screen.width >= 1136)
            longiPhone = true;
        
        // Example: a 1920x1080 screen gives (1920 + 1080) / 2 * 0.1 = 150, so fontSize becomes
        // (int)(150 * 0.18) = 27.
        factor = Screen.height + Screen.width;  
        factor /= 2;
        factor *= 0.1f;
        
        fontSize = (int)(factor * 0.18f);
        backgroundCoin.pixelInset = new Rect (Screen.width * 0.82f, Screen.height * 0.93f, factor * 2.5f, factor * 2.5f * 0.25f);
        
        float loadingPleaseWaitWidth = factor * 6;
        float loadingPleaseWaitHeight = factor * 6;
        // The loading image is a square six factors wide, centred on the screen.
        loadingPleaseWait.pixelInset = new Rect (Screen.width * 0.5f - loadingPleaseWaitWidth * 0.5f, Screen.height * 0.5f - loadingPleaseWaitHeight * 0.5f, loadingPleaseWaitWidth, loadingPleaseWaitHeight);
        background.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
        
        float verticalSpace = factor * 0.05f;
        float menuLogoWidth = factor * 10;
        float menuLogoHeight = factor * 1.2f;
        menuLogo.pixelInset = new Rect (Screen.width * 0.5f - menuLogoWidth * 0.5f, Screen.height - menuLogoHeight - verticalSpace, menuLogoWidth, menuLogoHeight);
        
        float borderHeight = factor * 0.7f;
        float borderY = menuLogo.pixelInset.y - borderHeight * 1.8f - verticalSpace;
        borderY = menuLogo.pixelInset.y - borderHeight * 1.2f - verticalSpace;
        // Taller-aspect iPhones (width 1136 or more) move the row stack up by 0.7 of a row height.
        if (longiPhone)
            borderY += borderHeight * 0.7f;
        
        // Cleared here so planes picked on an earlier run of Startx do not block the random draws.
        planes = new UnityScript.Lang.Array ();
        
        createMissionButton (border1, descriptionText1, distanceCoinsText1, Settings.planeIndex, borderY);
        // Each row sits one row height plus the gap below the previous one. At factor 150 that is
        // 105 + 7.5 = 112.5 pixels.
        borderY -= borderHeight + verticalSpace;
        createMissionButton (border2, descriptionText2, distanceCoinsText2, Settings.planeIndex, borderY);
        borderY -= borderHeight + verticalSpace;
        createMissionButton (border3, descriptionText3, distanceCoinsText3, Settings.planeIndex, borderY);
        borderY -= borderHeight + verticalSpace;
        // A plane index of -1 makes createMissionButton choose a random plane.
        createMissionButton (border4, descriptionText4, distanceCoinsText4, -1, borderY);
        borderY -= borderHeight + verticalSpace;
        createMissionButton (border5, descriptionText5, distanceCoinsText5, -1, borderY);
        borderY -= borderHeight + verticalSpace;
        createMissionButton (border6, descriptionText6, distanceCoinsText6, -1, borderY);
        borderY -= borderHeight + verticalSpace;
        createMissionButton (border7, descriptionText7, distanceCoinsText7, -1, borderY);
        
        // The eighth row and its texts are hidden, but SetAcceptInput and ClearLock still update
        // its components.
        border8.gameObject.SetActive (false);
        descriptionText8.gameObject.SetActive (false);
        distanceCoinsText8.gameObject.SetActive (false);
        
        SetAcceptInput (true);
    
    }

    /// <summary>
    /// Pushes the same flag to the SelectMissionButton and HighlightButton on all eight rows and to
    /// the back button, so that no row stays clickable while another element has input blocked.
    /// </summary>
    public virtual void SetAcceptInput (bool b)
    {
        acceptInput = b;
        
        ((SelectMissionButton)border1.GetComponent (typeof(SelectMissionButton))).acceptInput = b;
        ((SelectMissionButton)border2.GetComponent (typeof(SelectMissionButton))).acceptInput = b;
        ((SelectMissionButton)border3.GetComponent (typeof(SelectMissionButton))).acceptInput = b;
        ((SelectMissionButton)border4.GetComponent (typeof(SelectMissionButton))).acceptInput = b;
        ((SelectMissionButton)border5.GetComponent (typeof(SelectMissionButton))).acceptInput = b;
        ((SelectMissionButton)border6.GetComponent (typeof(SelectMissionButton))).acceptInput = b;
        ((SelectMissionButton)border7.GetComponent (typeof(SelectMissionButton))).acceptInput = b;
        ((SelectMissionButton)border8.GetComponent (typeof(SelectMissionButton))).acceptInput = b;
        
        ((HighlightButton)border1.GetComponent (typeof(HighlightButton))).acceptInput = b;
        ((HighlightButton)border2.GetComponent (typeof(HighlightButton))).acceptInput = b;
        ((HighlightButton)border3.GetComponent (typeof(HighlightButton))).acceptInput = b;
        ((HighlightButton)border4.GetComponent (typeof(HighlightButton))).acceptInput = b;
        ((HighlightButton)border5.GetComponent (typeof(HighlightButton))).acceptInput = b;
        ((HighlightButton)border6.GetComponent (typeof(HighlightButton))).acceptInput = b;
        ((HighlightButton)border7.GetComponent (typeof(HighlightButton))).acceptInput = b;
        ((HighlightButton)border8.GetComponent (typeof(HighlightButton))).acceptInput = b;
        
        backButton.SetAcceptInput (b);
        
        // On re-enabling, every row highlight is cleared, so a row selected before input was
        // blocked does not stay lit.
        if (b) {
            ((HighlightButton)border1.GetComponent (typeof(HighlightButton))).selected = false;
            ((HighlightButton)border2.GetComponent (typeof(HighlightButton))).selected = false;
            ((HighlightButton)border3.GetComponent (typeof(HighlightButton))).selected = false;
            ((HighlightButton)border4.GetComponent (typeof(HighlightButton))).selected = false;
            ((HighlightButton)border5.GetComponent (typeof(HighlightButton))).selected = false;
            ((HighlightButton)border6.GetComponent (typeof(HighlightButton))).selected = false;
            ((HighlightButton)border7.GetComponent (typeof(HighlightButton))).selected = false;
            ((HighlightButton)border8.GetComponent (typeof(HighlightButton))).selected = false;
        }
    }


    /// <summary>
    /// Checks every plane index against Locks.IsLocked, hides the badge of each one that is
    /// unlocked now, and then re-opens input.
    /// </summary>
    public virtual void OnAlertClose ()
    {
        for (int i = 0; i < Locks.numPlanes; i++) {
            if (!Locks.IsLocked (i))
                ClearLock (i);
        }

        SetAcceptInput (true);
    }

    /// <summary>
    /// Hides the lock badge only when this row shows the given plane. A row that never got a badge
    /// has no lockGUITexture, and the check skips it.
    /// </summary>
    public virtual void ClearLock (GUITexture button, int planeIndex)
    {
        SelectMissionButton selectMissionButton = (SelectMissionButton)button.GetComponent (typeof(SelectMissionButton));
        if (selectMissionButton.planeIndex == planeIndex) {
            if (selectMissionButton.lockGUITexture)
                selectMissionButton.lockGUITexture.enabled = false;
        }
    }

    public virtual void ClearLock (int planeIndex)
    {               
        
        ClearLock (border1, planeIndex);
        ClearLock (border2, planeIndex);
        ClearLock (border3, planeIndex);
        ClearLock (border4, planeIndex);
        ClearLock (border5, planeIndex);
        ClearLock (border6, planeIndex);
        ClearLock (border7, planeIndex);
        ClearLock (border8, planeIndex);
    }



    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so the result lies between half of
    /// cargoMax (integer division) and cargoMax. Example: cargoMax 9 gives 4 to 9.
    /// </summary>
    public virtual int getCargo (int planeIndex)
    {
        int cargo = UnityEngine.Random.Range (cargoMax [planeIndex] / 2, cargoMax [planeIndex] + 1);

        // A cargoMax of 0 or 1 can draw 0, which is raised to 1.
        if (cargo < 1)
            cargo = 1;

        return cargo;
    }

    /// <summary>
    /// Returns null when planeIndex has no entry in cargoType, and an empty string for a type code
    /// outside 0 to 5. The returned key is pasted into the row text unchanged.
    /// </summary>
    public virtual string getCargoString (int planeIndex)
    {
        string cargoString;

        if (planeIndex >= cargoType.Length) 
            cargoString = null;
        else {

            cargoString = string.Empty;
            if (cargoType [planeIndex] == 0)
                cargoString = "CargoPassengers";
            else if (cargoType [planeIndex] == 1)
                cargoString = "CargoCargo";
            else if (cargoType [planeIndex] == 2)
                cargoString = "CargoPresident";
            else if (cargoType [planeIndex] == 3)
                cargoString = "CargoBombs";
            else if (cargoType [planeIndex] == 4)
                cargoString = "CargoSecretDocuments";
            else if (cargoType [planeIndex] == 5)
                cargoString = "CargoMissiles";
        }

        return cargoString;
    }

    /// <summary>
    /// Example: cargo 10, distance 500 and multiplier 1.5 give 10 * 500 * 0.01 * 1.5 = 75 coins,
    /// rounded to the nearest whole number.
    /// </summary>
    public virtual int getCoins (int planeIndex, int cargo, int distance)
    {
        return (int)Mathf.Round (cargo * distance * 0.01f * coinMultiplier [planeIndex]);
    }

    public virtual void createMissionButton (GUITexture border, GUIText descriptionGuiText, GUIText distanceCoinsGuiText, int planeIndex, float yLocation)
    {
        int usedPlaneIndex;

        // The loop ends only when it draws an index that is not 9 or 10 and is not already in
        // planes. Locks.numPlanes must therefore leave enough such indices for every random row.
        while (planeIndex == -1) {

            planeIndex = UnityEngine.Random.Range (0, Locks.numPlanes);

            if (planeIndex == 9 || planeIndex == 10) {
                planeIndex = -1;
                continue;
            }   

            // planes holds boxed values, so each entry is unboxed to an int before it is compared.
            for (IEnumerator i = UnityScript.Lang.UnityRuntimeServices.GetEnumerator (planes); i.MoveNext();) {				
                usedPlaneIndex = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (i.Current);
                if (planeIndex == usedPlaneIndex) {
                    planeIndex = -1;
                    break;
                }
            }
        }

        // Recorded before the next row is built, so later random draws skip this plane.
        planes.Add (planeIndex);
		
        int cargo = getCargo (planeIndex);
        string cargoString = getCargoString (planeIndex);
		
        float planeButtonSize = factor * 0.7f;
		
        // Each row gets its own copy of the plane prefab, activated and placed at the left end of
        // the row. Its width is twice its height.
        GameObject planeButton = UnityEngine.Object.Instantiate (planeButtons [planeIndex]) as GameObject;
        planeButton.SetActive (true);
        planeButton.GetComponent<GUITexture> ().pixelInset = new Rect (factor * 0.8f, yLocation, planeButtonSize * 2f, planeButtonSize);
		
        planeButton.GetComponent<GUITexture> ().pixelInset = new Rect (factor * 0.3f, yLocation, planeButtonSize * 2, planeButtonSize);        

        // A badge is drawn only for lock states above Unlocked, except Rate. The state value
        // itself indexes lockPrefabs.
        if (Locks.planeLockStatus [planeIndex] > (int)LockType.Unlocked && Locks.planeLockStatus [planeIndex] != (int)LockType.Rate) {
            GUITexture lockGUITexture = lockPrefabs [Locks.planeLockStatus [planeIndex]];
            
            GUITexture lockTmp = Instantiate (lockGUITexture, new Vector3 (0, 0, 8), Quaternion.identity);
            lockTmp.gameObject.SetActive (true);
            lockTmp.pixelInset = lockGUITexture.pixelInset;
            
            // offset is negative, so the badge sticks out past the plane button's top-right corner
            // by a sixth of its size. Example: a 60-pixel-wide badge gets x = xMax - 60 + 10, so
            // 10 pixels hang past the right edge.
            float offset = -lockTmp.pixelInset.width / 6;
			
            float lockTmpPixelInsetX = planeButton.GetComponent<GUITexture> ().pixelInset.xMax - lockTmp.pixelInset.width - offset;
            Rect inset = lockTmp.pixelInset;
            inset.x = lockTmpPixelInsetX;
            lockTmp.pixelInset = inset;
            
            float lockTmpPixelInsetY = planeButton.GetComponent<GUITexture> ().pixelInset.yMax - lockTmp.pixelInset.height - offset;
            inset = lockTmp.pixelInset;
            inset.y = lockTmpPixelInsetY;
            lockTmp.pixelInset = inset;
            
            ((SelectMissionButton)border.gameObject.GetComponent (typeof(SelectMissionButton))).lockGUITexture = lockTmp;
        }
		        
        border.pixelInset = new Rect (factor * 2.4f, yLocation, factor * 8, planeButtonSize);
        if (longiPhone) {
            float width = border.pixelInset.width + (planeButtonSize * 1.5f);
            Rect inset = border.pixelInset;
            inset.width = width;
            border.pixelInset = inset;
        }
        border.pixelInset = new Rect (factor * 1.8f, yLocation, factor * 9.5f, planeButtonSize);
        
        // The int Random.Range(1, 9) yields 1 to 8, so a random draw never uses airportNames[0].
        // When Game.lastPlaneLocation is set, the departure is replaced by Game.lastAirport.
        int takeoffAirport = UnityEngine.Random.Range (1, 9);

        if (Game.lastPlaneLocation)
            takeoffAirport = Game.lastAirport;

        // Redrawn until it differs from the departure. This terminates because seven other values
        // in 1 to 8 remain.
        int destinationAirport = UnityEngine.Random.Range (1, 9);
        while (destinationAirport == takeoffAirport)
            destinationAirport = UnityEngine.Random.Range (1, 9);
        
        descriptionGuiText.text = "Fly " + cargo + " " + cargoString + " from " + airportNames [takeoffAirport] + " to " + airportNames [destinationAirport];
                
        // The button keeps the route, the plane and, further down, the reward for this row.
        SelectMissionButton selectMissionButton = (SelectMissionButton)border.gameObject.GetComponent ("SelectMissionButton");
        selectMissionButton.takeoffAirport = takeoffAirport;
        selectMissionButton.destinationAirport = destinationAirport;
        selectMissionButton.planeIndex = planeIndex;
        
        descriptionGuiText.fontSize = fontSize;
        descriptionGuiText.material.color = Color.black;
        
        Vector2 descriptionOffset = descriptionGuiText.pixelOffset;
        // The description starts 0.2 factor inside the row's left edge and sits at the row's
        // vertical middle.
        descriptionOffset.x = border.pixelInset.x + (factor * 0.2f);
        descriptionOffset.y = border.pixelInset.y + border.pixelInset.height / 2;
        descriptionGuiText.pixelOffset = descriptionOffset;
        
        float factorFontSize = 1.3f;
        // The final text size is 1.3 times fontSize. Example: 27 becomes 35.
        descriptionGuiText.fontSize =(int) (fontSize * factorFontSize);
        descriptionGuiText.fontStyle = FontStyle.Normal;
		
        int distance = 0;
        string distanceCoinsString = "Distance: ";
        // Two extra spaces are added when the distance has fewer than three digits.
        if (distance < 100)
            distanceCoinsString += "  ";
        int distanceCoins = getCoins (planeIndex, cargo, distance);
        // The reward stored on the button is the same number shown in the text.
        selectMissionButton.missionReward = distanceCoins;
        distanceCoinsString += distance + " miles   Coins: " + distanceCoins;
        
        distanceCoinsGuiText.text = distanceCoinsString;
        
        distanceCoinsGuiText.fontSize = fontSize;
        distanceCoinsGuiText.material.color = Color.black;
        
        Vector2 distanceCoinsOffset = distanceCoinsGuiText.pixelOffset;
        // This text is placed 0.2 factor inside the row's right edge.
        distanceCoinsOffset.x = border.pixelInset.x + border.pixelInset.width - (factor * 0.2f);
        distanceCoinsOffset.y = border.pixelInset.y + border.pixelInset.height / 2;
        distanceCoinsGuiText.pixelOffset = distanceCoinsOffset;
        
        distanceCoinsGuiText.fontSize =(int) (fontSize * factorFontSize);
        distanceCoinsGuiText.fontStyle = FontStyle.Normal;
    }
}
