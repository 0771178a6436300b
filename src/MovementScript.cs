/*
 * Moves one camera rig (cameraParentForSwiper) along a main CameraPathAnimator, and optionally a
 * side one, and hands the view to an orbit camera system at a path's end and back again. Awake
 * registers up to fourteen paths by name in the shared Data.CameraPaths table. Update, once
 * activate is set, initializes the path for the current scene and tracks whether the rig sits at
 * the path's start or end point. When Data.CameraSystemsAreReady is also set, Update runs a fixed
 * sequence of per-frame checks. Most checks use a counter that goes from 0 to 1 to fire an action
 * once, and another branch resets it to 0. Public methods such as cameraPathPlay,
 * side_CameraPathPlay and change2CameraPaths let other scripts switch and start paths.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MovementScript : MonoBehaviour {

	/// <summary>
	/// Master switch: when false at Awake the rig is hidden, and Update does no path work until it
	/// becomes true.
	/// </summary>
	public bool activate;


	/// <summary>
	/// Copy of curCameraPath.isPlaying, refreshed with Data.curCamPathIsPlaying on every ready
	/// frame.
	/// </summary>
	public bool curCamPathIsPlaying;




	/// <summary>
	/// Stays 0 until the first active frame, which runs initailization; reset to 0 when activate
	/// goes false, so the next activation runs it again.
	/// </summary>
	int iniCounter;

	/// <summary>
	/// Path currently animating the rig. It is null until switchCameraPath runs, and most per-frame
	/// code dereferences it.
	/// </summary>
	public CameraPathAnimator curCameraPath;
    /// <summary>
    /// Both flags are recomputed on each active frame by comparing local positions through V3Equal,
    /// so the rig counts as at a point within 0.01 units.
    /// </summary>
    public bool camParentAt_StartPoint;
	public bool camParentAt_EndPoint;

	/// <summary>
	/// Inspector mirrors of curCameraPath, refreshed in cameraPathPercentageAtZeroOrHundred;
	/// percentage is scaled to 0..100.
	/// </summary>
	public CameraPathAnimator.animationModes animationMode;
	public float percentage;
	public float speed;

	/// <summary>
	/// Taken from the path's CameraPathStartEnd component; switchCameraPath pins the path's first
	/// and last control points to these.
	/// </summary>
	public Transform startPoint;
	public Transform endPoint;



	/// <summary>
	/// Orbit camera system at the end of the current path; null while the rig itself is in control.
	/// </summary>
	public GameObject curCameraSystem;
	public Camera curCameraSystem_Camera;


	/// <summary>
	/// While true, the path end and the rig follow the orbit system each frame; the value is also
	/// copied into Data and NewSwiperRotation.
	/// </summary>
	public bool attachingSwiperCamToOrbitCam;
	/// <summary>
	/// True only while the rig rests at a path end; Update then writes the swiper camera's live
	/// rotation into that end's orientation.
	/// </summary>
	public bool ableToSwipe;


	/* Side Path */
	public CameraPathAnimator side_CameraPath;
	
	/// <summary>
	/// Side-path mirrors of the main path's fields, filled by side_switchCameraPath and cleared by
	/// side_switchCameraPathToNull.
	/// </summary>
	public CameraPathAnimator.animationModes side_animationMode;
	public float side_percentage;
	
	public Transform side_startPoint;
	public Transform side_endPoint;
	
	public GameObject side_curCameraSystem;
	public Camera side_curCameraSystem_Camera;

	public bool side_attachingSwiperCamToOrbitCam;


	/// <summary>
	/// Zeroed by cameraPathPlay, side_CameraPathPlay, change2CameraPaths and the once-at-end
	/// branch.
	/// </summary>
	public int counterStart;
	public int side_counterStart;
	public int counterEnd;
	public int side_counterEnd;
	
	/// <summary>
	/// 0 until the first frame on which activate and Data.CameraSystemsAreReady both hold; moving
	/// it to 1 runs cameraPlay once, and deactivation resets it.
	/// </summary>
	public int counterReadyToStart;
	
	public int counter;
	public int counter2;
	public int counter3;



	/// <summary>
	/// Set by cameraPlay to whether the path was reversed when it started; with percentage above 97
	/// it triggers one switchToCamera.
	/// </summary>
	public bool endLeaving;
	public bool side_endLeaving;


	/// <summary>
	/// Paths 1–14 are registered in Awake; Level1 initialization and change2CameraPaths enable or
	/// disable paths 1 to 6 directly.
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
	public CameraPathAnimator cameraPath14;



	/// <summary>
	/// The animated rig. Child index 1 must carry DroneSoundBehavior, and its first child Camera
	/// becomes swiperCamera.
	/// </summary>
	public GameObject cameraParentForSwiper;

	/* For Dummy and Debug Purpose */
	public Vector3 camParentPos;
	/// <summary>
	/// Debug copies of local transforms; only the position copies are compared, in Update.
	/// </summary>
	public Vector3 startPointPos;
	public Vector3 endPointPos;
	
	public Vector3 camParentRot;
	public Vector3 startPointRot;
	public Vector3 endPointRot;


	/// <summary>
	/// A path being switched away from animates this object instead of the rig.
	/// </summary>
	public GameObject dummyCamera;

	/// <summary>
	/// Last control point of the current path, cached so attachSwiperCameraToOrbitCamera can move
	/// the rig onto it.
	/// </summary>
	public CameraPathControlPoint ctrlPoint;
	public CameraPathControlPoint side_ctrlPoint;

	/// <summary>
	/// Cached from the current path. orientationQuantity - 1 is used as the index of both the last
	/// orientation and the last control point.
	/// </summary>
	CameraPathOrientationList orientationList;
	CameraPathOrientationList side_orientationList;

	/// <summary>
	/// Set by switchCameraSystem or switchBackCameraSystem; backToStartPoint uses it to reset the
	/// orbit view.
	/// </summary>
	SmoothOrbitCam smoothOrbitCamScript;

	Camera swiperCamera;

	NewSwiperRotation swiperRotationScript;



	Vector3 tempVector3;
	
	
	/// <summary>
	/// Point counts of the cached orientation lists; paths are assumed to have at least one point.
	/// </summary>
	int orientationQuantity;
	int side_orientationQuantity;
	
	/// <summary>
	/// Searched for "360View", "DefaultView" or "OtherView1" in setStartEndPointsRanges.
	/// </summary>
	string startPointName;
	string side_startPointName;
	
	string endPointName;
	string side_endPointName;

	/// <summary>
	/// One-shot guard for leaving otherView1 in cameraSystemActiveChanged.
	/// </summary>
	public int counterA;
	public int leavingCounter;
	/// <summary>
	/// Guards for the four arrival cases in cameraPathPercentageAtZeroOrHundred; each firing case
	/// zeroes the other three so a later arrival fires again.
	/// </summary>
	int startCounter1;
	int startCounter2;
	int endCounter1;
	int endCounter2;

    /// <summary>
    /// True while the orbit system's otherView1 reports backToOtherView without changed; the
    /// reverse-at-start case then shuts the orbit system down.
    /// </summary>
    public bool camHasNotLeftOtherView1;
	
	void Awake(){
        if (!activate)
        {
            cameraParentForSwiper.SetActive(false);
        }
        // A fresh table on every Awake, so paths registered by an earlier instance are dropped.
        Data.CameraPaths = new System.Collections.Hashtable();
        Data.CameraPaths.Clear();
        // Keys are transform names, and Hashtable.Add throws on a duplicate key, so two assigned
        // paths with the same name stop Awake at the second.
        if (cameraPath1 != null)
        {
            Data.CameraPaths.Add(cameraPath1.transform.name, cameraPath1);
        }
        if (cameraPath2 != null)
        {
            Data.CameraPaths.Add(cameraPath2.transform.name, cameraPath2);
        }
        if (cameraPath3 != null)
        {
            Data.CameraPaths.Add(cameraPath3.transform.name, cameraPath3);
        }
        if (cameraPath4 != null)
        {
            Data.CameraPaths.Add(cameraPath4.transform.name, cameraPath4);
        }
        if (cameraPath5 != null)
        {
            Data.CameraPaths.Add(cameraPath5.transform.name, cameraPath5);
        }
        if (cameraPath6 != null)
        {
            Data.CameraPaths.Add(cameraPath6.transform.name, cameraPath6);
        }
        if (cameraPath7 != null)
        {
            Data.CameraPaths.Add(cameraPath7.transform.name, cameraPath7);
        }
        if (cameraPath8 != null)
        {
            Data.CameraPaths.Add(cameraPath8.transform.name, cameraPath8);
        }
        if (cameraPath9 != null)
        {
            Data.CameraPaths.Add(cameraPath9.transform.name, cameraPath9);
        }
        if (cameraPath10 != null)
        {
            Data.CameraPaths.Add(cameraPath10.transform.name, cameraPath10);
        }
        if (cameraPath11 != null)
        {
            Data.CameraPaths.Add(cameraPath11.transform.name, cameraPath11);
        }
        if (cameraPath12 != null)
        {
            Data.CameraPaths.Add(cameraPath12.transform.name, cameraPath12);
        }
        if (cameraPath13 != null)
        {
            Data.CameraPaths.Add(cameraPath13.transform.name, cameraPath13);
        }
        if (cameraPath14 != null)
        {
            Data.CameraPaths.Add(cameraPath14.transform.name, cameraPath14);
        }
        // Publishes the rig so other scripts can reach it through Data.
        Data.swiperCamera = cameraParentForSwiper;
	}
	
	void Update () {

		// Published every frame, even when inactive, so Data always reflects this script's latest
		// state.
		Data.attachingSwiperCameraToOrbitCam = attachingSwiperCamToOrbitCam;

		if(attachingSwiperCamToOrbitCam){
			Data.currentCamSys = curCameraSystem;
		}
		else{
			Data.currentCamSys = null;
		}

		Data.curCameraPath = curCameraPath;
        if (activate)
        {
            // On the first active frame the rig is shown, its drone sound set loud, and the
            // scene's starting path chosen.
            if (activate && iniCounter == 0)
            {
                iniCounter++;
                if (iniCounter == 1)
                {
                    cameraParentForSwiper.SetActive(true);
                    cameraParentForSwiper.transform.GetChild(1).GetComponent<DroneSoundBehavior>().loud = true;
                    initailization();
                }
            }

            // The start and end points are compared in local space against the rig's local
            // position; both must share a parent frame for this to be meaningful.
            if (cameraParentForSwiper != null && cameraParentForSwiper.activeInHierarchy)
            {
                camParentPos = cameraParentForSwiper.transform.localPosition;
                camParentRot = cameraParentForSwiper.transform.localEulerAngles;

                startPointPos = startPoint.transform.localPosition;
                startPointRot = startPoint.transform.localEulerAngles;

                endPointPos = endPoint.transform.localPosition;
                endPointRot = endPoint.transform.localEulerAngles;

                if (V3Equal(camParentPos, startPointPos))
                {
                    camParentAt_StartPoint = true;
                }
                else
                {
                    camParentAt_StartPoint = false;
                }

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

        // At the start in once mode the first orientation is overwritten, and at the end in
        // reverse mode the last, so the path's orientation at that end matches the current view.
        if (ableToSwipe)
        {
            if (camParentAt_StartPoint && curCameraPath.animationMode == CameraPathAnimator.animationModes.once)
            {
                orientationList[0].rotation = swiperCamera.transform.rotation;
            }

            if (camParentAt_EndPoint && curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
            {
                orientationList[orientationQuantity - 1].rotation = swiperCamera.transform.rotation;
            }
        }

		// Plays the current path once per activation, after the camera systems report ready.
		if(activate && Data.CameraSystemsAreReady && counterReadyToStart == 0){
			counterReadyToStart++;
			
			if(counterReadyToStart == 1){
				cameraPlay();
			}
			else if (counterReadyToStart == 10){
				counterReadyToStart = 2;
			}
		}
		
		// Order matters: cameraSystemActiveChanged may null curCameraSystem first, and
		// threeOtherViewsConnectionChange last reads attachingSwiperCamToOrbitCam as this frame's
		// checks left it.
		if(activate && Data.CameraSystemsAreReady){

			cameraSystemActiveChanged();
			
			cameraPathPercentageAtZeroOrHundred();

            side_CameraPathPercentageAtZeroOrHundred();

			threeOtherViewsConnectionChange();

            Data.curCamPathIsPlaying = curCamPathIsPlaying = curCameraPath.isPlaying;
		}
		else if (!activate && Data.CameraSystemsAreReady){
			iniCounter = 0;
			counterReadyToStart = 0;
		}
		
	}
	


	
	
	/// <summary>
	/// Starts detached. Only scene "Level1" picks a path here, keyed on
	/// Data.pocketWatch_rollerSolved; in other scenes curCameraPath is left as it was.
	/// </summary>
	void initailization(){

		attachingSwiperCamToOrbitCam = false;

        if (Data.curScene.Equals("Level1"))
        {
            if (!Data.pocketWatch_rollerSolved)
            {
				switchCameraPath(cameraPath1);
			}
			else
			{
				switchCameraPath(cameraPath2);
				
				cameraPath1.gameObject.SetActive(false);
				cameraPath3.gameObject.SetActive(false);
				cameraPath4.gameObject.SetActive(false);
				cameraPath5.gameObject.SetActive(false);
				cameraPath6.gameObject.SetActive(false);
			}
		}



		// Caches the rig's camera and rotation script; later calls such as
		// threeOtherViewsConnectionChange and setSwiperRotMinMax depend on these.
		swiperCamera = cameraParentForSwiper.GetComponentInChildren<Camera>();

		swiperRotationScript = cameraParentForSwiper.GetComponent<NewSwiperRotation>();


    }
	
	
	/// <summary>
	/// Runs every ready frame and only acts while attached, which requires curCameraSystem to be
	/// non-null.
	/// </summary>
	void threeOtherViewsConnectionChange(){

		swiperRotationScript.attachingSwiperCamToOrbitCam = attachingSwiperCamToOrbitCam;

		if(attachingSwiperCamToOrbitCam){
			
			attachPathEndToOrbitCamera();

			// Runs after the path end is moved, so the rig snaps to the updated control point.
			attachSwiperCameraToOrbitCamera();
            
            if (side_CameraPath != null)
            {
				attachPathEndToOrbitCameraForSide(side_CameraPath);
			}
		}
	}
	
	
	/// <summary>
	/// Reads the backToOtherView and changed flags of otherView1's SmoothOrbitViewchanger2. Both
	/// true: shut the orbit system down once. backToOtherView only: mark the view as not left.
	/// Neither: clear that mark. Changed only: no change.
	/// </summary>
	void cameraSystemActiveChanged(){

        if (curCameraSystem != null)
        {
            if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1 != null
                && curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().backToOtherView
                && curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed)
            {
                
                counterA++;
                
                if (counterA == 1)
                {
					// Clears changed, deactivates the orbit system and drops it, so later checks
					// this frame see no camera system.
					curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed = false;

					curCameraSystem.GetComponent<SmoothOrbitCam>().setOnlyOnce2Zero();
					
					curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
					curCameraSystem = null;
					curCameraSystem_Camera = null;
					attachingSwiperCamToOrbitCam = false;
					
					return;
				}
				else if (counterA > 10){
					counterA = 2;
				}

			} else if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1 != null
				&& curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().backToOtherView
				&& !curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed)
			{
                
				camHasNotLeftOtherView1 = true;

				counterA = 0;

				return;

			} else if (curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1 != null
				&& !curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().backToOtherView
				&& !curCameraSystem.GetComponent<SmoothOrbitCam>().otherView1.GetComponent<SmoothOrbitViewchanger2>().changed){
                
				camHasNotLeftOtherView1 = false;

				counterA = 0;

				return;
			}

        }

    }
	
	
	void cameraPathPercentageAtZeroOrHundred(){

        if (curCameraPath != null)
        {
            // Animator percentage 0..1 becomes 0..100; e.g. 0.5 gives 50, which takes the final
            // else branch and disables swiping.
            percentage = curCameraPath.percentage * 100;

            // With a speed list, the speed at the current position is read; otherwise the
            // animator's constant pathSpeed is used.
            if (curCameraPath.cameraPath.speedList.listEnabled)
            {
                speed = curCameraPath.cameraPath.GetPathSpeed(curCameraPath.percentage);
            }
            else
            {
                speed = curCameraPath.GetComponent<CameraPathAnimator>().pathSpeed;
            }

            animationMode = curCameraPath.animationMode;


			// Exact comparisons: only frames where the animator reports exactly 0 or 1 count as
			// arrival at an end.
			if (percentage == 0)
			{
				/* Reverse */
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse && camParentAt_StartPoint && startCounter1 == 0)
				{
                    // Arriving back at the start while otherView1 was never left deactivates and
                    // drops the orbit system here.
                    if (camHasNotLeftOtherView1)
                    {
                        if (curCameraSystem != null)
                        {
							curCameraSystem.GetComponent<SmoothOrbitCam>().setOnlyOnce2Zero();
							curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
                        }
						curCameraSystem = null;
						curCameraSystem_Camera = null;
                    }

					startCounter1++;
					
					if (startCounter1 == 1)
					{

						ableToSwipe = true;

						endLeaving = false;
						leavingCounter = 0;
						
						// percentage is 0 here, so only the start-point name rules apply.
						setStartEndPointsRanges(percentage);


						cameraParentForSwiper.transform.GetChild(1).GetComponent<DroneSoundBehavior>().loud = false;
						
						// backToStartPoint runs before switchToCamera; both branch on isReversed,
						// and Stop and Reverse run after them.
						backToStartPoint(curCameraPath.name);

						switchToCamera(curCameraPath.name);
						
						/* Important Control for Pause and Reverse */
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
				/* Once */
				else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once && camParentAt_StartPoint && startCounter2 == 0)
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
			else if (percentage == 100)
			{

				/* Once, let it Pause for a while */
				if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once && camParentAt_EndPoint && endCounter1 == 0)
				{

					endCounter1++;
					
					if (endCounter1 == 1)
					{

						// Swiping stays enabled at the end only when whichCameraSystem is exactly
						// "N/A"; any other value hands control to the orbit system.
						if (curCameraPath.GetComponent<CameraPathStartEnd>().whichCameraSystem.Equals("N/A")){
							ableToSwipe = true;
						}else{
							ableToSwipe = false;
						}
						
						cameraParentForSwiper.transform.GetChild(1).GetComponent<DroneSoundBehavior>().loud = false;
						
						counterStart = 0;
						
						/* For 360 View Image and Default View */
						setStartEndPointsRanges(percentage);
						// Called before Reverse, so switchToCamera still sees the forward
						// direction and attaches the rig to the orbit system.
						switchToCamera(curCameraPath.name);
						
						/* Important Control for Pause and Reverse */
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
				/* Reverse */
				else if (curCameraPath.animationMode == CameraPathAnimator.animationModes.reverse && camParentAt_EndPoint && endCounter2 == 0)
				{
					endCounter2++;
					
					if (endCounter2 == 1)
					{

						if (curCameraPath.GetComponent<CameraPathStartEnd>().whichCameraSystem.Equals("N/A")){
							ableToSwipe = true;
						}else{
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
            } else
            {
				// Anywhere strictly between the ends, swiping is off.
				ableToSwipe = false;
            }

			// Fires once per reset of leavingCounter, which the reverse-at-start case clears; e.g.
			// reaching 98% on a path started reversed calls switchToCamera once.
			if (percentage > 97 && endLeaving && leavingCounter == 0)
			{
				
				leavingCounter++;
				
				if (leavingCounter == 1)
				{
					switchToCamera(curCameraPath.name);
				}
				else if (leavingCounter > 10)
				{
					leavingCounter = 2;
				}
			}
		}
    }

    /// <summary>
    /// Side path checks have no one-shot guards and repeat on every frame spent at an end.
    /// backToStartPoint and switchToCamera act only when the side path's name equals
    /// curCameraPath's name.
    /// </summary>
    void side_CameraPathPercentageAtZeroOrHundred()
    {

        if (side_CameraPath != null)
        {
            side_percentage = side_CameraPath.percentage * 100;

            side_animationMode = side_CameraPath.animationMode;

            /* Reverse */
            if (side_percentage == 0)
            {
                if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.reverse)
                {
                    backToStartPoint(side_CameraPath.name);

                    side_CameraPath.Stop();
                    side_CameraPath.Reverse();
                }
				
            }
            /* Once */
            else if (side_percentage == 100)
            {
                /* Pause, wait for camParentForSwiper to wait for mouse input and change to reverse */
                if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.once)
                {
                    switchToCamera(side_CameraPath.name);

                    side_CameraPath.Pause();
                    side_CameraPath.Reverse();
                }
				else if (side_CameraPath.animationMode == CameraPathAnimator.animationModes.reverse && side_endLeaving)
				{
					switchToCamera(side_CameraPath.name);
				}

			}

        }

    }

    /// <summary>
    /// Squared distance under 0.0001 means a distance under 0.01; e.g. (0,0,0) and (0.005,0.005,0)
    /// give 0.00005, which counts as equal.
    /// </summary>
    public bool V3Equal(Vector3 a, Vector3 b){
		return Vector3.SqrMagnitude(a - b) < 0.0001;
	}

    /// <summary>
    /// First call: binds the rig and pins both path ends to the start and end points. Another path:
    /// the old one animates dummyCamera, the new start is pinned, and the end is pinned only in
    /// once mode. The same path again: no change.
    /// </summary>
    public void switchCameraPath(CameraPathAnimator nextCameraPathAnimator){

        if (curCameraPath == null){

            curCameraPath = nextCameraPathAnimator;
            curCameraPath.animationObject = cameraParentForSwiper.transform;

            startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
			startPointName = startPoint.name;
            endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
			endPointName = endPoint.name;
            
			orientationList = curCameraPath.cameraPath.orientationList;
			orientationQuantity = orientationList.numberOfPoints;
			
            // World positions are written into localPosition; the two match only if the path's
            // frame is the world frame.
            curCameraPath.cameraPath.GetPoint(0).localPosition = startPoint.transform.position;
            curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position;
            orientationList[0].rotation = startPoint.transform.rotation;
            orientationList[orientationQuantity-1].rotation = endPoint.transform.rotation;


        } else if(curCameraPath != null && curCameraPath != nextCameraPathAnimator){

            curCameraPath.animationObject = dummyCamera.transform; // This will ensure that the last CameraSystems will be back to default rotation


            curCameraPath = nextCameraPathAnimator;
            curCameraPath.animationObject = cameraParentForSwiper.transform;

			startPoint = curCameraPath.GetComponent<CameraPathStartEnd>().StartPoint;
			startPointName = startPoint.name;
			endPoint = curCameraPath.GetComponent<CameraPathStartEnd>().EndPoint;
			endPointName = endPoint.name;
			
			orientationList = curCameraPath.cameraPath.orientationList;
			orientationQuantity = orientationList.numberOfPoints;

			
			curCameraPath.cameraPath.GetPoint(0).localPosition = startPoint.transform.position;
			orientationList[0].rotation = startPoint.transform.rotation;



			if (curCameraPath.animationMode == CameraPathAnimator.animationModes.once)
			{
				curCameraPath.cameraPath.GetPoint(orientationQuantity - 1).localPosition = endPoint.transform.position; // This will give illusion that there's only very least movement from last camPath to new camPath
				orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
			}
		}

	}
	
	/// <summary>
	/// Only the side path's start is pinned; its end keeps its previous position, and its animated
	/// object is not changed here.
	/// </summary>
	void side_switchCameraPath(CameraPathAnimator side_CameraPathAnimator){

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

    /// <summary>
    /// After this, side-path checks in Update and threeOtherViewsConnectionChange are skipped.
    /// </summary>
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
	/// Both branches play; the branch only records in endLeaving whether the path was reversed when
	/// started.
	/// </summary>
	void cameraPlay(){
        if (!curCameraPath.isReversed)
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

	void side_cameraPlay(){
		
		if (!side_CameraPath.isReversed)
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
	
	/// <summary>
	/// CameraSystem is read from the path object itself, while the camera is read with
	/// GetComponentInChildren, which also searches the object itself.
	/// </summary>
	public void switchCameraSystem(){

		curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
		curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;

		if(curCameraSystem != null){
			smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam>();
		}else if(curCameraSystem == null){
			smoothOrbitCamScript = null;
		}
	}
	
	void side_switchCameraSystem(){
		
		side_curCameraSystem = side_CameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
		side_curCameraSystem_Camera = side_CameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
	}
    	
	/// <summary>
	/// Same result as switchCameraSystem, with the camera read last.
	/// </summary>
	void switchBackCameraSystem(){

		curCameraSystem = curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem;
		
		if(curCameraSystem != null){
			smoothOrbitCamScript = curCameraSystem.GetComponent<SmoothOrbitCam>();
		}else if(curCameraSystem == null){
			smoothOrbitCamScript = null;
		}
		
		curCameraSystem_Camera = curCameraPath.GetComponentInChildren<CameraPathStartEnd>().CameraSystem_Camera;
		
	}
	
	/// <summary>
	/// Start names are checked only at 0 and end names only at 100. "360View" allows pitch -20..20
	/// (mouse -40..20) and yaw ±3600, and it is tested first. When no name matches, the ranges keep
	/// their earlier values.
	/// </summary>
	void setStartEndPointsRanges(float percentage){

        /* Problem: If not set at Zero, the values will perpetuate to next cameraSystem that uses existing rotation ranges */
				
		
		if(startPointName.Contains("360View") && percentage == 0){
			setSwiperRotMinMax(-20, 20, -3600, 3600);
			setSwiperRotMinMax_Mouse(-40, 20, -3600, 3600);
		}else if(startPointName.Contains("DefaultView") && percentage == 0){
			setSwiperRotMinMax(0, 0, 0, 0);
			setSwiperRotMinMax_Mouse(0, 0, 0, 0);
		}
		
		if(endPointName.Contains("360View") && percentage == 100){
			setSwiperRotMinMax(-20, 20, -3600, 3600);
			setSwiperRotMinMax_Mouse(-40, 20, -3600, 3600);
		}else if(endPointName.Contains("OtherView1") && percentage == 100){
			setSwiperRotMinMax(0, 0, 0, 0);
			setSwiperRotMinMax_Mouse(0, 0, 0, 0);
		}
		


	}
	
	/// <summary>
	/// Writes NewSwiperRotation's pitch (X) and yaw (Y) limits; the _Mouse variant sets the
	/// separate mouse limits.
	/// </summary>
	void setSwiperRotMinMax(float minX, float maxX, float minY, float maxY){
		swiperRotationScript.MinRotX = minX;
		swiperRotationScript.MaxRotX = maxX;
		
		swiperRotationScript.MinRotY = minY;
		swiperRotationScript.MaxRotY = maxY;
	}
	
	void setSwiperRotMinMax_Mouse(float minX, float maxX, float minY, float maxY){
		swiperRotationScript.MinRotX_Mouse = minX;
		swiperRotationScript.MaxRotX_Mouse = maxX;
		
		swiperRotationScript.MinRotY_Mouse = minY;
		swiperRotationScript.MaxRotY_Mouse = maxY;
	}
	
	/// <summary>
	/// Moves the current path's last control point and orientation onto the orbit system's world
	/// transform.
	/// </summary>
	void attachPathEndToOrbitCamera(){
			
			ctrlPoint = curCameraPath.cameraPath.GetPoint(orientationQuantity-1);
			orientationList = curCameraPath.cameraPath.orientationList;
			
			ctrlPoint.localPosition = curCameraSystem.transform.position;
			orientationList[orientationQuantity-1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
		
	}


	/// <summary>
	/// Uses the side path's point count but the main orbit system's transform, so both path ends
	/// meet at the same camera.
	/// </summary>
	void attachPathEndToOrbitCameraForSide(CameraPathAnimator side_cameraPathAnimator){
		
		side_ctrlPoint = side_cameraPathAnimator.cameraPath.GetPoint(side_orientationQuantity-1);
		side_orientationList = side_cameraPathAnimator.cameraPath.orientationList;
		
		side_ctrlPoint.localPosition = curCameraSystem.transform.position;
		side_orientationList[side_orientationQuantity-1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
	}


	/// <summary>
	/// Uses orientationQuantity from the current path, whichever path is passed in.
	/// </summary>
	void attachPathEndToOrbitCamera(CameraPathAnimator cpa){
		ctrlPoint = cpa.cameraPath.GetPoint(orientationQuantity-1);
		orientationList = cpa.cameraPath.orientationList;
		
		ctrlPoint.localPosition = curCameraSystem.transform.position;
		orientationList[orientationQuantity-1].rotation.eulerAngles = curCameraSystem.transform.rotation.eulerAngles;
	}
    
	/// <summary>
	/// Only while the swiper camera is disabled does the rig snap onto the path end each frame.
	/// </summary>
	void attachSwiperCameraToOrbitCamera(){
        if (!swiperCamera.enabled)
        {
            cameraParentForSwiper.transform.position = ctrlPoint.localPosition;
            cameraParentForSwiper.transform.rotation = orientationList[orientationQuantity-1].rotation;
		}
	}

	/// <summary>
	/// Folds each Euler angle into -180..180 (350 becomes -10, 30 stays 30, exactly 180 becomes 0).
	/// It then moves the camera's local rotation onto the rig, e.g. rig yaw 90 with camera yaw 350
	/// gives 80, and stores the result in orientation i.
	/// </summary>
	void swipeCameraRotationChanged(int i){
		
		float x = 0;
		float y = 0;
		float z = 0;
		
		tempVector3 = swiperCamera.transform.localRotation.eulerAngles;
		
		
		if(tempVector3.x < 180){
			x = tempVector3.x;
		}else if (tempVector3.x > 180){
			x = tempVector3.x - 360;
		}
		
		if(tempVector3.y < 180){
			y = tempVector3.y;
		}else if (tempVector3.y > 180){
			y = tempVector3.y - 360;
		}
		
		if(tempVector3.z < 180){
			z = tempVector3.z;
		}else if (tempVector3.z > 180){
			z = tempVector3.z - 360;
		}
		
		swiperCamera.transform.localRotation = Quaternion.identity;

		tempVector3 = new Vector3(x, y, z);
		
		Vector3 eulerRot = new Vector3(cameraParentForSwiper.transform.localRotation.eulerAngles.x + x, 
		                       cameraParentForSwiper.transform.localRotation.eulerAngles.y + y, 
		                       cameraParentForSwiper.transform.localRotation.eulerAngles.z + z);

		Quaternion tartgetQuaternion = Quaternion.Euler(eulerRot.x, eulerRot.y, eulerRot.z);

		orientationList[i].rotation = cameraParentForSwiper.transform.localRotation = tartgetQuaternion;

	}

	/// <summary>
	/// Puts the rig and the first orientation back to the start point's world rotation, written as
	/// the rig's local rotation.
	/// </summary>
	void backToOriginalRotation(){
		CameraPathOrientation orient = orientationList[0];
		Quaternion startRot = startPoint.transform.rotation;
		
		cameraParentForSwiper.transform.localRotation = startRot;
		orient.rotation = startRot;
	}
	
	/// <summary>
	/// Acts only when the path has a CameraSystem and cpName is the current path's name. Forward:
	/// attach, swap audio to the orbit system and clear Data.transiting. Reversed: detach, give
	/// audio back to the rig and set Data.transiting.
	/// </summary>
	void switchToCamera(string cpName){

		if(curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem != null){
			
			if(curCameraPath.name.Equals(cpName)){
				
				if(!curCameraPath.isReversed){

					attachingSwiperCamToOrbitCam = true;
					
					if(curCameraSystem != null){
						cameraParentForSwiper.GetComponent<NewSwiperRotation>().setCameraAudioEnable(false);
						curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(true);
						curCameraSystem.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(true);

						Data.transiting = false;
                    }

				}else{
					
					attachingSwiperCamToOrbitCam = false;
					
					if(curCameraSystem != null){
						
						curCameraSystem.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(false);

						Data.transiting = true;

						/* Fix - 01 */cameraParentForSwiper.GetComponent<NewSwiperRotation>().setCameraAudioEnable(true);
					}
				}
			}
		}
		else if(curCameraPath.GetComponent<CameraPathStartEnd>().CameraSystem == null){
			
		}
		
	}
	
	/// <summary>
	/// Only for a reversed current path: resets the orbit view, then moves the path end, and the
	/// side path's end, back to their end points, undoing attachPathEndToOrbitCamera.
	/// </summary>
	void backToStartPoint(string cpName){

        if (curCameraPath.name.Equals(cpName) && curCameraPath.isReversed){
			/* Fix - 02 */if (smoothOrbitCamScript != null)
			{
				smoothOrbitCamScript.resetDefaultViewPosition(0);
			}

            orientationList[orientationQuantity - 1].rotation = endPoint.transform.rotation;
            ctrlPoint = curCameraPath.cameraPath.GetPoint(orientationQuantity - 1);
            ctrlPoint.localPosition = endPoint.transform.position;



			if (side_CameraPath != null)
			{
				side_ctrlPoint = side_CameraPath.cameraPath.GetPoint(side_orientationQuantity - 1);
				side_ctrlPoint.localPosition = side_endPoint.transform.position;
			}

		}



	}
	
	/// <summary>
	/// Local variables shadow the cached fields, so any path's end can be restored without changing
	/// the current path's cache.
	/// </summary>
	void attachEndPointToOrigPosition(CameraPathAnimator cpa){
		CameraPathOrientationList orientationList = cpa.cameraPath.orientationList;
		int orientationQuantity = orientationList.numberOfPoints;
		
		CameraPathControlPoint ctrlPt = cpa.cameraPath.GetPoint(orientationQuantity-1);
		
		orientationList[orientationQuantity-1].rotation = cpa.GetComponent<CameraPathStartEnd>().EndPoint.transform.rotation;
        ctrlPt.localPosition = cpa.GetComponent<CameraPathStartEnd>().EndPoint.transform.position;
	}

    /// <summary>
    /// switchCameraSystem reads curCameraPath, so it must run after switchCameraPath; cameraPlay
    /// records endLeaving from the new path's direction.
    /// </summary>
    public void cameraPathPlay(CameraPathAnimator cameraPathAnimator){

		counterStart = counterEnd = 0;
		
		switchCameraPath(cameraPathAnimator);
		cameraPlay();
		switchCameraSystem();
	}

	/// <summary>
	/// Plays without updating endLeaving.
	/// </summary>
	public void camPlay()
	{
		curCameraPath.Play();
	}

	/// <summary>
	/// Side counterpart of cameraPathPlay; the rig's own animation is left to the main path.
	/// </summary>
	public void side_CameraPathPlay(CameraPathAnimator cameraPathAnimator){
		
		side_counterStart = side_counterEnd = 0;
		
		side_switchCameraPath(cameraPathAnimator);
		side_cameraPlay();
		side_switchCameraSystem();
	}

	/// <summary>
	/// Promotes the side path to main, so side_CameraPath must be set. Side state is cleared only
	/// after switchCameraPath has read it, and the same paths are disabled as in Level1's solved
	/// setup.
	/// </summary>
	public void change2CameraPaths(){
		
		counterStart = counterEnd = 0;
		
		switchCameraPath(side_CameraPath);
		switchCameraSystem();
		side_switchCameraPathToNull();


		cameraPath1.gameObject.SetActive(false);
		cameraPath3.gameObject.SetActive(false);
		cameraPath4.gameObject.SetActive(false);
		cameraPath5.gameObject.SetActive(false);
		cameraPath6.gameObject.SetActive(false);
	}
	
    /// <summary>
    /// Applies the same shutdown as cameraSystemActiveChanged after a delay; curCameraSystem must
    /// still be non-null when the wait ends.
    /// </summary>
    IEnumerator waitSecondToDeActive(float second)
    {
        yield return new WaitForSeconds(second);

		curCameraSystem.GetComponent<SmoothOrbitCam>().setOnlyOnce2Zero();
		curCameraSystem.GetComponent<SmoothOrbitCam>().setActivate(false);
		curCameraSystem = null;
		curCameraSystem_Camera = null;
    }

}
