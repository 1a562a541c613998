/*
 * Drives the weather around settings.target. Setup scatters cloud and fog prefabs, attaches rain
 * and picks a starting wind. Update then keeps drifting the wind, triggers short random roll gusts
 * and runs the lightning cycle. Lightning works as a state machine over firstStrike and lightning:
 * a close bolt and its thunder fire, then after delayAfterFirstStrike the skybox and ambient light
 * flicker between the lightning and stormy looks until lightningLength passes. Update relies on
 * Setup having run first, because it uses the audio source, the saved ambient colour,
 * windChangeMaxTime and the first strike interval that Setup fills in.
 */
using System;
using UnityEngine;

[Serializable]
public class StormEffect : MonoBehaviour
{
    public Settings settings;

    public bool stormy;
    public bool windy;
    public bool foggy;

    public GameObject[] lightningPrefabs;
    public GameObject rainPrefab;

    /// <summary>
    /// Seconds between the close bolt with its thunder and the start of the skybox flicker.
    /// </summary>
    public float delayAfterFirstStrike = 0.5f;
    public float maxLightningLength = 0.6f;
    public float minLightningLength = 0.1f;
    /// <summary>
    /// Upper bound, before lightningFactor is applied, of the random wait in seconds between close
    /// strikes; with the defaults the wait is drawn from 0 to 60.
    /// </summary>
    public float maxLightningFrequency = 30;
    public float minLightningAmbient = 0.75f;
    public float maxLightningAmbient = 3.5f;
    /// <summary>
    /// Distant lightning rolls happen once every distantLightningCheck seconds, and this
    /// accumulates the time toward that.
    /// </summary>
    private float distantLightningTimePassed;
    public float distantLightningCheck = 0.5f;
    public float distantLightningChance = 0.15f;

    /// <summary>
    /// Scales lightning rarity: it multiplies the close strike interval bound and divides both
    /// distant chances, so a value of 2 halves how often distant thunder and distant bolts occur.
    /// </summary>
    public float lightningFactor = 2;

    /// <summary>
    /// Current randomly drawn wait, measured from lastLightningCheck, before the next close strike
    /// may fire.
    /// </summary>
    private float lightningFrequency;
    /// <summary>
    /// Seconds since the lightning skybox was last switched on during a flicker. It is not reset
    /// when the stormy skybox returns, so a re-flash grows likelier as it climbs.
    /// </summary>
    private float lightningFlashDelta;
    private bool lightning;
    private bool firstStrike;

    private float firstStrikeTime;

    private float lightningStart;
    private float lastLightningCheck;
    private float lightningLength;
    /// <summary>
    /// Last ambient values written during a flash or a restore; the orig values hold the ambient
    /// colour Setup saved before any flash.
    /// </summary>
    private float lightningAmbientR;
    private float lightningAmbientG;
    private float lightningAmbientB;
    private float origAmbientR;
    private float origAmbientG;
    private float origAmbientB;
    public Vector3 wind;
    public Vector3 windRot;
    public Vector3 violentWindRot;
    public bool doWindRot;
    public bool doViolentWindRot;
    /// <summary>
    /// origWind and changingWind are the endpoints of the current wind blend, which starts at
    /// startWindChange and lasts endChangeTime seconds.
    /// </summary>
    private Vector3 origWind;
    private Vector3 changingWind;
    private float startWindChange;
    private float endChangeTime;
    /// <summary>
    /// Level times at which the gentle and the violent roll gusts end.
    /// </summary>
    private float endWindRotTime;
    private float endViolentWindRotTime;

    public float stormyEnvWindChangeFrequency = 25;
    public float windyEnvWindChangeFrequency = 90;
    /// <summary>
    /// Upper bound of each wind blend duration, chosen in Setup from the stormy or windy frequency.
    /// </summary>
    private float windChangeMaxTime;
    public float minCrossWind = 30;
    public float maxCrossWind = 50;
    public float minRotWind = 5;
    public float maxRotWind = 22;
    public float minVerticalWind = 6;
    public float maxVerticalWind = 12;

    public float windDistanceLerp = 20;

