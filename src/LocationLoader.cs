/*
 * Loads the game scene and a location scene chosen by saved preference additively, then on the
 * first physics step destroys the wait screen and disables itself.
 */
using UnityEngine;

[System.Serializable]
public class LocationLoader : MonoBehaviour {
	public GameObject waitScreen;
	
	public LocationLoader() {
	}
	
	public virtual void Awake() {
	}
	
	public virtual void Start() {
		Application.LoadLevelAdditive("game");
		// A missing preference defaults to loc1; any value but loc2 loads the islands location.
		var locOption = PlayerPrefs.GetString("optionlocation", "loc1");
		if (locOption.Equals("loc2")) {
			Application.LoadLevelAdditive("LocationLoc2");
		} else {
			Application.LoadLevelAdditive("LocationIslands");
		}
	}
	
	public virtual void FixedUpdate() {
		Object.Destroy(waitScreen);
		this.enabled = false;
	}
	
	public virtual void Main() {
	}
}
