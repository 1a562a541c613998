/*
 * Shows one tutorial screen at a time and advances on each touch that ends. It relabels the button
 * with the translated DoneButton term on the last screen and loads MainMenu after it.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
    private int at;
    public GameObject[] screens;
    public UILabel button;
    public bool alwaysTrue = true;

    virtual public void Start()
    {
        at = 0;
        show();
    }

    virtual public void show()
    {
        for (var i = 0; i < screens.Length; i++)
            screens[i].SetActive(at == i);
    }

    virtual public void Update()
    {
        // Every ended touch in a frame advances once, so two fingers lifting together skip a
        // screen.
        foreach (var touch in Input.touches)
            if (touch.phase == TouchPhase.Ended)
                nextPressed();
    }

    virtual public void nextPressed()
    {
        if (++at >= screens.Length)
            Application.LoadLevel("MainMenu");
        else
        {
            if (at == screens.Length - 1)
                button.text = I2.Loc.LocalizationManager.GetTermTranslation("DoneButton", false);
            show();
        }
    }
}
