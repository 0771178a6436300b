/*
 * Moves one swiper camera rig along camera paths and hands the view back and forth between that
 * rig and orbit camera systems. Awake registers the assigned paths in Data.CameraPaths, keyed by
 * object name. Callers start a path through cameraPathPlay or side_CameraPathPlay, which bind the
 * path to the rig, pin its ends to marker transforms, start playback and look up the path's camera
 * system. Each Update publishes state to Data and works out whether the rig sits on the path's
 * start or end marker. Once Data.CameraSystemsAreReady is set, it reacts to the path reaching 0 or
 * 100 percent by switching camera and audio, reversing the path and setting swipe limits, with int
 * counters making each reaction fire once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MovementScript2 : MonoBehaviour {
	/// <summary>
	/// Master switch. When it is false in Awake the rig is hidden. When it turns true, Update shows
	/// the rig again and runs initailization once. When it is turned off while camera systems are
	/// ready, iniCounter is reset so the next activation initialises again.
	/// </summary>
	public bool activate;
	public bool curCamPathIsPlaying;
	/// <summary>
	/// Stays 0 until the first active frame, then 1, so initailization runs once per activation.
	/// </summary>
	int iniCounter = 0;
	public CameraPathAnimator curCameraPath;
	/// <summary>
	/// Recomputed each active frame by comparing the rig's local position with the marker's local
	/// position through V3Equal.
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
	/// <summary>
	/// True while an orbit camera system owns the view. switchToCamera sets it on a forward arrival
	/// and clears it on a reversed one; cameraSystemActiveChanged also clears it. While it is true,
	/// every frame pins the path end and the hidden rig to the orbit camera system.
	/// </summary>
	public bool attachingSwiperCamToOrbitCam;
	/// <summary>
	/// When true, Update copies the swiper camera's rotation into the path's first orientation
	/// (once mode, at start) or last orientation (reverse mode, at end), so the next playback
	/// begins from the view the user swiped to. Any mid-path frame clears it.
	/// </summary>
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
	/// <summary>
	/// Goes from 0 to 1 on the first frame both activate and Data.CameraSystemsAreReady hold; it is
	/// reset to 0 when the script is deactivated.
	/// </summary>
	public int counterReadyToStart;
	public int counter;
	public int counter2;
	public int counter3;
	public bool endLeaving;
	public bool side_endLeaving;
	/// <summary>
	/// Optional path slots; Awake skips null ones. change2CameraPaths deactivates slots 1 and 3 to
	/// 6 without null checks, so those must be assigned if it is called.
	/// </summary>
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
	/// <summary>
	/// The object every current path animates. It must carry NewSwiperRotation2 and a child Camera,
	/// and its child at index 1 must carry DroneSoundBehavior.
	/// </summary>
	public GameObject cameraParentForSwiper;
	public Vector3 camParentPos;
	public Vector3 startPointPos;
	public Vector3 endPointPos;
	public Vector3 camParentRot;
	public Vector3 startPointRot;
	public Vector3 endPointRot;
	/// <summary>
	/// A path that is swapped out is pointed at this transform so that it stops moving the swiper
	/// rig.
	/// </summary>
	public GameObject dummyCamera;
	public CameraPathControlPoint ctrlPoint;
	public CameraPathControlPoint side_ctrlPoint;
	/// <summary>
	/// Orientation list of curCameraPath. Index orientationQuantity - 1 is the end orientation.
	/// Both values must be refreshed whenever curCameraPath changes.
	/// </summary>
	CameraPathOrientationList orientationList;
	CameraPathOrientationList side_orientationList;
	SmoothOrbitCam smoothOrbitCamScript;
	Camera swiperCamera;
	NewSwiperRotation2 SwiperRotation2Script;
	Vector3 tempVector3;
	int orientationQuantity;
	int side_orientationQuantity;
	string startPointName;
	string side_startPointName;
	string endPointName;
	string side_endPointName;
	/// <summary>
	/// Makes the otherView1 hand-back in cameraSystemActiveChanged fire on a single frame; it is
	/// reset to 0 once the changer's changed flag reads false.
	/// </summary>
	public int counterA = 0;
	public int leavingCounter;
	/// <summary>
	/// Edge-reaction guards. Each reaction fires when its counter goes from 0 to 1, and reaching a
	/// different edge resets the other counters so their reactions can fire again.
	/// </summary>
	int startCounter1;
	int startCounter2;
	int endCounter1;
	int endCounter2;
	/// <summary>
	/// Set true while the orbit system's otherView1 changer has backToOtherView set and changed
	/// clear. When it is true, a reverse arrival at the start point also switches the orbit system
	/// off.
	/// </summary>
	public bool camHasNotLeftOtherView1;
	/// <summary>
	/// Data.CameraPaths is replaced on every Awake, so only the paths of the most recently awakened
	/// instance stay registered. Hashtable.Add throws ArgumentException on a duplicate key, so two
	/// assigned paths with the same object name stop Awake at the second one and leave
	/// Data.swiperCamera unset.
	/// </summary>
	void Awake () {
		if (!activate) {
			cameraParentForSwiper.SetActive (false);
		}
		Data.CameraPaths = new Hashtable ();
		Data.CameraPaths.Clear ();
		if (cameraPath1 != null) {
			Data.CameraPaths.Add (cameraPath1.transform.name, cameraPath1);
		}
		if (cameraPath2 != null) {
			Data.CameraPaths.Add (cameraPath2.transform.name, cameraPath2);
		}
		if (cameraPath3 != null) {
			Data.CameraPaths.Add (cameraPath3.transform.name, cameraPath3);
		}
		if (cameraPath4 != null) {
			Data.CameraPaths.Add (cameraPath4.transform.name, cameraPath4);
		}
		if (cameraPath5 != null) {
			Data.CameraPaths.Add (cameraPath5.transform.name, cameraPath5);
		}
		if (cameraPath6 != null) {
			Data.CameraPaths.Add (cameraPath6.transform.name, cameraPath6);
		}
		if (cameraPath7 != null) {
			Data.CameraPaths.Add (cameraPath7.transform.name, cameraPath7);
		}
		if (cameraPath8 != null) {
			Data.CameraPaths.Add (cameraPath8.transform.name, cameraPath8);
		}
		if (cameraPath9 != null) {
			Data.CameraPaths.Add (cameraPath9.transform.name, cameraPath9);
		}
		if (cameraPath10 != null) {
			Data.CameraPaths.Add (cameraPath10.transform.name, cameraPath10);
		}
		if (cameraPath11 != null) {
			Data.CameraPaths.Add (cameraPath11.transform.name, cameraPath11);
		}
		if (cameraPath12 != null) {
			Data.CameraPaths.Add (cameraPath12.transform.name, cameraPath12);
		}
		if (cameraPath13 != null) {
			Data.CameraPaths.Add (cameraPath13.transform.name, cameraPath13);
		}
		Data.swiperCamera = cameraParentForSwiper;
	}

	/// <summary>
	/// Works in a fixed order each frame: publish state to Data, detect start and end position,
	/// copy the swiped rotation into the path, then run the edge reactions. Position detection
	/// comes before the reactions so they see this frame's position.
	/// </summary>
	void Update(){
		Data.attachingSwiperCameraToOrbitCam = attachingSwiperCamToOrbitCam;
		if (attachingSwiperCamToOrbitCam) {
			Data.currentCamSys = curCameraSystem;
		} else {
			Data.currentCamSys = null;
		}

		Data.curCameraPath = curCameraPath;
		if (activate) {
			// The rig is activated before initailization because GetComponentInChildren skips
			// inactive objects by default and would not find the camera otherwise.
			if (activate == true && iniCounter == 0) {
				iniCounter++;
				if (iniCounter == 1) {
					cameraParentForSwiper.SetActive (true);
					initailization ();
				}
			}
			if (cameraParentForSwiper != null) {
				if (cameraParentForSwiper.activeInHierarchy == true) {
					camParentPos = cameraParentForSwiper.transform.localPosition;
					camParentRot = cameraParentForSwiper.transform.localEulerAngles;
					if (startPoint != null) {
						startPointPos = startPoint.transform.localPosition;
						startPointRot = startPoint.transform.localEulerAngles;
						// V3Equal treats the positions as equal when their squared distance is
						// below 0.0001, i.e. within 0.01 units. For example, an offset of (0.005,
						// 0.005, 0) has a squared length of 0.00005 and counts as at the point.
						if (V3Equal (camParentPos, startPointPos)) {
							camParentAt_StartPoint = true;
						} else {
							camParentAt_StartPoint = false;
						}
					}
					if (endPoint != null) {
						endPointPos = endPoint.transform.localPosition;
						endPointRot = endPoint.transform.localEulerAngles;
						if (V3Equal (camParentPos, endPointPos)) {
							camParentAt_EndPoint = true;
						} else {
							camParentAt_EndPoint = false;
						}
					}
				}
			}
		}
		// Needs curCameraPath and swiperCamera, which initailization sets. Without an active first
		// frame this throws.
		if (ableToSwipe) {
			if (camParentAt_StartPoint) {
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once) {
					orientationList [0].rotation = swiperCamera.transform.rotation;
				}
			}
			if (camParentAt_EndPoint) {
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse) {
					orientationList [orientationQuantity - 1].rotation = swiperCamera.transform.rotation;
				}
			}
		}
		if (activate == true && Data.CameraSystemsAreReady == true && counterReadyToStart == 0) {
			counterReadyToStart++;
			if (counterReadyToStart == 10) {
				counterReadyToStart = 2;
			}
		}
		// cameraSystemActiveChanged may drop curCameraSystem before the edge checks read it, and
		// threeOtherViewsConnectionChange runs last so that attachment follows any camera switch
		// made this frame.
		if (activate == true && Data.CameraSystemsAreReady == true) {
			cameraSystemActiveChanged ();
			cameraPathPercentageAtZeroOrHundred ();
			side_CameraPathPercentageAtZeroOrHundred ();
			threeOtherViewsConnectionChange ();
			if (curCameraPath!=null) {
				Data.curCamPathIsPlaying = curCamPathIsPlaying = curCameraPath.isPlaying;
			}
		}else if (activate == false && Data.CameraSystemsAreReady == true) {
			iniCounter = 0;
			counterReadyToStart = 0;
		}
	}

	/// <summary>
	/// GetComponentInChildren also checks the rig object itself before its children.
	/// </summary>
	void initailization(){
		attachingSwiperCamToOrbitCam = false;
		ableToSwipe = true;
		swiperCamera = cameraParentForSwiper.GetComponentInChildren<Camera>();
		SwiperRotation2Script = cameraParentForSwiper.GetComponent<NewSwiperRotation2>();
	}

	/// <summary>
	/// Pushes the attachment flag to NewSwiperRotation2 every frame. While attached, it keeps
	/// moving the end of the current path, and of the side path, to the orbit camera system's
	/// current pose.
	/// </summary>
	void threeOtherViewsConnectionChange(){
		SwiperRotation2Script.attachingSwiperCamToOrbitCam = attachingSwiperCamToOrbitCam;
		if (attachingSwiperCamToOrbitCam == true) {
			attachPathEndToOrbitCamera ();
			attachSwiperCameraToOrbitCamera ();
			if (side_CameraPath != null) {
				attachPathEndToOrbitCameraForSide (side_CameraPath);
			}
		}
	}

	/// <summary>
	/// Watches the current orbit system's otherView1 changer. On the first frame where both
	/// backToOtherView and changed are true, it clears changed, switches the orbit system off and
	/// drops curCameraSystem, ending the attachment. Because curCameraSystem becomes null, later
	/// frames skip this method until switchCameraSystem sets it again.
	/// </summary>
	void cameraSystemActiveChanged(){
		if (curCameraSystem != null) {
			// Assumes curCameraSystem carries SmoothOrbitCam and that otherView1, when set,
			// carries SmoothOrbitViewchanger2; otherwise GetComponent returns null and the next
			// access throws.
			if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1 != null) {
				if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2>().backToOtherView == true) {
					if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed == true) {
						counterA++;
						if (counterA == 1) {
							curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed = false;
							curCameraSystem.GetComponent<SmoothOrbitCam> ().setOnlyOnce2Zero ();
							curCameraSystem.GetComponent<SmoothOrbitCam> ().setActivate (false);
							curCameraSystem = null;
							curCameraSystem_Camera = null;
							attachingSwiperCamToOrbitCam = false;
						} else if (counterA > 10) {
							counterA = 2;
						}
					} else if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed == false) {
						camHasNotLeftOtherView1 = true;
						counterA = 0;
					}
				} else if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2>().backToOtherView == false) {
					if (curCameraSystem.GetComponent<SmoothOrbitCam> ().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed == false) {
						camHasNotLeftOtherView1 = false;
						counterA = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// The animator's 0..1 percentage is scaled to 0..100 and compared exactly. For example, 0.999
	/// gives 99.9, which counts as mid-path and clears ableToSwipe, while only exactly 1 triggers
	/// the end reactions.
	/// </summary>
	void cameraPathPercentageAtZeroOrHundred(){
		if (curCameraPath != null) {
			percentage = curCameraPath.percentage * 100;
			// When the path's speed list is enabled, speed is sampled at the current normalized
			// position; otherwise the animator's flat pathSpeed is shown.
			if (curCameraPath.cameraPath.speedList.listEnabled == true) {
				speed = curCameraPath.cameraPath.GetPathSpeed (curCameraPath.percentage);
			} else {
				speed = curCameraPath.GetComponent<CameraPathAnimator> ().pathSpeed;
			}
			animationMode = curCameraPath.animationMode;
			if (percentage == 0) {
				// Reverse-mode return has reached the start point. This branch handles it once,
				// until another edge resets startCounter1.
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse && camParentAt_StartPoint == true && startCounter1 == 0) {
					if (camHasNotLeftOtherView1 == true) {
						if (curCameraSystem != null) {
							curCameraSystem.GetComponent<SmoothOrbitCam> ().setOnlyOnce2Zero ();
							curCameraSystem.GetComponent<SmoothOrbitCam> ().setActivate (false);
						}
						curCameraSystem = null;
						curCameraSystem_Camera = null;
					}
					startCounter1++;
					if (startCounter1 == 1) {
						ableToSwipe = true;
						endLeaving = false;
						leavingCounter = 0;
						// Quiets the drone sound on the rig's second child.
						cameraParentForSwiper.transform.GetChild (1).GetComponent<DroneSoundBehavior> ().loud = false;
						// Restores the end control point from its orbit-camera pin and updates the
						// camera hand-off. Both calls read isReversed, so they run before Stop and
						// Reverse are called on the path.
						backToStartPoint (curCameraPath.name);
						switchToCamera (curCameraPath.name);
						curCameraPath.Stop ();
						curCameraPath.Reverse ();
						startCounter2 = 0;
						endCounter1 = 0;
						endCounter2 = 0;
					} else if (startCounter1 > 10) {
						startCounter1 = 2;
					}
				} else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once && camParentAt_StartPoint == true && startCounter2 == 0) {
					startCounter2++;
					if (startCounter2 == 1) {
						ableToSwipe = true;
						startCounter1 = 0;
						endCounter1 = 0;
						endCounter2 = 0;
					} else if (startCounter2 > 10) {
						startCounter2 = 2;
					}
				}
			} else if (percentage == 100) {
				// Forward arrival at the end. Swiping stays on only when the path's
				// whichCameraSystem is "N/A"; otherwise it is turned off.
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once && camParentAt_EndPoint == true && endCounter1 == 0) {
					endCounter1++;
					if (endCounter1 == 1) {
						if (curCameraPath.GetComponent<CameraPathStartEnd>().whichCameraSystem.Equals ("N/A")) {
							ableToSwipe = true;
						} else {
							ableToSwipe = false;
						}
						cameraParentForSwiper.transform.GetChild (1).GetComponent<DroneSoundBehavior> ().loud = false;
						counterStart = 0;
						// Passing 100 applies only the end-marker limits in
						// setStartEndPointsRanges.
						setStartEndPointsRanges (percentage);
						switchToCamera (curCameraPath.name);
						// Pause, then Reverse, leaves the path waiting at its end for the return
						// trip.
						curCameraPath.Pause ();
						curCameraPath.Reverse ();
						startCounter1 = 0;
						startCounter2 = 0;
						endCounter2 = 0;
					} else if (endCounter1 > 10) {
						endCounter1 = 2;
					}
				} else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse && camParentAt_EndPoint == true && endCounter2 == 0) {
					endCounter2++;
					if (endCounter2 == 1) {
						if (curCameraPath.GetComponent<CameraPathStartEnd>().whichCameraSystem.Equals ("N/A")) {
							ableToSwipe = true;
						} else {
							ableToSwipe = false;
						}
						startCounter1 = 0;
						startCounter2 = 0;
						endCounter1 = 0;
					} else if (endCounter2 > 10) {
						endCounter2 = 2;
					}
				}
			} else {
				// Anywhere between the two ends, swiping is disabled.
				ableToSwipe = false;
			}
			// For a play started while the path was reversed (endLeaving), the first frame above
			// 97 percent calls switchToCamera. leavingCounter is reset only by the
			// reverse-arrival-at-start branch, so this happens once per return.
			if (percentage > 97) {
				if (endLeaving == true && leavingCounter == 0) {
					leavingCounter++;
					if (leavingCounter == 1) {
						switchToCamera (curCameraPath.name);
					} else if (leavingCounter > 10) {
						leavingCounter = 2;
					}
				}
			}
		}
	}

	/// <summary>
	/// Has no once-guards, so while the side path stays at 0 in reverse mode, Stop and Reverse are
	/// called again on every frame. backToStartPoint and switchToCamera act only when the name
	/// matches curCameraPath, so for a different side path they change nothing.
	/// </summary>
	void side_CameraPathPercentageAtZeroOrHundred(){
		if (side_CameraPath) {
			side_percentage = side_CameraPath.percentage * 100;
			side_animationMode = side_CameraPath.animationMode;
			if (side_percentage == 0) {
				if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.reverse) {
						backToStartPoint (side_CameraPath.name);
						side_CameraPath.Stop ();
						side_CameraPath.Reverse ();
				}
			} else if (side_percentage == 100) {
				if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.once) {
						switchToCamera (side_CameraPath.name);
						side_CameraPath.Pause ();
						side_CameraPath.Reverse ();
				} else if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.reverse) {
					if (side_endLeaving == true) {
						switchToCamera (side_CameraPath.name);
					}
				}
			}
		}
	}

	/// <summary>
	/// Squared-distance test with a tolerance of 0.01 units; this avoids exact float equality after
	/// animation.
	/// </summary>
	public bool V3Equal(Vector3 a, Vector3 b){
		return Vector3.SqrMagnitude(a - b) < 0.0001;
	}

	/// <summary>
	/// Handles three cases. With no current path, it binds the new one to the rig and pins both
	/// ends. With the same path, it only re-pins paths whose name contains "_360". With a different
	/// path, it unbinds the old one to dummyCamera and binds the new one. special keeps the
	/// existing start control point and start orientation. Control points receive the markers'
	/// world positions, indexed by orientation count, so the path needs as many control points as
	/// orientations.
	/// </summary>
	public void switchCameraPath(CameraPathAnimator nextCameraPathAnimator, bool special){
		if (curCameraPath == null) {
			curCameraPath = nextCameraPathAnimator;
			curCameraPath.animationObject = cameraParentForSwiper.transform;
			startPoint = curCameraPath.GetComponent<CameraPathStartEnd> ().StartPoint;
			startPointName = startPoint.name;
			endPoint = curCameraPath.GetComponent<CameraPathStartEnd> ().EndPoint;
			endPointName = endPoint.name;
			orientationList = curCameraPath.cameraPath.orientationList;
			orientationQuantity = orientationList.numberOfPoints;
			curCameraPath.cameraPath.GetPoint (0).localPosition = startPoint.transform.position;
			curCameraPath.cameraPath.GetPoint (orientationQuantity - 1).localPosition = endPoint.transform.position;
			orientationList [0].rotation = startPoint.transform.rotation;
			orientationList [orientationQuantity - 1].rotation = endPoint.transform.rotation;
		}else if (curCameraPath != null) {
			// A same-path call whose name lacks "_360", or whose mode is neither once nor reverse,
			// leaves the path untouched.
			if (curCameraPath == nextCameraPathAnimator) {
				if (curCameraPath.name.Contains ("_360")) {
					startPoint = curCameraPath.GetComponent<CameraPathStartEnd> ().StartPoint;
					startPointName = startPoint.name;
					endPoint = curCameraPath.GetComponent<CameraPathStartEnd> ().EndPoint;
					endPointName = endPoint.name;
					orientationList = curCameraPath.cameraPath.orientationList;
					orientationQuantity = orientationList.numberOfPoints;
					if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once) {
						if(special==false){
							curCameraPath.cameraPath.GetPoint (0).localPosition = startPoint.transform.position;
							orientationList [0].rotation = startPoint.transform.rotation;
						}
						curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position;
						orientationList [orientationQuantity - 1].rotation = endPoint.transform.rotation;
					} else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse) {
						if(special==false){
							curCameraPath.cameraPath.GetPoint (0).localPosition = startPoint.transform.position;
							orientationList [0].rotation = startPoint.transform.rotation;
						}
						curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position;
						orientationList [orientationQuantity - 1].rotation = endPoint.transform.rotation;
					}
				}
			} else if (curCameraPath != nextCameraPathAnimator) {
				// The old path must be unbound before curCameraPath is overwritten, or both paths
				// would keep driving the rig.
				curCameraPath.animationObject = dummyCamera.transform;
				curCameraPath = nextCameraPathAnimator;
				curCameraPath.animationObject = cameraParentForSwiper.transform;
				startPoint = curCameraPath.GetComponent<CameraPathStartEnd> ().StartPoint;
				startPointName = startPoint.name;
				endPoint = curCameraPath.GetComponent<CameraPathStartEnd> ().EndPoint;
				endPointName = endPoint.name;
				orientationList = curCameraPath.cameraPath.orientationList;
				orientationQuantity = orientationList.numberOfPoints;
				if (special == false) {
					curCameraPath.cameraPath.GetPoint (0).localPosition = startPoint.transform.position;
					orientationList [0].rotation = startPoint.transform.rotation;
				}
				// In reverse mode the end is not re-pinned, so it keeps whatever pose was last
				// written, such as an orbit camera pin.
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once) {
					curCameraPath.cameraPath.GetPoint (orientationQuantity - 1).localPosition = endPoint.transform.position;
					orientationList [orientationQuantity - 1].rotation = endPoint.transform.rotation;
				}
			}
		}
	}

	/// <summary>
	/// The side path is not bound to the rig and only its start is pinned;
	/// attachPathEndToOrbitCameraForSide later sets its end while attached.
	/// </summary>
	void side_switchCameraPath(CameraPathAnimator side_CameraPathAnimator){
		side_CameraPath = side_CameraPathAnimator;
		side_startPoint = side_CameraPath.GetComponent<CameraPathStartEnd> ().StartPoint;
		side_startPointName = side_startPoint.name;
		side_endPoint = side_CameraPath.GetComponent<CameraPathStartEnd> ().EndPoint;
		side_endPointName = side_endPoint.name;
		side_orientationList = side_CameraPath.cameraPath.orientationList;
		side_orientationQuantity = side_orientationList.numberOfPoints;
		side_CameraPath.cameraPath.GetPoint (0).localPosition = side_startPoint.transform.position;
		side_orientationList [0].rotation = side_startPoint.transform.rotation;
	}

	public void side_switchCameraPathToNull(){
		side_CameraPath = null;
		side_animationMode = CameraPathAnimator.animationModes.once;
		side_percentage = 0;
		side_startPoint = null;
		side_endPoint = null;
		side_curCameraSystem = null;
		side_curCameraSystem_Camera = null;
	}

	/// <summary>
	/// endLeaving records whether playback began on a reversed path, which the percentage &gt; 97
	/// check reads later.
	/// </summary>
	void cameraPlay(){
		if (curCameraPath.isReversed == false) {
			endLeaving = false;
			curCameraPath.Play ();
		}else {
			endLeaving = true;
			curCameraPath.Play ();
		}
	}

	void side_cameraPlay(){
		if (side_CameraPath.isReversed == false) {
			side_endLeaving = false;
			side_CameraPath.Play ();
		} else {
			side_endLeaving = true;
			side_CameraPath.Play ();
		}
	}

	/// <summary>
	/// CameraSystem is read from the path object, but CameraSystem_Camera from the first
	/// CameraPathStartEnd found on it or its children. The cached smoothOrbitCamScript is what
	/// backToStartPoint resets.
	/// </summary>
	public void switchCameraSystem(){
		curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd> ().CameraSystem;
		curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
		if (curCameraSystem != null) {
			smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam> ();
		} else if (curCameraSystem == null) {
			smoothOrbitCamScript = null;
		}
	}

	void side_switchCameraSystem(){
		side_curCameraSystem = side_CameraPath.GetComponent<CameraPathStartEnd> ().CameraSystem;
		side_curCameraSystem_Camera = side_CameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
	}

	void switchBackCameraSystem(){
		curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd> ().CameraSystem;
		if (curCameraSystem != null) {
			smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam> ();
		} else if (curCameraSystem == null) {
			smoothOrbitCamScript = null;
		}
		curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
	}

	/// <summary>
	/// Sets swipe limits from marker names. Start rules apply at 0 and end rules at 100. A
	/// "360View" marker gives X -20..20 and Y -3600..3600 (mouse X -40..20). "DefaultView" at the
	/// start or "OtherView1" at the end sets every limit to zero. "360View" is tested first, so a
	/// name containing both gets the 360 limits.
	/// </summary>
	void setStartEndPointsRanges(float percentage){
		if (startPointName.Contains ("360View")) {
			if (percentage == 0) {
				setSwiperRotMinMax (-20, 20, -3600, 3600);
				setSwiperRotMinMax_Mouse (-40, 20, -3600, 3600);
			}
		} else if (startPointName.Contains ("DefaultView")) {
			if (percentage == 0) {
				setSwiperRotMinMax (0, 0, 0, 0);
				setSwiperRotMinMax_Mouse (0, 0, 0, 0);
			}
		}
		if (endPointName.Contains ("360View")) {
			if (percentage == 100) {
				setSwiperRotMinMax (-20, 20, -3600, 3600);
				setSwiperRotMinMax_Mouse (-40, 20, -3600, 3600);
			}
		} else if (endPointName.Contains ("OtherView1")) {
			if (percentage == 100) {
				setSwiperRotMinMax (0, 0, 0, 0);
				setSwiperRotMinMax_Mouse (0, 0, 0, 0);
			}
		}
	}

	void setSwiperRotMinMax(float minX, float maxX, float minY, float maxY){
		SwiperRotation2Script.MinRotX = minX;
		SwiperRotation2Script.MaxRotX = maxX;
		SwiperRotation2Script.MinRotY = minY;
		SwiperRotation2Script.MaxRotY = maxY;
	}

	/// <summary>
	/// Same as setSwiperRotMinMax, but writes the four _Mouse limit fields on NewSwiperRotation2.
	/// </summary>
	void setSwiperRotMinMax_Mouse(float minX, float maxX, float minY, float maxY){
		SwiperRotation2Script.MinRotX_Mouse = minX;
		SwiperRotation2Script.MaxRotX_Mouse = maxX;
		SwiperRotation2Script.MinRotY_Mouse = minY;
		SwiperRotation2Script.MaxRotY_Mouse = maxY;
	}

	/// <summary>
	/// Moves the current path's last control point and last orientation to the orbit system's world
	/// pose. It runs every attached frame, so the end follows the orbit camera as it moves.
	/// </summary>
	void attachPathEndToOrbitCamera(){
		ctrlPoint = curCameraPath.cameraPath.GetPoint (orientationQuantity - 1);
		orientationList = curCameraPath.cameraPath.orientationList;
		ctrlPoint.localPosition = curCameraSystem.transform.position;
		orientationList [orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
	}

	/// <summary>
	/// Uses side_orientationQuantity from side_switchCameraPath but takes its pose from
	/// curCameraSystem, so it needs the main orbit system to be set.
	/// </summary>
	void attachPathEndToOrbitCameraForSide(CameraPathAnimator side_cameraPathAnimator){
		side_ctrlPoint = side_cameraPathAnimator.cameraPath.GetPoint (side_orientationQuantity - 1);
		side_orientationList = side_cameraPathAnimator.cameraPath.orientationList;
		side_ctrlPoint.localPosition = curCameraSystem.transform.position;
		side_orientationList [side_orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
	}

	/// <summary>
	/// The index comes from curCameraPath's orientationQuantity, so cpa must have at least that
	/// many points.
	/// </summary>
	void attachPathEndToOrbitCamera(CameraPathAnimator cpa){
		ctrlPoint = cpa.cameraPath.GetPoint (orientationQuantity - 1);
		orientationList = cpa.cameraPath.orientationList;
		ctrlPoint.localPosition = curCameraSystem.transform.position;
		orientationList [orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
	}

	/// <summary>
	/// Only while the swiper camera is disabled, the rig is snapped to the pinned end pose, so it
	/// coincides with the path's end when the camera is enabled again.
	/// </summary>
	void attachSwiperCameraToOrbitCamera(){
		if (swiperCamera.enabled==false) {
			cameraParentForSwiper.transform.position = ctrlPoint.localPosition;
			cameraParentForSwiper.transform.rotation = orientationList [orientationQuantity - 1].rotation;
		}
	}

	/// <summary>
	/// Converts the camera's local Euler angles to signed values; for example, x = 350 becomes -10
	/// and x = 30 stays 30. A component of exactly 180 matches neither test and contributes 0. The
	/// camera's local rotation is then cleared, and the signed offset is added to the rig's
	/// rotation, which is written to both the rig and orientation i.
	/// </summary>
	void swipeCameraRotationChanged(int i){
		float tmp_x = 0;
		float tmp_y = 0;
		float tmp_z = 0;

		tempVector3 = swiperCamera.transform.localRotation.eulerAngles;
		if (tempVector3.x < 180) {
			tmp_x = tempVector3.x;
		}else if (tempVector3.x > 180) {
			tmp_x = tempVector3.x - 360;
		}
		if (tempVector3.y < 180) {
			tmp_y = tempVector3.y;
		}else if (tempVector3.y > 180) {
			tmp_y = tempVector3.y - 360;
		}
		if (tempVector3.z < 180) {
			tmp_z = tempVector3.z;
		}else if (tempVector3.z > 180) {
			tmp_z = tempVector3.z - 360;
		}

		swiperCamera.transform.localRotation = Quaternion.identity;
		tempVector3 = new Vector3 (tmp_x, tmp_y, tmp_z);

		Vector3 addUpVecotr3 = cameraParentForSwiper.transform.localRotation.eulerAngles + tempVector3;
		Quaternion addUpQtn = Quaternion.Euler (addUpVecotr3.x, addUpVecotr3.y, addUpVecotr3.z);

		orientationList [i].rotation = cameraParentForSwiper.transform.localRotation = addUpQtn;

	}

	/// <summary>
	/// Resets both the rig's local rotation and the path's first orientation to the start marker's
	/// world rotation.
	/// </summary>
	void backToOriginalRotation(){
		CameraPathOrientation staringOri = orientationList[0];
		Quaternion originalRot = startPoint.transform.rotation;
		cameraParentForSwiper.transform.localRotation = originalRot;
		staringOri.rotation = originalRot;
	}

	/// <summary>
	/// Acts only when the current path has a CameraSystem and cpName names curCameraPath. On a
	/// forward path it attaches to the orbit system, activates it, moves audio there and clears
	/// Data.transiting. On a reversed path it detaches, sets Data.transiting and gives audio back
	/// to the swiper. The attachment flag changes even when curCameraSystem is null.
	/// </summary>
	void switchToCamera(string cpName){
		if (curCameraPath.GetComponent<CameraPathStartEnd> ().CameraSystem != null) {
			if (curCameraPath.name.Equals (cpName)) {
				if (curCameraPath.isReversed == false) {
					attachingSwiperCamToOrbitCam = true;
					if (curCameraSystem != null) {
						cameraParentForSwiper.GetComponent<NewSwiperRotation2> ().setCameraAudioEnable (false);
						curCameraSystem.GetComponent<SmoothOrbitCam> ().setActivate (true);
						curCameraSystem.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (true);
						Data.transiting = false;
					}
				} else {
					attachingSwiperCamToOrbitCam = false;
					if (curCameraSystem != null) {
						curCameraSystem.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
						Data.transiting = true;
						cameraParentForSwiper.GetComponent<NewSwiperRotation2> ().setCameraAudioEnable (true);
					}
				}
			}
		} else if (curCameraPath.GetComponent<CameraPathStartEnd> ().CameraSystem == null) {
		}
	}

	/// <summary>
	/// Undoes the orbit-camera pinning: on a reversed current path, the end orientation and end
	/// control point return to the end marker, and so does the side path's end when a side path is
	/// set, which then needs side_endPoint.
	/// </summary>
	void backToStartPoint(string cpName){
		if (curCameraPath.name.Equals (cpName)) {
			if (curCameraPath.isReversed == true) {
				if (smoothOrbitCamScript != null) {
					smoothOrbitCamScript.resetDefaultViewPosition (0);
				}
				orientationList [orientationQuantity - 1].rotation = endPoint.transform.rotation;
				ctrlPoint = curCameraPath.cameraPath.GetPoint (orientationQuantity - 1);
				ctrlPoint.localPosition = endPoint.transform.position;
				if (side_CameraPath) {
					side_ctrlPoint = side_CameraPath.cameraPath.GetPoint (side_orientationQuantity - 1);
					side_ctrlPoint.localPosition = side_endPoint.transform.position;
				}
			}
		}
	}

	/// <summary>
	/// The locals shadow the fields of the same name, so this restores any path's end to its marker
	/// without changing the current-path state.
	/// </summary>
	void attachEndPointToOrigPosition(CameraPathAnimator cpa){
		CameraPathOrientationList orientationList = cpa.cameraPath.orientationList;
		int orientationQuantity = orientationList.numberOfPoints;
		CameraPathControlPoint ctrlPoint = cpa.cameraPath.GetPoint (orientationQuantity - 1);

		orientationList [orientationQuantity - 1].rotation = cpa.GetComponent<CameraPathStartEnd> ().EndPoint.transform.rotation;
		ctrlPoint.localPosition = cpa.GetComponent<CameraPathStartEnd> ().EndPoint.transform.position;
	}



	/// <summary>
	/// switchCameraPath must run first so Play starts the newly bound path; switchCameraSystem runs
	/// afterwards so it reads the new path's system.
	/// </summary>
	public void cameraPathPlay(CameraPathAnimator cameraPathAnimator, bool special){
		counterStart = counterEnd = 0;
		switchCameraPath (cameraPathAnimator, special);
		cameraPlay ();
		switchCameraSystem ();
	}

	/// <summary>
	/// Plays the current path without rebinding it or updating endLeaving.
	/// </summary>
	public void camPlay(){
		curCameraPath.Play ();
	}

	public void side_CameraPathPlay(CameraPathAnimator cameraPathAnimator){
		side_counterStart = side_counterEnd = 0;
		side_switchCameraPath (cameraPathAnimator);
		side_cameraPlay ();
		side_switchCameraSystem ();
	}

	/// <summary>
	/// Promotes the side path to the current path. It must run before side_switchCameraPathToNull
	/// clears side_CameraPath. Afterwards paths 1 and 3 to 6 are deactivated, while 2 and 7 to 13
	/// are left as they are.
	/// </summary>
	public void change2CameraPaths(){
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

	/// <summary>
	/// After the delay, switches the orbit system off the same way the otherView1 hand-back does;
	/// curCameraSystem must still be set when the wait ends.
	/// </summary>
	IEnumerator waitSecondToDeActive(float second){
		yield return new WaitForSeconds (second);
		curCameraSystem.GetComponent<SmoothOrbitCam> ().setOnlyOnce2Zero ();
		curCameraSystem.GetComponent<SmoothOrbitCam> ().setActivate (false);
		curCameraSystem = null;
		curCameraSystem_Camera = null;
	}
}
