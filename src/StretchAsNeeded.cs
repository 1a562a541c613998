/*
 * On phones only, enables the object's UIStretch at a smaller relative size, enlarges the title,
 * and shifts and widens up to three buttons by adjusting their existing anchor offsets once in
 * Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class StretchAsNeeded : MonoBehaviour
{
    public UILabel titleLabel;
    public UIWidget button1;
    public UIWidget button2;
    public UIWidget button3;
    public bool square;

    virtual public void Awake()
    {
        if (Locks.device == Device.iPhone || Locks.device == Device.AndroidPhone)
        {
            // Requires a UIStretch on the same object; square layouts use 0.62 by 0.62 and others
            // 0.635 by 0.8.
            UIStretch stretch = (UIStretch)this.GetComponent(typeof(UIStretch));

            if (square)
                stretch.relativeSize = new Vector2(0.62f, 0.62f);
            else
                stretch.relativeSize = new Vector2(0.635f, 0.8f);

            stretch.enabled = true;

            if (titleLabel != null)
            {
                titleLabel.fontSize = 64;
                titleLabel.bottomAnchor.absolute -= 10;
            }

            // With m at 13, button3's top offset gains 13, and button2's bottom and top gain 13
            // and 26, button1's 26 and 39; n at -5 moves each left edge and right edge outward by
            // 5.
            float m = 13;
            float n = -5;
            if (button3 != null)
            {
                button3.topAnchor.absolute += (int)(m * 1);
                button3.leftAnchor.absolute += (int)n;
                button3.rightAnchor.absolute -= (int)n;
            }
            if (button2 != null)
            {
                button2.bottomAnchor.absolute += (int)(m * 1);
                button2.topAnchor.absolute += (int)(m * 2);
                button2.leftAnchor.absolute += (int)n;
                button2.rightAnchor.absolute -= (int)n;
            }
            if (button1 != null)
            {
                button1.bottomAnchor.absolute += (int)(m * 2);
                button1.topAnchor.absolute += (int)(m * 3);
                button1.leftAnchor.absolute += (int)n;
                button1.rightAnchor.absolute -= (int)n;
            }
        }
    }
}
