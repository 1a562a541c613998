/*
 * Drives a camera that orbits settings.target. Update turns a drag inside a touch zone into yaw
 * and pitch offsets, which are held as committed values plus in-progress values that are folded in
 * when the touch ends. LateUpdate places the camera from the target's rotation plus those offsets,
 * pulls it back after a crash, and aims it at the target. OnEnable needs PlaneMovement on the
 * target and PlaneFollow on followCamera. An optional skybox camera copies this camera's pose and
 * is switched on and off with it.
 */
using UnityEngine;

[System.Serializable]
public class WingCameraScript : MonoBehaviour
{
    public Camera followCamera;

    public Settings settings;

    public float distanceModifier;

    private float distance;

    private float curDistance;

    private float height;

    private bool alwaysTrue;

    private Vector2 downPosition;

    private Vector3 origRot;

    private Rect touchZone;

    private bool dragging;

    private float rotDelta;

    private float rotDeltaCurrent;

    private float xMin;

    private PlaneMovement planeMovement;
    public Camera skyboxCamera;

    public bool allowPositioning;

    private float rotDeltaVert;

    private float rotDeltaVertCurrent;

    public float touchMargin;

    public WingCameraScript()
    {
        distanceModifier = 1.4f;
        alwaysTrue = true;
        // xMin is the lowest pitch offset allowed while the plane is grounded.
        xMin = 48.5f;
        touchMargin = 0.25f;
    }

    public virtual void Start()
    {
        var sw = Screen.width;
        var sh = Screen.height;
        var x1 = Screen.width * touchMargin;
        var y1 = Screen.height * touchMargin;
        // Rect takes a width and height, so the zone runs from the margin to the right and top
        // edges; at 1920x1080 with a margin of 0.25 it covers x 480 to 1920 and y 270 to 1080,
        // leaving out the left and bottom quarters.
        touchZone = new Rect(x1, y1, sw - x1, sh - y1);
        rotDelta = 233;
        rotDeltaVert = xMin;

        // Clearing only depth keeps the colour already drawn by earlier cameras, such as the
        // skybox camera.
        if (settings.useSkyboxCamera) GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;

        float aspect = (float)Screen.width / Screen.height;
        // On wide screens (aspect 1.58 or more, e.g. 16:9 at about 1.78) the modifier drops from
        // 1.4 to 1.12.
        if (!(aspect < 1.58f))
        {
        distanceModifier *= 0.8f;
        }
    }

    public virtual void Update()
    {
        if (!allowPositioning || !settings.inputOK) return;

        // These flags are declared outside the loop, so once one touch sets a flag it stays set
        // for later touches in the same frame.
        var spawnDrag = false;
        var dragFirst = false;
        var dragLast = false;

        foreach (Touch touch in Input.touches)
        {
            //rotate camera with one touch
            Vector2 curPos = touch.position;

            // A touch that begins outside the zone matches none of these branches and is ignored,
            // as are stationary and cancelled touches.
            if (touch.phase == TouchPhase.Began && touchZone.Contains(curPos))
            {
            dragFirst = true;
            }
            else
            {
            if (touch.phase == TouchPhase.Ended)
            {
            dragLast = true;
            }
            else
            {
            if (touch.phase == TouchPhase.Moved)
            {
            spawnDrag = true;
            }
            }
            }


            if (dragFirst || dragLast || spawnDrag)
            {
            if (dragFirst)
            {	//start rotating
            dragging = true;
            downPosition = curPos;
            }
            else
            {
            if (dragLast)
            {	//stop rotating
            dragging = false;


            // When a touch is released while grounded and the total pitch is below xMin, the
            // pending pitch is set so the committed total equals xMin, matching the clamp in
            // LateUpdate.
            if (!(rotDeltaVertCurrent + rotDeltaVert >= xMin || !planeMovement.grounded))
            {		//constrain on ground
            rotDeltaVertCurrent = xMin - rotDeltaVert;	//set to min Y to avoid sudden jump
            }
            rotDelta += rotDeltaCurrent;
            rotDeltaCurrent = 0;
            rotDeltaVert += rotDeltaVertCurrent;
            rotDeltaVertCurrent = 0;
                    
            }
            else
            {
            if (spawnDrag && dragging)
            {
            Vector2 dragPos = curPos - downPosition;
            // Each pixel dragged from where the touch began adds 0.1 to the offset; for example,
            // 100 px to the right adds 10 to the yaw.
            rotDeltaCurrent = origRot.x + dragPos.x * 0.1f;
            rotDeltaVertCurrent = -origRot.y + dragPos.y * 0.1f;
            }
            }
            }
            }
        }

        if (settings.useSkyboxCamera)
        {
        skyboxCamera.transform.position = transform.position;
        skyboxCamera.transform.rotation = transform.rotation;
        }
    }

    public virtual void LateUpdate()
    {
        if (!settings.target) return;

        var currentRotX = settings.target.eulerAngles.x;
        var currentRotZ = settings.target.eulerAngles.z;
        var currentRotY = settings.target.eulerAngles.y;

        transform.position = settings.target.position;

        if (settings.crashed || planeMovement.crashed)
        {
            curDistance = Mathf.Lerp(curDistance, distance * 3.5f, Time.deltaTime);
        }
        else
        {
            curDistance = distance;
        }

        if (allowPositioning)
        {
            Quaternion rotation = Quaternion.Euler(currentRotX, currentRotY, currentRotZ);

            float totalDeltaY = rotDeltaVert + rotDeltaVertCurrent;

            // Applies the same ground clamp as on release, but every frame, so a drag cannot tilt
            // the camera below xMin while grounded.
            if (!(totalDeltaY >= xMin || !planeMovement.grounded))
            {
                totalDeltaY = xMin;
            }

            Vector3 eulerAngles = rotation.eulerAngles;
            eulerAngles.y = rotation.eulerAngles.y + (rotDelta + rotDeltaCurrent);
            rotation.eulerAngles = eulerAngles;

            eulerAngles = rotation.eulerAngles;
            eulerAngles.x = rotation.eulerAngles.x + totalDeltaY;
            rotation.eulerAngles = eulerAngles;

            // Vector3.one has length √3, so the camera ends up about 1.73 × curDistance from the
            // target.
            transform.position -= rotation * Vector3.one * curDistance;
        }
        else
        {
            // Without positioning, the camera sits height/3 above the target and behind it along
            // the target's yaw only, with the distance scaled by distanceModifier.
            Quaternion rotation = Quaternion.Euler(0, currentRotY, 0);

            Vector3 position = transform.position;
            position.y = settings.target.position.y + height / 3;
            transform.position = position;
            transform.position -= rotation * Vector3.left * curDistance * distanceModifier;
        }

        transform.LookAt(settings.target);

        if (settings.useSkyboxCamera)
        {
        // The pose is copied again after LateUpdate has moved this camera, so the skybox view
        // matches the final pose for this frame.
        skyboxCamera.transform.position = transform.position;
        skyboxCamera.transform.rotation = transform.rotation;
        }
    }

    public virtual void OnEnable()
    {
        // height and distance are read only here, so later changes to PlaneFollow take effect only
        // after the camera is re-enabled.
        planeMovement = (PlaneMovement)settings.target.GetComponent(typeof(PlaneMovement));
        PlaneFollow o = (PlaneFollow)followCamera.GetComponent("PlaneFollow");

        height = o.height;
        distance = o.distance;

        if (settings.useSkyboxCamera) skyboxCamera.gameObject.SetActive(true); 
    }

    public virtual void OnDisable()
    {
        if (settings.useSkyboxCamera) skyboxCamera.gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
