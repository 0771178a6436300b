/*
 * Drives a nine-stage puzzle box whose progress lives in static Data.strangeBox_* flags, each
 * stage unlocked by the flag of the one before (the first by Data.woodBox_FilterTaken). Awake
 * finds the parts by child name, and Start lays out the seven-square tile puzzle and replays saved
 * flags through the set* methods, which jump straight to each stage's end state. While the orbit
 * camera is active and camera systems are ready, each Update lets every stage's detect method
 * watch its parts and, on success, set the flag and save. The matching action method then runs
 * once and starts a chain of timed coroutines for sounds, animations and camera moves. Integer
 * counters act as one-shot latches so that sounds, saves and actions fire once rather than every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StrangeBoxBehavior : MonoBehaviour{
	
	/// <summary>
	/// One source plays every one-shot effect; each PlayOneShot call is preceded by setting volume,
	/// because the volume left by the previous effect would otherwise carry over.
	/// </summary>
	[HideInInspector] public AudioSource _audio;
	/// <summary>
	/// Refreshed from smoothOrbitCam.isActivate() at the top of each Update; coroutines read it
	/// once, at the moment they are started.
	/// </summary>
	bool activate;
	public SmoothOrbitCam smoothOrbitCam;
	/// <summary>
	/// One closer point per stage. Start leaves only CloserPoint1 active, and each finished stage
	/// deactivates its own point and activates the next one, so the active point marks the stage in
	/// play.
	/// </summary>
	public GameObject CloserPoint1;
	public GameObject CloserPoint2;
	public GameObject CloserPoint3;
	public GameObject CloserPoint4;
	public GameObject CloserPoint5;
	public GameObject CloserPoint6;

	/// <summary>
	/// Camera targets handed to smoothOrbitCam.moveToCloserPoint after a stage is solved, so the
	/// player sees the part that just opened.
	/// </summary>
	public GameObject rollersSolved_OtherView;
	public GameObject topDrawerSolved_OtherView;
	public GameObject keyBSolved_OtherView;
	public GameObject mazSolved_OtherView;
	public GameObject keyDSolved_OtherView;
	public GameObject bottomDrawerSolved_OtherView;


	public Camera observeCamera_door3;

	/// <summary>
	/// Latch counters: a block acts only on the frame its counter goes from 0 to 1. A Counter1
	/// field is used by a stage's detect method and a Counter2 field by its action method, except
	/// where noted at the detect methods.
	/// </summary>
	int CameraSystemReadyCounter;
	int FilterFoundCounter1;
	int FilterFoundCounter2;
	int RollersSolvedCounter1;
	int RollersSolvedCounter2;
	int TopDrawerSolvedCounter1;
	int TopDrawerSolvedCounter2;
	int KeyBFoundCounter1;
	int KeyBFoundCounter2;
	int KeyBSolvedCounter1;
	int KeyBSolvedCounter2;
	int MazSolvedCounter1;
	int MazSolvedCounter2;
	int KeyDFoundCounter1;
	int KeyDFoundCounter2;
	int KeyDSolvedCounter1;
	int KeyDSolvedCounter2;
	int BottomDrawerSolvedCounter1;
	int BottomDrawerSolvedCounter2;

	/// <summary>
	/// door3 plays "door3_Open" when the last stage is solved, and doorFinal_Out's collider is
	/// enabled at the same time.
	/// </summary>
	public Transform door3;
	public Transform doorFinal_Out;

	/// <summary>
	/// Set only by the set* restore methods. Update runs a stage's action method only while its
	/// flag is false, so a stage restored from a save is not animated a second time.
	/// </summary>
	bool _setFilterFound;
	bool _setRollersSolved;
	bool _setTopDrawerSolved;
	bool _setKeyBFound;
	bool _setKeyBSolved;
	bool _setMazSolved;
	bool _setKeyDFound;
	bool _setKeyDSolved;
	bool _setBottomDrawerSolved;

	Transform filter;
	Transform keyB;
	Transform keyD;
	Transform leftTopRoller;
	Transform rightTopRoller;
	Transform topDrawer;
	Transform bottomDrawer;
	Transform mazCover;
	Transform keyHole1;
	Transform keyHole2;
	Transform invisHex;
	Transform focus;
	Transform hHandler;
	Transform vHandler;
	Transform map1;
	Transform map2;
	Transform map3;
	Transform map4;
	Transform map5;
	Transform map6;
	Transform map7;
	Transform map8;
	Transform map9;

	Transform Planes;
	Transform mapA2;
	Transform mapB2;
	Transform mapC2;
	Transform mapD2;
	Transform mapA3;
	Transform mapB3;
	Transform mapC3;
	Transform mapD3;
	Transform mapA4;
	Transform mapB4;
	Transform mapC4;
	Transform mapD4;
	Transform mapA5;
	Transform mapB5;
	Transform mapC5;
	Transform mapD5;
	Transform mapA6;
	Transform mapB6;
	Transform mapC6;
	Transform mapD6;
	Transform mapA7;
	Transform mapB7;
	Transform mapC7;
	Transform mapD7;
	Transform mapA8;
	Transform mapB8;
	Transform mapC8;
	Transform mapD8;

	Transform spinner;
	Transform spinnerBall;

	Transform num1;
	Transform num2;
	Transform num3;
	Transform num4;
	Transform num5;
	Transform num6;
	Transform num7;
	Transform num8;
	
	Transform roller1;
	Transform roller2;
	Transform roller3;
	Transform roller4;

	Animation anim_topDrawer;
	Animation anim_bottomDrawer;
	Animation anim_mazCover;
	Animation anim_keyHole1;
	Animation anim_keyHole2;
	
	/// <summary>
	/// One array per tile-puzzle square; indexes 1 to 4 hold the A to D planes of that square, and
	/// index 0 stays null, hence the length of 5.
	/// </summary>
	Transform[] plane2;
	Transform[] plane3;
	Transform[] plane4;
	Transform[] plane5;
	Transform[] plane6;
	Transform[] plane7;
	Transform[] plane8;
	Transform[] numbers;
	/// <summary>
	/// Index of the plane currently shown in each square, kept in 1 to 4; Start assigns fixed
	/// values and the tile puzzle is solved when all seven are equal.
	/// </summary>
	int plane2RandomValue;
	int plane3RandomValue;
	int plane4RandomValue;
	int plane5RandomValue;
	int plane6RandomValue;
	int plane7RandomValue;
	int plane8RandomValue;
	/// <summary>
	/// Per-square touch latches: the square advances only on the frame its counter becomes 1, and
	/// the counter drops back to 0 when the touch ends.
	/// </summary>
	int map2Counter;
	int map3Counter;
	int map4Counter;
	int map5Counter;
	int map6Counter;
	int map7Counter;
	int map8Counter;
	
	float hHandlerMinZ = -0.08930242f;
	float hHandlerMaxZ = 0.2850004f;
	float vHandlerMinX = -0.07544997f;
	float vHandlerMaxX = 0.09715959f;
	float hHandlerZ;
	float vHandlerX;
	/// <summary>
	/// Paired latches: clickedNull fires once when the camera loses its closer-point target, and
	/// clickedNotNull re-arms it when one of the watched points is targeted again.
	/// </summary>
	int clickedNull;
	int clickedNotNull;
	
	/// <summary>
	/// Collects the parts by exact child name, searching only the direct children plus the children
	/// of bottomDrawer, topDrawer and "jiugongge". A part that is not found leaves its field null,
	/// and the first later access to it throws.
	/// </summary>
	protected void Awake(){
		_audio = GetComponent<AudioSource>();
		plane2 = new Transform[5];
		plane3 = new Transform[5];
		plane4 = new Transform[5];
		plane5 = new Transform[5];
		plane6 = new Transform[5];
		plane7 = new Transform[5];
		plane8 = new Transform[5];
		numbers = new Transform[9];
		foreach(Transform child in transform){
			switch(child.name){
			case "filter":
				filter = child;
				// The filter stays invisible until stage one is found or restored.
				filter.GetComponent<Renderer>().enabled = false;
				break;
			case "invisHex":
				invisHex = child;
				invisHex.GetComponent<Renderer>().enabled = false;
				break;
			case "bottomDrawer":
				bottomDrawer = child;
				anim_bottomDrawer = bottomDrawer.GetComponent<Animation>();
				// The bottom drawer carries the four combination rollers, the spinner and the
				// number plates that the spinner selects.
				foreach(Transform child2 in bottomDrawer){
					switch(child2.name){
					case "roller1":
						roller1 = child2;
						break;
					case "roller2":
						roller2 = child2;
						break;
					case "roller3":
						roller3 = child2;
						break;
					case "roller4":
						roller4 = child2;
						break;
					case "spinner":
						spinner = child2;
						// spinnerBall is one level deeper, under the spinner; its collider is the
						// one toggled with the closer point.
						foreach(Transform child3 in spinner){
							if(child3.name.Equals("spinnerBall")){
								spinnerBall = child3;
							}
						}
						break;
					case "num1":
						num1 = child2;
						// numbers uses indexes 1 to 8 so a plate's index equals the spinner value
						// that shows it; index 0 stays null.
						numbers[1] = num1;
						break;
					case "num2":
						num2 = child2;
						numbers[2] = num2;
						break;
					case "num3":
						num3 = child2;
						numbers[3] = num3;
						break;
					case "num4":
						num4 = child2;
						numbers[4] = num4;
						break;
					case "num5":
						num5 = child2;
						numbers[5] = num5;
						break;
					case "num6":
						num6 = child2;
						numbers[6] = num6;
						break;
					case "num7":
						num7 = child2;
						numbers[7] = num7;
						break;
					case "num8":
						num8 = child2;
						numbers[8] = num8;
						break;
					}
				}
				break;
			case "keyB":
				keyB = child;
				keyB.GetComponent<Renderer>().enabled = false;
				break;
			case "keyD":
				keyD = child;
				keyD.GetComponent<Renderer>().enabled = false;
				break;
			case "keyHole1":
				keyHole1 = child;
				anim_keyHole1 = keyHole1.GetComponent<Animation>();
				break;
			case "keyHole2":
				keyHole2 = child;
				anim_keyHole2 = keyHole2.GetComponent<Animation>();
				break;
			case "leftTopRoller":
				leftTopRoller = child;
				// Top roller colliders start off; check_CloserPoint_ColliderEnableOrNot turns them
				// on only once the filter stage is complete.
				leftTopRoller.GetComponent<Collider>().enabled = false;
				break;
			case "rightTopRoller":
				rightTopRoller = child;
				rightTopRoller.GetComponent<Collider>().enabled = false;
				break;
			case "map1":
				map1 = child;
				break;
			case "map2":
				map2 = child;
				break;
			case "map3":
				map3 = child;
				break;
			case "map4":
				map4 = child;
				break;
			case "map5":
				map5 = child;
				break;
			case "map6":
				map6 = child;
				break;
			case "map7":
				map7 = child;
				break;
			case "map8":
				map8 = child;
				break;
			case "map9":
				map9 = child;
				break;
			case "mazCover":
				mazCover = child;
				anim_mazCover = mazCover.GetComponent<Animation>();
				break;
			case "topDrawer":
				topDrawer = child;
				anim_topDrawer = topDrawer.GetComponent<Animation>();
				foreach(Transform child2 in topDrawer){
					switch(child2.name){
					case "focus":
						focus = child2;
						break;
					case "hHandler":
						hHandler = child2;
						break;
					case "vHandler":
						vHandler = child2;
						break;
					}
				}
				break;
			// Children of "jiugongge" are named map, then a letter A to D, then a square digit 2
			// to 8. The digit picks the plane array and the letter picks the index, so "mapC5"
			// goes into plane5[3].
			case "jiugongge":
				foreach(Transform child2 in child){
					switch(child2.name){
					case "mapA2":
						mapA2 = child2;
						plane2[1] = mapA2;
						break;
					case "mapB2":
						mapB2 = child2;
						plane2[2] = mapB2;
						break;
					case "mapC2":
						mapC2 = child2;
						plane2[3] = mapC2;
						break;
					case "mapD2":
						mapD2 = child2;
						plane2[4] = mapD2;
						break;
					case "mapA3":
						mapA3 = child2;
						plane3[1] = mapA3;
						break;
					case "mapB3":
						mapB3 = child2;
						plane3[2] = mapB3;
						break;
					case "mapC3":
						mapC3 = child2;
						plane3[3] = mapC3;
						break;
					case "mapD3":
						mapD3 = child2;
						plane3[4] = mapD3;
						break;
					case "mapA4":
						mapA4 = child2;
						plane4[1] = mapA4;
						break;
					case "mapB4":
						mapB4 = child2;
						plane4[2] = mapB4;
						break;
					case "mapC4":
						mapC4 = child2;
						plane4[3] = mapC4;
						break;
					case "mapD4":
						mapD4 = child2;
						plane4[4] = mapD4;
						break;
					case "mapA5":
						mapA5 = child2;
						plane5[1] = mapA5;
						break;
					case "mapB5":
						mapB5 = child2;
						plane5[2] = mapB5;
						break;
					case "mapC5":
						mapC5 = child2;
						plane5[3] = mapC5;
						break;
					case "mapD5":
						mapD5 = child2;
						plane5[4] = mapD5;
						break;
					case "mapA6":
						mapA6 = child2;
						plane6[1] = mapA6;
						break;
					case "mapB6":
						mapB6 = child2;
						plane6[2] = mapB6;
						break;
					case "mapC6":
						mapC6 = child2;
						plane6[3] = mapC6;
						break;
					case "mapD6":
						mapD6 = child2;
						plane6[4] = mapD6;
						break;
					case "mapA7":
						mapA7 = child2;
						plane7[1] = mapA7;
						break;
					case "mapB7":
						mapB7 = child2;
						plane7[2] = mapB7;
						break;
					case "mapC7":
						mapC7 = child2;
						plane7[3] = mapC7;
						break;
					case "mapD7":
						mapD7 = child2;
						plane7[4] = mapD7;
						break;
					case "mapA8":
						mapA8 = child2;
						plane8[1] = mapA8;
						break;
					case "mapB8":
						mapB8 = child2;
						plane8[2] = mapB8;
						break;
					case "mapC8":
						mapC8 = child2;
						plane8[3] = mapC8;
						break;
					case "mapD8":
						mapD8 = child2;
						plane8[4] = mapD8;
						break;
					}
				}
				break;
			}
		}
	}
	
	protected void Start(){
		// Only CloserPoint1 remains reachable at first; restored stages below switch later points
		// on and earlier ones off.
		CloserPoint2.SetActive(false);
		CloserPoint3.SetActive(false);
		CloserPoint4.SetActive(false);
		CloserPoint5.SetActive(false);
		CloserPoint6.SetActive(false);
		// Starting layout of the tile puzzle, which needs every square on the same plane. For
		// example, square 2 must be touched three times to go from 2 to 1 (2, 3, 4, wraps to 1).
		plane2RandomValue = 2;
		plane3RandomValue = 4;
		plane4RandomValue = 1;
		plane5RandomValue = 4;
		plane6RandomValue = 1;
		plane7RandomValue = 2;
		plane8RandomValue = 3;
		// Shows exactly the plane at the chosen index in each square and hides the other three;
		// the seven loops differ only in the array they touch.
		for(int a=1; a<5; a++){
			if(a == plane2RandomValue){
				plane2[a].gameObject.SetActive(true);
			}else{
				plane2[a].gameObject.SetActive(false);
			}
		}
		for(int a=1; a<5; a++){
			if(a == plane3RandomValue){
				plane3[a].gameObject.SetActive(true);
			}else{
				plane3[a].gameObject.SetActive(false);
			}
		}
		for(int a=1; a<5; a++){
			if(a == plane4RandomValue){
				plane4[a].gameObject.SetActive(true);
			}else{
				plane4[a].gameObject.SetActive(false);
			}
		}
		for(int a=1; a<5; a++){
			if(a == plane5RandomValue){
				plane5[a].gameObject.SetActive(true);
			}else{
				plane5[a].gameObject.SetActive(false);
			}
		}
		for(int a=1; a<5; a++){
			if(a == plane6RandomValue){
				plane6[a].gameObject.SetActive(true);
			}else{
				plane6[a].gameObject.SetActive(false);
			}
		}
		for(int a=1; a<5; a++){
			if(a == plane7RandomValue){
				plane7[a].gameObject.SetActive(true);
			}else{
				plane7[a].gameObject.SetActive(false);
			}
		}
		for(int a=1; a<5; a++){
			if(a == plane8RandomValue){
				plane8[a].gameObject.SetActive(true);
			}else{
				plane8[a].gameObject.SetActive(false);
			}
		}
		// Restores saved progress in stage order, since each call switches off the closer point
		// that the previous call switched on and leaves only the latest stage's point active.
		setFilterFound(Data.strangeBox_FilterFound);
		setRollersSolved(Data.strangeBox_RollersSolved);
		setTopDrawerSolved(Data.strangeBox_TopDrawerSolved);
		setKeyBFound(Data.strangeBox_KeyBFound);
		setKeyBSolved(Data.strangeBox_KeyBSolved);
		setMazSolved(Data.strangeBox_MazSolved);
		setKeyDFound(Data.strangeBox_KeyDFound);
		setKeyDSolved(Data.strangeBox_KeyDSolved);
		setBottomDrawerSolved(Data.strangeBox_BottomDrawerSolved);
	}
	
	/// <summary>
	/// Stages are checked in order within one frame, so a flag set by one detect method already
	/// lets the next stage's detect method run in that frame, while the matching action method runs
	/// on the following frame.
	/// </summary>
	protected void Update(){
		activate = smoothOrbitCam.isActivate();
		// Runs before the activation gate, so the one-time roller restore happens as soon as
		// camera systems report ready.
		checkIf_Behavior_IsReady();
		if(activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo){
		// Part colliders follow the closer points every active frame, before any stage is checked.
		check_CloserPoint_ColliderEnableOrNot();
			//PHASE 1.
			if(!Data.strangeBox_FilterFound && Data.woodBox_FilterTaken){
				// Each stage has two branches: detect runs while the stage is open and its
				// predecessor is done; action runs once after the flag turns true, unless a set*
				// call already restored it.
				detact_FilterFoundOrNot();
			}else if(Data.strangeBox_FilterFound && Data.woodBox_FilterTaken && !_setFilterFound){
				action_FilterFound();
			}
			
			//PHASE 2.
			if(!Data.strangeBox_RollersSolved && Data.strangeBox_FilterFound){
				detact_RollersSolvedOrNot();
			}else if(Data.strangeBox_RollersSolved && Data.strangeBox_FilterFound && !_setRollersSolved){
				action_RollersSolved();
			}
			
			//PHASE 3.
			if(!Data.strangeBox_TopDrawerSolved && Data.strangeBox_RollersSolved){
				detact_TopDrawerSolvedOrNot();
			}else if(Data.strangeBox_TopDrawerSolved && Data.strangeBox_RollersSolved && !_setTopDrawerSolved){
				action_TopDrawerSolved();
			}
			
			//PHASE 4.
			if(!Data.strangeBox_KeyBFound && Data.strangeBox_TopDrawerSolved){
				detact_KeyBFoundOrNot();
			}else if(Data.strangeBox_KeyBFound && Data.strangeBox_TopDrawerSolved && !_setKeyBFound){
				action_KeyBFound();
			}
			
			//PHASE 5.
			if(!Data.strangeBox_KeyBSolved && Data.strangeBox_KeyBFound){
				detact_KeyBSolvedOrNot();
			}else if(Data.strangeBox_KeyBSolved && Data.strangeBox_KeyBFound && !_setKeyBSolved){
				action_KeyBSolved();
			}
			
			//PHASE 6.
			if(!Data.strangeBox_MazSolved && Data.strangeBox_KeyBSolved){
				detact_MazSolvedOrNot();
			}else if(Data.strangeBox_MazSolved && Data.strangeBox_KeyBSolved && !_setMazSolved){
				action_MazSolved();
			}
			
			//PHASE 7.
			if(!Data.strangeBox_KeyDFound && Data.strangeBox_MazSolved){
				detact_KeyDFoundOrNot();
			}else if(Data.strangeBox_KeyDFound && Data.strangeBox_MazSolved && !_setKeyDFound){
				action_KeyDFound();
			}
			
			//PHASE 8.
			if(!Data.strangeBox_KeyDSolved && Data.strangeBox_KeyDFound){
				detact_KeyDSolvedOrNot();
			}else if(Data.strangeBox_KeyDSolved && Data.strangeBox_KeyDFound && !_setKeyDSolved){
				action_KeyDSolved();
			}
			
			//PHASE 9.
			if(!Data.strangeBox_BottomDrawerSolved && Data.strangeBox_KeyDSolved){
				detact_BottomDrawerSolvedOrNot();
			}else if(Data.strangeBox_BottomDrawerSolved && Data.strangeBox_KeyDSolved && !_setBottomDrawerSolved){
				action_BottomDrawerSolved();
			}
			
			// When the camera has no closer-point target, every draggable part is released once;
			// the latch keeps stopDragging from being called again until the camera targets
			// CloserPoint1, 2 or 6.
			if(smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0){
				clickedNull++;
				if(clickedNull == 1){
					leftTopRoller.GetComponent<DragRigidbody>().stopDragging();
					rightTopRoller.GetComponent<DragRigidbody>().stopDragging();
					hHandler.GetComponent<DragRigidbody>().stopDragging();
					vHandler.GetComponent<DragRigidbody>().stopDragging();
					roller1.GetComponent<DragRigidbody>().stopDragging();
					roller2.GetComponent<DragRigidbody>().stopDragging();
					roller3.GetComponent<DragRigidbody>().stopDragging();
					roller4.GetComponent<DragRigidbody>().stopDragging();
					spinner.GetComponent<DragRigidbody>().stopDragging();
					clickedNotNull = 0;
				}else if(clickedNull > 10){
					clickedNull = 2;
				}
			}else if(smoothOrbitCam.clickedTargetCloserPoint != null){
				// Only these three points re-arm the release, and they are the stages whose parts
				// carry DragRigidbody components.
				if(smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint1")
				   || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2")
				   || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint6")){
					if(clickedNotNull == 0){
						clickedNotNull++;
						if(clickedNotNull == 1){
							// Reset here so the next loss of target releases the draggables again.
							clickedNull = 0;
						}else if(clickedNotNull > 10){
							clickedNotNull = 2;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// The set* methods apply a stage's finished state instantly, with no sound, delay or camera
	/// move; the later set* methods mirror the end of the matching coroutine chain.
	/// </summary>
	void setFilterFound(bool FilterFound){
		if(FilterFound){
			filter.GetComponent<Collider>().enabled = false;
			filter.GetComponent<Renderer>().enabled = true;
			invisHex.GetComponent<InvisHexFadeIn>().switchONOFF = true;
			_setFilterFound = true;
		}
	}
	void setRollersSolved(bool RollersSolved){
		if(RollersSolved){
			// Chained assignment: both roller colliders are turned off by one statement.
			leftTopRoller.GetComponent<Collider>().enabled = rightTopRoller.GetComponent<Collider>().enabled = false;
			CloserPoint1.SetActive(false);
			anim_topDrawer.Play("topDrawer_Open");
			CloserPoint2.SetActive(true);
			_setRollersSolved = true;
		}
	}
	/// <summary>
	/// Reproduces the end of the top-drawer chain: handlers frozen, drawer closed, keyhole 1 open
	/// and CloserPoint3 active.
	/// </summary>
	void setTopDrawerSolved(bool TopDrawerSolved){
		if(TopDrawerSolved){
			vHandler.GetComponent<Rigidbody>().isKinematic = hHandler.GetComponent<Rigidbody>().isKinematic = true;
			vHandler.GetComponent<Collider>().enabled = hHandler.GetComponent<Collider>().enabled = false;
			anim_topDrawer.Play("topDrawer_Close");
			CloserPoint2.SetActive(false);
			anim_keyHole1.Play("keyHole1_Open");
			CloserPoint3.SetActive(true);
			_setTopDrawerSolved = true;
		}
	}
	/// <summary>
	/// Unfreezing the key's body lets physics act on it once it is placed; its collider is left for
	/// the closer-point toggle.
	/// </summary>
	void setKeyBFound(bool KeyBFound){
		if(KeyBFound){
			keyB.GetComponent<Rigidbody>().isKinematic = false;
			keyB.GetComponent<Renderer>().enabled = true;
			_setKeyBFound = true;
		}
	}
	/// <summary>
	/// Puts the key in its turned pose by writing 90 to its local z rotation while keeping x and y.
	/// </summary>
	void setKeyBSolved(bool KeyBSolved){
		if(KeyBSolved){
			keyB.localEulerAngles = new Vector3(keyB.localEulerAngles.x, keyB.localEulerAngles.y, 90);
			keyB.GetComponent<Collider>().enabled = false;
			CloserPoint3.SetActive(false);
			anim_mazCover.Play("mazCover_Open");
			CloserPoint4.SetActive(true);
			_setKeyBSolved = true;
		}
	}
	/// <summary>
	/// All seven tile colliders are disabled so a restored solved tile puzzle can no longer be
	/// changed.
	/// </summary>
	void setMazSolved(bool MazSolved){
		if(MazSolved){
			map8.GetComponent<Collider>().enabled = map7.GetComponent<Collider>().enabled = map6.GetComponent<Collider>().enabled = map5.GetComponent<Collider>().enabled = map4.GetComponent<Collider>().enabled = map3.GetComponent<Collider>().enabled = map2.GetComponent<Collider>().enabled = false;
			CloserPoint4.SetActive(false);
			anim_mazCover.Play("mazCover_Close");
			anim_keyHole2.Play("keyHole2_Open");
			CloserPoint5.SetActive(true);
			_setMazSolved = true;
		}
	}
	void setKeyDFound(bool KeyDFound){
		if(KeyDFound){
			keyD.GetComponent<Rigidbody>().isKinematic = false;
			keyD.GetComponent<Renderer>().enabled = true;
			_setKeyDFound = true;
		}
	}
	void setKeyDSolved(bool KeyDSolved){
		if(KeyDSolved){
			keyD.localEulerAngles = new Vector3(keyD.localEulerAngles.x, keyD.localEulerAngles.y, 90);
			keyD.GetComponent<Collider>().enabled = false;
			CloserPoint5.SetActive(false);
			anim_bottomDrawer.Play("bottomDrawer_Open");
			CloserPoint6.SetActive(true);
			_setKeyDSolved = true;
		}
	}
	/// <summary>
	/// Final stage restore: opens door3 and makes doorFinal_Out clickable without the
	/// observe-camera cutscene.
	/// </summary>
	void setBottomDrawerSolved(bool BottomDrawerSolved){
		if(BottomDrawerSolved){
			CloserPoint6.SetActive(false);
			door3.GetComponent<Animation>().Play("door3_Open");
			doorFinal_Out.GetComponent<Collider>().enabled = true;
			anim_bottomDrawer.Play("bottomDrawer_Close");
			_setBottomDrawerSolved = true;
		}
	}
	//----------------------------
	void checkIf_Behavior_IsReady(){
		// Runs its body once, on the first frame Data.CameraSystemsAreReady is true. A save with
		// the rollers solved sets the left and right roller lockers to 8 and 3, the values
		// detect_RollersSolvedOrNot requires.
		if(Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0){
			CameraSystemReadyCounter++;
			if(CameraSystemReadyCounter == 1){
				if(Data.strangeBox_RollersSolved){
					leftTopRoller.GetComponent<RotateLikeLocker>().setValue(leftTopRoller.name, 8);
					rightTopRoller.GetComponent<RotateLikeLocker>().setValue(rightTopRoller.name, 3);
				}
			}else if(CameraSystemReadyCounter > 10){
				CameraSystemReadyCounter = 2;
			}
		}
	}
	/// <summary>
	/// Each stage's part colliders are on only while that stage's closer point has its collider
	/// off, and the check for a stage stops once the stage is solved. The filter and roller
	/// branches are exclusive: the rollers are only considered after the filter is found.
	/// </summary>
	void check_CloserPoint_ColliderEnableOrNot(){
		if(!Data.strangeBox_FilterFound){
			filter.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		}else if(!Data.strangeBox_RollersSolved){
			leftTopRoller.GetComponent<Collider>().enabled = rightTopRoller.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		}
		if(!Data.strangeBox_TopDrawerSolved){
			hHandler.GetComponent<Collider>().enabled = vHandler.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
		}
		// True until the key is both found and turned, so keyB stays toggled through stages four
		// and five.
		if(!Data.strangeBox_KeyBFound || !Data.strangeBox_KeyBSolved){
			keyB.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
		}
		if(!Data.strangeBox_MazSolved){
			map3.GetComponent<Collider>().enabled = map4.GetComponent<Collider>().enabled = map5.GetComponent<Collider>().enabled = map6.GetComponent<Collider>().enabled = map7.GetComponent<Collider>().enabled = map8.GetComponent<Collider>().enabled = map2.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
		}
		if(!Data.strangeBox_KeyDFound || !Data.strangeBox_KeyDSolved){
			keyD.GetComponent<Collider>().enabled = !CloserPoint5.GetComponent<Collider>().enabled;
		}
		// The bottom drawer's four rollers and the spinner ball share one toggle.
		if(!Data.strangeBox_BottomDrawerSolved){
			roller2.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled = roller4.GetComponent<Collider>().enabled = spinnerBall.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
		}
	}
	//-----------------------------
	void detact_FilterFoundOrNot(){
		// Fires once when the filter's CheckWasHit reports a hit. The flag is set and the game
		// saved, and action_FilterFound reveals the filter on the next frame.
		if(filter.GetComponent<CheckWasHit>().targetWasHit && FilterFoundCounter1 == 0){
			FilterFoundCounter1++;
			if(FilterFoundCounter1 == 1){
				Data.strangeBox_FilterFound = true;
				_audio.volume = 1f;
				_audio.PlayOneShot(Sfx.getSound("clothImpact"));
				// Picks the Save overload by whether Data.curFileName is empty; every detect
				// method ends with this same choice.
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(FilterFoundCounter1 > 10){
				FilterFoundCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Shows the filter, removes its collider so it cannot be hit again, and after one second
	/// switches on the InvisHexFadeIn component.
	/// </summary>
	void action_FilterFound(){
		if(Data.strangeBox_FilterFound && FilterFoundCounter2 == 0){
			FilterFoundCounter2++;
			if(FilterFoundCounter2 == 1){
				filter.GetComponent<Renderer>().enabled = true;
				filter.GetComponent<Collider>().enabled = false;
				StartCoroutine(waitSecondToBlink(1f));
			}else if(FilterFoundCounter2 > 10){
				FilterFoundCounter2 = 2;
			}
		}
	}
	/// <summary>
	/// RollersSolvedCounter1 does two jobs: it latches the roller sound while either roller is held
	/// and it gates the solve check. Because pressing sets it to 1 and only releasing both rollers
	/// resets it, the combination counts only on a frame when neither roller is held.
	/// </summary>
	void detact_RollersSolvedOrNot(){
		if(leftTopRoller.GetComponent<DragRigidbody>().pressing || rightTopRoller.GetComponent<DragRigidbody>().pressing){
			if(RollersSolvedCounter1 == 0){
				RollersSolvedCounter1++;
				if(RollersSolvedCounter1 == 1){
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("rollerSound"));
				}
			}
		}else if(!leftTopRoller.GetComponent<DragRigidbody>().pressing && !rightTopRoller.GetComponent<DragRigidbody>().pressing){ //reset flags to zero
			// This reset happens before the solve check in the same call. Example: with left at 8
			// and right at 3 while the right roller is still dragged, the counter is 1 and nothing
			// happens; on release it becomes 0 and the check below passes that frame.
			RollersSolvedCounter1 = 0;
		}
		// Combination for stage two: left locker value 8, right locker value 3.
		if(leftTopRoller.GetComponent<RotateLikeLocker>().curValue == 8 && rightTopRoller.GetComponent<RotateLikeLocker>().curValue == 3 && RollersSolvedCounter1 == 0){
			RollersSolvedCounter1++;
			if(RollersSolvedCounter1 == 1){
				Data.strangeBox_RollersSolved = true;
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(RollersSolvedCounter1 > 10){
				RollersSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Hides CloserPoint1, locks the rollers, moves the camera to the rollers-solved view and
	/// slides the top drawer out 1.5 seconds later.
	/// </summary>
	void action_RollersSolved(){
		if(Data.strangeBox_RollersSolved && RollersSolvedCounter2 == 0){
			RollersSolvedCounter2++;
			if(RollersSolvedCounter2 == 1){
				CloserPoint1.SetActive(false);
				leftTopRoller.GetComponent<Collider>().enabled = rightTopRoller.GetComponent<Collider>().enabled = false;
				smoothOrbitCam.moveToCloserPoint(rollersSolved_OtherView);
				StartCoroutine(waitSecondToSlideOutTopDrawer(1.5f));
			}else if(RollersSolvedCounter2 > 10){
				RollersSolvedCounter2 = 2;
			}
		}
	}
	/// <summary>
	/// Only the handler being dragged is non-kinematic and carries focus as a child; with neither
	/// pressed both are frozen and focus returns under topDrawer, so focus follows whichever
	/// handler moves.
	/// </summary>
	void detact_TopDrawerSolvedOrNot(){
		if(hHandler.GetComponent<DragRigidbody>().pressing){
			focus.parent = hHandler;
			hHandler.GetComponent<Rigidbody>().isKinematic = false;
		}else if(vHandler.GetComponent<DragRigidbody>().pressing){
			focus.parent = vHandler;
			vHandler.GetComponent<Rigidbody>().isKinematic = false;
		}else if(!hHandler.GetComponent<DragRigidbody>().pressing && !vHandler.GetComponent<DragRigidbody>().pressing){
			focus.parent = topDrawer;
			vHandler.GetComponent<Rigidbody>().isKinematic = hHandler.GetComponent<Rigidbody>().isKinematic = true;
		}
		if(hHandler.GetComponent<DragRigidbody>().pressing || vHandler.GetComponent<DragRigidbody>().pressing){
			if(TopDrawerSolvedCounter1 == 0){
				TopDrawerSolvedCounter1++;
				if(TopDrawerSolvedCounter1 == 1){
					_audio.volume = 1f;
					_audio.PlayOneShot(Sfx.getSound("metalDiscTurn"));
				}
			}
		}else if(!hHandler.GetComponent<DragRigidbody>().pressing && !vHandler.GetComponent<DragRigidbody>().pressing && !roller3.GetComponent<DragRigidbody>().pressing){ //reset flags to zero
			// The sound latch is cleared only when neither handler nor roller3 is pressed, and the
			// solve check below needs it cleared, so the position counts only once those are all
			// released.
			TopDrawerSolvedCounter1 = 0;
		}
		// Target window: hHandler local z strictly between -0.04807 and -0.04524 and vHandler
		// local x strictly between 0.04707 and 0.05393. A z of -0.046 with an x of 0.05 passes; a
		// z of -0.044 does not.
		if(hHandler.localPosition.z > -0.04806758f && hHandler.localPosition.z < -0.045239057f && vHandler.localPosition.x > 0.04707471f && vHandler.localPosition.x < 0.05392984f && TopDrawerSolvedCounter1 == 0){
			TopDrawerSolvedCounter1++;
			if(TopDrawerSolvedCounter1 == 1){
				Data.strangeBox_TopDrawerSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("clothImpact"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(TopDrawerSolvedCounter1 > 10){
				TopDrawerSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Freezes and disables both handlers so the solved position is kept. The chain then closes the
	/// drawer after 1 second, moves the camera 1 second later and opens keyhole 1 after a further
	/// 1.5 seconds.
	/// </summary>
	void action_TopDrawerSolved(){
		if(Data.strangeBox_TopDrawerSolved && TopDrawerSolvedCounter2 == 0){
			TopDrawerSolvedCounter2++;
			if(TopDrawerSolvedCounter2 == 1){
				vHandler.GetComponent<Rigidbody>().isKinematic = hHandler.GetComponent<Rigidbody>().isKinematic = true;
				vHandler.GetComponent<Collider>().enabled = hHandler.GetComponent<Collider>().enabled = false;
				StartCoroutine(waitSecondToCloseTopDrawer(1f));
			}else if(TopDrawerSolvedCounter2 > 10){
				TopDrawerSolvedCounter2 = 2;
			}
		}
	}
	void detact_KeyBFoundOrNot(){
		// Fires once when keyB's CheckWasHit reports a hit; the key appears on the next frame
		// through action_KeyBFound.
		if(keyB.GetComponent<CheckWasHit>().targetWasHit && KeyBFoundCounter1 == 0){
			KeyBFoundCounter1++;
			if(KeyBFoundCounter1 == 1){
				Data.strangeBox_KeyBFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("keyInsert"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(KeyBFoundCounter1 > 10){
				KeyBFoundCounter1 = 2;
			}
		}
	}
	void action_KeyBFound(){
		if(Data.strangeBox_KeyBFound && KeyBFoundCounter2 == 0){
			KeyBFoundCounter2++;
			if(KeyBFoundCounter2 == 1){
				// Same effect as setKeyBFound, but reached through play rather than restore.
				keyB.GetComponent<Rigidbody>().isKinematic = false;
				keyB.GetComponent<Renderer>().enabled = true;
			}else if(KeyBFoundCounter2 > 10){
				KeyBFoundCounter2 = 2;
			}
		}
	}
	void detact_KeyBSolvedOrNot(){
		// Stage five is solved when keyB's RotateLikeSmooth percent reaches exactly 100.
		if(keyB.GetComponent<RotateLikeSmooth>().percent == 100 && KeyBSolvedCounter1 == 0){
			KeyBSolvedCounter1++;
			if(KeyBSolvedCounter1 == 1){
				Data.strangeBox_KeyBSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("keyOpen"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(KeyBSolvedCounter1 > 10){
				KeyBSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Locks the key, hides CloserPoint3, moves the camera and opens the tile cover with
	/// CloserPoint4 after 1.5 seconds.
	/// </summary>
	void action_KeyBSolved(){
		if(Data.strangeBox_KeyBSolved && KeyBSolvedCounter2 == 0){
			KeyBSolvedCounter2++;
			if(KeyBSolvedCounter2 == 1){
				keyB.GetComponent<Collider>().enabled = false;
				CloserPoint3.SetActive(false);
				smoothOrbitCam.moveToCloserPoint(keyBSolved_OtherView);
				StartCoroutine(waitSecondToOpenMazCover(1.5f));
			}else if(KeyBSolvedCounter2 > 10){
				KeyBSolvedCounter2 = 2;
			}
		}
	}
	void detact_MazSolvedOrNot(){
		//square1.
		if(map2.GetComponent<Touch_Rigidbody>().hasBeenTouched){
			map2Counter++;
			if(map2Counter == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp"));
				// Hides the current plane before the index moves, so exactly one plane in the
				// square stays visible.
				plane2[plane2RandomValue].gameObject.SetActive(false);
				plane2RandomValue++;
				if(plane2RandomValue < 5){
					plane2[plane2RandomValue].gameObject.SetActive(true);
				}else if(plane2RandomValue == 5){
					plane2RandomValue = 1;
					plane2[plane2RandomValue].gameObject.SetActive(true);
				}
			}else if(map2Counter > 10){
				map2Counter = 2;
			}
		}else{
			// Ends the touch so the next touch acts again; the six squares below repeat this
			// pattern with their own arrays and counters.
			map2Counter = 0;
		}
		//square2.
		if(map3.GetComponent<Touch_Rigidbody>().hasBeenTouched){
			map3Counter++;
			if(map3Counter == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp"));
				plane3[plane3RandomValue].gameObject.SetActive(false);
				plane3RandomValue++;
				if(plane3RandomValue < 5){
					plane3[plane3RandomValue].gameObject.SetActive(true);
				}else if(plane3RandomValue == 5){
					plane3RandomValue = 1;
					plane3[plane3RandomValue].gameObject.SetActive(true);
				}
			}else if(map3Counter > 10){
				map3Counter = 2;
			}
		}else{
			map3Counter = 0;
		}
		//square3.
		if(map4.GetComponent<Touch_Rigidbody>().hasBeenTouched){
			map4Counter++;
			if(map4Counter == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp"));
				plane4[plane4RandomValue].gameObject.SetActive(false);
				plane4RandomValue++;
				if(plane4RandomValue < 5){
					plane4[plane4RandomValue].gameObject.SetActive(true);
				}else if(plane4RandomValue == 5){
					plane4RandomValue = 1;
					plane4[plane4RandomValue].gameObject.SetActive(true);
				}
			}else if(map4Counter > 10){
				map4Counter = 2;
			}
		}else{
			map4Counter = 0;
		}
		//square4.
		if(map5.GetComponent<Touch_Rigidbody>().hasBeenTouched){
			map5Counter++;
			if(map5Counter == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp"));
				plane5[plane5RandomValue].gameObject.SetActive(false);
				plane5RandomValue++;
				if(plane5RandomValue < 5){
					plane5[plane5RandomValue].gameObject.SetActive(true);
				}else if(plane5RandomValue == 5){
					plane5RandomValue = 1;
					plane5[plane5RandomValue].gameObject.SetActive(true);
				}
			}else if(map5Counter > 10){
				map5Counter = 2;
			}
		}else{
			map5Counter = 0;
		}
		//square5.
		if(map6.GetComponent<Touch_Rigidbody>().hasBeenTouched){
			map6Counter++;
			if(map6Counter == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp"));
				plane6[plane6RandomValue].gameObject.SetActive(false);
				plane6RandomValue++;
				if(plane6RandomValue < 5){
					plane6[plane6RandomValue].gameObject.SetActive(true);
				}else if(plane6RandomValue == 5){
					plane6RandomValue = 1;
					plane6[plane6RandomValue].gameObject.SetActive(true);
				}
			}else if(map6Counter > 10){
				map6Counter = 2;
			}
		}else{
			map6Counter = 0;
		}
		//square6.
		if(map7.GetComponent<Touch_Rigidbody>().hasBeenTouched){
			map7Counter++;
			if(map7Counter == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp"));
				plane7[plane7RandomValue].gameObject.SetActive(false);
				plane7RandomValue++;
				if(plane7RandomValue < 5){
					plane7[plane7RandomValue].gameObject.SetActive(true);
				}else if(plane7RandomValue == 5){
					plane7RandomValue = 1;
					plane7[plane7RandomValue].gameObject.SetActive(true);
				}
			}else if(map7Counter > 10){
				map7Counter = 2;
			}
		}else{
			map7Counter = 0;
		}
		//square7.
		if(map8.GetComponent<Touch_Rigidbody>().hasBeenTouched){
			map8Counter++;
			if(map8Counter == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp"));
				plane8[plane8RandomValue].gameObject.SetActive(false);
				plane8RandomValue++;
				if(plane8RandomValue < 5){
					plane8[plane8RandomValue].gameObject.SetActive(true);
				}else if(plane8RandomValue == 5){
					plane8RandomValue = 1;
					plane8[plane8RandomValue].gameObject.SetActive(true);
				}
			}else if(map8Counter > 10){
				map8Counter = 2;
			}
		}else{
			map8Counter = 0;
		}

		// Solved when all seven squares show the same plane index, whichever of 1 to 4 it is. With
		// the start layout 2,4,1,4,1,2,3, turning every square to 4 takes 2,0,3,0,3,2,1 touches.
		if( plane2RandomValue == plane3RandomValue &&
		    plane3RandomValue == plane4RandomValue &&
		    plane4RandomValue == plane5RandomValue &&
		    plane5RandomValue == plane6RandomValue &&
		    plane6RandomValue == plane7RandomValue &&
		    plane7RandomValue == plane8RandomValue &&
		    plane8RandomValue == plane2RandomValue &&
		    MazSolvedCounter1 == 0){
			MazSolvedCounter1++;
			if(MazSolvedCounter1 == 1){
				Data.strangeBox_MazSolved = true;
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(MazSolvedCounter1 > 10){
				MazSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Locks the tiles at once, then after 1 second hides CloserPoint4 and moves the camera. After
	/// a further 1.5 seconds it closes the cover, opens keyhole 2 and activates CloserPoint5.
	/// </summary>
	void action_MazSolved(){
		if(Data.strangeBox_MazSolved && MazSolvedCounter2 == 0){
			MazSolvedCounter2++;
			if(MazSolvedCounter2 == 1){
				map3.GetComponent<Collider>().enabled = map4.GetComponent<Collider>().enabled = map5.GetComponent<Collider>().enabled = map6.GetComponent<Collider>().enabled = map7.GetComponent<Collider>().enabled = map8.GetComponent<Collider>().enabled = map2.GetComponent<Collider>().enabled = false;
				StartCoroutine(waitSecondToMazSolved(1f));
			}else if(MazSolvedCounter2 > 10){
				MazSolvedCounter2 = 2;
			}
		}
	}
	void detact_KeyDFoundOrNot(){
		// Same pattern as keyB: the first hit sets the flag, plays the insert sound and saves.
		if(keyD.GetComponent<CheckWasHit>().targetWasHit && KeyDFoundCounter1 == 0){
			KeyDFoundCounter1++;
			if(KeyDFoundCounter1 == 1){
				Data.strangeBox_KeyDFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("keyInsert"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(KeyDFoundCounter1 > 10){
				KeyDFoundCounter1 = 2;
			}
		}
	}
	void action_KeyDFound(){
		if(Data.strangeBox_KeyDFound && KeyDFoundCounter2 == 0){
			KeyDFoundCounter2++;
			if(KeyDFoundCounter2 == 1){
				keyD.GetComponent<Rigidbody>().isKinematic = false;
				keyD.GetComponent<Renderer>().enabled = true;
			}else if(KeyDFoundCounter2 > 10){
				KeyDFoundCounter2 = 2;
			}
		}
	}
	void detact_KeyDSolvedOrNot(){
		// Stage eight is solved when keyD's RotateLikeSmooth percent reaches exactly 100.
		if(keyD.GetComponent<RotateLikeSmooth>().percent == 100 && KeyDSolvedCounter1 == 0){
			KeyDSolvedCounter1++;
			if(KeyDSolvedCounter1 == 1){
				Data.strangeBox_KeyDSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("keyOpen"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(KeyDSolvedCounter1 > 10){
				KeyDSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Locks keyD, hides CloserPoint5, moves the camera and opens the bottom drawer with
	/// CloserPoint6 after 1.5 seconds.
	/// </summary>
	void action_KeyDSolved(){
		if(Data.strangeBox_KeyDSolved && KeyDSolvedCounter2 == 0){
			KeyDSolvedCounter2++;
			if(KeyDSolvedCounter2 == 1){
				keyD.GetComponent<Collider>().enabled = false;
				CloserPoint5.SetActive(false);
				smoothOrbitCam.moveToCloserPoint(keyDSolved_OtherView);
				StartCoroutine(waitSecondToOpenBottomDrawer(1.5f));
			}else if(KeyDSolvedCounter2 > 10){
				KeyDSolvedCounter2 = 2;
			}
		}
	}
	void detact_BottomDrawerSolvedOrNot(){
		// Shows only the number plate whose index equals the spinner's locker value, so a value of
		// 5 shows num5; a value outside 1 to 8 shows no plate.
		for(int a=1; a<9; a++){
			if(a == spinner.GetComponent<RotateLikeLocker>().curValue){
				numbers[a].GetComponent<Renderer>().enabled = true;
			}else{
				numbers[a].GetComponent<Renderer>().enabled = false;
			}
		}
		// BottomDrawerSolvedCounter2 latches the spinner sound and is cleared when the spinner is
		// released. The same counter also gates action_BottomDrawerSolved, which runs only while
		// it is 0.
		if(spinner.GetComponent<DragRigidbody>().pressing && BottomDrawerSolvedCounter2 == 0){
			BottomDrawerSolvedCounter2++;
			if(BottomDrawerSolvedCounter2 == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("metalSpin"));
			}
		}else if(!spinner.GetComponent<DragRigidbody>().pressing){ //reset flags to zero
			BottomDrawerSolvedCounter2 = 0;
		}
		// BottomDrawerSolvedCounter1 latches the roller sound and gates the solve check, so the
		// combination is accepted only on a frame when none of the four rollers is held.
		if(roller1.GetComponent<DragRigidbody>().pressing
		   || roller2.GetComponent<DragRigidbody>().pressing
		   || roller3.GetComponent<DragRigidbody>().pressing
		   || roller4.GetComponent<DragRigidbody>().pressing){
			if(BottomDrawerSolvedCounter1 == 0){
				BottomDrawerSolvedCounter1++;
				if(BottomDrawerSolvedCounter1 == 1){
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("rollerSound"));
				}
			}
		}else if(!roller1.GetComponent<DragRigidbody>().pressing && !roller2.GetComponent<DragRigidbody>().pressing && !roller3.GetComponent<DragRigidbody>().pressing && !roller4.GetComponent<DragRigidbody>().pressing){ //reset flags to zero
			BottomDrawerSolvedCounter1 = 0;
		}
		// Combination for the last stage: rollers 1 to 4 at 6, 7, 3 and 2.
		if(roller1.GetComponent<RotateLikeLocker>().curValue == 6
		   && roller2.GetComponent<RotateLikeLocker>().curValue == 7
		   && roller3.GetComponent<RotateLikeLocker>().curValue == 3
		   && roller4.GetComponent<RotateLikeLocker>().curValue == 2
		   && BottomDrawerSolvedCounter1 == 0){
			BottomDrawerSolvedCounter1++;
			if(BottomDrawerSolvedCounter1 == 1){
				Data.strangeBox_BottomDrawerSolved = true;
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(BottomDrawerSolvedCounter1 > 10){
				BottomDrawerSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Starts the door cutscene: after 1 second the observe camera takes over, 0.5 seconds later
	/// door3 opens, 2 seconds later control returns, and after two more waits the camera moves and
	/// the drawer closes.
	/// </summary>
	void action_BottomDrawerSolved(){
		if(Data.strangeBox_BottomDrawerSolved && BottomDrawerSolvedCounter2 == 0){
			BottomDrawerSolvedCounter2++;
			if(BottomDrawerSolvedCounter2 == 1){
				CloserPoint6.SetActive(false);
				StartCoroutine(waitSecondForObserveCamera_Door3(1f));
			}else if(BottomDrawerSolvedCounter2 > 10){
				BottomDrawerSolvedCounter2 = 2;
			}
		}
	}
	//----------------------------
	IEnumerator waitSecondToSlideOutTopDrawer(float second){
		// The activate test runs when the coroutine is started, before the wait, so a chain
		// started while the orbit camera is inactive does nothing and its later steps are never
		// reached.
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalSlide"));
			anim_topDrawer.Play("topDrawer_Open");
			CloserPoint2.SetActive(true);
		}
	}
	/// <summary>
	/// Second step of the top-drawer chain: moves the camera to the top-drawer view and schedules
	/// the keyhole opening 1.5 seconds later.
	/// </summary>
	IEnumerator waitSecondToMoveToTopDrawerSolvedOtherView(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			smoothOrbitCam.moveToCloserPoint(topDrawerSolved_OtherView);
			StartCoroutine(waitSecondToMoveToOpenCover1(1.5f));
		}
	}
	/// <summary>
	/// Last step of the top-drawer chain; activating CloserPoint3 is what lets the player reach
	/// keyB.
	/// </summary>
	IEnumerator waitSecondToMoveToOpenCover1(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 1f;
			_audio.PlayOneShot(Sfx.getSound("drawerOpen_half"));
			anim_keyHole1.Play("keyHole1_Open");
			CloserPoint3.SetActive(true);
		}
	}
	IEnumerator waitSecondToOpenMazCover(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalStickUp"));
			anim_mazCover.Play("mazCover_Open");
			CloserPoint4.SetActive(true);
		}
	}
	/// <summary>
	/// Last step of the tile-puzzle chain: closes the cover, opens keyhole 2 and activates
	/// CloserPoint5 for keyD.
	/// </summary>
	IEnumerator waitSecondToCloseMazCover(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalStickUp"));
			_audio.PlayOneShot(Sfx.getSound("drawerOpen_half"));
			anim_mazCover.Play("mazCover_Close");
			anim_keyHole2.Play("keyHole2_Open");
			CloserPoint5.SetActive(true);
		}
	}
	IEnumerator waitSecondToOpenBottomDrawer(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalSlide"));
			anim_bottomDrawer.Play("bottomDrawer_Open");
			CloserPoint6.SetActive(true);
		}
	}
	/// <summary>
	/// Has no activate test, because it is the step that turns the orbit camera off and hands audio
	/// and view to observeCamera_door3.
	/// </summary>
	IEnumerator waitSecondForObserveCamera_Door3(float second){
		yield return new WaitForSeconds(second);
		smoothOrbitCam.setAudioEnable(false);
		smoothOrbitCam.setActivate(false);
		observeCamera_door3.GetComponent<AudioListener>().enabled = true;
		observeCamera_door3.GetComponent<Camera>().enabled = true;
		StartCoroutine(waitSecondToOpenDoor3(0.5f));
	}
	IEnumerator waitSecondToOpenDoor3(float second){
		yield return new WaitForSeconds(second);
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("woodDoorSlideUp"));
		door3.GetComponent<Animation>().Play("door3_Open");
		// Enabling this collider is what makes the exit reachable once the puzzle box is done.
		doorFinal_Out.GetComponent<Collider>().enabled = true;
		StartCoroutine(waitSecondToGoBackLastCameraSystem(2f));
	}
	/// <summary>
	/// Restores the orbit camera and its audio and switches off the observe camera, in the reverse
	/// order of the handover.
	/// </summary>
	IEnumerator waitSecondToGoBackLastCameraSystem(float second){
		yield return new WaitForSeconds(second);
		observeCamera_door3.GetComponent<AudioListener>().enabled = false;
		observeCamera_door3.GetComponent<Camera>().enabled = false;
		smoothOrbitCam.setAudioEnable(true);
		smoothOrbitCam.setActivate(true);
		StartCoroutine(waitSecondToContinue(0.5f));
	}
	/// <summary>
	/// No activate test here; the orbit camera was switched back on in the previous step.
	/// </summary>
	IEnumerator waitSecondToContinue(float second){
		yield return new WaitForSeconds(second);
		smoothOrbitCam.moveToCloserPoint(bottomDrawerSolved_OtherView);
		StartCoroutine(waitSecondToMoveToBottomDrawerSolvedOtherView(1f));
	}
	/// <summary>
	/// Closes the bottom drawer; the only chain step that plays no closer-point change.
	/// </summary>
	IEnumerator waitSecondToMoveToBottomDrawerSolvedOtherView(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalSlide"));
			anim_bottomDrawer.Play("bottomDrawer_Close");
		}
	}
	/// <summary>
	/// Delayed switch of InvisHexFadeIn after the filter is found; setFilterFound sets the same
	/// switch at once without the delay.
	/// </summary>
	IEnumerator waitSecondToBlink(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			invisHex.GetComponent<InvisHexFadeIn>().switchONOFF = true;
		}
	}
	/// <summary>
	/// Closes the drawer and hides CloserPoint2, then hands on to the camera move 1 second later.
	/// </summary>
	IEnumerator waitSecondToCloseTopDrawer(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalSlide"));
			anim_topDrawer.Play("topDrawer_Close");
			CloserPoint2.SetActive(false);
			StartCoroutine(waitSecondToMoveToTopDrawerSolvedOtherView(1f));
		}
	}
	/// <summary>
	/// Delays the tile-puzzle camera move by the given time, then the cover close follows 1.5
	/// seconds later.
	/// </summary>
	IEnumerator waitSecondToMazSolved(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			CloserPoint4.SetActive(false);
			smoothOrbitCam.moveToCloserPoint(mazSolved_OtherView);
			StartCoroutine(waitSecondToCloseMazCover(1.5f));
		}
	}
}
