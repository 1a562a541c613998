/*
 * Picks the Android runway sets on wake by destroying each iOS set and activating each Android
 * set.
 */
using System;
using UnityEngine;

[Serializable()]
public class Runways : MonoBehaviour {

		public GameObject[] iOSRunways;
		public GameObject[] AndroidRunways;
	
	public Runways () {
	}
	
	public virtual void Awake () {
			foreach (GameObject runwaySet in iOSRunways) {
					runwaySet.SetActive (false);
					Destroy(runwaySet);
			}
		
			foreach (GameObject runwaySet in AndroidRunways) {
					runwaySet.SetActive (true);
			}
	}
}
