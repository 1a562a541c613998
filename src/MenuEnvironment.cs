/*
 * Lays out a full-screen environment menu of six GUITexture buttons and a coin panel, sizing
 * everything from the screen dimensions, then sends each button a Setup message. enableButtons
 * switches input on or off for every button's EnvironmentSelect and HighlightButton components,
 * and clears the highlight when switching it back on. Start assigns every inset before sending any
 * message, so the buttons' Setup handlers run against their final rects.
 */
using UnityEngine;

[System.Serializable]
public class MenuEnvironment : MonoBehaviour
{
    public GUITexture background;

    public GUITexture buttonDay;

    public GUITexture buttonDusk;

    public GUITexture buttonNight;

    public GUITexture buttonFog;

    public GUITexture buttonStorm;

    public GUITexture buttonWind;

    public GUITexture backgroundCoin;

    private bool alwaysTrue;

    public MenuEnvironment()
    {
        alwaysTrue = true;
    }

    public virtual void Start()
    {
        // t is a size unit equal to 10% of the mean of screen width and height; at 1920x1080 that
        // gives (3000 / 2) * 0.1 = 150, so each button is 375 px square.
        float t = 1;
        t = (Screen.height + Screen.width);
        t /= 2;
        t*= 0.1f;

        //background
        background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        //environment selection buttons
        buttonDay.pixelInset = new Rect((Screen.width * 0.07f), (Screen.height * 0.52f), (t * 2.5f), (t * 2.5f));
        buttonDusk.pixelInset = new Rect((Screen.width * 0.36f), (Screen.height * 0.52f), (t * 2.5f), (t * 2.5f));
        buttonWind.pixelInset = new Rect((Screen.width * 0.65f), (Screen.height * 0.52f), (t * 2.5f), (t * 2.5f));

        // Both rows of three buttons use columns at 7%, 36% and 65% of the width; this lower row
        // sits at 10% of the height and the upper row at 52%.
        buttonNight.pixelInset = new Rect((Screen.width * 0.07f), (Screen.height * 0.10f), (t * 2.5f), (t * 2.5f));
        buttonFog.pixelInset = new Rect((Screen.width * 0.36f), (Screen.height * 0.10f), (t * 2.5f), (t * 2.5f));
        buttonStorm.pixelInset = new Rect((Screen.width * 0.65f), (Screen.height * 0.10f), (t * 2.5f), (t * 2.5f));

        //coinsamount
        backgroundCoin.pixelInset = new Rect((Screen.width * 0.82f), (Screen.height * 0.93f), (t * 2.5f), ((t * 2.5f) * 0.25f));

        // SendMessage by default logs an error if no component on the button handles Setup.
        buttonDay.SendMessage("Setup");
        buttonDusk.SendMessage("Setup");
        buttonWind.SendMessage("Setup");
        buttonNight.SendMessage("Setup");
        buttonFog.SendMessage("Setup");
        buttonStorm.SendMessage("Setup");
    }

    /// <summary>
    /// Each button must carry both an EnvironmentSelect and a HighlightButton component; if one is
    /// missing, the cast yields null and the next access throws. Enabling also clears the
    /// highlight's selected flag, while disabling leaves that flag as it is.
    /// </summary>
    public virtual void enableButtons(bool enable)
    { //locker buttons
        EnvironmentSelect es = null;
        HighlightButton hb = null;

        es = (EnvironmentSelect)buttonDay.GetComponent("EnvironmentSelect");
        hb = (HighlightButton)buttonDay.GetComponent("HighlightButton");
        if (enable) hb.selected = false;
        es.SetAcceptInput(enable);
        hb.acceptInput = enable;

        es = (EnvironmentSelect)buttonDusk.GetComponent("EnvironmentSelect");
        hb.acceptInput = enable;
        hb = (HighlightButton)buttonDusk.GetComponent("HighlightButton");
        if (enable) hb.selected = false;
        es.SetAcceptInput(enable);
        hb.acceptInput = enable;

        es = (EnvironmentSelect)buttonWind.GetComponent("EnvironmentSelect");
        hb = (HighlightButton)buttonWind.GetComponent("HighlightButton");
        if (enable) hb.selected = false;
        es.SetAcceptInput(enable);
        hb.acceptInput = enable;

        es = (EnvironmentSelect)buttonNight.GetComponent("EnvironmentSelect");
        hb = (HighlightButton)buttonNight.GetComponent("HighlightButton");
        if (enable) hb.selected = false;
        es.SetAcceptInput(enable);
        hb.acceptInput = enable;

        es = (EnvironmentSelect)buttonFog.GetComponent("EnvironmentSelect");
        hb = (HighlightButton)buttonFog.GetComponent("HighlightButton");
        if (enable) hb.selected = false;
        es.SetAcceptInput(enable);
        hb.acceptInput = enable;

        es = (EnvironmentSelect)buttonStorm.GetComponent("EnvironmentSelect");
        hb = (HighlightButton)buttonStorm.GetComponent("HighlightButton");
        if (enable) hb.selected = false;
        es.SetAcceptInput(enable);
        hb.acceptInput = enable;



    }

    public virtual void Main()
    {
    }
}
