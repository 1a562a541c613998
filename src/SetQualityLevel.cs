/*
 * Maps the device class from Locks.DeviceFlags to a named quality level, switches to that level if
 * it exists and differs from the current one, then loads the MainMenu scene.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SetQualityLevel : MonoBehaviour
{
	public SetQualityLevel(){}
	public virtual void Start()
	{
		Quality deviceQuality = Locks.DeviceFlags();
		// Values not matched below keep AndroidHigh, while Lowest and Low both map to Low.
		var selectedQuality = "AndroidHigh"; // Esteticamente il migliore
		if (deviceQuality == Quality.Lowest) selectedQuality = "Low";
		else if (deviceQuality == Quality.Low) selectedQuality = "Low";
		else if (deviceQuality == Quality.Medium) selectedQuality = "Medium";
		else if (deviceQuality == Quality.iOSHigh) selectedQuality = "iOSHigh"; // Esteticamente il migliore
		
		var done = false;
		//---------- Setto la qualità grafica --------------
		foreach (string t in QualitySettings.names)
		{
			// The current level is skipped, so an already active selection is not reapplied, and
			// if no name matches, the level stays as it is.
			if(QualitySettings.GetQualityLevel() == Array.IndexOf(QualitySettings.names,t)) continue;
			if(t.Equals(selectedQuality))
			{
				QualitySettings.SetQualityLevel(Array.IndexOf(QualitySettings.names,t), true);
				done = true;
				break;
			}
		}
		
		
		
		Application.LoadLevel("MainMenu");
	}
	
	
	
	public virtual void Main() {
	}
}
