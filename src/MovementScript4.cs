/*
 * Moves a single camera rig (cameraParentForSwiper) along a main camera path and an optional side
 * path, and hands the view back and forth between that rig and an orbit camera system
 * (SmoothOrbitCam) found through each path's CameraPathStartEnd. Awake registers the assigned
 * paths in Data.CameraPaths by name. Update runs once per frame: it publishes state to Data,
 * initializes once after activate turns true, and starts the main path once
 * Data.CameraSystemsAreReady is set. After that, on each frame it handles the path's 0% and 100%
 * arrivals: it toggles swiping, sets rotation limits, and reverses, stops or pauses the animator.
 * switchCameraPath must run before these per-frame checks, because they read the cached
 * startPoint, endPoint, orientationList and orientationQuantity it sets. Several int counters act
 * as one-shot latches: a branch runs while its counter is 0, and another branch resets it to
 * re-arm it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Many public fields are live readouts rather than settings: percentage, speed, animationMode, the
/// camParentAt flags and the position/rotation vectors are overwritten by Update whenever their
/// source is available.
/// </summary>
public class MovementScript4 : MonoBehaviour {
    /// <summary>
    /// Master switch. When false at Awake the rig is hidden. Turning it false at runtime, while
    /// Data.CameraSystemsAreReady is set, resets iniCounter and counterReadyToStart and hides the
    /// rig again, so setting it true reruns initailization and cameraPlay.
    /// </summary>
    public bool activate;
    /*
	 * attributes for first part of LearnFlowCamPath
	 */
    public bool curCamPathIsPlaying;
    /// <summary>
    /// 0 means initailization is still pending. Update raises it to 1 on the first active frame, so
    /// initialization runs once per activation.
    /// </summary>
    private int iniCounter = 0;
    /// <summary>
    /// The path currently driving the rig. Its animationObject is the rig's transform; when another
    /// path replaces it, switchCameraPath points the old path's animationObject at dummyCamera.
    /// </summary>
    public CameraPathAnimator curCameraPath;
    /// <summary>
    /// Recomputed on every active frame by comparing the rig's local position with the start and
    /// end points' local positions through V3Equal.
    /// </summary>
    public bool camParentAt_StartPoint, camParentAt_EndPoint;
    public CameraPathAnimator.animationModes animationMode;
    /// <summary>
    /// percentage is on a 0–100 scale (animator percentage × 100). speed comes from the path's
    /// speed list when that list is enabled, otherwise from pathSpeed.
    /// </summary>
    public float percentage, speed;
    /// <summary>
    /// Taken from the current path's CameraPathStartEnd by switchCameraPath.
    /// </summary>
    public Transform startPoint, endPoint;
    /// <summary>
    /// GameObject carrying the SmoothOrbitCam that the rig hands off to at the end of the path.
    /// switchCameraSystem sets it; leaving the orbit view clears it to null.
    /// </summary>
    public GameObject curCameraSystem;
    public Camera curCameraSystem_Camera;
    /// <summary>
    /// While true, Update exposes curCameraSystem as Data.currentCamSys.
    /// threeOtherViewsConnectionChange then pins the path ends, and the rig itself, to the orbit
    /// system every frame.
    /// </summary>
    public bool attachingSwiperCamToOrbitCam;
    /// <summary>
    /// Set only by the 0%/100% arrival branches and cleared at any other percentage. While true,
    /// Update copies the swiper camera's world rotation into the first or last orientation of the
    /// path.
    /// </summary>
    public bool ableToSwipe;
    /*
	 * attributes for second part of LearnFlowCamPath
	 */
    public CameraPathAnimator side_CameraPath;
    public CameraPathAnimator.animationModes side_animationMode;
    public float side_percentage;
    public Transform side_startPoint, side_endPoint;
    public GameObject side_curCameraSystem;
    public Camera side_curCameraSystem_Camera;
    public bool side_attachingSwiperCamToOrbitCam;
    /*attibutes for others*/
    public int counterStart, side_counterStart;
    public int counterEnd, side_counterEnd;
    /// <summary>
    /// counterReadyToStart latches the first cameraPlay after Data.CameraSystemsAreReady. It
    /// returns to 0 only when activate goes false.
    /// </summary>
    public int counterReadyToStart, counter, counter2, counter3;
    /// <summary>
    /// Recorded by cameraPlay and side_cameraPlay: true when the animator was reversed at the
    /// moment Play was called, meaning the camera is travelling away from the orbit end.
    /// </summary>
    public bool endLeaving, side_endLeaving;
    /*
     * attributes for dragging CameraPaths
     * 
     */
    public CameraPathAnimator cameraPath1, cameraPath2, cameraPath3,
    cameraPath4, cameraPath5, cameraPath6, cameraPath7, cameraPath8,
    cameraPath9, cameraPath10, cameraPath11, cameraPath12, cameraPath13;
    /// <summary>
    /// The rig moved along the path. Its child at index 1 must carry a DroneSoundBehavior, and it
    /// must contain the swiper Camera and carry NewSwiperRotation4.
    /// </summary>
    public GameObject cameraParentForSwiper;
    public Vector3 camParentPos, startPointPos, endPointPos,
    camParentRot, startPointRot, endPointRot;
    /// <summary>
    /// Receives the animationObject of a path that is no longer current, so that path stops moving
    /// the rig.
    /// </summary>
    public GameObject dummyCamera;
    /// <summary>
    /// Last control point of the main or side path, cached by the attach methods and
    /// backToStartPoint. attachSwiperCameraToOrbitCamera reads ctrlPoint.localPosition.
    /// </summary>
    public CameraPathControlPoint ctrlPoint, side_ctrlPoint;
    private CameraPathOrientationList orientationList, side_orientationList;
    private SmoothOrbitCam smoothOrbitCamScript;
    private Camera swiperCamera;
    private NewSwiperRotation4 swiperRotation4Script;
    private Vector3 tempVector3;
    /// <summary>
    /// Number of orientation points. The code also uses it minus one as the index of the last
    /// control point, so the path needs as many control points as orientations.
    /// </summary>
    private int orientationQuantity, side_orientationQuantity;
    private string startPointName, side_startPointName, endPointName, side_endPointName;
    /// <summary>
    /// One-shot latch for the leave-orbit-view branch of cameraSystemActiveChanged.
    /// </summary>
    public int counterA;

    /// <summary>
    /// One-shot latch for the near-end camera switch while endLeaving is set. The reverse-at-start
    /// branch resets it to 0.
    /// </summary>
    public int leavingCounter;
    /// <summary>
    /// One-shot latches for the four arrival cases (reverse/once at 0%, once/reverse at 100%). Each
    /// case resets the other counters, so every case fires once per arrival and is re-armed by a
    /// different one.
    /// </summary>
    private int startCounter1, startCounter2, endCounter1, endCounter2;

    /// <summary>
    /// True while the orbit system's otherView1 reports backToOtherView without changed. A reverse
    /// arrival at 0% then deactivates the orbit system.
    /// </summary>
    public bool camHasNotLeftOtherView1;

    /// <summary>
    /// Keys are the paths' transform names, so two assigned paths with the same name make
    /// Hashtable.Add throw an ArgumentException. Unassigned slots are skipped.
    /// </summary>
    void Awake() {
        if (!activate) {
            cameraParentForSwiper.SetActive(false);
        }

        Data.CameraPaths = new Hashtable();
        Data.CameraPaths.Clear();
        if (cameraPath1 != null) {
            Data.CameraPaths.Add(cameraPath1.transform.name, cameraPath1);
        }
        if (cameraPath2 != null) {
            Data.CameraPaths.Add(cameraPath2.transform.name, cameraPath2);
        }
        if (cameraPath3 != null) {
            Data.CameraPaths.Add(cameraPath3.transform.name, cameraPath3);
        }
        if (cameraPath4 != null) {
            Data.CameraPaths.Add(cameraPath4.transform.name, cameraPath4);
        }
        if (cameraPath5 != null) {
            Data.CameraPaths.Add(cameraPath5.transform.name, cameraPath5);
        }
        if (cameraPath6 != null) {
            Data.CameraPaths.Add(cameraPath6.transform.name, cameraPath6);
        }
        if (cameraPath7 != null) {
            Data.CameraPaths.Add(cameraPath7.transform.name, cameraPath7);
        }
        if (cameraPath8 != null) {
            Data.CameraPaths.Add(cameraPath8.transform.name, cameraPath8);
        }
        if (cameraPath9 != null) {
            Data.CameraPaths.Add(cameraPath9.transform.name, cameraPath9);
        }
        if (cameraPath10 != null) {
            Data.CameraPaths.Add(cameraPath10.transform.name, cameraPath10);
        }
        if (cameraPath11 != null) {
            Data.CameraPaths.Add(cameraPath11.transform.name, cameraPath11);
        }
        if (cameraPath12 != null) {
            Data.CameraPaths.Add(cameraPath12.transform.name, cameraPath12);
        }
        if (cameraPath13 != null) {
            Data.CameraPaths.Add(cameraPath13.transform.name, cameraPath13);
        }

        // Data gets the rig GameObject, not its Camera component.
        Data.swiperCamera = cameraParentForSwiper;
    }

    /// <summary>
    /// Order matters: Data is published first, then initialization, then the rig's start/end
    /// detection, then swipe copying, then the one-time play, and finally the per-frame path
    /// handling. Later steps read flags the earlier ones set in the same frame.
    /// </summary>
    void Update() {
        Data.attachingSwiperCameraToOrbitCam = attachingSwiperCamToOrbitCam;
        if (attachingSwiperCamToOrbitCam) {
            Data.currentCamSys = curCameraSystem;
        } else {
            Data.currentCamSys = null;
        }
        Data.curCameraPath = curCameraPath;

        if (activate) {
            if (activate && iniCounter == 0) {
                iniCounter++;

                if (iniCounter == 1) {
                    // The rig is activated before initailization because GetComponentInChildren
                    // only returns components on active GameObjects. The drone sound child is made
                    // loud while the rig travels.
                    cameraParentForSwiper.SetActive(true);
                    cameraParentForSwiper.transform.GetChild(1).
                        GetComponent<DroneSoundBehavior>().loud = true;
                    initailization();
                }
            }

            // Comparing with V3Equal rather than == tolerates small float drift. For example, a
            // rig 0.005 units off the start point in x and y still counts as at the start point.
            if (cameraParentForSwiper != null &&
            cameraParentForSwiper.activeInHierarchy) {
                camParentPos = cameraParentForSwiper.transform.localPosition;
                camParentRot = cameraParentForSwiper.transform.localEulerAngles;
                startPointPos = startPoint.transform.localPosition;
                startPointRot = startPoint.transform.localEulerAngles;
                endPointPos = endPoint.transform.localPosition;
                endPointRot = endPoint.transform.localEulerAngles;
                if (V3Equal(camParentPos, startPointPos)) {
                    camParentAt_StartPoint = true;
                } else {
                    camParentAt_StartPoint = false;
                }
                if (V3Equal(camParentPos, endPointPos)) {
                    camParentAt_EndPoint = true;
                } else {
                    camParentAt_EndPoint = false;
                }
            }
        }

        // At the start of a once-mode path, the first orientation follows where the user has
        // swiped, so the next forward Play begins from the current view. At the end of a
        // reverse-mode path, the last orientation does the same.
        if (ableToSwipe) {
            if (camParentAt_StartPoint &&
            curCameraPath.animationMode ==
            CameraPathAnimator.animationModes.once) {
                orientationList[0].rotation = swiperCamera.transform.rotation;
            }
            if (camParentAt_EndPoint &&
            curCameraPath.animationMode ==
            CameraPathAnimator.animationModes.reverse) {
                orientationList[orientationQuantity - 1].rotation =
                    swiperCamera.transform.rotation;
            }
        }

        // Fires cameraPlay exactly once per activation. The latch is reset only in the
        // deactivation branch below.
        if (activate && Data.CameraSystemsAreReady &&
        counterReadyToStart == 0) {
            counterReadyToStart++;
            if (counterReadyToStart == 1) {
                cameraPlay();
            } else if (counterReadyToStart == 10) {
                counterReadyToStart = 2;
            }
        }

        // Each frame runs these in order: cameraSystemActiveChanged may clear curCameraSystem and
        // the attach flag before threeOtherViewsConnectionChange reads them, and the arrival
        // checks may set the attach flag through switchToCamera.
        if (activate && Data.CameraSystemsAreReady) {
            cameraSystemActiveChanged();
            cameraPathPercentageAtZeroOrHundred();
            side_CameraPathPercentageAtZeroOrHundred();
            threeOtherViewsConnectionChange();
            Data.curCamPathIsPlaying = curCamPathIsPlaying =
                curCameraPath.isPlaying;
        } else {//activate, CameraSystemsAreReady
            if (!activate && Data.CameraSystemsAreReady) {
                // Re-arms initialization and the first play, so turning activate back on repeats
                // both.
                iniCounter = 0;
                counterReadyToStart = 0;
                cameraParentForSwiper.SetActive(false);
            }
        }
    }//void Update() {

    /// <summary>
    /// In the scene named "Level4", cameraPath1 becomes the first current path. The swiper camera
    /// and rotation script cached here are dereferenced later by the swipe, attach and range code.
    /// </summary>
    private void initailization() {
        attachingSwiperCamToOrbitCam = false;

        if (Data.curScene.Equals("Level4")) {
            switchCameraPath(cameraPath1, false);
        }

        swiperCamera =
            cameraParentForSwiper.GetComponentInChildren<Camera>();
        swiperRotation4Script =
            cameraParentForSwiper.GetComponent<NewSwiperRotation4>();
    }//private void initailization() {

    /// <summary>
    /// Pushes the attach flag to NewSwiperRotation4 every frame. While attached, the main path's
    /// end, the rig and the side path's end follow the orbit system's transform, so a later reverse
    /// starts from wherever the orbit camera is.
    /// </summary>
    private void threeOtherViewsConnectionChange() {
        swiperRotation4Script.attachingSwiperCamToOrbitCam =
            attachingSwiperCamToOrbitCam;
        if (attachingSwiperCamToOrbitCam) {
                attachPathEndToOrbitCamera();
                attachSwiperCameraToOrbitCamera();
                if (side_CameraPath != null) {
                    attachPathEndToOrbitCameraForSide(
                        side_CameraPath);
                }
        }
    }//private void threeOtherViewsConnectionChange() {

    /// <summary>
    /// Watches the otherView1 view changer of the current orbit system. If both backToOtherView and
    /// changed are set, it consumes changed, deactivates the orbit system and detaches, once.
    /// Otherwise it records whether the camera is still at otherView1 and re-arms counterA. If
    /// backToOtherView is false but changed is true, nothing changes.
    /// </summary>
    private void cameraSystemActiveChanged() {
        
        if (curCameraSystem != null) {
            if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1 !=
            null && curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.
            GetComponent<SmoothOrbitViewchanger2>().backToOtherView &&
            curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.
            GetComponent<SmoothOrbitViewchanger2>().changed) {
                counterA++;
                if (counterA == 1) {
                    curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.
                        GetComponent<SmoothOrbitViewchanger2>().changed = false;
                    curCameraSystem.GetComponent<SmoothOrbitCam>().
                        setOnlyOnce2Zero();
                    curCameraSystem.GetComponent<SmoothOrbitCam>().
                        setActivate(false);
                    curCameraSystem = null;
                    curCameraSystem_Camera = null;
                    attachingSwiperCamToOrbitCam = false;
                    // Skips the state checks below, which would otherwise dereference the
                    // curCameraSystem that was just set to null.
                    return;
                } else if (counterA > 10) {
                    counterA = 2;
                }
            }
            if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1 !=
            null && curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.
            GetComponent<SmoothOrbitViewchanger2>().backToOtherView &&
            !curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.
            GetComponent<SmoothOrbitViewchanger2>().changed) {
                camHasNotLeftOtherView1 = true;
                counterA = 0;
            } else if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1 !=
            null && !curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.
            GetComponent<SmoothOrbitViewchanger2>().backToOtherView &&
            !curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.
            GetComponent<SmoothOrbitViewchanger2>().changed) {
                camHasNotLeftOtherView1 = false;
                counterA = 0;
            }
        }
    }//private void cameraSystemActiveChanged() {

    /// <summary>
    /// Reacts to the main path reaching exactly 0% or 100%. Because the comparisons are exact, any
    /// intermediate value clears ableToSwipe; for example, an animator percentage of 0.5 gives 50
    /// and takes the final else. Each arrival case runs once through its latch and re-arms the
    /// others.
    /// </summary>
    private void cameraPathPercentageAtZeroOrHundred() {
        if (curCameraPath != null) {
            percentage = curCameraPath.percentage * 100;
            if (curCameraPath.cameraPath.speedList.listEnabled) {
                speed = curCameraPath.cameraPath.
                    GetPathSpeed(curCameraPath.percentage);
            } else {
                speed = curCameraPath.GetComponent<CameraPathAnimator>().
                    pathSpeed;
            }
            animationMode = curCameraPath.animationMode;
            if (percentage == 0)
            {
                // Reverse mode at 0% means the camera has come back to the start point. If it was
                // still at otherView1, the orbit system is shut down first, inside the latch
                // condition, so this also happens only once.
                if (curCameraPath.animationMode ==
                CameraPathAnimator.animationModes.reverse &&
                camParentAt_StartPoint && startCounter1 == 0) {
                    if (camHasNotLeftOtherView1) {
                        if (curCameraSystem != null) {
                            curCameraSystem.GetComponent<SmoothOrbitCam>().
                                setOnlyOnce2Zero();
                            curCameraSystem.GetComponent<SmoothOrbitCam>().
                                setActivate(false);
                        }
                        curCameraSystem = null;
                        curCameraSystem_Camera = null;
                    }

                    startCounter1++;
                    if (startCounter1 == 1) {
                        ableToSwipe = true;
                        endLeaving = false;
                        leavingCounter = 0;
                        // Sets the start-point rotation limits, mutes the drone, and restores the
                        // path end from the orbit camera to endPoint. It then runs the reversed
                        // branch of switchToCamera and leaves the animator stopped and reversed
                        // for the next Play.
                        setStartEndPointsRanges(percentage);
                        cameraParentForSwiper.transform.GetChild(1).
                            GetComponent<DroneSoundBehavior>().loud = false;
                        backToStartPoint(curCameraPath.name);
                        switchToCamera(curCameraPath.name);
                        curCameraPath.Stop();
                        curCameraPath.Reverse();
                        startCounter2 = 0;
                        endCounter1 = endCounter2 = 0;
                    } else if (startCounter1 > 10) {
                        startCounter1 = 2;
                    }
                } else if (curCameraPath.animationMode ==
                CameraPathAnimator.animationModes.once &&
                camParentAt_StartPoint && startCounter2 == 0) {
                    startCounter2++;

                    if (startCounter2 == 1) {
                        ableToSwipe = true;
                        startCounter1 = 0;
                        endCounter1 = endCounter2 = 0;
                    } else if (startCounter2 > 10) {
                        startCounter2 = 2;
                    }
                }
            }
            else if (percentage == 100)
            {
                // Arriving at the end in once mode: swiping is allowed only when the path's
                // whichCameraSystem is "N/A". Otherwise switchToCamera hands the view to the orbit
                // system, because the path is not reversed yet. The animator is then paused and
                // reversed.
                if (curCameraPath.animationMode ==
                CameraPathAnimator.animationModes.once &&
                camParentAt_EndPoint && endCounter1 == 0) {
                    endCounter1++;

                    if (endCounter1 == 1) {
                        if (curCameraPath.GetComponent<CameraPathStartEnd>().
                        whichCameraSystem.Equals("N/A")) {
                            ableToSwipe = true;
                        } else {
                            ableToSwipe = false;
                        }

                        cameraParentForSwiper.transform.GetChild(1).
                            GetComponent<DroneSoundBehavior>().loud = false;
                        counterStart = 0;
                        setStartEndPointsRanges(percentage);
                        switchToCamera(curCameraPath.name);
                        curCameraPath.Pause();
                        curCameraPath.Reverse();
                        startCounter1 = startCounter2 = endCounter2 = 0;
                    } else if (endCounter1 > 10) {
                        endCounter1 = 2;
                    }
                } else if (curCameraPath.animationMode ==
                CameraPathAnimator.animationModes.reverse &&
                camParentAt_EndPoint && endCounter2 == 0) {
                    endCounter2++;

                    if (endCounter2 == 1)
                    {
                        if (curCameraPath.GetComponent<CameraPathStartEnd>().
                        whichCameraSystem.Equals("N/A")) {
                            ableToSwipe = true;
                        } else {
                            ableToSwipe = false;
                        }
                        startCounter1 = startCounter2 = endCounter1 = 0;
                    } else if (endCounter2 > 10) {
                        endCounter2 = 2;
                    }
                }
            } else {
                ableToSwipe = false;
            }

            // While leaving the end (endLeaving), the first frame above 97% calls switchToCamera.
            // With the path reversed, that detaches from the orbit system and moves audio back to
            // the rig. The reverse-at-start branch resets the latch.
            if (percentage > 97 && endLeaving && leavingCounter == 0) {
                leavingCounter++;
                if (leavingCounter == 1) {
                    switchToCamera(curCameraPath.name);
                } else if (leavingCounter > 10) {
                    leavingCounter = 2;
                }
            }
        }
    }//private void cameraPathPercentageAtZeroOrHundred() {

    /// <summary>
    /// Side-path counterpart without latches, so each action repeats on every frame the side path
    /// stays exactly at 0% or 100% in the matching mode. backToStartPoint and switchToCamera act
    /// only when given the current main path's name.
    /// </summary>
    private void side_CameraPathPercentageAtZeroOrHundred() {
        if (side_CameraPath != null) {
            side_percentage = side_CameraPath.percentage * 100;
            side_animationMode = side_CameraPath.animationMode;

            if (side_percentage == 0) {
                if (side_CameraPath.animationMode ==
                CameraPathAnimator.animationModes.reverse) {
                    backToStartPoint(side_CameraPath.name);
                    side_CameraPath.Stop();
                    side_CameraPath.Reverse();
                }
            } else if (side_percentage == 100) {
                if (side_CameraPath.animationMode ==
                CameraPathAnimator.animationModes.once) {
                    switchToCamera(side_CameraPath.name);
                    side_CameraPath.Pause();
                    side_CameraPath.Reverse();
                } else if (side_CameraPath.animationMode ==
                CameraPathAnimator.animationModes.reverse &&
                side_endLeaving) {
                    switchToCamera(side_CameraPath.name);
                }
            }
        }
    }//private void side_CameraPathPercentageAtZeroOrHundred() {

    /// <summary>
    /// Squared distance below 0.0001, i.e. closer than 0.01 units. For example, (0.005, 0.005, 0)
    /// gives 0.00005, which counts as equal, while (0.01, 0, 0) gives exactly 0.0001, which does
    /// not.
    /// </summary>
    public bool V3Equal(Vector3 a, Vector3 b) {
        return Vector3.SqrMagnitude(a - b) < 0.0001;
    }//public bool V3Equal(Vector3 a, Vector3 b) {

    /// <summary>
    /// Three cases. With no current path, the new one is adopted and both ends are written from the
    /// start and end points. With a different path, the old one hands its animationObject to
    /// dummyCamera, special skips rewriting the first point, and the last point is rewritten only
    /// in once mode. With the same path, only names containing "_360" are refreshed.
    /// </summary>
    public void switchCameraPath(
        CameraPathAnimator nextCameraPathAnimator,
        bool special) {
        if (curCameraPath == null) // for first initialization
        {
            curCameraPath = nextCameraPathAnimator;
            curCameraPath.animationObject = cameraParentForSwiper.transform;
            startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
            startPointName = startPoint.name;
            endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
            endPointName = endPoint.name;
            orientationList = curCameraPath.cameraPath.orientationList;
            orientationQuantity = orientationList.numberOfPoints;
            // Writes the start/end points' world positions into the control points' localPosition,
            // so the path's own space is treated as world space.
            curCameraPath.cameraPath.GetPoint(0).localPosition = startPoint.transform.position;
            curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position;
            orientationList[0].rotation = startPoint.transform.rotation;
            orientationList[orientationQuantity - 1].rotation =
            endPoint.transform.rotation;

        } else if (curCameraPath != null) //for the rest
        {
            if (curCameraPath != nextCameraPathAnimator) {
                curCameraPath.animationObject = dummyCamera.transform;
                curCameraPath = nextCameraPathAnimator;
                curCameraPath.animationObject = cameraParentForSwiper.transform;
                startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
                startPointName = startPoint.name;
                endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
                endPointName = endPoint.name;
                orientationList = curCameraPath.cameraPath.orientationList;
                orientationQuantity = orientationList.numberOfPoints;
                if (!special) {
                    curCameraPath.cameraPath.GetPoint(0).localPosition = startPoint.transform.position;
                    orientationList[0].rotation = startPoint.transform.rotation;
                }
                if (curCameraPath.animationMode ==
                CameraPathAnimator.animationModes.once) {
                    curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).
                        localPosition = endPoint.transform.position;
                    orientationList[orientationQuantity - 1].rotation =
                        endPoint.transform.rotation;
                }
            } else {//curCameraPath == nextCameraPathAnimator, might be special camera path
                if (curCameraPath == nextCameraPathAnimator &&
                curCameraPath.name.Contains("_360")) {
                    startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
                    startPointName = startPoint.name;
                    endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
                    endPointName = endPoint.name;
                    orientationList = curCameraPath.cameraPath.orientationList;
                    orientationQuantity = orientationList.numberOfPoints;

                    if (curCameraPath.animationMode ==
                    CameraPathAnimator.animationModes.once) {
                        if (!special) {
                            curCameraPath.cameraPath.GetPoint(0).localPosition =
                                startPoint.transform.position;
                            orientationList[0].rotation =
                                startPoint.transform.rotation;
                        }
                        curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition
                            = endPoint.transform.position;
                        orientationList[orientationQuantity - 1].rotation
                            = endPoint.transform.rotation;
                    } else if (curCameraPath.animationMode ==
                    CameraPathAnimator.animationModes.reverse && !special) {
                        // Reverse mode on a "_360" path writes the end point into index 1 rather
                        // than the last index, which matches the last point only when the path has
                        // two points.
                        curCameraPath.cameraPath.GetPoint(1).localPosition =
                            endPoint.transform.position;
                        orientationList[1].rotation =
                            endPoint.transform.rotation;
                        curCameraPath.cameraPath.GetPoint(0).localPosition =
                            startPoint.transform.position;
                        orientationList[0].rotation =
                            startPoint.transform.rotation;
                    }
                }
            }
        }
    }//public void switchCameraPath(CameraPathAnimator nextCameraPathAnimator, bool special) {

    /// <summary>
    /// Adopts the side path and writes only its first point and rotation. The end is left to
    /// attachPathEndToOrbitCameraForSide and backToStartPoint.
    /// </summary>
    private void side_switchCameraPath(
        CameraPathAnimator side_CameraPathAnimator) {
        side_CameraPath = side_CameraPathAnimator;
        side_startPoint = side_CameraPath.
            GetComponent<CameraPathStartEnd>().StartPoint;
        side_startPointName = side_startPoint.name;
        side_endPoint = side_CameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
        side_endPointName = side_endPoint.name;
        side_orientationList = side_CameraPath.cameraPath.orientationList;
        side_orientationQuantity = side_orientationList.numberOfPoints;
        side_CameraPath.cameraPath.GetPoint(0).localPosition = side_startPoint.transform.position;
        side_orientationList[0].rotation = side_startPoint.transform.rotation;
    }//private void side_switchCameraPath(CameraPathAnimator side_CameraPathAnimator) {

    /// <summary>
    /// With side_CameraPath null, Update's side checks and the side pinning in
    /// threeOtherViewsConnectionChange stop. side_orientationQuantity and side_ctrlPoint keep their
    /// old values.
    /// </summary>
    public void side_switchCameraPathToNull() {
        side_CameraPath = null;
        side_animationMode = CameraPathAnimator.animationModes.once; 
        side_percentage = 0;
        side_startPoint = null;
        side_endPoint = null;
        side_curCameraSystem = null;
        side_curCameraSystem_Camera = null;
    }//public void side_switchCameraPathToNull() {

    /// <summary>
    /// Both branches call Play; the branch only records in endLeaving whether the path was reversed
    /// when Play started.
    /// </summary>
    private void cameraPlay() {
        if (!curCameraPath.isReversed) {
            endLeaving = false;
            curCameraPath.Play();
        } else {
            endLeaving = true;
            curCameraPath.Play();
        }
    }//private void cameraPlay() {

    private void side_cameraPlay() {
        if (!side_CameraPath.isReversed) {
            side_endLeaving = false;
            side_CameraPath.Play();
        } else {
            side_endLeaving = true;
            side_CameraPath.Play();
        }
    }//private void side_cameraPlay() {

    /// <summary>
    /// The CameraSystem comes from the path root's CameraPathStartEnd, and the camera comes from
    /// the first CameraPathStartEnd found on the root or its children. smoothOrbitCamScript is what
    /// backToStartPoint resets.
    /// </summary>
    public void switchCameraSystem() {
        curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
        curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
        if (curCameraSystem != null) {
            smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam>();
        } else if (curCameraSystem == null) {
            smoothOrbitCamScript = null;
        }
    }//public void switchCameraSystem() {

    private void side_switchCameraSystem() {
        side_curCameraSystem = side_CameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
        side_curCameraSystem_Camera = side_CameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
    }//private void side_switchCameraSystem() {

    /// <summary>
    /// Same assignments as switchCameraSystem, with the camera looked up last.
    /// </summary>
    private void switchBackCameraSystem() {
        curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
        if (curCameraSystem != null) {
            smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam>();
        } else if (curCameraSystem == null) {
            smoothOrbitCamScript = null;
        }
        curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
    }//private void switchBackCameraSystem() {

    /// <summary>
    /// Acts only when percentage is exactly 0 or 100, matching point names by substring. "360View"
    /// allows X -20..20 (mouse -40..20) and Y -3600..3600. "DefaultView" at the start or
    /// "OtherView1" at the end sets all limits to 0. Other names leave the limits unchanged.
    /// </summary>
    private void setStartEndPointsRanges(float percentage) {
        if (startPointName.Contains("360View") && percentage == 0) {
            setSwiperRotMinMax(-20f, 20f, -3600f, 3600f);
            setSwiperRotMinMax_Mouse(-40f, 20f, -3600f, 3600f);
        } else if (startPointName.Contains("DefaultView") && percentage == 0) {
            setSwiperRotMinMax(0, 0, 0, 0);
            setSwiperRotMinMax_Mouse(0, 0, 0, 0);
        }

        if (endPointName.Contains("360View") && percentage == 100) {
            setSwiperRotMinMax(-20f, 20f, -3600f, 3600f);
            setSwiperRotMinMax_Mouse(-40f, 20f, -3600f, 3600f);
        } else if (endPointName.Contains("OtherView1") && percentage == 100) {
            setSwiperRotMinMax(0, 0, 0, 0);
            setSwiperRotMinMax_Mouse(0, 0, 0, 0);
        }
    }//private void setStartEndPointsRanges(float percentage) {

    /// <summary>
    /// Writes the touch/drag rotation limits on the rig's NewSwiperRotation4.
    /// </summary>
    private void setSwiperRotMinMax(float minX, float maxX, float minY, float maxY) {
        swiperRotation4Script.MinRotX = minX;
        swiperRotation4Script.MaxRotX = maxX;
        swiperRotation4Script.MinRotY = minY;
        swiperRotation4Script.MaxRotY = maxY;
    }//private void setSwiperRotMinMax() {

    /// <summary>
    /// Writes the mouse rotation limits on the same script.
    /// </summary>
    private void setSwiperRotMinMax_Mouse(float minX, float maxX, float minY, float maxY) {
        swiperRotation4Script.MinRotX_Mouse = minX;
        swiperRotation4Script.MaxRotX_Mouse = maxX;
        swiperRotation4Script.MinRotY_Mouse = minY;
        swiperRotation4Script.MaxRotY_Mouse = maxY;
    }//private void setSwiperRotMinMax_Mouse() {

    /// <summary>
    /// Moves the main path's last control point and last orientation onto the orbit system's world
    /// transform. It also refreshes the ctrlPoint and orientationList caches that
    /// attachSwiperCameraToOrbitCamera reads right after. curCameraSystem must be non-null.
    /// </summary>
    private void attachPathEndToOrbitCamera() {
        ctrlPoint = curCameraPath.cameraPath.GetPoint(orientationQuantity - 1);
        orientationList = curCameraPath.cameraPath.orientationList;

        ctrlPoint.localPosition = curCameraSystem.transform.position;
        orientationList[orientationQuantity - 1].rotation.eulerAngles =
            curCameraSystem.transform.rotation.eulerAngles;
    }//private void attachPathEndToOrbitCamera() {

    /// <summary>
    /// Indexes with side_orientationQuantity but takes position and rotation from curCameraSystem,
    /// the main orbit system.
    /// </summary>
    private void attachPathEndToOrbitCameraForSide(
        CameraPathAnimator side_cameraPathAnimator) {
        side_ctrlPoint = side_cameraPathAnimator.
            cameraPath.GetPoint(side_orientationQuantity - 1);
        side_orientationList = side_cameraPathAnimator.cameraPath.orientationList;

        side_ctrlPoint.localPosition = curCameraSystem.transform.position;
        side_orientationList[side_orientationQuantity - 1].rotation.eulerAngles =
            curCameraSystem.transform.rotation.eulerAngles;
    }//private void attachPathEndToOrbitCameraForSide() {

    /// <summary>
    /// Same as the parameterless version for any animator, but the index still comes from the main
    /// path's orientationQuantity, and the orientationList cache is replaced with cpa's list.
    /// </summary>
    private void attachPathEndToOrbitCamera(CameraPathAnimator cpa) {
        ctrlPoint = cpa.cameraPath.GetPoint(orientationQuantity - 1);
        orientationList = cpa.cameraPath.orientationList;

        ctrlPoint.localPosition = curCameraSystem.transform.position;
        orientationList[orientationQuantity - 1].rotation.eulerAngles =
            curCameraSystem.transform.rotation.eulerAngles;
    }//private void attachPathEndToOrbitCamera(CameraPathAnimator cpa) {

    /// <summary>
    /// Only while the swiper Camera component is disabled, the rig is snapped to the cached last
    /// point and last orientation, so it waits at the orbit camera's pose.
    /// </summary>
    private void attachSwiperCameraToOrbitCamera() {
        if (!swiperCamera.enabled) {
            cameraParentForSwiper.transform.position =
                ctrlPoint.localPosition;
            cameraParentForSwiper.transform.rotation =
                orientationList[orientationQuantity - 1].rotation;
        }
    }//private void attachSwiperCameraToOrbitCamera() {

    /// <summary>
    /// Folds the swiper camera's local rotation into the rig and into orientation i. Each angle is
    /// wrapped to a signed range (350 becomes -10, 30 stays 30, exactly 180 becomes 0, since
    /// neither branch matches). The angle is then added to the rig's local euler angles while the
    /// camera's local rotation is zeroed. For example, a rig yaw of 90 with a camera yaw of 350
    /// gives a rig yaw of 80.
    /// </summary>
    private void swipeCameraRotationChanged(int i) {
        float x = 0, y = 0, z = 0;
        tempVector3 = swiperCamera.transform.localRotation.eulerAngles;
        if (tempVector3.x < 180f) {
            x = tempVector3.x;
        } else if (tempVector3.x > 180f) {
            x = tempVector3.x - 360f;
        }
        if (tempVector3.y < 180f) {
            y = tempVector3.y;
        } else if (tempVector3.y > 180f) {
            y = tempVector3.y - 360f;
        }
        if (tempVector3.z < 180f) {
            z = tempVector3.z;
        } else if (tempVector3.z > 180f) {
            z = tempVector3.z - 360f;
        }

        swiperCamera.transform.localRotation = Quaternion.identity;
        tempVector3 = new Vector3(x, y, z);
        Vector3 combinedEuler =
            cameraParentForSwiper.transform.localRotation.eulerAngles + tempVector3;
        Quaternion tempQ = Quaternion.Euler(
            combinedEuler.x, combinedEuler.y, combinedEuler.z);
        orientationList[i].rotation = cameraParentForSwiper.transform.localRotation =
            tempQ;
    }//private void swipeCameraRotationChanged(int i) {

    /// <summary>
    /// Resets the rig's local rotation and the first orientation to the start point's world
    /// rotation.
    /// </summary>
    private void backToOriginalRotation() {
        CameraPathOrientation camPath =
            orientationList[0];
        Quaternion q = startPoint.transform.rotation;
        cameraParentForSwiper.transform.localRotation = q;
        camPath.rotation = q;
    }//private void backToOriginalRotation() {

    /// <summary>
    /// Does nothing unless the current path has a CameraSystem and cpName equals the current path's
    /// name. Forward direction attaches and gives audio to the orbit system; reversed detaches and
    /// gives audio back to the rig. The attach flag changes even when curCameraSystem is null, but
    /// the audio and Data.transiting change only when it is set.
    /// </summary>
    private void switchToCamera(string cpName) {
        if (curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null) {
            if (curCameraPath.name.Equals(cpName)) {
                if (!curCameraPath.isReversed) {//first part
                    attachingSwiperCamToOrbitCam = true;
                    if (curCameraSystem != null) {
                        cameraParentForSwiper.GetComponent<NewSwiperRotation4>().
                            setCameraAudioEnable(false);
                        curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(true);
                        curCameraSystem.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(true);
                        Data.transiting = false;
                    }
                } else {//second part
                    attachingSwiperCamToOrbitCam = false;
                    if (curCameraSystem != null) {
                        curCameraSystem.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(false);
                        Data.transiting = true;
                        cameraParentForSwiper.GetComponent<NewSwiperRotation4>().
                            setCameraAudioEnable(true);
                    }
                }
            }
        }
    }//private void switchToCamera(string cpName) {

    /// <summary>
    /// Acts only for the current, reversed path. It resets the orbit view with index 0 and restores
    /// the main path's last point and rotation to endPoint. The side path's last point gets its
    /// position back but not its rotation.
    /// </summary>
    private void backToStartPoint(string cpName) {
        if (curCameraPath.name.Equals(cpName) && curCameraPath.isReversed) {
            if (smoothOrbitCamScript != null) {
                smoothOrbitCamScript.resetDefaultViewPosition(0);
            }
            orientationList[orientationQuantity - 1].rotation =
                endPoint.transform.rotation;
            ctrlPoint = curCameraPath.cameraPath.GetPoint(orientationQuantity - 1);
            ctrlPoint.localPosition = endPoint.transform.position;
            if (side_CameraPath != null) {
                side_ctrlPoint = side_CameraPath.cameraPath.GetPoint(side_orientationQuantity - 1);
                side_ctrlPoint.localPosition = side_endPoint.transform.position;
            }
        }
    }//private void backToStartPoint(string cpName) {

    /// <summary>
    /// Restores any animator's last point and rotation to its own EndPoint, using that path's own
    /// count, and leaves the cached fields untouched.
    /// </summary>
    private void attachEndPointToOrigPosition(CameraPathAnimator cpa) {
        CameraPathOrientationList tempOrientationList = cpa.cameraPath.orientationList;
        int tempQuantity = tempOrientationList.numberOfPoints;

        CameraPathControlPoint tempCtrlPoint = cpa.cameraPath.GetPoint(tempQuantity - 1);

        tempOrientationList[tempQuantity - 1].rotation =
            cpa.GetComponent<CameraPathStartEnd>().EndPoint.transform.rotation;
        tempCtrlPoint.localPosition = cpa.GetComponent<CameraPathStartEnd>().EndPoint.transform.position;

    }//private void attachEndPointToOrigPosition(CameraPathAnimator cpa){

    /// <summary>
    /// Order matters: switchCameraPath caches the path, cameraPlay records endLeaving from its
    /// direction, and switchCameraSystem supplies the curCameraSystem that switchToCamera and the
    /// attach methods need when the end is reached.
    /// </summary>
    public void cameraPathPlay(CameraPathAnimator cameraPathAnimator, bool special) {
        counterStart = counterEnd = 0;
        switchCameraPath(cameraPathAnimator, special);
        cameraPlay();
        switchCameraSystem();
    }//public void cameraPathPlay(CameraPathAnimator cameraPathAnimator, bool special) {

    /// <summary>
    /// Plays the current path without updating endLeaving or any caches.
    /// </summary>
    public void camPlay() {
        curCameraPath.Play();
    }//public void camPlay() {

    /// <summary>
    /// Side-path counterpart of cameraPathPlay, in the same order.
    /// </summary>
    public void side_CameraPathPlay(CameraPathAnimator cameraPathAnimator) {
        side_counterStart = side_counterEnd = 0;
        side_switchCameraPath(cameraPathAnimator);
        side_cameraPlay();
        side_switchCameraSystem();
    }//public void side_CameraPathPlay(CameraPathAnimator cameraPathAnimator) {

    /// <summary>
    /// Promotes the side path to main. This runs the different-path branch of switchCameraPath, so
    /// the old main path's animationObject goes to dummyCamera. The side slot is then cleared and
    /// paths 1, 3, 4, 5 and 6 are hidden. side_CameraPath and those five fields must be assigned.
    /// </summary>
    public void change2CameraPaths() {
        counterStart = counterEnd = 0;
        switchCameraPath(side_CameraPath, false);
        switchCameraSystem();
        side_switchCameraPathToNull();
        cameraPath1.gameObject.SetActive(false);
        cameraPath3.gameObject.SetActive(false);
        cameraPath4.gameObject.SetActive(false);
        cameraPath5.gameObject.SetActive(false);
        cameraPath6.gameObject.SetActive(false);
    }

    /// <summary>
    /// After the delay, shuts down the orbit system the same way cameraSystemActiveChanged does.
    /// curCameraSystem must still be non-null when the coroutine resumes.
    /// </summary>
    IEnumerator waitSecondToDeActive(float second) {
        yield return new WaitForSeconds(second);
        curCameraSystem.GetComponent<SmoothOrbitCam>().setOnlyOnce2Zero();
        curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
        curCameraSystem = null;
        curCameraSystem_Camera = null;
    }
}//public class MovementScript4 : MonoBehaviour {
