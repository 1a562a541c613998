/*
 * In Awake, when the screen aspect ratio is under 1.45, scales the four absolute anchor offsets of
 * the attached UIWidget by iPadFixRatio.
 */
using System;
using UnityEngine;
[Serializable]
public class ShrinkOniPad : MonoBehaviour
{
    [NonSerialized]
    public static float iPadFixRatio = 0.79f;
    public ShrinkOniPad()
    {
    }

    public virtual void Awake()
    {
        // Width is cast to float so the division keeps its fraction; 2048x1536 gives about 1.33
        // and shrinks, 1920x1080 gives about 1.78 and does not.
        float ratio = (float)Screen.width / Screen.height;
        if (!(ratio >= 1.45f))
        {
            UIWidget widget = (UIWidget)gameObject.GetComponent(typeof(UIWidget));
            // The int cast truncates toward zero: 100 becomes 79, and -10 becomes -7.
            widget.topAnchor.absolute = (int)(widget.topAnchor.absolute * ShrinkOniPad.iPadFixRatio);
            widget.bottomAnchor.absolute = (int)(widget.bottomAnchor.absolute * ShrinkOniPad.iPadFixRatio);
            widget.leftAnchor.absolute = (int)(widget.leftAnchor.absolute * ShrinkOniPad.iPadFixRatio);
            widget.rightAnchor.absolute = (int)(widget.rightAnchor.absolute * ShrinkOniPad.iPadFixRatio);
        }
    }

    public virtual void Main()
    {
    }
}
