/*
 * Forwards a Press call to the linked MenuMain's Play method.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuMainPlay : MonoBehaviour
{
    public MenuMain menuMain;


    public void Press()
    {
        menuMain.Play();
    }


    public void Main()
    {
    }
    public MenuMainPlay()
    {
    }
}
