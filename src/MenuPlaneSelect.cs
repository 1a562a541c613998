/*
 * Lays out the plane-selection menu's GUITexture buttons once at startup and shows each plane's
 * lock state on them. Awake sizes every element from the current screen. On iOS sizes follow the
 * screen width; elsewhere they follow the mean of width and height, and the first row is stacked
 * under the menu text. Awake then calls RefreshLocks, which reads the static Locks.planeLockStatus
 * array and clears the lock icon of each playable plane. It also hides a category's unlock button
 * once every plane in that category is unlocked. OnAlertClose passes the alert-closed notice to
 * the PlaneSelected component of each placed plane button.
 */
using UnityEngine;

[System.Serializable]
public class MenuPlaneSelect : MonoBehaviour
{
	public GameObject alertBox;

	public GUITexture background;
	public GUITexture menuText;

	/// <summary>
	/// First-row planes, checked against status indices 0–8 in RefreshLocks. Tucana and Andromeda
	/// are disabled in Awake and get no lock check or alert notice.
	/// </summary>
	public GUITexture buttonOCessna182;
	public GUITexture buttonOPitts;
	public GUITexture buttonOLear60;
	public GUITexture buttonOB17;
	public GUITexture buttonOAirForceOne;
	public GUITexture buttonOZeppelin;
	public GUITexture buttonOConcorde;
	public GUITexture buttonOSR71;
	public GUITexture buttonOGalaxy9000;
	public GUITexture buttonOAndromeda;
	public GUITexture buttonOTucana;

	/// <summary>
	/// Passenger row, status indices 11–20; unlockPassenger is hidden once all ten are Unlocked.
	/// </summary>
	public GUITexture buttonP737;
	public GUITexture buttonP747;
	public GUITexture buttonP757;
	public GUITexture buttonP767;
	public GUITexture buttonP787;
	public GUITexture buttonP380;
	public GUITexture buttonP320;
	public GUITexture buttonP340;
	public GUITexture buttonPDC10;
	public GUITexture buttonPHawker4000;

	/// <summary>
	/// Cargo row, status indices 21–30; unlockCargo is hidden once all ten are Unlocked.
	/// </summary>
	public GUITexture buttonC747;
	public GUITexture buttonC767;
	public GUITexture buttonC380;
	public GUITexture buttonC340;
	public GUITexture buttonCAntonov;
	public GUITexture buttonCC5;
	public GUITexture buttonCC17;
	public GUITexture buttonCDC10;
	public GUITexture buttonCHC130;
	public GUITexture buttonCIL76;

	/// <summary>
	/// Military row, status indices 31–40; unlockMilitary is hidden once all ten are Unlocked.
	/// </summary>
	public GUITexture buttonMB2;
	public GUITexture buttonMB52;
	public GUITexture buttonMF4U;
	public GUITexture buttonMF18;
	public GUITexture buttonMHarrier;
	public GUITexture buttonMMig29;
	public GUITexture buttonMP38;
	public GUITexture buttonMP51;
	public GUITexture buttonMGlobalHawk;
	public GUITexture buttonMX45;

	/// <summary>
	/// Category tab images placed at the left screen edge beside their rows.
	/// </summary>
	public GUITexture tabPassenger;
	public GUITexture tabCargo;
	public GUITexture tabMilitary;

	/// <summary>
	/// Per-category unlock buttons, deactivated in Awake on iPhone and by RefreshLocks when their
	/// whole category is Unlocked.
	/// </summary>
	public GUITexture unlockPassenger;
	public GUITexture unlockCargo;
	public GUITexture unlockMilitary;

	public GUITexture backgroundCoin;

	/// <summary>
	/// Lock icons resized in Awake from a third of the button width; null entries are skipped.
	/// </summary>
	public GUITexture[] locks;

	/// <summary>
	/// Set in Awake from the scene object named "Locks", which must exist and be active or Awake
	/// throws; lock state in this class is read through static members of Locks.
	/// </summary>
	public Locks locksSingleton;

