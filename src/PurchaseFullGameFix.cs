/*
 * Splits the exact caption "PURCHASE ALL AIRCRAFT" onto two lines whenever the label is enabled;
 * any other text is left alone.
 */
using System;
using UnityEngine;

[Serializable()]
public class PurchaseFullGameFix : MonoBehaviour {

	public virtual void OnEnable () {
		var label = (UILabel) this.GetComponent(typeof (UILabel));
		print(label.text);
		if (label.text.Equals ("PURCHASE ALL AIRCRAFT"))
			label.text = "PURCHASE\nALL AIRCRAFT";
	}
}
