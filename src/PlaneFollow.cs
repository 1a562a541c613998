/*
 * Chase camera for the selected plane. SwitchPlane takes the target and scale from Settings; it
 * relies on planeSize, which CalculateDistances fills from the target renderer's bounds.
 * FixedUpdate damps the yaw and height toward the plane, widens the view after a crash and ends by
 * calling Change. Change places the camera, aims it, and mirrors the pose onto the skybox camera
 * when one is used. The justSwitched flag, set by SwitchPlane and OnEnable, makes the next physics
 * step snap to the plane instead of easing.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class PlaneFollow : MonoBehaviour {

		/// <summary>
		/// Fraction of planeSize added above the target's pivot as the look-at point.
		/// </summary>
		private float heightAddFactor = 0.16f;
		private float heightAdd;
		public Settings settings;
	
		private Transform target;
		private PlaneMovement targetPlaneMovement;
		private MeshRenderer targetRenderer;
		private AudioSource targetAudioSource;
	
		public float distanceFactor = 2.8F;
		public float heightFactor = 0.42F;
		public float distance;
		public float height = 5.0F;
	
		public float planeSize;
	
		private float curDistance;
		private float curHeight;
	
		public float heightDamping = 2.0F;
		public float rotationDamping = 3.0F;
	
		public bool justSwitched;
		public float maxDiff = 8;
		private Quaternion currentRotation;
		private float currentHeight;
		/// <summary>
		/// Scales the height damping by the plane's maxSpeed; SwitchPlane sets it between 0.5 and
		/// 1.
		/// </summary>
		private float planeDampening = 1;
		private float switchedTime;
		/// <summary>
		/// Seconds after a switch during which the height is pulled back toward its target before
		/// normal damping.
		/// </summary>
		private float slowSwitchSpan = 0.65f;
		private bool inSlowSwitchSpan;
	
		public Camera skyboxCamera;
		public float wantedRotationAngleY;
		public float currentRotationAngleY;
	
		public virtual void Start () {
				switchedTime = Time.timeSinceLevelLoad;
				inSlowSwitchSpan = false;
				if (settings.useSkyboxCamera) {
						GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
				} 
		}

		public virtual void CalculateDistances () {
				planeSize = settings.targetRenderer.bounds.extents.magnitude;
				
		}


    /// <summary>
    /// Distance and height scale planeSize, so CalculateDistances must already have run for this
    /// target's renderer.
    /// </summary>
    public virtual void SwitchPlane ()
    {
        this.target = this.settings.target;
        this.targetRenderer = this.settings.targetRenderer;
        this.distanceFactor = this.settings.getFollowDistance();
        this.heightFactor = this.settings.getFollowHeight();
        Bounds bounds = this.targetRenderer.bounds;
        // Plane indices 41 to 53 get a camera two thirds as far and high, and the look-at point
        // stays on the pivot.
        if (Settings.planeIndex > 40 && Settings.planeIndex < 54)
        {
            this.distance = (this.planeSize * this.distanceFactor) * 0.66f;
            this.height = (this.planeSize * this.heightFactor) * 0.66f;
            this.heightAdd = 0f;
        }
        else
        {
            this.distance = this.planeSize * this.distanceFactor;
            this.height = this.planeSize * this.heightFactor;
            if (Locks.device == Device.iPad)
                heightAddFactor = 0.16f;
            this.heightAdd = this.planeSize * this.heightAddFactor;
        }
        this.targetPlaneMovement = (PlaneMovement)this.target.GetComponent(typeof(PlaneMovement));
        this.targetAudioSource = (AudioSource)this.target.GetComponent(typeof(AudioSource));
        if (this.targetAudioSource != null)
        {
            this.targetAudioSource.dopplerLevel = 1f;
        }
        Vector3 position = this.transform.position;
        position.y = this.target.position.y;
        this.transform.position = position;
        // Lerp clamps its factor to 0..1; maxSpeed 30000 gives 0.75, and 60000 or more gives 1.
        this.planeDampening = Mathf.Lerp(0.5f, 1f, this.targetPlaneMovement.maxSpeed / 60000f);
        this.switchedTime = Time.timeSinceLevelLoad;
        this.justSwitched = true;
        this.inSlowSwitchSpan = false;
        this.currentHeight = 0f;
    }

		public virtual void OnEnable () {
				switchedTime = Time.timeSinceLevelLoad;
				inSlowSwitchSpan = false;
				justSwitched = true;
				currentHeight = 0;
				if (targetAudioSource != null) {
						targetAudioSource.dopplerLevel = 1;
				}
				if (settings.useSkyboxCamera)
						skyboxCamera.gameObject.SetActive(true);
		}

		public virtual void OnDisable () {
				if(settings.useSkyboxCamera)
						skyboxCamera.gameObject.SetActive(false);
		}
	
		public virtual void FixedUpdate () {
				if (!target)
						return;
				// After a crash the camera drifts out toward 2.5 times the distance and 6 times
				// the height, easing a little each physics step.
				if (settings.crashed || targetPlaneMovement.crashed) {
						curDistance = Mathf.Lerp (curDistance, distance * 2.5f, Time.fixedDeltaTime);
						curHeight = Mathf.Lerp (curHeight, height * 6, Time.fixedDeltaTime);
				} else {
						curDistance = distance;
						curHeight = height;
				}

				float x1 = target.eulerAngles.x;
				float z1 = target.eulerAngles.z;
				
				wantedRotationAngleY = target.eulerAngles.y;
				float wantedHeight = target.position.y + curHeight;
				
				float x0 = transform.eulerAngles.x;
				float z0 = transform.eulerAngles.z;
				currentRotationAngleY = transform.eulerAngles.y;
				currentHeight = transform.position.y;
				// Damp the rotation around the y-axis
				x0 = target.eulerAngles.x;
				z0 = target.eulerAngles.z;
				// The first step after a switch snaps the yaw and height so the camera doesn't
				// sweep in from its old spot.
				if(justSwitched) {
					inSlowSwitchSpan = true;
					switchedTime = Time.timeSinceLevelLoad;
					justSwitched = false;
					currentRotationAngleY = wantedRotationAngleY;
					currentHeight = wantedHeight;
				} else {
				currentRotationAngleY = Mathf.LerpAngle(currentRotationAngleY, wantedRotationAngleY, rotationDamping * Time.fixedDeltaTime);
			
			
				// speed 25000 gives 1.25; the factor runs from 0.5 at rest up to 2 at 50000 and
				// above.
				float speedFactor = Mathf.Lerp(0.5f, 2, (targetPlaneMovement.speed/50000));
				if(inSlowSwitchSpan) {
						if(Time.timeSinceLevelLoad - switchedTime > slowSwitchSpan)
							inSlowSwitchSpan = false;
						else
							currentHeight = Mathf.Lerp (wantedHeight, currentHeight, Mathf.Sqrt ((Time.timeSinceLevelLoad - switchedTime) / slowSwitchSpan));
					}
				currentHeight = Mathf.Lerp(currentHeight, wantedHeight, planeDampening * heightDamping * speedFactor * Time.fixedDeltaTime);
					
				}
				// Convert the angle into a rotation
				currentRotation = Quaternion.Euler (x0, currentRotationAngleY, z0);
				Change ();
		}

		public virtual void LateUpdate () {
		}
	
		public virtual void Change () {
				// Returns without moving when currentHeight is exactly 0 or a switch is still
				// pending.
				if (currentHeight == 0 || justSwitched) {
						return;
				}
				// Set the height of the camera
				
				transform.position = target.position;
				// Backs off along the damped rotation's forward axis, then the y is overwritten
				// with the damped height.
				transform.position = transform.position - currentRotation * Vector3.forward * curDistance;
				Vector3 position = transform.position;
				position.y = currentHeight;
				transform.position = position;
				if (heightAdd == 0) {
						transform.LookAt (target);
				} else {
						transform.LookAt (new Vector3 (target.position.x, target.position.y + heightAdd, target.position.z));
				}
		
				if (settings.useSkyboxCamera) {
						skyboxCamera.transform.position = transform.position;
						skyboxCamera.transform.rotation = transform.rotation;
				}
		
		}
	
}
