using System;
using UnityEngine;

/// <summary>
/// Main menu actions behind the Play, Options and Tutorial buttons.
/// </summary>
[Serializable]
public class MenuMain : MonoBehaviour
{
    /// <summary>
    /// Play starts with the environment choice, which goes on to the plane choice.
    /// </summary>
    public virtual void Play()
    {
        Application.LoadLevel("MenuEnvironment");
    }

    public virtual void Options()
    {
        Application.LoadLevel("MenuOptions");
    }

    public virtual void Tutorial()
    {
        Application.LoadLevel("Tutorial");
    }

    public virtual void Main()
    {
    }
}
