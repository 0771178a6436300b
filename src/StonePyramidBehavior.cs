/*
 * Runs a stone-pyramid room of five chained puzzles, and keeps their solved flags in the static
 * Data class. Awake and Start cache child transforms by name. Start then replays the saved flags
 * through the set* methods, which jump straight to each solved pose. While the orbit camera is
 * active and ready, Update gives each puzzle either a detect step or an action step. A detect step
 * sets the puzzle's Data flag and saves; an action step plays the camera move, sounds and delayed
 * animations once. Leaving starts with outOfTheRoom and ends by deactivating this object and
 * reactivating PyramidBehavior's camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Expects an AudioSource on the same object and children named eyeBall, leftRoller, rightRoller
/// and topTriangle. topTriangle must hold squareRock, roller, slider, triangle, empty and sq1 to
/// sq8. Any missing child leaves its field null, and the first access to it in Start or Update
/// throws.
/// </summary>
public class StonePyramidBehavior : MonoBehaviour {

	[HideInInspector]
	public AudioSource _audio;
	[HideInInspector]
	public int hasLeftCount = 2;
	[HideInInspector]
	public int enableCount = 2;

	//SmootOrbitCam
	bool activate = false;
	/// <summary>
	/// True from the frame the camera is sent to leave_OtherView until the handover block clears
	/// it.
	/// </summary>
	bool leaving = false;
	public SmoothOrbitCam smoothOrbitCam;
	/// <summary>
	/// Each CloserPoint's own collider state decides whether the puzzle pieces near it take clicks
	/// (see check_CloserPoint_ColliderEnableOrNot). The objects are switched on and off as the
	/// puzzles progress.
	/// </summary>
	public GameObject leave_OtherView, CloserPoint1, CloserPoint2, CloserPoint3, CloserPoint4;
	
	/// <summary>
	/// stoneCounter is 1 while one grid-stone touch is being handled, so a held touch moves a stone
	/// only once.
	/// </summary>
	[HideInInspector] public int activateCount = 0, stoneCounter = 0;
	/// <summary>
	/// Every counter here follows one pattern. A block increments it only from 0 and does its work
	/// when it reaches 1, so the work runs once until something sets the counter back to 0. The
	/// wrap from above 10 to 2 keeps the value from ever landing on 1 again.
	/// </summary>
	int CameraSystemReadyCounter = 0, EyeBallSolvedCounter1 = 0, EyeBallSolvedCounter2 = 0, JewelrySolvedCounter1 = 0, JewelrySolvedCounter2 = 0, 
		SliderSolvedCounter1 = 0, SliderSolvedCounter2 = 0, SliderSolvedCounter3 = 0, SliderSolvedCounter4 = 0, JiugonggeSolvedCounter1 = 0, JiugonggeSolvedCounter2 = 0, 
		MirrorKeyTakenCounter1 = 0, MirrorKeyTakenCounter2 = 0;
	
	//PyramidBehavior's trigger; setEyeBallSolved, setJewelrySolved, setSliderSolved, setJiugonggeSolved, setMirrorKeyTaken's parameter
	bool _setEyeBallSolved = false, _setJewelrySolved = false, _setSliderSolved = false, _setJiugonggeSolved = false, _setMirrorKeyTaken = false;
	
	//smoothOrbitCam->leave(), near(), eyeBallSolved(), squareRockSolved(), jiugonggeSolved(), mirrorKeyTaken() parameter
	public GameObject near_OtherView, eyeBallSolved_OtherView, squareRockSolved_OtherView, jiugonggeSolved_OtherView, mirrorKeyTaken_OtherView;
	/// <summary>
	/// Counts frames in which the leave view reports its end. The second such frame arms the
	/// handover.
	/// </summary>
	int leavingCounter = 0;

	/// <summary>
	/// Filled in Awake and Start by child name. sq1 to sq8 plus empty are the nine cells of the 3x3
	/// stone grid.
	/// </summary>
	Transform eyeBall, leftRoller, rightRoller, topTriangle, squareRock, triangle, mirrorKey, roller, slider, 
		sq1, sq2, sq3, sq4, empty, sq5, sq6, sq7, sq8;
	
	/// <summary>
	/// Plays the topTriangle_Up, Spin1, Spin2 and Down clips as the puzzles advance.
	/// </summary>
	Animation anim_topTriangle;

	/// <summary>
	/// Scans only direct children, plus one nested pass over topTriangle. mirrorKey sits one level
	/// deeper under triangle, so Start finds it once triangle is known.
	/// </summary>
	void Awake()
	{
		_audio = GetComponent<AudioSource>();

		foreach(Transform trans in transform)
		{
			switch(trans.name)
			{
			// The eye stays invisible and unclickable until its puzzle is solved; setEyeBallSolved
			// or action_EyeBallSolved shows it.
			case "eyeBall": eyeBall = trans; eyeBall.GetComponent<Collider>().enabled = eyeBall.GetComponent<Renderer>().enabled = false; break;
			case "leftRoller": leftRoller = trans; break;
			case "rightRoller": rightRoller = trans; break;
			case "topTriangle": 
				topTriangle = trans; 
				anim_topTriangle = topTriangle.GetComponent<Animation>(); 
				foreach(Transform transform2 in topTriangle)
				{
					switch(transform2.name)
					{
					case "squareRock": squareRock = transform2; break;
					case "roller": roller = transform2; break;
					case "slider": slider = transform2; break;
					case "sq1": sq1 = transform2; break;
					case "sq2": sq2 = transform2; break;
					case "sq3": sq3 = transform2; break;
					case "sq4": sq4 = transform2; break;
					case "empty": empty = transform2; break;
					case "sq5": sq5 = transform2; break;
					case "sq6": sq6 = transform2; break;
					case "sq7": sq7 = transform2; break;
					case "sq8": sq8 = transform2; break;
					case "triangle": triangle = transform2; break;
					}
				}
				break;
			}
		}
	}

	// Use this for initialization
	void Start () {
		
		// Runs after Awake has set triangle. The key is also registered in Data.removeableObjects
		// under its own name.
		foreach(Transform trans in triangle)
		{
			if(trans.name.Equals("mirrorKey"))
			{
				mirrorKey = trans;
				Data.removeableObjects.Add(mirrorKey.name, mirrorKey);
			}
		}
		
		//stonePos
		stonePos = new Vector3[,]{
			{
				new Vector3(0.1525119f, -0.2731843f, -0.2206877f),
				new Vector3(0.2171226f, -0.2731843f, -0.1088422f),
				new Vector3(0.2812564f, -0.2731843f, 0.002516121f)
			},
			{
				new Vector3(0.1527568f, -0.398684f, -0.2202604f),
				new Vector3(0.2160984f, -0.398684f, -0.1092991f),
				new Vector3(0.28088f, -0.398684f, 0.001664065f)
			},
			{
				new Vector3(0.1524942f, -0.5244085f, -0.2206877f),
				new Vector3(0.2171226f, -0.5242972f, -0.1088422f),
				new Vector3(0.2812564f, -0.5244085f, 0.002516121f)
			}
		};
		
		//stoneTransform
		stoneTransform = new Transform[,] 
		{
			{
				sq1,
				sq2,
				sq3
			},
			{
				sq4,
				empty,
				sq5
			},
			{
				sq6,
				sq7,
				sq8
			}
		};
		
		//initialize objects' attribute
		squareRock.localEulerAngles = new Vector3(squareRock.localEulerAngles.x, squareRock.localEulerAngles.y, 45);
		// With the 45-degree tilt on squareRock above, these are the unsolved poses: the rollers
		// start at values 2 and 5, and the eye puzzle needs both at 1.
		leftRoller.GetComponent<RotateLikeLocker>().setValue(leftRoller.name, 2);
		rightRoller.GetComponent<RotateLikeLocker>().setValue(rightRoller.name, 5);
		// Each set* call does nothing for a false flag. For a true flag it snaps to the solved
		// pose without camera moves and marks its _set field, so Update's action step does not
		// replay that puzzle. Each later call leaves its puzzle's final clip playing.
		setEyeBallSolved(Data.stonePyramid_EyeBallSolved);
		setJewelrySolved(Data.stonePyramid_JewelrySolved);
		setSliderSolved(Data.stonePyramid_SliderSolved);
		setJiugonggeSolved(Data.stonePyramid_JiugonggeSolved);
		setMirrorKeyTaken(Data.stonePyramid_MirrorKeyTaken);
	}
	
	// Update is called once per frame
	void Update () {

		// Read fresh each frame; the delay coroutines test this value once, before they wait.
		activate = smoothOrbitCam.isActivate();
		// Runs even while the camera is inactive, so the object hides itself on the first frame
		// the camera systems report ready.
		checkIf_Behavior_IsReady();
		
		// Everything below runs only while this room's camera is active, all camera systems are
		// ready and preventFirstGo is set.
		if(activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
		{
			// Refreshed every frame, so piece colliders follow the CloserPoint colliders as the
			// camera moves in and out.
			check_CloserPoint_ColliderEnableOrNot();

			//near other view
			activateCount++;
			// On the first active frame the count is 1, and the near view is set up. It then
			// climbs 2 to 10, then 11 wraps to 2, so this block does not repeat while the count is
			// kept here.
			if(activateCount == 1)
			{
				CloserPoint1.SetActive(false);
				// CloserPoint4 stays off until the grid is solved. CloserPoint3 is on only between
				// the eye being solved and the grid being solved.
				CloserPoint2.SetActive(true);
				
				//jiugonggeSolved'closerpoint4 enable or not
				if(!Data.stonePyramid_JiugonggeSolved)
					CloserPoint4.SetActive(false);
				
				//eyeBallSolved'closerpoint3 enable or not
				if(Data.stonePyramid_EyeBallSolved && !Data.stonePyramid_JiugonggeSolved)
					CloserPoint3.SetActive(true);
				else
					CloserPoint3.SetActive(false);
				
				smoothOrbitCam.moveToCloserPoint(near_OtherView);
				
				// Entering the room puts the camera on its first layer with a maximum distance of
				// 70.
				smoothOrbitCam.cameraSystemState = Data.CameraSystemState.firstLayer;
				smoothOrbitCam.distanceMax = 70;
			}
			// Wrap keeps activateCount off 1 after the first frame.
			if(activateCount > 10)	activateCount = 2;
			
			
			//leave the room
			if(!Data.transiting && enableCount == 0)
			{
				// outOfTheRoom sets enableCount to 0. On the next frame that is not transiting it
				// becomes 1, the camera heads to the leave view, and leaving is set. At 1 the
				// branch is not entered again.
				enableCount++;
				if(enableCount == 1)
				{
					smoothOrbitCam.moveToCloserPoint(leave_OtherView);
					leaving = true;
				}
				if(enableCount > 10)	enableCount = 2;
			}
			
			#region
			// Needs two frames with isEnd true, so leavingCounter reaches 2 and the handover is
			// armed by setting hasLeftCount to 0.
			if(leaving && leave_OtherView.GetComponent<SmoothOrbitViewchanger>().isEnd)
			{
				leavingCounter++;
				if(leavingCounter == 2)
				{
					hasLeftCount = 0;
				}
			}
			#endregion
			
			if(!Data.transiting && hasLeftCount == 0)
			{
				// Runs once per leave. It fades the white screen, silences and deactivates this
				// camera and this object, then reactivates PyramidBehavior's camera and returns it
				// to its first layer. Deactivating the object stops its coroutines and Update and
				// triggers OnDisable.
				hasLeftCount++;
				if(hasLeftCount == 1)
				{
					leaving = false;
					leavingCounter = 0;
					Data.screenFadeInWhite.gameObject.SetActive(true);
					Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);
					
					smoothOrbitCam.setCamera_AudioEnable(false);
					smoothOrbitCam.setActivate(false);
					gameObject.SetActive(false);
					
					PyramidBehavior pyramidBehavior = FindObjectOfType<PyramidBehavior>();
					pyramidBehavior.smoothOrbitCam.setCamera_AudioEnable(true);
					pyramidBehavior.smoothOrbitCam.setActivate(true);
					pyramidBehavior.smoothOrbitCam.backToFirstLayer();
				}
				if(hasLeftCount > 10)	hasLeftCount = 2;
			}

			//setEyeBallSolved
			if(!Data.stonePyramid_EyeBallSolved && Data.pyramid_FourRollersSolved)
			{	
				detact_EyeBallSolvedOrNot();
			}
			else if(Data.stonePyramid_EyeBallSolved && Data.pyramid_FourRollersSolved && !_setEyeBallSolved)
			{
				action_EyeBallSolved();
			}

			//setJewelrySolved
			if(!Data.stonePyramid_JewelrySolved && Data.stonePyramid_EyeBallSolved)
			{
				detact_JewelrySolvedOrNot();
			}
			else if(Data.stonePyramid_JewelrySolved && Data.stonePyramid_EyeBallSolved && !_setJewelrySolved)
			{
				action_JewelrySolved();
			}

			//setSliderSolved
			if(!Data.stonePyramid_SliderSolved && Data.stonePyramid_JewelrySolved)
			{
				detact_SliderSolvedOrNot();
			}
			else if(Data.stonePyramid_SliderSolved && Data.stonePyramid_JewelrySolved && !_setSliderSolved)
			{
				action_SliderSolved();
			}

			//setJiugonggeSolved
			if(!Data.stonePyramid_JiugonggeSolved && Data.stonePyramid_SliderSolved)
			{
				detact_JiugonggeSolvedOrNot();
			}
			else if(Data.stonePyramid_JiugonggeSolved && Data.stonePyramid_SliderSolved && !_setJiugonggeSolved)
			{
				action_JiugonggeSolved();
			}

			//setMirrorKeyTaken
			if(!Data.stonePyramid_MirrorKeyTaken && Data.stonePyramid_JiugonggeSolved)
			{
				detact_MirrorKeyTakenOrNot();
			}
			else if(Data.stonePyramid_MirrorKeyTaken && Data.stonePyramid_JiugonggeSolved && !_setMirrorKeyTaken)
			{
				action_MirrorKeyTaken();
			}
			
			//dragging something
			if(smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0)
			{
				clickedNull++;
				if(clickedNull == 1)
				{
					leftRoller.GetComponent<DragRigidbody>().stopDragging();
					rightRoller.GetComponent<DragRigidbody>().stopDragging();
					roller.GetComponent<DragRigidbody>().stopDragging();
					
					clickedNotNull = 0;
				}
				if(clickedNull > 10)	clickedNull = 2;
			}
			else if(smoothOrbitCam.clickedTargetCloserPoint != null)
			{
				// Only these two points re-arm the stop; other targets leave clickedNull as it is.
				if(smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3"))
				{
					if(clickedNotNull == 0)
					{
						clickedNotNull++;
						if(clickedNotNull == 1)
						{
							clickedNull = 0;
						}
						if(clickedNotNull > 10)	clickedNotNull = 2;
					}
				}
			}
		}
	}
	
	#region
	#region set each puzzle
	/// <summary>
	/// The instant versions of the solved states, used from Start for saved progress. Each one
	/// matches the end pose its action step and coroutines reach with animation.
	/// </summary>
	void setEyeBallSolved(bool EyeBallSolved)
	{
		if(EyeBallSolved)
		{
			leftRoller.GetComponent<RotateLikeLocker>().setValue(leftRoller.name, 1);
			rightRoller.GetComponent<RotateLikeLocker>().setValue(rightRoller.name, 1);
			
			// Locks the rollers at their solved value and makes the eye visible but unclickable.
			eyeBall.GetComponent<Collider>().enabled = 
				rightRoller.GetComponent<Collider>().enabled = 
					leftRoller.GetComponent<Collider>().enabled = false;
						
			eyeBall.GetComponent<Renderer>().enabled = true;
			
			anim_topTriangle.Play("topTriangle_Up");
			CloserPoint3.SetActive(true);
			_setEyeBallSolved = true;
		}
	}
	void setJewelrySolved(bool JewelrySolved)
	{
		if(JewelrySolved)
		{
			// The rock is set to 0 degrees on z, matching the RotateLikeSmooth percent of 0 that
			// detection requires.
			squareRock.localEulerAngles = new Vector3(squareRock.localEulerAngles.x, squareRock.localEulerAngles.y, 0);
			squareRock.GetComponent<Collider>().enabled = false;
			squareRock.GetComponent<Animation>().Play("squareRock_Pressed");
			
			anim_topTriangle.Play("topTriangle_Spin1");
			_setJewelrySolved = true;
		}
	}
	void setSliderSolved(bool SliderSolved)
	{
		if(SliderSolved)
		{
			roller.GetComponent<RotateLikeLocker>().setValue(roller.name, 4);
			// The roller is set to value 4, and the slider is snapped to a fixed local height
			// inside the 58.7 to 60.7 percent window that detection accepts.
			slider.localPosition = new Vector3(slider.localPosition.x, -0.3399761f, slider.localPosition.z);
			
			// Kinematic bodies and disabled colliders stop any further dragging of the solved
			// pieces.
			roller.GetComponent<Rigidbody>().isKinematic = slider.GetComponent<Rigidbody>().isKinematic = true;
			roller.GetComponent<Collider>().enabled = slider.GetComponent<Collider>().enabled = false;
			
			anim_topTriangle.Play("topTriangle_Spin2");
			_setSliderSolved = true;
		}
	}
	void setJiugonggeSolved(bool JiugonggeSolved)
	{
		if(JiugonggeSolved)
		{
			triangle.GetComponent<Animation>().Play("triangle_Up");
			
			// The solved layout swaps the corners of the starting grid: sq1 with sq8, and sq3 with
			// sq6. Rebuilding the array keeps the name-based neighbour checks consistent with the
			// snapped positions below.
			stoneTransform = new Transform[,] 
			{
				{
					sq8,
					sq2,
					sq6
				},
				{
					sq4,
					empty,
					sq5
				},
				{
					sq3,
					sq7,
					sq1
				}
			};
			
			// Each cell's transform is moved to its fixed slot position, the same snapping
			// detact_JiugonggeSolvedOrNot does every frame.
			stoneTransform[0,0].localPosition = stonePos[0,0];stoneTransform[0,1].localPosition = stonePos[0,1];stoneTransform[0,2].localPosition = stonePos[0,2];
			stoneTransform[1,0].localPosition = stonePos[1,0];stoneTransform[1,1].localPosition = stonePos[1,1];stoneTransform[1,2].localPosition = stonePos[1,2];
			stoneTransform[2,0].localPosition = stonePos[2,0];stoneTransform[2,1].localPosition = stonePos[2,1];stoneTransform[2,2].localPosition = stonePos[2,2];
			
			CloserPoint3.SetActive(false);
			CloserPoint4.SetActive(true);
			
			// sq1 is disabled apart from the chained assignment; together the two statements turn
			// off all eight stones.
			sq1.GetComponent<Collider>().enabled = false;
			sq8.GetComponent<Collider>().enabled = sq7.GetComponent<Collider>().enabled = sq6.GetComponent<Collider>().enabled = sq5.GetComponent<Collider>().enabled = 
				sq4.GetComponent<Collider>().enabled = sq3.GetComponent<Collider>().enabled = sq2.GetComponent<Collider>().enabled = false;
				
			_setJiugonggeSolved = true;
		}
	}
	void setMirrorKeyTaken(bool MirrorKeyTaken)
	{
		if(MirrorKeyTaken)
		{
			mirrorKey.GetComponent<Renderer>().enabled = false;
			
			triangle.GetComponent<Animation>().Play("triangle_Down");
			anim_topTriangle.Play("topTriangle_Down");
			
			CloserPoint4.SetActive(false);
			_setMirrorKeyTaken = true;
		}
	}
	#endregion
	/// <summary>
	/// The first frame CameraSystemsAreReady is true, the object deactivates itself once. After
	/// that the counter stays at 1, so later activations are left alone.
	/// </summary>
	void checkIf_Behavior_IsReady()
	{
		if(Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
		{
			CameraSystemReadyCounter++;
			if(CameraSystemReadyCounter == 1)
			{
				gameObject.SetActive(false);
			}
			if(CameraSystemReadyCounter > 10)	CameraSystemReadyCounter = 2;
		}
	}
	/// <summary>
	/// A puzzle piece's collider is the inverse of its CloserPoint's collider, so pieces take
	/// clicks only while that point's own collider is off. Solved puzzles are skipped, which leaves
	/// their colliders as the set and action steps left them.
	/// </summary>
	void check_CloserPoint_ColliderEnableOrNot()
	{
		if((CloserPoint2 != null) && (!Data.stonePyramid_EyeBallSolved))
		{
			// While either roller is off value 1, the eye cannot be clicked and the rollers follow
			// CloserPoint2. With both at 1, only the eye follows CloserPoint2 and the roller
			// colliders keep their last state.
			if(leftRoller.GetComponent<RotateLikeLocker>().curValue != 1 || rightRoller.GetComponent<RotateLikeLocker>().curValue != 1)
			{
				eyeBall.GetComponent<Collider>().enabled = false;
				leftRoller.GetComponent<Collider>().enabled = rightRoller.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
			}
			else if(leftRoller.GetComponent<RotateLikeLocker>().curValue == 1 && rightRoller.GetComponent<RotateLikeLocker>().curValue == 1)
			{
				eyeBall.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
			}
		}
		
		// CloserPoint3 governs three puzzles in turn: the square rock, then the roller and slider,
		// then the stone grid.
		if((CloserPoint3 != null) && (!Data.stonePyramid_JewelrySolved))
		{
			squareRock.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
			
		}
		
		if((CloserPoint3 != null) && (!Data.stonePyramid_SliderSolved))
		{
			roller.GetComponent<Collider>().enabled = slider.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
		}

		if((CloserPoint3 != null) && (!Data.stonePyramid_JiugonggeSolved))
		{
			sq1.GetComponent<Collider>().enabled = sq8.GetComponent<Collider>().enabled = sq7.GetComponent<Collider>().enabled = sq6.GetComponent<Collider>().enabled = sq5.GetComponent<Collider>().enabled = 
				sq4.GetComponent<Collider>().enabled = sq3.GetComponent<Collider>().enabled = sq2.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
		}
		
		// CloserPoint4 governs only the key.
		if((CloserPoint4 != null) && (!Data.stonePyramid_MirrorKeyTaken))
		{
			mirrorKey.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
		}
	}
	#region
	/// <summary>
	/// EyeBallSolvedCounter1 serves both the press sound and the solve test. While a roller is held
	/// it is 1, so the solve test fails. On the release frame it is reset to 0, so solving can fire
	/// that same frame. It fires if both rollers read 1 and the eye has been hit.
	/// </summary>
	void detact_EyeBallSolvedOrNot()
	{
		//roller
		if((leftRoller.GetComponent<DragRigidbody>().pressing || rightRoller.GetComponent<DragRigidbody>().pressing) && EyeBallSolvedCounter1 == 0)
		{
			EyeBallSolvedCounter1++;
			if(EyeBallSolvedCounter1 == 1)
			{
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("rollerSound"));
			}
		}
		else if(!(leftRoller.GetComponent<DragRigidbody>().pressing || rightRoller.GetComponent<DragRigidbody>().pressing))
			EyeBallSolvedCounter1 = 0;
		
		//set Data.stonePyramid_EyeBallSolved
		if(leftRoller.GetComponent<RotateLikeLocker>().curValue == 1 && 
			rightRoller.GetComponent<RotateLikeLocker>().curValue == 1 && 
			eyeBall.GetComponent<CheckWasHit>().targetWasHit && 
			EyeBallSolvedCounter1 == 0)
		{
			EyeBallSolvedCounter1++;
			if(EyeBallSolvedCounter1 == 1)
			{
				Data.stonePyramid_EyeBallSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("stoneImpact2"));
				
				// An empty curFileName saves with the default call; otherwise it saves under the
				// current file name. Every detect step uses this pattern.
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			if(EyeBallSolvedCounter1 > 10)	EyeBallSolvedCounter1 = 2;
		}
	}
	/// <summary>
	/// Runs once per arming. It shows the eye, moves the camera, and raises topTriangle 1.2 seconds
	/// later. _setEyeBallSolved becomes true only in that coroutine; OnDisable re-arms this step if
	/// the object was deactivated first.
	/// </summary>
	void action_EyeBallSolved()
	{
		if(Data.stonePyramid_EyeBallSolved && EyeBallSolvedCounter2 == 0)
		{
			EyeBallSolvedCounter2++;
			if(EyeBallSolvedCounter2 == 1)
			{
				eyeBall.GetComponent<Collider>().enabled = 
					rightRoller.GetComponent<Collider>().enabled = 
						leftRoller.GetComponent<Collider>().enabled = false;
						
				eyeBall.GetComponent<Renderer>().enabled = true;

				smoothOrbitCam.moveToCloserPoint(eyeBallSolved_OtherView);
				StartCoroutine(waitSecondToUpTopTriangle(1.2f));
			}
			if(EyeBallSolvedCounter2 > 10)	EyeBallSolvedCounter2 = 2;
		}
	}
	#endregion
	#region
	/// <summary>
	/// Same counter sharing as the eye. The slide sound plays once per press of the rock. The
	/// puzzle counts as solved when RotateLikeSmooth reports percent exactly 0 on a frame when the
	/// rock is not held.
	/// </summary>
	void detact_JewelrySolvedOrNot()
	{
		//squareRock
		if(squareRock.GetComponent<DragRigidbody>().pressing && JewelrySolvedCounter1 == 0)
		{
			JewelrySolvedCounter1++;
			if(JewelrySolvedCounter1 == 1)
			{
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("stoneSlide"));
			}	
		}
		else if(!squareRock.GetComponent<DragRigidbody>().pressing)
			JewelrySolvedCounter1 = 0;
		
		//set Data.stonePyramid_JewelrySolved
		if(squareRock.GetComponent<RotateLikeSmooth>().percent == 0 && JewelrySolvedCounter1 == 0)
		{
			JewelrySolvedCounter1++;
			if(JewelrySolvedCounter1 == 1)
			{
				Data.stonePyramid_JewelrySolved = true;
				
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			if(JewelrySolvedCounter1 > 10)	JewelrySolvedCounter1 = 2;
		}
	}
	/// <summary>
	/// Sends the camera to the rock view and disables the rock collider. It then chains a 1 second
	/// press animation and a further 1 second Spin1.
	/// </summary>
	void action_JewelrySolved()
	{
		if(Data.stonePyramid_JewelrySolved && JewelrySolvedCounter2 == 0)
		{
			JewelrySolvedCounter2++;
			if(JewelrySolvedCounter2 == 1)
			{
				smoothOrbitCam.moveToCloserPoint(squareRockSolved_OtherView);
				squareRock.GetComponent<Collider>().enabled = false;
				StartCoroutine(waitSecondToPressSquareRock(1f));
			}
			if(JewelrySolvedCounter2 > 10)	JewelrySolvedCounter2 = 2;
		}
	}
	#endregion
	#region
	/// <summary>
	/// Roller and slider each have their own sound counter (3 and 4), so both sounds can play. The
	/// solve test uses a separate counter 1. It needs the roller at value 4 and the slider percent
	/// strictly between 58.7 and 60.7.
	/// </summary>
	void detact_SliderSolvedOrNot()
	{
		//roller
		if(roller.GetComponent<DragRigidbody>().pressing && SliderSolvedCounter3 == 0)
		{
			SliderSolvedCounter3++;
			if(SliderSolvedCounter3 == 1)
			{
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("rollerSound"));
			}	
		}
		else if(!roller.GetComponent<DragRigidbody>().pressing)
			SliderSolvedCounter3 = 0;
			
		//slider
		if(slider.GetComponent<DragRigidbody>().pressing && SliderSolvedCounter4 == 0)
		{
			SliderSolvedCounter4++;
			if(SliderSolvedCounter4 == 1)
			{
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("stoneSlide"));
			}
		}
		else if(!slider.GetComponent<DragRigidbody>().pressing)
			SliderSolvedCounter4 = 0;
		
		if(roller.GetComponent<RotateLikeLocker>().curValue == 4 && 
			slider.GetComponent<TranslateStartEnd>().percent > 58.7f && slider.GetComponent<TranslateStartEnd>().percent < 60.7f && 
			SliderSolvedCounter1 == 0)
		{
			SliderSolvedCounter1++;
			if(SliderSolvedCounter1 == 1)
			{
				Data.stonePyramid_SliderSolved = true;
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			if(SliderSolvedCounter1 > 10)	SliderSolvedCounter1 = 2;
		}
	}
	/// <summary>
	/// Freezes both pieces, reuses the square rock view for the camera, and plays Spin2 after 1
	/// second.
	/// </summary>
	void action_SliderSolved()
	{
		if(Data.stonePyramid_SliderSolved && SliderSolvedCounter2 == 0)
		{
			SliderSolvedCounter2++;
			if(SliderSolvedCounter2 == 1)
			{
				roller.GetComponent<Rigidbody>().isKinematic = slider.GetComponent<Rigidbody>().isKinematic = true;
				roller.GetComponent<Collider>().enabled = slider.GetComponent<Collider>().enabled = false;
				
				smoothOrbitCam.moveToCloserPoint(squareRockSolved_OtherView);
				StartCoroutine(waitSecondToAnimateSpin2(1f));
			}
			if(SliderSolvedCounter2 > 10)	SliderSolvedCounter2 = 2;
		}
	}
	#endregion
	#region
	//i for row and j for column
	//stoneTransform's (i,j) moving to stonePos's (i,j)
	//and change the stoneTransform's stonename
	Vector3[,] stonePos;
	//if click the stoneTransform(i,j), check that the stoneTransform's neighbor was empty or not, to swap 
	Transform[,] stoneTransform;
	/// <summary>
	/// clickedStone holds the stone whose touch is being handled until that touch ends. tempStone
	/// exists only for the duration of a swap.
	/// </summary>
	Transform clickedStone, tempStone;
	
	/// <summary>
	/// Dragging state for the stop-dragging logic in Update; see the comments there.
	/// </summary>
	int clickedNull = 0, clickedNotNull = 0;
	
	/// <summary>
	/// A cell only ever changes in swapStones, because the grid tracks cells by the name of the
	/// transform held in each slot. A touched stone moves only into an orthogonally adjacent
	/// "empty" cell. Solved means sq8, sq6, sq3 and sq1 sit in the four corners; the edge cells are
	/// not checked.
	/// </summary>
	void detact_JiugonggeSolvedOrNot()
	{
		#region move to others
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < 3; j++)
			{
				// Positions are snapped, not tweened, every frame, so a swap shows up as an
				// instant jump on the next pass.
				stoneTransform[i,j].localPosition = stonePos[i,j];	//constantly make stonePos tweens to stoneTransform
				//check clicked or not
				if(!stoneTransform[i,j].name.Equals("empty"))
				{
					// Only one stone is handled per touch. Once clickedStone is set this branch is
					// skipped until the else branch below clears it on release.
					if(clickedStone == null && stoneTransform[i,j].GetComponent<Touch_Rigidbody>().hasBeenTouched)
					{
						stoneCounter++;
						if(stoneCounter == 1)
						{
							clickedStone = stoneTransform[i,j];
							
							//check clicked stone have empty neighbor or not to move
							#region
							if(i == 0 && j == 0)
							{
								// Each case lists only the in-grid orthogonal neighbours. Example:
								// at the start empty is at [1,1]. Touching sq2 at [0,1] finds
								// [0,0] and [0,2] occupied and [1,1] empty. swapStones then puts
								// sq2 in the centre slot and empty at [0,1].
								if(stoneTransform[0,1].name.Equals("empty"))
								{
									swapStones(0, 1, i, j);
								}
								else if(stoneTransform[1,0].name.Equals("empty"))
								{
									swapStones(1, 0, i, j);
								}
							}
							else if(i == 0 && j == 1)
							{
								if(stoneTransform[0,0].name.Equals("empty"))
								{
									swapStones(0, 0, i, j);
								}
								else if(stoneTransform[0,2].name.Equals("empty"))
								{
									swapStones(0, 2, i, j);
								}
								else if(stoneTransform[1,1].name.Equals("empty"))
								{
									swapStones(1, 1, i, j);
								}
							}
							else if(i == 0 && j == 2)
							{
								if(stoneTransform[0,1].name.Equals("empty"))
								{
									swapStones(0, 1, i, j);
								}
								else if(stoneTransform[1,2].name.Equals("empty"))
								{
									swapStones(1, 2, i, j);
								}
							}
							else if(i == 1 && j == 0)
							{
								if(stoneTransform[0,0].name.Equals("empty"))
								{
									swapStones(0, 0, i, j);
								}
								else if(stoneTransform[1,1].name.Equals("empty"))
								{
									swapStones(1, 1, i, j);
								}
								else if(stoneTransform[2,0].name.Equals("empty"))
								{
									swapStones(2, 0, i, j);
								}
							}
							else if(i == 1 && j == 1)
							{
								// The centre has four neighbours and is checked up, left, down,
								// right; only one can be empty, so the order never changes the
								// result.
								if(stoneTransform[0,1].name.Equals("empty"))
								{
									swapStones(0, 1, i, j);
								}
								else if(stoneTransform[1,0].name.Equals("empty"))
								{
									swapStones(1, 0, i, j);
								}
								else if(stoneTransform[2,1].name.Equals("empty"))
								{
									swapStones(2, 1, i, j);
								}
								else if(stoneTransform[1,2].name.Equals("empty"))
								{
									swapStones(1, 2, i, j);
								}
							}
							else if(i == 1 && j == 2)
							{
								if(stoneTransform[0,2].name.Equals("empty"))
								{
									swapStones(0, 2, i, j);
								}
								else if(stoneTransform[1,1].name.Equals("empty"))
								{
									swapStones(1, 1, i, j);
								}
								else if(stoneTransform[2,2].name.Equals("empty"))
								{
									swapStones(2, 2, i, j);
								}
							}
							else if(i == 2 && j == 0)
							{
								if(stoneTransform[1,0].name.Equals("empty"))
								{
									swapStones(1, 0, i, j);
								}
								else if(stoneTransform[2,1].name.Equals("empty"))
								{
									swapStones(2, 1, i, j);
								}
							}
							else if(i == 2 && j == 1)
							{
								if(stoneTransform[2,0].name.Equals("empty"))
								{
									swapStones(2, 0, i, j);
								}
								else if(stoneTransform[1,1].name.Equals("empty"))
								{
									swapStones(1, 1, i, j);
								}
								else if(stoneTransform[2,2].name.Equals("empty"))
								{
									swapStones(2, 2, i, j);
								}
							}
							else if(i == 2 && j == 2)
							{
								if(stoneTransform[1,2].name.Equals("empty"))
								{
									swapStones(1, 2, i, j);
								}
								else if(stoneTransform[2,1].name.Equals("empty"))
								{
									swapStones(2, 1, i, j);
								}
							}
							#endregion
							// Returning right after a touch skips the rest of the grid and the
							// solve test for this frame. The snapped positions and the solve test
							// catch up on the next frame.
							return;
						}
						if(stoneCounter > 10)	stoneCounter = 2;
					}
					else if(clickedStone != null && !clickedStone.GetComponent<Touch_Rigidbody>().hasBeenTouched)
					{
						stoneCounter = 0;
						clickedStone = null;
					}
				}
			}
		}
		#endregion
		
		//set Data.stonePyramid_JiugonggeSolved
		if(stoneTransform[0,0].name.Equals("sq8") && 
			stoneTransform[0,2].name.Equals("sq6") && 
				stoneTransform[2,0].name.Equals("sq3") && 
					stoneTransform[2,2].name.Equals("sq1") && 
						JiugonggeSolvedCounter1 == 0)
		{
			// Reached only on a frame with no new touch, once all four corners match.
			JiugonggeSolvedCounter1++;
			if(JiugonggeSolvedCounter1 == 1)
			{
				Data.stonePyramid_JiugonggeSolved = true;
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			if(JiugonggeSolvedCounter1 > 10)	JiugonggeSolvedCounter1 = 2;
		}
	}
	/// <summary>
	/// Disables CloserPoint3 and every stone collider, moves the camera to the grid view, and
	/// raises triangle with CloserPoint4 after 1 second.
	/// </summary>
	void action_JiugonggeSolved()
	{
		if(Data.stonePyramid_JiugonggeSolved && JiugonggeSolvedCounter2 == 0)
		{
			JiugonggeSolvedCounter2++;
			if(JiugonggeSolvedCounter2 == 1)
			{
				CloserPoint3.SetActive(false);
				sq1.GetComponent<Collider>().enabled = sq8.GetComponent<Collider>().enabled = sq7.GetComponent<Collider>().enabled = sq6.GetComponent<Collider>().enabled = sq5.GetComponent<Collider>().enabled = 
				sq4.GetComponent<Collider>().enabled = sq3.GetComponent<Collider>().enabled = sq2.GetComponent<Collider>().enabled = false;
				
				smoothOrbitCam.moveToCloserPoint(jiugonggeSolved_OtherView);
				StartCoroutine(waitSecondToUpTriangle(1f));
			}
			if(JiugonggeSolvedCounter2 > 10)	JiugonggeSolvedCounter2 = 2;
		}
	}
	/// <summary>
	/// Exchanges only the references in the array; the positions follow on the next snap pass.
	/// Arguments are the target cell first, then the clicked cell.
	/// </summary>
	void swapStones(int targetI, int targetJ, int i, int j)
	{
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("stoneImpact2"));
							
		tempStone = stoneTransform[targetI,targetJ];
		stoneTransform[targetI,targetJ] = stoneTransform[i,j];
		stoneTransform[i,j] = tempStone;
		tempStone = null;
	}
	#endregion
	#region
	/// <summary>
	/// Fires once when GrabIt_Rigidbody reports the key taken. It sets the flag, plays the grab
	/// sound and saves.
	/// </summary>
	void detact_MirrorKeyTakenOrNot()
	{
		//mirrorKey
		if(mirrorKey.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && MirrorKeyTakenCounter1 == 0)
		{
			MirrorKeyTakenCounter1++;
			if(MirrorKeyTakenCounter1 == 1)
			{
				Data.stonePyramid_MirrorKeyTaken = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			if(MirrorKeyTakenCounter1 > 10)	MirrorKeyTakenCounter1 = 2;
		}
	}
	/// <summary>
	/// Hides the key and CloserPoint4. After 3 seconds the camera returns to its first layer. Then
	/// 1.5 seconds later triangle lowers, and 1 second after that topTriangle lowers.
	/// </summary>
	void action_MirrorKeyTaken()
	{
		if(Data.stonePyramid_MirrorKeyTaken && MirrorKeyTakenCounter2 == 0)
		{
			MirrorKeyTakenCounter2++;
			if(MirrorKeyTakenCounter2 == 1)
			{
				mirrorKey.GetComponent<Renderer>().enabled = false;
				CloserPoint4.SetActive(false);
				
				StartCoroutine(waitSecondToMoveToMirrorTakenOtherView(3f));
			}
			if(MirrorKeyTakenCounter2 > 10)	MirrorKeyTakenCounter2 = 2;
		}
	}
	#endregion
	
	#region
	/// <summary>
	/// Every delay coroutine checks activate once before waiting. If the camera is inactive when it
	/// starts, the whole body is skipped, and any follow-up coroutines it would chain never start.
	/// </summary>
	IEnumerator waitSecondToUpTopTriangle(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1;
			_audio.PlayOneShot(Sfx.getSound("stoneSlide2"));
			anim_topTriangle.Play("topTriangle_Up");
			
			CloserPoint3.SetActive(true);
			_setEyeBallSolved = true;
		}
	}
	IEnumerator waitSecondToPressSquareRock(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1;
			_audio.PlayOneShot(Sfx.getSound("stoneImpact2"));
			squareRock.GetComponent<Animation>().Play("squareRock_Pressed");
			
			// The Spin1 follow-up is chained from here, so it runs 1 second after the press
			// animation, about 2 seconds after the camera move.
			StartCoroutine(waitSecondToAnimateSpin1(1f));
		}
	}
	IEnumerator waitSecondToAnimateSpin1(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1;
			_audio.PlayOneShot(Sfx.getSound("stoneSlide2"));
			anim_topTriangle.Play("topTriangle_Spin1");
		}
	}
	IEnumerator waitSecondToAnimateSpin2(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1;
			_audio.PlayOneShot(Sfx.getSound("stoneSlide2"));
			anim_topTriangle.Play("topTriangle_Spin2");
		}
	}
	IEnumerator waitSecondToUpTriangle(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			// The key's closer point is enabled together with the rising triangle.
			CloserPoint4.SetActive(true);
			
			_audio.volume = 1;
			_audio.PlayOneShot(Sfx.getSound("stoneSlide2"));
			triangle.GetComponent<Animation>().Play("triangle_Up");
		}
	}
	IEnumerator waitSecondToMoveToMirrorTakenOtherView(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			// The camera goes back before the lowering animations start, so they play from the
			// wider view.
			smoothOrbitCam.backToFirstLayer();

			StartCoroutine(waitSecondToDownTriangle(1.5f));
		}
	}
	IEnumerator waitSecondToDownTriangle(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1;
			_audio.PlayOneShot(Sfx.getSound("stoneSlide2"));
			triangle.GetComponent<Animation>().Play("triangle_Down");

			StartCoroutine(waitSecondToDownTopTriangle(1f));
		}
	}
	IEnumerator waitSecondToDownTopTriangle(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1;
			_audio.PlayOneShot(Sfx.getSound("stoneSlide2"));
			anim_topTriangle.Play("topTriangle_Down");
		}
	}
	#endregion
	#endregion
	
	/// <summary>
	/// If the object is deactivated before the eye coroutine sets _setEyeBallSolved, resetting the
	/// counter lets action_EyeBallSolved run again when the room is next active.
	/// </summary>
	void OnDisable()
	{
		if(!_setEyeBallSolved)
			EyeBallSolvedCounter2 = 0;
	}
	
	/// <summary>
	/// Starts the exit: the camera returns to the near view, and enableCount 0 arms the leave
	/// branch in Update.
	/// </summary>
	public void outOfTheRoom()
	{
		smoothOrbitCam.moveToCloserPoint(near_OtherView);
		enableCount = 0;
	}
}
