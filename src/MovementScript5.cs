/*
 * Moves one swiper camera rig, cameraParentForSwiper, along CameraPathAnimator paths and hands the
 * view back and forth between that rig and orbit camera systems at the path ends. Public entry
 * points such as cameraPathPlay, side_CameraPathPlay and change2CameraPaths choose a main or side
 * path, pin its end points and start playback. Update then polls every frame: it checks whether
 * the rig sits on the start or end point, reads the path percentage, and runs one-shot latches
 * that switch cameras and audio, set swipe limits and pause or reverse the path. State is shared
 * through static members of Data, and the per-frame pipeline runs only while activate and
 * Data.CameraSystemsAreReady are both true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MovementScript5 : MonoBehaviour 
{
    /// <summary>
    /// Master switch: when false in Awake the rig is deactivated, and while false Update skips
    /// initialization and the per-frame pipeline.
    /// </summary>
    public bool activate;

    /// <summary>
    /// Mirror of curCameraPath.isPlaying, refreshed each active frame and also copied into
    /// Data.curCamPathIsPlaying.
    /// </summary>
    public bool curCamPathIsPlaying;
    /// <summary>
    /// One-shot latch for initailization: 0 means not yet run, 1 means done; Update resets it to 0
    /// while the script is inactive so initialization runs again on reactivation.
    /// </summary>
    private int iniCounter;

    public CameraPathAnimator curCameraPath;
    /// <summary>
    /// Set each active frame by comparing the rig's local position with the start and end points
    /// through V3Equal (within 0.01 units).
    /// </summary>
    public bool camParentAt_StartPoint;
    public bool camParentAt_EndPoint;
    public CameraPathAnimator.animationModes animationMode;
    /// <summary>
    /// Path progress scaled to 0–100; the end handlers only react when it is exactly 0 or exactly
    /// 100.
    /// </summary>
    public float percentage;
    /// <summary>
    /// Speed from the path's speed list at the current percentage when that list is enabled,
    /// otherwise the animator's fixed pathSpeed.
    /// </summary>
    public float speed;
    public Transform startPoint;
    public Transform endPoint;
    public GameObject curCameraSystem;
    public Camera curCameraSystem_Camera;

    public bool attachingSwiperCamToOrbitCam;
    public bool ableToSwipe;

    //side
    public CameraPathAnimator side_CameraPath;
    public CameraPathAnimator.animationModes side_animationMode;
    public float side_percentage;
    public Transform side_startPoint;
    public Transform side_endPoint;
    public GameObject side_curCameraSystem;
    public Camera side_curCameraSystem_Camera;
    public bool side_attachingSwiperCamToOrbitCam;
    //side

    public int counterStart;
    public int side_counterStart;
    public int counterEnd;
    public int side_counterEnd;
    public int counterReadyToStart;
    public int counter, counter2, counter3;
    public bool endLeaving;
    public bool side_endLeaving;

    //for cameraPath preview in inspector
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
    //for cameraPath preview in inspector

    public GameObject cameraParentForSwiper;
    /// <summary>
    /// Inspector-visible copies of the rig and endpoint transforms, refreshed in Update for the
    /// start/end comparisons.
    /// </summary>
    public Vector3 camParentPos, startPointPos, endPointPos;
    public Vector3 camParentRot, startPointRot, endPointRot;

    //dummy camera
    public GameObject dummyCamera;
    //dummy camera

    public CameraPathControlPoint ctrlPoint;
    /// <summary>
    /// Last control point of the side path, moved by attachPathEndToOrbitCameraForSide and
    /// backToStartPoint.
    /// </summary>
    public CameraPathControlPoint side_ctrlPoint;
    CameraPathOrientationList orientationList;
    CameraPathOrientationList side_orientationList;
    SmoothOrbitCam smoothOrbitCamScript;
    Camera swiperCamera;
    NewSwiperRotation5 swiperRotation5Script;
    Vector3 tempVector3;

    /// <summary>
    /// Orientation point count of the current path; the last index, orientationQuantity - 1, is
    /// also used as the control-point index, so both lists are expected to have the same length.
    /// </summary>
    int orientationQuantity;
    int side_orientationQuantity;
    string startPointName;
    string side_startPointName;
    string endPointName;
    string side_endPointName;

    public int counterA;
    public int leavingCounter;
    /// <summary>
    /// True while the orbit system's otherView1 reports backToOtherView with no pending change; the
    /// reverse-at-start handler then deactivates the orbit system.
    /// </summary>
    public bool camHasNotLeftOtherView1;

    /// <summary>
    /// One-shot latches for the four end events (start/reverse, start/forward, end/forward,
    /// end/reverse). Each event fires once when its latch is 0 and then re-arms the other three, so
    /// each arrival triggers exactly one handler run.
    /// </summary>
    int startCounter1;
    int startCounter2;
    int endCounter1;
    int endCounter2;
    #region Awake() and Start() functions
    /// <summary>
    /// Registers every assigned cameraPathN in a fresh Data.CameraPaths table keyed by its
    /// transform name, and publishes the rig as Data.swiperCamera. Hashtable.Add throws on a
    /// duplicate key, so two assigned paths must not share a name.
    /// </summary>
    void Awake()
    {
        if (activate == false)
            cameraParentForSwiper.SetActive(false);

        // Clear defaults
        Data.CameraPaths = new Hashtable();
        // Clearing the table it has just created leaves it empty; registration below starts from
        // nothing.
        Data.CameraPaths.Clear();

        if (cameraPath1 != null)
            Data.CameraPaths.Add(cameraPath1.transform.name, cameraPath1);
        if (cameraPath2 != null)
            Data.CameraPaths.Add(cameraPath2.transform.name, cameraPath2);
        if (cameraPath3 != null)
            Data.CameraPaths.Add(cameraPath3.transform.name, cameraPath3);
        if (cameraPath4 != null)
            Data.CameraPaths.Add(cameraPath4.transform.name, cameraPath4);
        if (cameraPath5 != null)
            Data.CameraPaths.Add(cameraPath5.transform.name, cameraPath5);
        if (cameraPath6 != null)
            Data.CameraPaths.Add(cameraPath6.transform.name, cameraPath6);
        if (cameraPath7 != null)
            Data.CameraPaths.Add(cameraPath7.transform.name, cameraPath7);
        if (cameraPath8 != null)
            Data.CameraPaths.Add(cameraPath8.transform.name, cameraPath8);
        if (cameraPath9 != null)
            Data.CameraPaths.Add(cameraPath9.transform.name, cameraPath9);
        if (cameraPath10 != null)
            Data.CameraPaths.Add(cameraPath10.transform.name, cameraPath10);
        if (cameraPath11 != null)
            Data.CameraPaths.Add(cameraPath11.transform.name, cameraPath11);
        if (cameraPath12 != null)
            Data.CameraPaths.Add(cameraPath12.transform.name, cameraPath12);
        if (cameraPath13 != null)
            Data.CameraPaths.Add(cameraPath13.transform.name, cameraPath13);

        // Other scripts reach the rig through this shared reference.
        Data.swiperCamera = cameraParentForSwiper;
    }

    void Start()
    {
        // Once the intro animation is marked finished in Data, the rig's swipe script is enabled
        // from the first frame.
        if (Data.ModernKidsRoomAnimationFinished == true)
        {
            cameraParentForSwiper.GetComponent<NewSwiperRotation5>().activate = true;
        }
    }
    #endregion

    #region Update() functions
    void Update()
    {
        // Publishing happens every frame, even while inactive, so Data always reflects this
        // script's current path and whether an orbit system is attached.
        Data.attachingSwiperCameraToOrbitCam = attachingSwiperCamToOrbitCam;

        if (attachingSwiperCamToOrbitCam)
            Data.currentCamSys = curCameraSystem;
        else
            Data.currentCamSys = null;

        Data.curCameraPath = curCameraPath;

        if (activate == true)
        {
            if (activate == true)
            {
                // Runs initailization on the first active frame only; iniCounter becomes 1 and
                // stays there until the script is deactivated.
                if (iniCounter == 0)
                {
                    iniCounter++;
                    if (iniCounter == 1)
                    {
                        initailization();
                    }
                }
            }

            if (cameraParentForSwiper != null)
            {
                if (cameraParentForSwiper.activeInHierarchy == true)
                {
                    camParentPos = cameraParentForSwiper.transform.localPosition;
                    camParentRot = cameraParentForSwiper.transform.localEulerAngles;
                    
                    // With no path chosen yet, startPoint and endPoint are null, so both flags
                    // keep their previous values (false at first).
                    if (startPoint != null)
                    {
                        startPointPos = startPoint.transform.localPosition;
                        startPointRot = startPoint.transform.localEulerAngles;

                        // Local positions are compared, so the rig and the points are expected to
                        // share a parent space for the match to mean "same place".
                        if (V3Equal(camParentPos, startPointPos))
                        {
                            camParentAt_StartPoint = true;
                        }
                        else
                        {
                            camParentAt_StartPoint = false;
                        }
                    }

                    if (endPoint != null)
                    {
                        endPointPos = endPoint.transform.localPosition;
                        endPointRot = endPoint.transform.localEulerAngles;

                        if (V3Equal(camParentPos, endPointPos))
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
        }

        // While swiping is allowed at a parked end, the swiper camera's world rotation is copied
        // into that end's orientation key, so the next play leaves from the direction the user is
        // looking.
        if (ableToSwipe == true)
        {
            // The && short-circuits, so curCameraPath is only read once the rig has matched a
            // start point, which requires a path to have been chosen.
            if (camParentAt_StartPoint == true && curCameraPath.animationMode == CameraPathAnimator.animationModes.forward)
            {
                orientationList[0].rotation = swiperCamera.transform.rotation;
            }

            if (camParentAt_EndPoint == true && curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
            {
                orientationList[orientationQuantity - 1].rotation = swiperCamera.transform.rotation;
            }
        }

        if (activate == true)
        {
            if (Data.CameraSystemsAreReady == true)
            {
                // Latches counterReadyToStart at 1 on the first frame the camera systems are
                // ready; it is reset to 0 below when the script is deactivated.
                if (counterReadyToStart == 0)
                {
                    counterReadyToStart++;
                    if (counterReadyToStart == 1)
                    {
                    }
                    else if (counterReadyToStart > 10)
                    {
                        counterReadyToStart = 2;
                    }
                }
            }
        }

        // Per-frame pipeline order: first react to the orbit view leaving otherView1 (which may
        // drop curCameraSystem), then handle main and side path ends, and only then pin path ends
        // to the orbit camera.
        if (activate == true && Data.CameraSystemsAreReady == true)
        {
            cameraSystemActiveChanged();
            cameraPathPercentageAtZeroOrHundred();
            side_CameraPathPercentageAtZeroOrHundred();
            threeOtherViewsConnectionChange();

            if (curCameraPath != null)
            {
                curCamPathIsPlaying = curCameraPath.isPlaying;
                Data.curCamPathIsPlaying = curCameraPath.isPlaying;
            }
        }
        else if(activate == false && Data.CameraSystemsAreReady == true)
        {
            // Rearms initialization so that reactivating the script calls initailization again.
            iniCounter = 0;
            counterReadyToStart = 0;
        }

    }
    #endregion

    #region Custom functions
    #region initailization()
    /// <summary>
    /// Resets the orbit attachment, allows swiping, and caches the first Camera found on the rig or
    /// its children together with the rig's NewSwiperRotation5; later methods dereference both
    /// caches.
    /// </summary>
    void initailization()
    {
        attachingSwiperCamToOrbitCam = false;
        ableToSwipe = true;
        swiperCamera = cameraParentForSwiper.GetComponentInChildren<Camera>();
        swiperRotation5Script = cameraParentForSwiper.GetComponent<NewSwiperRotation5>();
    }
    #endregion

    #region threeOtherViewsConnectionChange()
    /// <summary>
    /// Pushes the attach flag to the swipe script and, while attached, pins the end of the main
    /// path (and of the side path, if any) to the orbit camera system every frame.
    /// </summary>
    void threeOtherViewsConnectionChange()
    {
        swiperRotation5Script.attachingSwiperCamToOrbitCam = attachingSwiperCamToOrbitCam;
        if (attachingSwiperCamToOrbitCam == true)
        {
            // Must run first: it refreshes ctrlPoint and orientationList, which
            // attachSwiperCameraToOrbitCamera then reads.
            attachPathEndToOrbitCamera();
            attachSwiperCameraToOrbitCamera();

            //side
            if(side_CameraPath != null)
            {
                // The side path's end is pinned to the main orbit system, curCameraSystem, not to
                // side_curCameraSystem.
                attachPathEndToOrbitCameraForSide(side_CameraPath);
            }
            //side
        }
    }
    #endregion

    #region cameraSystemActiveChanged()
    /// <summary>
    /// Watches the SmoothOrbitViewchanger2 on the orbit system's otherView1. When that view reports
    /// both backToOtherView and changed, the orbit system is reset and detached once. Otherwise
    /// camHasNotLeftOtherView1 records whether the view is back with no pending change.
    /// </summary>
    void cameraSystemActiveChanged()
    {
        if(curCameraSystem != null)
        {
            if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1 != null)
            {
                if(curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().backToOtherView == true)
                {
                    if(curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed == true)
                    {
                        counterA++;
                        // Only the first frame of the changed state acts; clearing changed means
                        // later frames fall into the checks below.
                        if(counterA == 1)
                        {
                            curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed = false;
                            curCameraSystem.GetComponent<SmoothOrbitCam>().setOnlyOnce2Zero();
                            curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
                            curCameraSystem = null;
                            curCameraSystem_Camera = null;
                            attachingSwiperCamToOrbitCam = false;
                            // Returning here matters because curCameraSystem is now null and the
                            // checks below would dereference it.
                            return;
                        }
                        else if(counterA > 10)
                        {
                            counterA = 2;
                        }
                    }
                }


                // Example: backToOtherView true and changed false sets the flag true;
                // backToOtherView false and changed false sets it false. Both reset counterA so
                // the next change can fire again.
                if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().backToOtherView == true)
                {
                    if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed == false)
                    {
                        camHasNotLeftOtherView1 = true;
                        counterA = 0;
                    }
                }

                if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().backToOtherView == false)
                {
                    if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed == false)
                    {
                        camHasNotLeftOtherView1 = false;
                        counterA = 0;
                    }
                }
            }
        }
    }
    #endregion

    #region cameraPathPercentageAtZeroOrHundred()
    /// <summary>
    /// Handles the main path's arrival at either end. Exact 0 or 100 percentage combined with the
    /// animation mode and the rig's position picks one of four one-shot events. Any value strictly
    /// between the ends disables swiping. A separate check hands the view off just after a reversed
    /// play begins.
    /// </summary>
    void cameraPathPercentageAtZeroOrHundred()
    {
        if (curCameraPath != null)
        {
            // Example: an animator percentage of 0.5 becomes 50, which matches neither end, so
            // only the final else (ableToSwipe = false) and the >97 check apply.
            percentage = curCameraPath.percentage * 100;

            if (curCameraPath.cameraPath.speedList.listEnabled == true)
            {
                speed = curCameraPath.cameraPath.GetPathSpeed(curCameraPath.percentage);
            }
            else
            {
                speed = curCameraPath.GetComponent<CameraPathAnimator>().pathSpeed;
            }

            animationMode = curCameraPath.animationMode;
            // Exact float equality is used, so these branches fire only when the animator reports
            // exactly 0 or 1.
            if (percentage == 0)
            {
                if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse && camParentAt_StartPoint == true)
                {
                    if(startCounter1 == 0)
                    {
                        // Returning to the start from an orbit view that is sitting at otherView1
                        // also shuts that orbit system down and drops the references before the
                        // hand-back below.
                        if (camHasNotLeftOtherView1 == true)
                        {
                            if (curCameraSystem != null)
                            {
                                curCameraSystem.GetComponent<SmoothOrbitCam>().setOnlyOnce2Zero();
                                curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
                            }
                            curCameraSystem = null;
                            curCameraSystem_Camera = null;
                        }

                        // First frame back at the start: re-enable swiping, clear the leaving
                        // state, restore the path end to endPoint, switch cameras, then Stop and
                        // Reverse the path. Finally rearm the other three end latches.
                        startCounter1++;
                        if (startCounter1 == 1)
                        {
                            ableToSwipe = true;
                            endLeaving = false;
                            leavingCounter = 0;
                            backToStartPoint(curCameraPath.transform.name);
                            switchToCamera(curCameraPath.transform.name);
                            curCameraPath.Stop();
                            curCameraPath.Reverse();
                            startCounter2 = 0;
                            endCounter1 = 0;
                            endCounter2 = 0;
                        }
                        else if (startCounter1 > 10)
                        {
                            startCounter1 = 2;
                        }
                    }
                    
                }
                else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.forward && camParentAt_StartPoint == true)
                {
                    // Sitting at the start in forward mode only re-enables swiping and rearms the
                    // other latches; the path is not touched.
                    if(startCounter2 == 0)
                    {
                        startCounter2++;
                        if (startCounter2 == 1)
                        {
                            ableToSwipe = true;
                            startCounter1 = 0;
                            endCounter1 = 0;
                            endCounter2 = 0;
                        }
                        else if (startCounter2 > 10)
                        {
                            startCounter2 = 2;
                        }
                    }
                    
                }
            }
            else if (percentage == 100)
            {
                // Arrival at the end in forward mode: swiping is allowed only when the path's
                // whichCameraSystem is "N/A". Otherwise control goes to the orbit system through
                // switchToCamera.
                if (curCameraPath.animationMode == CameraPathAnimator.animationModes.forward && camParentAt_EndPoint == true)
                {
                    if(endCounter1 == 0)
                    {
                        endCounter1++;
                        if (endCounter1 == 1)
                        {
                            if(curCameraPath.GetComponent<CameraPathStartEnd>().whichCameraSystem.Equals("N/A"))
                            {
                                ableToSwipe = true;
                            }
                            else
                            {
                                ableToSwipe = false;
                            }

                            counterStart = 0;
                            // Picks swipe limits from the end point's name; the value passed here
                            // is always 100.
                            setStartEndPointsRanges(percentage);
                            switchToCamera(curCameraPath.transform.name);
                            // Pause then Reverse parks the path at its end so that the next
                            // cameraPathPlay or camPlay can run it the other way.
                            curCameraPath.Pause();
                            curCameraPath.Reverse();
                            startCounter1 = 0;
                            startCounter2 = 0;
                            endCounter2 = 0;
                        }
                        else if (endCounter1 > 10)
                        {
                            endCounter1 = 2;
                        }
                    }

                }
                else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse && camParentAt_EndPoint == true)
                {
                    if(endCounter2 == 0)
                    {
                        endCounter2++;
                        if (endCounter2 == 1)
                        {
                            if (curCameraPath.GetComponent<CameraPathStartEnd>().whichCameraSystem.Equals("N/A"))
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
                        else if (endCounter2 > 10)
                        {
                            endCounter2 = 2;
                        }
                    }

                }
            }
            else
            {
                // Anywhere strictly between 0 and 100 the rig is travelling, so swiping is
                // blocked.
                ableToSwipe = false;
            }

            // When a reversed play has just begun and is still above 97, the view is handed from
            // the orbit system back to the rig once. leavingCounter is re-armed only at the
            // reverse-at-start event.
            if (percentage > 97)
            {
                if (endLeaving == true)
                {
                    // leavingCounter is 0 at this point, so only the first frame of this window
                    // calls switchToCamera.
                    if (leavingCounter == 0)
                    {
                        leavingCounter++;
                        if (leavingCounter == 1)
                        {
                            switchToCamera(curCameraPath.transform.name);
                        }
                        else if (leavingCounter > 10)
                        {
                            leavingCounter = 2;
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region side_CameraPathPercentageAtZeroOrHundred()
    /// <summary>
    /// Side-path counterpart without latches, so its branches run on every frame the side path
    /// stays at 0 or 100.
    /// </summary>
    void side_CameraPathPercentageAtZeroOrHundred()
    {
        if (side_CameraPath != null)
        {
            side_percentage = side_CameraPath.percentage * 100;
            side_animationMode = side_CameraPath.animationMode;
            // Both backToStartPoint and switchToCamera act only when curCameraPath has the same
            // name as the side path, and both require curCameraPath to be set.
            if (side_percentage == 0)
            {
                if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
                {
                    backToStartPoint(side_CameraPath.transform.name);
                    side_CameraPath.Stop();
                    side_CameraPath.Reverse();
                }
            }
            else if (side_percentage == 100)
            {
                if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.forward)
                {
                    // Forward arrival at the end: switch cameras, then Pause and Reverse,
                    // mirroring the main path's end handling.
                    switchToCamera(side_CameraPath.transform.name);
                    side_CameraPath.Pause();
                    side_CameraPath.Reverse();
                }
                else if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
                {
                    // In reverse mode at 100 the view is switched only if side_cameraPlay recorded
                    // that the side path was started reversed.
                    if (side_endLeaving == true)
                    {
                        switchToCamera(side_CameraPath.transform.name);
                    }
                }
            }
        }
    }
    #endregion

    #region V3Equal()
    /// <summary>
    /// Tolerant position equality: the squared distance must be below 0.0001, i.e. the distance
    /// below 0.01. Example: (0,0,0) against (0.005,0.005,0) gives 0.00005, so it returns true.
    /// </summary>
    public bool V3Equal(Vector3 a, Vector3 b)
    {
        return Vector3.SqrMagnitude(a - b) < 0.0001;
    }
    #endregion

    #region switchCameraPath()
    /// <summary>
    /// Makes nextCameraPathAnimator the current path and caches its endpoints and orientation data.
    /// It then pins its first and last control points and orientations to the StartPoint and
    /// EndPoint transforms of its CameraPathStartEnd. When special is true, the first point keeps
    /// the position and rotation the path already had.
    /// </summary>
    public void switchCameraPath(CameraPathAnimator nextCameraPathAnimator, bool special)
    {
        // First selection: both ends are pinned unconditionally and special is ignored.
        if (curCameraPath == null)
        {
            curCameraPath = nextCameraPathAnimator;
            // The path now moves the swiper rig as its animated object.
            curCameraPath.animationObject = cameraParentForSwiper.transform;
            startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
            startPointName = startPoint.name;
            endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
            endPointName = endPoint.name;
            orientationList = curCameraPath.cameraPath.orientationList;
            orientationQuantity = orientationList.numberOfPoints;

            // World positions of the endpoint transforms are written into the control points'
            // localPosition.
            curCameraPath.cameraPath.GetPoint(0).localPosition = startPoint.transform.position;
            curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position;

            orientationList[0].rotation = startPoint.transform.rotation;
            orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
        }
        else if (curCameraPath != null)
        {
            
            if(curCameraPath != nextCameraPathAnimator)
            {
                // The path being left drives dummyCamera from now on, so it no longer moves the
                // rig.
                curCameraPath.animationObject = dummyCamera.transform;
                curCameraPath = nextCameraPathAnimator;
                curCameraPath.animationObject = cameraParentForSwiper.transform;
                startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
                startPointName = startPoint.name;
                endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
                endPointName = endPoint.name;
                orientationList = curCameraPath.cameraPath.orientationList;
                orientationQuantity = orientationList.numberOfPoints;

                if (special == false)
                {
                    curCameraPath.cameraPath.GetPoint(0).localPosition = startPoint.transform.position;
                    orientationList[0].rotation = startPoint.transform.rotation;
                }

                // The end is re-pinned only in forward mode; in other modes the new path keeps its
                // current end, which may still be attached to an orbit camera.
                if (curCameraPath.animationMode == CameraPathAnimator.animationModes.forward)
                {
                    curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position;
                    orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
                }
                    

            }
            else if (curCameraPath == nextCameraPathAnimator)
            {
                // Re-selecting the same path refreshes its endpoints only when its name contains
                // "_360". Both forward and reverse then re-pin the end, and the start unless
                // special is set; other modes change nothing.
                if (curCameraPath.transform.name.Contains("_360") == true)
                {
                    startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
                    startPointName = startPoint.name;
                    endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
                    endPointName = endPoint.name;
                    orientationList = curCameraPath.cameraPath.orientationList;
                    orientationQuantity = orientationList.numberOfPoints;

                    if (curCameraPath.animationMode == CameraPathAnimator.animationModes.forward)
                    {
                        if (special == false)
                        {
                            curCameraPath.cameraPath.GetPoint(0).localPosition = startPoint.transform.position;
                            orientationList[0].rotation = startPoint.transform.rotation;
                        }

                        curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position;
                        orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
                    }
                    else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
                    {
                        if (special == false)
                        {
                            curCameraPath.cameraPath.GetPoint(0).localPosition = startPoint.transform.position;
                            orientationList[0].rotation = startPoint.transform.rotation;
                        }

                        curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position;
                        orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
                    }
                    
                }
            }
            
        }
    }
    #endregion

    #region side_switchCameraPath()
    /// <summary>
    /// Makes the given animator the side path, caches its endpoints and orientation count (later
    /// used by the side attach and restore code), and pins only its first point to its start
    /// transform.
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

        side_CameraPath.cameraPath.GetPoint(0).localPosition = side_startPoint.transform.position;
        side_orientationList[0].rotation = side_startPoint.transform.rotation;
    }
    #endregion

    #region side_switchCameraPathToNullFunction()
    /// <summary>
    /// Clears every side-path reference so the side handlers and attach code skip it; the mode is
    /// set to once because it matches neither the forward nor the reverse checks.
    /// </summary>
    public void side_switchCameraPathToNull()
    {
        side_CameraPath = null;
        side_animationMode = CameraPathAnimator.animationModes.once;
        side_percentage = 0;
        side_startPoint = null;
        side_endPoint = null;
        side_curCameraSystem = null;
        side_curCameraSystem_Camera = null;
    }
    #endregion

    #region cameraPlay()
    /// <summary>
    /// Records in endLeaving whether this play starts reversed, which arms the &gt;97 hand-off in
    /// cameraPathPercentageAtZeroOrHundred; both branches then call Play.
    /// </summary>
    void cameraPlay()
    {
        if (curCameraPath.isReversed == false)
        {
            endLeaving = false;
            curCameraPath.Play();
        }
        else
        {
            endLeaving = true;
            curCameraPath.Play();
        }
    }
    #endregion

    #region side_cameraPlay()
    /// <summary>
    /// Side counterpart of cameraPlay; side_endLeaving gates the reverse-at-100 switch in the side
    /// handler.
    /// </summary>
    void side_cameraPlay()
    {
        if (side_CameraPath.isReversed == false)
        {
            side_endLeaving = false;
            side_CameraPath.Play();
        }
        else
        {
            side_endLeaving = true;
            side_CameraPath.Play();
        }
    }
    #endregion

    #region switchCameraSystem()
    /// <summary>
    /// Loads the orbit system and its camera from the current path's CameraPathStartEnd. It caches
    /// that system's SmoothOrbitCam, or null when the path has none, for backToStartPoint.
    /// </summary>
    public void switchCameraSystem()
    {
        curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
        // GetComponentInChildren also checks the path object itself, so this can be the same
        // CameraPathStartEnd read on the line above.
        curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;

        if (curCameraSystem != null)
        {
            smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam>();
        }
        else if (curCameraSystem == null)
        {
            smoothOrbitCamScript = null;
        }
    }
    #endregion

    #region side_switchCameraSystem()
    /// <summary>
    /// Side counterpart of switchCameraSystem; it does not touch smoothOrbitCamScript.
    /// </summary>
    void side_switchCameraSystem()
    {
        side_curCameraSystem = side_CameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
        side_curCameraSystem_Camera = side_CameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
    }
    #endregion

    #region switchBackCameraSystem()
    /// <summary>
    /// Same result as switchCameraSystem, with the camera read after the script cache.
    /// </summary>
    void switchBackCameraSystem()
    {
        curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
        if (curCameraSystem != null)
        {
            smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam>();
        }
        else if (curCameraSystem == null)
        {
            smoothOrbitCamScript = null;
        }
        curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
    }
    #endregion

    #region setStartEndPointsRanges()
    /// <summary>
    /// Sets the rig's touch and mouse rotation limits from the name of the point the rig has
    /// reached. A name containing 360View allows X in -20..20 for touch (-40..20 for mouse) and Y
    /// in -3600..3600. DefaultView at 0 or OtherView1 at 100 locks all limits to 0. Any other name
    /// leaves the limits unchanged.
    /// </summary>
    void setStartEndPointsRanges(float percentage)
    {
        // The start-point checks need percentage 0 and the end-point checks need 100, so only one
        // end can apply per call.
        if (startPointName.Contains("360View") && percentage == 0)
        {
            setSwiperRotMinMax(-20, 20, -3600, 3600);
            setSwiperRotMinMax_Mouse(-40, 20, -3600, 3600);
        }
        else if (startPointName.Contains("DefaultView") && percentage == 0)
        {
            setSwiperRotMinMax(0, 0, 0, 0);
            setSwiperRotMinMax_Mouse(0, 0, 0, 0);
        }

        if (endPointName.Contains("360View") && percentage == 100)
        {
            setSwiperRotMinMax(-20, 20, -3600, 3600);
            setSwiperRotMinMax_Mouse(-40, 20, -3600, 3600);
        }
        else if (endPointName.Contains("OtherView1") && percentage == 100)
        {
            setSwiperRotMinMax(0, 0, 0, 0);
            setSwiperRotMinMax_Mouse(0, 0, 0, 0);
        }
    }
    #endregion

    #region setSwiperRotMinMax()
    /// <summary>
    /// Writes the touch limits onto the cached NewSwiperRotation5; initailization must have run
    /// first.
    /// </summary>
    void setSwiperRotMinMax(float minX, float maxX, float minY, float maxY)
    {
        swiperRotation5Script.MinRotX = minX;
        swiperRotation5Script.MaxRotX = maxX;
        swiperRotation5Script.MinRotY = minY;
        swiperRotation5Script.MaxRotY = maxY;
    }
    #endregion

    #region setSwiperRotMinMax_Mouse()
    /// <summary>
    /// Mouse-input counterpart of setSwiperRotMinMax, writing the _Mouse limits.
    /// </summary>
    void setSwiperRotMinMax_Mouse(float minX, float maxX, float minY, float maxY)
    {
        swiperRotation5Script.MinRotX_Mouse = minX;
        swiperRotation5Script.MaxRotX_Mouse = maxX;
        swiperRotation5Script.MinRotY_Mouse = minY;
        swiperRotation5Script.MaxRotY_Mouse = maxY;
    }
    #endregion

    #region attachPathEndToOrbitCamera()
    /// <summary>
    /// Pins the main path's last control point and last orientation to the orbit system's world
    /// transform. It is called every attached frame so the path end follows the orbit camera, and
    /// it needs curCameraSystem to be set.
    /// </summary>
    void attachPathEndToOrbitCamera()
    {
        ctrlPoint = curCameraPath.cameraPath.GetPoint(orientationQuantity - 1);
        orientationList = curCameraPath.cameraPath.orientationList;
        ctrlPoint.localPosition = curCameraSystem.transform.position;
        orientationList[orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
    }
    #endregion

    #region attachPathEndToOrbitCameraForSide()
    /// <summary>
    /// Same pinning for the side path, indexed by the side path's own point count.
    /// </summary>
    void attachPathEndToOrbitCameraForSide(CameraPathAnimator side_cameraPathAnimator)
    {
        side_ctrlPoint = side_cameraPathAnimator.cameraPath.GetPoint(side_orientationQuantity - 1);
        side_orientationList = side_cameraPathAnimator.cameraPath.orientationList;
        side_ctrlPoint.localPosition = curCameraSystem.transform.position;
        side_orientationList[side_orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
    }
    #endregion

    #region attachPathEndToOrbitCamera(cpa)
    /// <summary>
    /// Variant for an arbitrary path; the index comes from the current path's orientationQuantity,
    /// so cpa is expected to have the same number of points.
    /// </summary>
    void attachPathEndToOrbitCamera(CameraPathAnimator cpa)
    {
        ctrlPoint = cpa.cameraPath.GetPoint(orientationQuantity - 1);
        orientationList = cpa.cameraPath.orientationList;
        ctrlPoint.localPosition = curCameraSystem.transform.position;
        orientationList[orientationQuantity - 1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
    }
    #endregion

    #region attachSwiperCameraToOrbitCamera()
    /// <summary>
    /// While the swiper camera is disabled (the orbit camera is showing), the hidden rig is snapped
    /// to the pinned path end, so it already matches the orbit view when it takes over.
    /// </summary>
    void attachSwiperCameraToOrbitCamera()
    {
        if (swiperCamera.enabled == false)
        {
            cameraParentForSwiper.transform.position = ctrlPoint.localPosition;
            cameraParentForSwiper.transform.rotation = orientationList[orientationQuantity - 1].rotation;
        }
    }
    #endregion

    #region swipeCameraRotationChanged()
    /// <summary>
    /// Folds the swiper camera's local look offset into the rig and into orientation key i. It
    /// converts each local Euler angle to a signed value, zeroes the camera's local rotation, and
    /// adds the offset to the rig's rotation.
    /// </summary>
    void swipeCameraRotationChanged(int i)
    {
        float RotX = 0;
        float RotY = 0;
        float RotZ = 0;

        tempVector3 = swiperCamera.transform.localRotation.eulerAngles;

        // Example: x = 350 becomes -10 and x = 30 stays 30; a component of exactly 180 matches
        // neither branch and contributes 0.
        if (tempVector3.x < 180)
            RotX = tempVector3.x;
        else if (tempVector3.x > 180)
            RotX = tempVector3.x - 360;
        if (tempVector3.y < 180)
            RotY = tempVector3.y;
        else if (tempVector3.y > 180)
            RotY = tempVector3.y - 360;
        if (tempVector3.z < 180)
            RotZ = tempVector3.z;
        else if (tempVector3.z > 180)
            RotZ = tempVector3.z - 360;

        swiperCamera.transform.localRotation = Quaternion.identity;

        tempVector3 = new Vector3(RotX, RotY, RotZ);

        // Example: the rig at y = 90 with the camera at y = 350 (offset -10) gives a rig and key
        // rotation of y = 80.
        Vector3 rotD = cameraParentForSwiper.transform.localRotation.eulerAngles + tempVector3;

        Quaternion rotA = Quaternion.Euler(rotD.x, rotD.y, rotD.z);
        orientationList[i].rotation = cameraParentForSwiper.transform.localRotation = rotA;
    }
    #endregion

    #region backToOriginalRotation()
    /// <summary>
    /// Writes the start point's world rotation to the rig's local rotation and to cpo, the first
    /// entry of orientationList.
    /// </summary>
    void backToOriginalRotation()
    {
        CameraPathOrientation cpo = orientationList[0];
        Quaternion rot = startPoint.transform.rotation;

        cameraParentForSwiper.transform.localRotation = rot;
        cpo.rotation = rot;
    }
    #endregion

    #region SwitchToCamera()
    /// <summary>
    /// Switches which camera is active when cpName is the current path and that path has an orbit
    /// system. A forward path attaches the rig to the orbit camera and turns on the orbit camera
    /// and its audio. A reversed path detaches, moves audio back to the rig and sets
    /// Data.transiting.
    /// </summary>
    void switchToCamera(string cpName)
    {
        if (curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null)
        {
            if (curCameraPath.name.Equals(cpName))
            {
                if (curCameraPath.isReversed == false)
                {
                    // The audio and activation calls need curCameraSystem, which
                    // switchCameraSystem sets after Play; without it only the attach flag changes.
                    attachingSwiperCamToOrbitCam = true;

                    if (curCameraSystem != null)
                    {
                        cameraParentForSwiper.GetComponent<NewSwiperRotation5>().setCameraAudioEnable(false);
                        curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(true);
                        curCameraSystem.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(true);
                        Data.transiting = false;
                    }
                }
                else
                {
                    // The orbit system is not deactivated here; deactivation happens in
                    // cameraSystemActiveChanged, the reverse-at-start handler or
                    // waitSecondToDeActive.
                    attachingSwiperCamToOrbitCam = false;

                    if (curCameraSystem != null)
                    {
                        curCameraSystem.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(false);
                        Data.transiting = true;
                        cameraParentForSwiper.GetComponent<NewSwiperRotation5>().setCameraAudioEnable(true);
                    }
                }
            }
        }

    }
    #endregion

    #region BackToStartPoint()
    /// <summary>
    /// On a reversed path that is back at its start, undoes the orbit pinning. It resets the orbit
    /// view to default and restores the last control point and orientation to the path's own end
    /// transform.
    /// </summary>
    void backToStartPoint(string cpName)
    {
        if (curCameraPath.name.Equals(cpName))
        {
            if (curCameraPath.isReversed == true)
            {
                if (smoothOrbitCamScript != null)
                {
                    smoothOrbitCamScript.resetDefaultViewPosition(0);
                }

                orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
                ctrlPoint = curCameraPath.cameraPath.GetPoint(orientationQuantity - 1);
                ctrlPoint.localPosition = endPoint.transform.position;

                // The side path's end position is restored too, using the count cached by
                // side_switchCameraPath; its rotation is not.
                if (side_CameraPath != null)
                {
                    side_ctrlPoint = side_CameraPath.cameraPath.GetPoint(side_orientationQuantity - 1);
                    side_ctrlPoint.localPosition = side_endPoint.transform.position;
                }
            }

        }
    }
    #endregion

    #region attachEndPoint()
    /// <summary>
    /// Restores any path's last control point and orientation to its own EndPoint transform, using
    /// that path's own point count rather than the cached fields.
    /// </summary>
    void attachEndPointToOrigPosition(CameraPathAnimator cpa)
    {
        CameraPathOrientationList orientationList1;
        int orientationQuantity1;
        CameraPathControlPoint ctrlPoint1;

        orientationList1 = cpa.cameraPath.orientationList;
        orientationQuantity1 = orientationList1.numberOfPoints;
        ctrlPoint1 = cpa.cameraPath.GetPoint(orientationQuantity1 - 1);

        orientationList1[orientationQuantity1 - 1].rotation = cpa.GetComponent<CameraPathStartEnd>().EndPoint.transform.rotation;
        ctrlPoint1.localPosition = cpa.GetComponent<CameraPathStartEnd>().EndPoint.transform.position;
    }
    #endregion



    #region cameraPathPlay()

    /// <summary>
    /// Main entry point to play a path. The order matters: switchCameraPath sets curCameraPath,
    /// cameraPlay starts it and records the direction, and switchCameraSystem then loads the new
    /// path's orbit system for switchToCamera to use.
    /// </summary>
    public void cameraPathPlay(CameraPathAnimator cameraPathAnimator, bool special)
    {
        counterStart = counterEnd = 0;
        switchCameraPath(cameraPathAnimator, special);
        cameraPlay();
        switchCameraSystem();
    }
    #endregion

    #region camPlay()

    /// <summary>
    /// Resumes the current path without changing endLeaving, so any earlier hand-off setting stays
    /// in force.
    /// </summary>
    public void camPlay()
    {
        curCameraPath.Play();
    }
    #endregion

    #region side_CameraPathPlay()

    /// <summary>
    /// Side-path counterpart of cameraPathPlay, using the same order.
    /// </summary>
    public void side_CameraPathPlay(CameraPathAnimator cameraPathAnimator)
    {
        side_counterStart = side_counterEnd = 0;
        side_switchCameraPath(cameraPathAnimator);
        side_cameraPlay();
        side_switchCameraSystem();
    }
    #endregion

    #region change2CameraPaths()
    /// <summary>
    /// Promotes the side path to the main path with its start re-pinned, loads its orbit system,
    /// and only then clears the side slot, because switchCameraPath reads side_CameraPath. It then
    /// hides paths 1 and 3–6, which must all be assigned here, unlike in Awake.
    /// </summary>
    public void change2CameraPaths()
    {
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
    #endregion
    #endregion



    #region IEnumerators
    /// <summary>
    /// Coroutine that waits the given number of seconds and then resets, deactivates and drops the
    /// current orbit system, as cameraSystemActiveChanged does. curCameraSystem must still be set
    /// when the wait ends.
    /// </summary>
    IEnumerator waitSecondToDeActive(float second) //wait for X seconds
    {
        yield return new WaitForSeconds(second);

        curCameraSystem.GetComponent<SmoothOrbitCam>().setOnlyOnce2Zero();
        curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
        curCameraSystem = null;
        curCameraSystem_Camera = null;

    }
    #endregion
}
