/*
 * Drives an orbit camera rig from one-finger drags and turns double taps or double clicks on
 * "touchable" colliders into camera-path moves. Update copies swipe and path flags from
 * MovementScript5, decides activate, tracks UI blocking and records the rig's local rotation, and
 * LateUpdate then turns drag velocity into yaw and pitch. The TouchLogicV2 overrides set touching,
 * pressingClick and touchDuration for those two methods to read. clickToMove plays a path from
 * Data.CameraPaths, starting at the recorded rotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("Camera-Control/SmoothOrbitCam")]


public class NewSwiperRotation5 : TouchLogicV2 
{
	EventSystem eventSystem;

	ArrayList forward = new ArrayList();
	ArrayList backward = new ArrayList();
	Camera cam;
	AudioListener audioListener;
	Ray ray;
	RaycastHit hit;
	public float touchDuration;
	Touch touch;
	Coroutine tapRoutine;

	public float MinRotX = 0;
	public float MaxRotX = 0;
	public float MinRotY = 0;
	public float MaxRotY = 0;

	public float MinRotX_Mouse = 0;
	public float MaxRotX_Mouse = 0;
	public float MinRotY_Mouse = 0;
	public float MaxRotY_Mouse = 0;

	public Vector3 origCamParentRot;
	public Vector3 newCamParentRot;

	public bool activate;
	public bool ableToSwipe;
	public bool attachingSwiperCamToOrbitCam;
	public bool camParentAt_StartPoint;
	public bool camParentAt_EndPoint;

	public float xSpeed = 5.0f;
	public float ySpeed = 5.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 40f;
	public float xMinLimit = 0;
	public float xMaxLimit;
	
	public float smoothTime = 10.0f;

	float velocityX;
	float velocityY;
	
	public float rotationYAxis;
	public float rotationXAxis;

	Quaternion rotation;

	public bool uiBlocking = false;

	Vector3 angles;

	MovementScript5 movementScript5;
	LevelProject levelProject;

	private int ableToSwipeCounter;
	private int activateCounter;

	void Awake()
	{
		forward.Clear();
		forward.Add (new Vector3 (9.599993f, 49.7996f, 0f));
		forward.Add (new Vector3 (12.13319f, 111.5567f, 0f));
		forward.Add (new Vector3 (9.545584f, 219.5726f, 0f));
		forward.Add (new Vector3 (1.164609f, 185.2256f, 0f));
		forward.Add (new Vector3 (9.242342f, 133.84f, 0f));
		forward.Add (new Vector3 (13.19995f, 126.3001f, 0f));

		backward.Clear();
		backward.Add (new Vector3 (356.7958f, 270.243f, 0f));
		backward.Add (new Vector3 (356.5374f, 268.3759f, 0f));
		backward.Add (new Vector3 (4.644829f, 299.1414f, 0f));
		backward.Add (new Vector3 (359.015f, 29.25257f, 0f));
		backward.Add (new Vector3 (350.7873f, 314.6255f, 0f));
		backward.Add (new Vector3 (352.5144f, 309.8736f, 0f));

		// Expects the drone as child 0 and its sound object as child 1.
		cargoDrone = transform.GetChild(0).gameObject;
		DroneSound = transform.GetChild(1).gameObject;
	}

	// Use this for initialization
	void Start () 
	{
		cam = gameObject.GetComponentInChildren<Camera>();
		audioListener = gameObject.GetComponentInChildren<AudioListener>();
		movementScript5 = FindObjectOfType<MovementScript5>();
		levelProject = FindObjectOfType<LevelProject>();
		// With no EventSystem at start, eventSystem stays null and Update never refreshes
		// uiBlocking.
		if (EventSystem.current != null) 
		{
			eventSystem = EventSystem.current;
		} 
	}

	// Update is called once per frame
	override public void Update () 
	{
		base.Update ();

		ableToSwipe = movementScript5.ableToSwipe;
		attachingSwiperCamToOrbitCam = movementScript5.attachingSwiperCamToOrbitCam;
		camParentAt_StartPoint = movementScript5.camParentAt_StartPoint;
		camParentAt_EndPoint = movementScript5.camParentAt_EndPoint;

		// On a path whose StartPoint name contains "startPoint", activate follows ableToSwipe; on
		// any other path it also needs the rig at the path's start or end point. With no current
		// path, activate keeps its last value.
		if (movementScript5.curCameraPath != null && movementScript5.curCameraPath.
			GetComponent<CameraPathStartEnd> ().StartPoint.name.Contains ("startPoint")) {
			if (ableToSwipe) {
				setActivate (true);
			} else {
				setActivate (false);
			}
		} else if (movementScript5.curCameraPath != null && 
			!movementScript5.curCameraPath.
			GetComponent<CameraPathStartEnd> ().StartPoint.name.Contains ("startPoint")) {
			if ((ableToSwipe && camParentAt_StartPoint) || (ableToSwipe && camParentAt_EndPoint)) {
				setActivate (true);
			} else {
				setActivate (false);
			}
		}

		// This runs every frame, so an inspector value for t_rSpeed does not last.
		t_rSpeed = 0.48f;

		if (ableToSwipe && eventSystem != null) {
			// Pointer ids 0 to 2 cover the first three touches; uiBlocking keeps its old value
			// while swiping is off.
			if ((EventSystem.current.IsPointerOverGameObject (0) == true) ||
				(EventSystem.current.IsPointerOverGameObject (1) == true) ||
				(EventSystem.current.IsPointerOverGameObject (2) == true)) {
				uiBlocking = true;
			} else {
				uiBlocking = false;
			}
		}

		// checkSingleOrDoubleClick runs once per press: clickCounter is 1 only on the first held
		// frame, wraps from 11 to 2 and resets on release. Toggling oneForTrue makes successive
		// presses write clickTime1 and clickTime2 in turn.
		if (pressingClick) {
			clickCounter++;
			if (clickCounter == 1) {
				checkSingleOrDoubleClick ();
				oneForTrue = !oneForTrue;
			} else if (clickCounter > 10) {
				clickCounter = 2;
			}
		}
		else
		{
			clickCounter = 0;
		}

		// Captures origCamParentRot once each time swiping becomes allowed with no UI in the way.
		if (!uiBlocking && ableToSwipe && ableToSwipeCounter == 0) {
			ableToSwipeCounter++;
			if (ableToSwipeCounter == 1) {
				origCamParentRot = transform.localEulerAngles;
			} else if (ableToSwipeCounter > 10) {
				ableToSwipeCounter = 2;
			}
		} else if (!uiBlocking && !ableToSwipe) {
			ableToSwipeCounter = 0;
		}

		// clickToMove uses this as the starting rotation of the next path.
		if (!uiBlocking && ableToSwipe) {
			newCamParentRot = transform.localEulerAngles;
		} 

		// The drone shows while swiping, or when the current path's EndPoint name contains
		// "360View".
		if(ableToSwipe && cargoDrone!=null || (movementScript5.curCameraPath != null && movementScript5.curCameraPath.
			GetComponent<CameraPathStartEnd> ().EndPoint.name.Contains("360View")) )
		{
			cargoDrone.SetActive(true);
		}
		else if(!ableToSwipe && cargoDrone != null)
		{
			cargoDrone.SetActive(false);
		}
    }

	void LateUpdate () 
	{
		// On the first active frame, resetPosition syncs the accumulated angles to the current
		// rotation, so LateUpdate does not snap the rig to stale angles. The wrap from 11 to 2
		// keeps it from running again until activate drops.
		if (activate) {
			activateCounter++;
			if (activateCounter == 1) {
				resetPosition ();
			} else if (activateCounter > 10) {
				activateCounter = 2;
			}
		} 
		else {
			activateCounter = 0;
		}

		if (activate) {
			// Drags count only with one finger, no UI under it, no chapter on the drone, the path
			// at 0 or 100 percent, no orbit-cam attach and no path playing.
			if (Input.touchCount == 1 && touching && !uiBlocking && Input.touchCount == 1 && ableToSwipe && !cargoDrone.GetComponent<CargoDrone0Behavior> ().showingChapter) {
				if (movementScript5.percentage == 0 || movementScript5.percentage == 100) {
					if ((attachingSwiperCamToOrbitCam == false) && (movementScript5.curCamPathIsPlaying == false)) {
						// Example: xSpeed 5, deltaPosition.x 20 and frame and touch times of 0.016
						// s give 5 * -20 * (0.016 / 0.017) * 0.01 ≈ -0.94 degrees. The 0.001 keeps
						// the division finite when the touch reports zero delta time.
						velocityX += xSpeed * -Input.GetTouch (0).deltaPosition.x *
						(Time.deltaTime / (Input.GetTouch (0).deltaTime + 0.001f)) * 0.01f;
						velocityY += ySpeed * -Input.GetTouch (0).deltaPosition.y *
						(Time.deltaTime / (Input.GetTouch (0).deltaTime + 0.001f)) * 0.01f;
					}
				}
			}

			rotationYAxis += velocityX;
			rotationXAxis -= velocityY;

			// Euler angles come back in 0–360, so pitch in the upper half is made negative (350
			// becomes -10) before clamping to signed limits such as -20..40.
			if (rotationXAxis > 180 && rotationXAxis < 360) {
				rotationXAxis = rotationXAxis - 360;
			}

			if (yMinLimit != 0 || yMaxLimit != 0) {
				rotationXAxis = Mathf.Clamp (rotationXAxis, yMinLimit, yMaxLimit);
			} 

			// A limit pair of two zeros skips its clamp; xMinLimit and xMaxLimit both default to
			// 0, so yaw is unclamped unless one is set.
			if (xMinLimit != 0 || xMaxLimit != 0) {
				rotationYAxis = Mathf.Clamp (rotationYAxis, xMinLimit, xMaxLimit);
			} 

			Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);
			this.rotation = rotation;
			transform.rotation = this.rotation;

			// Velocity decays so the orbit coasts: a smoothTime of 10 and a 0.016 s frame keep 84%
			// per frame.
			velocityX = Mathf.Lerp (velocityX, 0, Time.deltaTime * smoothTime);
			velocityY = Mathf.Lerp (velocityY, 0, Time.deltaTime * smoothTime);
		}
    }

	IEnumerator waitSecondToClearData(float second)
	{
		// activate is checked only as the coroutine starts; once waiting, clickedCollider is
		// cleared after the delay regardless.
		if (activate) 
		{
			yield return new WaitForSeconds (second);
			clickedCollider = string.Empty;
		}
	}

#region Touch and Mouse Input
	public override void OnMouseBegan()
	{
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
		// touchDuration resets only when no touches remain, so it spans the current touch.
		touchDuration = 0.0f;
	}
	public override void OnTouchBeganAnywhere()
	{
		touching = true;
	}
	public override void OnTouchStayedAnywhere () 
	{
		// Times only single-finger touches outside path playback and attachment, and keeps the
		// latest one for singleOrDouble.
		if (Input.touchCount == 1 && attachingSwiperCamToOrbitCam == false && movementScript5.curCamPathIsPlaying == false) {
			touchDuration += Time.deltaTime;
			touch = Input.GetTouch (0);
		} 
	}
	public override void OnTouchMovedAnywhere()
	{
	}
	public override void OnTouchEndedAnywhere()
	{
		touching = false;
		// A touch shorter than 0.2 s counts as a tap.
		if (touchDuration < 0.2f && Input.touchCount == 1 && attachingSwiperCamToOrbitCam == false && movementScript5.curCamPathIsPlaying == false) {
			tapRoutine = StartCoroutine (singleOrDouble ());
		}
	}
	IEnumerator singleOrDouble()
	{
		// The 0.3 s wait lets a second tap raise the stored touch's tapCount. A count of 2 casts a
		// ray from its position and moves only to "touchable" colliders.
		yield return new WaitForSeconds (0.3f);
		if(touch.tapCount == 1)
		{
		}
		else if(touch.tapCount == 2)
		{
			StopCoroutine(tapRoutine);
			// this will called when the button touched 
			ray = cam.ScreenPointToRay (touch.position);
			if (Physics.Raycast (ray, out hit)) {
				if (hit.collider && hit.collider.tag.Equals ("touchable")) {
					clickToMove ();
				}
				Debug.DrawLine (ray.origin, hit.point, Color.red);
			}
		}
	}
	bool oneForTrue = true;
	// DETECT SINGLE CLICK 0R DOUBLE CLICK
	void checkSingleOrDoubleClick()
	{
		// Example: presses at 5.00 s and 5.15 s fill both times, 0.15 s apart and under the 0.2 s
		// threshold, so the mouse ray is cast. A third press at 7.00 s overwrites clickTime1,
		// giving 1.85 s, a single click.
		if (oneForTrue) {
			clickTime1 = Time.time;
		} else {
			clickTime2 = Time.time;
		}

		if (clickTime1 != 0 && clickTime2 != 0) {
			clickDeltaTime = Mathf.Abs (clickTime2 - clickTime1);
			if (clickDeltaTime > 0f && clickDeltaTime < clickThreashold) {

				//DOUBLE CLICK ACTIONS!!!
					ray = cam.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
						if (hit.collider && hit.collider.tag.Equals ("touchable")) {
						clickToMove ();
						}
					Debug.DrawLine (ray.origin, hit.point, Color.red);
					}
				} else if (clickDeltaTime > clickThreashold) {
				//SINGLE CLICK ACTIONS!!!
			}
		}
	}
	bool pressingClick;
	float clickTime1;
	float clickTime2;
	float clickDeltaTime;

	public float t_X, t_Y;
	public float m_X, m_Y;
	[Header("Mouse")]
	public float m_rSpeed = 3.0f;
	public float t_rSpeed = 0.3f;

	int clickCounter;

	[Header("CargoDrone")]
	public GameObject cargoDrone;
	public GameObject DroneSound;

	[Header("Touch")]
	public bool touching;

	//double click
	const float clickThreashold = 0.2f;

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

	[Header("Clicked Collider")]
	public string clickedCollider = string.Empty;
#endregion

	public void setCameraAudioEnable(bool TorF)
	{
		cam.enabled = TorF;
		if (audioListener != null) {
			audioListener.enabled = TorF;
		}
	}

	public void setActivate(bool TorF)
	{
		activate = TorF;
	}

	public void resetPosition()
	{
		angles = transform.eulerAngles;
		rotationYAxis = angles.y;
		rotationXAxis = angles.x;
	}

	void clickToMove()
	{
		// Moves are refused while attaching to the orbit cam or while the drone shows a chapter.
		if ((movementScript5.attachingSwiperCamToOrbitCam == false) && cargoDrone.GetComponent<CargoDrone0Behavior> ().showingChapter == false) {
			// The "DoorFinal_Out" collider plays the "finish_360" path and the drone sound; any
			// other collider's name must be a key in Data.CameraPaths.
			if (hit.transform.name.Equals ("DoorFinal_Out")) {
				if (DroneSound.GetComponent<AudioSource>().isPlaying == false) {
					DroneSound.GetComponent<AudioSource>().Play ();
				}
				DroneSound.GetComponent<DroneSoundBehavior>().loud = true;
				clickedCollider = hit.transform.name;
				StartCoroutine (waitSecondToClearData (0.3f));
				CameraPathAnimator path = (CameraPathAnimator)Data.CameraPaths ["finish_360"];
				CameraPathOrientationList orientationList = path.cameraPath.orientationList;
				Transform startPoint = path.GetComponent<CameraPathStartEnd> ().StartPoint;
				// Seeding the first orientation and the start point with newCamParentRot makes the
				// path begin at the rig's last swiped rotation.
				Vector3 startRot = newCamParentRot;
				orientationList [0].rotation.eulerAngles = startRot;
				startPoint.localEulerAngles = startRot;
				movementScript5.cameraPathPlay (path, false);
			} else {
				DroneWhoosh.Whoosh ();
				clickedCollider = hit.transform.name;
				StartCoroutine (waitSecondToClearData (0.3f));
				CameraPathAnimator path = (CameraPathAnimator)Data.CameraPaths [hit.transform.name];
				CameraPathOrientationList orientationList = path.cameraPath.orientationList;
				Transform startPoint = path.GetComponent<CameraPathStartEnd> ().StartPoint;
				Vector3 startRot = newCamParentRot;
				orientationList [0].rotation.eulerAngles = startRot;
				startPoint.localEulerAngles = startRot;
				movementScript5.cameraPathPlay (path, false);
				// curCameraPath is read as it stands after cameraPathPlay; when it has a
				// CameraSystem, its start point gets the same rotation.
				if(movementScript5.curCameraPath.GetComponent<CameraPathStartEnd> ().CameraSystem != null) 
				{
					movementScript5.curCameraPath.GetComponent<CameraPathStartEnd> ().StartPoint.localEulerAngles = newCamParentRot;
				}
			}
		}
	}
}
