/*
 * Serializable enum naming four device kinds: iPhone, iPad, Android tablet and phone.
 */
using UnityEngine;

[System.Serializable]
public enum Device
{
	iPhone,
	iPad,
	AndroidTablet,
	AndroidPhone
}
