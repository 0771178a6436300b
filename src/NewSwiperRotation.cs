/*
 * A Unity camera-rig controller that lets the player orbit the rig by swiping one finger, and
 * start camera paths by double-tapping or double-clicking objects tagged "touchable". Each Update
 * copies swipe flags from MovementScript, decides from the current path's start and end points
 * whether swiping is active, tracks whether the UI is under a pointer, and shows or hides the
 * child drone. LateUpdate turns touch deltas into decaying velocities, clamps the accumulated
 * angles and writes the rig rotation. Taps are judged by a delayed coroutine and clicks by
 * comparing the last two press times; both raycast and hand the hit to clickToMove. clickToMove
 * writes the rig's latest rotation into the chosen path's start orientation before playing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[AddComponentMenu ("Camera-Control/SmoothOrbitCam")]
public class NewSwiperRotation : TouchLogicV2{

	private EventSystem eventSystem;
	Camera cam;
	AudioListener audioListener;

	Ray ray;
	RaycastHit hit;

	/// <summary>
	/// Seconds the current single touch has lasted; a touch that ends under 0.2 s counts as a tap.
	/// </summary>
	public float touchDuration;
	Touch touch;
	Coroutine tapRoutine;

	//Camera Th even Cam_Pivot rotation limits:
	public float MinRotX,MaxRotX,MinRotY,MaxRotY;
	public float MinRotX_Mouse,MaxRotX_Mouse,MinRotY_Mouse,MaxRotY_Mouse;

	//Orig Cam_Pivot rotation:
	public Vector3 origCamParentRot;
	/// <summary>
	/// Refreshed every frame while swiping is allowed and no UI is under a pointer; clickToMove
	/// copies it into path start orientations so a path begins from the current view.
	/// </summary>
	public Vector3 newCamParentRot;

	//Player's swiping boolean status:
	public bool activate;
	public bool ableToSwipe;
	public bool attachingSwiperCamToOrbitCam; // is the Cam_Pivot animating to attach to the Cam_Look, after being dragged so far away.
	public bool camParentAt_StartPoint;
	public bool camParentAt_EndPoint;


	//CargoDrone
	[Header ("CargoDrone")]
	public GameObject cargoDrone;

	[Header ("Touch")]
	public bool touching;
	public float t_X;
	public float t_Y;

	[Header ("Mouse")]
	public float m_rSpeed = 3.0f;
	public float m_X;
	public float m_Y;



	//Camera, Phi, Theta Limits:
	public float xMinLimit, xMaxLimit;


	/// <summary>
	/// Added to the rotation angles each active LateUpdate and eased toward zero, so the rig keeps
	/// turning briefly after the finger lifts.
	/// </summary>
	private float velocityX;
	private float velocityY;

	//Swiping Cam_Pivot Rotation:
	public float rotationYAxis;
	/// <summary>
	/// Accumulated pitch (X) and yaw (Y) in degrees, re-seeded from the transform by resetPosition.
	/// </summary>
	public float rotationXAxis;
	Quaternion rotation;

	public bool uiBlocking;


	Vector3 angles;

	//Script where I collect most booleans I need access to
	MovementScript movementScript;
	LevelProject levelProject;
	/// <summary>
	/// Edge counters: 0 means armed, and reaching 1 fires the guarded action once until the counter
	/// is reset to 0.
	/// </summary>
	int ableToSwipeCounter;
	int activateCounter;

	public float t_rSpeed = 0.3f;



	[Header ("HUD Display")]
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
	/// Six euler rotations per list, indexed in step with the orientation points of the
	/// slotMachine_360 path.
	/// </summary>
	ArrayList forward = new ArrayList();
	ArrayList backward = new ArrayList();
	
	//For N64 like mouse click. (Click vs. Double: depends on time Between clicks)
	int clickCounter;
	float clickTime1,clickTime2;
	float clickDeltaTime; 
	/// <summary>
	/// Chooses which of the two time slots the next click press is written into; flipped on every
	/// press.
	/// </summary>
	bool oneForTrue = true;

	public float xSpeed = 5;
	public float ySpeed = 5;
    
	/// <summary>
	/// Pitch limits; if both are zero, pitch is not clamped.
	/// </summary>
	public float yMinLimit = -20.0f;
	public float yMaxLimit = 40.0f;
    public float smoothTime = 10.0f;

	bool pressingClick;

	public GameObject DroneSound;
	
	void Awake () 
	{
		//Slot Machine Forward & Backward GoTo Points:
		forward.Clear();
		forward.Add(new Vector3(9.599993f,49.7996f,0.0f));
		forward.Add(new Vector3(12.13319f,111.5567f,0.0f));
		forward.Add(new Vector3(9.545584f,219.5726f,0.0f));
		forward.Add(new Vector3(1.164609f,185.2256f,0.0f));
		forward.Add(new Vector3(9.242342f,133.84f,0.0f));
		forward.Add(new Vector3(13.19995f,126.3001f,0.0f));
		
		backward.Clear();
		backward.Add(new Vector3(356.7958f,270.243f,0.0f));
		backward.Add(new Vector3(356.5374f,268.3759f,0.0f));
		backward.Add(new Vector3(4.644829f,299.1414f,0.0f));
		backward.Add(new Vector3(359.015f,29.25257f,0.0f));
		backward.Add(new Vector3(350.7873f,314.6255f,0.0f));
		backward.Add(new Vector3(352.5144f,309.8736f,0.0f));
		
		// The first child must be the drone and the second the sound object, so the child order in
		// the hierarchy matters.
		cargoDrone = transform.GetChild (0).gameObject;

		DroneSound = transform.GetChild(1).gameObject;
	}

	// Use this for initialization
	void Start () 
	{	
		// eventSystem is captured only if one exists at Start; if it stays null, uiBlocking is
		// never updated.
		cam = gameObject.GetComponentInChildren<Camera>();
		audioListener = gameObject.GetComponentInChildren<AudioListener>();
		
		movementScript = FindObjectOfType<MovementScript>();
		levelProject = FindObjectOfType<LevelProject>();
		if (EventSystem.current != null) 
		{
			eventSystem = EventSystem.current;
		}
	}

	public override void Update () 
	{
		base.Update ();

		// These flags are copied every frame so the rest of the class reads one snapshot per
		// frame.
		ableToSwipe = movementScript.ableToSwipe;
		attachingSwiperCamToOrbitCam = movementScript.attachingSwiperCamToOrbitCam;
		camParentAt_StartPoint = movementScript.camParentAt_StartPoint;
		camParentAt_EndPoint = movementScript.camParentAt_EndPoint;

		// If the current path's start point name contains "startPoint", swiping activates only at
		// the end point; otherwise either end works. If there is no current path, activate keeps
		// its last value.
		if (movementScript.curCameraPath != null && movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.name.
			Contains ("startPoint"))

		{
			if (ableToSwipe && camParentAt_EndPoint)
			{
				setActivate (true);
			} 
			else
			{
				setActivate (false);
			}
		} 
		else if (movementScript.curCameraPath != null && !movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.name.
			Contains("startPoint"))
		{
			if ((ableToSwipe && camParentAt_StartPoint) || (ableToSwipe && camParentAt_EndPoint))
			{
				setActivate (true);
			} 
			else
			{
				setActivate (false);
			}
		}

		// Set every frame, so any inspector value is replaced.
		t_rSpeed = 0.48f;

		if (ableToSwipe && eventSystem != null) 
		{
			// Checks pointer ids 0 to 2; any of them over UI blocks swiping and the captures
			// below.
			if (EventSystem.current.IsPointerOverGameObject (0) || 
                EventSystem.current.IsPointerOverGameObject (1) || 
				EventSystem.current.IsPointerOverGameObject (2))
			{
				uiBlocking = true;
			} 
			else 
			{
				uiBlocking = false;
			}

		}

		// Detects the first frame of a press: the counter hits 1 once and calls the click check.
		// Later frames climb past 10 and wrap to 2, so the counter cannot return to 1 until
		// release resets it to 0.
		if (pressingClick) 
		{
			clickCounter++;
			if (clickCounter == 1) 
			{
				checkSingleOrDoubleClick ();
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

		//Get the orig cam rotation before using the controls: i.e. send Out the cargoDrone.

		if(!uiBlocking && ableToSwipe && ableToSwipeCounter == 0 )
		{
			// Captures origCamParentRot once per stretch of allowed swiping. The counter is only
			// rearmed when swiping becomes disallowed while no UI is blocking.
			ableToSwipeCounter++;
			if(ableToSwipeCounter == 1)
			{
				origCamParentRot = transform.localEulerAngles;
			}
			else if(ableToSwipeCounter > 10)
			{
				ableToSwipeCounter = 2;
			}
		}
		else if(!uiBlocking && !ableToSwipe)
		{
			ableToSwipeCounter = 0;
		}

		if(!uiBlocking && ableToSwipe)
		{
			newCamParentRot = transform.localEulerAngles;
		}

		// The drone is shown whenever swiping is allowed, and also whenever the current path's end
		// point name contains "360View".
		if ((ableToSwipe && cargoDrone != null) || ( movementScript.curCameraPath != null 
			                                        && movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint.
			                                        name.Contains("360View"))) 
		{
			cargoDrone.SetActive(true);
		} 
		else if(!ableToSwipe && cargoDrone != null) 
		{
			cargoDrone.SetActive(false);
		}



	}

	void LateUpdate()
	{
		if (activate) 
		{
			// On the first active frame resetPosition seeds the angles from the current rotation,
			// so the rig does not jump to stale values.
			activateCounter++;
			if(activateCounter == 1)
			{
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
			// Touch input counts only with exactly one finger down, no UI under a pointer, and no
			// chapter shown by the drone.
			if (Input.touchCount == 1 && touching && !uiBlocking && Input.touchCount == 1 && ableToSwipe && !cargoDrone.GetComponent<CargoDrone1Behavior>().showingChapter)
			{
				// The current path must sit at either end (0 or 100 percent).
				if (movementScript.percentage == 0 || movementScript.percentage == 100) 
				{
					if(!attachingSwiperCamToOrbitCam && !movementScript.curCamPathIsPlaying)
					{
						// Time.deltaTime/(touch deltaTime + 0.001) scales the finger delta to the
						// frame; the 0.001 keeps the divisor above zero. Example: a finger moves
						// 20 px left, xSpeed is 5, and both deltas are 0.016, giving
						// 5*20*(0.016/0.017)*0.01 ≈ 0.94 degrees added to velocityX.
						velocityX += xSpeed * -Input.GetTouch(0).deltaPosition.x * (Time.deltaTime/(Input.GetTouch(0).deltaTime + 0.001f)) * 0.01f;
						velocityY += ySpeed * -Input.GetTouch(0).deltaPosition.y * (Time.deltaTime/(Input.GetTouch(0).deltaTime + 0.001f)) * 0.01f;
					}
				}
			}

			rotationYAxis += velocityX;
			rotationXAxis -= velocityY;

			// Pitch read from eulerAngles lies in 0..360, so a value such as 350 becomes -10
			// before clamping against limits like -20..40.
			if (rotationXAxis > 180 && rotationXAxis < 360) 
			{
				rotationXAxis = rotationXAxis - 360;
			}

			if (yMinLimit != 0 || yMaxLimit != 0) 
			{
				rotationXAxis = Mathf.Clamp (rotationXAxis, yMinLimit, yMaxLimit);
			}
            
			// Yaw is clamped only if a yaw limit is nonzero.
			if (xMinLimit != 0 || xMaxLimit != 0) 
			{
				rotationYAxis = Mathf.Clamp (rotationYAxis, xMinLimit, xMaxLimit);
			}


			Quaternion rot = Quaternion.Euler (rotationXAxis, rotationYAxis, 0);
			rotation = rot;

			// Sets the world rotation, while origCamParentRot and newCamParentRot read local
			// angles.
			transform.rotation = rotation;

			// With smoothTime 10 at 60 fps, t is about 0.167, so each frame keeps about 83% of the
			// velocity. If t reaches 1, Lerp clamps it and the velocity drops to zero at once.
			velocityX = Mathf.Lerp (velocityX, 0, Time.deltaTime * smoothTime);
			velocityY = Mathf.Lerp (velocityY, 0, Time.deltaTime * smoothTime);
		}
	}

	public override void OnMouseBegan ()
	{
		pressingClick = true;
	}

	public override void OnMouseStayed ()
	{

	}

	public override void OnMouseMoved ()
	{

	}

	public override void OnMouseEnded ()
	{
		pressingClick = false;
	}

	public override void OnNoTouches ()
	{
		touchDuration = 0;
	}

	public override void OnTouchBeganAnywhere ()
	{
		touching = true;
	}

	public override void OnTouchStayedAnywhere ()
	{
		// Duration and the touch snapshot used by singleOrDouble are updated only for one finger
		// while no path is moving.
		if(Input.touchCount == 1 && !attachingSwiperCamToOrbitCam && !movementScript.curCamPathIsPlaying)
		{
			touchDuration += Time.deltaTime;
			touch = Input.GetTouch(0);
		}
	}

	public override void OnTouchMovedAnywhere ()
	{

	}

	public override void OnTouchEndedAnywhere ()
	{
		touching = false;
		// Input.touchCount is still 1 on the frame the finger lifts; each short tap starts its own
		// coroutine.
		if(touchDuration < 0.2f && Input.touchCount == 1 && !attachingSwiperCamToOrbitCam && !movementScript.curCamPathIsPlaying)
		{
			tapRoutine = StartCoroutine (singleOrDouble ());
		}
	}

	IEnumerator singleOrDouble () 
	{
		// After 0.3 s, tapCount is read from the stored snapshot, which is the last touch seen in
		// OnTouchStayedAnywhere; a single tap does nothing.
		yield return new WaitForSeconds (.3f);
		if (touch.tapCount == 1) 
		{

		} 
		else if (touch.tapCount == 2) 
		{
			StopCoroutine (tapRoutine);
		    
			// The raycast result is kept in the hit field, which clickToMove reads.
			ray = cam.ScreenPointToRay(touch.position);

			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider)
				{
					if(hit.collider.tag.Equals("touchable"))
					{
						//What happens on 'tap tap':
						clickToMove ();
					}
				}

				Debug.DrawLine(ray.origin,hit.point,Color.red);
			}

		}
	}


	void checkSingleOrDoubleClick()
	{

		// Presses alternate between the two slots, so the delta is between the last two presses.
		// Example: presses at 5.00 and 5.15 give 0.15, which is under 0.2 and raycasts at the
		// mouse. The first press never qualifies, because the other slot is still zero.
		if(oneForTrue)
		{
			clickTime1 = Time.time;
		}
		else
		{
			clickTime2 = Time.time;
		}

		if(clickTime1 != 0 && clickTime2 != 0)
		{
			clickDeltaTime = Mathf.Abs(clickTime2 - clickTime1);

			// A delta of exactly 0.2 falls in neither branch.
			if(clickDeltaTime>0 && clickDeltaTime<0.2f)
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit))
				{
					if(hit.collider)
					{
						if(hit.collider.tag.Equals("touchable"))
						{
							clickToMove ();
						}
					}

					Debug.DrawLine(ray.origin,hit.point,Color.red);
				}
			}
			else if(clickDeltaTime>0.2f)
			{
				//Do not allow to click-click to goTo. Quick successive clicks are only single-clicks.
			}
		}
	}

	//Bool
	public void setCameraAudioEnable(bool TorF)
	{
		// cam is used without a null check; the listener is checked.
		cam.enabled = TorF;
		if (audioListener != null) 
		{
			audioListener.enabled = TorF;
		}
	}

	//Bool
	public void setActivate(bool TorF)
	{
		activate = TorF;
	}

	public void resetPosition()
	{
		// Reads world angles, so pitch may be in 0..360 until LateUpdate normalises it.
		angles = transform.eulerAngles;
		rotationYAxis = angles.y;
		rotationXAxis = angles.x;
	}

	//Click to go somewhere:
	private void clickToMove()
	{
		// Clicks are ignored while the rig is attaching or the drone shows a chapter.
		if (!movementScript.attachingSwiperCamToOrbitCam && !cargoDrone.GetComponent<CargoDrone1Behavior>().showingChapter)
		{
			// The gate paths load the preset rotations into the first numberOfPoints-1 orientation
			// points. forward and backward hold six entries each, so the path may have at most
			// seven points.
			if(hit.transform.name.Equals("gate_In"))
			{
				if(DroneSound.GetComponent<AudioSource>().isPlaying == false)
				{
					DroneSound.GetComponent<AudioSource>().Play();
				}

				DroneSound.GetComponent<DroneSoundBehavior>().loud = true;

				//Special GoTo based on CargoDrone Sending out Location.
				CameraPathAnimator GoToGate = (CameraPathAnimator)Data.CameraPaths["slotMachine_360"];
				CameraPathOrientationList pointListGate = GoToGate.cameraPath.orientationList;
				int y = pointListGate.numberOfPoints;
				for(int i = 0;i<y-1;i++)
				{
					pointListGate[i].rotation.eulerAngles = (Vector3)forward[i];
				}
				// Point 0 is then replaced by the rig's current rotation, so the path starts from
				// the present view.
				pointListGate[0].rotation.eulerAngles = newCamParentRot;
				movementScript.cameraPathPlay(GoToGate);
			}
			else if(hit.transform.name.Equals("gate_Out"))
			{
				if(DroneSound.GetComponent<AudioSource>().isPlaying == false)
				{
					DroneSound.GetComponent<AudioSource>().Play();
				}

				DroneSound.GetComponent<DroneSoundBehavior>().loud = true;

				//Special GoTo based on CargoDrone Sending out Location.
				CameraPathAnimator GoToGate = (CameraPathAnimator)Data.CameraPaths["slotMachine_360"];
				CameraPathOrientationList pointListGate = GoToGate.cameraPath.orientationList;
				int y = pointListGate.numberOfPoints;
				for(int i = 0;i<y-1;i++)
				{
					pointListGate[i].rotation.eulerAngles = (Vector3)backward[i];
				}
				// For gate_Out, point 1 rather than point 0 gets the current rotation.
				pointListGate[1].rotation.eulerAngles = newCamParentRot;
				movementScript.cameraPathPlay(GoToGate);
			}
			else if(hit.transform.name.Equals("finalDoorCollider"))
			{
				if(DroneSound.GetComponent<AudioSource>().isPlaying == false)
				{
					DroneSound.GetComponent<AudioSource>().Play();
				}

				DroneSound.GetComponent<DroneSoundBehavior>().loud = true;

				//Special GoTo based on CargoDrone Sending out Location.
				CameraPathAnimator GoToFinish = (CameraPathAnimator)Data.CameraPaths["finish_360"];
				CameraPathOrientationList pointList = GoToFinish.cameraPath.orientationList;
				Transform point = GoToFinish.GetComponent<CameraPathStartEnd>().StartPoint;
				// Both orientation point 0 and the start point transform get the rig rotation, so
				// the path and its start marker agree.
				pointList[0].rotation.eulerAngles = newCamParentRot;
				point.localEulerAngles = newCamParentRot;
				movementScript.cameraPathPlay(GoToFinish);
			}
			else
			{
				DroneWhoosh.Whoosh();
				// Data.CameraPaths is keyed by object name. Before pocketWatch_rollerSolved, the
				// key must equal the hit name; afterwards it must equal the hit name plus "2".
				foreach(DictionaryEntry aCamPath in Data.CameraPaths) 
				{
					if (!Data.pocketWatch_rollerSolved)
					{
						if (hit.transform.name.Equals (aCamPath.Key)) 
						{
							CameraPathAnimator goTo = (CameraPathAnimator)aCamPath.Value;
							CameraPathOrientationList pointList = goTo.cameraPath.orientationList;
							Transform point = goTo.GetComponent<CameraPathStartEnd> ().StartPoint;
							pointList [0].rotation.eulerAngles = newCamParentRot;
							point.localEulerAngles = newCamParentRot;

							if(hit.transform.name.Equals("pocketWatch"))
							{
								// The pocketWatch hit also starts the pocketWatch2 side path
								// alongside the main one.
								movementScript.side_CameraPathPlay ((CameraPathAnimator)Data.CameraPaths["pocketWatch2"]);
							}

                            // If the current path has a CameraSystem, its start point also takes
                            // the rig rotation before the new path plays.
                            if (movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null) 
							{
                                movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
                            }

							movementScript.cameraPathPlay ((CameraPathAnimator)aCamPath.Value);

							// Returning after the first match means at most one path is started
							// per click.
							return;
						}
					} 
					else if(Data.pocketWatch_rollerSolved) 
					{
						if ((hit.transform.name + "2").Equals(aCamPath.Key))
						{
							// The hit collider is disabled so the same object cannot be targeted
							// again.
							hit.transform.GetComponent<Collider>().enabled = false;

							CameraPathAnimator goTo = (CameraPathAnimator)aCamPath.Value;
							CameraPathOrientationList pointList = goTo.cameraPath.orientationList;
							Transform point = goTo.GetComponent<CameraPathStartEnd> ().StartPoint;
							pointList[0].rotation.eulerAngles = newCamParentRot;
							point.localEulerAngles = newCamParentRot;

                            if (movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null) 
							{
                                movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
                            }

							movementScript.cameraPathPlay ((CameraPathAnimator)aCamPath.Value);

							return;
						}
					}
					else if(movementScript.curCameraPath.name.Equals("slotMachine_360"))
					{
						if(hit.transform.name.Equals(aCamPath.Key))
						{
							hit.transform.GetComponent<Collider>().enabled = false;

                            if (movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null) 
							{
                                movementScript.curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint.localEulerAngles = newCamParentRot;
                            }

							movementScript.cameraPathPlay ((CameraPathAnimator)aCamPath.Value);
							return;
						}
					}
				}
			}
		}
	}
} 