    public float cloudXMax;
    public float cloudXMin;
    public float cloudYMax;
    public float cloudYMin;
    /// <summary>
    /// Clouds placed below this height get the x and z components of their rotation quaternion
    /// zeroed.
    /// </summary>
    public float cloudYRotMin;
    public float cloudZMax;
    public float cloudZMin;
    public int cloudCount;
    public GameObject[] cloudPrefabs;
    /// <summary>
    /// Setup sets this on lower quality settings to skip clouds, rain and fog; Setup only ever sets
    /// it to true.
    /// </summary>
    public bool optimize;

    public float fogXMax;
    public float fogXMin;
    public float fogYMax;
    public float fogYMin;
    public float fogYRotMin;
    public float fogZMax;
    public float fogZMin;
    public int fogCount;
    public GameObject[] fogPrefabs;

    public AudioSource audioSource;

    virtual public void Setup()
    {
        // Thunder sounds play through the AudioSource on the target object.
        audioSource = (AudioSource)settings.target.gameObject.GetComponent(typeof(AudioSource));

        // On Android only AndroidHigh and iOSHigh keep full effects; elsewhere Medium does too,
        // and any other quality turns optimize on.
        if (Locks.os == OS.Android)
        {
            if (Locks.quality != Quality.AndroidHigh && Locks.quality != Quality.iOSHigh)
            {
                optimize = true;
            }
        }
        else
        {
            if (Locks.quality != Quality.AndroidHigh && Locks.quality != Quality.iOSHigh && Locks.quality != Quality.Medium)
            {
                optimize = true;
            }
        }

        if (stormy)
        {
            if (!optimize)
            {
                for (int i = 0; i < cloudCount; i++)
                {
                    // Each cloud uses a random prefab and a position drawn uniformly from the
                    // cloud box; the integer Range overloads give tilts of -10 to 9 degrees and a
                    // heading of 0 to 359.
                    GameObject cloud = Instantiate(cloudPrefabs[UnityEngine.Random.Range(0, cloudPrefabs.Length)]);
                    cloud.SetActive(true);
                    cloud.transform.position = new Vector3(UnityEngine.Random.Range(cloudXMin, cloudXMax), UnityEngine.Random.Range(cloudYMin, cloudYMax), UnityEngine.Random.Range(cloudZMin, cloudZMax));
                    cloud.transform.rotation = Quaternion.Euler(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(-10, 10));
                    // Writes zero into the quaternion's x and z components directly, leaving y and
                    // w as they were.
                    if (cloud.transform.position.y < cloudYRotMin)
                    {
                        int c = 0;
                        Quaternion x = cloud.transform.rotation;
                        x.x = c;
                        cloud.transform.rotation = x;
                        int z = 0;
                        Quaternion q2 = cloud.transform.rotation;
                        q2.z = z;
                        cloud.transform.rotation = q2;
                    }
                }
            }

            // Saves the scene ambient colour so that each flash can restore it.
            origAmbientR = RenderSettings.ambientLight.r;
            origAmbientG = RenderSettings.ambientLight.g;
            origAmbientB = RenderSettings.ambientLight.b;

            // Seeds the wait before the first close strike; with the defaults it lies between 0
            // and 60 seconds.
            lightningFrequency = UnityEngine.Random.Range(0, maxLightningFrequency * lightningFactor);

            if (!optimize)
            {
                // Rain is parented to the target 30 units up and 20 ahead so it travels with it,
                // and its RainEffect is handed the target's PlaneMovement.
                GameObject go = Instantiate(rainPrefab);
                go.SetActive(true);
                go.transform.parent = settings.target;
                go.transform.localPosition = new Vector3(0, 30, 20);
                go.transform.localRotation = Quaternion.Euler(0, 0, 0);
                RainEffect re = (RainEffect)go.GetComponent("RainEffect");
                re.planeMovement = (PlaneMovement)settings.target.gameObject.GetComponent(typeof(PlaneMovement));
            }

            // Storms always carry wind.
            windy = true;
        }

        if (windy)
        {
            // Each axis gets a magnitude between its min and max with a random sign; for example,
            // a cross wind of 30 to 50 yields a value in -50..-30 or 30..50.
            wind = new Vector3(RandRangePossiblyNeg(minCrossWind, maxCrossWind), RandRangePossiblyNeg(minVerticalWind, maxVerticalWind), RandRangePossiblyNeg(minCrossWind, maxCrossWind));
            origWind = wind;
        }

        // Storms change wind over a shorter maximum span than plain windy weather, 25 versus 90
        // seconds by default.
        if (stormy)
            windChangeMaxTime = stormyEnvWindChangeFrequency;
        else
            if (windy)
            windChangeMaxTime = windyEnvWindChangeFrequency;

        if (foggy)
        {
            if (!optimize)
            {
                // Fog banks are placed with the same scheme as clouds, using the fog bounds and
                // fogYRotMin.
                for (int i = 0; i < fogCount; i++)
                {
                    GameObject fog = Instantiate(fogPrefabs[UnityEngine.Random.Range(0, fogPrefabs.Length)]);
                    fog.SetActive(true);
                    fog.transform.position = new Vector3(UnityEngine.Random.Range(fogXMin, fogXMax), UnityEngine.Random.Range(fogYMin, fogYMax), UnityEngine.Random.Range(fogZMin, fogZMax));
                    fog.transform.rotation = Quaternion.Euler(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(-10, 10));
                    if (fog.transform.position.y < fogYRotMin)
                    {
                        int c = 0;
                        Quaternion x = fog.transform.rotation;
                        x.x = c;
                        fog.transform.rotation = x;
                        int z = 0;
                        Quaternion q2 = fog.transform.rotation;
                        q2.z = z;
                        fog.transform.rotation = q2;
                    }
                }
            }
        }
    }

