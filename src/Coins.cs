/*
 * Shows the player's coin total from Locks.coins in a GUIText. Start picks the font size and
 * screen position per device. When a coin background texture is assigned and the screen is small
 * enough, Start hides the background and moves the text to the top-right corner with a "Coins: "
 * prefix. Update rewrites the text only when the total changes. On the main menu, Start
 * deactivates the object and Update leaves the text alone.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class Coins : MonoBehaviour
{
	public int coins;

	public bool mainMenu;

	public GUITexture coinBackgroundTexture;

	public bool backgroundShowing;

	public Coins()
	{
		// -1 differs from any non-negative total, so the first Update writes the text.
		this.coins = -1;
		this.backgroundShowing = true;
	}

	public virtual void Start()
	{
		if (!GetComponent<GUIText>())
		{
			print("Coins needs a GUIText component!");
			this.enabled = false;
			return;
		}
		GetComponent<GUIText>().material.color = Color.black;
		// This is cleared only in a device branch whose screen width is within that branch's
		// limit, and clearing it switches to the corner layout below.
		bool keepBackground = true;
		Vector3 position;
		Vector2 pixelOffset;
		if (Locks.device == Device.iPad)
		{
			GetComponent<GUIText>().fontSize = 36;
			position = GetComponent<GUIText>().transform.position;
			position.x = 0.914f;
			GetComponent<GUIText>().transform.position = position;
			position = GetComponent<GUIText>().transform.position;
			position.y = 0.948f;
			GetComponent<GUIText>().transform.position = position;
			GetComponent<GUIText>().anchor = TextAnchor.LowerLeft;
			// For example, an iPad 1024 px wide drops the background, while one 2048 px wide keeps
			// it.
			if (coinBackgroundTexture && Screen.width <= 1024f)
			{
				keepBackground = false;
			}
		}
		else
		{
			if (Locks.device == Device.iPhone)
			{
				GetComponent<GUIText>().fontSize = 16;
				position = GetComponent<GUIText>().transform.position;
				position.x = 0.904f;
				GetComponent<GUIText>().transform.position = position;
				position = GetComponent<GUIText>().transform.position;
				position.y = 0.958f;
				GetComponent<GUIText>().transform.position = position;
				GetComponent<GUIText>().anchor = TextAnchor.LowerLeft;
				if (coinBackgroundTexture && Screen.width <= 960f)
				{
					keepBackground = false;
					GetComponent<GUIText>().fontSize = 24;
				}
			}
			else
			{
				// Reached only when the device is neither an iPad nor an iPhone, so it covers any
				// remaining Android device.
				if (Locks.os == OS.Android)
				{
					GetComponent<GUIText>().fontSize = 34;
					position = GetComponent<GUIText>().transform.position;
					position.x = 0.904f;
					GetComponent<GUIText>().transform.position = position;
					position = GetComponent<GUIText>().transform.position;
					position.y = 0.952f;
					GetComponent<GUIText>().transform.position = position;
					GetComponent<GUIText>().anchor = TextAnchor.LowerLeft;
					if (coinBackgroundTexture && Screen.width < 1300f)
					{
						GetComponent<GUIText>().fontSize = 36;
						keepBackground = false;
					}
				}
			}
		}
		if (!keepBackground)
		{
			// coinBackgroundTexture is non-null here, since keepBackground is cleared only when it is
			// assigned.
			coinBackgroundTexture.gameObject.SetActive(false);
			GetComponent<GUIText>().fontStyle = FontStyle.Normal;
			// With the anchor at the upper right and a zero position, the pixel offset puts the
			// text 1% in from the top-right screen corner, e.g. at (1267, 713) on a 1280x720
			// screen.
			GetComponent<GUIText>().anchor = TextAnchor.UpperRight;
			position = GetComponent<GUIText>().transform.position;
			position.x = 0f;
			GetComponent<GUIText>().transform.position = position;
			position = GetComponent<GUIText>().transform.position;
			position.y = 0f;
			GetComponent<GUIText>().transform.position = position;
			pixelOffset = GetComponent<GUIText>().pixelOffset;
			pixelOffset.x = Screen.width - Screen.width * 0.01f;
			GetComponent<GUIText>().pixelOffset = pixelOffset;
			pixelOffset = GetComponent<GUIText>().pixelOffset;
			pixelOffset.y = Screen.height - Screen.height * 0.01f;
			GetComponent<GUIText>().pixelOffset = pixelOffset;
			backgroundShowing = false;
		}
		if (mainMenu)
		{
			gameObject.SetActive(false);
		}
	}

	public virtual void Update()
	{
		if (!mainMenu && coins != Locks.coins)
		{
			coins = Locks.coins;
			// With the background showing only the number is written, e.g. "250"; without it the
			// text reads "Coins: 250".
			if (backgroundShowing)
			{
				GetComponent<GUIText>().text = RuntimeServices.op_Addition(string.Empty, coins);
			}
			else
			{
				GetComponent<GUIText>().text = RuntimeServices.op_Addition("Coins: ", coins);
			}
		}
	}

	public virtual void Main()
	{
	}
}
