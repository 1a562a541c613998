/*
 * Sets the purchase button caption when it appears, choosing between the localized generic term
 * and a priced English caption.
 */
using System;
using I2.Loc;
using UnityEngine;

[Serializable()]
public class PurchaseButton : MonoBehaviour {

	public AlertParent alertParent;
	public UILabel label;

	public virtual void OnEnable () {
		label = (UILabel) this.GetComponent(typeof (UILabel));
		var language = Locks.currentLanguage();
		// The generic term is used for packs (planeIndex -1) and for any nonblank language not
		// starting with English; otherwise the price is shown.
		if (alertParent.planeIndex == -1 || (language != null && language.Trim().Length != 0 && !language.StartsWith("English"))) {
			label.text = LocalizationManager.GetTermTranslation("PurchaseNowButton", false);
		}
		else{
			String planePrice = Locks.GetPlanePrice(alertParent.planeIndex);
			label.text = "PURCHASE " + planePrice;
		}
	}

}