    virtual public void Update()
    {
        if (windy)
        {
            // Once the current blend has run its full endChangeTime, the reached wind becomes the
            // new start, a fresh target is drawn, and a new duration from 0 to windChangeMaxTime
            // is chosen. At load both values are zero, so the first frame starts a blend. A zero
            // duration skips the Lerp, which avoids dividing by zero, and the next frame draws
            // again.
            if (Time.timeSinceLevelLoad > endChangeTime + startWindChange)
            {
                origWind = wind;
                changingWind = new Vector3(RandRangePossiblyNeg(minCrossWind, maxCrossWind), RandRangePossiblyNeg(minVerticalWind, maxVerticalWind), RandRangePossiblyNeg(minCrossWind, maxCrossWind));
                startWindChange = Time.timeSinceLevelLoad;
                endChangeTime = UnityEngine.Random.Range(0, windChangeMaxTime);
            }
            else
                if (endChangeTime != 0)
                wind = Vector3.Lerp(origWind, changingWind, Mathf.Clamp((Time.timeSinceLevelLoad - startWindChange) / endChangeTime, 0, 1));

            if (!doWindRot)
            {
                // The per-frame gust chance is inversely tied to frame time: at 60 frames a
                // second, Random.value must fall under about 0.00036. A gust lasts 5 to 39 whole
                // seconds.
                if (UnityEngine.Random.value * Time.deltaTime < 0.000006f)
                {
                    windRot = new Vector3(0, 0, RandRangePossiblyNeg(minRotWind, maxRotWind));
                    doWindRot = true;
                    endWindRotTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(5, 40);
                }
            }
            // Ends the roll gust once its end time has passed.
            if (Time.timeSinceLevelLoad > endWindRotTime)
                doWindRot = false;

            if (stormy)
            {
                // Violent gusts are ten times rarer, about 0.000036 per frame at 60 frames a
                // second. They roll on both x and z, with z tripled, and last 0.1 to 0.7 seconds.
                if (!doViolentWindRot)
                {
                    if (UnityEngine.Random.value * Time.deltaTime < 0.0000006f)
                    {
                        violentWindRot = new Vector3(RandRangePossiblyNeg(minRotWind, maxRotWind), 0, RandRangePossiblyNeg(minRotWind, maxRotWind) * 3);
                        doViolentWindRot = true;
                        endViolentWindRotTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.1f, 0.7f);
                    }
                }
                if (Time.timeSinceLevelLoad > endViolentWindRotTime)
                    doViolentWindRot = false;
            }
        }

