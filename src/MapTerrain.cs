/*
 * At start, looks up the scene's Settings component and passes the mapTerrain object to its helps
 * member, then has helps run CheckMapTerrain.
 */
using System;
using UnityEngine;

[Serializable]
public class MapTerrain : MonoBehaviour
{
    public GameObject mapTerrain;


    public void Start()
    {
        this.check();
    }


    public virtual void check()
    {
        // Nothing happens if no object named Settings exists, or it has no Settings component or
        // no helps.
        GameObject settingsObject = GameObject.Find("Settings");
        if (settingsObject != null)
        {
            Settings settings = (Settings)settingsObject.GetComponent(typeof(Settings));
            if (settings && settings.helps)
            {
                settings.helps.mapTerrain = mapTerrain;
                settings.helps.CheckMapTerrain();
            }
        }
    }


    public void Main()
    {
    }
    public MapTerrain()
    {
    }
}
