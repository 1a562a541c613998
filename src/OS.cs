/*
 * Serializable enum naming two operating systems, iOS and Android.
 */
using UnityEngine;

[System.Serializable]
public enum OS
{
	iOS,
	Android
}