	/// <summary>
	/// Runs once, so the layout uses the screen size at load and this class does not redo it. Pixel
	/// insets are in pixels, offset from each object's transform position, with y growing upward
	/// from the bottom.
	/// </summary>
	public virtual void Awake()
	{
		locksSingleton = GameObject.Find("Locks").GetComponent(typeof(Locks)) as Locks;
	
		// Column step and left margin as fractions of screen width: button k sits at x = W*(0.03 +
		// 0.095k), so on a 1024-wide screen column 0 starts at 30.7 px and column 9 at 906.2 px.
		float space = 0.095f;
		float indent = 0.03f;
		float y = 0;
		float height = 0;
		float width = 0;
		float diff = 1f;

		// diff is a tenth of the mean of screen width and height, so it grows with both
		// dimensions: 1024x768 gives (1024+768)/2*0.1 = 89.6.
		diff = Screen.height + Screen.width;
		diff /= 2;
		diff *= 0.1f;

		// The iOS branch spaces rows by fixed fractions of screen height; the other branch places
		// the first row relative to the menu text.
		if(Locks.os == OS.iOS){

			space = 0.095f;
			indent = 0.03f;

			y = Screen.height * 0.7f;

			// Buttons are 7% of screen width with a 1.3 aspect ratio: on a 1024-wide screen 71.7 x
			// 93.2 px, so column 9 ends near 0.955 of the width.
			width = Screen.width * 0.07f;
			height = width * 1.3f;


			// An icon whose current inset is wider than tall becomes 2:1 (2*side by side), any
			// other becomes a square of side. In both cases the offset resets to zero, so the icon
			// sits at its transform position.
			float side = width / 3;
			foreach(GUITexture currLock in locks){
				if(currLock){
					if(currLock.pixelInset.width > currLock.pixelInset.height){
						currLock.pixelInset = new Rect (0, 0, side*2, side);
					}else{
						currLock.pixelInset = new Rect (0, 0, side, side);
					}
				}
			}

			//background
			background.pixelInset = new Rect (0, 0, Screen.width, Screen.height);

			menuText.pixelInset = new Rect (Screen.width * 0.05f, Screen.height * 0.85f, Screen.width * 0.5f, Screen.width * 0.05f);
			// The coin box is 2.5*diff wide and a quarter as tall, near the top right: 224 x 56 px
			// at 1024x768.
			backgroundCoin.pixelInset = new Rect (Screen.width * 0.82f, Screen.height * 0.93f, diff * 2.5f, diff * 2.5f * 0.25f);

			//One engine
			buttonOCessna182.pixelInset = new Rect (Screen.width * indent, y, width, height);
			buttonOPitts.pixelInset = new Rect (Screen.width * (indent + space), y, width, height);
			buttonOLear60.pixelInset = new Rect (Screen.width * (indent + space * 2), y, width, height);
			buttonOB17.pixelInset = new Rect (Screen.width * (indent + space * 3), y, width, height);
			buttonOAirForceOne.pixelInset = new Rect (Screen.width * (indent + space * 4), y, width, height);
			buttonOZeppelin.pixelInset = new Rect (Screen.width * (indent + space * 5), y, width, height);
			buttonOConcorde.pixelInset = new Rect (Screen.width * (indent + space * 6), y, width, height);
			buttonOSR71.pixelInset = new Rect (Screen.width * (indent + space * 7), y, width, height);
			buttonOGalaxy9000.pixelInset = new Rect (Screen.width * (indent + space * 8), y, width, height);
			// Only nine first-row slots are placed; these two buttons are disabled here and at the
			// end of the other branch.
			buttonOTucana.enabled = false;
			buttonOAndromeda.enabled = false;

			y = Screen.height * 0.7f;
			//Passenger Buttons
			tabPassenger.pixelInset = new Rect (0, Screen.height * 0.55f, Screen.width * 0.15f, Screen.width * 0.15f);
			unlockPassenger.pixelInset = new Rect (Screen.width * 0.9f, Screen.height * 0.6f, Screen.width * 0.1f, Screen.width * 0.05f);

			// Row bottoms from the top: first row 0.7, passengers 0.5, cargo 0.25, military 0.1 of
			// screen height. Tabs sit at 0.55, 0.35 and 0.15, and unlock buttons at the right edge
			// (x = 0.9 W) at 0.6, 0.4 and 0.2.
			y = Screen.height * 0.5f;
			//Passenger airplanes
			buttonP737.pixelInset = new Rect (Screen.width * indent, y, width, height);
			buttonP747.pixelInset = new Rect (Screen.width * (indent + space), y, width, height);
			buttonP757.pixelInset = new Rect (Screen.width * (indent + space * 2), y, width, height);
			buttonP767.pixelInset = new Rect (Screen.width * (indent + space * 3), y, width, height);
			buttonP787.pixelInset = new Rect (Screen.width * (indent + space * 4), y, width, height);
			buttonP380.pixelInset = new Rect (Screen.width * (indent + space * 5), y, width, height);
			buttonP320.pixelInset = new Rect (Screen.width * (indent + space * 6), y, width, height);
			buttonP340.pixelInset = new Rect (Screen.width * (indent + space * 7), y, width, height);
			buttonPDC10.pixelInset = new Rect (Screen.width * (indent + space * 8), y, width, height);
			buttonPHawker4000.pixelInset = new Rect (Screen.width * (indent + space * 9), y, width, height);

			y = Screen.height * 0.3f;
			//Cargo Buttons
			tabCargo.pixelInset = new Rect (0, Screen.height * 0.35f, Screen.width * 0.15f, Screen.width * 0.15f);
			unlockCargo.pixelInset = new Rect (Screen.width * 0.9f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.05f);

			y = Screen.height * 0.25f;
			//Cargo Airplanes
			buttonC747.pixelInset = new Rect (Screen.width * indent, y, width, height);
			buttonC767.pixelInset = new Rect (Screen.width * (indent + space), y, width, height);
			buttonC380.pixelInset = new Rect (Screen.width * (indent + space * 2), y, width, height);
			buttonC340.pixelInset = new Rect (Screen.width * (indent + space * 3), y, width, height);
			buttonCAntonov.pixelInset = new Rect (Screen.width * (indent + space * 4), y, width, height);
			buttonCC5.pixelInset = new Rect (Screen.width * (indent + space * 5), y, width, height);
			buttonCC17.pixelInset = new Rect (Screen.width * (indent + space * 6), y, width, height);
			buttonCDC10.pixelInset = new Rect (Screen.width * (indent + space * 7), y, width, height);
			buttonCHC130.pixelInset = new Rect (Screen.width * (indent + space * 8), y, width, height);
			buttonCIL76.pixelInset = new Rect (Screen.width * (indent + space * 9), y, width, height);

			y = Screen.height * 0.15f;
			//Military Buttons
			tabMilitary.pixelInset = new Rect (0, Screen.height * 0.15f, Screen.width * 0.15f, Screen.width * 0.15f);
			unlockMilitary.pixelInset = new Rect (Screen.width * 0.9f, Screen.height * 0.2f, Screen.width * 0.1f, Screen.width * 0.05f);

			y = Screen.height * 0.1f;
			// Military Buttons
			buttonMB2.pixelInset = new Rect (Screen.width * indent, y, width, height);
			buttonMB52.pixelInset = new Rect (Screen.width * (indent + space), y, width, height);
			buttonMF4U.pixelInset = new Rect (Screen.width * (indent + space * 2), y, width, height);
			buttonMF18.pixelInset = new Rect (Screen.width * (indent + space * 3), y, width, height);
			buttonMHarrier.pixelInset = new Rect (Screen.width * (indent + space * 4), y, width, height);
			buttonMMig29.pixelInset = new Rect (Screen.width * (indent + space * 5), y, width, height);
			buttonMP38.pixelInset = new Rect (Screen.width * (indent + space * 6), y, width, height);
			buttonMP51.pixelInset = new Rect (Screen.width * (indent + space * 7), y, width, height);
			buttonMGlobalHawk.pixelInset = new Rect (Screen.width * (indent + space * 8), y, width, height);
			buttonMX45.pixelInset = new Rect (Screen.width * (indent + space * 9), y, width, height);

			// On iPhone all three unlock buttons are removed whatever the lock state; RefreshLocks
			// only ever deactivates them, so they stay hidden.
			if(Locks.device == Device.iPhone){
				unlockPassenger.gameObject.SetActive(false);
				unlockMilitary.gameObject.SetActive(false);
				unlockCargo.gameObject.SetActive(false);
			}
		}else{
			space = 0.095f;
			indent = 0.03f;

			// Buttons scale with diff at a 1.4 aspect ratio: at 1024x768 that is 71.7 x 100.4 px.
			width = diff * 0.8f;
			height = width * 1.4f;

			float side = width / 3;
			foreach(GUITexture currLock in locks){
				if(currLock){
					if(currLock.pixelInset.width > currLock.pixelInset.height){
						currLock.pixelInset = new Rect (0, 0, side*2, side);
					}else{
						currLock.pixelInset = new Rect (0, 0, side, side);
					}
				}
			}

			// y first holds a margin of 15% of button height, used on the first row as a doubled
			// gap.
			y = height * 0.15f;
			//background
			background.pixelInset = new Rect (0, 0, Screen.width, Screen.height);

			menuText.pixelInset = new Rect (Screen.width * 0.05f, Screen.height * 0.9f, Screen.width * 0.5f, Screen.width * 0.05f);
			backgroundCoin.pixelInset = new Rect (Screen.width * 0.82f, Screen.height * 0.93f, diff * 2.5f, diff * 2.5f * 0.25f);

			//One engine
			y = (menuText.pixelInset.y - menuText.pixelInset.height) - y * 2;
			buttonOCessna182.pixelInset = new Rect (Screen.width * indent, y, width, height);
			buttonOPitts.pixelInset = new Rect (Screen.width * (indent + space), y, width, height);
			buttonOLear60.pixelInset = new Rect (Screen.width * (indent + space * 2), y, width, height);
			buttonOB17.pixelInset = new Rect (Screen.width * (indent + space * 3), y, width, height);
			buttonOAirForceOne.pixelInset = new Rect (Screen.width * (indent + space * 4), y, width, height);
			buttonOZeppelin.pixelInset = new Rect (Screen.width * (indent + space * 5), y, width, height);
			buttonOConcorde.pixelInset = new Rect (Screen.width * (indent + space * 6), y, width, height);
			buttonOSR71.pixelInset = new Rect (Screen.width * (indent + space * 7), y, width, height);
			buttonOGalaxy9000.pixelInset = new Rect (Screen.width * (indent + space * 8), y, width, height);

			// The tab's transform z is set to 3, keeping x and y, since z sets its draw order
			// among the GUITextures.
			int zPos = 3;
			Vector3 tabPos = tabPassenger.transform.position;
			tabPos.z = zPos;
			tabPassenger.transform.position = tabPos;
			//Passenger Buttons
			tabPassenger.pixelInset = new Rect (0, Screen.height * 0.514f, diff * 1.5f, diff * 1.5f);
			// Tabs are squares 1.5*diff wide at 0.514, 0.314 and 0.114 of height. Unlock buttons
			// form one row at 0.6 of height, at x = 0.32, 0.45 and 0.58 of width.
			unlockPassenger.pixelInset = new Rect (Screen.width * 0.32f, Screen.height * 0.6f, Screen.width * 0.1f, Screen.width * 0.05f);

			// Plane rows start at 0.45, 0.25 and 0.05 of screen height.
			y = Screen.height * 0.45f;
			//Passenger airplanes
			buttonP737.pixelInset = new Rect (Screen.width * indent, y, width, height);
			buttonP747.pixelInset = new Rect (Screen.width * (indent + space), y, width, height);
			buttonP757.pixelInset = new Rect (Screen.width * (indent + space * 2), y, width, height);
			buttonP767.pixelInset = new Rect (Screen.width * (indent + space * 3), y, width, height);
			buttonP787.pixelInset = new Rect (Screen.width * (indent + space * 4), y, width, height);
			buttonP380.pixelInset = new Rect (Screen.width * (indent + space * 5), y, width, height);
			buttonP320.pixelInset = new Rect (Screen.width * (indent + space * 6), y, width, height);
			buttonP340.pixelInset = new Rect (Screen.width * (indent + space * 7), y, width, height);
			buttonPDC10.pixelInset = new Rect (Screen.width * (indent + space * 8), y, width, height);
			buttonPHawker4000.pixelInset = new Rect (Screen.width * (indent + space * 9), y, width, height);

			zPos = 3;
			Vector3 tabPosCargo = tabCargo.transform.position;
			tabPosCargo.z = zPos;
			tabCargo.transform.position = tabPosCargo;
			//Cargo Buttons
			tabCargo.pixelInset = new Rect (0, Screen.height * 0.314f, diff * 1.5f, diff * 1.5f);
			unlockCargo.pixelInset = new Rect (Screen.width * 0.45f, Screen.height * 0.6f, Screen.width * 0.1f, Screen.width * 0.05f);

			y = Screen.height * 0.25f;
			//Cargo Airplanes
			buttonC747.pixelInset = new Rect (Screen.width * indent, y, width, height);
			buttonC767.pixelInset = new Rect (Screen.width * (indent + space), y, width, height);
			buttonC380.pixelInset = new Rect (Screen.width * (indent + space * 2), y, width, height);
			buttonC340.pixelInset = new Rect (Screen.width * (indent + space * 3), y, width, height);
			buttonCAntonov.pixelInset = new Rect (Screen.width * (indent + space * 4), y, width, height);
			buttonCC5.pixelInset = new Rect (Screen.width * (indent + space * 5), y, width, height);
			buttonCC17.pixelInset = new Rect (Screen.width * (indent + space * 6), y, width, height);
			buttonCDC10.pixelInset = new Rect (Screen.width * (indent + space * 7), y, width, height);
			buttonCHC130.pixelInset = new Rect (Screen.width * (indent + space * 8), y, width, height);
			buttonCIL76.pixelInset = new Rect (Screen.width * (indent + space * 9), y, width, height);


			zPos = 3;
			Vector3 tabPosMilitary = tabMilitary.transform.position;
			tabPosMilitary.z = zPos;
			tabMilitary.transform.position = tabPosMilitary;
			//Military Buttons
			tabMilitary.pixelInset = new Rect (0, Screen.height * 0.114f, diff * 1.5f, diff * 1.5f);
			unlockMilitary.pixelInset = new Rect (Screen.width * 0.58f, Screen.height * 0.6f, Screen.width * 0.1f, Screen.width * 0.05f);

			y = Screen.height * 0.05f;
			// Military Buttons
			buttonMB2.pixelInset = new Rect (Screen.width * indent, y, width, height);
			buttonMB52.pixelInset = new Rect (Screen.width * (indent + space), y, width, height);
			buttonMF4U.pixelInset = new Rect (Screen.width * (indent + space * 2), y, width, height);
			buttonMF18.pixelInset = new Rect (Screen.width * (indent + space * 3), y, width, height);
			buttonMHarrier.pixelInset = new Rect (Screen.width * (indent + space * 4), y, width, height);
			buttonMMig29.pixelInset = new Rect (Screen.width * (indent + space * 5), y, width, height);
			buttonMP38.pixelInset = new Rect (Screen.width * (indent + space * 6), y, width, height);
			buttonMP51.pixelInset = new Rect (Screen.width * (indent + space * 7), y, width, height);
			buttonMGlobalHawk.pixelInset = new Rect (Screen.width * (indent + space * 8), y, width, height);
			buttonMX45.pixelInset = new Rect (Screen.width * (indent + space * 9), y, width, height);

			buttonOTucana.enabled = false;
			buttonOAndromeda.enabled = false;
		}
		// Applies the current lock state to the buttons just placed, on both platform branches.
		RefreshLocks();
	}

