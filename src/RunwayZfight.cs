/*
 * Raises the runway slightly while the plane is airborne, scaled by its height above the runway,
 * and keeps it at its original height while grounded or after Done.
 */
using System;
using UnityEngine;

[Serializable()]
public class RunwayZfight : MonoBehaviour {

		private Settings settings;
		private float origY;
		private bool done;
	
		public virtual void Start () {
				settings = (Settings)GameObject.Find ("Settings").GetComponent (typeof(Settings));
				origY = transform.position.y;
		}
	
		public virtual void Update () {
				Vector3 pos = transform.position;
				if (settings.planeMovement.grounded || done) {
						pos.y = origY;
				}
				else {
						// The rise is 0.003 per unit of height, clamped by Lerp; at 500 units
						// above, the runway sits 1.5 higher, and the full 3 is reached at 1000.
						pos.y = Mathf.Lerp (origY, origY + 3, (settings.planeMovement.transform.position.y - transform.position.y) * 0.001f);
				}
				transform.position = pos;
		}
	
		public virtual void Done () {
				if(enabled){
				done = true;
				Vector3 pos = transform.position;
				pos.y = origY;
				transform.position = pos;
		}
		}
	
}
