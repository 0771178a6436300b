/*
 * Drives an orbiting camera rig and its click-to-fly navigation. Each Update copies swipe and path
 * flags from MovementScript4, decides whether orbiting is active and records the rig's current
 * rotation. LateUpdate then turns a one-finger drag into an angular velocity that decays over time
 * and is applied to the transform. A double tap (from the singleOrDouble coroutine) or two quick
 * mouse presses (from checkSingleOrDoubleClick) raycasts into the scene and stores the result in
 * the shared hit field. clickToMove reads that field, so the raycast must come first. It picks a
 * path from Data.CameraPaths by the hit object's name, rewrites the path's orientation keys around
 * newCamParentRot and hands the path to MovementScript4 to play.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.SceneManagement;
using UnityEngine.UI;



[AddComponentMenu("Camera-Control/SmoothOrbitCam")]
public class NewSwiperRotation4 : TouchLogicV2
{
    /// <summary>
    /// Cached in Start only when EventSystem.current exists; Update uses this null check to decide
    /// whether to test for UI under the pointer.
    /// </summary>
    private EventSystem eventSystem;
    private Camera cam;
    private AudioListener audioListener;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Seconds the single touch has been held, reset by OnNoTouches; a release under 0.2 seconds
    /// counts as a tap.
    /// </summary>
    public float touchDuration = 0;
    private Touch touch;
    /// <summary>
    /// Handle of the most recently started singleOrDouble coroutine.
    /// </summary>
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
    /// Recorded once when swiping becomes possible.
    /// </summary>
    public Vector3 origCamParentRot;
    /// <summary>
    /// Refreshed every frame while swiping is possible and the UI is not in the way; clickToMove
    /// writes it into the first or last key of the next path so the flight joins the current view.
    /// </summary>
    public Vector3 newCamParentRot;

    /// <summary>
    /// Set every Update from the path state; LateUpdate orbits only while it is true.
    /// </summary>
    public bool activate = false;
    public bool ableToSwipe = false;

    public bool attachingSwiperCamToOrbitCam = false;
    public bool camParentAt_StartPoint = false;
    public bool camParentAt_EndPoint = false;

    /// <summary>
    /// Degrees of velocity per pixel of drag, before the 0.01 factor and the frame-time correction
    /// in LateUpdate.
    /// </summary>
    public float xSpeed = 5.0f;
    public float ySpeed = 5.0f;
    /// <summary>
    /// Clamp range for rotationXAxis (pitch); if both limits are zero, no clamp is applied.
    /// </summary>
    public float yMinLimit = -20f;
    public float yMaxLimit = 40f;
    /// <summary>
    /// Clamp range for rotationYAxis (yaw); with both at zero, yaw is not clamped.
    /// </summary>
    public float xMinLimit;
    public float xMaxLimit;
    /// <summary>
    /// Rate at which velocity decays toward zero in LateUpdate.
    /// </summary>
    public float smoothTime = 10f;

    /// <summary>
    /// Degrees added to the accumulated angles each LateUpdate; they keep acting after the finger
    /// lifts, so the rig coasts.
    /// </summary>
    private float velocityX = 0.0f;
    private float velocityY = 0.0f;
    /// <summary>
    /// Accumulated Euler angles that LateUpdate writes to the transform; resetPosition resyncs them
    /// from the transform.
    /// </summary>
    public float rotationYAxis = 0.0f;
    public float rotationXAxis = 0.0f;
    private Quaternion rotation;

    /// <summary>
    /// True while pointer 0, 1 or 2 is over a UI object; only re-evaluated while ableToSwipe is
    /// true.
    /// </summary>
    public bool uiBlocking = false;

    private Vector3 angles;

    private MovementScript4 movementScript4;
    private LevelProject levelProject;

    /// <summary>
    /// Rising-edge detector: goes from 0 to 1 once when swiping becomes possible and stays at 1
    /// until swiping is lost.
    /// </summary>
    private int ableToSwipeCounter = 0;
    /// <summary>
    /// Counts frames of activate, wrapping from 11 to 2, so the value 1 (which triggers
    /// resetPosition) occurs only on the first active frame.
    /// </summary>
    private int activateCounter = 0;


    [Header("CargoDrone")]
    public GameObject cargoDrone;
    public GameObject DroneSound;
    public float m_X;
    public float m_Y;
    /// <summary>
    /// Frames the mouse button has been held; the value 1 marks the press frame.
    /// </summary>
    private int clickCounter = 0;
    /// <summary>
    /// Two alternating slots that hold the times of the last two presses.
    /// </summary>
    private float clickTime1;
    private float clickTime2;
    private float clickDeltaTime;
    private bool pressingClick = false;

    [Header("Mouse")]
    public float m_rSpeed = 3.0f;
    /// <summary>
    /// Chooses which slot records the next press; toggled after every press.
    /// </summary>
    bool oneForTrue = true;

    [Header("Touch")]
    public bool touching = false;
    public float t_X;
    public float t_Y;
    public float t_rSpeed = 0.3f;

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

    /// <summary>
    /// Euler angles for each orientation key of a path, used in index order. Each list must hold at
    /// least as many entries as the path has points, or the ArrayList indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    ArrayList station2_forward = new ArrayList();
    ArrayList station2_backward = new ArrayList();

    ArrayList station3_forward = new ArrayList();
    ArrayList station3_backward = new ArrayList();

    private void Awake()
    {
        station2_forward.Clear();
        station2_forward.Add(new Vector3(0.4861f, 301.6776f, 0f));
        station2_forward.Add(new Vector3(359.5500f, 296.2786f, 0f));

        station2_backward.Clear();
        station2_backward.Add(new Vector3(3.3149740f, 119.3008f, 0f));
        station2_backward.Add(new Vector3(2.1446290f, 121.0073f, 0f));

        station3_forward.Clear();
        station3_forward.Add(new Vector3(359.0454f, 321.1685f, 0f));
        station3_forward.Add(new Vector3(359.8553f, 231.0863f, 0f));
        station3_forward.Add(new Vector3(353.5443f, 292.572f, 0f));
        station3_forward.Add(new Vector3(3.4726510f, 19.16161f, 0f));
        station3_forward.Add(new Vector3(355.2247f, 309.1251f, 0f));
        station3_forward.Add(new Vector3(358.3501f, 300.9002f, 0f));

        station3_backward.Clear();
        station3_backward.Add(new Vector3(359.0454f, 321.1685f, 0f));
        station3_backward.Add(new Vector3(359.9900f, 317.1005f, 0f));
        station3_backward.Add(new Vector3(0.2263715f, 24.573f, 0f));
        station3_backward.Add(new Vector3(29.02014f, 107.2318f, 0f));
        station3_backward.Add(new Vector3(1.751266f, 197.6559f, 0f));
        station3_backward.Add(new Vector3(1.751599f, 115.8437f, 0f));

        // Expects the drone as child 0 and the sound object as child 1, so the order in the
        // hierarchy matters.
        cargoDrone = transform.GetChild(0).gameObject;
        DroneSound = transform.GetChild(1).gameObject;
    }

    // Use this for initialization
    private void Start()
    {
        // GetComponentInChildren also searches this object itself.
        cam = gameObject.GetComponentInChildren<Camera>();
        audioListener = gameObject.GetComponentInChildren<AudioListener>();
        // Update dereferences movementScript4 without a null check, so the scene needs an active
        // MovementScript4.
        movementScript4 = FindObjectOfType<MovementScript4>();
        levelProject = FindObjectOfType<LevelProject>();

        if (EventSystem.current != null)
        {
            eventSystem = EventSystem.current;
        }

    }

    public override void Update()
    {
        base.Update();

        ableToSwipe = movementScript4.ableToSwipe;
        attachingSwiperCamToOrbitCam = movementScript4.attachingSwiperCamToOrbitCam;
        camParentAt_StartPoint = movementScript4.camParentAt_StartPoint;
        camParentAt_EndPoint = movementScript4.camParentAt_EndPoint;

        // For a path whose start point name contains "startPoint", orbiting is allowed only at the
        // end point; other paths allow it at either end. With no current path, activate keeps its
        // last value.
        if (movementScript4.curCameraPath != null && movementScript4.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.name.Contains("startPoint"))
        {
            if (ableToSwipe && camParentAt_EndPoint)
            {
                setActivate(true);
            }
            else
            {
                setActivate(false);
            }
        }
        else if (movementScript4.curCameraPath != null && !movementScript4.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.name.Contains("startPoint"))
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


        // Overwritten every frame, so a value set in the Inspector does not last.
        t_rSpeed = 0.48f;

        if (ableToSwipe && eventSystem != null)
        {
            if (EventSystem.current.IsPointerOverGameObject(0) || EventSystem.current.IsPointerOverGameObject(1) || EventSystem.current.IsPointerOverGameObject(2))
            {
                uiBlocking = true;
            }
            else {
                uiBlocking = false;
            }
        }


        // Edge detection on the mouse button: on the press frame clickCounter is 1, so the check
        // runs once. Later frames count on to 10 and then wrap to 2, and releasing the button
        // resets the counter to 0.
        if (pressingClick)
        {
            clickCounter++;
            if (clickCounter == 1)
            {
                checkSingleOrDoubleClick();
                // Toggled after the check, so the next press writes into the other time slot.
                oneForTrue = !oneForTrue;

            }
            else if (clickCounter > 10)
            {
                clickCounter = 2;
            }
        }
        else {
            clickCounter = 0;
        }


        


        if (!uiBlocking && ableToSwipe && ableToSwipeCounter == 0)
        {
            ableToSwipeCounter++;
            if (ableToSwipeCounter == 1)
            {
                origCamParentRot = transform.localEulerAngles;
            }
            else if (ableToSwipeCounter > 10)
            {
                ableToSwipeCounter = 2;
            }
        }
        else if (!uiBlocking && !ableToSwipe) {
            ableToSwipeCounter = 0;
        }


        // Local Euler angles, matching the local rotation that the door paths and start points
        // receive.
        if (!uiBlocking && ableToSwipe) {
            newCamParentRot = transform.localEulerAngles;
        }

        // && binds tighter than ||, so this reads as (ableToSwipe && cargoDrone != null) or a
        // current path whose end point name contains "360View".
        if (ableToSwipe && cargoDrone != null || (movementScript4.curCameraPath != null && movementScript4.curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint.name.Contains("360View")))
        {
            cargoDrone.SetActive(true);
        }
        else if (!ableToSwipe && cargoDrone != null)
        {
            cargoDrone.SetActive(false);
        }

        
    }


    /// <summary>
    /// Runs after every Update, so activate and uiBlocking already reflect this frame.
    /// </summary>
    private void LateUpdate() 
    {
        if (activate)
        {
            activateCounter++;
            if (activateCounter == 1)
            {
                // On the first active frame, the accumulated angles are synced to the real
                // rotation so the rig does not jump.
                resetPosition();
            }
            else if (activateCounter > 10)
            {
                activateCounter = 2;
            }
        }
        else {
            activateCounter = 0;
        }


        if (activate)
        {

            // Drag input needs exactly one touch, no UI under it, swiping allowed and the drone
            // not showing a chapter.
            if (Input.touchCount == 1 && touching && !uiBlocking && Input.touchCount == 1 && ableToSwipe && !cargoDrone.GetComponent<CargoDrone4Behavior>().showingChapter)
            {
                // device is touched or touch moved around
                // velocity times acceleration times required degrees per movement
                // and a correction that makes all directions feel the same no matter whether
                // the touch moved quickly or slowly over many frames or moved just a bit over a few frames.
                if (movementScript4.percentage == 0 || movementScript4.percentage == 100)
                {
                    if (!attachingSwiperCamToOrbitCam && !movementScript4.curCamPathIsPlaying)
                    {
                        // The + 0.001 prevents division by zero when the touch's deltaTime is 0.
                        // Example: xSpeed 5, a drag of 20 px and both times at 0.016 s give a
                        // ratio of about 0.94, so 5 * -20 * 0.94 * 0.01 ≈ -0.94 degrees is added.
                        velocityX += xSpeed * -Input.GetTouch(0).deltaPosition.x * (Time.deltaTime / (Input.GetTouch(0).deltaTime + 0.001f)) * 0.01f;
                        velocityY += ySpeed * -Input.GetTouch(0).deltaPosition.y * (Time.deltaTime / (Input.GetTouch(0).deltaTime + 0.001f)) * 0.01f;
                    }
                }
            }


            rotationYAxis += velocityX;
            rotationXAxis -= velocityY;

            

            // constrain horizontal rotation to between certain values
            if (rotationXAxis > 180 && rotationXAxis < 360)
            {
                rotationXAxis = rotationXAxis - 360;
            }
            if (yMinLimit != 0 || yMaxLimit != 0)
            {
                rotationXAxis = Mathf.Clamp(rotationXAxis, yMinLimit, yMaxLimit);
            }

            if (xMinLimit != 0 || xMaxLimit != 0)
            {
                rotationYAxis = Mathf.Clamp(rotationYAxis, xMinLimit, xMaxLimit);
            }


            // Roll is always forced to zero, and the result is written as a world rotation.
            Quaternion fromRotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0f);
            rotation = fromRotation;
            transform.rotation = rotation;


            // Exponential decay: with smoothTime 10 and a 0.016 s frame, t is 0.16, so about 84%
            // of the velocity remains each frame. Lerp clamps t at 1, which stops the velocity at
            // once.
            velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);

        }
    }


    public override void OnMouseBegan()
    {
        // Only the flag is set here; Update acts on the press so that its timing follows the frame
        // counter.
        pressingClick = true;
    }

    public override void OnMouseStayed()
    {
    }

    public override void OnMouseMoved()
    {
    }

    public override void OnMouseEnded()
    {
        pressingClick = false;

    }

    public override void OnNoTouches()
    {
        touchDuration = 0;
    }

    public override void OnTouchBeganAnywhere()
    {
        touching = true;

    }

    public override void OnTouchStayedAnywhere()
    {
        // Counts only while a single finger is down and no path is animating; the latest touch is
        // kept for singleOrDouble to read.
        if (Input.touchCount == 1 && !attachingSwiperCamToOrbitCam && !movementScript4.curCamPathIsPlaying)
        {
            touchDuration += Time.deltaTime;
            touch = Input.GetTouch(0);
        }
    }

    public override void OnTouchMovedAnywhere()
    {
    }

    public override void OnTouchEndedAnywhere()
    {
        touching = false;

        if (touchDuration < 0.2f && Input.touchCount == 1 && !attachingSwiperCamToOrbitCam && !movementScript4.curCamPathIsPlaying)
        {
            // Starts a fresh coroutine for every short tap, so both taps of a double tap each
            // start one.
            tapRoutine = StartCoroutine(singleOrDouble());


        }
    }
    


    /// <summary>
    /// Waits 0.3 s, then reads tapCount from the last stored touch. A single tap does nothing; a
    /// double tap raycasts from the stored touch position.
    /// </summary>
    IEnumerator singleOrDouble()
    {
        yield return new WaitForSeconds(0.3f);
        if (touch.tapCount == 1)
        {


        }
        else if (touch.tapCount == 2)
        {
            // Stops the coroutine of the double tap's second tap, so the flight starts once.
            StopCoroutine(tapRoutine);
            ray = cam.ScreenPointToRay(touch.position);

            if (Physics.Raycast(ray, out hit))
            {
                // Only colliders tagged "touchable" start a flight; the hit field carries the
                // result into clickToMove.
                if (hit.collider &&hit.collider.tag.Equals("touchable"))
                {
                    clickToMove();

                }


                // Visible only in the editor's Scene view.
                Debug.DrawLine(ray.origin, hit.point, Color.red);
            }



        }


    }


    /// <summary>
    /// Stores the press time in the slot chosen by oneForTrue, then compares both slots. Example:
    /// presses at 5.00 and 5.15 give 0.15 &lt; 0.2, so it raycasts at the mouse position. A later
    /// press at 6.00 overwrites slot 1, giving 0.85, so nothing happens.
    /// </summary>
    void checkSingleOrDoubleClick()
    {
        if (oneForTrue)
        {
            clickTime1 = Time.time;
            
        }
        else {
            clickTime2 = Time.time;
        }


        // No comparison is made until both slots hold a nonzero time.
        if (clickTime1 != 0 && clickTime2 != 0)
        {
            clickDeltaTime = Mathf.Abs(clickTime2 - clickTime1);
           
            if (clickDeltaTime > 0 && clickDeltaTime < 0.2f)
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider && hit.collider.tag.Equals("touchable"))
                    { 
                        clickToMove();
                    }

                    Debug.DrawLine(ray.origin, hit.point, Color.red);
                }
            }
            else if (clickDeltaTime > 0.2f) {
            }
        }

    }



    public void setCameraAudioEnable(bool TorF)
    {
        // The AudioListener is optional; only the camera is required.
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

    public void resetPosition()
    {
        // World Euler angles, in 0..360; LateUpdate folds pitch into negative values.
        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;

    }

    

    /// <summary>
    /// Acts only when no attach is in progress and no chapter is showing. The four door names load
    /// fixed tables into the station paths. "DoorFinal_Out" and any other name only rewrite the
    /// first key and the start point. Any other touchable name must be a key in Data.CameraPaths.
    /// </summary>
    private void clickToMove() 
    {
        if (!movementScript4.attachingSwiperCamToOrbitCam && !cargoDrone.GetComponent<CargoDrone4Behavior>().showingChapter) {
            if (hit.transform.name.Equals("Door1_In"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying) 
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }

                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator cameraPath7 = ((CameraPathAnimator)Data.CameraPaths["station2_360"]);
                CameraPathOrientationList orientationList7 = cameraPath7.cameraPath.orientationList;
                int numberOfPoints7 = orientationList7.numberOfPoints;

                // The station2 tables hold 2 entries and the station3 tables hold 6, which bounds
                // how many points these paths may have.
                for (int i = 0; i < numberOfPoints7; i++)
                {
                    orientationList7[i].rotation.eulerAngles = (Vector3)station2_forward[i];


                }

                // Set after the loop so the flight starts from where the user is looking instead
                // of the table value.
                orientationList7[0].rotation.eulerAngles = newCamParentRot;

                movementScript4.cameraPathPlay(cameraPath7, true);
                
               

            }
            else if (hit.transform.name.Equals("Door1_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }

                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator cameraPath7Backward = ((CameraPathAnimator)Data.CameraPaths["station2_360"]);
                CameraPathOrientationList orientationList7 = cameraPath7Backward.cameraPath.orientationList;
                int numberOfPoints7 = orientationList7.numberOfPoints;

                for (int i = 0; i < numberOfPoints7; i++)
                {
                    orientationList7[i].rotation.eulerAngles = (Vector3)station2_backward[i];


                }

                // In this direction the last key, not the first, receives the current rotation.
                orientationList7[numberOfPoints7-1].rotation.eulerAngles = newCamParentRot;

                movementScript4.cameraPathPlay(cameraPath7Backward, true);



            }
            else if (hit.transform.name.Equals("Door2_In"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }

                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator cameraPath8 = ((CameraPathAnimator)Data.CameraPaths["station3_360"]);
                CameraPathOrientationList orientationList8 = cameraPath8.cameraPath.orientationList;
                int numberOfPoints8 = orientationList8.numberOfPoints;

                for (int i = 0; i < numberOfPoints8; i++)
                {
                    orientationList8[i].rotation.eulerAngles = (Vector3)station3_forward[i];


                }
                orientationList8[0].rotation.eulerAngles = newCamParentRot;

                movementScript4.cameraPathPlay(cameraPath8, true);



            }
            else if (hit.transform.name.Equals("Door2_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }

                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator cameraPath8 = ((CameraPathAnimator)Data.CameraPaths["station3_360"]);
                CameraPathOrientationList orientationList8 = cameraPath8.cameraPath.orientationList;
                int numberOfPoints8 = orientationList8.numberOfPoints;

                for (int i = 0; i < numberOfPoints8; i++)
                {
                    orientationList8[i].rotation.eulerAngles = (Vector3)station3_backward[i];


                }
                orientationList8[numberOfPoints8-1].rotation.eulerAngles = newCamParentRot;

                movementScript4.cameraPathPlay(cameraPath8, true);



            }
            else if (hit.transform.name.Equals("DoorFinal_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }

                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator cameraPathFinal = ((CameraPathAnimator)Data.CameraPaths["finish_360"]);
                CameraPathOrientationList orientationListFinal = cameraPathFinal.cameraPath.orientationList;
        
                CameraPathOrientation defOrientation0 = orientationListFinal[0];
               
                // Only the first key is taken from the current view; the remaining keys of this
                // path are left unchanged.
                defOrientation0.rotation.eulerAngles = new Vector3(newCamParentRot.x, newCamParentRot.y, newCamParentRot.z);


                // The path's StartPoint transform also receives the current local rotation.
                Transform def0 = cameraPathFinal.GetComponent<CameraPathStartEnd>().StartPoint;
                def0.localEulerAngles = new Vector3(newCamParentRot.x, newCamParentRot.y, newCamParentRot.z);
                



                movementScript4.cameraPathPlay(cameraPathFinal, false);



            }
            else
            {
                // A static whoosh sound plays here instead of the looping drone sound used for the
                // door paths.
                DroneWhoosh.Whoosh();
                CameraPathAnimator at = ((CameraPathAnimator)Data.CameraPaths[hit.transform.name]);

                CameraPathOrientationList orientationList = at.cameraPath.orientationList;

                CameraPathOrientation defOrientation0 =  orientationList[0];


                defOrientation0.rotation.eulerAngles = new Vector3(newCamParentRot.x,newCamParentRot.y, newCamParentRot.z);
                

                Transform def0 = at.GetComponent<CameraPathStartEnd>().StartPoint;
                def0.localEulerAngles = new Vector3(newCamParentRot.x, newCamParentRot.y, newCamParentRot.z);

                movementScript4.cameraPathPlay(at, false);

                // Read after cameraPathPlay, so this reflects whatever path MovementScript4 made
                // current.
                if (movementScript4.curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null)
                {
                    movementScript4.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
                }

            }




        }





    }
}
