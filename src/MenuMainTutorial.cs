/*
 * Forwards a Press call to the linked MenuMain's Tutorial method.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuMainTutorial : MonoBehaviour
{
    public MenuMain menuMain;


    public void Press()
    {
        menuMain.Tutorial();
    }


    public void Main()
    {
    }
    public MenuMainTutorial()
    {
    }
}
