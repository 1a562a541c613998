/*
 * Handles a plane or pack tile in the selection menu. Start finds Locks and, for a locked plane,
 * overlays a lock icon on the tile. Update turns input off while the alert box is showing. A touch
 * that ends on the tile opens the map loader, a rating prompt or a purchase alert, and the tile is
 * tinted while touched. The alert box gets a reference back to this tile.
 */
using I2.Loc;
using UnityEngine;

[System.Serializable]
public class PlaneSelected : MonoBehaviour {

	public int planeIndex;
	public bool acceptInput = true;
	[System.NonSerialized]
	public static Color selectedColor = new Color(0.567f, 0.567f, 0.55f, 0.560f);
	public Color origColor;
	public Locks locks;
	public GUITexture lockGameObject;
	public UnlockAlertScript alertBox;
	public MenuPlaneSelect menuPlaneSelect;
	public BackButton backButton;
	private bool selected;
	public bool pack;
	public int packIndex = -1; 
	private bool alwaysTrue = true;

	public virtual void Start() {
		locks = ((Locks)GameObject.Find("Locks").GetComponent(typeof(Locks)));
		acceptInput = true;
		origColor = gameObject.GetComponent<GUITexture>().color;
		// Packs never get a lock icon; the icon texture is picked by the plane's lock status.
		if (!pack && Locks.IsLocked (planeIndex)) {
			GUITexture lockGTexture = menuPlaneSelect.locks[Locks.planeLockStatus[planeIndex]];
			lockGameObject = (GUITexture) GameObject.Instantiate(lockGTexture, new Vector3(0, 0, 8), Quaternion.identity);
			lockGameObject.gameObject.SetActive(true);
			lockGameObject.pixelInset = lockGTexture.pixelInset; 
			// offsetX is negative, so subtracting it pushes the icon out by a sixth of its width
			// past the tile's top-right corner.
			float offsetX = -lockGameObject.pixelInset.width/6;
			float locPosX = GetComponent<GUITexture>().pixelInset.xMax-lockGameObject.pixelInset.width-offsetX;
			Rect newRect = lockGameObject.pixelInset;
			newRect.x = locPosX;
			lockGameObject.pixelInset = newRect;
			float locPosY = GetComponent<GUITexture>().pixelInset.yMax-lockGameObject.pixelInset.height-offsetX;
			Rect newRect2 = lockGameObject.pixelInset;
			newRect2.y = locPosY;
			lockGameObject.pixelInset = newRect2;
		}
	}

	public virtual void OnDisable() {
		selected = false;
	}

	public virtual void SetAcceptInput(bool accept) {
		acceptInput = accept;
		backButton.SetAcceptInput(accept);
	}

	public virtual void Update() {
		// These two checks keep input in step with the alert: off while it shows, back on once it
		// closes.
		if (acceptInput&&alertBox.gameObject.activeSelf) {
			SetAcceptInput(false);
		}
		if (!acceptInput && !alertBox.gameObject.activeSelf) {
			SetAcceptInput(true);
		}
		if(!acceptInput)
			return;
		for (int i = 0; i < Input.touches.Length; i++) {
			if(Input.touches[i].phase == TouchPhase.Ended && ((GUITexture) this.GetComponent(typeof (GUITexture))).HitTest(Input.touches[i].position)) {
				if(!pack) {
				Settings.planeName = Locks.planeNames[planeIndex];
				// The rating prompt takes priority over the lock check, and storing rate_shown
				// makes it appear only once.
				if(ShouldShowRateAlert(planeIndex)) {
					SendMessage("UnHighlight");
					Locks.rateAlertShown = 1;
					PlayerPrefs.SetInt("rate_shown", 1);
					PlayerPrefs.Save();
					Settings.planeIndex = planeIndex;
					alertBox.planeIndex = -1;
					alertBox.packIndex = -1;
					alertBox.rateAlert = true;
					alertBox.Setup();
					alertBox.planeSelected = this;
					alertBox.gameObject.SetActive(true);
					}
				else if(!Locks.IsLocked (planeIndex)) {
					Settings.planeIndex = planeIndex;
					// An unlocked plane goes straight on to map loading.
					Application.LoadLevel("MenuMapLoader");
					}
				else{
					SendMessage("UnHighlight");
					Settings.planeIndex = planeIndex;
					alertBox.planeIndex = planeIndex;
					alertBox.packIndex = -1;
					alertBox.Setup();
					alertBox.planeSelected = this;
					alertBox.gameObject.SetActive (true);
					}
				}
				else {
					// Pack tiles always open the alert, with planeIndex -1 so it is set up for the
					// pack.
					SendMessage("UnHighlight");
					alertBox.planeIndex = -1;
					alertBox.packIndex = packIndex;
					alertBox.Setup();
					alertBox.planeSelected = this;
					alertBox.gameObject.SetActive (true);
					}
				}
			}
		bool foundTouch = false;
		for (int i = 0; i < Input.touches.Length; i++) {
			if(Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Moved) {
				if(((GUITexture)this.GetComponent(typeof(GUITexture))).HitTest(Input.touches[i].position)) {
					GetComponent<GUITexture>().color = selectedColor;
					foundTouch = true;
				}
			}
		}
        // The original colour is restored only when no touch is on the tile and it was not chosen
        // by an earlier release.
        if (!foundTouch && !selected) {
			GetComponent<GUITexture>().color = origColor;
		}
		// A release on the tile sets selected, so the tint persists until UnHighlight,
		// OnAlertClose or OnDisable clears it.
		for (int i = 0; i < Input.touches.Length; i++) {
			if(Input.touches[i].phase == TouchPhase.Ended && ((GUITexture)this.GetComponent(typeof(GUITexture))).HitTest(Input.touches[i].position)) {
				GetComponent<GUITexture>().color = selectedColor;
				selected = true;
			}
		}
	}
	
	public virtual void ClearLock() {
		if(!pack && lockGameObject)
			lockGameObject.enabled = false;
	}

	public virtual bool ShouldShowRateAlert(int planeIndex) {
		// Only planes 0 to 2, only before the prompt has been shown, and only after more than one
		// play.
		return (planeIndex<3 && Locks.rateAlertShown != 1 && Locks.numberOfPlays > 1);
	}

	public virtual void OnAlertClose() {
		selected = false;
		}

	/// <summary>
	/// Answers the UnHighlight message sent before an alert opens: the tile drops its tint.
	/// </summary>
	public virtual void UnHighlight() {
		selected = false;
		GetComponent<GUITexture>().color = origColor;
		}
}
