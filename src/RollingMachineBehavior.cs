/*
 * Drives a five-stage mechanical puzzle that must be solved in a fixed order: a roller lock with a
 * cross-shaped sliding pointer, a block slid along a grid track, five rotary pointers, an ordered
 * button code, and a key to take. Awake caches child parts by name, and Start restores stages
 * already solved, instantly, from the shared Data flags through the set methods. Each Update,
 * while the orbit camera is active and ready, the detact method of the first unsolved stage polls
 * the parts; on success it sets the Data flag and saves. The matching action method then runs once
 * and starts a timed coroutine chain of sounds, animations and camera moves that opens the next
 * stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Many int counters here act as one-shot latches. A step runs on the frame its counter moves from
/// 0 to 1. Any value above 10 folds back to 2, so a counter that keeps rising never lands on 1
/// again and never overflows. Resetting a counter to 0 re-arms its step. The _set flags mark stages
/// that the set methods replayed, so Update skips their animated action methods.
/// </summary>
public class RollingMachineBehavior : MonoBehaviour {

	/// <summary>
	/// Copied from smoothOrbitCam every Update. It gates Update's stage work. Each coroutine reads
	/// it once before its wait, so a coroutine started while it is false ends at once without
	/// effects.
	/// </summary>
	bool activate = false;

	public SmoothOrbitCam smoothOrbitCam;

	/// <summary>
	/// Camera target points for the machine's close-up views. For each unsolved stage,
	/// check_CloserPoint_ColliderEnableOrNot gives that stage's parts the opposite collider state
	/// of its point, so the parts can be clicked only while the point's own collider is off. Points
	/// 2, 4, 6 and 7 start with their colliders off in Start and are switched on as stages open.
	/// Points 2 to 7 are deactivated as their stages finish.
	/// </summary>
	public GameObject CloserPoint1, CloserPoint2, CloserPoint3, CloserPoint4, CloserPoint5, CloserPoint6, CloserPoint7;

	/// <summary>
	/// frontPanelSolved_OtherView, leftPanelSolved_OtherView and bottomSolved_OtherView are passed
	/// to smoothOrbitCam.moveToCloserPoint when those stages are solved live. The set methods that
	/// restore saved progress never move the camera.
	/// </summary>
	public GameObject frontPanelSolved_OtherView, rightPanelSolved_OtherView, leftPanelSolved_OtherView, bottomSolved_OtherView;

	/// <summary>
	/// One-shot latch for checkIf_Behavior_IsReady, so the pointer start values are written only on
	/// the first frame Data.CameraSystemsAreReady is true.
	/// </summary>
	int CameraSystemReadyCounter = 0;

	/// <summary>
	/// Set by the set methods when a stage is restored from saved data. Update runs a stage's
	/// action method only while its flag is false, so restored stages skip the animated sequence.
	/// The action methods leave these flags false and rely on their Counter2 latches instead.
	/// </summary>
	bool _setFrontPanelSolved   = false; 
	bool _setRightPanelSolved   = false;
	bool _setLeftPanelSolved    = false;
	bool _setBottomSolved       = false;
	bool _setKeyA1Taken 		= false;

	/// <summary>
	/// Counter1 latches each stage's solve detection and Counter2 latches its action method. The
	/// front, left and bottom stages also reuse one of these counters as a press-sound latch, which
	/// ties sound timing and solve timing together, as traced in those methods.
	/// </summary>
	int FrontPanelSolvedCounter1 = 0, FrontPanelSolvedCounter2 = 0;
	int RightPanelSolvedCounter1 = 0, RightPanelSolvedCounter2 = 0;
	int LeftPanelSolvedCounter1 = 0,  LeftPanelSolvedCounter2 = 0;
	int BottomSolvedCounter1 = 0, BottomSolvedCounter2 = 0;
	int KeyA1TakenCounter1 = 0, KeyA1TakenCounter2 = 0;

	/// <summary>
	/// Starts at 2, not 0, so leaving the edges does nothing until an edge has been reached once.
	/// From 0, the first frame away from all edges would count to 1 and play the closing sound at
	/// load. Hitting any edge sets it to 0, which re-arms the close step.
	/// </summary>
	int notCounter = 2;

	/// <summary>
	/// Per-edge latches for the block pointer. A value of 0 means that edge's flap has not been
	/// opened by reaching the edge since the last close; nonzero means it has. The close step in
	/// detact_FrontPanelSolvedOrNot and the open step in action_FrontPanelSolved both read them.
	/// </summary>
	int xMinCounter = 0, xMaxCounter = 0, yMinCounter = 0, yMaxCounter = 0, trigNameCounter = 0;
	/// <summary>
	/// Count1 latches each button's press handling. btnK, btnW, btnL and btnT reset their own
	/// Count1 and their press flag in the same step, so each press of them is handled once and they
	/// pop straight back.
	/// </summary>
	int btnOCount1 = 0, btnACount1 = 0, btnHCount1 = 0, btnSCount1 = 0, btnKCount1 = 0, btnWCount1 = 0, btnLCount1 = 0, btnTCount1 = 0;
	/// <summary>
	/// Count2 latches the release handling of btnO, btnA, btnH and btnS. Starting at 2 keeps the
	/// release branch from firing at load, when no button is down. A press sets it to 0, so the
	/// next release is handled once.
	/// </summary>
	int btnOCount2 = 2, btnACount2 = 2, btnHCount2 = 2, btnSCount2 = 2;

	/// <summary>
	/// Filled in Awake from children with matching names. A child that is missing leaves its field
	/// null, and the first method that calls GetComponent on that field throws.
	/// </summary>
	Transform mazCover, clockCover, drawer, buttonCover, keyCover, keyA1;

	Transform blockPointer, xMaxB, xMinB, yMaxB, yMinB, roller1, roller2, roller3, roller4, gear, spinner;
	
	/// <summary>
	/// Clamp box for blockPointer's local x and y, applied every frame in
	/// detact_FrontPanelSolvedOrNot. Mathf.Clamp returns these exact bounds, so the edge checks
	/// there can compare with == and still match.
	/// </summary>
	float xMAX = 0.03969955f, xMIN = -0.03929901f;
	float yMAX = 0.3f, yMIN = 0.2200003f;

	Transform mazBlock, pointer1, pointer2, pointer3, pointer4, pointer5;

	Transform btnO, btnK, btnA, btnW, btnH, btnL, btnS, btnT, disc;


	/// <summary>
	/// Set only by waitSecondToOpenRightCover. While it is true, Update raises speed by 0.0005 per
	/// frame until it reaches 0.5 and writes it to the gear and spinner animation states. Starting
	/// from 0 this takes about 1000 frames, so the spin-up time depends on the frame rate.
	/// </summary>
	bool speedUp = false;
	float speed = 0.0f;


	/// <summary>
	/// Edge latches for the camera's clicked target. clickedNull stops all drags once when the
	/// target becomes null. clickedNotNull re-arms that step when one of CloserPoint1 to
	/// CloserPoint4 is targeted.
	/// </summary>
	int clickedNull = 0, clickedNotNull = 0;

	/************** Front Panel ***************/
	[Header("FrontPanel")]
	public bool xRuns;
	/// <summary>
	/// yRuns is true while blockPointer's x lies within range of 0, the vertical track. xRuns is
	/// true while its y lies within range of correctY[0], the horizontal track. Together they
	/// choose the Rigidbody constraints each frame.
	/// </summary>
	public bool yRuns;
	/// <summary>
	/// flip1 to flip8 are found one level down, inside children block1 to block8. The right panel
	/// is solved once all eight report CheckWasOpen.open.
	/// </summary>
	Transform flip1, flip2, flip3, flip4, flip5, flip6, flip7, flip8;
	/// <summary>
	/// Hold the clamped position read back in detact_FrontPanelSolvedOrNot for the snap tests.
	/// </summary>
	float randomValueY;
	float randomValueX;
	/// <summary>
	/// One-entry targets for the front panel's cross track: correctX[0] is the x of the vertical
	/// line and correctY[0] is the y of the horizontal line. Both are filled at the end of Start.
	/// </summary>
	float[] correctX;
	float[] correctY;
	/// <summary>
	/// Half-width of the snap band around each front-panel track line: 0.0005 on each side.
	/// </summary>
	float range = 0.0005f;
	Vector3 clampedpos;
	/******************************************/

	/************ Right Panel Part ************/
	float zMAX2 = 0.4399516f, zMIN2 = 0.38026f;
	float yMAX2 = 0.31164f, yMIN2 = 0.19209f;
	/// <summary>
	/// Snap tolerance for the grid, 0.0015 on each side. This is three times the front panel's
	/// tolerance and far smaller than the gaps of about 0.06 between grid lines, so node bands and
	/// stretch bands never overlap.
	/// </summary>
	float range2 = 0.0015f;
	/// <summary>
	/// Hold mazBlock's clamped y and z for the current frame. detectPoints and detectLines both
	/// read these stored values rather than the live position, which detectPoints may already have
	/// moved.
	/// </summary>
	float randomValueY2;
	float randomValueZ2;
	/// <summary>
	/// Grid node coordinates, indexed 0 to 19 and filled in Start. There are five rows of y from
	/// 0.37169 down to 0.13223 and five columns of z from 0.4399516 down to 0.2; leaving out the
	/// four corners and the centre gives 20 nodes. The rows hold nodes 0 to 2, 3 to 7, 8 to 11, 12
	/// to 16 and 17 to 19.
	/// </summary>
	float[] correctZ2;
	float[] correctY2;
	Vector3 clampedpos2;
	/******************************************/

	[HideInInspector]public AudioSource _audio;
	/// <summary>
	/// Progress through the ordered button code H, A, O, S. Only checkBtns sets and clears these
	/// flags; detact_BottomSolvedOrNot solves the stage when all four are true.
	/// </summary>
	public bool passO = false, passA = false, passH = false, passS = false;

	/// <summary>
	/// Caches parts by scanning only the direct children of this object and matching exact names;
	/// children with other names are ignored. It also looks one level deeper, for disc inside
	/// drawer and for each flip inside its block, so those parts must sit at exactly that depth.
	/// </summary>
	void Awake(){

		_audio = GetComponent<AudioSource>();

		foreach (Transform neat in transform) {
			string name = neat.name;

			switch (name) {
			case "xMaxB": 			xMaxB 		= neat;		break;
			case "xMinB": 			xMinB 		= neat;		break;
			case "yMaxB": 			yMaxB 		= neat;		break;
			case "yMinB": 			yMinB 		= neat;		break;
			
			case "roller1": 		roller1 	= neat;		break;
			case "roller2": 		roller2 	= neat;		break;
			case "roller3": 		roller3 	= neat;		break;
			case "roller4": 		roller4 	= neat;		break;

			case "blockPointer": 	blockPointer = neat;	break;

			case "mazBlock":		mazBlock 	= neat;		break;
			case "mazCover":		mazCover 	= neat;		break;

			case "pointer1": 	 	pointer1 	= neat; 	break;
			case "pointer2": 	 	pointer2 	= neat; 	break;
			case "pointer3": 	 	pointer3 	= neat; 	break;
			case "pointer4": 	 	pointer4 	= neat; 	break;
			case "pointer5": 	 	pointer5 	= neat; 	break;

			case "clockCover":		clockCover 	= neat; 	break;

			case "drawer":			drawer 		= neat; 	

				foreach (Transform neat1 in drawer) {
					string name1 = neat1.name;

					switch (name1) {
						case "disc":		disc 		= neat1;	break;
					}
				}
			break;

			case "buttonCover":		buttonCover = neat; 	break;

			case "keyCover":		keyCover 	= neat; 	break;
			case "keyA1":			keyA1 		= neat; 	break;

			case "gear":			gear 		= neat; 	break;
			case "spinner":			spinner 	= neat; 	break;

			// Each block child is searched only for the flip with its own number, so flip3 placed
			// under block1 would not be found.
			case "block1":
				foreach (Transform flip in neat) {
					string flipname = flip.name;

					switch (flipname) {
						case "flip1":		flip1 = flip;	break;
					}
				}
				break;
			case "block2":
				foreach (Transform flip in neat) {
					string flipname = flip.name;

					switch (flipname) {
						case "flip2":		flip2 = flip;	break;
					}
				}
				break;
			case "block3":
				foreach (Transform flip in neat) {
					string flipname = flip.name;

					switch (flipname) {
						case "flip3":		flip3 = flip;	break;
					}
				}
				break;
			case "block4":
				foreach (Transform flip in neat) {
					string flipname = flip.name;

					switch (flipname) {
						case "flip4":		flip4 = flip;	break;
					}
				}
				break;
			case "block5":
				foreach (Transform flip in neat) {
					string flipname = flip.name;

					switch (flipname) {
						case "flip5":		flip5 = flip;	break;
					}
				}
				break;
			case "block6":
				foreach (Transform flip in neat) {
					string flipname = flip.name;

					switch (flipname) {
						case "flip6":		flip6 = flip;	break;
					}
				}
				break;
			case "block7":
				foreach (Transform flip in neat) {
					string flipname = flip.name;

					switch (flipname) {
						case "flip7":		flip7 = flip;	break;
					}
				}
				break;
			case "block8":
				foreach (Transform flip in neat) {
					string flipname = flip.name;

					switch (flipname) {
						case "flip8":		flip8 = flip;	break;
					}
				}
				break;
			case "btnO":			btnO 		= neat;		break;
			case "btnK":			btnK 		= neat;		break;
			case "btnA":			btnA 		= neat;		break;
			case "btnW":			btnW 		= neat;		break;
			case "btnH":			btnH 		= neat;		break;
			case "btnL":			btnL 		= neat;		break;
			case "btnS":			btnS 		= neat;		break;
			case "btnT":			btnT 		= neat;		break;
			}
		}
	}

	// Use this for initialization
	void Start () {

		// Start runs after Awake, so keyA1 is already cached when it is registered in
		// Data.removeableObjects under the key keyA1.
		Data.removeableObjects.Add("keyA1", keyA1);
		
		/* Right Panel Part */
		correctY2 = new float[20];
		correctZ2 = new float[20];
		
		// Each row of these assignments sets one node, y first and then z. Nodes in one row share
		// a y value, except that node 12's y differs from the rest of its row by 0.0000003. Nodes
		// in one column share a z value, which detectLines relies on when it checks one node's
		// coordinate and snaps to another's.
		correctY2[0] = 0.37169f;  correctZ2[0] = 0.3801f;
		correctY2[1] = 0.37169f;  correctZ2[1] = 0.32f;
		correctY2[2] = 0.37169f;  correctZ2[2] = 0.25997f;
		correctY2[3] = 0.31154f;  correctZ2[3] = 0.4399516f;
		correctY2[4] = 0.31154f;  correctZ2[4] = 0.3801f;
		correctY2[5] = 0.31154f;  correctZ2[5] = 0.32f;
		correctY2[6] = 0.31154f;  correctZ2[6] = 0.25997f;
		correctY2[7] = 0.31154f;  correctZ2[7] = 0.2f;
		correctY2[8] = 0.2521054f;  correctZ2[8] = 0.4399516f;
		correctY2[9] = 0.2521054f;  correctZ2[9] = 0.3801f;
		correctY2[10] = 0.2521054f;  correctZ2[10] = 0.25997f;
		correctY2[11] = 0.2521054f;  correctZ2[11] = 0.2f;
		correctY2[12] = 0.1919203f;  correctZ2[12] = 0.4399516f;
		correctY2[13] = 0.19192f;  correctZ2[13] = 0.3801f;
		correctY2[14] = 0.19192f;  correctZ2[14] = 0.32f;
		correctY2[15] = 0.19192f;  correctZ2[15] = 0.25997f;
		correctY2[16] = 0.19192f;  correctZ2[16] = 0.2f;
		correctY2[17] = 0.13223f;  correctZ2[17] = 0.3801f;
		correctY2[18] = 0.13223f;  correctZ2[18] = 0.32f;
		correctY2[19] = 0.13223f;  correctZ2[19] = 0.25997f;
		

		// Points for stages that start locked get their colliders turned off, so those views
		// cannot be clicked until a set method or a coroutine turns them on. CloserPoint1, 3 and 5
		// keep the state the scene gave them.
		CloserPoint2.GetComponent<Collider>().enabled = false;
		CloserPoint4.GetComponent<Collider>().enabled = false;
		CloserPoint6.GetComponent<Collider>().enabled = false;
		CloserPoint7.GetComponent<Collider>().enabled = false;

		// Replays saved progress in stage order. Each call does nothing if its flag is false. Each
		// later call undoes part of what the one before it set up; for example,
		// setRightPanelSolved deactivates the CloserPoint2 that setFrontPanelSolved enabled. The
		// calls must therefore stay in this order.
		setFrontPanelSolved(Data.rollingMachine_FrontPanelSolved);
		setRightPanelSolved(Data.rollingMachine_RightPanelSolved);
		setLeftPanelSolved(Data.rollingMachine_LeftPanelSolved);
		setBottomSolved(Data.rollingMachine_BottomSolved);
		setKeyA1Taken(Data.rollingMachine_KeyA1Taken);


		/* Front Panel Part */
		correctX = new float[1];
		correctY = new float[1];

		correctX[0] = 0.0f;
		correctY[0] = 0.26f;

		
	}

	/// <summary>
	/// Runs the stage chain. checkIf_Behavior_IsReady runs every frame, even while the camera is
	/// inactive. Everything else waits until the camera is active, Data.CameraSystemsAreReady is
	/// true and smoothOrbitCam.preventFirstGo is true.
	/// </summary>
	void Update() {

		activate = smoothOrbitCam.isActivate();

		checkIf_Behavior_IsReady();

		if (activate == true && Data.CameraSystemsAreReady == true && smoothOrbitCam.preventFirstGo == true) {

			check_CloserPoint_ColliderEnableOrNot();

			// Each stage line runs detection while its own Data flag is false and the previous
			// stage's flag is true. Once the flag turns true, it runs the action once, unless the
			// stage was restored at load. Because each line is an if/else, a stage's action starts
			// on the frame after detection sets its flag. The next line already sees the new flag,
			// though, so the next stage's detection can begin in that same frame.
			if (Data.rollingMachine_FrontPanelSolved == false) { 				detact_FrontPanelSolvedOrNot();	} else if (Data.rollingMachine_FrontPanelSolved == true && _setFrontPanelSolved == false) { 				action_FrontPanelSolved();		}
			if (Data.rollingMachine_RightPanelSolved == false && Data.rollingMachine_FrontPanelSolved == true) { 	detact_RightPanelSolvedOrNot();	} else if (Data.rollingMachine_RightPanelSolved == true && Data.rollingMachine_FrontPanelSolved == true && _setRightPanelSolved == false) { action_RightPanelSolved(); 	}
			if (Data.rollingMachine_LeftPanelSolved == false && Data.rollingMachine_RightPanelSolved == true) { 	detact_LeftPanelSolvedOrNot();		}	else if (Data.rollingMachine_LeftPanelSolved == true && Data.rollingMachine_RightPanelSolved == true && _setLeftPanelSolved == false) { 	action_LeftPanelSolved(); 		}
			if (Data.rollingMachine_BottomSolved == false && Data.rollingMachine_LeftPanelSolved == true) { 		detact_BottomSolvedOrNot(); 	}	else if (Data.rollingMachine_BottomSolved == true && Data.rollingMachine_LeftPanelSolved == true && _setBottomSolved == false) {	 	action_BottomSolved(); 			}
			if (Data.rollingMachine_KeyA1Taken == false && Data.rollingMachine_BottomSolved == true) { 			detact_KeyA1TakenOrNot(); 		}	else if (Data.rollingMachine_KeyA1Taken == true && Data.rollingMachine_BottomSolved == true && _setKeyA1Taken == false) { 	action_KeyA1Taken();	}
			// Spin-up after the front panel is solved live. speed climbs by 0.0005 a frame and
			// stops rising once it reaches 0.5. Both animation states get the current value every
			// frame.
			if (speedUp == true) {
				if (speed < 0.5f) {
					speed += 0.0005f;
				}
				gear.GetComponent<Animation>()["gear_rotate"].speed = speed;
				spinner.GetComponent<Animation>()["spinner_rotate"].speed = speed;
			}

			// Edge detection on the camera's clicked target. The first frame with no target stops
			// dragging on the disc, all rollers, the pointers and mazBlock; this includes the
			// first active frame if nothing is targeted. clickedNull then stays nonzero, so the
			// step does not repeat. Targeting CloserPoint1, 2, 3 or 4 resets clickedNull to 0 and
			// arms it again; other points do not.
			if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0) {
			
				clickedNull++;
				if (clickedNull == 1) {
					disc.GetComponent<DragRigidbody>().stopDragging();
					roller1.GetComponent<DragRigidbody>().stopDragging();
					roller2.GetComponent<DragRigidbody>().stopDragging();
					roller3.GetComponent<DragRigidbody>().stopDragging();
					roller4.GetComponent<DragRigidbody>().stopDragging();
					pointer1.GetComponent<DragRigidbody>().stopDragging();
					pointer2.GetComponent<DragRigidbody>().stopDragging();
					pointer3.GetComponent<DragRigidbody>().stopDragging();
					pointer4.GetComponent<DragRigidbody>().stopDragging();
					pointer5.GetComponent<DragRigidbody>().stopDragging();
					mazBlock.GetComponent<DragRigidbody>().stopDragging();
					clickedNotNull = 0;
				} else {
					if (clickedNull > 10) {
						clickedNull = 2;
					}
				}
			} else {
				if (smoothOrbitCam.clickedTargetCloserPoint != null) {
					if (smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint1") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2") || 
						smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint4")) {
						if (clickedNotNull == 0) {

							clickedNotNull++;
							if (clickedNotNull == 1) {
								clickedNull = 0;
								
							} else {
								if (clickedNotNull > 10) {
									clickedNotNull = 2;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Puts the front panel straight into its solved pose without sounds or camera moves. The
	/// rollers and blockPointer lose their colliders. roller1 and roller4 are set through
	/// RotateLikeLocker, while roller2 and roller3 get their z rotation written directly. All four
	/// edge flaps and the maze cover open, and CloserPoint2 becomes clickable. Gear and spinner
	/// loop at speed 0.5 at once, with no ramp, because speedUp stays false.
	/// </summary>
	void setFrontPanelSolved(bool FrontPanelSolved) {
		if (FrontPanelSolved == true) {

			bool collideState = false;
			roller4.		GetComponent<Collider>().enabled = collideState;
			roller3.		GetComponent<Collider>().enabled = collideState;
			roller2.		GetComponent<Collider>().enabled = collideState;
			roller1.		GetComponent<Collider>().enabled = collideState;
			blockPointer.	GetComponent<Collider>().enabled = collideState;

			roller1.GetComponent<RotateLikeLocker>().setValue("roller1", 6);

			roller2.localEulerAngles = new Vector3(roller2.localEulerAngles.x, roller2.localEulerAngles.y, 270.0f);
			roller3.localEulerAngles = new Vector3(roller3.localEulerAngles.x, roller3.localEulerAngles.y, 90.0f);

			roller4.GetComponent<RotateLikeLocker>().setValue("roller4", 4);

			xMinB.		GetComponent<Animation>().Play("xMinB_Open");
			xMaxB.		GetComponent<Animation>().Play("xMaxB_Open");
			yMinB.		GetComponent<Animation>().Play("yMinB_Open");
			yMaxB.		GetComponent<Animation>().Play("yMaxB_Open");


			CloserPoint2.GetComponent<Collider>().enabled = true;


			mazCover.	GetComponent<Animation>().Play("mazCover_Open");

			CloserPoint2.GetComponent<Collider>().enabled = true;

			gear.		GetComponent<Animation>().wrapMode = WrapMode.Loop;
			gear.		GetComponent<Animation>()["gear_rotate"].speed = 0.5f;
			gear.		GetComponent<Animation>().Play("gear_rotate");

			spinner.	GetComponent<Animation>().wrapMode = WrapMode.Loop;
			spinner.	GetComponent<Animation>()["spinner_rotate"].speed = 0.5f;
			spinner.	GetComponent<Animation>().Play("spinner_rotate");
			
			_setFrontPanelSolved = true;
		}
	}

	/// <summary>
	/// Restores the solved maze. Its point is deactivated, and mazBlock is frozen by disabling its
	/// collider and making its Rigidbody kinematic. CloserPoint7 becomes clickable, and the maze
	/// cover closes as the clock cover opens. Start calls it after setFrontPanelSolved, so it
	/// overrides the CloserPoint2 state that method set.
	/// </summary>
	void setRightPanelSolved(bool RightPanelSolved) {
		if (RightPanelSolved == true) {

			CloserPoint2.SetActive(false);
			CloserPoint7.GetComponent<Collider>().enabled = true;
			mazBlock.GetComponent<Collider>().enabled = false;
			mazBlock.GetComponent<Rigidbody>().isKinematic = true;

			mazCover.	GetComponent<Animation>().Play("mazCover_Close");
		
			clockCover.	GetComponent<Animation>().Play("clockCover_Open");

			
			_setRightPanelSolved = true;
		}
	}

	/// <summary>
	/// Restores the solved pointers. CloserPoint3 and CloserPoint7 are deactivated and the pointer
	/// colliders are turned off. The clock cover closes and the drawer and button cover open.
	/// CloserPoint4, CloserPoint5, the disc and all eight buttons get their colliders, which
	/// matches the end state of waitSecondToCloseClockCover.
	/// </summary>
	void setLeftPanelSolved(bool LeftPanelSolved) {
		if (LeftPanelSolved == true) {

			CloserPoint3.SetActive(false);
			CloserPoint7.SetActive(false);

			bool a = false;
			pointer5.GetComponent<Collider>().enabled = a;
			pointer4.GetComponent<Collider>().enabled = a;
			pointer3.GetComponent<Collider>().enabled = a;
			pointer2.GetComponent<Collider>().enabled = a;
			pointer1.GetComponent<Collider>().enabled = a;

			clockCover.	GetComponent<Animation>().Play("clockCover_Close");
			
			drawer.GetComponent<Animation>().Play("drawer_Open");
			
			buttonCover.GetComponent<Animation>().Play("buttonCover_Open");

			CloserPoint4.GetComponent<Collider>().enabled = true;
			CloserPoint5.GetComponent<Collider>().enabled = true;

			a = true;
			disc.	GetComponent<Collider>().enabled = a;
			btnT.	GetComponent<Collider>().enabled = a;
			btnS.	GetComponent<Collider>().enabled = a;
			btnL.	GetComponent<Collider>().enabled = a;
			btnH.	GetComponent<Collider>().enabled = a;
			btnW.	GetComponent<Collider>().enabled = a;
			btnA.	GetComponent<Collider>().enabled = a;
			btnK.	GetComponent<Collider>().enabled = a;
			btnO.	GetComponent<Collider>().enabled = a;
			
			_setLeftPanelSolved = true;
		}
	}

	/// <summary>
	/// Restores the solved button code. The drawer and button cover close and the button colliders
	/// go off. The key is exposed with its collider on and its pop-out animation played, as at the
	/// end of waitSecondToPopKeyA1. CloserPoint6 becomes the clickable view for this area.
	/// </summary>
	void setBottomSolved(bool BottomSolved) {
		if (BottomSolved == true) {

			CloserPoint4.SetActive(false);
			CloserPoint5.SetActive(false);

			bool a = false;
			btnT.GetComponent<Collider>().enabled = a;
			btnS.GetComponent<Collider>().enabled = a;
			btnL.GetComponent<Collider>().enabled = a;
			btnH.GetComponent<Collider>().enabled = a;
			btnW.GetComponent<Collider>().enabled = a;
			btnA.GetComponent<Collider>().enabled = a;
			btnK.GetComponent<Collider>().enabled = a;
			btnO.GetComponent<Collider>().enabled = a;

			drawer.		GetComponent<Animation>().Play("drawer_Close");

			buttonCover.GetComponent<Animation>().Play("buttonCover_Close");

			keyA1.		GetComponent<Collider>().enabled = true;

			keyCover.	GetComponent<Animation>().Play("keyCover_Open");

			keyA1.		GetComponent<Animation>().Play("keyA1_Out");

			CloserPoint6.GetComponent<Collider>().enabled = true;
			
			_setBottomSolved = true;
		}
	}

	/// <summary>
	/// Restores a taken key: the key object and its point are deactivated and the key cover closes.
	/// Start calls it last, so it hides the key that setBottomSolved has just exposed.
	/// </summary>
	void setKeyA1Taken(bool KeyA1Taken) {
		if (KeyA1Taken == true) {

			CloserPoint6.SetActive(false);
			
			keyA1.gameObject.	SetActive(false);

			keyCover.			GetComponent<Animation>().Play("keyCover_Close");
			
			_setKeyA1Taken = true;
		}
	}

	/// <summary>
	/// Passes start values to each pointer's RotateLikeLocker.setValue once, on the first frame the
	/// camera systems report ready: 24, 12, 11, 5 and 28. The left panel is solved only when all
	/// five read 1, so these are the values the player turns from.
	/// </summary>
	void checkIf_Behavior_IsReady() {
		if (Data.CameraSystemsAreReady == true && CameraSystemReadyCounter == 0) {

			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1) {

				pointer1.GetComponent<RotateLikeLocker>().setValue("pointer1", 24);
				pointer2.GetComponent<RotateLikeLocker>().setValue("pointer2", 12);
				pointer3.GetComponent<RotateLikeLocker>().setValue("pointer3", 11);
				pointer4.GetComponent<RotateLikeLocker>().setValue("pointer4", 5);
				pointer5.GetComponent<RotateLikeLocker>().setValue("pointer5", 28);

			} else {
				if (CameraSystemReadyCounter > 10) { CameraSystemReadyCounter = 2; }
			}
		}
	}

	/// <summary>
	/// Every frame, gives each unsolved stage's parts the inverse of the matching point's collider
	/// state, so the parts can be clicked only while that collider is off. Solved stages are
	/// skipped, so their parts stay as the set or action methods left them. The bottom stage uses
	/// two points: CloserPoint4 drives the disc and CloserPoint5 drives the eight buttons.
	/// </summary>
	void check_CloserPoint_ColliderEnableOrNot() {
		bool a;

		// Example: if CloserPoint1's collider is enabled, a is false, so blockPointer and all four
		// rollers cannot be clicked. Once that collider is disabled, all five become clickable.
		if (CloserPoint1 != null && Data.rollingMachine_FrontPanelSolved == false) {
			a = (!CloserPoint1.GetComponent<Collider>().enabled); blockPointer.GetComponent<Collider>().enabled = a;
			roller4.GetComponent<Collider>().enabled = a;
			roller3.GetComponent<Collider>().enabled = a;
			roller2.GetComponent<Collider>().enabled = a;
			roller1.GetComponent<Collider>().enabled = a;
		}

		if (CloserPoint2 != null && Data.rollingMachine_RightPanelSolved == false) {
			mazBlock.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
		}

		if (CloserPoint3 != null && Data.rollingMachine_LeftPanelSolved == false) {
			a =(!CloserPoint3.GetComponent<Collider>().enabled); pointer5.GetComponent<Collider>().enabled = a;
			pointer4.GetComponent<Collider>().enabled = a;
			pointer3.GetComponent<Collider>().enabled = a;
			pointer2.GetComponent<Collider>().enabled = a;
			pointer1.GetComponent<Collider>().enabled = a;
		}

		if (CloserPoint4 != null && Data.rollingMachine_BottomSolved == false) {
			disc.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
		}

		if (CloserPoint5 != null && Data.rollingMachine_BottomSolved == false) {
			a = (!CloserPoint5.GetComponent<Collider>().enabled); btnT.GetComponent<Collider>().enabled = a;
			btnS.GetComponent<Collider>().enabled = a;
			btnL.GetComponent<Collider>().enabled = a;
			btnH.GetComponent<Collider>().enabled = a;
			btnW.GetComponent<Collider>().enabled = a;
			btnA.GetComponent<Collider>().enabled = a;
			btnK.GetComponent<Collider>().enabled = a;
			btnO.GetComponent<Collider>().enabled = a;
		}

		if (CloserPoint6 != null && Data.rollingMachine_KeyA1Taken == false) {
			keyA1.GetComponent<Collider>().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
		}

	}

	/// <summary>
	/// Polls the front panel each frame until it is solved. It clamps blockPointer into its box,
	/// works out which cross track the pointer is on and sets the Rigidbody constraints to match,
	/// drives the four edge flaps, plays the roller sound, and finally checks the roller code 6, 7,
	/// 3, 4.
	/// </summary>
	void detact_FrontPanelSolvedOrNot() {
		// The clamped position is written back before anything reads it, so the snapping and the
		// exact edge comparisons below see the clamped value.
		clampedpos = blockPointer.localPosition; 
		clampedpos.x = Mathf.Clamp(blockPointer.localPosition.x, xMIN, xMAX);
		clampedpos.y = Mathf.Clamp(blockPointer.localPosition.y, yMIN, yMAX);
		blockPointer.localPosition = clampedpos;

		randomValueX = blockPointer.localPosition.x;
		// Example: at x = 0.0003 the pointer is within 0.0005 of the vertical line, so x snaps to
		// correctX[0] = 0 and yRuns lets it slide in y. At x = 0.002, yRuns is false.
		if (randomValueX > 0 - range && randomValueX < 0 + range) {
			if (randomValueX > 0 - range && randomValueX < 0 + range) { blockPointer.localPosition = new Vector3(correctX[0], blockPointer.localPosition.y, blockPointer.localPosition.z); }
			yRuns = true;
		} else { yRuns = false; }
		
		randomValueY = blockPointer.localPosition.y;
		// Example: at y = 0.2597 the pointer is within 0.0005 of correctY[0] = 0.26, so y snaps to
		// 0.26 and xRuns lets it slide in x.
		if (randomValueY > correctY[0] - range && randomValueY < correctY[0] + range) { 
			if (randomValueY > correctY[0] - range && randomValueY < correctY[0] + range) { blockPointer.localPosition = new Vector3(blockPointer.localPosition.x, correctY[0], blockPointer.localPosition.z); }
			xRuns = true;
		} else { xRuns = false; }


		// Four cases pick the constraints. On the vertical line only, x is frozen; on the
		// horizontal line only, y is frozen; at the crossing, both are free. Off both lines,
		// everything is frozen and the pointer is put back at the crossing (0, 0.26). Z and
		// rotation are frozen in every case.
		if(yRuns == true && xRuns == false) {
			blockPointer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX |
																	RigidbodyConstraints.FreezeRotation;
		}

		if(yRuns == false && xRuns == true) {
			blockPointer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY |
																	RigidbodyConstraints.FreezeRotation;
		}

		if(yRuns == true && xRuns == true) {
			blockPointer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ	| RigidbodyConstraints.FreezeRotation;
		}

		if(yRuns == false && xRuns == false) {
			blockPointer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX |
																	RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
			blockPointer.localPosition = new Vector3(0.0f, correctY[0], blockPointer.localPosition.z);
		}

		// Reaching an edge is detected by exact equality with the clamp bound. On the first frame
		// at the edge, this plays the sound, opens that flap and sets notCounter to 0. While the
		// pointer stays there the counter keeps rising and folds back to 2 above 10, so the flap
		// opens once per visit.
		if (blockPointer.localPosition.x == xMIN) {
			xMinCounter++;
			if (xMinCounter == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("putPoker"));
				
				xMinB.		GetComponent<Animation>().Play("xMinB_Open");
				notCounter = 0;
			} else {
				if (xMinCounter > 10) { xMinCounter = 2; }
			}
		}

		if (blockPointer.localPosition.x == xMAX) {
			xMaxCounter++;
			if (xMaxCounter == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("putPoker"));

				xMaxB.		GetComponent<Animation>().Play("xMaxB_Open");
				notCounter = 0;
			} else {
				if (xMaxCounter > 10) { xMaxCounter = 2; }
			}
		}

		if (blockPointer.localPosition.y == yMIN) {
			yMinCounter++;
			if (yMinCounter == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("putPoker"));

				yMinB.		GetComponent<Animation>().Play("yMinB_Open");
				notCounter = 0;
			} else {
				if (yMinCounter > 10) { yMinCounter = 2; }
			}
		}

		if (blockPointer.localPosition.y == yMAX) {
			yMaxCounter++;
			if (yMaxCounter == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("putPoker"));

				yMaxB.		GetComponent<Animation>().Play("yMaxB_Open");
				notCounter = 0;
			} else {
				if (yMaxCounter > 10) { yMaxCounter = 2; }
			}
		}
		
		// The close step runs on the first frame the pointer is on no edge after having touched
		// one. It plays the sound, closes only the flaps whose counters are nonzero, and zeroes
		// all four counters so each edge can open again.
		if (blockPointer.localPosition.x != xMIN && blockPointer.localPosition.x != xMAX &&
			blockPointer.localPosition.y != yMIN && blockPointer.localPosition.y != yMAX) {

			notCounter++;
			if (notCounter == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("putPoker"));
				if (xMinCounter != 0) { xMinB.GetComponent<Animation>().Play("xMinB_Close");	}
				if (xMaxCounter != 0) { xMaxB.GetComponent<Animation>().Play("xMaxB_Close");	}
				if (yMinCounter != 0) { yMinB.GetComponent<Animation>().Play("yMinB_Close"); 	}
				if (yMaxCounter != 0) { yMaxB.GetComponent<Animation>().Play("yMaxB_Close"); 	}

				xMinCounter = xMaxCounter = yMinCounter = yMaxCounter = 0;

			} else {
				if (notCounter > 10) { notCounter = 2; }
			}
		}


		// FrontPanelSolvedCounter2 also serves as a press-sound latch here. rollerSound plays once
		// when any roller starts being pressed and is re-armed only after all four rollers are
		// released.
		if (roller1.GetComponent<DragRigidbody>().pressing == true ||
			roller2.GetComponent<DragRigidbody>().pressing == true ||
			roller3.GetComponent<DragRigidbody>().pressing == true ||
			roller4.GetComponent<DragRigidbody>().pressing == true) {
			if (FrontPanelSolvedCounter2 == 0) {
				FrontPanelSolvedCounter2++;
				if (FrontPanelSolvedCounter2 == 1) {
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("rollerSound"));
				}
			}
		} else if (roller1.GetComponent<DragRigidbody>().pressing == false &&
			roller2.GetComponent<DragRigidbody>().pressing == false &&
			roller3.GetComponent<DragRigidbody>().pressing == false &&
			roller4.GetComponent<DragRigidbody>().pressing == false) {
			FrontPanelSolvedCounter2 = 0;
		}

		// The panel is solved when the rollers read 6, 7, 3 and 4. The Data flag is set before
		// saving, so the save includes the solved stage. Resetting FrontPanelSolvedCounter2 to 0
		// re-arms that counter for action_FrontPanelSolved, which runs from the next frame. An
		// empty Data.curFileName saves with no name argument; otherwise the current file name is
		// passed.
		if (roller1.GetComponent<RotateLikeLocker>().curValue == 6 && roller2.GetComponent<RotateLikeLocker>().curValue == 7 &&
			roller3.GetComponent<RotateLikeLocker>().curValue == 3 && roller4.GetComponent<RotateLikeLocker>().curValue == 4 &&
			FrontPanelSolvedCounter1 == 0) {

			FrontPanelSolvedCounter1++;
			if (FrontPanelSolvedCounter1 == 1) {
				Data.rollingMachine_FrontPanelSolved = true;
				FrontPanelSolvedCounter2 = 0;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("takeMetal2"));

				if (Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(); } else if (!Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(Data.curFileName); }
			} else {
				if (FrontPanelSolvedCounter1 > 10) { FrontPanelSolvedCounter1 = 2; }
			}
		}
	}

	/// <summary>
	/// Runs once after the front panel is solved live, latched by FrontPanelSolvedCounter2. It
	/// locks the rollers and the pointer. It opens only the flaps whose edge counters are 0,
	/// because flaps touched since the last close are already open. Then it starts the 0.5 s delay
	/// before the camera move and the opening of the right cover.
	/// </summary>
	void action_FrontPanelSolved() {
		if (Data.rollingMachine_FrontPanelSolved == true && FrontPanelSolvedCounter2 == 0) {

			FrontPanelSolvedCounter2++;
			if (FrontPanelSolvedCounter2 == 1) {

				bool collideState = false;
				roller4.		GetComponent<Collider>().enabled = collideState;
				roller3.		GetComponent<Collider>().enabled = collideState;
				roller2.		GetComponent<Collider>().enabled = collideState;
				roller1.		GetComponent<Collider>().enabled = collideState;
				blockPointer.	GetComponent<Collider>().enabled = collideState;
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("putPoker"));
				if (xMinCounter == 0) { xMinB.GetComponent<Animation>().Play("xMinB_Open"); }
				if (xMaxCounter == 0) { xMaxB.GetComponent<Animation>().Play("xMaxB_Open"); }
				if (yMinCounter == 0) { yMinB.GetComponent<Animation>().Play("yMinB_Open"); }
				if (yMaxCounter == 0) { yMaxB.GetComponent<Animation>().Play("yMaxB_Open"); }

				StartCoroutine(waitSecondToMoveToFrontPanelSolved(0.5f));
			} else {
				if (FrontPanelSolvedCounter2 > 10) { FrontPanelSolvedCounter2 = 2; }
			}
		}	
	}
	
	/// <summary>
	/// Polls the maze each frame. It clamps mazBlock into the current box and stores its z and y.
	/// detectPoints and then detectLines snap the block and reshape the box. The panel is solved
	/// when all eight flips report open.
	/// </summary>
	void detact_RightPanelSolvedOrNot() {
		clampedpos2 = mazBlock.localPosition;
		clampedpos2.z = Mathf.Clamp(mazBlock.localPosition.z, zMIN2, zMAX2);
		clampedpos2.y = Mathf.Clamp(mazBlock.localPosition.y, yMIN2, yMAX2);
		mazBlock.localPosition = clampedpos2;

		randomValueZ2 = mazBlock.localPosition.z;
		randomValueY2 = mazBlock.localPosition.y;

		detectPoints();
		detectLines();

		if (flip1.GetComponent<CheckWasOpen>().open == true && flip2.GetComponent<CheckWasOpen>().open == true &&
			flip3.GetComponent<CheckWasOpen>().open == true && flip4.GetComponent<CheckWasOpen>().open == true &&
			flip5.GetComponent<CheckWasOpen>().open == true && flip6.GetComponent<CheckWasOpen>().open == true &&
			flip7.GetComponent<CheckWasOpen>().open == true && flip8.GetComponent<CheckWasOpen>().open == true && 
			RightPanelSolvedCounter1 == 0) {

			// RightPanelSolvedCounter1 is a one-shot latch here: the Data flag is set, the correct
			// sound plays and progress is saved, all once.
			RightPanelSolvedCounter1++;
			if(RightPanelSolvedCounter1 == 1) {
				Data.rollingMachine_RightPanelSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound"));

				if (Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(); } else if (!Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(Data.curFileName); }
			} else {
				if (RightPanelSolvedCounter1 > 10) { RightPanelSolvedCounter1 = 2; }
			}
		}
	}

	/// <summary>
	/// Runs once after the maze is solved live. It deactivates CloserPoint2, freezes mazBlock and
	/// makes CloserPoint7 clickable. After 1 s, waitSecondToContinue returns the camera to its
	/// first layer and then swaps the maze cover for the clock cover.
	/// </summary>
	void action_RightPanelSolved() {
		if (Data.rollingMachine_RightPanelSolved == true && RightPanelSolvedCounter2 == 0) {

			RightPanelSolvedCounter2++;
			if (RightPanelSolvedCounter2 == 1) {

				CloserPoint2.SetActive(false);
				mazBlock.GetComponent<Collider>().enabled = false;
				mazBlock.GetComponent<Rigidbody>().isKinematic = true;

				CloserPoint7.GetComponent<Collider>().enabled = true;

				StartCoroutine(waitSecondToContinue(1.0f));
			} else {
				if (RightPanelSolvedCounter2 > 10) { RightPanelSolvedCounter2 = 2; }
			}
		}
	}

	/// <summary>
	/// Polls the five pointers. LeftPanelSolvedCounter1 is both the gearUp press-sound latch and
	/// the solve latch. Pressing any pointer sets it to 1, which blocks the solve check; it goes
	/// back to 0 only when all five pointers are released. The panel therefore solves on a frame
	/// when no pointer is held and every pointer reads 1.
	/// </summary>
	void detact_LeftPanelSolvedOrNot() {

		if(pointer1.GetComponent<DragRigidbody>().pressing == true ||
			pointer2.GetComponent<DragRigidbody>().pressing == true ||
			pointer3.GetComponent<DragRigidbody>().pressing == true ||
			pointer4.GetComponent<DragRigidbody>().pressing == true ||
			pointer5.GetComponent<DragRigidbody>().pressing == true) {
			if (LeftPanelSolvedCounter1 == 0) {
				LeftPanelSolvedCounter1++;
				if (LeftPanelSolvedCounter1 == 1) {
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("gearUp"));
				}
			} 
		} else if(pointer1.GetComponent<DragRigidbody>().pressing == false &&
			pointer2.GetComponent<DragRigidbody>().pressing == false &&
			pointer3.GetComponent<DragRigidbody>().pressing == false &&
			pointer4.GetComponent<DragRigidbody>().pressing == false &&
			pointer5.GetComponent<DragRigidbody>().pressing == false) {
			LeftPanelSolvedCounter1 = 0;
		}

		if (pointer1.GetComponent<RotateLikeLocker>().curValue == 1 && pointer2.GetComponent<RotateLikeLocker>().curValue == 1 &&
			pointer3.GetComponent<RotateLikeLocker>().curValue == 1 && pointer4.GetComponent<RotateLikeLocker>().curValue == 1 &&
			pointer5.GetComponent<RotateLikeLocker>().curValue == 1 && LeftPanelSolvedCounter1 == 0) {

			LeftPanelSolvedCounter1++;
			if (LeftPanelSolvedCounter1 == 1) {
				Data.rollingMachine_LeftPanelSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("woodHit"));

				if (Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(); } else if (!Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(Data.curFileName); }
			} else {
				if (LeftPanelSolvedCounter1 > 10) { LeftPanelSolvedCounter1 = 2; }
			}
		}
	}

	/// <summary>
	/// Runs once after a live solve. It retires the pointer area and its points, moves the camera
	/// to leftPanelSolved_OtherView, and after 1 s waitSecondToCloseClockCover opens the drawer and
	/// the buttons.
	/// </summary>
	void action_LeftPanelSolved() {
		if (Data.rollingMachine_LeftPanelSolved == true && LeftPanelSolvedCounter2 == 0) {
			LeftPanelSolvedCounter2++;
			if(LeftPanelSolvedCounter2 == 1) {
				CloserPoint3.SetActive(false);
				CloserPoint7.SetActive(false);

				bool a = false;
				pointer5.GetComponent<Collider>().enabled = a;
				pointer4.GetComponent<Collider>().enabled = a;
				pointer3.GetComponent<Collider>().enabled = a;
				pointer2.GetComponent<Collider>().enabled = a;
				pointer1.GetComponent<Collider>().enabled = a;

				smoothOrbitCam.moveToCloserPoint(leftPanelSolved_OtherView);

				StartCoroutine(waitSecondToCloseClockCover(1.0f));
			} else {
				if (LeftPanelSolvedCounter2 > 10) { LeftPanelSolvedCounter2 = 2; }
			}
		}
	}

	/// <summary>
	/// Polls the eight buttons and the disc. btnO, btnA, btnH and btnS stay down when pressed. A
	/// press plays the sound and animation, turns off the collider for O, A and H, calls checkBtns,
	/// and arms the release branch. The release branch runs once pressDown turns false; this
	/// happens when checkBtns pops the button. It plays the up animation and re-enables any
	/// collider the press disabled. btnK, btnW, btnL and btnT spring back in the same frame.
	/// </summary>
	void detact_BottomSolvedOrNot() {
///////////////
		if (btnO.GetComponent<PressRigidbody>().pressDown == true && btnOCount1 == 0) {
			btnOCount1++;
			if (btnOCount1 == 1) {
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush2"));
				btnO.GetComponent<Animation>().Play("btnO_Down");
				btnO.GetComponent<Collider>().enabled = false;
				
				checkBtns();

				btnOCount2 = 0;
			} else {
				if (btnOCount1 > 10) { btnOCount1 = 2; }
			}
		} else if (btnO.GetComponent<PressRigidbody>().pressDown == false && btnOCount2 == 0) {
			btnOCount2++;
			if (btnOCount2 == 1) {
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
				btnO.GetComponent<Animation>().Play("btnO_Up");
				btnO.GetComponent<Collider>().enabled = true;

				btnOCount1 = 0;
			} else {
				if (btnOCount2 > 10) { btnOCount2 = 2; }
			}
		}
///////////////
		if (btnA.GetComponent<PressRigidbody>().pressDown == true && btnACount1 == 0) {
			btnACount1++;
			if (btnACount1 == 1) {
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush2"));
				btnA.GetComponent<Animation>().Play("btnA_Down");
				btnA.GetComponent<Collider>().enabled = false;
				
				checkBtns();

				btnACount2 = 0;
			} else {
				if (btnACount1 > 10) { btnACount1 = 2; }
			}
		} else if (btnA.GetComponent<PressRigidbody>().pressDown == false && btnACount2 == 0) {
			btnACount2++;
			if (btnACount2 == 1) {
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
				btnA.GetComponent<Animation>().Play("btnA_Up");
				btnA.GetComponent<Collider>().enabled = true;
				
				checkBtns();
				btnACount1 = 0;
			} else {
				if (btnACount2 > 10) { btnACount2 = 2; }
			}
		}
///////////////
		if (btnH.GetComponent<PressRigidbody>().pressDown == true && btnHCount1 == 0) {
			btnHCount1++;
			if (btnHCount1 == 1) {
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush2"));
				btnH.GetComponent<Animation>().Play("btnH_Down");
				btnH.GetComponent<Collider>().enabled = false;
				
				checkBtns();

				btnHCount2 = 0;
			} else {
				if (btnHCount1 > 10) { btnHCount1 = 2; }
			}
		} else if (btnH.GetComponent<PressRigidbody>().pressDown == false && btnHCount2 == 0) {
			btnHCount2++;
			if (btnHCount2 == 1) {
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
				btnH.GetComponent<Animation>().Play("btnH_Up");
				btnH.GetComponent<Collider>().enabled = true;
				
				checkBtns();
				btnHCount1 = 0;
			} else {
				if (btnHCount2 > 10) { btnHCount2 = 2; }
			}
		}
///////////////
		if (btnS.GetComponent<PressRigidbody>().pressDown == true && btnSCount1 == 0) {
			btnSCount1++;
			if (btnSCount1 == 1) {
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush2"));
				btnS.GetComponent<Animation>().Play("btnS_Down");
				checkBtns();
				

				btnSCount2 = 0;
			} else {
				if (btnSCount1 > 10) { btnSCount1 = 2; }
			}
		} else if (btnS.GetComponent<PressRigidbody>().pressDown == false && btnSCount2 == 0) {
			btnSCount2++;
			if (btnSCount2 == 1) {
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
				btnS.GetComponent<Animation>().Play("btnS_Up");
				
				checkBtns();
				btnSCount1 = 0;
			} else {
				if (btnSCount2 > 10) { btnSCount2 = 2; }
			}
		}
///////////////
		if (btnK.GetComponent<PressRigidbody>().pressDown == true && btnKCount1 == 0) {
			// checkBtns runs before pressDown is cleared, so it still sees btnK as down and pops
			// every held code button. The latch is reset in the same step, so each new press is
			// handled.
			btnKCount1++;
			if (btnKCount1 == 1) {
				checkBtns();
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush3"));
				btnK.GetComponent<Animation>().Play("btnK_DUP");
				btnK.GetComponent<PressRigidbody>().setPressDown(false);

				btnKCount1 = 0;
			} else {
				if (btnKCount1 > 10) { btnKCount1 = 2; }
			}
		}
///////////////
		if (btnW.GetComponent<PressRigidbody>().pressDown == true && btnWCount1 == 0) {
			btnWCount1++;
			if (btnWCount1 == 1) {
				checkBtns();
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush3"));
				btnW.GetComponent<Animation>().Play("btnW_DUP");
				btnW.GetComponent<PressRigidbody>().setPressDown(false);

				btnWCount1 = 0;
			} else {
				if (btnWCount1 > 10) { btnWCount1 = 2; }
			}
		}
///////////////
		if (btnL.GetComponent<PressRigidbody>().pressDown == true && btnLCount1 == 0) {
			btnLCount1++;
			if (btnLCount1 == 1) {
				checkBtns();
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush3"));
				btnL.GetComponent<Animation>().Play("btnL_DUP");
				btnL.GetComponent<PressRigidbody>().setPressDown(false);

				btnLCount1 = 0;
			} else {
				if (btnLCount1 > 10) { btnLCount1 = 2; }
			}
		}
///////////////
		if (btnT.GetComponent<PressRigidbody>().pressDown == true && btnTCount1 == 0) {
			btnTCount1++;
			if (btnTCount1 == 1) {
				checkBtns();
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush3"));
				btnT.GetComponent<Animation>().Play("btnT_DUP");
				btnT.GetComponent<PressRigidbody>().setPressDown(false);

				btnTCount1 = 0;
			} else {
				if (btnTCount1 > 10) { btnTCount1 = 2; }
			}
		}
/////////////
		if (disc.GetComponent<DragRigidbody>().pressing == true && BottomSolvedCounter1 == 0) {
			BottomSolvedCounter1++;
			if (BottomSolvedCounter1 == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("metalChain"));
			}
		} else if (disc.GetComponent<DragRigidbody>().pressing == false) {
			BottomSolvedCounter1 = 0;
		}

		// Solves on the first frame when all four code flags are true and the disc is not held.
		// The flag is set before saving, so the save includes it.
		if (passO == true && passA == true &&
			passH == true && passS == true && BottomSolvedCounter1 == 0) {

			BottomSolvedCounter1++;
			if (BottomSolvedCounter1 == 1) {
				Data.rollingMachine_BottomSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound"));

				if (Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(); } else if (!Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(Data.curFileName); }
			} else {
				if (BottomSolvedCounter1 > 10) { BottomSolvedCounter1 = 2; }
			}
		}
	}

	/// <summary>
	/// Runs once after a live solve. It retires the button area and its points, moves the camera to
	/// bottomSolved_OtherView, and starts a chain: the drawer closes after 1 s, the key cover opens
	/// 0.5 s later, and the key pops out 0.6 s after that.
	/// </summary>
	void action_BottomSolved() {
		if (Data.rollingMachine_BottomSolved == true && BottomSolvedCounter2 == 0) {

			BottomSolvedCounter2++;
			if (BottomSolvedCounter2 == 1) {

				CloserPoint4.SetActive(false);
				CloserPoint5.SetActive(false);

				bool a = false;
				btnT.GetComponent<Collider>().enabled = a;
				btnS.GetComponent<Collider>().enabled = a;
				btnL.GetComponent<Collider>().enabled = a;
				btnH.GetComponent<Collider>().enabled = a;
				btnW.GetComponent<Collider>().enabled = a;
				btnA.GetComponent<Collider>().enabled = a;
				btnK.GetComponent<Collider>().enabled = a;
				btnO.GetComponent<Collider>().enabled = a;

				smoothOrbitCam.moveToCloserPoint(bottomSolved_OtherView);

				StartCoroutine(waitSecondToCloseButtonCover(1.0f));
			} else {
				if (BottomSolvedCounter2 > 10) { BottomSolvedCounter2 = 2; }
			}
		}
	}

	/// <summary>
	/// Marks the key as taken on the first frame GrabIt_Rigidbody reports hasBeenTaken, then saves.
	/// KeyA1TakenCounter1 latches this, so the sound and the save happen once.
	/// </summary>
	void detact_KeyA1TakenOrNot() {
		if (keyA1.GetComponent<GrabIt_Rigidbody>().hasBeenTaken == true && KeyA1TakenCounter1 == 0) {
			KeyA1TakenCounter1++;
			if (KeyA1TakenCounter1 == 1) {

				Data.rollingMachine_KeyA1Taken = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));

				if (Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(); } else if (!Data.curFileName.Equals(string.Empty)) { SaveFilesSecurity.Save(Data.curFileName); }
			} else {
				if (KeyA1TakenCounter1 > 10) { KeyA1TakenCounter1 = 2; }
			}
		}
	}

	/// <summary>
	/// Hides the key and its point at once and closes the key cover after 3 s.
	/// </summary>
	void action_KeyA1Taken() {
		if (Data.rollingMachine_KeyA1Taken == true && KeyA1TakenCounter2 == 0) {

			KeyA1TakenCounter2++;
			if (KeyA1TakenCounter2 == 1) {

				CloserPoint6.SetActive(false);
				keyA1.gameObject.SetActive(false);

				StartCoroutine(waitSecondToCloseKeyCover(3.0f));
			} else {
				if (KeyA1TakenCounter2 > 10) { KeyA1TakenCounter2 = 2; }
			}
		}
	}

	/// <summary>
	/// activate is checked once, before the wait. If the camera is deactivated during the 0.5 s,
	/// the camera move and the cover chain still go ahead. Starting the next coroutine from here
	/// makes the delays add up: 0.5 s, then 1.5 s.
	/// </summary>
	IEnumerator waitSecondToMoveToFrontPanelSolved(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);

			smoothOrbitCam.moveToCloserPoint(frontPanelSolved_OtherView);

			StartCoroutine(waitSecondToOpenRightCover(1.5f));
		}
	}
	/// <summary>
	/// Opens the maze for play. CloserPoint2 becomes clickable and the maze cover opens. Gear and
	/// spinner start looping, and speedUp makes Update ramp their speed from 0 toward 0.5.
	/// </summary>
	IEnumerator waitSecondToOpenRightCover(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);

			CloserPoint2.GetComponent<Collider>().enabled = true;
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("rustedDoor2"));
			mazCover.GetComponent<Animation>().Play("mazCover_Open");

			CloserPoint2.GetComponent<Collider>().enabled = true;

			gear.		GetComponent<Animation>().wrapMode = WrapMode.Loop;

			speedUp = true;
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("rollingMachineTurnOn"));
			gear.GetComponent<Animation>().Play("gear_rotate");

			spinner.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			spinner.GetComponent<Animation>().Play("spinner_rotate");
		}
	}

	/// <summary>
	/// Last step of the maze chain, 1.5 s after waitSecondToContinue. It plays two door sounds,
	/// closes the maze cover and opens the clock cover so the pointer stage can be reached.
	/// </summary>
	IEnumerator waitSecondToCloseMazCover(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("rustedDoor2"));
			_audio.volume = 1.0f;
			_audio.PlayOneShot(Sfx.getSound("metalDoorOpen2"));
			mazCover.GetComponent<Animation>().Play("mazCover_Close");

			clockCover.GetComponent<Animation>().Play("clockCover_Open");
		}
	}

	/// <summary>
	/// Runs 1 s after the left panel is solved. Three sounds play at volume 1, the clock cover
	/// closes, and the drawer and button cover open. CloserPoint4, CloserPoint5, the disc and all
	/// eight buttons become clickable.
	/// </summary>
	IEnumerator waitSecondToCloseClockCover(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1.0f;
			_audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));
			_audio.PlayOneShot(Sfx.getSound("metalDoorOpen2"));
			_audio.PlayOneShot(Sfx.getSound("lockerSpin"));
			clockCover.GetComponent<Animation>().Play("clockCover_Close");
			
			drawer.GetComponent<Animation>().Play("drawer_Open");
			
			buttonCover.GetComponent<Animation>().Play("buttonCover_Open");

			CloserPoint4.GetComponent<Collider>().enabled = true;
			CloserPoint5.GetComponent<Collider>().enabled = true;

			bool a = true;
			disc.	GetComponent<Collider>().enabled = a;
			btnT.	GetComponent<Collider>().enabled = a;
			btnS.	GetComponent<Collider>().enabled = a;
			btnL.	GetComponent<Collider>().enabled = a;
			btnH.	GetComponent<Collider>().enabled = a;
			btnW.	GetComponent<Collider>().enabled = a;
			btnA.	GetComponent<Collider>().enabled = a;
			btnK.	GetComponent<Collider>().enabled = a;
			btnO.	GetComponent<Collider>().enabled = a;
		}
	}

	/// <summary>
	/// Runs 1 s after the bottom stage is solved. It closes the drawer and the button cover, then
	/// opens the key cover after 0.5 s.
	/// </summary>
	IEnumerator waitSecondToCloseButtonCover(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);
			_audio.volume = 1.0f;
			_audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));
			_audio.PlayOneShot(Sfx.getSound("lockerSpin"));
			drawer.GetComponent<Animation>().Play("drawer_Close");
			buttonCover.GetComponent<Animation>().Play("buttonCover_Close");

			StartCoroutine(waitSecondToOpenKeyCover(0.5f));
		}
	}

	/// <summary>
	/// Enables the key's collider before its cover opens, then pops the key out 0.6 s later.
	/// </summary>
	IEnumerator waitSecondToOpenKeyCover(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);

			keyA1.GetComponent<Collider>().enabled = true;
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalDrawer_quater"));
			keyCover.GetComponent<Animation>().Play("keyCover_Open");

			StartCoroutine(waitSecondToPopKeyA1(0.6f));
		}
	}

	/// <summary>
	/// Final step of the bottom chain. The key pops out and CloserPoint6 becomes clickable, so the
	/// key view can be chosen.
	/// </summary>
	IEnumerator waitSecondToPopKeyA1(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalChain"));
			keyA1.GetComponent<Animation>().Play("keyA1_Out");

			CloserPoint6.GetComponent<Collider>().enabled = true;
		}
	}

	IEnumerator waitSecondToCloseKeyCover(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalDrawer_quater"));
			keyCover.GetComponent<Animation>().Play("keyCover_Close");
		}
	}

	/// <summary>
	/// Runs 1 s after the maze is solved. It sets mazBlock kinematic, sends the camera back with
	/// backToFirstLayer and, 1.5 s later, swaps the covers.
	/// </summary>
	IEnumerator waitSecondToContinue(float second) {
		if (activate == true) {
			yield return new WaitForSeconds(second);
			mazBlock.GetComponent<Rigidbody>().isKinematic = true;
			smoothOrbitCam.backToFirstLayer();
			StartCoroutine(waitSecondToCloseMazCover(1.5f));
		}
	}

	/// <summary>
	/// Checks the held code buttons against the order H, A, O, S through nesting: each flag is set
	/// only while every earlier button is also down. A code button held out of order pops the held
	/// buttons among those checked, plays the up sound and clears their flags.
	/// detact_BottomSolvedOrNot's release branch then re-enables them. Holding any of btnK, btnW,
	/// btnL or btnT pops all four code buttons.
	/// </summary>
	public void checkBtns() {
		// Example: pressing H, then A, then O, then S sets passH, passA, passO and passS in turn,
		// one more on each call. Pressing H and then S instead reaches the branch where A is up
		// and S is down, so H and S pop and passH goes back to false.
		if (btnH.GetComponent<PressRigidbody>().pressDown == true) {
			passH = true;
			if (btnA.GetComponent<PressRigidbody>().pressDown == true) {
				passA = true;
				if (btnO.GetComponent<PressRigidbody>().pressDown == true) {
					passO = true;
					if (btnS.GetComponent<PressRigidbody>().pressDown == true) {
						passS = true;
					}
				} else if (btnS.GetComponent<PressRigidbody>().pressDown == true) {
					if (btnH.GetComponent<PressRigidbody>().pressDown == true) {
						passH = false;
						btnH.GetComponent<PressRigidbody>().setPressDown(false);
						_audio.volume = 1.0f;
						_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
						btnH.GetComponent<Animation>().Play("btnH_Up");
					}
					if (btnA.GetComponent<PressRigidbody>().pressDown == true) {
						passA = false;
						btnA.GetComponent<PressRigidbody>().setPressDown(false);
						_audio.volume = 1.0f;
						_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
						btnA.GetComponent<Animation>().Play("btnA_Up");
					}
					if (btnS.GetComponent<PressRigidbody>().pressDown == true) {
						passS = false;
						btnS.GetComponent<PressRigidbody>().setPressDown(false);
						_audio.volume = 1.0f;
						_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
						btnS.GetComponent<Animation>().Play("btnS_Up");
					}
				}
							
			} else {
				if (btnO.GetComponent<PressRigidbody>().pressDown == true ||
					btnS.GetComponent<PressRigidbody>().pressDown == true) {
					if (btnH.GetComponent<PressRigidbody>().pressDown == true) {
						passH = false;
						btnH.GetComponent<PressRigidbody>().setPressDown(false);
						_audio.volume = 1.0f;
						_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
						btnH.GetComponent<Animation>().Play("btnH_Up");
					}
					if (btnO.GetComponent<PressRigidbody>().pressDown == true) {
						passO = false;
						btnO.GetComponent<PressRigidbody>().setPressDown(false);
						_audio.volume = 1.0f;
						_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
						btnO.GetComponent<Animation>().Play("btnO_Up");
					}
					if (btnS.GetComponent<PressRigidbody>().pressDown == true) {
						passS = false;
						btnS.GetComponent<PressRigidbody>().setPressDown(false);
						_audio.volume = 1.0f;
						_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
						btnS.GetComponent<Animation>().Play("btnS_Up");
					}
				}
			}

		} else if (btnA.GetComponent<PressRigidbody>().pressDown == true ||
					btnO.GetComponent<PressRigidbody>().pressDown == true ||
					btnS.GetComponent<PressRigidbody>().pressDown == true) {
			// With H up, any held A, O or S is out of order and is popped.
			if (btnA.GetComponent<PressRigidbody>().pressDown == true) {
				passA = false;
				btnA.GetComponent<PressRigidbody>().setPressDown(false);
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
				btnA.GetComponent<Animation>().Play("btnA_Up");
			}
			if (btnO.GetComponent<PressRigidbody>().pressDown == true) {
				passO = false;
				btnO.GetComponent<PressRigidbody>().setPressDown(false);
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
				btnO.GetComponent<Animation>().Play("btnO_Up");
			}
			if (btnS.GetComponent<PressRigidbody>().pressDown == true) {
				passS = false;
				btnS.GetComponent<PressRigidbody>().setPressDown(false);
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("buttonUp2"));
				btnS.GetComponent<Animation>().Play("btnS_Up");
			}
		}

		// A decoy button being down clears all four code buttons without playing their up sound
		// here. The release branch of detact_BottomSolvedOrNot plays it on a later poll, because
		// each of those buttons had its Count2 reset to 0 when pressed.
		if (btnK.GetComponent<PressRigidbody>().pressDown == true ||
			btnW.GetComponent<PressRigidbody>().pressDown == true ||
			btnL.GetComponent<PressRigidbody>().pressDown == true ||
			btnT.GetComponent<PressRigidbody>().pressDown == true) {

			if (btnS.GetComponent<PressRigidbody>().pressDown == true) {
				btnS.GetComponent<PressRigidbody>().setPressDown(false);
				passS = false;
			}
			if (btnO.GetComponent<PressRigidbody>().pressDown == true) {
				btnO.GetComponent<PressRigidbody>().setPressDown(false);
				passO = false;
			}
			if (btnA.GetComponent<PressRigidbody>().pressDown == true) {
				btnA.GetComponent<PressRigidbody>().setPressDown(false);
				passA = false;
			}
			if (btnH.GetComponent<PressRigidbody>().pressDown == true) {
				btnH.GetComponent<PressRigidbody>().setPressDown(false);
				passH = false;
			}
		}
	}

	/// <summary>
	/// Snaps mazBlock onto a grid node when its y and z are both within 0.0015 of that node. At the
	/// node, y and z are both free, and the clamp box is set to the row and column stretches the
	/// track allows from it, so the block can leave along either line. Example: at y = 0.3110, z =
	/// 0.3810 the block is near node 4 (0.31154, 0.3801). It is snapped there and allowed z from
	/// 0.2 to 0.4399516 and y from 0.13223 to 0.37169.
	/// </summary>
	public void detectPoints() {
		if (randomValueY2 > (correctY2[0] - range2) && randomValueY2 < (correctY2[0] + range2) && randomValueZ2 > (correctZ2[0] - range2) && randomValueZ2 < (correctZ2[0] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[0], correctZ2[0]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[2]; zMAX2 = correctZ2[0];
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 > (correctY2[1] - range2) && randomValueY2 < (correctY2[1] + range2) && randomValueZ2 > (correctZ2[1] - range2) && randomValueZ2 < (correctZ2[1] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[1], correctZ2[1]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[2]; zMAX2 = correctZ2[0];
			yMIN2 = correctY2[5]; yMAX2 = correctY2[1];
		} else if(randomValueY2 > (correctY2[2] - range2) && randomValueY2 < (correctY2[2] + range2) && randomValueZ2 > (correctZ2[2] - range2) && randomValueZ2 < (correctZ2[2] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[2], correctZ2[2]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[2]; zMAX2 = correctZ2[0];
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		} else if(randomValueY2 > (correctY2[3] - range2) && randomValueY2 < (correctY2[3] + range2) && randomValueZ2 > (correctZ2[3] - range2) && randomValueZ2 < (correctZ2[3] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[3], correctZ2[3]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
			yMIN2 = correctY2[12]; yMAX2 = correctY2[3];
		} else if(randomValueY2 > (correctY2[4] - range2) && randomValueY2 < (correctY2[4] + range2) && randomValueZ2 > (correctZ2[4] - range2) && randomValueZ2 < (correctZ2[4] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[4], correctZ2[4]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 > (correctY2[5] - range2) && randomValueY2 < (correctY2[5] + range2) && randomValueZ2 > (correctZ2[5] - range2) && randomValueZ2 < (correctZ2[5] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[5], correctZ2[5]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
			yMIN2 = correctY2[5]; yMAX2 = correctY2[1];
		} else if(randomValueY2 > (correctY2[6] - range2) && randomValueY2 < (correctY2[6] + range2) && randomValueZ2 > (correctZ2[6] - range2) && randomValueZ2 < (correctZ2[6] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[6], correctZ2[6]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		} else if(randomValueY2 > (correctY2[7] - range2) && randomValueY2 < (correctY2[7] + range2) && randomValueZ2 > (correctZ2[7] - range2) && randomValueZ2 < (correctZ2[7] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[7], correctZ2[7]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
			yMIN2 = correctY2[16]; yMAX2 = correctY2[7];
		} else if(randomValueY2 > (correctY2[8] - range2) && randomValueY2 < (correctY2[8] + range2) && randomValueZ2 > (correctZ2[8] - range2) && randomValueZ2 < (correctZ2[8] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[8], correctZ2[8]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[9]; zMAX2 = correctZ2[8];
			yMIN2 = correctY2[12]; yMAX2 = correctY2[3];
		} else if(randomValueY2 > (correctY2[9] - range2) && randomValueY2 < (correctY2[9] + range2) && randomValueZ2 > (correctZ2[9] - range2) && randomValueZ2 < (correctZ2[9] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[9], correctZ2[9]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[9]; zMAX2 = correctZ2[8];
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 > (correctY2[10] - range2) && randomValueY2 < (correctY2[10] + range2) && randomValueZ2 > (correctZ2[10] - range2) && randomValueZ2 < (correctZ2[10] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[10], correctZ2[10]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[11]; zMAX2 = correctZ2[10];
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		} else if(randomValueY2 > (correctY2[11] - range2) && randomValueY2 < (correctY2[11] + range2) && randomValueZ2 > (correctZ2[11] - range2) && randomValueZ2 < (correctZ2[11] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[11], correctZ2[11]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[11]; zMAX2 = correctZ2[10];
			yMIN2 = correctY2[16]; yMAX2 = correctY2[7];
		} else if(randomValueY2 > (correctY2[12] - range2) && randomValueY2 < (correctY2[12] + range2) && randomValueZ2 > (correctZ2[12] - range2) && randomValueZ2 < (correctZ2[12] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[12], correctZ2[12]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
			yMIN2 = correctY2[12]; yMAX2 = correctY2[3];
		} else if(randomValueY2 > (correctY2[13] - range2) && randomValueY2 < (correctY2[13] + range2) && randomValueZ2 > (correctZ2[13] - range2) && randomValueZ2 < (correctZ2[13] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[13], correctZ2[13]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 > (correctY2[14] - range2) && randomValueY2 < (correctY2[14] + range2) && randomValueZ2 > (correctZ2[14] - range2) && randomValueZ2 < (correctZ2[14] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[14], correctZ2[14]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
			yMIN2 = correctY2[18]; yMAX2 = correctY2[14];
		} else if(randomValueY2 > (correctY2[15] - range2) && randomValueY2 < (correctY2[15] + range2) && randomValueZ2 > (correctZ2[15] - range2) && randomValueZ2 < (correctZ2[15] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[15], correctZ2[15]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		} else if(randomValueY2 > (correctY2[16] - range2) && randomValueY2 < (correctY2[16] + range2) && randomValueZ2 > (correctZ2[16] - range2) && randomValueZ2 < (correctZ2[16] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[16], correctZ2[16]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
			yMIN2 = correctY2[16]; yMAX2 = correctY2[7];
		} else if(randomValueY2 > (correctY2[17] - range2) && randomValueY2 < (correctY2[17] + range2) && randomValueZ2 > (correctZ2[17] - range2) && randomValueZ2 < (correctZ2[17] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[17], correctZ2[17]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[19]; zMAX2 = correctZ2[17];
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 > (correctY2[18] - range2) && randomValueY2 < (correctY2[18] + range2) && randomValueZ2 > (correctZ2[18] - range2) && randomValueZ2 < (correctZ2[18] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[18], correctZ2[18]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[19]; zMAX2 = correctZ2[17];
			yMIN2 = correctY2[18]; yMAX2 = correctY2[14];
		} else if(randomValueY2 > (correctY2[19] - range2) && randomValueY2 < (correctY2[19] + range2) && randomValueZ2 > (correctZ2[19] - range2) && randomValueZ2 < (correctZ2[19] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[19], correctZ2[19]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[19]; zMAX2 = correctZ2[17];
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		}
	}

	/// <summary>
	/// Handles the stretches between nodes. When mazBlock is within 0.0015 of a grid line and
	/// strictly between two node bands on it, this snaps the cross coordinate onto the line,
	/// freezes that axis, and sets only the bounds along the line. The first twelve branches cover
	/// vertical stretches with z fixed, the next fourteen cover horizontal stretches with y fixed,
	/// and the last two cover the middle column. If no branch matches, the previous constraints
	/// stay.
	/// </summary>
	public void detectLines() {
		// Example: z within 0.0015 of 0.4399516 and y between about 0.2536 and 0.3100 put the
		// block on column a between nodes 8 and 3. z is set to 0.4399516 and frozen, and y may
		// range from 0.1919203 to 0.31154.
		if (randomValueY2 > (correctY2[8] + range2) && randomValueY2 < (correctY2[3] - range2) && randomValueZ2 > (correctZ2[8] - range2) && randomValueZ2 < (correctZ2[8] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[8]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[12]; yMAX2 = correctY2[3];
		} else if(randomValueY2 < (correctY2[8] - range2) && randomValueY2 > (correctY2[12] + range2) && randomValueY2 < (correctY2[3] - range2) && randomValueZ2 > (correctZ2[8] - range2) && randomValueZ2 < (correctZ2[8] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[8]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[12]; yMAX2 = correctY2[3];
		} else if(randomValueY2 < (correctY2[7] - range2) && randomValueY2 > (correctY2[11] + range2) && randomValueZ2 > (correctZ2[11] - range2) && randomValueZ2 < (correctZ2[11] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[11]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[16]; yMAX2 = correctY2[7];
		} else if(randomValueY2 < (correctY2[11] - range2) && randomValueY2 > (correctY2[16] + range2) && randomValueZ2 > (correctZ2[11] - range2) && randomValueZ2 < (correctZ2[11] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[11]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[16]; yMAX2 = correctY2[7];
		} else if(randomValueY2 < (correctY2[0] - range2) && randomValueY2 > (correctY2[4] + range2) && randomValueZ2 > (correctZ2[9] - range2) && randomValueZ2 < (correctZ2[9] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[9]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 < (correctY2[4] - range2) && randomValueY2 > (correctY2[9] + range2) && randomValueZ2 > (correctZ2[9] - range2) && randomValueZ2 < (correctZ2[9] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[9]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 < (correctY2[9] - range2) && randomValueY2 > (correctY2[13] + range2) && randomValueZ2 > (correctZ2[9] - range2) && randomValueZ2 < (correctZ2[9] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[9]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 < (correctY2[13] - range2) && randomValueY2 > (correctY2[17] + range2) && randomValueZ2 > (correctZ2[9] - range2) && randomValueZ2 < (correctZ2[9] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[9]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[17]; yMAX2 = correctY2[0];
		} else if(randomValueY2 < (correctY2[2] - range2) && randomValueY2 > (correctY2[6] + range2) && randomValueZ2 > (correctZ2[10] - range2) && randomValueZ2 < (correctZ2[10] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[10]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		} else if(randomValueY2 < (correctY2[6] - range2) && randomValueY2 > (correctY2[10] + range2) && randomValueZ2 > (correctZ2[10] - range2) && randomValueZ2 < (correctZ2[10] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[10]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		} else if(randomValueY2 < (correctY2[10] - range2) && randomValueY2 > (correctY2[15] + range2) && randomValueZ2 > (correctZ2[10] - range2) && randomValueZ2 < (correctZ2[10] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[10]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		} else if(randomValueY2 < (correctY2[15] - range2) && randomValueY2 > (correctY2[19] + range2) && randomValueZ2 > (correctZ2[10] - range2) && randomValueZ2 < (correctZ2[10] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[10]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[19]; yMAX2 = correctY2[2];
		}
		else if (randomValueZ2 < (correctZ2[0] - range2) && randomValueZ2 > (correctZ2[1] + range2) && randomValueY2 > (correctY2[1] - range2) && randomValueY2 < (correctY2[1] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[1], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[2]; zMAX2 = correctZ2[0];
		}
		else if (randomValueZ2 < (correctZ2[1] - range2) && randomValueZ2 > (correctZ2[2] + range2) && randomValueY2 > (correctY2[1] - range2) && randomValueY2 < (correctY2[1] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[1], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[2]; zMAX2 = correctZ2[0];
		}
		else if (randomValueZ2 < (correctZ2[3] - range2) && randomValueZ2 > (correctZ2[4] + range2) && randomValueY2 > (correctY2[5] - range2) && randomValueY2 < (correctY2[5] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[5], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
		}
		else if (randomValueZ2 < (correctZ2[4] - range2) && randomValueZ2 > (correctZ2[5] + range2) && randomValueY2 > (correctY2[5] - range2) && randomValueY2 < (correctY2[5] + range2)) {
			// Row 1 nodes 3 to 7 all hold y = 0.31154, so snapping to index 4 or 6 here gives the
			// same y as the index 5 that was checked.
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[4], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
		}
		else if (randomValueZ2 < (correctZ2[5] - range2) && randomValueZ2 > (correctZ2[6] + range2) && randomValueY2 > (correctY2[5] - range2) && randomValueY2 < (correctY2[5] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[6], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
		}
		else if (randomValueZ2 < (correctZ2[6] - range2) && randomValueZ2 > (correctZ2[7] + range2) && randomValueY2 > (correctY2[5] - range2) && randomValueY2 < (correctY2[5] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[5], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[7]; zMAX2 = correctZ2[3];
		}
		else if (randomValueZ2 < (correctZ2[12] - range2) && randomValueZ2 > (correctZ2[13] + range2) && randomValueY2 > (correctY2[14] - range2) && randomValueY2 < (correctY2[14] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[14], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
		}
		else if (randomValueZ2 < (correctZ2[13] - range2) && randomValueZ2 > (correctZ2[14] + range2) && randomValueY2 > (correctY2[14] - range2) && randomValueY2 < (correctY2[14] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[14], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
		}
		else if (randomValueZ2 < (correctZ2[14] - range2) && randomValueZ2 > (correctZ2[15] + range2) && randomValueY2 > (correctY2[14] - range2) && randomValueY2 < (correctY2[14] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[14], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
		}
		else if (randomValueZ2 < (correctZ2[15] - range2) && randomValueZ2 > (correctZ2[16] + range2) && randomValueY2 > (correctY2[14] - range2) && randomValueY2 < (correctY2[14] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[14], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[16]; zMAX2 = correctZ2[12];
		}
		else if (randomValueZ2 < (correctZ2[17] - range2) && randomValueZ2 > (correctZ2[18] + range2) && randomValueY2 > (correctY2[18] - range2) && randomValueY2 < (correctY2[18] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[18], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[19]; zMAX2 = correctZ2[17];
		}
		else if (randomValueZ2 < (correctZ2[18] - range2) && randomValueZ2 > (correctZ2[19] + range2) && randomValueY2 > (correctY2[18] - range2) && randomValueY2 < (correctY2[18] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[18], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[19]; zMAX2 = correctZ2[17];
		}
		else if (randomValueZ2 < (correctZ2[8] - range2) && randomValueZ2 > (correctZ2[9] + range2) && randomValueY2 > (correctY2[9] - range2) && randomValueY2 < (correctY2[9] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[9], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[9]; zMAX2 = correctZ2[8];
		}
		else if (randomValueZ2 < (correctZ2[10] - range2) && randomValueZ2 > (correctZ2[11] + range2) && randomValueY2 > (correctY2[9] - range2) && randomValueY2 < (correctY2[9] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, correctY2[10], mazBlock.localPosition.z);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			zMIN2 = correctZ2[11]; zMAX2 = correctZ2[10];
		}
		else if (randomValueY2 < (correctY2[1] - range2) && randomValueY2 > (correctY2[5] + range2) && randomValueZ2 > (correctZ2[5] - range2) && randomValueZ2 < (correctZ2[5] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[5]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[5]; yMAX2 = correctY2[1];
		}
		else if (randomValueY2 < (correctY2[14] - range2) && randomValueY2 > (correctY2[18] + range2) && randomValueZ2 > (correctZ2[5] - range2) && randomValueZ2 < (correctZ2[5] + range2)) {
			mazBlock.localPosition = new Vector3(mazBlock.localPosition.x, mazBlock.localPosition.y, correctZ2[14]);
			mazBlock.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			yMIN2 = correctY2[18]; yMAX2 = correctY2[14];
		}

	}

}//end--class
