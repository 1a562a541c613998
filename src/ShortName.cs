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

    /// <summary>
    /// Runs only on the first frame, so later text changes are not shortened.
    /// </summary>
    public virtual void Update()
    {
        if (!@fixed)
        {
            @fixed = true;
            UILabel _label = (UILabel)gameObject.GetComponent(typeof(UILabel));
            // Only a label whose trimmed text exactly equals longName is replaced.
            if (_label.text != null && _label.text.Trim().Equals(longName))
                _label.text = shortName;
        }
    }

    public virtual void Main()
    {
    }
}
