/*
 * Runs the options screen. Start sizes the buttons and option images in proportion to the screen
 * and shows the image that matches each setting, and Update turns finished touches on the buttons
 * into setting changes. Each setting is held in a pref string field that Main fills from
 * PlayerPrefs, and Start gives empty fields a default before choosing which images to show. All
 * images of one group share a rectangle, so the current value is shown by enabling that group's
 * matching image and disabling the others. A tap on a setting button moves to the next value,
 * writes it to PlayerPrefs and updates the field, and the Done button saves and loads the MainMenu
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuOptions : MonoBehaviour
{
    public GUITexture background;
    /// <summary>
    /// Update hit-tests these buttons against each ended touch; the four setting buttons form the
    /// left column and Done sits to the right on the bottom row.
    /// </summary>
    public GUITexture buttonDifficulty;
    public GUITexture buttonJoystick;
    public GUITexture buttonHelps;
    public GUITexture buttonSound;
    public GUITexture buttonDone;
    public GUITexture menuLogo;
    /// <summary>
    /// Images for each selectable value; only the one for the current value of its group is
    /// enabled.
    /// </summary>
    public GUITexture optionEasy;
    public GUITexture optionHard;
    public GUITexture optionHelpsOn;
    public GUITexture optionJoystickNormal;
    public GUITexture optionJoystickReversed;
    public GUITexture optionAccelerometerHigh;
    public GUITexture optionAccelerometerLow;
    public GUITexture optionNormal;
    public GUITexture optionHelpsOff;
    public GUITexture optionSoundOn;
    public GUITexture optionSoundOff;
    /// <summary>
    /// Current value of each setting, stored in PlayerPrefs under optiondifficulty, optionjoystick,
    /// optionhelps and optionsound; Update picks the next value from these, so they must match what
    /// is shown.
    /// </summary>
    public string prefOptionDifficulty;
    public string prefOptionJoystick;
    public string prefOptionHelps;
    public string prefOptionSound;
    private bool alwaysTrue;


    public MenuOptions()
    {
        alwaysTrue = true;
    }


    public virtual void Start()
    {
        // unit is a tenth of the average of screen width and height, e.g. 1280x720 gives
        // (1280+720)/2*0.1 = 100, so a 3x1 button is 300x100 pixels.
        float unit = 1;
        unit = Screen.height + Screen.width;
        unit /= 2;
        unit *= 0.1f;
        // Rows sit at 56%, 42%, 28% and 14% of the height, 14% apart, for joystick, difficulty,
        // helps and sound; at 720 pixels high that is 403.2, 302.4, 201.6 and 100.8.
        background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        buttonJoystick.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.56f, unit * 3, unit * 1);
        buttonDifficulty.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.42f, unit * 3, unit * 1);
        buttonHelps.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.28f, unit * 3, unit * 1);
        buttonSound.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.14f, unit * 3, unit * 1);
        // Done shares the sound row's height but sits at 60% of the width, right of the option
        // column.
        buttonDone.pixelInset = new Rect(Screen.width * 0.6f, Screen.height * 0.14f, unit * 3, unit * 1);
        // The logo is twice a button's width and 1.4 units tall, above all rows at 70% of the
        // height.
        menuLogo.pixelInset = new Rect(Screen.width * 0.1f, Screen.height * 0.7f, unit * 6, unit * 1.4f);
        // Option images start at 32% of the width on their button's row; images of one group get
        // identical rectangles, so they stack and only the enabled one is visible.
        optionEasy.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, unit * 3, unit * 1);
        optionNormal.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, unit * 3, unit * 1);
        optionHard.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, unit * 3, unit * 1);
        optionJoystickNormal.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, unit * 3, unit * 1);
        optionJoystickReversed.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, unit * 3, unit * 1);
        optionAccelerometerLow.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, unit * 3, unit * 1);
        optionAccelerometerHigh.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, unit * 3, unit * 1);
        optionHelpsOn.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.28f, unit * 3, unit * 1);
        optionHelpsOff.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.28f, unit * 3, unit * 1);
        optionSoundOn.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.14f, unit * 3, unit * 1);
        optionSoundOff.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.14f, unit * 3, unit * 1);
        // Empty fields fall back to defaults: difficulty and joystick become normal, helps and
        // sound become on.
        if (prefOptionDifficulty == String.Empty)
        {
            prefOptionDifficulty = "normal";
        }
        if (prefOptionJoystick == String.Empty)
        {
            prefOptionJoystick = "normal";
        }
        if (prefOptionHelps == String.Empty)
        {
            prefOptionHelps = "on";
        }
        if (prefOptionSound == String.Empty)
        {
            prefOptionSound = "on";
        }
        // Each group is handled by separate ifs; a value matching none of them leaves that group's
        // images in whatever enabled state they already had.
        if (prefOptionDifficulty == "normal")
        {
            optionNormal.enabled = true;
            optionEasy.enabled = false;
            optionHard.enabled = false;
        }
        if (prefOptionDifficulty == "easy")
        {
            optionNormal.enabled = false;
            optionEasy.enabled = true;
            optionHard.enabled = false;
        }
        if (prefOptionDifficulty == "hard")
        {
            optionNormal.enabled = false;
            optionEasy.enabled = false;
            optionHard.enabled = true;
        }
        // The four joystick values are normal, reversed, accelerometerlow and accelerometerhigh,
        // the same strings Update cycles through and stores.
        if (prefOptionJoystick == "normal")
        {
            optionJoystickNormal.enabled = true;
            optionJoystickReversed.enabled = false;
            optionAccelerometerLow.enabled = false;
            optionAccelerometerHigh.enabled = false;
        }
        if (prefOptionJoystick == "reversed")
        {
            optionJoystickNormal.enabled = false;
            optionJoystickReversed.enabled = true;
            optionAccelerometerLow.enabled = false;
            optionAccelerometerHigh.enabled = false;
        }
        if (prefOptionJoystick == "accelerometerlow")
        {
            optionJoystickNormal.enabled = false;
            optionJoystickReversed.enabled = false;
            optionAccelerometerLow.enabled = true;
            optionAccelerometerHigh.enabled = false;
        }
        if (prefOptionJoystick == "accelerometerhigh")
        {
            optionJoystickNormal.enabled = false;
            optionJoystickReversed.enabled = false;
            optionAccelerometerLow.enabled = false;
            optionAccelerometerHigh.enabled = true;
        }
        // Helps and sound each recognize only on and off.
        if (prefOptionHelps == "on")
        {
            optionHelpsOn.enabled = true;
            optionHelpsOff.enabled = false;
        }
        if (prefOptionHelps == "off")
        {
            optionHelpsOn.enabled = false;
            optionHelpsOff.enabled = true;
        }
        if (prefOptionSound == "on")
        {
            optionSoundOn.enabled = true;
            optionSoundOff.enabled = false;
        }
        if (prefOptionSound == "off")
        {
            optionSoundOn.enabled = false;
            optionSoundOff.enabled = true;
        }
    }


    /// <summary>
    /// Checks every touch each frame but acts only on touches in the Ended phase, so a button
    /// responds when the finger lifts; several touches ending in one frame are each handled, so two
    /// on one button advance it twice.
    /// </summary>
    public virtual void Update()
    {
        {
            foreach (Touch touch in Input.touches)
            {
                Vector2 touchPosition = touch.position;
                if (touch.phase == TouchPhase.Ended)
                {
                    // Save writes all pending PlayerPrefs changes to disk before the MainMenu
                    // scene is loaded; the setting changes below only call SetString or SetInt.
                    if (buttonDone.HitTest(touchPosition))
                    {
                        PlayerPrefs.Save();
                        Application.LoadLevel("MainMenu");
                    }
                    // Joystick cycles normal, reversed, accelerometerlow, accelerometerhigh and
                    // back to normal. The else nesting matters: with separate ifs, the value just
                    // written would match the next test and advance again within the same tap.
                    if (buttonJoystick.HitTest(touchPosition))
                    {
                        if (prefOptionJoystick == "normal")
                        {
                            optionJoystickReversed.enabled = true;
                            optionJoystickNormal.enabled = false;
                            optionAccelerometerLow.enabled = false;
                            optionAccelerometerHigh.enabled = false;
                            // Writing both PlayerPrefs and the field keeps the stored value and
                            // the next tap's starting point in step.
                            PlayerPrefs.SetString("optionjoystick", "reversed");
                            prefOptionJoystick = "reversed";
                        }
                        else
                        {
                            if (prefOptionJoystick == "reversed")
                            {
                                optionJoystickReversed.enabled = false;
                                optionJoystickNormal.enabled = false;
                                optionAccelerometerLow.enabled = true;
                                optionAccelerometerHigh.enabled = false;
                                PlayerPrefs.SetString("optionjoystick", "accelerometerlow");
                                prefOptionJoystick = "accelerometerlow";
                            }
                            else
                            {
                                if (prefOptionJoystick == "accelerometerlow")
                                {
                                    optionJoystickReversed.enabled = false;
                                    optionJoystickNormal.enabled = false;
                                    optionAccelerometerLow.enabled = false;
                                    optionAccelerometerHigh.enabled = true;
                                    PlayerPrefs.SetString("optionjoystick", "accelerometerhigh");
                                    prefOptionJoystick = "accelerometerhigh";
                                }
                                else
                                {
                                    // A value outside the four known strings matches no branch, so
                                    // the tap changes nothing.
                                    if (prefOptionJoystick == "accelerometerhigh")
                                    {
                                        optionJoystickReversed.enabled = false;
                                        optionJoystickNormal.enabled = true;
                                        optionAccelerometerLow.enabled = false;
                                        optionAccelerometerHigh.enabled = false;
                                        PlayerPrefs.SetString("optionjoystick", "normal");
                                        prefOptionJoystick = "normal";
                                    }
                                }
                            }
                        }
                    }
                    // Difficulty cycles normal, hard, easy, then normal again; from normal, three
                    // taps give hard, easy, normal.
                    if (buttonDifficulty.HitTest(touchPosition))
                    {
                        if (prefOptionDifficulty == "normal")
                        {
                            optionNormal.enabled = false;
                            optionEasy.enabled = false;
                            optionHard.enabled = true;
                            PlayerPrefs.SetString("optiondifficulty", "hard");
                            prefOptionDifficulty = "hard";
                        }
                        else
                        {
                            if (prefOptionDifficulty == "hard")
                            {
                                optionNormal.enabled = false;
                                optionEasy.enabled = true;
                                optionHard.enabled = false;
                                PlayerPrefs.SetString("optiondifficulty", "easy");
                                prefOptionDifficulty = "easy";
                            }
                            else
                            {
                                if (prefOptionDifficulty == "easy")
                                {
                                    optionNormal.enabled = true;
                                    optionEasy.enabled = false;
                                    optionHard.enabled = false;
                                    PlayerPrefs.SetString("optiondifficulty", "normal");
                                    prefOptionDifficulty = "normal";
                                }
                            }
                        }
                    }
                    // Helps toggles between on and off; any other value ignores the tap.
                    if (buttonHelps.HitTest(touchPosition))
                    {
                        if (prefOptionHelps == "on")
                        {
                            optionHelpsOn.enabled = false;
                            optionHelpsOff.enabled = true;
                            PlayerPrefs.SetString("optionhelps", "off");
                            prefOptionHelps = "off";
                        }
                        else
                        {
                            if (prefOptionHelps == "off")
                            {
                                // Turning helps back on also rewrites the tip keys, setting the
                                // three tips_show flags to true and tips_successfulLandings to 0;
                                // turning it off leaves them untouched.
                                optionHelpsOn.enabled = true;
                                optionHelpsOff.enabled = false;
                                PlayerPrefs.SetString("optionhelps", "on");
                                PlayerPrefs.SetString("tips_showAccel", "true");
                                PlayerPrefs.SetString("tips_showTakeoff", "true");
                                PlayerPrefs.SetString("tips_showDestinationDir", "true");
                                PlayerPrefs.SetInt("tips_successfulLandings", 0);
                                prefOptionHelps = "on";
                            }
                        }
                    }
                    // Sound toggles between on and off in the same way, updating its images,
                    // PlayerPrefs key and field together.
                    if (buttonSound.HitTest(touchPosition))
                    {
                        if (prefOptionSound == "on")
                        {
                            optionSoundOn.enabled = false;
                            optionSoundOff.enabled = true;
                            PlayerPrefs.SetString("optionsound", "off");
                            prefOptionSound = "off";
                        }
                        else
                        {
                            if (prefOptionSound == "off")
                            {
                                optionSoundOn.enabled = true;
                                optionSoundOff.enabled = false;
                                PlayerPrefs.SetString("optionsound", "on");
                                prefOptionSound = "on";
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Reads the four settings from PlayerPrefs into the pref fields; a key that was never set
    /// gives an empty string, which is the case Start replaces with a default.
    /// </summary>
    public void Main()
    {
        prefOptionDifficulty = PlayerPrefs.GetString("optiondifficulty");
        prefOptionJoystick = PlayerPrefs.GetString("optionjoystick");
        prefOptionHelps = PlayerPrefs.GetString("optionhelps");
        prefOptionSound = PlayerPrefs.GetString("optionsound");
    }
}
