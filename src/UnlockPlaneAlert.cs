/*
 * Fills an unlock dialog with localized text for a plane, a plane pack, an environment or a
 * location, using the I2 LocalizationManager. The Setup*Text methods each handle one kind of item
 * and share the title, description and button colours. Where a coin cost applies, the unlock
 * button is enabled or greyed by comparing Locks.coins with that cost. OnEnable asks the ad
 * object, via SendMessage and passing this game object, whether an ad is ready. AdIsReady and
 * AdIsNotReady set the ad button and its colours.
 */
using UnityEngine;

[System.Serializable]
public class UnlockPlaneAlert : MonoBehaviour
{
	public UILabel description;
	public UILabel title;
	public UIButton unlockButton;
	public UILabel unlockLabel;
	public UILabel purchasePackLabel;
	public Color labelEnabledColor;
	public Color labelDisabledColor;

	public GameObject purchaseFullGame;
	public UILabel purchaseFullGameLabel;

	public GameObject ad;
	public UIButton adButton;
	public UILabel adLabel;
	public UITexture adGraphic;

	/// <summary>
	/// Becomes true the first time the Amazon Underground layout shifts the unlock and cancel
	/// widgets, so the squishDist shift is applied at most once per instance.
	/// </summary>
	public bool squished = false;
	public float squishDist = 0;
	public UIWidget unlockWidget;
	public UIWidget cancelWidget;

	public void OnEnable()
	{
		// The ad query is sent only when both the ad button and the ad object are assigned.
		if (adButton != null && ad != null)
			ad.SendMessage("IsAdReady", gameObject);
	}

	public void AdIsReady()
	{
		// All three ad widgets must be assigned. If any is missing, nothing changes.
		if (adButton != null && adLabel != null && adGraphic != null)
		{
			adButton.isEnabled = true;
			adLabel.color = labelEnabledColor;
			adGraphic.color = labelEnabledColor;
		}
	}

	public void AdIsNotReady()
	{
		if (adButton != null && adLabel != null && adGraphic != null)
		{
			adButton.isEnabled = false;
			adLabel.color = labelDisabledColor;
			adGraphic.color = labelDisabledColor;
		}
	}

