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
        float _ratio;
        _ratio = (float)Screen.width;
        _ratio = _ratio / (float)Screen.height;
        // Aspect below 1.45 counts as a squarer screen: 1024x768 gives 1.33 and is shrunk.
        if (!(_ratio >= 1.45f))
        {
            UIWidget _tmp;
            _tmp = (UIWidget)gameObject.GetComponent(typeof(UIWidget));
            // The int cast truncates toward zero, so an offset of 10 becomes 7 (7.9) and -10
            // becomes -7.
            _tmp.topAnchor.absolute = (int)(_tmp.topAnchor.absolute * ShrinkOniPad.iPadFixRatio);
            _tmp.bottomAnchor.absolute = (int)(_tmp.bottomAnchor.absolute * ShrinkOniPad.iPadFixRatio);
            _tmp.leftAnchor.absolute = (int)(_tmp.leftAnchor.absolute * ShrinkOniPad.iPadFixRatio);
            _tmp.rightAnchor.absolute = (int)(_tmp.rightAnchor.absolute * ShrinkOniPad.iPadFixRatio);
        }
    }

    public virtual void Main()
    {
    }
}
