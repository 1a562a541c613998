/*
 * Serializable enum naming three app stores: iOS, Amazon and GooglePlay.
 */
using UnityEngine;

[System.Serializable]
public enum Store
{
	iOS,
	Amazon,
	GooglePlay
}
