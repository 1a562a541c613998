/*
 * Five quality levels ordered Lowest to iOSHigh, with separate high tiers per platform.
 */
using UnityEngine;

[System.Serializable]
public enum Quality
{
	Lowest,
	Low,
	Medium,
	AndroidHigh,
	iOSHigh
}
