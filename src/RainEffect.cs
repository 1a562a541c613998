/*
 * Scales a rain particle effect with the linked plane's speed. On each physics step it sets the
 * particle velocity, moves the emitter higher and farther ahead as speed rises, and raises the
 * colour alphas at low speed. Start stores the original alphas so each step scales from them
 * rather than compounding.
 */
using System;
using UnityEngine;

[Serializable()]
public class RainEffect : MonoBehaviour {

		public PlaneMovement planeMovement;
		private ParticleEmitter particle;
		private ParticleSystem system;
		private ParticleAnimator animator;
		private float[] origAlphas;

		public RainEffect () {
				// Holds up to five stored alphas, one per colour animation key.
				origAlphas = new float[5];
		}

		public virtual void Start () {
				particle = (ParticleEmitter)gameObject.GetComponent (typeof(ParticleEmitter));
				system = (ParticleSystem)gameObject.GetComponent (typeof(ParticleSystem));
				animator = (ParticleAnimator)gameObject.GetComponent (typeof(ParticleAnimator));
				for (int i = 0; i < animator.colorAnimation.Length; i++) {
						origAlphas [i] = animator.colorAnimation [i].a;
				}

		}
	
		public virtual void FixedUpdate () {
				if (planeMovement) {
						// Speed 5000 gives 120; the 185 cap is reached at 8250.
						float speed = ((1.0f * planeMovement.speed) * 0.02f) + 20;
						speed = Mathf.Min (speed, 185);
						Vector3 velocity = particle.localVelocity;
						velocity.z = -speed;
						particle.localVelocity = velocity;
				
						float v = speed - 40;    
						// With max set to v itself, this only enforces a floor of 10.
						v = Mathf.Clamp (v, 10, v);
						float newZ = v;
						Vector3 localPos = gameObject.transform.localPosition;
						localPos.z = newZ;
						gameObject.transform.localPosition = localPos;
						float newY = Mathf.Clamp (speed * 0.55f, 20, 70);
						localPos = gameObject.transform.localPosition;
						localPos.y = newY;
						gameObject.transform.localPosition = localPos;
			
						Color[] anims = animator.colorAnimation;
						for (int i = 0; i < animator.colorAnimation.Length; i++) {
								// The speed is at least 20, so 50 / speed is at most 2.5. The
								// multiplier is therefore 2 up to speed 25 and falls to 1 from
								// speed 50.
								float newAlpha = Mathf.Clamp (50 / speed, 1, 2);
								anims [i].a = origAlphas [i] * newAlpha;
						
						}
						animator.colorAnimation = anims;
				}
		}

}
