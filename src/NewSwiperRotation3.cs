/*
 * Drives an orbiting camera rig. Each frame Update copies swipe and camera-path state from
 * MovementScript3, decides whether orbiting is active, tracks whether touches are over UI, detects
 * mouse double clicks and shows or hides the drone child. LateUpdate turns a one-finger drag into
 * an angular velocity that decays over time, clamps it and applies it as this transform's
 * rotation. A double tap (through a coroutine) or a double click raycasts into the scene, and a
 * hit on a "touchable" collider calls clickToMove. clickToMove picks a camera path from
 * Data.CameraPaths by the hit object's name, seeds it with the rotation recorded while swiping,
 * and asks MovementScript3 to play it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System;

[AddComponentMenu("Camera-Control/SmoothOrbitCam")]
public class NewSwiperRotation3: TouchLogicV2 
{
	private EventSystem eventSystem;
	private Camera cam;
	private AudioListener audioListener;
    private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Counts the seconds of a one-finger hold in OnTouchStayedAnywhere and is reset in
	/// OnNoTouches. A release under 0.2 s counts as a tap.
	/// </summary>
	public float touchDuration = 0.0f;
    private Touch touch;
    /// <summary>
    /// Holds the handle of the running singleOrDouble coroutine so the coroutine can stop it.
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
    /// origCamParentRot is captured once each time swiping becomes allowed. newCamParentRot is
    /// refreshed every frame while swiping is allowed and the touch is not over UI, and clickToMove
    /// uses it as the starting orientation of the next path.
    /// </summary>
    public Vector3 origCamParentRot;
    public Vector3 newCamParentRot;

    public bool activate = false;
    public bool ableToSwipe;
    public bool attachingSwiperCamToOrbitCam;

    /// <summary>
    /// Mirrored from movementScript3 at the start of every Update rather than set here.
    /// </summary>
    public bool camParentAt_StartPoint;
    public bool camParentAt_EndPoint;

    public float xSpeed = 5.0f;
    public float ySpeed = 5.0f;
    /// <summary>
    /// In LateUpdate these clamp rotationXAxis (pitch), not a Y rotation. When both are 0 the clamp
    /// is skipped.
    /// </summary>
    public float yMinLimit = -20.0f;
    public float yMaxLimit = 40.0f;
    /// <summary>
    /// Damping factor: each LateUpdate moves velocity toward zero by Time.deltaTime * smoothTime.
    /// At 60 fps that is 10/60 ≈ 0.17, so a frame keeps about 83% of the velocity.
    /// </summary>
    public float smoothTime = 10.0f;

    /// <summary>
    /// These clamp rotationYAxis (yaw). With the defaults of 0 and 0 yaw is not clamped.
    /// </summary>
    public float xMinLimit = 0.0f;
    public float xMaxLimit = 0.0f;
    /// <summary>
    /// Drag input accumulates here and is added to the rotation angles every active LateUpdate.
    /// </summary>
    private float velocityX = 0.0f;
    private float velocityY = 0.0f;
    public float rotationYAxis = 0.0f;
    public float rotationXAxis = 0.0f;

    private Quaternion rotation;

    public bool uiBlocking = false;
    private Vector3 angles;
    private MovementScript3 movementScript3;
    private LevelProject levelProject;
    /// <summary>
    /// Edge counters: 0 means the condition has not been seen yet, so a one-time action runs on the
    /// frame the counter reaches 1.
    /// </summary>
    int ableToSwipeCounter = 0;
    int activateCounter = 0;

    [Header("CargoDrone")]
    public GameObject cargoDrone;
    public GameObject DroneSound;
    public float m_X;
    public float m_Y;
    [Header("Mouse")]
    public float m_rSpeed = 3.0f;

    int clickCounter = 0;
    /// <summary>
    /// Press times alternate between the two slots, and their difference decides a double click.
    /// </summary>
    float clickTime1 = 0.0f, clickTime2 = 0.0f, clickDeltaTime = 0.0f;
    bool pressingClick = false;

    /// <summary>
    /// Flipped after every mouse press, so successive presses write clickTime1 and clickTime2 in
    /// turn.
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
    /// Orientation tables, two Euler angles each. clickToMove writes element k to orientation point
    /// k of a station path, so a path with more points than its table has entries makes the
    /// ArrayList indexer throw.
    /// </summary>
    System.Collections.ArrayList station2_forward = new System.Collections.ArrayList();
    System.Collections.ArrayList station2_backward = new System.Collections.ArrayList();
    System.Collections.ArrayList station3_forward = new System.Collections.ArrayList();
    System.Collections.ArrayList station3_backward = new System.Collections.ArrayList();
    System.Collections.ArrayList station4_forward = new System.Collections.ArrayList();
    System.Collections.ArrayList station4_backward = new System.Collections.ArrayList();

	#region Unity API

	/// <summary>
	/// Clear keeps each table at exactly two entries even if Awake runs again. The first child must
	/// be the drone and the second the sound object.
	/// </summary>
	private void  Awake()
	{
        station2_forward.Clear();
        station2_forward.Add(new Vector3(7.576109f, 252.0801f, 0.0f));
        station2_forward.Add(new Vector3(6.9f, 42.7502f, 0.0f));
        station2_backward.Clear();
        station2_backward.Add(new Vector3(7.7561f, 252.0802f, 0.0f));
        station2_backward.Add(new Vector3(10.79975f, 250.7994f, 0.0f));
        station3_forward.Clear();
        station3_forward.Add(new Vector3(6.9f, 42.7502f, 0.0f));
        station3_forward.Add(new Vector3(28.64667f, 342.9038f, 0.0001760874f));
        station3_backward.Clear();
        station3_backward.Add(new Vector3(11.54209f, 255.6124f, 0.0f));
        station3_backward.Add(new Vector3(3.352821f, 250.465f, 358.4675f));
        station4_forward.Clear();
        station4_forward.Add(new Vector3(6.9f, 42.7502f, 0.0f));
        station4_forward.Add(new Vector3(8.4f, 246.6007f, 0.0f));
        station4_backward.Clear();
        station4_backward.Add(new Vector3(9.404761f, 33.79165f, 0.0f));
        station4_backward.Add(new Vector3(3.352821f, 250.465f, 358.4675f));

        cargoDrone = transform.GetChild(0).gameObject;
        DroneSound = transform.GetChild(1).gameObject;
    }

    private void Start()
	{
        // Start runs after every Awake. Update dereferences movementScript3 without a check, so
        // the scene needs a MovementScript3.
        cam = gameObject.GetComponentInChildren<Camera>();
        audioListener = gameObject.GetComponentInChildren<AudioListener>();
        movementScript3 = FindObjectOfType<MovementScript3>();
        levelProject = FindObjectOfType<LevelProject>();
        // If no EventSystem is current here, eventSystem stays null and uiBlocking is never
        // changed by Update.
        if (EventSystem.current != null)
        {
            eventSystem = EventSystem.current;
        }
	}

    /// <summary>
    /// Runs the base class's per-frame logic before this component copies state.
    /// </summary>
    public override void Update()
    {
        base.Update();
        ableToSwipe = movementScript3.ableToSwipe;
        attachingSwiperCamToOrbitCam = movementScript3.attachingSwiperCamToOrbitCam;

        camParentAt_StartPoint = movementScript3.camParentAt_StartPoint;
        camParentAt_EndPoint = movementScript3.camParentAt_EndPoint;
        
        // On a path whose start point name contains "startPoint", orbiting is allowed only at the
        // end point. On any other current path it is allowed at either end. With no current path,
        // activate keeps its last value.
        if (movementScript3.curCameraPath != null && movementScript3.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.name.Contains("startPoint"))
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
        else if (movementScript3.curCameraPath != null && !movementScript3.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.name.Contains("startPoint"))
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

        // Overwrites t_rSpeed every frame, so any value set in the Inspector is replaced.
        t_rSpeed = 0.48f;
        if (ableToSwipe)
        {
            if (eventSystem != null)
            {
                // Checks pointer ids 0 to 2, which are touch finger ids. While swiping is off,
                // uiBlocking keeps its last value.
                if (EventSystem.current.IsPointerOverGameObject(0) == true || EventSystem.current.IsPointerOverGameObject(1) == true || EventSystem.current.IsPointerOverGameObject(2) == true)
                {
                    uiBlocking = true;
                }
                else
                {
                    uiBlocking = false;
                }
            }
        }

        //Double-click
        if (pressingClick)
        {
            // Runs checkSingleOrDoubleClick once per press: the counter hits 1 on the first frame,
            // then cycles through 2 to 11 while held, so it cannot return to 1 until OnMouseEnded
            // clears pressingClick and the counter resets to 0.
            clickCounter++;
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

        // Captures origCamParentRot on the first unblocked frame after swiping becomes allowed.
        // The counter then stays at 1 until swiping is disabled on a frame with no UI blocking.
        if(!uiBlocking && ableToSwipe && ableToSwipeCounter == 0)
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
        else if (!uiBlocking && ableToSwipe == false)
        {
            ableToSwipeCounter = 0;
        }
        if(!uiBlocking && ableToSwipe)
        {
            newCamParentRot = transform.localEulerAngles;
        }
        // Shows the drone while swiping or while the current path's end point name contains
        // "360View". It is hidden only when swiping is off and the first condition fails.
        if ((ableToSwipe && cargoDrone != null) || (movementScript3.curCameraPath != null && movementScript3.curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint.name.Contains("360View")))
        {
            cargoDrone.SetActive(true);
        }
        else if (ableToSwipe == false && cargoDrone != null)
        {
            cargoDrone.SetActive(false);
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update, so activate and ableToSwipe are already refreshed for
    /// this frame.
    /// </summary>
    void LateUpdate()
    {
        if (activate)
        {
            activateCounter++;
            // On the first active frame, resetPosition loads the current angles so the orbit
            // continues from the present rotation instead of snapping.
            if(activateCounter == 1)
            {
                resetPosition();
            }
            else if (activateCounter > 10)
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
            // Velocity is added only for exactly one touch that is not over UI, with no chapter
            // showing, the path at 0 or 100 percent, and no path playing or attaching.
            if (Input.touchCount == 1 && touching && uiBlocking == false && Input.touchCount == 1 && ableToSwipe == true && cargoDrone.GetComponent<CargoDrone3Behavior>().showingChapter == false)
            {
                if (movementScript3.percentage == 0 || movementScript3.percentage == 100)
                {
                    if (attachingSwiperCamToOrbitCam == false && movementScript3.curCamPathIsPlaying == false)
                    {
                        // The +0.001 keeps the divisor non-zero. Example: xSpeed 5, a 20-pixel
                        // drag, and frame and touch deltas of 0.016 give 0.016/0.017 ≈ 0.94, so
                        // velocityX changes by 5 × −20 × 0.94 × 0.01 ≈ −0.94 degrees per frame.
                        velocityX += xSpeed * -Input.GetTouch(0).deltaPosition.x * (Time.deltaTime / ((Input.GetTouch(0).deltaTime) + 0.001f)) * 0.01f;
                        velocityY += ySpeed * -Input.GetTouch(0).deltaPosition.y * (Time.deltaTime / ((Input.GetTouch(0).deltaTime) + 0.001f)) * 0.01f;
                    }
                }
            }

            // Horizontal drag turns yaw. Vertical drag is subtracted from pitch.
            rotationYAxis += velocityX;
            rotationXAxis -= velocityY;

            // Folds pitch from 180–360 into −180–0 so the clamp range can include negatives. For
            // example, 350 read back from eulerAngles becomes −10.
            if (rotationXAxis > 180.0f && rotationXAxis < 360.0f)
            {
                rotationXAxis = rotationXAxis - 360.0f;
            }

            if (yMinLimit != 0 || yMaxLimit != 0)
            {
                rotationXAxis = Mathf.Clamp(rotationXAxis, yMinLimit, yMaxLimit);
            }

            if (xMinLimit != 0 || xMaxLimit != 0)
            {
                rotationYAxis = Mathf.Clamp(rotationYAxis, xMinLimit, xMaxLimit);
            }
            // Roll is fixed at 0, and the result is written to the world rotation, not the local
            // one.
            Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);
            
            this.rotation = rotation;
            transform.rotation = this.rotation;

            // Velocity decays even without input, so the rig keeps coasting briefly after a drag
            // ends.
            velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
        }
    }

    #endregion

    public override void OnMouseBegan()
    {
        // Read by Update to drive double-click detection.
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

    #region Touch

    /// <summary>
    /// Resets the hold timer whenever no finger is down.
    /// </summary>
    public override void OnNoTouches()
    {
        touchDuration = 0.0f;
    }

    public override void OnTouchBeganAnywhere()
    {
        touching = true;
    }

    public override void OnTouchStayedAnywhere()
    {
        if (Input.touchCount == 1 && attachingSwiperCamToOrbitCam == false && movementScript3.curCamPathIsPlaying == false)
        {
            // Copies the touch each frame it is held. singleOrDouble later reads tapCount and
            // position from this copy.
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
        // The released touch is still counted on its ending frame, so touchCount is 1 for a single
        // finger lifting.
        if (touchDuration < 0.2f && Input.touchCount == 1 && attachingSwiperCamToOrbitCam == false && movementScript3.curCamPathIsPlaying == false)
        {
            tapRoutine = StartCoroutine(singleOrDouble());
        }
    }

    /// <summary>
    /// Waits 0.3 s after a short tap, then reads the stored touch. A tapCount of 2 raycasts from
    /// the child camera through that touch position.
    /// </summary>
    IEnumerator singleOrDouble()
    {
        yield return new WaitForSeconds(0.3f);
        if (touch.tapCount == 1)
        {
        }
        else if (touch.tapCount == 2)
        {
            StopCoroutine(tapRoutine);

            ray = cam.ScreenPointToRay(touch.position);

            if (Physics.Raycast(ray, out hit) == true)
            {
                // Only colliders tagged "touchable" start movement. DrawLine shows the ray in the
                // Scene view only.
                bool clickAtCloud = hit.collider && (hit.collider.tag.Equals("touchable"));

                if (clickAtCloud)
                {
                    clickToMove();
                }
                Debug.DrawLine(ray.origin, hit.point, Color.red);
            }
        }
    }

    /// <summary>
    /// Example: a press at 5.00 s (oneForTrue true) sets clickTime1 = 5.00, then Update flips the
    /// flag. A press at 5.15 s sets clickTime2 = 5.15, a delta of 0.15 s, so it raycasts at the
    /// mouse. Both slots must be non-zero, so the first press alone never triggers.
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

        if (clickTime1 != 0.0f && clickTime2 != 0.0f)
        {
            clickDeltaTime = Mathf.Abs(clickTime2 - clickTime1);

            if (clickDeltaTime > 0.0f && clickDeltaTime < 0.2f)
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit) == true)
                {
                    bool clickAtCloud = hit.collider && (hit.collider.tag.Equals("touchable"));

                    if (clickAtCloud)
                    {
                        clickToMove();
                    }
                    Debug.DrawLine(ray.origin, hit.point, Color.red);
                }
            }
            else if (clickDeltaTime > 0.2f)
            {
            }
        }
    }
    #endregion
    /// <summary>
    /// Enables or disables the child camera, and the listener too when one exists.
    /// </summary>
    public void setCameraAudioEnable(bool TorF)
    {
        cam.enabled = TorF;
        if (audioListener != null)
        {
            audioListener.enabled = TorF;
        }
    }

    /// <summary>
    /// Called every frame from Update whenever a current path exists.
    /// </summary>
    public void setActivate(bool TorF)
    {
        activate = TorF;
    }

    public void resetPosition()
    {
        // Reads world Euler angles, which come back in 0–360. LateUpdate folds pitch above 180
        // into negatives.
        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
    }

    /// <summary>
    /// Uses hit from the most recent raycast. Each door name selects a station path and a table:
    /// "_In" doors overwrite point 0 with newCamParentRot, "_Out" doors overwrite point 1, and both
    /// play with true. The final door and the default case seed only point 0 and the StartPoint
    /// transform, and play with false.
    /// </summary>
    private void clickToMove()
    {
        if (!movementScript3.attachingSwiperCamToOrbitCam && cargoDrone.GetComponent<CargoDrone3Behavior>().showingChapter == false)
        {
            if (hit.transform.name.Equals("Door1_In"))
            {
                // Starts the drone sound only if it is silent, so repeated clicks don't restart
                // it, then sets its loud flag.
                if(!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator camPathAnim = (CameraPathAnimator)Data.CameraPaths["station2_360"];
                var orientationList = camPathAnim.cameraPath.orientationList;
                var numberOfPointsForward = orientationList.numberOfPoints;
                for (var k = 0; k < numberOfPointsForward; k++)
                {
                    // Resets every orientation point from the table before the current rotation
                    // replaces one of them, so edits from earlier runs don't carry over.
                    orientationList[k].rotation.eulerAngles = (Vector3)station2_forward[k];
                }
                orientationList[0].rotation.eulerAngles = newCamParentRot;
                movementScript3.cameraPathPlay(camPathAnim, true);
            }
            else if (hit.transform.name.Equals("Door1_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator camPathAnim = (CameraPathAnimator)Data.CameraPaths["station2_360"];
                var orientationList = camPathAnim.cameraPath.orientationList;
                var numberOfPointsBackward = orientationList.numberOfPoints;
                for (var k = 0; k < numberOfPointsBackward; k++)
                {
                    orientationList[k].rotation.eulerAngles = (Vector3)station2_backward[k];
                }
                // Here the current orbit rotation replaces point 1 rather than point 0.
                orientationList[1].rotation.eulerAngles = newCamParentRot;
                movementScript3.cameraPathPlay(camPathAnim, true);
            }
            else if (hit.transform.name.Equals("Door2_In"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator camPathAnim = (CameraPathAnimator)Data.CameraPaths["station3_360"];
                var orientationList = camPathAnim.cameraPath.orientationList;
                var numberOfPointsForward = orientationList.numberOfPoints;
                for (var k = 0; k < numberOfPointsForward; k++)
                {
                    orientationList[k].rotation.eulerAngles = (Vector3)station3_forward[k];
                }
                orientationList[0].rotation.eulerAngles = newCamParentRot;
                movementScript3.cameraPathPlay(camPathAnim, true);
            }
            else if (hit.transform.name.Equals("Door2_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator camPathAnim = (CameraPathAnimator)Data.CameraPaths["station3_360"];
                var orientationList = camPathAnim.cameraPath.orientationList;
                var numberOfPointsBackward = orientationList.numberOfPoints;
                for (var k = 0; k < numberOfPointsBackward; k++)
                {
                    orientationList[k].rotation.eulerAngles = (Vector3)station3_backward[k];
                }
                orientationList[1].rotation.eulerAngles = newCamParentRot;
                movementScript3.cameraPathPlay(camPathAnim, true);
            }
            else if (hit.transform.name.Equals("Door3_In"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator camPathAnim = (CameraPathAnimator)Data.CameraPaths["station4_360"];
                var orientationList = camPathAnim.cameraPath.orientationList;
                var numberOfPointsForward = orientationList.numberOfPoints;
                for (var k = 0; k < numberOfPointsForward; k++)
                {
                    orientationList[k].rotation.eulerAngles = (Vector3)station4_forward[k];
                }
                orientationList[0].rotation.eulerAngles = newCamParentRot;
                movementScript3.cameraPathPlay(camPathAnim, true);
            }
            else if (hit.transform.name.Equals("Door3_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator camPathAnim = (CameraPathAnimator)Data.CameraPaths["station4_360"];
                var orientationList = camPathAnim.cameraPath.orientationList;
                var numberOfPointsBackward = orientationList.numberOfPoints;
                for (var k = 0; k < numberOfPointsBackward; k++)
                {
                    orientationList[k].rotation.eulerAngles = (Vector3)station4_backward[k];
                }
                orientationList[1].rotation.eulerAngles = newCamParentRot;
                movementScript3.cameraPathPlay(camPathAnim, true);
            }
            else if (hit.transform.name.Equals("DoorFinal_Out"))
            {
                if (!DroneSound.GetComponent<AudioSource>().isPlaying)
                {
                    DroneSound.GetComponent<AudioSource>().Play();
                }
                DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
                CameraPathAnimator camPathAnim = (CameraPathAnimator)Data.CameraPaths["finish_360"];
                var orientationList = camPathAnim.cameraPath.orientationList;
                // There is no table here. The current rotation goes into both orientation point 0
                // and the path's StartPoint transform.
                var startPoint = camPathAnim.GetComponent<CameraPathStartEnd>().StartPoint;
                var startPointEulerAngles = newCamParentRot;
                orientationList[0].rotation.eulerAngles = startPointEulerAngles;
                startPoint.localEulerAngles = startPointEulerAngles;
                movementScript3.cameraPathPlay(camPathAnim, false);
            }
            else
            {
                // Any other touchable object must share its name with a key in Data.CameraPaths.
                // It plays the whoosh instead of the drone sound.
                DroneWhoosh.Whoosh();
                CameraPathAnimator camPathAnim = (CameraPathAnimator)Data.CameraPaths[hit.transform.name];
                var orientationList = camPathAnim.cameraPath.orientationList;
                var startPoint = camPathAnim.GetComponent<CameraPathStartEnd>().StartPoint;
                var startPointEulerAngles = newCamParentRot;
                orientationList[0].rotation.eulerAngles = startPointEulerAngles;
                startPoint.localEulerAngles = startPointEulerAngles;
                movementScript3.cameraPathPlay(camPathAnim, false);

                // Reads whatever path MovementScript3 reports as current after cameraPathPlay. If
                // that path has a CameraSystem, its StartPoint also gets the current orbit
                // rotation.
                if (movementScript3.curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null)
                {
                    movementScript3.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
                }
            }
        }
    }
}
