/*
 * Eight serializable environment settings, from Day and Dusk through Fog to Blizzard.
 */
using UnityEngine;

[System.Serializable]
public enum Env
{
	Day,
	Dusk,
	Wind,
	Fog,
	Night,
	Storm,
	Snow,
	Blizzard
}