	/// <summary>
	/// The description depends on the lock type, the Amazon Underground flag and the plane index,
	/// and the first matching branch wins. Indices 3 to 8 have their own terms. planeIndex -1
	/// stands for no particular plane: the generic purchase text, and the pack label is left as it
	/// is.
	/// </summary>
	public void SetupPlaneText(int planeIndex)
	{
		// The name is fetched first because a null name selects the generic purchase texts below
		// and the generic title later on.
		string unlockPlaneName = Locks.GetPlaneName(planeIndex);
		// Facebook and YouTube locks get a fixed text with no cost, before any index or
		// Underground check.
		if (Locks.GetLockType(planeIndex) == LockType.Facebook)
			description.text = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneFacebook");
		else if (Locks.GetLockType(planeIndex) == LockType.YouTube)
			description.text = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneYouTube");
		else
		{
			string desc = null;
			// Under Amazon Underground the full-game purchase is hidden and every index uses
			// Underground wording with the coin cost.
			if (Locks.amazonUnderground)
			{
				if (purchaseFullGame != null)
					purchaseFullGame.SetActive(false);
				// Unlock anchors move by -squishDist and cancel anchors by +squishDist, truncated
				// to int. For example, absolute 100 with squishDist 12.7 becomes (int)87.3 = 87.
				if (!squished)
				{
					squished = true;
					if (unlockWidget != null)
						unlockWidget.topAnchor.absolute = (int)(unlockWidget.topAnchor.absolute - squishDist);
					if (unlockWidget != null)
						unlockWidget.bottomAnchor.absolute = (int)(unlockWidget.bottomAnchor.absolute - squishDist);
					if (cancelWidget != null)
						cancelWidget.topAnchor.absolute = (int)(cancelWidget.topAnchor.absolute + squishDist);
					if (cancelWidget != null)
						cancelWidget.bottomAnchor.absolute = (int)(cancelWidget.bottomAnchor.absolute + squishDist);
				}

				if (planeIndex == 3)
				{
					desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneB17AmazonUnderground");
					description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
				}
				else if (planeIndex == 4)
				{
					desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneAF1AmazonUnderground");
					description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
				}
				else if (planeIndex == 5)
				{
					desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneZeppelinAmazonUnderground");
					description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
				}
				else if (planeIndex == 6)
				{
					desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneConcordeAmazonUnderground");
					description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
				}
				else if (planeIndex == 7)
				{
					desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneSR71AmazonUnderground");
					description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
				}
				else if (planeIndex == 8)
				{
					desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneGalaxyAmazonUnderground");
					description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
				}
				else
				{
					// Any index other than 3 to 8 reaches this generic Underground text.
					desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockGenericAmazonUnderground");
					description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
				}
			}
			else if (planeIndex == 3)
			{
				// Outside Underground, indices 3 to 8 get their own terms, with the formatted coin
				// cost as {0}.
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneB17");
				description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
			}
			else if (planeIndex == 4)
			{
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneAF1");
				description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
			}
			else if (planeIndex == 5)
			{
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneZeppelin");
				description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
			}
			else if (planeIndex == 6)
			{
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneConcorde");
				description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
			}
			else if (planeIndex == 7)
			{
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneSR71");
				description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
			}
			else if (planeIndex == 8)
			{
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneGalaxy");
				description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
			}
			else if (Locks.GetLockType(planeIndex) == LockType.Normal)
			{
				// Other Normal locks get the generic coin text.
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockGeneric");
				description.text = string.Format(desc, Locks.FormatPoints(Locks.planeCoinCost[planeIndex]));
			}
			else if (unlockPlaneName == null)
				if (planeIndex == -1 || Locks.GetFullGamePrice() == null || Locks.GetPlanePrice(planeIndex) == null)
					description.text = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockGenericWithPurchase");
				else
				{
					// With both prices known, the generic text takes the plane price as {0} and
					// the full-game price as {1}.
					desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockGenericWithPurchaseWithPrices");
					description.text = string.Format(desc, Locks.GetPlanePrice(planeIndex), Locks.GetFullGamePrice());
				}
			else if (planeIndex == -1 || Locks.GetFullGamePrice() == null || Locks.GetPlanePrice(planeIndex) == null)
			{
				// For index -1 or a missing price, the text names only the plane.
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneWithPurchase");
				description.text = string.Format(desc, Locks.GetPlaneName(planeIndex));
			}
			else
			{
				// The plane name, plane price and full-game price fill {0}, {1} and {2}.
				desc = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneWithPurchaseWithPrices");
				description.text = string.Format(desc, Locks.GetPlaneName(planeIndex), Locks.GetPlanePrice(planeIndex), Locks.GetFullGamePrice());
			}
		}
		// A named title gets a line break on each side of {0}. A term reading "Unlock {0}" becomes
		// "Unlock\n{0}" before the name is inserted.
		if (unlockPlaneName == null)
			title.text = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAircraftTitle");
		else
			title.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockAirplaneTitle").Replace(" {0}", "\n{0}").Replace("{0} ", "{0}\n"), unlockPlaneName);
		// Only Normal locks are greyed for lack of coins; every other lock type keeps the button
		// enabled. For example, coins 400 against a cost of 500 disables it.
		if (unlockButton != null)
			if (Locks.GetLockType(planeIndex) == LockType.Normal && Locks.coins < Locks.planeCoinCost[planeIndex])
			{
				unlockButton.isEnabled = false;
				unlockLabel.color = labelDisabledColor;
			}
			else
			{
				unlockButton.isEnabled = true;
				unlockLabel.color = labelEnabledColor;
			}
		string labelCount = I2.Loc.LocalizationManager.GetTermTranslation("PurchasePlanePackWithNumber");
		// For index -1 the pack label keeps whatever text it had.
		if (purchasePackLabel != null && planeIndex != -1)
			purchasePackLabel.text = string.Format(labelCount, Locks.planePack[planeIndex]);
		// The break is added only when the translation contains exactly this English text; other
		// languages pass through unchanged.
		purchaseFullGameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("PurchaseFullGameButton").Replace("PURCHASE ALL AIRCRAFT", "PURCHASE\nALL AIRCRAFT");
	}

