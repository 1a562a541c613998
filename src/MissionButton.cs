using System;
using UnityEngine;

/// <summary>
/// One slot of the NGUI mission list.
/// </summary>
[Serializable]
public class MissionButton : MonoBehaviour
{
    /// <summary>
    /// Slot number counted from 1.
    /// </summary>
    public int button;

    /// <summary>
    /// Puts the button back to its normal look, as before it was pressed.
    /// </summary>
    public virtual void UnHighlight()
    {
        UIButton uiButton = (UIButton)GetComponent(typeof(UIButton));
        if (uiButton != null)
            uiButton.state = UIButtonColor.State.Normal;
    }

    public virtual void Main()
    {
    }
}
