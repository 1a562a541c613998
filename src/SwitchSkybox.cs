/*
 * Shows the active skybox's name in this object's GUIText every frame and, while input is allowed,
 * asks settings to switch skybox when a touch ends on that text.
 */
using System;
using UnityEngine;

[Serializable]
public class SwitchSkybox : MonoBehaviour
{
    public Settings settings;

    bool alwaysTrue = true;

    virtual public void Start()
    {
    }

    virtual public void Update()
    {
        this.GetComponent<GUIText>().text = RenderSettings.skybox.name;

        Vector2 pos = new Vector2();

        // The label is updated before this check.
        if (!settings.inputOK) return;

        foreach (Touch touch in Input.touches)
        {
            pos = touch.position;

            if (touch.phase == TouchPhase.Ended)
            {
                if (this.GetComponent<GUIText>().HitTest(pos))
                    settings.SwitchSkybox();
            }
        }
    }
}
