/*
 * Shows either a running frame-rate readout or a single DPI or load-time value in a UILabel,
 * chosen by the inspector flags. Start removes the parent object unless loadTime is set or the
 * debug_fps preference is nonzero. It then builds the quality text and the optional GPU suffix.
 * Update averages per-frame rates and rewrites the label every updateInterval seconds.
 */
using System;
using UnityEngine;

[Serializable()]
public class FPSScript : MonoBehaviour {

		public float updateInterval = 0.5f;
		private float accum;
		private int frames;
		private float timeleft;
		private UILabel label;
		private string qualityLevel = string.Empty;
		private string suffix = string.Empty;
		public bool dpi;
		public bool gpu;
		public bool loadTime;

		public virtual void Start () {
				// Destroying the parent (not just this object) removes the whole readout when
				// debug display is off; the return skips the label setup below.
				if (!loadTime && PlayerPrefs.GetInt("debug_fps", 0) == 0) {
						Destroy(transform.parent.gameObject);
						return;
				}
				if (Locks.quality == Quality.Low) {
						qualityLevel = "Low";
				} else if (Locks.quality == Quality.Medium) {
						qualityLevel = "Medium";
				} else if (Locks.quality == Quality.iOSHigh) {
						qualityLevel = "iOSHigh";
				} else if (Locks.quality == Quality.AndroidHigh) {
						qualityLevel = "AndroidHigh";
				}
				label = (UILabel)GetComponent (typeof(UILabel));
				timeleft = updateInterval;
				if (dpi) {
						label.text = string.Empty + Screen.dpi;
				}
				if (gpu) {
						suffix = ", gpu_mem="+SystemInfo.graphicsMemorySize+", shader="+SystemInfo.graphicsShaderLevel;
				}
				if (loadTime) {
						label.text = string.Empty + (Time.realtimeSinceStartup - Locks.loadLevelStart);
				}
		}

		public virtual void Update () {
				if (dpi || loadTime) {
						return;
				}
				timeleft -= Time.deltaTime;
				// accum sums instantaneous rates, so accum / frames is their mean. With 30 frames
				// of 1/60 s at timeScale 1, accum is 1800 and the label shows 60.
				accum += Time.timeScale / Time.deltaTime;
				++frames;

				if (timeleft <= 0) {
						// The counters reset only after a refresh, so each reading covers roughly
						// one updateInterval.
						label.text = "qual=" + qualityLevel + ", fps=" + string.Empty + (accum / frames).ToString ("f0") + suffix;
						timeleft = updateInterval;
						accum = 0;
						frames = 0;
				}
		}
}
