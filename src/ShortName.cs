/*
 * On its first Update, swaps the UILabel's text for shortName when the trimmed text equals
 * longName; later frames do nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class ShortName : MonoBehaviour
{
    private bool @fixed;
    public string shortName;
    public string longName;
    public ShortName()
    {
        shortName = string.Empty;
        longName = string.Empty;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (!@fixed)
        {
            // Set before the check, so the swap is tried only once, even when the text does not
            // match.
            @fixed = true;
            UILabel label = (UILabel)gameObject.GetComponent(typeof(UILabel));
            if (label.text != null && label.text.Trim().Equals(longName))
                label.text = shortName;
        }
    }

    public virtual void Main()
    {
    }
}
