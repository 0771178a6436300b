/*
 * Runs a shelf of chained puzzles. Each frame it checks the puzzle whose prerequisites in the
 * shared Data flags are met, records a success in Data and saves, then once plays that stage's
 * camera move, sound and door, drawer or key animation. Awake finds the shelf's parts by child
 * name and builds two nine-slot grids for the stamp puzzle. Start restores stages already solved
 * in Data by applying their end state at once, with no delays. Update works only while the orbit
 * camera reports this shelf active and the camera systems are ready. It runs detection and action
 * pairs in stage order, so most stages' flags unlock the next, and integer counters acting on the
 * step from 0 to 1 turn per-frame calls into one-shot events.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Attached to the shelf root. Its direct children must carry the names matched in Awake, and it
/// needs an AudioSource on the same object for _audio.
/// </summary>
public class ShelfBehavior : MonoBehaviour {

	/// <summary>
	/// Refreshed from smoothOrbitCam.isActivate() at the top of every Update. Each delayed
	/// coroutine tests it once, before its wait starts.
	/// </summary>
	private bool activate;
	public SmoothOrbitCam smoothOrbitCam;

	/// <summary>
	/// Camera focus points, one per puzzle. check_CloserPoint_ColliderEnableOrNot keeps each
	/// unsolved puzzle's colliders the opposite of its point's collider, and solved stages
	/// deactivate their point. Points 7 and 9 start with their colliders off and are switched on
	/// when drawer 2 and drawer 3 open.
	/// </summary>
	public GameObject CloserPoint1;
	public GameObject CloserPoint2;
	public GameObject CloserPoint3;
	public GameObject CloserPoint4;
	public GameObject CloserPoint5;
	public GameObject CloserPoint6;
	public GameObject CloserPoint7;
	public GameObject CloserPoint8;
	public GameObject CloserPoint9;
	public GameObject CloserPoint10;
	public GameObject CloserPoint11;
	public GameObject CloserPoint12;

	/// <summary>
	/// Camera targets passed to smoothOrbitCam.moveToCloserPoint after a solve, so the view turns
	/// to the part that changes. key2Solved_OtherView is reused by the two-roller and driller key
	/// stages.
	/// </summary>
	public GameObject key2Solved_OtherView;
	public GameObject circle5Solved_OtherView;
	public GameObject threeRollerSolved_OtherView;
	public GameObject key4Solved_OtherView;

	/// <summary>
	/// Filled by child name in Awake. A child whose name matches no case is ignored, and a field
	/// with no matching child stays null.
	/// </summary>
	private Transform stick;
	private Transform doorLeft;
	private Transform doorRight;

	private Transform key2;
	private Transform key4;
	private Transform drillerKey;

	/// <summary>
	/// The four sliders of the digit puzzle. checkCurNum turns each one's TranslateStartEnd percent
	/// into a digit.
	/// </summary>
	private Transform numPad1;
	private Transform numPad2;
	private Transform numPad3;
	private Transform numPad4;

	private Transform sliderDoor1;
	private Transform sliderDoor2;
	private Transform sliderDoor3;

	private Transform spinDoor1;
	private Transform spinDoor2;
	private Transform spinDoor3;

	/// <summary>
	/// The two-roller and three-roller combination puzzles. Their RotateLikeLocker curValue is
	/// compared with the solution, and DragRigidbody.pressing drives the spin sound.
	/// </summary>
	private Transform top_Roller1;
	private Transform top_Roller2;

	private Transform mid_Roller1;
	private Transform mid_Roller2;
	private Transform mid_Roller3;

	/// <summary>
	/// Drawers animated by stage; drawer2 holds the lens and drawer3 holds the sun key as children.
	/// </summary>
	private Transform drawer1;
	private Transform drawer2;
	private Transform drawer3;

	/// <summary>
	/// Set in Start, not Awake, by walking drawer2's children.
	/// </summary>
	private Transform lens;

	/// <summary>
	/// The five ring rollers. Start and checkIf_Behavior_IsReady give them starting values, and the
	/// ring puzzle is solved when all five read 1.
	/// </summary>
	private Transform r_Roller1;
	private Transform r_Roller2;
	private Transform r_Roller3;
	private Transform r_Roller4;
	private Transform r_Roller5;

	/// <summary>
	/// Set in Start by walking drawer3's children.
	/// </summary>
	private Transform sunnyKey;

	private Transform compass;

	private Transform doorBottom_Left;
	private Transform doorBottom_Right;

	/// <summary>
	/// The compass's last child, found in Awake. It is hidden together with the compass when the
	/// compass is taken.
	/// </summary>
	private Transform pointer;

	/// <summary>
	/// Makes the roller preset in checkIf_Behavior_IsReady run only on the first Update where
	/// Data.CameraSystemsAreReady is true.
	/// </summary>
	private int CameraSystemReadyCounter=0;

	/// <summary>
	/// Set only by the restore setters called from Start. A stage already solved in the save
	/// therefore skips its animated action in Update, while an in-session solve is kept one-shot by
	/// its Counter2 field instead.
	/// </summary>
	private bool _setStickSolved = false;
	private bool _setDigit4Solved = false;
	private bool _setKeYFound= false;
	private bool _setKey2Solved = false;

	private bool _setTwoRollerSolved = false;
	private bool _setDrillerKeyFound = false;
	private bool _setThreeRollerSolved = false;
	private bool _setConvexLensFound = false;

	private bool _setCircle5Solved = false;
	private bool _setSunKeyFound = false;
	private bool _setKey4Found= false;
	private bool _setKey4Solved = false;

	private bool _setStampSolved = false;
	private bool _setCompassFound= false;

	/// <summary>
	/// Digits last read from the four sliders. The value is -1 when a slider sits between two
	/// bands.
	/// </summary>
	private int curPad1 = -1;
	private int curPad2 = -1;
	private int curPad3 = -1;
	private int curPad4 = -1;

	/// <summary>
	/// Each stage has a pair of counters. Counter1 gates that stage's sound and its one-time solve
	/// detection, and Counter2 gates its one-time action. Both act only when stepping from 0 to 1,
	/// and no Counter2 is ever set back to 0.
	/// </summary>
	private int StickSolvedCounter1=0;
	private int StickSolvedCounter2=0;

	private int Digit4SolvedCounter1=0;
	private int Digit4SolvedCounter2=0;

	private int KeYFoundCounter1=0;
	private int KeYFoundCounter2=0;

	private int KeYSolvedCounter1=0;
	private int KeYSolvedCounter2=0;

	private int TwoRollerSolvedCounter1=0;
	private int TwoRollerSolvedCounter2=0;

	private int DrillerKeyFoundCounter1=0;
	private int DrillerKeyFoundCounter2=0;

	private int ThreeRollerSolvedCounter1=0;
	private int ThreeRollerSolvedCounter2=0;

	private int ConvexLensFoundCounter1=0;
	private int ConvexLensFoundCounter2=0;

	private int Circle5SolvedCounter1=0;
	private int Circle5SolvedCounter2=0;

	private int SunKeyFoundCounter1=0;
	private int SunKeyFoundCounter2=0;

	private int Key4FoundCounter1=0;
	private int Key4FoundCounter2=0;

	private int Key4SolvedCounter1=0;
	private int Key4SolvedCounter2=0;

	private int StampSolvedCounter1=0;
	private int StampSolvedCounter2=0;

	private int CompassFoundCounter1=0;
	private int CompassFoundCounter2=0;

	/// <summary>
	/// Stamps not placed in the upper grid. Their list order decides which bottom slot each one
	/// snaps to, so removing one shifts every later stamp up a slot.
	/// </summary>
	private ArrayList chessListAtBottom = new ArrayList();
	/// <summary>
	/// The nine bottom-rack slots, filled in Awake from position0 to position8. Values are boxed,
	/// so reads must cast back to Vector3.
	/// </summary>
	private ArrayList chessListPositions = new ArrayList();
	private Vector3 tempVector3;

	/// <summary>
	/// Copied each frame from the held stamp's TouchDrag_Rigidbody and compared with the upper
	/// slots when a drag ends.
	/// </summary>
	public Vector3 curMousePositionWhenRelease;
	public bool curMouseReleasing;

	private Vector3 tempAbovePosition;
	/// <summary>
	/// The nine upper target slots. They form three columns at z of about -0.215, -0.374 and -0.533
	/// and three rows at y 1.117, 0.958 and 0.799. Neighbours are about 0.159 apart, much wider
	/// than the ±0.02 capture window.
	/// </summary>
	private Vector3 _position0 = new Vector3(-0.3307994f, 1.117f, -0.2148013f);
	private Vector3 _position1 = new Vector3(-0.3307986f, 1.117f, -0.373701f);
	private Vector3 _position2 = new Vector3(-0.3308f, 1.117f, -0.5328006f);
	private Vector3 _position3 = new Vector3(-0.3307994f, 0.958f, -0.2148013f);
	private Vector3 _position4 = new Vector3(-0.3307986f, 0.958f, -0.373701f);
	private Vector3 _position5 = new Vector3(-0.3308f, 0.958f, -0.5328006f);
	private Vector3 _position6 = new Vector3(-0.3307994f, 0.799f, -0.2148013f);
	private Vector3 _position7 = new Vector3(-0.3307986f, 0.799f, -0.373701f);
	private Vector3 _position8 = new Vector3(-0.3308f, 0.799f, -0.5328006f);
	/// <summary>
	/// Upper slots indexed 0 to 8, row by row. aboveChess holds the stamp placed in each slot, or
	/// null.
	/// </summary>
	private Vector3[] abovePosition;
	private Transform[] aboveChess;

	/// <summary>
	/// Bottom-rack slots in the same columns as the upper grid, in rows at y 0.629, 0.47 and 0.311.
	/// </summary>
	private Vector3 position0 = new Vector3(-0.3308f, 0.629f, -0.2148f);
	private Vector3 position1 = new Vector3(-0.3308f, 0.629f, -0.3737f);
	private Vector3 position2 = new Vector3(-0.3308f, 0.629f, -0.5328f);
	private Vector3 position3 = new Vector3(-0.3307994f, 0.47f, -0.2148013f);
	private Vector3 position4 = new Vector3(-0.3307986f, 0.47f, -0.373701f);
	private Vector3 position5 = new Vector3(-0.3308f, 0.47f, -0.5328006f);
	private Vector3 position6 = new Vector3(-0.3307994f, 0.311f, -0.2148013f);
	private Vector3 position7 = new Vector3(-0.3307986f, 0.311f, -0.373701f);
	private Vector3 position8 = new Vector3(-0.3308f, 0.311f, -0.5328006f);

	/// <summary>
	/// The nine draggable stamps. Their names are compared in the solution check and in slot
	/// bookkeeping.
	/// </summary>
	private Transform stamp1;
	private Transform stamp2;
	private Transform stamp3;
	private Transform stamp4;
	private Transform stamp5;
	private Transform stamp6;
	private Transform stamp7;
	private Transform stamp8;
	private Transform stamp9;
	/// <summary>
	/// True while any stamp is held. A drop is only evaluated once this is false.
	/// </summary>
	public bool oneChessIsPressing;
	/// <summary>
	/// The last stamp seen pressed. It stays set after release until checkAbovePositionList handles
	/// the drop, and Update's audio uses it to tell a pick-up from a put-down.
	/// </summary>
	public Transform holdingChess;
	/// <summary>
	/// Whether the latest release fell inside each upper slot's capture window.
	/// </summary>
	public bool chessInCorrectPosition0;
	public bool chessInCorrectPosition1;
	public bool chessInCorrectPosition2;
	public bool chessInCorrectPosition3;
	public bool chessInCorrectPosition4;
	public bool chessInCorrectPosition5;
	public bool chessInCorrectPosition6;
	public bool chessInCorrectPosition7;
	public bool chessInCorrectPosition8;
	private Transform tempChess;
	/// <summary>
	/// Index of the upper slot the latest release matched. It keeps its old value when nothing
	/// matches.
	/// </summary>
	public int tempInteger=-1;

	/// <summary>
	/// Half-width of the capture window around each upper slot, in the same local units as the slot
	/// positions.
	/// </summary>
	private float rangeZ=0.02f;
	private float rangeY=0.02f;

	/// <summary>
	/// Edge detection for the pick-up and put-down sounds in Update. firstTime blocks the put-down
	/// sound until a stamp has been picked up at least once.
	/// </summary>
	private bool playOnce=false;
	private bool playOnce2=false;
	private bool firstTime=false;
	private int playOnceCounter=0;
	private int playOnceCounter2=0;

	/// <summary>
	/// One-shot latches that stop every slider and roller drag once each time the camera leaves a
	/// puzzle focus point.
	/// </summary>
	private int clickedNull=0;
	private int clickedNotNull=0;

	/// <summary>
	/// Assigned in Awake from the AudioSource on this object; hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public AudioSource _audio;

	/// <summary>
	/// Builds the slot tables and resolves child transforms by name. The three keys start with
	/// their renderers hidden and are shown by their Found stages. Stamps enter chessListAtBottom
	/// in hierarchy order, which decides each stamp's starting bottom slot.
	/// </summary>
	void Awake(){

		_audio = GetComponent<AudioSource> ();

		chessListAtBottom.Clear ();
		chessListPositions.Clear ();
		chessListPositions.Add (position0);
		chessListPositions.Add (position1);
		chessListPositions.Add (position2);
		chessListPositions.Add (position3);
		chessListPositions.Add (position4);
		chessListPositions.Add (position5);
		chessListPositions.Add (position6);
		chessListPositions.Add (position7);
		chessListPositions.Add (position8);

		// Slot i of the upper grid. The solution check in detact_StampSolvedOrNot reads aboveChess
		// by the same index.
		abovePosition = new Vector3[9];
		abovePosition [0] = _position0;
		abovePosition [1] = _position1;
		abovePosition [2] = _position2;
		abovePosition [3] = _position3;
		abovePosition [4] = _position4;
		abovePosition [5] = _position5;
		abovePosition [6] = _position6;
		abovePosition [7] = _position7;
		abovePosition [8] = _position8;

		// Starts empty, so every stamp begins in the bottom rack.
		aboveChess = new Transform[9];

		// Only direct children are scanned. The compass pointer and the stamps sit one level
		// deeper and are handled inside their own cases.
		foreach (Transform child in transform) {
			switch(child.name){
				case "stick":
					stick=child;
					break;
				case "doorLeft":
					doorLeft=child;
					break;
				case "doorRight":
					doorRight=child;
					break;
				case "key2":
					key2=child;
					key2.GetComponent<Renderer>().enabled=false;
					break;
				case "key4":
					key4=child;
					key4.GetComponent<Renderer>().enabled=false;
					break;
				case "drillerKey":
					drillerKey=child;
					drillerKey.GetComponent<Renderer>().enabled=false;
					break;
				case "numPad1":
					numPad1=child;
					break;
				case "numPad2":
					numPad2=child;
					break;
				case "numPad3":
					numPad3=child;
					break;
				case "numPad4":
					numPad4=child;
					break;
				case "sliderDoor1":
					sliderDoor1=child;
					break;
				case "sliderDoor2":
					sliderDoor2=child;
					break;
				case "sliderDoor3":
					sliderDoor3=child;
					break;
				case "spinDoor1":
					spinDoor1=child;
					break;
				case "spinDoor2":
					spinDoor2=child;
					break;
				case "spinDoor3":
					spinDoor3=child;
					break;
				case "top_Roller1":
					top_Roller1=child;
					break;
				case "top_Roller2":
					top_Roller2=child;
					break;
				case "mid_Roller1":
					mid_Roller1=child;
					break;
				case "mid_Roller2":
					mid_Roller2=child;
					break;
				case "mid_Roller3":
					mid_Roller3=child;
					break;
				case "drawer1":
					drawer1=child;
					break;
				case "drawer2":
					drawer2=child;
					break;
				case "drawer3":
					drawer3=child;
					break;
				case "r_Roller1":
					r_Roller1=child;
					break;
				case "r_Roller2":
					r_Roller2=child;
					break;
				case "r_Roller3":
					r_Roller3=child;
					break;
				case "r_Roller4":
					r_Roller4=child;
					break;
				case "r_Roller5":
					r_Roller5=child;
					break;
				case "compass":
					compass=child;
					// The loop keeps overwriting pointer, so it ends up as the compass's last
					// child.
					foreach(Transform subChild in compass){
						pointer=subChild;
					}
					break;
				case "doorBottom_Left":
					doorBottom_Left=child;
					break;
				case "doorBottom_Right":
					doorBottom_Right=child;
					break;
				case "stamps":
					// The stamps live under a "stamps" child. Each one both gets its field and
					// joins the bottom rack list.
					foreach (Transform i in child) {
						switch (i.name) {
							case "stamp1":
								stamp1 = i;
								chessListAtBottom.Add (stamp1);
								break;
							case "stamp2":
								stamp2 = i;
								chessListAtBottom.Add (stamp2);
								break;
							case "stamp3":
								stamp3 = i;
								chessListAtBottom.Add (stamp3);
								break;
							case "stamp4":
								stamp4 = i;
								chessListAtBottom.Add (stamp4);
								break;
							case "stamp5":
								stamp5 = i;
								chessListAtBottom.Add (stamp5);
								break;
							case "stamp6":
								stamp6 = i;
								chessListAtBottom.Add (stamp6);
								break;
							case "stamp7":
								stamp7 = i;
								chessListAtBottom.Add (stamp7);
								break;
							case "stamp8":
								stamp8 = i;
								chessListAtBottom.Add (stamp8);
								break;
							case "stamp9":
								stamp9 = i;
								chessListAtBottom.Add (stamp9);
								break;
						}
					}
					break;
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Runs after Awake has set drawer2 and drawer3. The lens, sun key and compass are
		// registered in Data.removeableObjects under fixed keys.
		foreach (Transform child in drawer2) {
			lens = child;
			Data.removeableObjects.Add("lens", lens);

		}
		foreach (Transform child in drawer3) {
			sunnyKey = child;
			Data.removeableObjects.Add("sunnyKey", sunnyKey);
		}
		Data.removeableObjects.Add("compass", compass);

		// Presets the ring rollers while the ring puzzle is unsolved. The same values are applied
		// again in checkIf_Behavior_IsReady once the camera systems are ready, and solving needs
		// each roller to read 1.
		if (!Data.shelf_Circle5Solved) {
			r_Roller1.GetComponent<RotateLikeLocker> ().setValue (r_Roller1.name, 6);
			r_Roller2.GetComponent<RotateLikeLocker> ().setValue (r_Roller2.name, 8);
			r_Roller3.GetComponent<RotateLikeLocker> ().setValue (r_Roller3.name, 9);
			r_Roller4.GetComponent<RotateLikeLocker> ().setValue (r_Roller4.name, 7);
			r_Roller5.GetComponent<RotateLikeLocker> ().setValue (r_Roller5.name, 10);
		}

		// Keeps points 7 and 9 unclickable until drawer 2 or drawer 3 opens. Either the restore
		// setters or the coroutines enable them again.
		CloserPoint7.GetComponent<Collider> ().enabled = false;
		CloserPoint9.GetComponent<Collider> ().enabled = false;

		// Restores saved progress. Each setter given true jumps straight to that stage's end state
		// and sets its _set flag, so Update skips the animated action. Doors touched by two stages
		// get both clips played in this order, leaving the later clip, such as spinDoor1_Close
		// after spinDoor1_Open, as the one playing.
		setStickSolved (Data.shelf_StickSolved);
		setDigit4Solved (Data.shelf_Digit4Solved);
		setKey2Found (Data.shelf_Key2Found);
		setKey2Solved (Data.shelf_Key2Solved);

		setTwoRollerSolved(Data.shelf_TwoRollerSolved);
		setDrillerKeyFound (Data.shelf_DrillerKeyFound);
		setThreeRollerSolved (Data.shelf_ThreeRollerSolved);
		setConvexLensFound (Data.shelf_ConvexLensFound);

		setCircle5Solved(Data.shelf_Circle5Solved);
		setSunKeyFound (Data.shelf_SunKeyFound);
		setKey4Found(Data.shelf_Key4Found);
		setKey4Solved (Data.shelf_Key4Solved);

		setStampSolved(Data.shelf_StampSolved);
		setCompassFound(Data.shelf_CompassFound);
	}

	// Update is called once per frame
	void Update () {

		#region +++++ MUST HAVE
		// Read before anything else this frame, so coroutines started below see the current value.
		activate = smoothOrbitCam.isActivate ();
		// Runs even while the shelf is inactive, so the roller preset is applied as soon as the
		// cameras report ready.
		checkIf_Behavior_IsReady ();
		#endregion

		#region +++++++++++++ AUDIO ++++++++++++++++++++++++
		// Plays the stamp pick-up and put-down sounds, driven by holdingChess. playOnceCounter
		// counts frames while a stamp is held and plays takeMetal2 only on frame 1. After that it
		// cycles through 2 to 10, so it never reaches 1 again until holdingChess clears and the
		// counter drops back to 0. The put-down side mirrors this with putMetal2, and only after
		// firstTime is set.
		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
			if (holdingChess != null) {
				playOnce = true;
				playOnce2 = false;
			} else {
				playOnce = false;
				playOnce2 = true;
			}
			if (playOnce) {
				playOnceCounter++;
				if (playOnceCounter == 1) {
					_audio.volume = 1f;
					_audio.PlayOneShot (Sfx.getSound ("takeMetal2"));
					playOnce = false;
					firstTime = true;
				} else if (playOnceCounter > 10) {
					playOnceCounter = 2;
				}
			} else {
				playOnceCounter = 0;
			}
			if (playOnce2) {
				if(firstTime){
					playOnceCounter2++;
					if (playOnceCounter2 == 1) {
						_audio.volume = 1f;
						_audio.PlayOneShot (Sfx.getSound ("putMetal2"));
						playOnce2 = false;
					} else if (playOnceCounter2 > 10) {
						playOnceCounter2 = 2;
					}
				}
			} else {
				playOnceCounter2 = 0;
			}
		}
		#endregion

		// The stage chain. Each block runs the detector while its stage is unsolved and its
		// prerequisites hold. Once Data marks the stage solved, it runs the action unless Start
		// already restored it. A solve found this frame gets its action on the next frame, but
		// later blocks already see the new flag in this pass.
		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
			// Syncs puzzle colliders with the focus points before any detector reads drag or hit
			// state.
			check_CloserPoint_ColliderEnableOrNot ();

			#region +++++++++++++ FIRST STEP: CLOSE THE TOOL DOOR +++++++++++
			// The stick stage has no prerequisite and is the entry point of the chain.
			if (!Data.shelf_StickSolved) {
				detact_StickSolvedOrNot ();
			} else {
				if (Data.shelf_StickSolved && !_setStickSolved) {
					action_StickSolved ();
				}
			}
			#endregion

			#region +++++++++++++ CODE 9527 TO SHOW UP +++++++++++
			// Needs the scroll taken from the pisces box and the stick stage done.
			// action_Digit4Solved removes scroll2 from the tool bar bag.
			if (!Data.shelf_Digit4Solved && Data.piscesBox_ScrollTaken && Data.shelf_StickSolved) {
				detact_Digit4SolvedOrNot ();
			} else {
				if (Data.shelf_Digit4Solved && Data.piscesBox_ScrollTaken && Data.shelf_StickSolved && !_setDigit4Solved) {
					action_Digit4Solved ();
				}
			}
			#endregion

			#region +++++++++++++ CODE 9527 RESOLVED, FIND KEY 2/2 +++++++++++
			// Key 2 can only be found after the digit puzzle, and it must be found before it can
			// be turned.
			if (!Data.shelf_Key2Found && Data.piscesBox_ScrollTaken && Data.shelf_Digit4Solved) {
				detact_Key2FoundOrNot ();
			} else {
				if (Data.shelf_Key2Found && Data.shelf_Digit4Solved && !_setKeYFound) {
					action_Key2Found ();
				}
			}

			// Turning key 2 is checked only after it has been found.
			if (!Data.shelf_Key2Solved && Data.shelf_Key2Found) {
				detact_Key2SolvedOrNot();
			} else {
				if (Data.shelf_Key2Solved && Data.shelf_Key2Found && !_setKey2Solved) {
					action_Key2Solved ();
				}
			}
			#endregion

			#region +++++++++++++ KEY 2 RESOLVED, TWO ROLLER RESOLVED +++++++++++
			// The two-roller stage opens only once key 2 has been turned.
			if (!Data.shelf_TwoRollerSolved && Data.shelf_Key2Solved) {
				detact_TwoRollerSolvedOrNot();
			} else {
				if (Data.shelf_TwoRollerSolved && Data.shelf_Key2Solved && !_setTwoRollerSolved) {
					action_TwoRollerSolved ();
				}
			}
			#endregion

			#region +++++++++++++ DRILLER KEY FOUND (position changed) +++++++++++
			if (!Data.shelf_DrillerKeyFound && Data.shelf_TwoRollerSolved) {
				detact_DrillerKeyFoundOrNot();
			} else {
				if (Data.shelf_DrillerKeyFound && Data.shelf_TwoRollerSolved && !_setDrillerKeyFound) {
					action_DrillerKeyFound ();
				}
			}
			#endregion

			#region +++++++++++++ THREE RESOLVED +++++++++++
			if (!Data.shelf_ThreeRollerSolved && Data.shelf_DrillerKeyFound) {
				detact_ThreeRollerSolvedOrNot();
			} else {
				if (Data.shelf_ThreeRollerSolved && Data.shelf_DrillerKeyFound && !_setThreeRollerSolved) {
					action_ThreeRollerSolved ();
				}
			}
			#endregion

			#region +++++++++++++ CONVEX LENS FOUND (position changed) +++++++++++
			if (!Data.shelf_ConvexLensFound && Data.shelf_ThreeRollerSolved) {
				detact_ConvexLensFoundOrNot();
			} else {
				if (Data.shelf_ConvexLensFound && Data.shelf_ThreeRollerSolved && !_setConvexLensFound) {
					action_ConvexLensFound ();
				}
			}
			#endregion

			#region +++++++++++++ FIVE ROLLER RESOLVED (Taking CONVEX LENS, waiting...) +++++++++++
			if (!Data.shelf_Circle5Solved && Data.shelf_ConvexLensFound) {
				detact_Circle5SolvedOrNot();
			} else {
				if (Data.shelf_Circle5Solved && Data.shelf_ConvexLensFound && !_setCircle5Solved) {
					action_Circle5Solved ();
				}
			}
			#endregion

			#region +++++++++++++ SUN KEY FOUND (position changed) +++++++++++
			if (!Data.shelf_SunKeyFound && Data.shelf_Circle5Solved) {
				detact_SunKeyFoundOrNot();
			} else {
				if (Data.shelf_SunKeyFound && Data.shelf_Circle5Solved && !_setSunKeyFound) {
					action_SunKeyFound ();
				}
			}
			#endregion

			#region +++++++++++++ KEY 4 FOUND +++++++++++
			// Key 4 depends on a flag set by the round table, not on an earlier shelf stage, so
			// this stage can complete before the roller stages.
			if (!Data.shelf_Key4Found && Data.roundTable_Key4Taken) {
				detact_Key4FoundOrNot();
			} else {
				if (Data.shelf_Key4Found && Data.roundTable_Key4Taken && !_setKey4Found) {
					action_Key4Found ();
				}
			}

			if (!Data.shelf_Key4Solved && Data.shelf_Key4Found) {
				detact_Key4SolvedOrNot();
			} else {
				if (Data.shelf_Key4Solved && Data.shelf_Key4Found && !_setKey4Solved) {
					action_Key4Solved ();
				}
			}
			#endregion

			#region +++++++++++++ STAMP SOLVED (stage 1 solving with chess) +++++++++++
			// The stamp grid is checked only after key 4 has opened the lower right door.
			if (!Data.shelf_StampSolved && Data.shelf_Key4Solved) {
				detact_StampSolvedOrNot();
			} else {
				if (Data.shelf_StampSolved && Data.shelf_Key4Solved && !_setStampSolved) {
					action_StampSolved ();
				}
			}
			#endregion

			#region +++++++++++++ COMPASS FOUND (position changed) +++++++++++
			// The compass can be taken only after the stamp puzzle.
			if (!Data.shelf_CompassFound && Data.shelf_StampSolved) {
				detact_CompassFoundOrNot();
			} else {
				if (Data.shelf_CompassFound && Data.shelf_StampSolved && !_setCompassFound) {
					action_CompassFound ();
				}
			}
			#endregion

			#region +++++++++++++ CLICK ROLLER TO TURN ON/OFF +++++++++++
			// When the camera has no focus point, every slider and roller drag is stopped once.
			// clickedNotNull is cleared so the next visit to a puzzle point rearms this.
			if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0) {
				clickedNull++;
				if (clickedNull == 1) {
					numPad1.GetComponent<DragRigidbody>().stopDragging();
					numPad2.GetComponent<DragRigidbody>().stopDragging();
					numPad3.GetComponent<DragRigidbody>().stopDragging();
					numPad4.GetComponent<DragRigidbody>().stopDragging();
					top_Roller1.GetComponent<DragRigidbody>().stopDragging();
					top_Roller2.GetComponent<DragRigidbody>().stopDragging();
					mid_Roller1.GetComponent<DragRigidbody>().stopDragging();
					mid_Roller2.GetComponent<DragRigidbody>().stopDragging();
					mid_Roller3.GetComponent<DragRigidbody>().stopDragging();
					r_Roller1.GetComponent<DragRigidbody>().stopDragging();
					r_Roller2.GetComponent<DragRigidbody>().stopDragging();
					r_Roller3.GetComponent<DragRigidbody>().stopDragging();
					r_Roller4.GetComponent<DragRigidbody>().stopDragging();
					r_Roller5.GetComponent<DragRigidbody>().stopDragging();
					clickedNotNull = 0;
				} else if (clickedNull > 10) {
					clickedNull = 2;
				}

			} else if (smoothOrbitCam.clickedTargetCloserPoint != null) {
				// Only the slider and roller focus points rearm the latch. Entering any other
				// point leaves clickedNull at 1, so returning from there does not call
				// stopDragging again.
				if (smoothOrbitCam.clickedTargetCloserPoint.name.Equals ("CloserPoint2") ||
					smoothOrbitCam.clickedTargetCloserPoint.name.Equals ("CloserPoint4") ||
					smoothOrbitCam.clickedTargetCloserPoint.name.Equals ("CloserPoint6") ||
					smoothOrbitCam.clickedTargetCloserPoint.name.Equals ("CloserPoint8")) {
					if (clickedNotNull == 0) {
						clickedNotNull++;
						if (clickedNotNull == 1) {
							clickedNull = 0;
						} else if (clickedNotNull > 10) {
							clickedNotNull = 2;
						}
					}
				}
			}
			#endregion
		}
	}

	/// <summary>
	/// Restore path for the stick stage. It reaches the same end state as action_StickSolved
	/// followed by waitSecondToOpenFrontDoor, but with no camera move, delay or sound.
	/// </summary>
	private void setStickSolved(bool setStickSolved){
		if (setStickSolved) {
			stick.gameObject.SetActive (false);
			CloserPoint1.SetActive (false);
			doorLeft.GetComponent<Animation>().Play ("doorLeft_Open");
			doorRight.GetComponent<Animation>().Play ("doorRight_Open");
			_setStickSolved = true;
		}
	}
	/// <summary>
	/// Snaps the sliders to fixed heights, then freezes them: colliders are turned off and
	/// rigidbodies made kinematic so physics cannot move them.
	/// </summary>
	private void setDigit4Solved(bool setDigit4Solved){
		if (setDigit4Solved) {
			numPad1.localPosition = new Vector3(numPad1.localPosition.x, 1.979064f, numPad1.localPosition.z);
			numPad2.localPosition = new Vector3(numPad2.localPosition.x, 1.792922f, numPad2.localPosition.z);
			numPad3.localPosition = new Vector3(numPad3.localPosition.x, 1.669913f, numPad3.localPosition.z);
			numPad4.localPosition = new Vector3(numPad4.localPosition.x, 1.886698f, numPad4.localPosition.z);

			numPad1.GetComponent<Collider>().enabled = numPad2.GetComponent<Collider>().enabled= numPad3.GetComponent<Collider>().enabled= numPad4.GetComponent<Collider>().enabled=false;
			numPad1.GetComponent<Rigidbody>().isKinematic = numPad2.GetComponent<Rigidbody>().isKinematic = numPad3.GetComponent<Rigidbody>().isKinematic = numPad4.GetComponent<Rigidbody>().isKinematic = true;
			
			CloserPoint2.SetActive (false);
			sliderDoor1.GetComponent<Animation>().Play ("sliderDoor1_Open");
			_setDigit4Solved = true;
		}
	}
	/// <summary>
	/// Restores a found key 2: visible and with isKinematic cleared, matching action_Key2Found.
	/// </summary>
	private void setKey2Found(bool setKeYFound){
		if (setKeYFound) {
			key2.GetComponent<Renderer>().enabled = true;
			key2.GetComponent<Rigidbody>().isKinematic = false;
			_setKeYFound = true;
		}
	}
	/// <summary>
	/// Sets key 2 to 90 degrees on its local z and turns off its collider, then opens spin door 1.
	/// </summary>
	private void setKey2Solved(bool setKeYSolved){
		if (setKeYSolved) {
			key2.localEulerAngles = new Vector3(key2.localEulerAngles.x, key2.localEulerAngles.y, 90f);
			key2.GetComponent<Collider> ().enabled = false;
			spinDoor1.GetComponent<Animation>().Play ("spinDoor1_Open");
			_setKey2Solved = true;
		}
	}
	/// <summary>
	/// Locks the top rollers, then swaps spin door 1 closed and slider door 2 open, like
	/// waitSecondToCloseSpinDoor1.
	/// </summary>
	private void setTwoRollerSolved(bool setTwoRollerSolved){
		if (setTwoRollerSolved) {
			top_Roller1.GetComponent<Collider> ().enabled = top_Roller2.GetComponent <Collider> ().enabled = false;
			spinDoor1.GetComponent<Animation>().Play ("spinDoor1_Close");
			sliderDoor2.GetComponent<Animation>().Play ("sliderDoor2_Open");
			_setTwoRollerSolved = true;
		}
	}
	/// <summary>
	/// Shows the driller key, turns off its collider and opens spin door 2.
	/// </summary>
	private void setDrillerKeyFound(bool setDrillerKeyFound){
		if (setDrillerKeyFound) {
			drillerKey.GetComponent<Collider> ().enabled = false;
			drillerKey.GetComponent<Renderer> ().enabled = true;
			spinDoor2.GetComponent<Animation>().Play ("spinDoor2_Open");
			_setDrillerKeyFound = true;
		}
	}
	/// <summary>
	/// Locks the middle rollers and enables CloserPoint7 so the lens drawer can be focused, then
	/// closes spin door 2 and opens drawer 2.
	/// </summary>
	private void setThreeRollerSolved(bool setThreeRollerSolved){
		if (setThreeRollerSolved) {
			mid_Roller3.GetComponent<Collider> ().enabled = mid_Roller2.GetComponent <Collider> ().enabled = mid_Roller1.GetComponent <Collider> ().enabled = false;
			CloserPoint7.GetComponent<Collider> ().enabled = true;
			spinDoor2.GetComponent<Animation>().Play ("spinDoor2_Close");
			drawer2.GetComponent<Animation> ().Play ("drawer2_Open");
			_setThreeRollerSolved = true;
		}
	}
	/// <summary>
	/// Hides the lens and removes its focus point, then plays both drawer 2 closing and slider door
	/// 3 opening.
	/// </summary>
	private void setConvexLensFound(bool setConvexLensFound){
		if (setConvexLensFound) {
			lens.GetComponent<Collider> ().enabled = lens.GetComponent<Renderer> ().enabled = false;
			CloserPoint7.SetActive (false);
			drawer2.GetComponent<Animation> ().Play ("drawer2_Close");
			sliderDoor3.GetComponent<Animation>().Play ("sliderDoor3_Open");
			_setConvexLensFound = true;
		}
	}
	/// <summary>
	/// Locks the ring rollers, removes their focus point, opens drawer 3 and enables CloserPoint9
	/// for the sun key.
	/// </summary>
	private void setCircle5Solved(bool setCircle5Solved){
		if (setCircle5Solved) {
			r_Roller5.GetComponent<Collider> ().enabled = r_Roller4.GetComponent<Collider>().enabled = r_Roller3.GetComponent<Collider>().enabled = r_Roller2.GetComponent<Collider>().enabled = r_Roller1.GetComponent<Collider>().enabled = false;
			CloserPoint8.SetActive (false);
			drawer3.GetComponent<Animation> ().Play ("drawer3_Open");
			CloserPoint9.GetComponent<Collider> ().enabled = true;
			_setCircle5Solved = true;
		}
	}
	/// <summary>
	/// Hides the sun key, removes its focus point and closes drawer 3.
	/// </summary>
	private void setSunKeyFound(bool setSunKeyFound){
		if (setSunKeyFound) {
			CloserPoint9.SetActive (false);
			sunnyKey.GetComponent<Collider> ().enabled = sunnyKey.GetComponent<Renderer> ().enabled = false;
			drawer3.GetComponent<Animation> ().Play ("drawer3_Close");
			_setSunKeyFound = true;
		}
	}
	/// <summary>
	/// Restores a found key 4 the same way as key 2.
	/// </summary>
	private void setKey4Found(bool setKey4Found){
		if (setKey4Found) {
			key4.GetComponent<Renderer>().enabled = true;
			key4.GetComponent<Rigidbody>().isKinematic = false;
			_setKey4Found = true;
		}
	}
	/// <summary>
	/// Sets key 4 to 90 degrees on its local z, turns off its collider and opens the lower right
	/// door.
	/// </summary>
	private void setKey4Solved(bool setKey4Solved){
		if (setKey4Solved) {
			key4.localEulerAngles = new Vector3(key4.localEulerAngles.x, key4.localEulerAngles.y, 90f);
			key4.GetComponent<Collider> ().enabled = false;
			doorBottom_Right.GetComponent<Animation>().Play ("doorBottom_Right_Open");
			_setKey4Solved = true;
		}
	}
	/// <summary>
	/// Closes the lower right door and opens the lower left one.
	/// </summary>
	private void setStampSolved(bool setStampSolved){
		if (setStampSolved) {
			doorBottom_Right.GetComponent<Animation>().Play ("doorBottom_Right_Close");
			doorBottom_Left.GetComponent<Animation>().Play ("doorBottom_Left_Open");
			_setStampSolved = true;
		}
	}
	/// <summary>
	/// Hides the compass and its pointer and closes the lower left door.
	/// </summary>
	private void setCompassFound(bool setCompassFound){
		if (setCompassFound) {
			compass.GetComponent<Collider> ().enabled = compass.GetComponent<Renderer> ().enabled = pointer.GetComponent<Renderer> ().enabled = false;
			doorBottom_Left.GetComponent<Animation>().Play ("doorBottom_Left_Close");
			_setCompassFound = true;
		}
	}

	/// <summary>
	/// Runs the roller preset exactly once, on the first Update where Data.CameraSystemsAreReady is
	/// true. The counter is left at 1, which keeps the outer test false on every later frame.
	/// </summary>
	private void checkIf_Behavior_IsReady(){
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1) {
				if (!Data.shelf_Circle5Solved) {
					r_Roller1.GetComponent<RotateLikeLocker> ().setValue (r_Roller1.name, 6);
					r_Roller2.GetComponent<RotateLikeLocker> ().setValue (r_Roller2.name, 8);
					r_Roller3.GetComponent<RotateLikeLocker> ().setValue (r_Roller3.name, 9);
					r_Roller4.GetComponent<RotateLikeLocker> ().setValue (r_Roller4.name, 7);
					r_Roller5.GetComponent<RotateLikeLocker> ().setValue (r_Roller5.name, 10);
				}
			} else if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}

	/// <summary>
	/// For each stage not yet done, sets the puzzle's own colliders to the opposite of its focus
	/// point's collider, so the parts can be clicked only while that point's collider is off.
	/// Solved stages are skipped, so the collider states left by their setters and actions are not
	/// overwritten.
	/// </summary>
	private void check_CloserPoint_ColliderEnableOrNot(){
		if (CloserPoint1 != null && !Data.shelf_StickSolved) {
			stick.GetComponent<Collider> ().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		}
		if (CloserPoint2 != null && !Data.shelf_Digit4Solved && Data.piscesBox_ScrollTaken && Data.shelf_StickSolved) {
			numPad1.GetComponent<Collider>().enabled = numPad2.GetComponent<Collider>().enabled= numPad3.GetComponent<Collider>().enabled= numPad4.GetComponent<Collider>().enabled= !CloserPoint2.GetComponent<Collider>().enabled;
		}

		if (CloserPoint3 != null && !Data.shelf_Key2Found) {
			key2.GetComponent<Collider> ().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
		}
		if (CloserPoint3 != null && !Data.shelf_Key2Solved) {
			key2.GetComponent<Collider> ().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
		}

		if (CloserPoint4 != null && !Data.shelf_TwoRollerSolved) {
			top_Roller1.GetComponent<Collider> ().enabled = top_Roller2.GetComponent <Collider> ().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
		}

		if (CloserPoint5 != null && !Data.shelf_DrillerKeyFound) {
			drillerKey.GetComponent<Collider> ().enabled = !CloserPoint5.GetComponent<Collider>().enabled;
		}

		if (CloserPoint6 != null && !Data.shelf_ThreeRollerSolved) {
			mid_Roller3.GetComponent<Collider> ().enabled = mid_Roller2.GetComponent <Collider> ().enabled = mid_Roller1.GetComponent <Collider> ().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
		}
		if (CloserPoint7 != null && !Data.shelf_ConvexLensFound && Data.shelf_ThreeRollerSolved) {
			lens.GetComponent<Collider> ().enabled = !CloserPoint7.GetComponent<Collider>().enabled;
		}

		if (CloserPoint8 != null && !Data.shelf_Circle5Solved && Data.shelf_ConvexLensFound) {
			r_Roller5.GetComponent<Collider> ().enabled = r_Roller4.GetComponent<Collider>().enabled = r_Roller3.GetComponent<Collider>().enabled = r_Roller2.GetComponent<Collider>().enabled = r_Roller1.GetComponent<Collider>().enabled = !CloserPoint8.GetComponent<Collider>().enabled;
		}
		if (CloserPoint9 != null && !Data.shelf_SunKeyFound && Data.shelf_Circle5Solved) {
			sunnyKey.GetComponent<Collider> ().enabled = !CloserPoint9.GetComponent<Collider>().enabled;
		}

		if (CloserPoint10 != null && !Data.shelf_Key4Found) {
			key4.GetComponent<Collider> ().enabled = !CloserPoint10.GetComponent<Collider>().enabled;
		}
		if (CloserPoint10 != null && !Data.shelf_Key4Solved) {
			key4.GetComponent<Collider> ().enabled = !CloserPoint10.GetComponent<Collider>().enabled;
		}

		// All nine stamps follow CloserPoint11 together until the stamp puzzle is solved.
		if (CloserPoint11 != null && !Data.shelf_StampSolved) {
			stamp9.GetComponent<Collider> ().enabled = stamp8.GetComponent <Collider> ().enabled = stamp7.GetComponent <Collider> ().enabled 
				= stamp6.GetComponent <Collider> ().enabled = stamp5.GetComponent <Collider> ().enabled = stamp4.GetComponent <Collider> ().enabled 
				= stamp3.GetComponent <Collider> ().enabled = stamp2.GetComponent <Collider> ().enabled = stamp1.GetComponent <Collider> ().enabled 
				= !CloserPoint11.GetComponent<Collider>().enabled;
		}
		if (CloserPoint12 != null && !Data.shelf_CompassFound) {
			compass.GetComponent<Collider> ().enabled = !CloserPoint12.GetComponent<Collider>().enabled;
		}
	}

	#region +++++++++++++ FIRST STEP: CLOSE THE TOOL DOOR +++++++++++
	/// <summary>
	/// Plays the turn sound once per press and reports success when the stick's TranslateStartEnd
	/// percent drops below 41.4. The press branch holds StickSolvedCounter1 at 1 while the stick is
	/// held, so success can only register on a frame when it is released. For example, at percent
	/// 40 the solve fires on the first frame after the player lets go.
	/// </summary>
	private void detact_StickSolvedOrNot(){
		if (stick.GetComponent<DragRigidbody> ().pressing && StickSolvedCounter1 == 0) {
			StickSolvedCounter1++;
			if (StickSolvedCounter1 == 1) {
				_audio.volume = 1;
				_audio.PlayOneShot (Sfx.getSound ("metalDiscTurn"));
			}
		} else {
			if (!stick.GetComponent<DragRigidbody> ().pressing) {
				StickSolvedCounter1 = 0;
			}
		}
		if (stick.GetComponent<TranslateStartEnd> ().percent < 41.4f && StickSolvedCounter1 == 0) {
			StickSolvedCounter1++;
			if (StickSolvedCounter1 == 1) {
				Data.shelf_StickSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound"));

				// Saves to the current file name, or through the parameterless overload when none
				// is set.
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}

			} else if (StickSolvedCounter1 > 10) {
				StickSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It removes the stick and its focus point, sends the camera back to the first
	/// layer and opens the front doors 1.2 s later.
	/// </summary>
	private void action_StickSolved(){
		if (Data.shelf_StickSolved && StickSolvedCounter2 == 0) {
			StickSolvedCounter2 ++;
			if (StickSolvedCounter2 == 1) {
				stick.gameObject.SetActive (false);
				smoothOrbitCam.backToFirstLayer ();
				CloserPoint1.SetActive (false);
				StartCoroutine (waitSecondToOpenFrontDoor (1.2f));
			} else if (StickSolvedCounter2 > 10) {
				StickSolvedCounter2 = 2;
			}
		}
	}
	#endregion

	#region +++++++++++++ CODE 9527 TO SHOW UP +++++++++++
	/// <summary>
	/// Uses the same pattern as the stick: one sound per press across the four sliders, with
	/// success counted only on a frame when none is held.
	/// </summary>
	private void detact_Digit4SolvedOrNot(){
		if (numPad1.GetComponent<DragRigidbody> ().pressing || numPad2.GetComponent<DragRigidbody> ().pressing || numPad3.GetComponent<DragRigidbody> ().pressing || numPad4.GetComponent<DragRigidbody> ().pressing) {
			if (Digit4SolvedCounter1 == 0) {
				Digit4SolvedCounter1++;
				if (Digit4SolvedCounter1 == 1) {
					_audio.volume = 0.5f;
					_audio.PlayOneShot (Sfx.getSound ("metalSpin"));
				}
			}
		}else{
			if(!numPad1.GetComponent<DragRigidbody> ().pressing && !numPad2.GetComponent<DragRigidbody> ().pressing && !numPad3.GetComponent<DragRigidbody> ().pressing && !numPad4.GetComponent<DragRigidbody> ().pressing){
				Digit4SolvedCounter1=0;
			}
		}

		// Each slider is read every frame. The code matches when pad1 to pad4 read 9, 5, 2 and 7;
		// for example percents of 88, 42, 10 and 65 map to exactly those digits.
		curPad1 = checkCurNum (numPad1.GetComponent<TranslateStartEnd> ().percent);
		curPad2 = checkCurNum (numPad2.GetComponent<TranslateStartEnd> ().percent);
		curPad3 = checkCurNum (numPad3.GetComponent<TranslateStartEnd> ().percent);
		curPad4 = checkCurNum (numPad4.GetComponent<TranslateStartEnd> ().percent);

		if (curPad1 == 9 && curPad2 == 5 && curPad3 == 2 && curPad4 == 7 && Digit4SolvedCounter1 == 0) {
			Digit4SolvedCounter1 ++;	
			if (Digit4SolvedCounter1 == 1) {
				Data.shelf_Digit4Solved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound2"));
			} else if (Digit4SolvedCounter1 > 10) {
				Digit4SolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It removes scroll2 from Data.toolBarBag and saves, freezes the sliders as
	/// setDigit4Solved does, and returns the camera before slider door 1 opens 1.2 s later.
	/// </summary>
	private void action_Digit4Solved(){
		if (Data.shelf_Digit4Solved && Digit4SolvedCounter2 == 0) {
			Digit4SolvedCounter2 ++;
			if (Digit4SolvedCounter2 == 1) {
				Data.toolBarBag.Remove ("scroll2");
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}

				numPad1.GetComponent<Collider>().enabled = numPad2.GetComponent<Collider>().enabled= numPad3.GetComponent<Collider>().enabled= numPad4.GetComponent<Collider>().enabled=false;
				numPad1.GetComponent<Rigidbody>().isKinematic = numPad2.GetComponent<Rigidbody>().isKinematic = numPad3.GetComponent<Rigidbody>().isKinematic = numPad4.GetComponent<Rigidbody>().isKinematic = true;

				CloserPoint2.SetActive(false);
				smoothOrbitCam.backToFirstLayer ();

				StartCoroutine (waitSecondToOpenSliderDoor1 (1.2f));
			} else if (Digit4SolvedCounter2 > 10) {
				Digit4SolvedCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Maps a slider percent to a digit using fixed bands: 0–3 gives 1, 7–12 gives 2, and so on up
	/// to 85–92 for 9 and 96–100 for 0. Values in the gaps between bands, or outside 0–100, return
	/// -1, so a slider left between two notches never matches. For example 5 returns -1 and 98
	/// returns 0.
	/// </summary>
	private int checkCurNum(float percent){
		if (percent >= 0 && percent <= 3) {
			return 1;
		} else if (percent >= 7 && percent <= 12) {
			return 2;
		} else if (percent >= 17 && percent <= 23) {
			return 3;
		} else if (percent >= 28 && percent <= 34.5) {
			return 4;
		} else if (percent >= 39 && percent <= 45) {
			return 5;
		} else if (percent >= 50 && percent <= 57) {
			return 6;
		} else if (percent >= 62 && percent <= 69) {
			return 7;
		} else if (percent >= 72 && percent <= 80) {
			return 8;
		} else if (percent >= 85 && percent <= 92) {
			return 9;
		} else if(percent >= 96 && percent <= 100){
			return 0;
		}else {
			return -1;
		}
	}
	#endregion

	#region +++++++++++++ CODE 9527 RESOLVED, FIND KEY 2/2 +++++++++++
	/// <summary>
	/// Succeeds once key 2's CheckWasHit reports a hit. There is no press reset here, so after the
	/// first success the counter stays at 1 for good.
	/// </summary>
	private void detact_Key2FoundOrNot(){
		if (key2.GetComponent<CheckWasHit> ().targetWasHit && KeYFoundCounter1 == 0) {
			KeYFoundCounter1 ++;	
			if (KeYFoundCounter1 == 1) {
				Data.shelf_Key2Found = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("keyInsert"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (KeYFoundCounter1 > 10) {
				KeYFoundCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It shows key 2 and hands it to physics by clearing isKinematic.
	/// </summary>
	private void action_Key2Found(){
		if (Data.shelf_Key2Found && KeYFoundCounter2 == 0) {
			KeYFoundCounter2 ++;
			if (KeYFoundCounter2 == 1) {
				key2.GetComponent<Renderer>().enabled = true;
				key2.GetComponent<Rigidbody>().isKinematic = false;
			} else if (KeYFoundCounter2 > 10) {
				KeYFoundCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Success needs RotateLikeSmooth percent to equal exactly 100. A value just short of it, such
	/// as 99.9, does not count.
	/// </summary>
	private void detact_Key2SolvedOrNot(){
		if (key2.GetComponent<RotateLikeSmooth> ().percent == 100 && KeYSolvedCounter1 == 0) {
			KeYSolvedCounter1 ++;
			if (KeYSolvedCounter1 == 1) {
				Data.shelf_Key2Solved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("keyOpen"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (KeYSolvedCounter1 > 10) {
				KeYSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It turns off key 2's collider, moves the camera to key2Solved_OtherView and opens
	/// spin door 1 after 1.2 s.
	/// </summary>
	private void action_Key2Solved(){
		if (Data.shelf_Key2Solved && KeYSolvedCounter2 == 0) {
			KeYSolvedCounter2 ++;
			if (KeYSolvedCounter2 == 1) {
				key2.GetComponent<Collider> ().enabled = false;
				smoothOrbitCam.moveToCloserPoint (key2Solved_OtherView);
				StartCoroutine (waitSecondToOpenSpinDoor1 (1.2f));
			} else if (KeYSolvedCounter2 > 10) {
				KeYSolvedCounter2 = 2;
			}
		}
	}

	#endregion

	#region +++++++++++++ TWO ROLLER RESOLVED +++++++++++
	/// <summary>
	/// One spin sound per press of either top roller. The combination is tested only on frames
	/// where neither roller is held.
	/// </summary>
	private void detact_TwoRollerSolvedOrNot(){
		if (top_Roller1.GetComponent<DragRigidbody> ().pressing || top_Roller2.GetComponent<DragRigidbody> ().pressing) {
			if (TwoRollerSolvedCounter1 == 0) {
				TwoRollerSolvedCounter1++;
				if (TwoRollerSolvedCounter1 == 1) {
					_audio.volume = 0.5f;
					_audio.PlayOneShot (Sfx.getSound ("metalSpin"));
				}
			}
		}else{
			if(!top_Roller1.GetComponent<DragRigidbody> ().pressing && !top_Roller2.GetComponent<DragRigidbody> ().pressing){
				TwoRollerSolvedCounter1=0;
			}
		}
		// The match is top_Roller1 at 4 and top_Roller2 at 5.
		if (top_Roller1.GetComponent<RotateLikeLocker> ().curValue == 4 && top_Roller2.GetComponent<RotateLikeLocker> ().curValue == 5 && TwoRollerSolvedCounter1 == 0) {
			TwoRollerSolvedCounter1 ++;
			if (TwoRollerSolvedCounter1 == 1) {
				Data.shelf_TwoRollerSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound3"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (TwoRollerSolvedCounter1 > 10) {
				TwoRollerSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It locks both rollers, reuses the key 2 camera view and swaps spin door 1 closed
	/// and slider door 2 open after 1.2 s.
	/// </summary>
	private void action_TwoRollerSolved(){
		if (Data.shelf_TwoRollerSolved && TwoRollerSolvedCounter2 == 0) {
			TwoRollerSolvedCounter2 ++;
			if (TwoRollerSolvedCounter2 == 1) {
				top_Roller1.GetComponent<Collider> ().enabled = top_Roller2.GetComponent <Collider> ().enabled = false;
				smoothOrbitCam.moveToCloserPoint (key2Solved_OtherView);
				StartCoroutine (waitSecondToCloseSpinDoor1 (1.2f));
			} else if (TwoRollerSolvedCounter2 > 10) {
				TwoRollerSolvedCounter2 = 2;
			}
		}
	}
	#endregion

	#region +++++++++++++ DRILLER KEY FOUND (position changed) +++++++++++
	/// <summary>
	/// Succeeds once the driller key's CheckWasHit reports a hit; plays the impact sound and saves.
	/// </summary>
	private void detact_DrillerKeyFoundOrNot(){
		if (drillerKey.GetComponent<CheckWasHit> ().targetWasHit && DrillerKeyFoundCounter1 == 0) {
			DrillerKeyFoundCounter1 ++;	
			if (DrillerKeyFoundCounter1 == 1) {
				Data.shelf_DrillerKeyFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("metalImpact"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (DrillerKeyFoundCounter1 > 10) {
				DrillerKeyFoundCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It shows the driller key, turns off its collider and opens spin door 2 after the
	/// camera move.
	/// </summary>
	private void action_DrillerKeyFound(){
		if (Data.shelf_DrillerKeyFound && DrillerKeyFoundCounter2 == 0) {
			DrillerKeyFoundCounter2 ++;
			if (DrillerKeyFoundCounter2 == 1) {
				drillerKey.GetComponent<Collider> ().enabled = false;
				drillerKey.GetComponent<Renderer> ().enabled = true;
				smoothOrbitCam.moveToCloserPoint (key2Solved_OtherView);

				StartCoroutine (waitSecondToOpenSpinDoor2 (1.2f));
			} else if (DrillerKeyFoundCounter2 > 10) {
				DrillerKeyFoundCounter2 = 2;
			}
		}
	}
	#endregion

	#region +++++++++++++ THREE RESOLVED +++++++++++
	/// <summary>
	/// Uses the same press-sound and release-before-success pattern across the three middle
	/// rollers.
	/// </summary>
	private void detact_ThreeRollerSolvedOrNot(){
		if (mid_Roller1.GetComponent<DragRigidbody> ().pressing || mid_Roller2.GetComponent<DragRigidbody> ().pressing || mid_Roller3.GetComponent<DragRigidbody> ().pressing) {
			if (ThreeRollerSolvedCounter1 == 0) {
				ThreeRollerSolvedCounter1++;
				if (ThreeRollerSolvedCounter1 == 1) {
					_audio.volume = 0.5f;
					_audio.PlayOneShot (Sfx.getSound ("metalSpin"));
				}
			}
		}else{
			if(!mid_Roller1.GetComponent<DragRigidbody> ().pressing && !mid_Roller2.GetComponent<DragRigidbody> ().pressing && !mid_Roller3.GetComponent<DragRigidbody> ().pressing){
				ThreeRollerSolvedCounter1=0;
			}
		}
		// The match is the middle rollers at 5, 3 and 6.
		if (mid_Roller1.GetComponent<RotateLikeLocker> ().curValue == 5 && mid_Roller2.GetComponent<RotateLikeLocker> ().curValue == 3 && mid_Roller3.GetComponent<RotateLikeLocker> ().curValue == 6 && ThreeRollerSolvedCounter1 == 0) {
			ThreeRollerSolvedCounter1 ++;
			if (ThreeRollerSolvedCounter1 == 1) {
				Data.shelf_ThreeRollerSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound3"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (ThreeRollerSolvedCounter1 > 10) {
				ThreeRollerSolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It locks the middle rollers, moves the camera to threeRollerSolved_OtherView and,
	/// after 1.2 s, closes spin door 2 and opens drawer 2.
	/// </summary>
	private void action_ThreeRollerSolved(){
		if (Data.shelf_ThreeRollerSolved && ThreeRollerSolvedCounter2 == 0) {
			ThreeRollerSolvedCounter2 ++;
			if (ThreeRollerSolvedCounter2 == 1) {
				mid_Roller3.GetComponent<Collider> ().enabled = mid_Roller2.GetComponent <Collider> ().enabled = mid_Roller1.GetComponent <Collider> ().enabled = false;
				smoothOrbitCam.moveToCloserPoint (threeRollerSolved_OtherView);
				StartCoroutine (waitSecondToCloseSpinDoor2 (1.2f));
			} else if (ThreeRollerSolvedCounter2 > 10) {
				ThreeRollerSolvedCounter2 = 2;
			}
		}
	}
	#endregion

	#region +++++++++++++ CONVEX LENS FOUND (position changed) +++++++++++
	/// <summary>
	/// Succeeds once the lens's GrabIt_Rigidbody reports hasBeenTaken.
	/// </summary>
	private void detact_ConvexLensFoundOrNot(){
		if (lens.GetComponent<GrabIt_Rigidbody> ().hasBeenTaken && ConvexLensFoundCounter1 == 0) {
			ConvexLensFoundCounter1 ++;	
			if (ConvexLensFoundCounter1 == 1) {
				Data.shelf_ConvexLensFound= true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot (Sfx.getSound ("grabItSound"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (ConvexLensFoundCounter1 > 10) {
				ConvexLensFoundCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It hides the lens and removes its focus point. After 3 s the camera returns, and
	/// 1.2 s later drawer 2 closes and slider door 3 opens, 4.2 s in all.
	/// </summary>
	private void action_ConvexLensFound(){
		if (Data.shelf_ConvexLensFound && ConvexLensFoundCounter2 == 0) {
			ConvexLensFoundCounter2 ++;
			if (ConvexLensFoundCounter2 == 1) {
				lens.GetComponent<Collider> ().enabled = lens.GetComponent<Renderer> ().enabled = false;
				CloserPoint7.SetActive (false);

				StartCoroutine (waitSecondToBackToFirstLayer(3f));
			} else if (ConvexLensFoundCounter2 > 10) {
				ConvexLensFoundCounter2 = 2;
			}
		}
	}
	#endregion

	#region +++++++++++++ FIVE ROLLER RESOLVED (Taking CONVEX LENS, waiting...) +++++++++++
	/// <summary>
	/// Plays the gear sound once per press of any ring roller. Success is tested only on frames
	/// when none is held.
	/// </summary>
	private void detact_Circle5SolvedOrNot(){
		if (r_Roller1.GetComponent<DragRigidbody> ().pressing || r_Roller2.GetComponent<DragRigidbody> ().pressing || r_Roller3.GetComponent<DragRigidbody> ().pressing || r_Roller4.GetComponent<DragRigidbody> ().pressing || r_Roller5.GetComponent<DragRigidbody> ().pressing) {
			if (Circle5SolvedCounter1 == 0) {
				Circle5SolvedCounter1++;
				if (Circle5SolvedCounter1 == 1) {
					_audio.volume = 0.5f;
					_audio.PlayOneShot (Sfx.getSound ("gearUp"));
				}
			}
		}else{
			if(!r_Roller1.GetComponent<DragRigidbody> ().pressing && !r_Roller2.GetComponent<DragRigidbody> ().pressing && !r_Roller3.GetComponent<DragRigidbody> ().pressing && !r_Roller4.GetComponent<DragRigidbody> ().pressing && !r_Roller5.GetComponent<DragRigidbody> ().pressing){
				Circle5SolvedCounter1=0;
			}
		}
		// All five ring rollers must read 1 at the same time.
		if (r_Roller1.GetComponent<RotateLikeLocker> ().curValue == 1 && r_Roller2.GetComponent<RotateLikeLocker> ().curValue == 1 && r_Roller3.GetComponent<RotateLikeLocker> ().curValue == 1 && r_Roller4.GetComponent<RotateLikeLocker> ().curValue == 1 && r_Roller5.GetComponent<RotateLikeLocker> ().curValue == 1 && Circle5SolvedCounter1 == 0) {
			Circle5SolvedCounter1 ++;
			if (Circle5SolvedCounter1 == 1) {
				Data.shelf_Circle5Solved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (Circle5SolvedCounter1 > 10) {
				Circle5SolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It locks the rings, removes their focus point, moves the camera to
	/// circle5Solved_OtherView and opens drawer 3 after 1.2 s.
	/// </summary>
	private void action_Circle5Solved(){
		if (Data.shelf_Circle5Solved && Circle5SolvedCounter2 == 0) {
			Circle5SolvedCounter2 ++;
			if (Circle5SolvedCounter2 == 1) {
				r_Roller5.GetComponent<Collider> ().enabled = r_Roller4.GetComponent<Collider>().enabled = r_Roller3.GetComponent<Collider>().enabled = r_Roller2.GetComponent<Collider>().enabled = r_Roller1.GetComponent<Collider>().enabled = false;
				CloserPoint8.SetActive (false);
				smoothOrbitCam.moveToCloserPoint(circle5Solved_OtherView);
				StartCoroutine (waitSecondToOpenDrawer3 (1.2f));
			} else if (Circle5SolvedCounter2 > 10) {
				Circle5SolvedCounter2 = 2;
			}
		}
	}
	#endregion

	#region +++++++++++++ SUN KEY FOUND (position changed) +++++++++++
	/// <summary>
	/// Succeeds once the sun key's GrabIt_Rigidbody reports hasBeenTaken.
	/// </summary>
	private void detact_SunKeyFoundOrNot(){
		if (sunnyKey.GetComponent<GrabIt_Rigidbody> ().hasBeenTaken && SunKeyFoundCounter1 == 0) {
			SunKeyFoundCounter1 ++;	
			if (SunKeyFoundCounter1 == 1) {
				Data.shelf_SunKeyFound = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot (Sfx.getSound ("grabItSound"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (SunKeyFoundCounter1 > 10) {
				SunKeyFoundCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It removes the sun key's focus point, hides the key and closes drawer 3 after 3
	/// s.
	/// </summary>
	private void action_SunKeyFound(){
		if (Data.shelf_SunKeyFound && SunKeyFoundCounter2 == 0) {
			SunKeyFoundCounter2 ++;
			if (SunKeyFoundCounter2 == 1) {
				CloserPoint9.SetActive (false);
				sunnyKey.GetComponent<Collider> ().enabled = sunnyKey.GetComponent<Renderer> ().enabled = false;
				StartCoroutine (waitSecondToCloseDrawer3(3f));
			} else if (SunKeyFoundCounter2 > 10) {
				SunKeyFoundCounter2 = 2;
			}
		}
	}
	#endregion

	#region +++++++++++++ KEY 4 FOUND +++++++++++
	/// <summary>
	/// Succeeds once key 4's CheckWasHit reports a hit; mirrors detact_Key2FoundOrNot.
	/// </summary>
	private void detact_Key4FoundOrNot(){
		if (key4.GetComponent<CheckWasHit> ().targetWasHit && Key4FoundCounter1 == 0) {
			Key4FoundCounter1 ++;	
			if (Key4FoundCounter1 == 1) {
				Data.shelf_Key4Found = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("keyInsert"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (Key4FoundCounter1 > 10) {
				Key4FoundCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It shows key 4 and clears isKinematic so it can move.
	/// </summary>
	private void action_Key4Found(){
		if (Data.shelf_Key4Found && Key4FoundCounter2 == 0) {
			Key4FoundCounter2 ++;
			if (Key4FoundCounter2 == 1) {
				key4.GetComponent<Renderer>().enabled = true;
				key4.GetComponent<Rigidbody>().isKinematic = false;
			} else if (Key4FoundCounter2 > 10) {
				Key4FoundCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Like key 2, success needs RotateLikeSmooth percent to be exactly 100.
	/// </summary>
	private void detact_Key4SolvedOrNot(){
		if (key4.GetComponent<RotateLikeSmooth> ().percent == 100 && Key4SolvedCounter1 == 0) {
			Key4SolvedCounter1 ++;
			if (Key4SolvedCounter1 == 1) {
				Data.shelf_Key4Solved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("keyOpen"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (Key4SolvedCounter1 > 10) {
				Key4SolvedCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It locks key 4, moves the camera to key4Solved_OtherView and opens the lower
	/// right door after 1.2 s.
	/// </summary>
	private void action_Key4Solved(){
		if (Data.shelf_Key4Solved && Key4SolvedCounter2 == 0) {
			Key4SolvedCounter2 ++;
			if (Key4SolvedCounter2 == 1) {
				key4.GetComponent<Collider> ().enabled = false;
				smoothOrbitCam.moveToCloserPoint (key4Solved_OtherView);
				StartCoroutine (waitSecondToOpenDoorBottomRight (1.2f));
			} else if (Key4SolvedCounter2 > 10) {
				Key4SolvedCounter2 = 2;
			}
		}
	}

	#endregion

	#region +++++++++++++ STAMP SOLVED (stage 1 solving with chess) +++++++++++
	/// <summary>
	/// Runs the three stamp helpers in a fixed order: snap the bottom rack, find the held stamp,
	/// then place a released stamp. It then checks the upper grid. The match needs all nine slots
	/// filled and compares by name, with slots 0 to 8 holding stamp5, stamp7, stamp9, stamp1,
	/// stamp3, stamp4, stamp6, stamp2 and stamp8.
	/// </summary>
	private void detact_StampSolvedOrNot(){
		checkChessesBottomList ();
		checkWhichChessIsHolding ();
		checkAbovePositionList ();

		if (aboveChess [0] != null && aboveChess [1] != null && aboveChess [2] != null && aboveChess [3] != null && aboveChess [4] != null && aboveChess [5] != null && aboveChess [6] != null && aboveChess [7] != null && aboveChess [8] != null) {
			if (aboveChess [0].name.Equals (stamp5.name) && aboveChess [1].name.Equals (stamp7.name) && 
				aboveChess [2].name.Equals (stamp9.name) && aboveChess [3].name.Equals (stamp1.name) && 
				aboveChess [4].name.Equals (stamp3.name) && aboveChess [5].name.Equals (stamp4.name) && 
				aboveChess [6].name.Equals (stamp6.name) && aboveChess [7].name.Equals (stamp2.name) && 
				aboveChess [8].name.Equals (stamp8.name) && StampSolvedCounter1 == 0) {
				StampSolvedCounter1 ++;
				if (StampSolvedCounter1 == 1) {
					Data.shelf_StampSolved = true;
					_audio.volume = 0.5f;
					_audio.PlayOneShot (Sfx.getSound ("buttonUp"));
					if (Data.curFileName.Equals (string.Empty)) {
						SaveFilesSecurity.Save ();
					} else if (!Data.curFileName.Equals (string.Empty)) {
						SaveFilesSecurity.Save (Data.curFileName);
					}
				} else if (StampSolvedCounter1 > 10) {
					StampSolvedCounter1 = 2;
				}
			}
		}
	}
	/// <summary>
	/// Runs once. It returns the camera and, after 1.2 s, swaps the lower right door closed and the
	/// lower left door open.
	/// </summary>
	private void action_StampSolved(){
		if (Data.shelf_StampSolved && StampSolvedCounter2 == 0) {
			StampSolvedCounter2 ++;
			if (StampSolvedCounter2 == 1) {
				smoothOrbitCam.backToFirstLayer ();
				StartCoroutine (waitSecondToCloseDoorBottomRight(1.2f));
			} else if (StampSolvedCounter2 > 10) {
				StampSolvedCounter2 = 2;
			}
		}
	}
	#endregion

	#region +++++++++++++ COMPASS FOUND (position changed) +++++++++++
	/// <summary>
	/// Succeeds once the compass's GrabIt_Rigidbody reports hasBeenTaken.
	/// </summary>
	private void detact_CompassFoundOrNot(){
		if (compass.GetComponent<GrabIt_Rigidbody> ().hasBeenTaken && CompassFoundCounter1 == 0) {
			CompassFoundCounter1 ++;	
			if (CompassFoundCounter1 == 1) {
				Data.shelf_CompassFound = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot (Sfx.getSound ("grabItSound"));
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}
			} else if (CompassFoundCounter1 > 10) {
				CompassFoundCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs once. It hides the compass and pointer and closes the lower left door after 3 s.
	/// </summary>
	private void action_CompassFound(){
		if (Data.shelf_CompassFound && CompassFoundCounter2 == 0) {
			CompassFoundCounter2 ++;
			if (CompassFoundCounter2 == 1) {
				compass.GetComponent<Collider> ().enabled = compass.GetComponent<Renderer> ().enabled = pointer.GetComponent<Renderer> ().enabled = false;
				StartCoroutine (waitSecondToCloseDoorBottomLeft (3f));
			} else if (CompassFoundCounter2 > 10) {
				CompassFoundCounter2 = 2;
			}
		}
	}
	#endregion

	/// <summary>
	/// Every delayed step checks activate before its wait, then plays its sound and animation once
	/// the seconds pass. This one returns the camera and chains waitSecondToCloseDrawer2, so drawer
	/// 2 closes 1.2 s after the camera move.
	/// </summary>
	private IEnumerator waitSecondToBackToFirstLayer(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			smoothOrbitCam.backToFirstLayer ();
			StartCoroutine (waitSecondToCloseDrawer2 (1.2f));
		}
	}
	/// <summary>
	/// Opens both front doors together with one door sound.
	/// </summary>
	private IEnumerator waitSecondToOpenFrontDoor(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("bigDoorOpen2"));
			doorLeft.GetComponent<Animation>().Play ("doorLeft_Open");
			doorRight.GetComponent<Animation>().Play ("doorRight_Open");
		}
	}
	private IEnumerator waitSecondToOpenSliderDoor1(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("metalDoorSlide"));
			sliderDoor1.GetComponent<Animation>().Play ("sliderDoor1_Open");
		}
	}
	private IEnumerator waitSecondToOpenSpinDoor1(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("rustedDoor1"));
			spinDoor1.GetComponent<Animation>().Play ("spinDoor1_Open");
		}
	}
	/// <summary>
	/// Closes spin door 1 and opens slider door 2 in the same frame.
	/// </summary>
	private IEnumerator waitSecondToCloseSpinDoor1(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("rustedDoor2"));
			spinDoor1.GetComponent<Animation>().Play ("spinDoor1_Close");
			sliderDoor2.GetComponent<Animation>().Play ("sliderDoor2_Open");
		}
	}
	private IEnumerator waitSecondToOpenSpinDoor2(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("rustedDoor1"));
			spinDoor2.GetComponent<Animation>().Play ("spinDoor2_Open");
		}
	}
	/// <summary>
	/// Also enables CloserPoint7's collider, which Start disabled, as drawer 2 with the lens slides
	/// out.
	/// </summary>
	private IEnumerator waitSecondToCloseSpinDoor2(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			CloserPoint7.GetComponent<Collider> ().enabled = true;
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("rustedDoor2"));
			_audio.PlayOneShot (Sfx.getSound ("metalDrawer_quater"));
			spinDoor2.GetComponent<Animation>().Play ("spinDoor2_Close");
			drawer2.GetComponent<Animation>().Play ("drawer2_Open");
		}
	}
	/// <summary>
	/// Closes drawer 2 and opens slider door 3, playing two sounds at once.
	/// </summary>
	private IEnumerator waitSecondToCloseDrawer2(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("metalDoorSlide"));
			_audio.PlayOneShot (Sfx.getSound ("metalDrawer_quater"));
			drawer2.GetComponent<Animation>().Play ("drawer2_Close");
			sliderDoor3.GetComponent<Animation>().Play ("sliderDoor3_Open");
		}
	}
	/// <summary>
	/// Opens drawer 3 and enables CloserPoint9's collider, which Start disabled.
	/// </summary>
	private IEnumerator waitSecondToOpenDrawer3(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("metalDrawer_quater"));
			drawer3.GetComponent<Animation>().Play ("drawer3_Open");
			CloserPoint9.GetComponent<Collider> ().enabled = true;
		}
	}
	private IEnumerator waitSecondToCloseDrawer3(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("metalDrawer_quater"));
			drawer3.GetComponent<Animation>().Play ("drawer3_Close");
		}
	}
	private IEnumerator waitSecondToCloseDoorBottomLeft(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("metalDoorClose"));
			doorBottom_Left.GetComponent<Animation>().Play ("doorBottom_Left_Close");
		}
	}
	private IEnumerator waitSecondToOpenDoorBottomRight(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("metalDoorOpen2"));
			doorBottom_Right.GetComponent<Animation>().Play ("doorBottom_Right_Open");
		}
	}
	/// <summary>
	/// Closes the lower right door and opens the lower left one in the same frame.
	/// </summary>
	private IEnumerator waitSecondToCloseDoorBottomRight(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("metalDoorOpen2"));
			_audio.PlayOneShot (Sfx.getSound ("metalDoorOpen"));
			doorBottom_Right.GetComponent<Animation>().Play ("doorBottom_Right_Close");
			doorBottom_Left.GetComponent<Animation>().Play ("doorBottom_Left_Open");
		}
	}

	#region +++++++++ STEP 2 SOLVING WITH CHESSES +++++++++++++++++++
	/// <summary>
	/// Every frame, puts the i-th stamp still in chessListAtBottom at bottom slot i unless it is
	/// being dragged; this is also how a dropped stamp returns to the rack. For example, once the
	/// stamp at index 2 moves to the upper grid, the one formerly at index 3 snaps to slot 2. The
	/// loop runs over the nine slots, and the i &lt; Count test skips slots that are empty.
	/// </summary>
	private void checkChessesBottomList(){
		for (int i = 0; i < chessListPositions.Count; i++) {
			if (i < chessListAtBottom.Count) {
				tempChess = (Transform)chessListAtBottom [i];
				if (!tempChess.GetComponent<TouchDrag_Rigidbody> ().pressing) {
					tempVector3 = (Vector3)chessListPositions [i];
					tempChess.localPosition = tempVector3;
				}
			}
		}
	}
	/// <summary>
	/// Sets oneChessIsPressing when any stamp is held. holdingChess takes the lowest-numbered
	/// pressed stamp and is not cleared here when none is pressed, so it survives the release for
	/// checkAbovePositionList.
	/// </summary>
	private void checkWhichChessIsHolding(){
		if (!stamp1.GetComponent<TouchDrag_Rigidbody> ().pressing && !stamp2.GetComponent<TouchDrag_Rigidbody> ().pressing 
			&& !stamp3.GetComponent<TouchDrag_Rigidbody> ().pressing && !stamp4.GetComponent<TouchDrag_Rigidbody> ().pressing 
			&& !stamp5.GetComponent<TouchDrag_Rigidbody> ().pressing && !stamp6.GetComponent<TouchDrag_Rigidbody> ().pressing 
			&& !stamp7.GetComponent<TouchDrag_Rigidbody> ().pressing && !stamp8.GetComponent<TouchDrag_Rigidbody> ().pressing 
			&& !stamp9.GetComponent<TouchDrag_Rigidbody> ().pressing) {
			oneChessIsPressing = false;
		} else {
			oneChessIsPressing = true;
		}

		if (stamp1.GetComponent<TouchDrag_Rigidbody> ().pressing) {
			holdingChess = stamp1;
		}else if(stamp2.GetComponent<TouchDrag_Rigidbody> ().pressing){
			holdingChess = stamp2;
		}else if(stamp3.GetComponent<TouchDrag_Rigidbody> ().pressing){
			holdingChess = stamp3;
		}else if(stamp4.GetComponent<TouchDrag_Rigidbody> ().pressing){
			holdingChess = stamp4;
		}else if(stamp5.GetComponent<TouchDrag_Rigidbody> ().pressing){
			holdingChess = stamp5;
		}else if(stamp6.GetComponent<TouchDrag_Rigidbody> ().pressing){
			holdingChess = stamp6;
		}else if(stamp7.GetComponent<TouchDrag_Rigidbody> ().pressing){
			holdingChess = stamp7;
		}else if(stamp8.GetComponent<TouchDrag_Rigidbody> ().pressing){
			holdingChess = stamp8;
		}else if(stamp9.GetComponent<TouchDrag_Rigidbody> ().pressing){
			holdingChess = stamp9;
		}
	}
	/// <summary>
	/// Handles a drop. A held stamp dragged outside local z 0 to -0.7 or y 0.2 to 1.25 is forced to
	/// let go. When no stamp is pressed and the drag component reports releasing, the release point
	/// is tested against each upper slot's window.
	/// </summary>
	private void checkAbovePositionList(){
		if (holdingChess != null) {
			if (holdingChess.localPosition.z > 0 || holdingChess.localPosition.z < -0.7f || holdingChess.localPosition.y > 1.25f || holdingChess.localPosition.y < 0.2f) {
				holdingChess.GetComponent<TouchDrag_Rigidbody>().letGo();
			}
			curMousePositionWhenRelease = holdingChess.GetComponent<TouchDrag_Rigidbody> ().curMousePositionWhenRelease;
			curMouseReleasing = holdingChess.GetComponent<TouchDrag_Rigidbody> ().releasing;

			if (holdingChess != null && !oneChessIsPressing && curMouseReleasing) {

				// For example, a release at z -0.37, y 0.96 lies within 0.02 of slot 4 (z -0.3737,
				// y 0.958) and sets tempInteger to 4. Because slots are about 0.159 apart, at most
				// one matches.
				if (curMousePositionWhenRelease.z > abovePosition[0].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[0].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [0].y - rangeY && curMousePositionWhenRelease.y < abovePosition [0].y + rangeY) {
					chessInCorrectPosition0 = true;
					tempInteger = 0;
				} else if (curMousePositionWhenRelease.z < abovePosition[0].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[0].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [0].y - rangeY || curMousePositionWhenRelease.y > abovePosition [0].y + rangeY) {
					chessInCorrectPosition0 = false;
				}

				if (curMousePositionWhenRelease.z > abovePosition[1].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[1].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [1].y - rangeY && curMousePositionWhenRelease.y < abovePosition [1].y + rangeY) {
					chessInCorrectPosition1 = true;
					tempInteger = 1;
				} else if (curMousePositionWhenRelease.z < abovePosition[1].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[1].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [1].y - rangeY || curMousePositionWhenRelease.y > abovePosition [1].y + rangeY) {
					chessInCorrectPosition1 = false;
				}

				if (curMousePositionWhenRelease.z > abovePosition[2].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[2].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [2].y - rangeY && curMousePositionWhenRelease.y < abovePosition [2].y + rangeY) {
					chessInCorrectPosition2 = true;
					tempInteger = 2;
				} else if (curMousePositionWhenRelease.z < abovePosition[2].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[2].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [2].y - rangeY || curMousePositionWhenRelease.y > abovePosition [2].y + rangeY) {
					chessInCorrectPosition2 = false;
				}

				if (curMousePositionWhenRelease.z > abovePosition[3].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[3].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [3].y - rangeY && curMousePositionWhenRelease.y < abovePosition [3].y + rangeY) {
					chessInCorrectPosition3 = true;
					tempInteger = 3;
				} else if (curMousePositionWhenRelease.z < abovePosition[3].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[3].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [3].y - rangeY || curMousePositionWhenRelease.y > abovePosition [3].y + rangeY) {
					chessInCorrectPosition3 = false;
				}

				if (curMousePositionWhenRelease.z > abovePosition[4].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[4].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [4].y - rangeY && curMousePositionWhenRelease.y < abovePosition [4].y + rangeY) {
					chessInCorrectPosition4 = true;
					tempInteger = 4;
				} else if (curMousePositionWhenRelease.z < abovePosition[4].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[4].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [4].y - rangeY || curMousePositionWhenRelease.y > abovePosition [4].y + rangeY) {
					chessInCorrectPosition4 = false;
				}

				if (curMousePositionWhenRelease.z > abovePosition[5].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[5].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [5].y - rangeY && curMousePositionWhenRelease.y < abovePosition [5].y + rangeY) {
					chessInCorrectPosition5 = true;
					tempInteger = 5;
				} else if (curMousePositionWhenRelease.z < abovePosition[5].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[5].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [5].y - rangeY || curMousePositionWhenRelease.y > abovePosition [5].y + rangeY) {
					chessInCorrectPosition5 = false;
				}

				if (curMousePositionWhenRelease.z > abovePosition[6].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[6].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [6].y - rangeY && curMousePositionWhenRelease.y < abovePosition [6].y + rangeY) {
					chessInCorrectPosition6 = true;
					tempInteger = 6;
				} else if (curMousePositionWhenRelease.z < abovePosition[6].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[6].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [6].y - rangeY || curMousePositionWhenRelease.y > abovePosition [6].y + rangeY) {
					chessInCorrectPosition6 = false;
				}

				if (curMousePositionWhenRelease.z > abovePosition[7].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[7].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [7].y - rangeY && curMousePositionWhenRelease.y < abovePosition [7].y + rangeY) {
					chessInCorrectPosition7 = true;
					tempInteger = 7;
				} else if (curMousePositionWhenRelease.z < abovePosition[7].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[7].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [7].y - rangeY || curMousePositionWhenRelease.y > abovePosition [7].y + rangeY) {
					chessInCorrectPosition7 = false;
				}

				if (curMousePositionWhenRelease.z > abovePosition[8].z - rangeZ && curMousePositionWhenRelease.z < abovePosition[8].z + rangeZ && curMousePositionWhenRelease.y > abovePosition [8].y - rangeY && curMousePositionWhenRelease.y < abovePosition [8].y + rangeY) {
					chessInCorrectPosition8 = true;
					tempInteger = 8;
				} else if (curMousePositionWhenRelease.z < abovePosition[8].z - rangeZ || curMousePositionWhenRelease.z > abovePosition[8].z + rangeZ || curMousePositionWhenRelease.y < abovePosition [8].y - rangeY || curMousePositionWhenRelease.y > abovePosition [8].y + rangeY) {
					chessInCorrectPosition8 = false;
				}

				// On a hit, the stamp is first removed from any upper slot it held, then placed
				// only if the target slot is empty. A stamp taken from the rack onto an occupied
				// slot stays in chessListAtBottom and snaps back to its rack slot.
				if (chessInCorrectPosition0 || chessInCorrectPosition1 || chessInCorrectPosition2 || chessInCorrectPosition3 || chessInCorrectPosition4 || chessInCorrectPosition5 || chessInCorrectPosition6 || chessInCorrectPosition7 || chessInCorrectPosition8) {
					for (int i = 0; i < aboveChess.Length; i++) {
						if (aboveChess [i] != null && holdingChess.name.Equals (aboveChess [i].name)) {
							aboveChess [i] = null;
						}
					}
					if (aboveChess [tempInteger] == null) {
						chessListAtBottom.Remove (holdingChess);
						holdingChess.localPosition = abovePosition [tempInteger];
						aboveChess [tempInteger] = holdingChess;
					}
				} else if (!chessInCorrectPosition0 && !chessInCorrectPosition1 && !chessInCorrectPosition2 && !chessInCorrectPosition3 && !chessInCorrectPosition4 && !chessInCorrectPosition5 && !chessInCorrectPosition6 && !chessInCorrectPosition7 && !chessInCorrectPosition8) {
					for (int i = 0; i < aboveChess.Length; i++) {
						if (aboveChess [i] != null && holdingChess.name.Equals (aboveChess [i].name)) {
							aboveChess [i] = null;
							chessListAtBottom.Add (holdingChess);
						}
					}
				}
				// Clearing holdingChess makes each drop handled once, and lets Update's audio play
				// the put-down sound.
				holdingChess = null;
			}
		}
	}
	#endregion
}
