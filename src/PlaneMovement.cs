/*
 * Flies a plane object one physics step at a time. Each FixedUpdate reads stick, accelerometer or
 * keyboard input through the getter methods. It then pitches, yaws and banks the transform and
 * moves it forward at a speed driven by the throttle. A downward raycast decides each step whether
 * the plane is rolling on a runway, being launched from a carrier, or crashing. Trigger enter and
 * exit events set the airport, carrier and help-zone state that FixedUpdate and setGrounded read
 * later. Engine sound is faded in after Start and its pitch follows speed.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaneMovement : MonoBehaviour
{
    /// <summary>
    /// Pitch in whole degrees; the cast in FixedUpdate truncates it, so the later 0–90 and 270+
    /// checks see integer values.
    /// </summary>
    private int rotationx;
    public Renderer disableOnCockpitView;
    /// <summary>
    /// Zero means the plane is not currently pointed within 20 degrees of the destination;
    /// otherwise it holds the level time when alignment began.
    /// </summary>
    private float directionLinedUpStartTime;
    public float rotationy;
    public float rotationz;
    private float positionx;
    public float positiony;
    private float positionz;
    public Settings settings;
    /// <summary>
    /// True while inside a trigger tagged "carrier"; it selects the catapult-style acceleration,
    /// braking and launch rules.
    /// </summary>
    private bool carrierSpace;
    public float windMultiplier = 1;
    public bool rotateNormalOnGround;
    public float upDownResponsiveness = 30;
    public float rotationRate = 60;
    public float maxSpeed = 6000;
    public float maxRotation = 70;
    public float rotateBackRotation = 80;
    private float maxBank = 30;
    public float dampening = 0.5f;
    public float takeoffspeed = 1800;
    public float easyMinimumAirspeed = 1500;
    public float minimumAirspeed = 1500;
    public float hardMinimumAirspeed = 1500;
    /// <summary>
    /// Copy of the difficulty-adjusted minimum airspeed, used as the lower end of the lerps between
    /// minimum and takeoff speed.
    /// </summary>
    private float minimumAirspeedFactor;
    public float slowspeed = 400;
    public float startingSpeed;
    public float throttleRate = 350;
    public float decelerationFactor = 2;
    public bool developmentMode;
    public float groundedRotation;
    private bool landing;
    public bool grounded = true;
    private float groundFriction = 20;
    public GameObject gear;
    public float realisticSoftModifier = 5.3f;
    public float dropRate = 10;
    public float bankRate = 70;
    public float groundHitDist = 0.23f;
    public float groundHitDistCheck = 2;
    /// <summary>
    /// Keyboard throttle in [-1, 1], mapped to speed the same way as the joystick throttle.
    /// </summary>
    public float developmentModeThrottle = -1;
    public bool brakeAutomatically = true;
    public bool vtol;
    public float vtolHoverMax = 2000;
    public float vtolTransMax = 8000;
    public float vtolResponsiveness = 3;
    public bool blimp;
    public float speed;
    public float desiredSpeed;
    /// <summary>
    /// Roll-derived turn amount in [-1, 1] and its magnitude; it drives yaw, limits further banking
    /// and sets the auto-level strength. Each step reads the value computed in the step before.
    /// </summary>
    private float rightleftsoft;
    private float rightleftsoftabs;
    /// <summary>
    /// Pitch-derived counterpart of rightleftsoft, used to ease pitch back toward level.
    /// </summary>
    private float updownsoft;
    private float updownsoftabs;
    public bool realistic;
    public bool crashed;
    public GameObject explosion;
    public GameObject explosion2;
    public Joystick joystick1;
    public Joystick joystick2;
    public ParticleAnimator leftExhaust;
    public ParticleAnimator rightExhaust;
    public float maxExhaustForce = 5;
    public int maxY = 30000;
    private GameObject autoLandZone;
    public string landedAtAirport;
    public int landedAtAirportNumber;
    public string atAirport;
    private AudioSource audioSource;
    public bool playLandingSound = true;
    private float volume;
    private bool volumeDone;
    private GameObject destination;
    public bool smallProp;
    public bool largeProp;
    public bool smallJet;
    public bool largeJet;
    /// <summary>
    /// Shared sensitivity factors that scale accelerometer tilt into axis values; both the high and
    /// the low sensitivity settings read them.
    /// </summary>
    [NonSerialized]
    public static float accelerometerHorizFactorHigh = 3.8f;
    [NonSerialized]
    public static float accelerometerVertFactorHigh = 3.2f;
    [NonSerialized]
    public static float accelerometerHorizFactorLow = 1.9f;
    [NonSerialized]
    public static float accelerometerVertFactorLow = 1.5f;
    [NonSerialized]
    public static float startingAccelerometerVerticalRotation = 0.67f;
    [NonSerialized]
    public static float volumeMax = 1;

    /// <summary>
    /// Start places Game.destinationAirport into a name such as "Airport3SafeLandingZone". That is
    /// the same numbering that OnTriggerEnter parses back from trigger parents.
    /// </summary>
    public virtual void Start()
    {
        if (Game.destinationAirport > 0)
            destination = GameObject.Find("Airport" + Game.destinationAirport + "SafeLandingZone");
        speed = startingSpeed;
        desiredSpeed = startingSpeed;
        if (developmentMode)
        {
            joystick1.gameObject.SetActive(false);
            joystick2.gameObject.SetActive(false);
            var throttleLine = GameObject.Find("ThrottleLine");
            if (throttleLine != null)
                throttleLine.SetActive(false);
            // Inverse of the speed formula in FixedUpdate, so the keyboard throttle starts where
            // the plane already is. A startingSpeed of 0 gives -1, and a startingSpeed equal to
            // maxSpeed gives 1.
            developmentModeThrottle = desiredSpeed / maxSpeed * 2 - 1;
        }

        // grounded already starts true, so this only fires setGrounded's side effects when the
        // inspector set it false.
        setGrounded(true);
        if (gear != null)
            gear.SetActive(true);
        // Normal difficulty keeps the inspector value of minimumAirspeed; hard and easy replace
        // it.
        if (settings.hardDifficulty)
            minimumAirspeed = hardMinimumAirspeed;
        else if (settings.easyDifficulty)
            minimumAirspeed = easyMinimumAirspeed;
        minimumAirspeedFactor = minimumAirspeed;
        crashed = false;
        if (settings.accelerometer)
            joystick2.gameObject.SetActive(false);
        audioSource = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
        // Reset on every Start because the field is static and shared by every PlaneMovement
        // instance.
        volumeMax = 1;


        SoundOn();
        if (realistic)
        {
            // Realistic mode picks bankRate from dampening. Lower dampening gives a slower bank,
            // and accelerometer play gets the higher rates. For example, a dampening of 0.4 gives
            // 38 with the stick and 65 with tilt.
            if (!settings.accelerometer)
                if (dampening < 0.32f)
                    bankRate = 30;
                else if (dampening < 0.48f)
                    bankRate = 38;
                else
                    bankRate = 45;
            else if (dampening < 0.32f)
                bankRate = 50;
            else if (dampening < 0.48f)
                bankRate = 65;
            else
                bankRate = 70;
        }
    }

    public virtual void SoundOn()
    {
        if (settings.soundOn)
        {
            audioSource.playOnAwake = true;
            audioSource.Play();
            audioSource.rolloffMode = AudioRolloffMode.Linear;
            // Toggling enabled restarts playback with the settings just applied.
            audioSource.enabled = false;
            audioSource.enabled = true;
            volumeDone = false;
            // Starting below zero delays audibility. At the fade rate of 0.6 per second, the sound
            // stays silent for 0.5 s and reaches a volumeMax of 1 after about 2.2 s.
            volume = -0.3f;
            audioSource.volume = 0;
        }
        else
        {
            audioSource.volume = 0;
            volumeDone = true;
        }
    }

    public virtual float getVerticalAxis()
    {
        float axis;
        if (developmentMode)
            axis = Input.GetAxis("Vertical") * 1.2f;
        else if (!settings.accelerometer)
        {
            // Halving and then scaling by 1.2 means a joystick y of 1 yields 0.6.
            axis = joystick2.position.y / 2;
            axis *= 1.2f;
            if (settings.joystickReversed)
                axis = -axis;
        }
        else
        {
            // Only the device's y and x acceleration are used. The pair is normalized when its
            // length exceeds 1, so a hard shake cannot exceed one g of tilt.
            var dir = Vector3.zero;
            dir.x = -Input.acceleration.y;
            dir.z = Input.acceleration.x;
            if (dir.sqrMagnitude > 1)
                dir.Normalize();
            axis = -dir.x;
            // Offset so that holding the device tilted gives neutral pitch. An acceleration.y of
            // -0.67 gives 0. An acceleration.y of -0.5 gives 0.17, and at high sensitivity that
            // becomes 0.544.
            axis += startingAccelerometerVerticalRotation;
            if (settings.accelerometerLowSensitivity)
                axis *= accelerometerVertFactorLow;
            else
                axis *= accelerometerVertFactorHigh;
            axis = Mathf.Clamp(axis, -1, 1);
        }
        return axis;
    }

    public virtual float getHorizontalAxis()
    {
        float axis;
        if (developmentMode)
            axis = Input.GetAxis("Horizontal") * 1.5f;
        else
        {
            if (!settings.accelerometer)
                axis = joystick2.position.x * 1.5f;
            else
            {
                var dir = Vector3.zero;
                dir.x = -Input.acceleration.y;
                dir.z = Input.acceleration.x;
                if (dir.sqrMagnitude > 1)
                    dir.Normalize();
                // Sideways tilt is scaled and clamped. At high sensitivity, about 0.26 g of x
                // acceleration already saturates at ±1.
                if (settings.accelerometerLowSensitivity)
                    axis = dir.z * accelerometerHorizFactorLow;
                else
                    axis = dir.z * accelerometerHorizFactorHigh;
                axis = Mathf.Clamp(axis, -1, 1);
            }
        }
        return axis;
    }

    public virtual float getThrottle()
    {
        float throttle;
        if (developmentMode)
        {
            int throttleDir = 1;
            // Space and P both raise the throttle, so holding both raises it twice as fast. Each
            // call moves it by one fixed step.
            if (Input.GetKey(KeyCode.Space))
                developmentModeThrottle += throttleDir * Time.fixedDeltaTime;
            if (Input.GetKey(KeyCode.P))
                developmentModeThrottle += throttleDir * Time.fixedDeltaTime;
            if (Input.GetKey(KeyCode.L))
                developmentModeThrottle -= throttleDir * Time.fixedDeltaTime;
            developmentModeThrottle = Mathf.Clamp(developmentModeThrottle, -1, 1);
            throttle = developmentModeThrottle;
        }
        else
            throttle = joystick1.position.y;
        return throttle;
    }

    public virtual void fadeIn()
    {
        // Called every physics step until volumeDone, raising volume by 0.6 per second. Negative
        // values keep the source muted.
        volume += 0.6f * Time.fixedDeltaTime;
        if (volume <= 0)
            audioSource.volume = 0;
        else
        {
            if (volume >= volumeMax)
            {
                volume = volumeMax;
                volumeDone = true;
            }
            audioSource.volume = volume;
        }
    }

    public virtual void Stop()
    {
        // Zeroes both speeds and resets the throttle source so the next step's desiredSpeed does
        // not immediately speed the plane back up.
        speed = 0;
        desiredSpeed = 0;
        if (developmentMode)
            developmentModeThrottle = -1;
        else
            joystick1.Stop();
    }

    public virtual void FixedUpdate()
    {
        if (!volumeDone)
            fadeIn();
        if (crashed)
        {
            // A crashed plane does no flight processing at all. Only positive speed is dropped.
            if (speed > 0)
                speed = 0;
        }
        else
        {
            // Angles and position are sampled before any rotation this step. Later checks on
            // rotationx and rotationz and the height hold use these pre-step values.
            rotationx = (int)transform.eulerAngles.x;
            rotationy = transform.eulerAngles.y;
            rotationz = transform.eulerAngles.z;
            positionx = transform.position.x;
            positiony = transform.position.y;
            positionz = transform.position.z;
            // Pitch control works only at or above minimum airspeed. On the ground it also needs
            // takeoff speed.
            if (speed >= minimumAirspeed)
            {
                float upDown = getVerticalAxis();
                float yChg = upDown * Time.fixedDeltaTime * upDownResponsiveness;
                if (!grounded || speed >= takeoffspeed)
                {
                    float rotValue = 0;
                    // Below takeoff speed, a negative change (nose-up, since negative x rotation
                    // raises the nose in Unity) is weakened toward a third. With 1500 and 1800 as
                    // the limits, a speed of 1650 gives t 0.5 and two thirds of the input.
                    if (speed >= takeoffspeed || yChg >= 0)
                        rotValue = yChg;
                    else
                        rotValue = Mathf.Lerp(yChg / 3, yChg, (speed - minimumAirspeedFactor) / (takeoffspeed - minimumAirspeedFactor));
                    // A grounded VTOL craft ignores nose-down input.
                    if (!vtol || !grounded || yChg <= 0)
                    {
                        // Within 300 units below maxY, nose-up input fades linearly. With maxY
                        // 30000, a height of 29850 keeps half, and 30000 or more keeps none.
                        float maxYdiff = positiony - (maxY - 300);
                        if (maxYdiff > 0 && yChg < 0)
                        {
                            maxYdiff = Mathf.Clamp(maxYdiff, 0, 300);
                            maxYdiff = 300 - maxYdiff;
                            rotValue = Mathf.Lerp(0, yChg, maxYdiff / 300);
                        }
                        transform.Rotate(rotValue, 0, 0);
                    }
                }
                // Euler x between 250 and 300 is snapped to 300, which caps nose-up at 60 degrees.
                // Between 80 and 110 it is snapped to 80, which caps nose-down at 80 degrees.
                if (transform.eulerAngles.x < 300 && transform.eulerAngles.x > 250)
                    transform.eulerAngles = transform.eulerAngles = new Vector3(300, transform.eulerAngles.y, transform.eulerAngles.z);
                if (transform.eulerAngles.x > 80 && transform.eulerAngles.x < 110)
                    transform.eulerAngles = transform.eulerAngles = new Vector3(80, transform.eulerAngles.y, transform.eulerAngles.z);
            }

            var turnMaxRotation = maxRotation;
            var turnRotateBackRotation = rotateBackRotation;
            // On the ground, bank is limited to 20 degrees whatever maxRotation says.
            if (grounded)
                turnMaxRotation = 20;
            var rotationPast = false;
            var horiz = getHorizontalAxis();
            // In the air, yaw comes from the previous step's bank (rightleftsoft) rather than
            // directly from the stick.
            float zRotation = Time.fixedDeltaTime * rotationRate * rightleftsoft;
            if (grounded)
            {
                // On the ground, the stick steers directly at a fifth of rotationRate. Below speed
                // 500, the steering is boosted, for example 2x at standstill and 1.5x at 250.
                // rotateNormalOnGround instead cuts it by a further fifth.
                zRotation = Time.fixedDeltaTime * rotationRate * horiz * 0.2f;
                if (rotateNormalOnGround)
                    zRotation *= 0.2f;
                else if (speed < 500)
                    zRotation *= Mathf.Lerp(2, 1, speed / 500);
            }

            // Yaw turns around the world up axis, so it stays level whatever the current bank.
            transform.Rotate(0, zRotation, 0, Space.World);

            bool up = false;
            float upMult = 0;
            // up allows stick banking. Past the bank limit on one side, it is set only when the
            // stick points back toward level.
            if (rotationz > turnMaxRotation && rotationz < 180)
            {
                if (horiz > 0)
                    up = true;
            }
            else if (rotationz < 360 - turnMaxRotation && rotationz > 180)
            {
                if (horiz < 0)
                    up = true;
            }
            else
                up = true;
            // upMult is the bank as a fraction of the limit. For example, 35 degrees with a limit
            // of 70 gives 0.5, and 340 degrees gives about 0.29.
            if (rotationz > 180)
                upMult = (360 - rotationz) / turnMaxRotation;
            else
                upMult = rotationz / turnMaxRotation;
            // No banking on the ground for VTOL craft or below takeoff speed.
            if (grounded)
                if (vtol || speed < takeoffspeed)
                    up = false;
            if (realistic)
            {
                // Realistic mode always pulls bank back toward level, faster the steeper the bank
                // and the higher the dampening.
                if (rotationz < turnRotateBackRotation)
                    transform.Rotate(0, 0, rightleftsoftabs * Time.fixedDeltaTime * -100 * dampening);
                if (rotationz > 360 - turnRotateBackRotation)
                    transform.Rotate(0, 0, rightleftsoftabs * Time.fixedDeltaTime * 100 * dampening);
                if (!grounded)
                {
                    // Once bank reaches 70% of the limit, stick input is weakened. At a full
                    // rightleftsoft of 1 and a modifier of 5.3, about 81% of the input remains.
                    var m1 = 1f - rightleftsoftabs / realisticSoftModifier;
                    if (upMult < 0.7f)
                        m1 = 1;
                    float m2 = 1;
                    float banking = Time.fixedDeltaTime * bankRate * m2 * horiz * -1f * m1;
                    transform.Rotate(0, 0, banking);
                    // After banking, the roll is clamped to ±turnMaxRotation, written as 360 minus
                    // the limit for the negative side.
                    if (transform.eulerAngles.z < 180 && transform.eulerAngles.z > turnMaxRotation)
                        transform.eulerAngles = transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, turnMaxRotation);
                    else if (transform.eulerAngles.z > 180 && transform.eulerAngles.z < 360 - turnMaxRotation)
                        transform.eulerAngles = transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 360 - turnMaxRotation);
                }
            }
            if (!realistic)
            {
                if (up)
                    transform.Rotate(0, 0, Time.fixedDeltaTime * bankRate * (1 - rightleftsoftabs) * horiz * -1);
            }
            //tilt the up bit
            if (rotationz > 0 && rotationz < 90)
                rightleftsoft = rotationz * 2.2f / 100 * -1;
            if (rotationz > 270)
                rightleftsoft = 7.92f - rotationz * 2.2f / 100;

            //stressed
            if (transform.eulerAngles.z > turnMaxRotation)
            {
                // rotationPast marks the stick pushing the bank further beyond the limit. It
                // suppresses the non-realistic auto-level below.
                if (transform.eulerAngles.z < 180 && horiz < 0)
                    rotationPast = true;
            }
            if (transform.eulerAngles.z < 360 - turnMaxRotation)
            {
                if (transform.eulerAngles.z > 180 && horiz > 0)
                    rotationPast = true;
            }

            //tilt
            if (speed > slowspeed)
            {
                if (rotationx > 0 && rotationx < 90)
                    updownsoft = rotationx * 2.2f / 100 * -1;
                if (rotationx > 270)
                    updownsoft = 7.92f - rotationx * 2.2f / 100;
            }

            if (rightleftsoft > 1)
                rightleftsoft = 1;
            if (rightleftsoft < -1)
                rightleftsoft = -1;
            if (updownsoft > 1)
                updownsoft = 1;
            if (updownsoft < -1)
                updownsoft = -1;
            // The result is clamped to ±1, and values within 0.01 of zero are snapped to 0 so that
            // small residual angles stop the auto-level and yaw drift.
            if (rightleftsoft > -.01f && rightleftsoft < .01f)
                rightleftsoft = 0;
            if (updownsoft > -.01f && updownsoft < .01f)
                updownsoft = 0;
            rightleftsoftabs = Mathf.Abs(rightleftsoft);
            updownsoftabs = Mathf.Abs(updownsoft);

            //tilt phase
            if (!rotationPast && !realistic)
            {
                if (rotationz < turnRotateBackRotation)
                    transform.Rotate(0, 0, rightleftsoftabs * Time.fixedDeltaTime * -100 * dampening);
                if (rotationz > 360 - turnRotateBackRotation)
                    transform.Rotate(0, 0, rightleftsoftabs * Time.fixedDeltaTime * 100 * dampening);
            }
            //tiltRot
            if (rotationx < turnRotateBackRotation)
                transform.Rotate(updownsoftabs * Time.fixedDeltaTime * -50 * dampening, 0, 0);
            if (rotationx > 360 - turnRotateBackRotation)
                transform.Rotate(updownsoftabs * Time.fixedDeltaTime * 30 * dampening, 0, 0);

            // VTOL below transition speed does not move at all below takeoff speed. Above it, the
            // craft moves vertically from pitch.
            if (vtol && speed < vtolTransMax)
            {
                if (speed >= takeoffspeed)
                {
                    // Local pitch is negated and wrapped to [-180, 180], so nose-up rises. Local
                    // euler 330 becomes +30.
                    var curX = -transform.localEulerAngles.x;
                    while (curX > 180)
                        curX -= 360;
                    while (curX < -180)
                        curX += 360;
                    curX *= Time.fixedDeltaTime;
                    curX *= vtolResponsiveness;
                    var spdMod = speed * 0.0005f;
                    // The clamp acts as max(spdMod, 1). At speed 2000 the factor is 1, and at 4000
                    // it is 2.
                    curX *= Mathf.Clamp(spdMod, 1, spdMod);
                    // Vertical motion fades as speed goes from vtolHoverMax to vtolTransMax. Lerp
                    // clamps t, so below hover it stays full. With defaults, 5000 keeps half.
                    curX = Mathf.Lerp(curX, 0, (speed - vtolHoverMax) / (vtolTransMax - vtolHoverMax));
                    transform.Translate(0, curX, 0, Space.World);

                    if (speed > vtolHoverMax)
                    {
                        // Forward motion ramps in over the same band, while a blimp always gets
                        // the full forward motion.
                        float z = Mathf.Lerp(0, speed / 20 * Time.fixedDeltaTime, (speed - vtolHoverMax) / (vtolTransMax - vtolHoverMax));
                        if (blimp)
                            z = speed / 20 * Time.fixedDeltaTime;
                        transform.Translate(0, 0, z);
                    }
                }
            }
            else
            {
                if (speed >= takeoffspeed)
                    transform.Translate(0, 0, speed / 20 * Time.fixedDeltaTime);
                //dropping
                else if (speed >= minimumAirspeed && !grounded)
                {
                    // Between minimum airspeed and takeoff speed while airborne, the plane sinks.
                    // At minimum airspeed, t is 0 and it drops dropRate per second below its start
                    // or its path height. At takeoff speed there is no extra drop.
                    Vector3 newPos = transform.position + transform.forward * speed / 20 * Time.fixedDeltaTime;
                    if (newPos.y > positiony)
                        newPos.y = Mathf.Lerp(positiony - dropRate * Time.fixedDeltaTime, newPos.y, (speed - minimumAirspeedFactor) / (takeoffspeed - minimumAirspeedFactor));
                    else
                        newPos.y = Mathf.Lerp(newPos.y - dropRate * Time.fixedDeltaTime, newPos.y, (speed - minimumAirspeedFactor) / (takeoffspeed - minimumAirspeedFactor));
                    transform.position = newPos;
                }
                else
                {
                    transform.Translate(0, 0, speed / 20 * Time.fixedDeltaTime);
                    // Grounded or too slow to fly, the plane rolls forward at a fixed height,
                    // using the y sampled before this step.
                    transform.position = transform.position = new Vector3(transform.position.x, positiony, transform.position.z);
                }
            }
            //ground check
            var dir = new Vector3(0, -1, 0);
            RaycastHit hitInfo = new RaycastHit();
            // Below minimum airspeed, the raycast is skipped and the plane is always handled as on
            // the ground. Otherwise it must hit something tagged "runway" within groundHitDist +
            // 0.05, which is 0.28 with the default.
            if (speed < minimumAirspeed || Physics.Raycast(transform.position, dir, out hitInfo, groundHitDist + 0.05f))
                if (speed < minimumAirspeed || hitInfo.collider.gameObject.tag.Equals("runway"))
                {
                    // A hit point of y 0 is treated as no hit from the short cast, so a 1000-unit
                    // cast finds the surface actually below.
                    if (hitInfo.point.y == 0)
                        Physics.Raycast(transform.position, new Vector3(0, -1, 0), out hitInfo, 1000);
                    bool newInfoIsShitty = false;
                    // Non-runway ground below is checked again one unit ahead. Only when both
                    // points miss a runway does the landing fail.
                    if (hitInfo.collider != null && !hitInfo.collider.gameObject.tag.Equals("runway"))
                    {
                        var hitInfo2 = new RaycastHit();
                        Physics.Raycast(transform.position + transform.forward, dir, out hitInfo2, groundHitDist + 0.05f);
                        if (hitInfo2.point.y == 0)
                            Physics.Raycast(transform.position + transform.forward, new Vector3(0, -1, 0), out hitInfo2, 1000);
                        if (hitInfo2.collider != null && !hitInfo2.collider.gameObject.tag.Equals("runway"))
                            newInfoIsShitty = true;
                    }
                    if (newInfoIsShitty)
                        if (speed < minimumAirspeed && carrierSpace)
                        {
                            speed = takeoffspeed + 1;
                            setGrounded(false);
                        }
                        else
                            //crash
                            crashPlane();
                    else
                    {
                        //runway landing
                        setGrounded(true);
                        // The plane is held groundHitDist - 0.1 above the surface. It is snapped
                        // up whenever below that height, and also snapped down when slower than
                        // takeoff.
                        var newY = hitInfo.point.y + groundHitDist - 0.1f;
                        if (transform.position.y < newY || speed < takeoffspeed)
                            transform.position = transform.position = new Vector3(transform.position.x, newY, transform.position.z);
                        // Auto-braking removes groundFriction (20) per second, but only while the
                        // throttle reads exactly 0.
                        if (getThrottle() == 0 && speed > 0 && brakeAutomatically)
                            speed -= groundFriction * Time.fixedDeltaTime;
                        // Below slowspeed, the pitch eases toward groundedRotation at a small
                        // fraction each step, while yaw and roll are kept.
                        if (speed < slowspeed)
                            if (transform.rotation.eulerAngles.x != groundedRotation)
                                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(groundedRotation, transform.eulerAngles.y, transform.eulerAngles.z), Time.fixedDeltaTime * 0.5f);
                    }
                }
                else
                    setGrounded(false);
            else
                setGrounded(false);
            // Throttle -1 maps to 0, 0 maps to half of maxSpeed (3000), and 1 maps to maxSpeed.
            desiredSpeed = (getThrottle() + 1) / 2 * maxSpeed;
            var prevSpeed = speed;
            if (speed != desiredSpeed)
            {
                var amt = throttleRate * Time.fixedDeltaTime;
                if (speed < desiredSpeed)
                {
                    if (grounded && carrierSpace)
                    {
                        // The carrier catapult adds 0.75 × takeoffspeed per second, so 1800 is
                        // reached in about 1.33 s and is capped at takeoffspeed.
                        speed += takeoffspeed * 0.75f * Time.fixedDeltaTime;
                        if (speed > takeoffspeed)
                            speed = takeoffspeed;
                    }
                    else if (grounded && getThrottle() < 0.5f)
                        speed += amt * 0.2f;
                    else
                        speed += amt;
                    if (speed > desiredSpeed)
                        speed = desiredSpeed;
                }
                else
                {
                    // Airborne deceleration is decelerationFactor times the usual rate: 700 per
                    // second by default. On the carrier it is half of minimumAirspeed per second.
                    if (!grounded)
                        speed -= amt * decelerationFactor;
                    else if (carrierSpace)
                        speed -= minimumAirspeed * 0.5f * Time.fixedDeltaTime;
                    else
                        speed -= amt;
                    if (speed < desiredSpeed)
                        speed = desiredSpeed;
                }
            }
            // The takeoff hint fires on the step where speed first rises to minimum airspeed.
            if (settings.helpsOn && settings.helps.showTakeoff)
                if (!(prevSpeed >= minimumAirspeed))
                    if (!(speed < minimumAirspeed))
                        settings.helps.TakeoffHelp();
            // In the air, speed can never fall below minimum airspeed; only on the ground can it
            // reach 0.
            var min = minimumAirspeed;
            if (grounded)
                min = 0;
            speed = Mathf.Clamp(speed, min, maxSpeed);
            // Exhaust length follows the throttle target, not the actual speed. Half throttle
            // gives 2.5 with a maxExhaustForce of 5.
            if (leftExhaust != null)
                leftExhaust.force = leftExhaust.force = new Vector3(leftExhaust.force.x, leftExhaust.force.y, desiredSpeed / maxSpeed * maxExhaustForce);
            if (rightExhaust != null)
                rightExhaust.force = rightExhaust.force = new Vector3(rightExhaust.force.x, rightExhaust.force.y, desiredSpeed / maxSpeed * maxExhaustForce);
            // When the game accepts the landing, it is counted once and the airport is cleared
            // until the next trigger entry.
            if (landedAtAirport != null)
                if (!landedAtAirport.Equals(string.Empty))
                    if (settings.game.landed(landedAtAirport, transform, (int)speed))
                    {
                        if (settings.distance != null)
                            settings.distance.tooClose = true;
                        settings.helps.BumpSuccessfulLandings();
                        landedAtAirport = null;
                    }
            if (settings.distance != null)
                if (grounded && landedAtAirportNumber == Game.destinationAirport)
                    settings.distance.tooClose = true;
                else
                    settings.distance.tooClose = false;
            if (grounded && atAirport != null)
                if (!atAirport.Equals(string.Empty))
                {
                    // The touchdown is reported once per entry into a gear zone, because atAirport
                    // is cleared right after.
                    settings.game.touchedDown(atAirport);
                    atAirport = null;
                }
            if (settings.stormEffect.windy && !grounded)
            {
                // Wind weakens near the surface by the fraction of windDistanceLerp to the ground.
                // With windDistanceLerp 100 and ground 25 below, the factor is 0.25. With no hit,
                // the wind is full.
                Physics.Raycast(transform.position, dir, out hitInfo, settings.stormEffect.windDistanceLerp);
                var windLerp = 1f;
                if (hitInfo.collider)
                    windLerp = hitInfo.distance / settings.stormEffect.windDistanceLerp;
                transform.position = transform.position = new Vector3(transform.position.x + settings.stormEffect.wind.x * Time.fixedDeltaTime * windLerp * windMultiplier, transform.position.y, transform.position.z);
                transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + settings.stormEffect.wind.z * Time.fixedDeltaTime * windLerp * windMultiplier);
                transform.position = transform.position = new Vector3(transform.position.x, transform.position.y + settings.stormEffect.wind.y * Time.fixedDeltaTime * windLerp * windMultiplier, transform.position.z);
                if (settings.stormEffect.doWindRot)
                    transform.Rotate(settings.stormEffect.windRot * Time.fixedDeltaTime * windLerp * windMultiplier);
            }
            if (settings.helpsOn && settings.helps.showDestinationDir)
                if (!grounded && destination != null)
                {
                    Vector3 dirToDest = destination.transform.position - transform.position;
                    Quaternion targetRot = Quaternion.LookRotation(dirToDest);
                    // Yaw difference to the destination is taken without wrapping. Holding within
                    // 20 degrees for over 8 seconds triggers the steady-flight help.
                    float rotDiff = Mathf.Abs(transform.rotation.eulerAngles.y - targetRot.eulerAngles.y);
                    if (rotDiff > 20)
                        directionLinedUpStartTime = 0;
                    else if (directionLinedUpStartTime == 0)
                        directionLinedUpStartTime = Time.timeSinceLevelLoad;
                    else if (Time.timeSinceLevelLoad - directionLinedUpStartTime > 8)
                        settings.helps.FlyingSteady();
                }
            if (settings.soundOn)
            {
                // Speed weighs 0.35 and throttle 0.15, so pitchMult peaks at 0.5. A small prop in
                // the air then reaches a pitch of 1.5 rather than 2.2.
                var pitchMult = (speed * 0.35f + desiredSpeed * 0.15f) / maxSpeed;
                if (smallProp)
                    if (grounded)
                        audioSource.pitch = Mathf.Lerp(0.75f, 2.2f, pitchMult);
                    else
                        audioSource.pitch = Mathf.Lerp(0.8f, 2.2f, pitchMult);
                else if (largeProp)
                    audioSource.pitch = Mathf.Lerp(0.9f, 1.3f, pitchMult);
                else if (smallJet)
                    audioSource.pitch = Mathf.Lerp(0.8f, 1.8f, pitchMult);
                else if (largeJet)
                    audioSource.pitch = Mathf.Lerp(0.9f, 1.3f, pitchMult);
            }
        }
    }

    /// <summary>
    /// The tags are tested in a fixed order: gear zone, any tag containing "airport", carrier, help
    /// zone. Any other trigger crashes the plane.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "gearcontroller")
        {
            if (gear != null)
                gear.SetActive(true);
            atAirport = other.gameObject.transform.parent.name;
        }
        else if (other.gameObject.tag.IndexOf("airport") != -1)
        {
            landedAtAirport = other.gameObject.transform.parent.name;
            // The number is the parent name after its first seven characters, so "Airport3" gives
            // 3. int.Parse throws if the rest is not a number.
            landedAtAirportNumber = int.Parse(landedAtAirport.Substring(7));
        }
        else if (other.CompareTag("carrier"))
            carrierSpace = true;
        else if (other.gameObject.tag == "helps")
        {
            autoLandZone = other.gameObject;
            settings.helps.EnterTriggered(other.gameObject);
        }
        else
            crashPlane();
    }

    /// <summary>
    /// Deactivating the plane's object stops its FixedUpdate. The explosion objects are moved to
    /// the crash point and shown.
    /// </summary>
    public virtual void crashPlane()
    {
        crashed = true;
        settings.Crash();
        gameObject.SetActive(false);
        var site1 = explosion;
        site1.transform.position = transform.position;
        site1.SetActive(true);
        if (settings.soundOn)
        {
            var audioClip = settings.explosionAudioClip;
            // The explosion sound plays from a new object at the crash point. The enable toggle
            // starts playback of the just-assigned clip.
            var o = new GameObject();
            o.transform.position = transform.position;
            var source = (AudioSource)o.AddComponent(typeof(AudioSource));
            source.clip = audioClip;
            source.loop = false;
            source.playOnAwake = true;
            source.volume = 1;
            if (site1.name.StartsWith("BigExplosion"))
                source.pitch = 1;
            else
                source.pitch = 1.3f;
            // Names starting with "OZep" override the pitch chosen from the explosion's name.
            if (name.StartsWith("OZep"))
                source.pitch = 0.7f;
            source.rolloffMode = AudioRolloffMode.Linear;
            source.enabled = false;
            source.enabled = true;
        }
        if (explosion2)
        {
            var site2 = explosion2;
            site2.transform.position = transform.position;
            site2.SetActive(true);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // The gear is only hidden when leaving the gear zone while moving. At speed 0 the exit is
        // ignored entirely.
        if (other.gameObject.tag == "gearcontroller" && speed > 0)
        {
            if (gear != null)
                gear.SetActive(false);
            atAirport = null;
        }
        else if (other.CompareTag("carrier"))
            carrierSpace = false;
        else if (other.gameObject.tag.IndexOf("airport") != -1)
        {
            landedAtAirport = null;
            landedAtAirportNumber = 0;
        }
        else if (other.gameObject.tag == "helps")
        {
            autoLandZone = null;
            settings.helps.ExitTriggered(other.gameObject);
        }
    }

    /// <summary>
    /// Side effects run only on an actual change. A takeoff shows the direction help, and a help
    /// zone is exited on landing and re-entered on takeoff. The landing sound plays on touchdown.
    /// </summary>
    public virtual void setGrounded(bool newGrounded)
    {
        if (grounded != newGrounded)
        {
            grounded = newGrounded;
            if (settings.helpsOn && settings.helps.showDestinationDir)
                if (!grounded)
                    settings.helps.DirHelp();
            if (autoLandZone)
                if (grounded)
                    settings.helps.ExitTriggered(autoLandZone);
                else
                    settings.helps.EnterTriggered(autoLandZone);
            if (settings.soundOn)
                if (grounded && playLandingSound)
                    audioSource.PlayOneShot(settings.landingAudioClip);
        }
    }
}
