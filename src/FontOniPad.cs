/*
 * On iPads, sets this object's UILabel to fontSizeOnIpad, which is 18 unless changed in the
 * inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class FontOniPad : MonoBehaviour
{
	public int fontSizeOnIpad;

	public FontOniPad()
	{
		this.fontSizeOnIpad = 18;
	}

	public virtual void Awake()
	{
		if (Locks.device == Device.iPad)
		{
			UILabel label = (UILabel)GetComponent(typeof(UILabel));
			label.fontSize = fontSizeOnIpad;
		}
	}

	public virtual void Main()
	{
	}
}
