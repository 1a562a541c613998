/*
 * Serializable lock kinds: Unlocked, Normal, InApp, YouTube, Rate and Facebook.
 */
using UnityEngine;

[System.Serializable]
public enum LockType
{
	Unlocked,
	Normal,
	InApp,
	YouTube,
	Rate,
	Facebook
}