	/// <summary>
	/// First calls CheckLock for each placed button with its fixed status index, then tests each
	/// category range. It only ever clears icons and deactivates unlock buttons, never restores
	/// them, so calling it again after more unlocks only adds to what is already shown.
	/// </summary>
	public virtual void RefreshLocks()
	{
		// Indices 9 and 10 are not checked here.
		CheckLock(buttonOCessna182,0);
		CheckLock(buttonOPitts,1);
		CheckLock(buttonOLear60,2);
		CheckLock(buttonOB17,3);
		CheckLock(buttonOAirForceOne,4);
		CheckLock(buttonOZeppelin,5);
		CheckLock(buttonOConcorde,6);
		CheckLock(buttonOSR71,7);
		CheckLock(buttonOGalaxy9000,8);

		CheckLock(buttonP737,11);
		CheckLock(buttonP747,12);
		CheckLock(buttonP757,13);
		CheckLock(buttonP767,14);
		CheckLock(buttonP787,15);
		CheckLock(buttonP380,16);
		CheckLock(buttonP320,17);
		CheckLock(buttonP340,18);
		CheckLock(buttonPDC10,19);
		CheckLock(buttonPHawker4000,20);

		CheckLock(buttonC747,21);
		CheckLock(buttonC767,22);
		CheckLock(buttonC380,23);
		CheckLock(buttonC340,24);
		CheckLock(buttonCAntonov,25);
		CheckLock(buttonCC5,26);
		CheckLock(buttonCC17,27);
		CheckLock(buttonCDC10,28);
		CheckLock(buttonCHC130,29);
		CheckLock(buttonCIL76,30);

		CheckLock(buttonMB2,31);
		CheckLock(buttonMB52,32);
		CheckLock(buttonMF4U,33);
		CheckLock(buttonMF18,34);
		CheckLock(buttonMHarrier,35);
		CheckLock(buttonMMig29,36);
		CheckLock(buttonMP38,37);
		CheckLock(buttonMP51,38);
		CheckLock(buttonMGlobalHawk,39);
		CheckLock(buttonMX45,40);

		// Each flag starts true and turns false at the first plane in its range that is not
		// exactly Unlocked. A plane in the Rate state therefore keeps its category's unlock button
		// visible, even though CheckLock clears its lock icon.
		bool military = true;
		bool cargo = true;
		bool passenger = true;

		// Ranges are inclusive, ten planes each, matching the CheckLock calls above;
		// planeLockStatus must hold at least 41 entries.
		for(int i = 11; i <= 20; i++){
			if(Locks.planeLockStatus[i] != (int)LockType.Unlocked){
				passenger = false;
				break;
			}
		}
		
		for(int i = 21; i <= 30; i++){
			if(Locks.planeLockStatus[i] != (int)LockType.Unlocked){
				cargo = false;
				break;
			}
		}
		
		for(int i = 31; i <= 40; i++){
			if(Locks.planeLockStatus[i] != (int)LockType.Unlocked){
				military = false;
				break;
			}
		}

		// Only deactivation happens here; a hidden unlock button is not shown again by this class.
		if(passenger){
			unlockPassenger.gameObject.SetActive(false);
		}

		if(cargo){
			unlockCargo.gameObject.SetActive(false);
		}

		if(military){
			unlockMilitary.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the button's lock icon when the status at index is Unlocked or Rate; any other status
	/// leaves the icon as it is. The button must carry a PlaneSelected component, or the cast
	/// yields null and the call throws.
	/// </summary>
	public virtual void CheckLock(GUITexture button, int index)
	{
		if(Locks.planeLockStatus[index] == (int)LockType.Unlocked || Locks.planeLockStatus[index] == (int)LockType.Rate){
			(button.GetComponent(typeof(PlaneSelected)) as PlaneSelected).ClearLock();
		}
	}
	
	/// <summary>
	/// Notifies the 39 placed plane buttons in row order; Tucana and Andromeda are left out. Each
	/// button needs a PlaneSelected component, as in CheckLock.
	/// </summary>
	public virtual void OnAlertClose()
	{
		(buttonOCessna182.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonOPitts.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonOLear60.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonOB17.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonOAirForceOne.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonOZeppelin.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonOConcorde.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonOSR71.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonOGalaxy9000.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();

		(buttonP737.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonP747.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonP757.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonP767.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonP787.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonP380.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonP320.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonP340.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonPDC10.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonPHawker4000.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();

		(buttonC747.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonC767.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonC380.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonC340.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonCAntonov.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonCC5.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonCC17.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonCDC10.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonCHC130.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonCIL76.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();

		(buttonMB2.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMB52.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMF4U.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMF18.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMHarrier.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMMig29.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMP38.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMP51.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMGlobalHawk.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
		(buttonMX45.GetComponent(typeof(PlaneSelected)) as PlaneSelected).OnAlertClose();
	}


}
