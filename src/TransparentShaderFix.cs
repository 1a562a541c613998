/*
 * At start, replaces this renderer's material shader with Mobile/Diffuse when the stored
 * environment option is fog, night, storm, snow or blizzard.
 */
using System;
using UnityEngine;

[Serializable]
public class TransparentShaderFix : MonoBehaviour
{
    virtual public void Start()
    {
        bool enable = false;

        // The option defaults to day, which, like any unlisted value, keeps the current shader.
        String settings = PlayerPrefs.GetString("optionenvironment", "day");

        if (settings.Equals("fog"))
            enable = true;
        else
            if (settings.Equals("night"))
            enable = true;
        else
            if (settings.Equals("storm"))
            enable = true;
        else
            if (settings.Equals("snow"))
            enable = true;
        else
            if (settings.Equals("blizzard"))
            enable = true;

        if (enable)
        {
            Renderer render = (Renderer)GetComponent(typeof(Renderer));
            Shader shader = Shader.Find("Mobile/Diffuse");

            // Nothing changes if the renderer, shader or material is missing.
            if (render != null && shader != null && render.material != null)
            {
                render.material.shader = shader;
            }
        }
    }
}