        if (stormy)
        {
            // Distant effects are rolled once per distantLightningCheck seconds; resetting the
            // counter to zero drops any leftover time.
            distantLightningTimePassed += Time.deltaTime;

            if (distantLightningTimePassed > distantLightningCheck)
            {
                distantLightningTimePassed = 0;
                // Distant thunder and distant bolts roll independently; with the defaults, thunder
                // plays on 3.75 percent of checks and a bolt appears on 7.5 percent. The volume
                // multiplier array must have an entry for every clip index.
                if (settings.soundOn && UnityEngine.Random.value < (0.5f * distantLightningChance) / lightningFactor)
                {
                    int index = UnityEngine.Random.Range(0, settings.distantThunderAudioClips.Length);
                    AudioClip temp = settings.distantThunderAudioClips[index];
                    audioSource.PlayOneShot(temp, settings.distantThunderVolumeMultiplier[index] * UnityEngine.Random.Range(0.3f, 1f));
                }
                if (UnityEngine.Random.value < distantLightningChance / lightningFactor)
                {
                    GameObject lightningStrike = (GameObject)Instantiate(lightningPrefabs[UnityEngine.Random.Range(0, lightningPrefabs.Length)]);

                    // Distant bolts sit 12000 to 18999 units out along a heading from -80 to 59
                    // degrees off the target's yaw. They are lowered by 8 percent of their height
                    // and destroyed after one second.
                    int distancefromtarget = UnityEngine.Random.Range(12000, 19000);

                    Quaternion rot = Quaternion.Euler(0, settings.target.rotation.eulerAngles.y + UnityEngine.Random.Range(-80, 60), 0);
                    lightningStrike.transform.position = settings.target.position + (rot * Vector3.forward * distancefromtarget);
                    float y = lightningStrike.transform.position.y - (lightningStrike.transform.position.y * 0.08f);
                    Vector3 res6 = lightningStrike.transform.position;
                    res6.y = y;
                    lightningStrike.transform.position = res6;

                    lightningStrike.SetActive(true);
                    Destroy(lightningStrike, 1);
                }
            }

            // A close strike may begin only when no strike is in progress and the drawn wait has
            // passed since lastLightningCheck, which is set whenever a flicker goes dark or ends.
            if (!firstStrike && !lightning && Time.timeSinceLevelLoad - lastLightningCheck > lightningFrequency)
            {
                firstStrike = true;

                int length = lightningPrefabs.Length;
                GameObject go = (GameObject)Instantiate(lightningPrefabs[UnityEngine.Random.Range(0, length)]);

                // Close bolts land 500 to 3999 units away in the same heading band, and the next
                // wait is drawn right away.
                int dist = UnityEngine.Random.Range(500, 4000);

                Quaternion rot = Quaternion.Euler(0, settings.target.rotation.eulerAngles.y + UnityEngine.Random.Range(-80, 60), 0);
                go.transform.position = settings.target.position + (rot * Vector3.forward * dist);

                go.SetActive(true);

                Destroy(go, 1);

                lightningFrequency = UnityEngine.Random.Range(0, maxLightningFrequency * lightningFactor);

                // Marks the start of the delay before the flicker; close thunder plays at full
                // volume.
                firstStrikeTime = Time.timeSinceLevelLoad;

                if (settings.soundOn)
                {
                    AudioClip temp = settings.closeThunderAudioClips[UnityEngine.Random.Range(0, settings.closeThunderAudioClips.Length)];
                    audioSource.PlayOneShot(temp, 1);
                }
            }

            if (firstStrike)
            {
                // After the delay, the flicker runs for a random 0.1 to 0.6 seconds with the
                // defaults.
                if (Time.timeSinceLevelLoad - firstStrikeTime > delayAfterFirstStrike)
                {
                    firstStrike = false;
                    lightning = true;
                    lightningFlashDelta = 0;
                    lightningStart = Time.timeSinceLevelLoad;
                    lightningLength = UnityEngine.Random.Range(minLightningLength, maxLightningLength);
                }
            }

            if (lightning)
            {
                // flashDelta scales a random value by the time since the lightning skybox last
                // came on. The opening flicker frame always shows the lightning look; afterwards
                // that look turns off once flashDelta exceeds 0.06 and comes back once it exceeds
                // 0.03. For example, 0.1 seconds after a flash, a random value above 0.6 switches
                // it off.
                float flashDelta = UnityEngine.Random.value;
                flashDelta *= lightningFlashDelta;

                if (lightningFlashDelta == 0 || (settings.currentSkybox != settings.lightningSkybox && flashDelta > 0.03f))
                {
                    settings.SwitchSkybox(settings.lightningSkybox);
                    // One random brightness from 0.75 to 3.5 is written to all three ambient
                    // channels, so the flash is grey and may exceed 1.
                    float amb = UnityEngine.Random.Range(minLightningAmbient, maxLightningAmbient);
                    lightningAmbientR = amb;
                    Color res1 = RenderSettings.ambientLight;
                    res1.r = lightningAmbientR;
                    RenderSettings.ambientLight = res1;
                    lightningAmbientG = amb;
                    Color res2 = RenderSettings.ambientLight;
                    res2.g = lightningAmbientG;
                    RenderSettings.ambientLight = res2;
                    lightningAmbientB = amb;
                    Color res3 = RenderSettings.ambientLight;
                    res3.b = lightningAmbientB;
                    RenderSettings.ambientLight = res3;
                    lightningFlashDelta = 0;
                }
                else
                    if (settings.currentSkybox == settings.lightningSkybox && flashDelta > 0.06f)
                {
                    // Recording this time makes the next close strike wait count from the moment
                    // the flash went dark.
                    lastLightningCheck = Time.timeSinceLevelLoad;
                    settings.SwitchSkybox(settings.stormySkybox);
                    lightningAmbientR = origAmbientR;
                    Color res4 = RenderSettings.ambientLight;
                    res4.r = lightningAmbientR;
                    RenderSettings.ambientLight = res4;
                    lightningAmbientG = origAmbientG;
                    Color res5 = RenderSettings.ambientLight;
                    res5.g = lightningAmbientG;
                    RenderSettings.ambientLight = res5;
                    lightningAmbientB = origAmbientB;
                    Color res6 = RenderSettings.ambientLight;
                    res6.b = lightningAmbientB;
                    RenderSettings.ambientLight = res6;
                }

                // Adding the frame time after a switch makes the value non-zero, so the zero test
                // above fires only on the opening frame.
                lightningFlashDelta += Time.deltaTime;
            }

            if (lightning)
            {
                // When the flicker's length has passed, the stormy skybox and saved ambient colour
                // are restored, and the wait for the next strike restarts from now.
                if (Time.timeSinceLevelLoad - lightningStart > lightningLength)
                {
                    lastLightningCheck = Time.timeSinceLevelLoad;
                    lightning = false;
                    settings.SwitchSkybox(settings.stormySkybox);
                    lightningAmbientR = origAmbientR;
                    Color res7 = RenderSettings.ambientLight;
                    res7.r = lightningAmbientR;
                    RenderSettings.ambientLight = res7;
                    lightningAmbientG = origAmbientG;
                    Color res8 = RenderSettings.ambientLight;
                    res8.g = lightningAmbientG;
                    RenderSettings.ambientLight = res8;
                    lightningAmbientB = origAmbientB;
                    Color res9 = RenderSettings.ambientLight;
                    res9.b = lightningAmbientB;
                    RenderSettings.ambientLight = res9;
                }

            }
        }
    }

    virtual public float RandRangePossiblyNeg(float min, float max)
    {
        // Returns a value whose magnitude lies in min..max, with an even chance of being negated;
        // for example, 5 and 22 give -22..-5 or 5..22.
        float res = UnityEngine.Random.Range(min, max);
        if (UnityEngine.Random.value < 0.5f)
            res = -res;
        return res;
    }
}