	public void SetupPackText(int packIndex)
	{
		// Indices outside 0 to 4 leave the title as it was. Series 4 and 5 get a break only in the
		// English wording.
		if (packIndex == 0)
			title.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("PurchasePassengerPlanePack"));
		else if (packIndex == 1)
			title.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("PurchaseCargoPlanePack"));
		else if (packIndex == 2)
			title.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("PurchaseMilitaryPlanePack"));
		else if (packIndex == 3)
			title.text = I2.Loc.LocalizationManager.GetTermTranslation("PurchasePlanePack4").Replace("Purchase Series 4", "Purchase\nSeries 4");
		else if (packIndex == 4)
			title.text = I2.Loc.LocalizationManager.GetTermTranslation("PurchasePlanePack5").Replace("Purchase Series 5", "Purchase\nSeries 5");

		// Index -1 or any missing price falls back to the text without prices. Otherwise the pack
		// price is {0} and the full-game price {1}.
		if (packIndex == -1 || Locks.GetFullGamePrice() == null || Locks.GetPackPrice(packIndex) == null)
			description.text = I2.Loc.LocalizationManager.GetTermTranslation("PurchasePlanePackDesc");
		else
			description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("PurchasePlanePackWithPricesDesc"), Locks.GetPackPrice(packIndex), Locks.GetFullGamePrice());

		purchaseFullGameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("PurchaseFullGameButton").Replace("PURCHASE ALL AIRCRAFT", "PURCHASE\nALL AIRCRAFT");
	}

	/// <summary>
	/// envName must be lowercase for the matches below. With envIndex -1 the price stays null and
	/// the coin cost is read at index 0, which is free.
	/// </summary>
	public void SetupEnvironmentText(int envIndex, string envName)
	{
		// A null price selects the coin-only wording for each environment.
		string environmentPrice = null;
		if (envIndex != -1)
			environmentPrice = Locks.GetEnvironmentPrice(envIndex);
		else
			envIndex = 0;
		// An unmatched name leaves the description unchanged, but the title and button are still
		// updated.
		if (envName.Equals("dusk"))
			if (environmentPrice == null)
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentDusk"), Locks.FormatPoints(Locks.envCoinCost[envIndex]));
			else
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentDuskWithPrice"), Locks.FormatPoints(Locks.envCoinCost[envIndex]), environmentPrice);
		else if (envName.Equals("wind"))
			if (environmentPrice == null)
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentWind"), Locks.FormatPoints(Locks.envCoinCost[envIndex]));
			else
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentWindWithPrice"), Locks.FormatPoints(Locks.envCoinCost[envIndex]), environmentPrice);
		else if (envName.Equals("night"))
			if (environmentPrice == null)
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentNight"), Locks.FormatPoints(Locks.envCoinCost[envIndex]));
			else
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentNightWithPrice"), Locks.FormatPoints(Locks.envCoinCost[envIndex]), environmentPrice);
		else if (envName.Equals("fog"))
			if (environmentPrice == null)
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentFog"), Locks.FormatPoints(Locks.envCoinCost[envIndex]));
			else
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentFogWithPrice"), Locks.FormatPoints(Locks.envCoinCost[envIndex]), environmentPrice);
		else if (envName.Equals("storm"))
			if (environmentPrice == null)
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentStorm"), Locks.FormatPoints(Locks.envCoinCost[envIndex]));
			else
				description.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockEnvironmentStormWithPrice"), Locks.FormatPoints(Locks.envCoinCost[envIndex]), environmentPrice);
		// The first letter is capitalised to build the term, so "dusk" gives
		// DialogUnlockAirplaneTitleDusk. envName needs at least one character for Substring.
		string termName = "DialogUnlockAirplaneTitle" + envName.Substring(0, 1).ToUpper() + envName.Substring(1);
		termName = I2.Loc.LocalizationManager.GetTermTranslation(termName);
		// Backslashes are stripped from the translated title.
		termName = termName.Replace(@"\", string.Empty);
		title.text = termName;
		// The button is greyed when coins fall below this environment's cost, or below index 0's
		// cost when envIndex was -1.
		if (Locks.coins < Locks.envCoinCost[envIndex])
		{
			unlockButton.isEnabled = false;
			unlockLabel.color = labelDisabledColor;
		}
		else
		{
			unlockButton.isEnabled = true;
			unlockLabel.color = labelEnabledColor;
		}
	}

	public void SetupLocationText(int locIndex, string locName)
	{
		string locationText;
		// With locIndex -1 the coin cost, here and for the button, is read at index 0, which is free.
		if (locIndex == -1 || Locks.GetLocationPrice(locIndex) == null)
		{
			locationText = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockMap");
			// Here the coin cost is {0}; the other branch adds the real price as {1}.
			description.text = string.Format(locationText, Locks.FormatPoints(Locks.locCoinCost[locIndex == -1 ? 0 : locIndex]));
		}
		else
		{
			locationText = I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockMapWithPrice");
			description.text = string.Format(locationText, Locks.FormatPoints(Locks.locCoinCost[locIndex]), Locks.GetLocationPrice(locIndex));
		}
		// A name such as "sanfrancisco" yields MapSanfrancisco, which is then replaced with the
		// term's spelling MapSanFrancisco.
		string mapTerm = "Map" + locName.Substring(0, 1).ToUpper() + locName.Substring(1);
		if (mapTerm.Equals("MapSanfrancisco"))
			mapTerm = "MapSanFrancisco";
		title.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("DialogUnlockMapTitle"), I2.Loc.LocalizationManager.GetTermTranslation(mapTerm));
		// Backslashes are removed, and an English "Unlock " prefix is followed by a line break.
		title.text = title.text.Replace(@"\", string.Empty);
		title.text = title.text.Replace("Unlock ", "Unlock\n");
		if (Locks.coins < Locks.locCoinCost[locIndex == -1 ? 0 : locIndex])
		{
			unlockButton.isEnabled = false;
			unlockLabel.color = labelDisabledColor;
		}
		else
		{
			unlockButton.isEnabled = true;
			unlockLabel.color = labelEnabledColor;
		}
	}

	public void Main()
	{
	}

}
