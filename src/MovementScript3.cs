/*
 * Moves one swiper camera rig along a "current" camera path, plus an optional "side" path, and
 * hands control back and forth with an orbit camera system at the path ends. Awake registers the
 * assigned paths in the shared Data hashtable. Each frame, Update publishes state to Data,
 * initializes once after activate turns on, and records whether the rig sits on the path's start
 * or end point. Once Data.CameraSystemsAreReady is set, it starts playback and runs the
 * end-of-path checks. External callers switch paths through cameraPathPlay, side_CameraPathPlay
 * and change2CameraPaths, which must bind the path before cameraPlay and switchCameraSystem read
 * curCameraPath.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MovementScript3 : MonoBehaviour
{
	public bool activate;
	public bool curCamPathIsPlaying;
	/// <summary>
	/// One-time latch for initailization; Update sets it back to 0 while inactive and systems are
	/// ready, so turning activate on again reruns the setup.
	/// </summary>
	int iniCounter=0;

	public CameraPathAnimator curCameraPath;
	/// <summary>
	/// Recomputed every active frame by comparing local positions within the V3Equal tolerance.
	/// </summary>
	public bool camParentAt_StartPoint;
	public bool camParentAt_EndPoint;
	public CameraPathAnimator.animationModes animationMode;
	public float percentage;
	public float speed;
	public Transform startPoint;
	public Transform endPoint;
	public GameObject curCameraSystem;
	public Camera curCameraSystem_Camera;
	public bool attachingSwiperCamToOrbitCam;
	public bool ableToSwipe;

	public CameraPathAnimator side_CameraPath;
	public CameraPathAnimator.animationModes side_animationMode;
	public float side_percentage;
	public Transform side_startPoint;
	public Transform side_endPoint;
	public GameObject side_curCameraSystem;
	public Camera side_curCameraSystem_Camera;
	public bool side_attachingSwiperCamToOrbitCam;

	public int counterStart;
	public int side_counterStart;
	public int counterEnd;
	public int side_counterEnd;
	public int counterReadyToStart;
	public int counter;
	public int counter2;
	public int counter3;

	public bool endLeaving;
	public bool side_endLeaving;

	public CameraPathAnimator cameraPath1;
	public CameraPathAnimator cameraPath2;
	public CameraPathAnimator cameraPath3;
	public CameraPathAnimator cameraPath4;
	public CameraPathAnimator cameraPath5;
	public CameraPathAnimator cameraPath6;
	public CameraPathAnimator cameraPath7;
	public CameraPathAnimator cameraPath8;
	public CameraPathAnimator cameraPath9;
	public CameraPathAnimator cameraPath10;
	public CameraPathAnimator cameraPath11;
	public CameraPathAnimator cameraPath12;
	public CameraPathAnimator cameraPath13;

	public GameObject cameraParentForSwiper;
	public Vector3 camParentPos;
	public Vector3 startPointPos;
	public Vector3 endPointPos;
	public Vector3 camParentRot;
	public Vector3 startPointRot;
	public Vector3 endPointRot;

	public GameObject dummyCamera;

	public CameraPathControlPoint ctrlPoint;
	public CameraPathControlPoint side_ctrlPoint;

	/// <summary>
	/// Index 0 holds the start rotation and index orientationQuantity - 1 the end rotation; the
	/// same count is also used to fetch the last control point through GetPoint.
	/// </summary>
	CameraPathOrientationList orientationList;
	CameraPathOrientationList side_orientationList;

	SmoothOrbitCam smoothOrbitCamScript;

	Camera swiperCamera;
	NewSwiperRotation3 swiperRotation3Script;

	Vector3 tempVector3;

	int orientationQuantity;
	int side_orientationQuantity;

	string startPointName;
	string side_startPointName;
	string endPointName;
	string side_endPointName;

	public int counterA;

	public int leavingCounter;

	/// <summary>
	/// startCounter1/2 and endCounter1/2 are run-once latches, one per endpoint case; each case
	/// clears the other three so the next arrival fires again.
	/// </summary>
	int startCounter1;
	int startCounter2;

	int endCounter1;
	int endCounter2;

	/// <summary>
	/// Set by cameraSystemActiveChanged; when true, a reverse arrival at the start point releases
	/// the orbit system.
	/// </summary>
	public bool camHasNotLeftOtherView1;

	void Awake()
	{
		// An inactive script hides the rig at load; Update shows it again on the first active
		// frame.
		if (!activate)
		{
			cameraParentForSwiper.SetActive (false);
		}

		// A fresh table is built on each Awake, keyed by transform name. Hashtable.Add throws on a
		// duplicate key, so two assigned paths with the same name stop the registration at the
		// second one.
		Data.CameraPaths = new System.Collections.Hashtable ();
		Data.CameraPaths.Clear ();

		if (cameraPath1 != null)
		{
			Data.CameraPaths.Add (cameraPath1.transform.name, cameraPath1);
		}

		if (cameraPath2 != null)
		{
			Data.CameraPaths.Add (cameraPath2.transform.name, cameraPath2);
		}

		if (cameraPath3 != null)
		{
			Data.CameraPaths.Add (cameraPath3.transform.name, cameraPath3);
		}

		if (cameraPath4 != null)
		{
			Data.CameraPaths.Add (cameraPath4.transform.name, cameraPath4);
		}

		if (cameraPath5 != null)
		{
			Data.CameraPaths.Add (cameraPath5.transform.name, cameraPath5);
		}

		if (cameraPath6 != null)
		{
			Data.CameraPaths.Add (cameraPath6.transform.name, cameraPath6);
		}

		if (cameraPath7 != null)
		{
			Data.CameraPaths.Add (cameraPath7.transform.name, cameraPath7);
		}

		if (cameraPath8 != null)
		{
			Data.CameraPaths.Add (cameraPath8.transform.name, cameraPath8);
		}

		if (cameraPath9 != null)
		{
			Data.CameraPaths.Add (cameraPath9.transform.name, cameraPath9);
		}

		if (cameraPath10 != null)
		{
			Data.CameraPaths.Add (cameraPath10.transform.name, cameraPath10);
		}

		if (cameraPath11 != null)
		{
			Data.CameraPaths.Add (cameraPath11.transform.name, cameraPath11);
		}

		if (cameraPath12 != null)
		{
			Data.CameraPaths.Add (cameraPath12.transform.name, cameraPath12);
		}

		if (cameraPath13 != null)
		{
			Data.CameraPaths.Add (cameraPath13.transform.name, cameraPath13);
		}

		// Data.swiperCamera holds the rig GameObject, not its Camera component.
		Data.swiperCamera = cameraParentForSwiper;
	}

	void Update()
	{
		// These values are published before the rest of Update runs, so other scripts see changes
		// made later in this frame only on the next frame.
		Data.attachingSwiperCameraToOrbitCam = attachingSwiperCamToOrbitCam;
		if (attachingSwiperCamToOrbitCam == true)
		{
			Data.currentCamSys = curCameraSystem;
		}
		else
		{
			Data.currentCamSys = null;
		}

		Data.curCameraPath = curCameraPath;

		if (activate)
		{
			// First active frame: show the rig, make the DroneSoundBehavior on child index 1 loud,
			// then bind the first path and cache the swiper components.
			if (activate == true && iniCounter == 0)
			{
				iniCounter++;
				if (iniCounter == 1)
				{
					cameraParentForSwiper.SetActive (true);
					cameraParentForSwiper.transform.GetChild (1).GetComponent<DroneSoundBehavior> ().loud = true;
					initailization ();
				}
			}

			if (cameraParentForSwiper != null)
			{
				if (cameraParentForSwiper.activeInHierarchy)
				{
					// Local positions and angles are compared, so the rig and the points must
					// share the same parent space for the start and end flags to come out true.
					camParentPos = cameraParentForSwiper.transform.localPosition;
					camParentRot = cameraParentForSwiper.transform.localEulerAngles;

					startPointPos = startPoint.transform.localPosition;
					startPointRot = startPoint.transform.localEulerAngles;

					endPointPos = endPoint.transform.localPosition;
					endPointRot = endPoint.transform.localEulerAngles;

					if (V3Equal (camParentPos, startPointPos))
					{
						camParentAt_StartPoint = true;
					}
					else
					{
						camParentAt_StartPoint = false;
					}

					if (V3Equal (camParentPos, endPointPos))
					{
						camParentAt_EndPoint = true;
					}
					else
					{
						camParentAt_EndPoint = false;
					}
				}
			}
		}

		if (ableToSwipe)
		{
			// While the rig is parked at its departure end, the swiper camera's current rotation
			// is copied into the path's first orientation (forward mode) or last orientation
			// (reverse mode), so the next run leaves from where the user is looking.
			if (camParentAt_StartPoint && curCameraPath.animationMode == CameraPathAnimator.animationModes.once)
			{
				orientationList [0].rotation = swiperCamera.transform.rotation;
			}

			if (camParentAt_EndPoint && curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
			{
				orientationList [orientationQuantity - 1].rotation = swiperCamera.transform.rotation;
			}
		}

		if (activate)
		{
			// Playback starts once, on the first frame the camera systems report ready;
			// counterReadyToStart is cleared again while inactive.
			if (Data.CameraSystemsAreReady && counterReadyToStart == 0)
			{
				counterReadyToStart++;
				if (counterReadyToStart == 1)
				{
					cameraPlay ();
				}
				else if (counterReadyToStart == 10)
				{
					counterReadyToStart = 2;
				}
			}
		}

		if (activate)
		{
			if (Data.CameraSystemsAreReady)
			{
				// The order is: release the orbit system if needed, handle arrivals on both paths,
				// re-attach the path end to the orbit camera, then publish isPlaying.
				cameraSystemActiveChanged ();

				cameraPathPercentageAtZeroOrHundred ();
				side_CameraPathPercentageAtZeroOrHundred ();

				threeOtherViewsConnectionChange ();

				Data.curCamPathIsPlaying = curCamPathIsPlaying = curCameraPath.isPlaying;
			}
		}
		else if(Data.CameraSystemsAreReady)
		{
			// Clearing both latches lets the next activation rerun initailization and cameraPlay.
			iniCounter=0;
			counterReadyToStart=0;
		}
	}

	void initailization()
	{
		attachingSwiperCamToOrbitCam = false;
		// Only in scene "Level3" is cameraPath1 bound here; elsewhere curCameraPath must already
		// be set, because cameraPlay dereferences it once systems are ready.
		if (Data.curScene.Equals ("Level3"))
		{
			switchCameraPath (cameraPath1, false);
		}

		swiperCamera = cameraParentForSwiper.GetComponentInChildren<Camera> ();
		swiperRotation3Script = cameraParentForSwiper.GetComponent<NewSwiperRotation3> ();
	}

	void threeOtherViewsConnectionChange()
	{
		// While attached, the end control point follows the orbit camera system each frame. The
		// rig snaps to it only while the swiper camera is disabled, and the side path end follows
		// the same system.
		swiperRotation3Script.attachingSwiperCamToOrbitCam = attachingSwiperCamToOrbitCam;
		if (attachingSwiperCamToOrbitCam)
		{
			attachPathEndToOrbitCamera ();
			attachSwiperCameraToOrbitCamera ();
			if (side_CameraPath != null)
			{
				attachPathEndToOrbitCameraForSide (side_CameraPath);
			}
		}
	}

	void cameraSystemActiveChanged()
	{
		if (curCameraSystem != null)
		{
			// Three cases are read from otherView1's SmoothOrbitViewchanger2. When backToOtherView
			// and changed are both set, the orbit system is released once. When only
			// backToOtherView is set, the camera is marked as still in otherView1. When neither is
			// set, the mark is cleared.
			if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1 != null &&
			   curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2> ().backToOtherView == true  &&
				curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2> ().changed == true)
			{
				counterA++;
				if (counterA == 1)
				{
                    
					// The changed flag is cleared and curCameraSystem is set to null, so the next
					// frame's outer null check skips this block.
					curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2> ().changed = false;
					curCameraSystem.GetComponent<SmoothOrbitCam> ().setOnlyOnce2Zero ();
					curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
		
					curCameraSystem = null;
					curCameraSystem_Camera = null;
					attachingSwiperCamToOrbitCam = false;
				}
				else if (counterA > 10)
				{
					counterA = 2;
				}
			}
			else if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1 != null &&
				curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2> ().backToOtherView == true  &&
				curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2> ().changed == false)
			{
				camHasNotLeftOtherView1 = true;
				counterA = 0;
			}
			else if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1 != null &&
				curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2> ().backToOtherView == false  &&
				curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2> ().changed == false)
			{
				camHasNotLeftOtherView1 = false;
				counterA = 0;
			}
		}
	}

	void cameraPathPercentageAtZeroOrHundred()
	{
		if (curCameraPath != null)
		{
			// The animator fraction is scaled to 0–100. The branches below fire only on exactly 0f
			// or exactly 100f; any value in between disables swiping.
			percentage = curCameraPath.percentage * 100f;
			// speed and animationMode are stored for inspection only; nothing below reads speed.
			if (curCameraPath.cameraPath.speedList.listEnabled)
			{
				speed = curCameraPath.cameraPath.GetPathSpeed (curCameraPath.percentage);
			}
			else
			{
				speed = curCameraPath.GetComponent<CameraPathAnimator> ().pathSpeed;
			}	
			animationMode = curCameraPath.animationMode;
			if (percentage == 0f)
			{
				// Reverse run arriving back at the start point.
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse && camParentAt_StartPoint)
				{
					if (startCounter1 == 0)
					{
						// If the user never left otherView1, the orbit system is deactivated and
						// dropped here, because nothing else released it.
						if (camHasNotLeftOtherView1 == true)
						{
							if (curCameraSystem != null)
							{
								
								curCameraSystem.GetComponent<SmoothOrbitCam> ().setOnlyOnce2Zero(); 
								curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
							}

							curCameraSystem = null;
							curCameraSystem_Camera = null;
						}
						startCounter1++;
						if (startCounter1 == 1)
						{
							ableToSwipe = true;
							endLeaving=false;
							leavingCounter=0;

							// Swipe limits are set for the start point, the drone is made quiet,
							// and the end control point is restored to endPoint. backToStartPoint
							// and switchToCamera both test isReversed, so they must run before
							// Stop and Reverse change the path's state for the next Play.
							setStartEndPointsRanges (percentage);
							cameraParentForSwiper.transform.GetChild (1).GetComponent<DroneSoundBehavior> ().loud = false;
							backToStartPoint (curCameraPath.name);
							switchToCamera (curCameraPath.name);
							curCameraPath.Stop ();
							curCameraPath.Reverse ();

							startCounter2 = 0;
							endCounter1 = 0;
							endCounter2 = 0;
						}
						else if(startCounter1 > 10)
						{
							startCounter1 = 2;
						}
					}
				}
				else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once && camParentAt_StartPoint)
				{
					if (startCounter2 == 0)
					{
						startCounter2++;
						if (startCounter2 == 1)
						{
							ableToSwipe = true;

							startCounter1 = 0;
							endCounter1 = 0;
							endCounter2 = 0;
						}
						else if(startCounter2 > 10)
						{
							startCounter2 = 2;
						}
					}
				}
			}
			else if (percentage == 100f)
			{
				// Forward run arriving at the end point.
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once && camParentAt_EndPoint)
				{
					if (endCounter1 == 0)
					{
						endCounter1++;
						if (endCounter1 == 1)
						{
							// Swiping stays allowed only when the path names no camera system
							// ("N/A"); otherwise the orbit system takes over.
							if (curCameraPath.GetComponent<CameraPathStartEnd> ().whichCameraSystem.Equals ("N/A"))
							{
								ableToSwipe = true;
							}
							else
							{
								ableToSwipe = false;
							}

							cameraParentForSwiper.transform.GetChild (1).GetComponent<DroneSoundBehavior> ().loud = false;
							counterStart = 0;

							// switchToCamera runs while the path is still unreversed, so it
							// attaches to the orbit system and activates it. Pause and Reverse
							// then set up the return trip.
							setStartEndPointsRanges (percentage);
							switchToCamera (curCameraPath.name);
							curCameraPath.Pause ();

							curCameraPath.Reverse ();

							startCounter1 = 0;
							startCounter2 = 0;
							endCounter2 = 0;
						}
						else if(endCounter1 > 10)
						{
							endCounter1 = 2;
						}
					}
				}
				else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse && camParentAt_EndPoint)
				{
					if (endCounter2 == 0)
					{
						endCounter2++;
						if (endCounter2 == 1)
						{
							if (curCameraPath.GetComponent<CameraPathStartEnd> ().whichCameraSystem.Equals ("N/A"))
							{
								ableToSwipe = true;
							}
							else
							{
								ableToSwipe = false;
							}

							startCounter1 = 0;
							startCounter2 = 0;
							endCounter1 = 0;
						}
						else if(endCounter2 > 10)
						{
							endCounter2 = 2;
						}
					}
				}
			}
			else
			{
				ableToSwipe = false;
			}

			// endLeaving is true only when the path was played while reversed. Just after leaving
			// the end, above 97, switchToCamera runs once and, because the path is reversed,
			// detaches from the orbit system and moves the audio back to the swiper.
			// leavingCounter is cleared on the next start arrival.
			if (percentage > 97f && endLeaving == true)
			{
				if (leavingCounter == 0)
				{
					leavingCounter++;
					if (leavingCounter == 1)
					{
						switchToCamera (curCameraPath.name);
					}
					else if(leavingCounter > 10)
					{
						leavingCounter = 2;
					}
				}
			}
		}
	}

	void side_CameraPathPercentageAtZeroOrHundred()
	{
		// The side path has no latches, so these branches run on every frame whose percentage is
		// exactly 0 or 100.
		if (side_CameraPath)
		{
			side_percentage = side_CameraPath.percentage * 100f;
			side_animationMode = side_CameraPath.animationMode;
			if (side_percentage == 0f)
			{
				if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
				{
					
					// backToStartPoint and switchToCamera act only when the current path carries
					// the same name, so for a side path with a different name only Stop/Reverse or
					// Pause/Reverse take effect.
					backToStartPoint (side_CameraPath.name);

					side_CameraPath.Stop ();
					side_CameraPath.Reverse ();
				}
			}
			else if (side_percentage == 100f)
			{
				if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.once)
				{
					
					switchToCamera (side_CameraPath.name);
					side_CameraPath.Pause ();
					side_CameraPath.Reverse ();

				}
				else if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
				{
					if (side_endLeaving == true)
					{
						switchToCamera (side_CameraPath.name);
					}
				}
			}
		}
	}

	public bool V3Equal(Vector3 a, Vector3 b)
	{
		// Treats two points as equal when they are closer than 0.01 units (squared distance below
		// 0.0001). For example, (0,0,0) and (0.005,0.005,0) give 0.00005, which counts as equal.
		return Vector3.SqrMagnitude (a - b) < 0.0001;
	}

	/// <summary>
	/// Binds a path to the rig and snaps its end control points and rotations to the path's
	/// CameraPathStartEnd points. World positions are written into control point localPosition.
	/// When special is true, point 0 and its rotation are left as authored.
	/// </summary>
	public void switchCameraPath(CameraPathAnimator nextCameraPathAnimator, bool special)
	{
		if (curCameraPath == null)
		{
			// No path is bound yet: both ends are always rewritten.
			curCameraPath = nextCameraPathAnimator;
			curCameraPath.animationObject = cameraParentForSwiper.transform;
			startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
			startPointName = startPoint.name;
			endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
			endPointName = endPoint.name;
			orientationList = curCameraPath.cameraPath.orientationList;
			orientationQuantity = orientationList.numberOfPoints;
			curCameraPath.cameraPath.GetPoint (0).localPosition = startPoint.transform.position;
			curCameraPath.cameraPath.GetPoint (orientationQuantity - 1).localPosition = endPoint.transform.position;
			orientationList [0].rotation = startPoint.transform.rotation;
			orientationList [orientationQuantity - 1].rotation = endPoint.transform.rotation;
		}
		else if (curCameraPath != null)
		{
			if (curCameraPath != nextCameraPathAnimator)
			{
				// The previous path is retargeted at dummyCamera so it no longer moves the rig
				// while the new one drives it.
				curCameraPath.animationObject = dummyCamera.transform;
				curCameraPath = nextCameraPathAnimator;
				curCameraPath.animationObject = cameraParentForSwiper.transform;
				startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
				startPointName = startPoint.name;
				endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
				endPointName = endPoint.name;
				orientationList = curCameraPath.cameraPath.orientationList;
				orientationQuantity = orientationList.numberOfPoints;


				if (!special)
				{
					curCameraPath.cameraPath.GetPoint (0).localPosition = startPoint.transform.position;
					orientationList[0].rotation = startPoint.transform.rotation;
				}

				// The end is rewritten only in forward mode; a reverse-mode path keeps its current
				// end point.
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once)
				{
					curCameraPath.cameraPath.GetPoint (orientationQuantity - 1).localPosition = endPoint.transform.position;
					orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
				}	
			}
			else if (curCameraPath == nextCameraPathAnimator)
			{
				// Rebinding the same path refreshes it only when its name contains "_360". In
				// reverse mode, the end is written to index 1 rather than to the last index.
				if (curCameraPath.name.Contains ("_360"))
				{
					startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
					startPointName = startPoint.name;
					endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
					endPointName = endPoint.name;
					orientationList = curCameraPath.cameraPath.orientationList;
					orientationQuantity = orientationList.numberOfPoints;
					if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once)
					{
						if (!special)
						{
							curCameraPath.cameraPath.GetPoint (0).localPosition = startPoint.transform.position;
							orientationList[0].rotation = startPoint.transform.rotation;
						}

						curCameraPath.cameraPath.GetPoint (orientationQuantity - 1).localPosition = endPoint.transform.position;
						orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
					}
					else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
					{
						if (!special)
						{
							curCameraPath.cameraPath.GetPoint (1).localPosition = endPoint.transform.position;
							orientationList[1].rotation = endPoint.transform.rotation;

							curCameraPath.cameraPath.GetPoint (0).localPosition = startPoint.transform.position;
							orientationList[0].rotation = startPoint.transform.rotation;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Binds the side path and rewrites only its start point and rotation; its end is moved later
	/// by attachPathEndToOrbitCameraForSide.
	/// </summary>
	void side_switchCameraPath(CameraPathAnimator side_CameraPathAnimator)
	{
		side_CameraPath = side_CameraPathAnimator;
		side_startPoint = side_CameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
		side_startPointName = side_startPoint.name;
		side_endPoint = side_CameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
		side_endPointName = side_endPoint.name;
		side_orientationList = side_CameraPath.cameraPath.orientationList;
		side_orientationQuantity = side_orientationList.numberOfPoints;
		side_CameraPath.cameraPath.GetPoint (0).localPosition = side_startPoint.transform.position;
		side_orientationList[0].rotation = side_startPoint.transform.rotation;
	}

	public void side_switchCameraPathToNull()
	{
		// Once side_CameraPath is null, the per-frame side checks and side attachment are skipped.
		side_CameraPath = null;
		side_animationMode = CameraPathAnimator.animationModes.once;
		side_percentage = 0f;
		side_startPoint = null;
		side_endPoint = null;
		side_curCameraSystem = null;
		side_curCameraSystem_Camera = null;
	}

	void cameraPlay()
	{
		// Both branches call Play. endLeaving records whether the path was reversed when played,
		// which the 97 check reads.
		if (curCameraPath.isReversed == false)
		{
			endLeaving = false;
			curCameraPath.Play ();
		}
		else
		{
			endLeaving = true;
			curCameraPath.Play ();
		}
	}

	void side_cameraPlay()
	{
		if (side_CameraPath.isReversed == false)
		{
			side_endLeaving = false;
			side_CameraPath.Play ();
		}
		else
		{
			side_endLeaving = true;
			side_CameraPath.Play ();
		}
	}

	public void switchCameraSystem()
	{
		// The orbit GameObject comes from the path's own CameraPathStartEnd, while its camera
		// comes from GetComponentInChildren, which checks the path object itself before its
		// children. smoothOrbitCamScript is cached for backToStartPoint.
		curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
		curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
		if (curCameraSystem != null)
		{
			smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam> ();
		}
		else if (curCameraSystem == null)
		{
			smoothOrbitCamScript = null;
		}

	}

	void side_switchCameraSystem()
	{
		side_curCameraSystem = side_CameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
		side_curCameraSystem_Camera = side_CameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
	}

	void switchBackCameraSystem()
	{
		// Same lookups as switchCameraSystem, with the camera fetched last.
		curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
		if (curCameraSystem != null)
		{
			smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam> ();
		}
		else if (curCameraSystem == null)
		{
			smoothOrbitCamScript = null;
		}
		curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
	}

	/// <summary>
	/// Picks swipe limits from the point names and from whether the arrival was at 0 or at 100. A
	/// "360View" point allows an X range of -20..20 (mouse -40..20) and a Y range of ±3600, ten
	/// times 360. "DefaultView" at the start, or "OtherView1" at the end, locks all four limits to
	/// 0. Any other name leaves the previous limits in place.
	/// </summary>
	void setStartEndPointsRanges(float percentage)
	{
		if (startPointName.Contains ("360View") && percentage == 0f)
		{
			setSwiperRotMinMax (-20f, 20f, -3600f, 3600f);
			setSwiperRotMinMax_Mouse (-40f, 20f, -3600f, 3600f);
		}
		else if (startPointName.Contains ("DefaultView") && percentage == 0f)
		{
			setSwiperRotMinMax (0f, 0f, 0f, 0f);
			setSwiperRotMinMax_Mouse (0f, 0f, 0f, 0f);
		}

		if (endPointName.Contains ("360View") && percentage == 100f)
		{
			setSwiperRotMinMax (-20f, 20f, -3600f, 3600f);
			setSwiperRotMinMax_Mouse (-40f, 20f, -3600f, 3600f);
		}
		else if (endPointName.Contains ("OtherView1") && percentage == 100f)
		{
			setSwiperRotMinMax (0f, 0f, 0f, 0f);
			setSwiperRotMinMax_Mouse (0f, 0f, 0f, 0f);
		}
	}

	void setSwiperRotMinMax(float minX, float maxX, float minY, float maxY)
	{
		swiperRotation3Script.MinRotX = minX;
		swiperRotation3Script.MaxRotX = maxX;
		swiperRotation3Script.MinRotY = minY;
		swiperRotation3Script.MaxRotY = maxY;
	}

	void setSwiperRotMinMax_Mouse(float minX, float maxX, float minY, float maxY)
	{
		swiperRotation3Script.MinRotX_Mouse = minX;
		swiperRotation3Script.MaxRotX_Mouse = maxX;
		swiperRotation3Script.MinRotY_Mouse = minY;
		swiperRotation3Script.MaxRotY_Mouse = maxY;
	}

	void attachPathEndToOrbitCamera()
	{
		// Moves the last control point and last orientation to the orbit system's world pose.
		// ctrlPoint is kept so attachSwiperCameraToOrbitCamera can read it afterwards, which is
		// why that call comes second.
		ctrlPoint = curCameraPath.cameraPath.GetPoint (orientationQuantity - 1);
		orientationList = curCameraPath.cameraPath.orientationList;
		ctrlPoint.localPosition = curCameraSystem.transform.position;
		orientationList[orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
	}

	void attachPathEndToOrbitCameraForSide(CameraPathAnimator side_cameraPathAnimator)
	{
		// Uses the side path's own point count, but copies the pose of the current path's orbit
		// system.
		side_ctrlPoint = side_cameraPathAnimator.cameraPath.GetPoint (side_orientationQuantity - 1);
		side_orientationList = side_cameraPathAnimator.cameraPath.orientationList;
		side_ctrlPoint.localPosition = curCameraSystem.transform.position;
		side_orientationList[side_orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
	}

	void attachPathEndToOrbitCamera(CameraPathAnimator cpa)
	{
		ctrlPoint = cpa.cameraPath.GetPoint (orientationQuantity - 1);
		orientationList = cpa.cameraPath.orientationList;
		ctrlPoint.localPosition = curCameraSystem.transform.position;
		orientationList[orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
	}

	void attachSwiperCameraToOrbitCamera()
	{
		// Snaps the rig to the path end only while the swiper camera is off, so an active swiper
		// view is never pulled away.
		if (!swiperCamera.enabled)
		{
			cameraParentForSwiper.transform.position = ctrlPoint.localPosition;
			cameraParentForSwiper.transform.rotation = orientationList[orientationQuantity - 1].rotation;
		}
	}

	/// <summary>
	/// Folds the swiper camera's local rotation into the rig and into orientation i. Each angle is
	/// first mapped from 0..360 to a signed offset: 350 becomes -10 and 30 stays 30, while exactly
	/// 180 leaves 0. With the rig at y=90 and the camera at y=350, the camera resets to identity
	/// and the rig becomes 80.
	/// </summary>
	void swipeCameraRotationChanged(int i)
	{
		float xDir=0;
		float yDir=0;
		float zDir=0;

		tempVector3 = swiperCamera.transform.localRotation.eulerAngles;

		//for x rotation
		if (tempVector3.x < 180)
		{
			xDir = tempVector3.x;
		}
		else if (tempVector3.x > 180)
		{
			xDir = tempVector3.x - 360;
		}


		//for y rotation
		if (tempVector3.y < 180)
		{
			yDir = tempVector3.y;
		}
		else if (tempVector3.y > 180)
		{	
			yDir = tempVector3.y - 360;
		}


		//for z rotation
		if (tempVector3.z < 180)
		{
			zDir = tempVector3.z;
		}
		else if (tempVector3.z > 180)
		{	
			zDir = tempVector3.z - 360;
		} 



		swiperCamera.transform.localRotation = Quaternion.identity;

		tempVector3 = new Vector3 (xDir, yDir, zDir);

		Vector3 euler = cameraParentForSwiper.transform.localRotation.eulerAngles + tempVector3;

		Quaternion result = Quaternion.Euler (euler.x, euler.y, euler.z);
		orientationList[i].rotation = cameraParentForSwiper.transform.localRotation = result;
	}

	void backToOriginalRotation()
	{
		// Restores orientation 0 and the rig's local rotation to the start point's world rotation.
		CameraPathOrientation cpo = orientationList[0];
		Quaternion rot = startPoint.transform.rotation;
		cameraParentForSwiper.transform.localRotation = rot;
		cpo.rotation = rot;
	}

	void switchToCamera(string cpName)
	{
		// Acts only when the current path names an orbit system and cpName matches the current
		// path. An unreversed path hands view and audio to the orbit system and clears
		// Data.transiting. A reversed path detaches, mutes the orbit camera and sets transiting,
		// but leaves the orbit system active.
		if (curCameraPath.GetComponent<CameraPathStartEnd> ().CameraSystem != null)
		{
			if (curCameraPath.name.Equals (cpName))
			{
				if (!curCameraPath.isReversed)
				{
					attachingSwiperCamToOrbitCam = true;
					if (curCameraSystem != null)
					{
						cameraParentForSwiper.GetComponent<NewSwiperRotation3> ().setCameraAudioEnable (false);
						curCameraSystem.GetComponent<SmoothOrbitCam> ().setActivate (true);
						curCameraSystem.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (true);
						Data.transiting = false;
					}
				}
				else
				{
					attachingSwiperCamToOrbitCam = false;
					if (curCameraSystem != null)
					{
						curCameraSystem.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
						Data.transiting = true;
						cameraParentForSwiper.GetComponent<NewSwiperRotation3> ().setCameraAudioEnable (true);
					}
				}
			}
		}

	}



	void backToStartPoint(string cpName)
	{
		// Only for a reversed current path: resets the orbit view through the cached script, then
		// moves the end control point and rotation back to endPoint, undoing the per-frame orbit
		// attachment. The side path's end position is restored too.
		if (curCameraPath.name.Equals (cpName) && curCameraPath.isReversed)
		{
			if (smoothOrbitCamScript != null)
			{
				smoothOrbitCamScript.resetDefaultViewPosition (0);
			}
			orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
			ctrlPoint = curCameraPath.cameraPath.GetPoint (orientationQuantity - 1);
			ctrlPoint.localPosition = endPoint.transform.position;
			if (side_CameraPath)
			{
				side_ctrlPoint = side_CameraPath.cameraPath.GetPoint (side_orientationQuantity - 1);
				side_ctrlPoint.localPosition = side_endPoint.transform.position;
			}
		}
	}

	void attachEndPointToOrigPosition(CameraPathAnimator cpa)
	{
		// Same restoration as backToStartPoint for any path, using that path's own point count
		// instead of orientationQuantity.
		CameraPathOrientationList tempOrienList = cpa.cameraPath.orientationList;
		int num = tempOrienList.numberOfPoints;
		CameraPathControlPoint tempCtrlPt = cpa.cameraPath.GetPoint (num - 1);
		tempOrienList [num - 1].rotation = cpa.GetComponent<CameraPathStartEnd> ().EndPoint.transform.rotation;
		tempCtrlPt.localPosition = cpa.GetComponent<CameraPathStartEnd> ().EndPoint.transform.position;
	}

	public void cameraPathPlay(CameraPathAnimator cameraPathAnimator, bool special)
	{
		// The path is bound first, then played, then its orbit system is looked up; the lookup
		// must follow the binding because it reads curCameraPath.
		counterStart = counterEnd = 0;
		switchCameraPath (cameraPathAnimator, special);
		cameraPlay ();
		switchCameraSystem ();
	}

	public void camPlay()
	{
		curCameraPath.Play ();
	}

	public void side_CameraPathPlay(CameraPathAnimator cameraPathAnimator)
	{
		side_counterStart = side_counterEnd = 0;
		side_switchCameraPath (cameraPathAnimator);
		side_cameraPlay ();
		side_switchCameraSystem ();
	}

	public void change2CameraPaths()
	{	
		// Promotes the side path to current, using its CameraPathStartEnd points. The side state
		// is then cleared, and paths 1, 3, 4, 5 and 6 are hidden, so all five of those fields must
		// be assigned.
		counterStart = counterEnd = 0;
		switchCameraPath (side_CameraPath, false);
		switchCameraSystem ();
		side_switchCameraPathToNull ();

		cameraPath1.gameObject.SetActive (false);
		cameraPath3.gameObject.SetActive (false);
		cameraPath4.gameObject.SetActive (false);
		cameraPath5.gameObject.SetActive (false);
		cameraPath6.gameObject.SetActive (false);
	}

	IEnumerator waitSecondToDeActive(float second)
	{
		yield return new WaitForSeconds (second);
		// After the delay, releases the orbit system the same way cameraSystemActiveChanged does;
		// curCameraSystem must still be set when the wait ends.
		curCameraSystem.GetComponent<SmoothOrbitCam> ().setOnlyOnce2Zero (); 
		curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
		curCameraSystem = null;
		curCameraSystem_Camera = null;
	}
}
