/*
 * Orbits this object, which holds the camera, from one-finger swipes, and turns short taps or
 * quick double mouse presses on "touchable" colliders into camera-path moves. Each Update copies
 * the swipe and path flags from the scene's MovementScript2, decides from them whether orbiting is
 * active, and tracks whether the UI is under the pointer and the parent's current local rotation.
 * LateUpdate then adds the swipe velocity to clamped pitch and yaw angles and lets the velocity
 * fade. A tap or double press raycasts from the camera, and clickToMove picks a path by the hit
 * object's name, writes the current view into one end of that path's orientations, and asks
 * MovementScript2 to play it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;
 
[AddComponentMenu("Camera-Control/SmoothOrbitCam")]
public class NewSwiperRotation2 : TouchLogicV2
{
	private EventSystem eventSystem;
	private Camera cam;
	private AudioListener audioListener;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Seconds a single touch has stayed about in place, added up while it stays and set back to 0
	/// when there are no touches; under 0.2 when the touch ends counts as a tap.
	/// </summary>
	public float touchDuration;
	/// <summary>
	/// Copy of touch 0 taken while the touch stays; singleOrDouble reads its tapCount and position
	/// 0.3 s later, so they reflect that moment, not the current input.
	/// </summary>
	private Touch touch;
	private Coroutine tapRoutine;

	public float MinRotX;
	public float MaxRotX;
	public float MinRotY;
	public float MaxRotY;

    public float MinRotX_Mouse;
    public float MaxRotX_Mouse;
    public float MinRotY_Mouse;
    public float MaxRotY_Mouse;

    /// <summary>
    /// Local Euler angles taken once, on the first frame swiping is allowed with no UI under the
    /// pointer.
    /// </summary>
    public Vector3 origCamParentRot;
    /// <summary>
    /// Refreshed every frame that swiping is allowed with no UI under the pointer; clickToMove
    /// writes it into a path's orientations so the path starts or ends at the view the user is
    /// looking at.
    /// </summary>
    public Vector3 newCamParentRot;

    public bool activate;
    public bool ableToSwipe;
    public bool attachingSwiperCamToOrbitCam;
    public bool camParentAt_StartPoint;
    public bool camParentAt_EndPoint;

    /// <summary>
    /// Yaw clamp range for rotationYAxis; when both are 0 the clamp is skipped.
    /// </summary>
    public float xMinLimit;
    public float xMaxLimit;
   
    /// <summary>
    /// Degrees added to yaw (X) and taken from pitch (Y) each active LateUpdate; swipes add to them
    /// and a Lerp pulls them back toward 0.
    /// </summary>
    private float velocityX;
    private float velocityY;
    /// <summary>
    /// Yaw and pitch in degrees that LateUpdate builds the rotation from; resetPosition reseeds
    /// both from the transform.
    /// </summary>
    public float rotationYAxis;
	public float rotationXAxis;
    private Quaternion rotation;

    public bool uiBlocking;
    private Vector3 angles;

    private MovementScript2 movementScript2;
    private LevelProject levelProject;

    /// <summary>
    /// After the capture of origCamParentRot, this stays at 1 until swiping is disallowed with no
    /// UI under the pointer, which sets it back to 0 and allows the next capture.
    /// </summary>
    private int ableToSwipeCounter;
    /// <summary>
    /// Makes resetPosition run only on the first frame of each active spell: it goes 1, then climbs
    /// to 11, drops to 2, and cycles like that until activate is false.
    /// </summary>
    private int activateCounter;

    [Header("CargoDrone")]
    public GameObject cargoDrone;
    public GameObject DroneSound;

    public float m_X;
    public float m_Y;
    /// <summary>
    /// Same kind of one-shot latch for mouse presses, so checkSingleOrDoubleClick runs once per
    /// press.
    /// </summary>
    private int clickCounter;
    /// <summary>
    /// The two press times are written in turn, the slot chosen by oneForTrue, and compared to find
    /// a double press.
    /// </summary>
    private float clickTime1;
    private float clickTime2;
    private float clickDeltaTime;
    private bool pressingClick;

    [Header("Touch")]
    public bool touching;
    public float t_X;
    public float t_Y;

    [Header("HUD Display")]
    public Text posX;
    public Text posY;
    public Text posZ;
    public Text rotX;
    public Text rotY;
    public Text rotZ;
    public Text distance;
    public Text closerPoint;
    public Text posX2;
    public Text posY2;
    public Text posZ2;
    public Text rotX2;
    public Text rotY2;
    public Text rotZ2;
    public Text distance2;

    private ArrayList forward = new ArrayList();
    private ArrayList backward = new ArrayList();

	public float xSpeed = 5.0f;
	public float ySpeed = 5.0f;

	/// <summary>
	/// Pitch clamp range for rotationXAxis; when both are 0 the clamp is skipped.
	/// </summary>
	public float yMinLimit = -20f;
	public float yMaxLimit = 40f;
    /// <summary>
    /// Velocity decay rate: at 60 frames per second the Lerp factor is 10 × 1/60 ≈ 0.17, so each
    /// frame keeps about 83% of the velocity.
    /// </summary>
    public float smoothTime = 10f;

    /// <summary>
    /// Preset Euler angles that clickToMove uses as the far end of the room 2 path.
    /// </summary>
    private ArrayList room2_forward = new ArrayList();
    private ArrayList room2_backward = new ArrayList();

    private ArrayList room3_forward = new ArrayList();
    private ArrayList room3_backward = new ArrayList();

    [Header("Mouse")]
    public float m_rSpeed = 3.0f;

    private bool oneForTrue = true;
    /// <summary>
    /// Update sets this to 0.48 on every frame, so a value set in the Inspector does not last past
    /// the first frame.
    /// </summary>
    public float t_rSpeed = 0.3f;

    /// <summary>
    /// Fills the preset tables and takes child 0 as the cargo drone and child 1 as the drone sound,
    /// so the object needs at least two children in that order.
    /// </summary>
    void Awake()
    {
        room2_forward.Clear();
        room2_forward.Add(new Vector3(6.463203f, 58.8439f, 0.01819988f));
        room2_forward.Add(new Vector3(6.9f, 42.7502f, 0f));

        room2_backward.Clear();
        room2_backward.Add(new Vector3(3.012714f, 235.6585f, 0f));
        room2_backward.Add(new Vector3(353.6722f, 246.3509f, 357.2431f));

        room3_forward.Clear();
        room3_forward.Add(new Vector3(6.9f, 42.7502f, 0f));
        room3_forward.Add(new Vector3(7.199901136f, 58.34893f, 0f));

        room3_backward.Clear();
        room3_backward.Add(new Vector3(353.6738f, 246.3509f, 357.2434f));
        room3_backward.Add(new Vector3(3.352821f, 250.465f, 358.4675f));
        cargoDrone = transform.GetChild(0).gameObject;
        DroneSound = transform.GetChild(1).gameObject;
    }

	void Start()
	{
        // The camera is used for raycasts and is switched on and off by setCameraAudioEnable; the
        // audio listener may be missing.
        cam = gameObject.GetComponentInChildren<Camera>();
        audioListener = gameObject.GetComponentInChildren<AudioListener>();
        movementScript2 = FindObjectOfType<MovementScript2>();
        levelProject = FindObjectOfType<LevelProject>();
        // With no event system, eventSystem stays null and Update never changes uiBlocking.
        if (EventSystem.current != null)
        {
            eventSystem = EventSystem.current;
        }
	}

	public override void Update()
	{
        
        // Runs the base class's per-frame logic before the flags below are copied from
        // MovementScript2.
        base.Update();
        ableToSwipe = movementScript2.ableToSwipe;
        attachingSwiperCamToOrbitCam = movementScript2.attachingSwiperCamToOrbitCam;
        camParentAt_StartPoint = movementScript2.camParentAt_StartPoint;
        camParentAt_EndPoint = movementScript2.camParentAt_EndPoint;

        // For a path whose start point name contains "startPoint", orbiting follows ableToSwipe
        // alone; for any other path, the camera parent must also be at the start or end point.
        // With no current path, activate keeps its previous value.
        if (movementScript2.curCameraPath != null && movementScript2.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.name.Contains("startPoint"))
        {
            if (ableToSwipe)
            {
                setActivate(true);
            }
            else
            {
                setActivate(false);
            }
        }
        else if(movementScript2.curCameraPath != null && !movementScript2.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.name.Contains("startPoint"))
        {
            if ((ableToSwipe && camParentAt_StartPoint) || (ableToSwipe && camParentAt_EndPoint))
            {
                setActivate(true);
            }
            else
            {
                setActivate(false);
            }
        }

        t_rSpeed = 0.48f;

        if (ableToSwipe && eventSystem != null)
        {
            // Checks the pointers with ids 0, 1 and 2. While swiping is not allowed, uiBlocking
            // keeps its last value.
            if (EventSystem.current.IsPointerOverGameObject(0) || EventSystem.current.IsPointerOverGameObject(1) || EventSystem.current.IsPointerOverGameObject(2))
            {
                uiBlocking = true;
            }
            else
            {
                uiBlocking = false;
            }
        }

        // Turns a held press into one check: the check runs on the first frame only, then
        // oneForTrue flips so the next press writes the other time slot.
        if (pressingClick)
        {
            clickCounter += 1;
            if (clickCounter == 1)
            {
                checkSingleOrDoubleClick();
                oneForTrue = !oneForTrue;
            }
            else if (clickCounter > 10)
            {
                clickCounter = 2;
            }
        }
        else
        {
            clickCounter = 0;
        }

        if (!uiBlocking && ableToSwipe && ableToSwipeCounter == 0)
        {           
            ableToSwipeCounter += 1;
            if(ableToSwipeCounter == 1)
            {
                origCamParentRot = transform.localEulerAngles;
            }
            else if (ableToSwipeCounter > 10)
            {
                ableToSwipeCounter = 2;
            }
        }
        else if (!uiBlocking && !ableToSwipe)
        {
            ableToSwipeCounter = 0;
        }


        if (!uiBlocking && ableToSwipe)
        {
            newCamParentRot = transform.localEulerAngles;
        }

        // Because && binds tighter than ||, the drone is shown when swiping is allowed and a drone
        // exists, or when the current path's end point name contains "360View".
        if(ableToSwipe && cargoDrone != null || movementScript2.curCameraPath != null && movementScript2.curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint.name.Contains("360View"))
        {
            cargoDrone.SetActive(true);
        }
        else if(!ableToSwipe && cargoDrone != null)
        {
            cargoDrone.SetActive(false);
        }
    }

    /// <summary>
    /// Runs after every Update, so activate and the swipe flags set this frame are already in
    /// place.
    /// </summary>
    void LateUpdate()
    {
        if (activate)
        {
            activateCounter += 1;
            if(activateCounter == 1)
            {
                // Reseeds the angles from the current rotation on the first active frame, so
                // orbiting resumes from where a path left the camera instead of from stale angles.
                resetPosition();
            }
            else if(activateCounter > 10)
            {
                activateCounter = 2;
            }
        }
        else
        {
            activateCounter = 0;
        }

        if (activate)
        {
            
            // Swipe input counts only with exactly one touch held and no UI under it, no chapter
            // shown on the drone, the path at either end (percentage 0 or 100), and no attach or
            // path playback in progress.
            if ((Input.touchCount == 1 && touching && !uiBlocking) && Input.touchCount == 1 && ableToSwipe)
            {
                if (!cargoDrone.GetComponent<CargoDrone2Behavior>().showingChapter)
                {
                    if (movementScript2.percentage == 0f || movementScript2.percentage == 100f)
                    {
                        if (!attachingSwiperCamToOrbitCam && !movementScript2.curCamPathIsPlaying)
                        {
                            // The ratio scales for frame time against touch time, and the 0.001
                            // keeps it finite when the touch delta time is 0. For example, a 20 px
                            // move right with xSpeed 5 and both times 0.016 s gives 5 × −20 ×
                            // (0.016/0.017) × 0.01 ≈ −0.94 degrees added to velocityX.
                            velocityX += xSpeed * -Input.GetTouch(0).deltaPosition.x * (Time.deltaTime / (Input.GetTouch(0).deltaTime + 0.001f)) * 0.01f;
                            velocityY += ySpeed * -Input.GetTouch(0).deltaPosition.y * (Time.deltaTime / (Input.GetTouch(0).deltaTime + 0.001f)) * 0.01f;               
                        }
                    }
                }
            }

            rotationYAxis += velocityX;
            rotationXAxis -= velocityY;

            // Maps pitch above 180 to a negative angle, so 350 becomes −10 and can be clamped
            // against a negative yMinLimit. Exactly 180 or 360 are left as they are.
            if(rotationXAxis > 180f && rotationXAxis < 360f)
            {
                rotationXAxis = rotationXAxis - 360f;
            }

            if (yMinLimit != 0f || yMaxLimit != 0f)
            {
                // With the defaults, −20 to 40, a pitch of −30 becomes −20.
                rotationXAxis = Mathf.Clamp(rotationXAxis, yMinLimit, yMaxLimit);
            }

            if(xMinLimit != 0f || xMaxLimit != 0f)
            {
                rotationYAxis = Mathf.Clamp(rotationYAxis, xMinLimit, xMaxLimit);
            }
               

            // Roll is always 0, and the result is set as a world rotation, not a local one.
            Quaternion toRotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);
            rotation = toRotation;

            transform.rotation = rotation;

            velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
        }
    }

    // executed when a new touch is detected
    public override void OnMouseBegan()
    {
        // Update's clickCounter latch turns this flag into a single checkSingleOrDoubleClick call
        // per press.
        pressingClick = true; 
    }

    // executed when a touch has stayed about the same position for a time
    public override void OnMouseStayed()
    {
    }

    // executed when a touch has moved
    public override void OnMouseMoved()
    {
    }

    // executed when a touch has ended
    public override void OnMouseEnded()
    {
        pressingClick = false;
    }

    // executed when there are no touches at all
    public override void OnNoTouches()
    {
        touchDuration = 0f;
    }

    // executed when a new touch is detected
    public override void OnTouchBeganAnywhere()
    {
        touching = true;
    }

    // executed when a touch has stayed about the same position for a time
    public override void OnTouchStayedAnywhere()
    {        
        // Time and the touch copy are only updated while exactly one finger is down and no attach
        // or path playback is running.
        if (Input.touchCount == 1 && !attachingSwiperCamToOrbitCam && !movementScript2.curCamPathIsPlaying)
        {
            touchDuration += Time.deltaTime;
           
            // get the touch under its own variable for later use
            touch = Input.GetTouch(0);
        }

    }

    // executed when a touch has moved
    public override void OnTouchMovedAnywhere()
    {
    }

    // executed when a touch has ended
    public override void OnTouchEndedAnywhere()
    {

        touching = false;
        // A touch counts as short when it stayed less than 0.2 s and is the only one. The same
        // attach and playback guards apply as for swiping.
        if (touchDuration <  0.2f && Input.touchCount == 1 && !attachingSwiperCamToOrbitCam && !movementScript2.curCamPathIsPlaying) // see if the touch was short
        {

            tapRoutine = StartCoroutine(singleOrDouble());
        }
    }

    /// <summary>
    /// Waits 0.3 s so a second tap can raise the stored tapCount. Only a count of 2 acts: it
    /// raycasts from the stored touch position and moves on a "touchable" hit.
    /// </summary>
    IEnumerator singleOrDouble()
    {
        yield return new WaitForSeconds(0.3f);
        if (touch.tapCount == 1)
        {
        }
        else if (touch.tapCount == 2)
        {
            // Stops the coroutine held in tapRoutine, which is the one most recently started.
            StopCoroutine(tapRoutine);

            ray = cam.ScreenPointToRay(touch.position);

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider)
                {
                    if (hit.collider.tag.Equals("touchable"))
                    {
                        clickToMove();
                    }
                }
                Debug.DrawLine(ray.origin, hit.point, Color.red);
            }
        }
    }

    /// <summary>
    /// For example, a press at 5.00 s goes to clickTime1 and the next press at 5.15 s goes to
    /// clickTime2, giving a 0.15 s gap, which is under 0.2, so a raycast is made from the mouse. A
    /// third press at 5.30 s overwrites clickTime1 and the gap is 0.15 again, so any press within
    /// 0.2 s of the one before it fires. Nothing fires until both slots have been written.
    /// </summary>
    private void checkSingleOrDoubleClick()
    {
        if (oneForTrue)
        {
            clickTime1 = Time.time;
        }
        else 
        {
            clickTime2 = Time.time;
            
        }

        if (clickTime1 != 0f && clickTime2 != 0f)
        {
            clickDeltaTime = Mathf.Abs(clickTime2 - clickTime1);
            if (clickDeltaTime > 0 && clickDeltaTime < 0.2f)
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);


                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider)
                    {
                        if(hit.collider.tag.Equals("touchable"))
                        {
                            clickToMove();
                        }
                    }
                    Debug.DrawLine(ray.origin, hit.point, Color.red);
                }
            }
            else if (clickDeltaTime > 0.2f)
            {
     
            }
        }
    }

    /// <summary>
    /// Turns the camera and, if there is one, its audio listener on or off together.
    /// </summary>
    public void setCameraAudioEnable(bool TorF)
    {
        cam.enabled = TorF;
        if (audioListener != null)
        {
            audioListener.enabled = TorF;
        }
    }

    public void setActivate(bool TorF)
    {
        activate = TorF;
    }
    
    /// <summary>
    /// Reads world Euler angles, so a pitch such as 350 comes back as 350; LateUpdate then wraps it
    /// to −10.
    /// </summary>
    public void resetPosition()
    {
        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
    }

    /// <summary>
    /// Uses the hit field from the raycast just made by the caller, so it must run right after that
    /// raycast. Named doors choose fixed paths; the "_360" paths are played with true and have both
    /// orientation ends set, while other paths are played with false and only have their start set
    /// to the current view.
    /// </summary>
    private void clickToMove()
    {
        if (!movementScript2.attachingSwiperCamToOrbitCam && !cargoDrone.GetComponent<CargoDrone2Behavior>().showingChapter)
        {
            CameraPathAnimator cameraPathAnim;
            CameraPathOrientationList orientationListForward;
            // Entering the tomb: the path starts from the current view, the whoosh plays, and the
            // path is played with false.
            if (hit.transform.gameObject.name.Equals("Door1_In"))
            {
                DroneWhoosh.Whoosh();
                cameraPathAnim = (CameraPathAnimator)Data.CameraPaths["tomb"];
                orientationListForward = cameraPathAnim.cameraPath.orientationList;
                orientationListForward[0].rotation.eulerAngles = newCamParentRot;
                cameraPathAnim.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
                movementScript2.cameraPathPlay(cameraPathAnim, false);

                if (movementScript2.curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null)
                {
                    movementScript2.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
                }

                return;
            }
            else if (hit.transform.gameObject.name.Equals("Door2_In"))
            {
                // Starts the drone sound only if it is not already playing, then sets it to loud.
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                cameraPathAnim = (CameraPathAnimator)Data.CameraPaths["room2_360"];
                orientationListForward = cameraPathAnim.cameraPath.orientationList;
                int intForward = orientationListForward.numberOfPoints;
                orientationListForward[0].rotation.eulerAngles = newCamParentRot;
                // Going forward into room 2: from the current view to the second preset in
                // room2_forward, which is also written to the end point transform.
                orientationListForward[1].rotation.eulerAngles = (Vector3)room2_forward[1];
                cameraPathAnim.GetComponent<CameraPathStartEnd>().EndPoint.localEulerAngles = (Vector3)room2_forward[1];

                movementScript2.cameraPathPlay(cameraPathAnim, true);

                return;
            }
            else if (hit.transform.gameObject.name.Equals("Door2_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                cameraPathAnim = (CameraPathAnimator)Data.CameraPaths["room2_360"];
                orientationListForward = cameraPathAnim.cameraPath.orientationList;
                int intForward = orientationListForward.numberOfPoints;
                // Going back out of room 2: the path starts at the first room2_backward preset and
                // ends at the current view.
                orientationListForward[0].rotation.eulerAngles = (Vector3)room2_backward[0];
                orientationListForward[1].rotation.eulerAngles = newCamParentRot;
                cameraPathAnim.GetComponent<CameraPathStartEnd>().EndPoint.localEulerAngles = newCamParentRot ;

                movementScript2.cameraPathPlay(cameraPathAnim, true);

                return;
            }
            else if (hit.transform.gameObject.name.Equals("Door3_In"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                cameraPathAnim = (CameraPathAnimator)Data.CameraPaths["room3_360"];
                orientationListForward = cameraPathAnim.cameraPath.orientationList;
                int intForward = orientationListForward.numberOfPoints;
                orientationListForward[0].rotation.eulerAngles = newCamParentRot;
                // The same angles as room3_forward[1], written as literals.
                orientationListForward[1].rotation.eulerAngles = new Vector3(7.199901136f, 58.34893f, 0);
                cameraPathAnim.GetComponent<CameraPathStartEnd>().EndPoint.localEulerAngles = new Vector3(7.199901136f, 58.34893f, 0);

                movementScript2.cameraPathPlay(cameraPathAnim, true);

                return;
            }
            else if (hit.transform.gameObject.name.Equals("Door3_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                cameraPathAnim = (CameraPathAnimator)Data.CameraPaths["room3_360"];
                orientationListForward = cameraPathAnim.cameraPath.orientationList;
                int intForward = orientationListForward.numberOfPoints;
                // The same x and y as room3_backward[0], but with zero roll.
                orientationListForward[0].rotation.eulerAngles = new Vector3(353.6738f, 246.3509f, 0);
                orientationListForward[1].rotation.eulerAngles = newCamParentRot;
                cameraPathAnim.GetComponent<CameraPathStartEnd>().EndPoint.localEulerAngles = newCamParentRot;

                movementScript2.cameraPathPlay(cameraPathAnim, true);

                return;
            }
            else if (hit.transform.gameObject.name.Equals("DoorFinal_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                // Final exit: the path starts from the current view and is played with false,
                // without the whoosh.
                cameraPathAnim = (CameraPathAnimator)Data.CameraPaths["finish_360"];
                orientationListForward = cameraPathAnim.cameraPath.orientationList;
                orientationListForward[0].rotation.eulerAngles = newCamParentRot;
                cameraPathAnim.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
                movementScript2.cameraPathPlay(cameraPathAnim, false);

                return;
            }
            // Any other touchable object's name is used as the key into Data.CameraPaths.
            DroneWhoosh.Whoosh();
            cameraPathAnim = (CameraPathAnimator)Data.CameraPaths[hit.transform.gameObject.name];
            orientationListForward = cameraPathAnim.cameraPath.orientationList;
            orientationListForward[0].rotation.eulerAngles = newCamParentRot;
            cameraPathAnim.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
            movementScript2.cameraPathPlay(cameraPathAnim, false);

            // After playback starts, if MovementScript2's current path has a camera system, its
            // start point is also set to the current view.
            if (movementScript2.curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null)
            {
                movementScript2.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
            }

        }
    }
}
