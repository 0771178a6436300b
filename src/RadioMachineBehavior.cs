/*
 * Runs a chain of puzzles on one machine: Awake binds its named child parts, Start replays saved
 * progress from the static Data flags, and Update polls each unsolved stage once its prerequisite
 * flag is set. Two chains run side by side. One goes from the radio stick to the key, the poker
 * blocks and the windmill stick; the other goes from the screwdrivers to the spinner and the
 * number rollers. Each stage has a detect method, which sets its Data flag and saves, and an
 * action method, which on later frames plays the live animations, sounds and camera moves, often
 * through chained coroutines. Stages that Start has already restored are marked so that their
 * action never replays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RadioMachineBehavior : MonoBehaviour
{
	/// <summary>
	/// Copied from smoothOrbitCam.isActivate() at the top of every Update; each coroutine below
	/// that tests it reads it only once, when that coroutine starts.
	/// </summary>
	private bool activate;
	public SmoothOrbitCam smoothOrbitCam;
	/// <summary>
	/// Close-up targets for the orbit camera. Each puzzle's parts are made clickable opposite to
	/// its CloserPoint's collider, and the CloserPoint is deactivated once that stage is done.
	/// </summary>
	public GameObject CloserPoint1;
	public GameObject CloserPoint2;
	public GameObject CloserPoint3;
	public GameObject CloserPoint4;
	public GameObject CloserPoint5;
	public GameObject CloserPoint6;
	public GameObject CloserPoint7;
	/// <summary>
	/// Camera targets passed to smoothOrbitCam.moveToCloserPoint after the key, poker and spinner
	/// stages are solved live, not when they are restored by Start.
	/// </summary>
	public GameObject keyA1Found_OtherView;
	public GameObject pokerSolved_OtherView;
	public GameObject spinner9Solved_OtherView;
	/// <summary>
	/// Turned on together with its AudioListener for about 2.5 s while the wall opens after the
	/// number rollers are solved, then turned off again.
	/// </summary>
	public Camera observeCamera_book;
	/// <summary>
	/// Latch so that the starting roller values and block statuses are written once, on the first
	/// frame the camera systems report ready.
	/// </summary>
	private int CameraSystemReadyCounter;
	/// <summary>
	/// The _set flags are true when Start restored that stage from a save; Update then skips the
	/// matching action method, so its sounds, delays and camera moves do not replay.
	/// </summary>
	private bool _setRadioStickFound;
	private bool _setKeyA1Found;
	private bool _setPokerSolved;
	private bool _setWindMillStickTaken;
	private bool _setScrewsSolved;
	private bool _setSpinner9Solved;
	private bool _setNumGameSolved;
	/// <summary>
	/// Counter1 fields latch each stage's detect step, and for some stages also its press sound;
	/// Counter2 fields latch its action step. A latch runs its block only on the step from 0 to 1
	/// and runs it again only after some other line sets it back to 0.
	/// </summary>
	private int RadioStickFoundCounter1;
	private int RadioStickFoundCounter2;
	private int KeyA1FoundCounter1;
	private int KeyA1FoundCounter2;
	private int PokerSolvedCounter1;
	private int PokerSolvedCounter2;
	private int WindMillStickTakenCounter1;
	private int WindMillStickTakenCounter2;
	private int ScrewsSolvedCounter1;
	private int ScrewsSolvedCounter2;
	private int Spinner9SolvedCounter1;
	private int Spinner9SolvedCounter2;
	private int NumGameSolvedCounter1;
	private int NumGameSolvedCounter2;
	/// <summary>
	/// Filled in Awake from direct children by exact name; a field whose name matches no child
	/// stays null.
	/// </summary>
	private Transform radioStick;
	private Transform stickHolder;
	private Transform keyA1;
	private Transform spinner;
	private Transform keyCover;
	private Transform pokerCover;
	private Transform windMillStickCover;
	private Transform gameCover;
	private Transform gameCover2;
	private Transform empty1;
	private Transform empty2;
	private Transform empty3;
	private Transform empty4;
	private Transform block1;
	private Transform block2;
	private Transform block3;
	private Transform block4;
	private Transform block5;
	private Transform block6;
	private Transform block7;
	private Transform block8;
	private Transform block9;
	private Transform block10;
	private Transform block11;
	private Transform block12;
	private Transform windMillStick;
	private Transform screwDriver1;
	private Transform screwDriver2;
	private Transform screwDriver3;
	private Transform screwDriver4;
	private Transform roller1;
	private Transform roller2;
	private Transform roller3;
	private Transform roller4;
	private Transform screwDrivers;
	private Transform spinBlockRoller;
	private Transform spinBlockRoller1;
	private Transform spinBlockRoller2;
	private Transform spinBlockRoller3;
	private Transform spinBlockRoller4;
	private Transform spinBlockRoller5;
	private Transform spinBlockRoller6;
	private Transform spinBlockRoller7;
	private Transform spinBlockEnd;
	/// <summary>
	/// sb to sb7 hold the last child of each spinBlockRoller, the pieces whose renderers the
	/// spinner stage switches on and off as it hands the block along.
	/// </summary>
	private Transform sb;
	private Transform sb1;
	private Transform sb2;
	private Transform sb3;
	private Transform sb4;
	private Transform sb5;
	private Transform sb6;
	private Transform sb7;
	private Transform spinBlock;
	private Transform bookWall;
	/// <summary>
	/// Holds the five frame images taken from LevelProject4; it stays empty outside the Level4
	/// scene, so the screwdriver hand-back loops then do nothing.
	/// </summary>
	private ArrayList frameXAs = new ArrayList();
	private float stickDistance;
	/// <summary>
	/// Stick travel on a 0 to 100 scale, recomputed every frame while the key stage is being
	/// detected.
	/// </summary>
	private float percentage;
	/// <summary>
	/// Once waitSecondToOpenPokerCover sets speedUp, Update raises speed by 0.0005 a frame until it
	/// reaches 0.5, which takes about 1000 frames starting from zero.
	/// </summary>
	private bool speedUp;
	private bool enableKeyA1;
	private float speed;
	/// <summary>
	/// Latch that enables CloserPoint2 and enableKeyA1 once, on the first frame the stick passes 99
	/// %.
	/// </summary>
	private int closerPoint2Counter;
	private int stoneCounter;
	/// <summary>
	/// Paired latches. clickedNull makes every roller stop dragging once when the camera has no
	/// clicked close-up, and clickedNotNull rearms it once the camera targets CloserPoint4 or
	/// CloserPoint5.
	/// </summary>
	private int clickedNull;
	private int clickedNotNull;
	/// <summary>
	/// counterZ1 and counterZ2 latch the spinner's first launch and hand-off. The counters counter
	/// to counter7 latch each later roller's launch, and _counter to _counter7 latch its hand-off
	/// to the next piece.
	/// </summary>
	private int counterZ1;
	private int counterZ2;
	private int counter;
	private int _counter;
	private int counter1;
	private int _counter1;
	private int counter2;
	private int _counter2;
	private int counter3;
	private int _counter3;
	private int counter4;
	private int _counter4;
	private int counter5;
	private int _counter5;
	private int counter6;
	private int _counter6;
	private int counter7;
	private int _counter7;
	/// <summary>
	/// Each flag is set when that screwdriver is hit. When all four are set, screwDriverAllPass
	/// follows after a 0.5 s timer, and that solves the screw stage.
	/// </summary>
	private bool screwDriver1Pass;
	private bool screwDriver2Pass;
	private bool screwDriver3Pass;
	private bool screwDriver4Pass;
	private bool screwDriverAllPass;
	private int screwDriver1Counter1;
	private int screwDriver1Counter2;
	private int screwDriver2Counter1;
	private int screwDriver2Counter2;
	private int screwDriver3Counter1;
	private int screwDriver3Counter2;
	private int screwDriver4Counter1;
	private int screwDriver4Counter2;
	private LevelProject4 levelProject4;

	/// <summary>
	/// The AudioSource on this object, used for every one-shot effect; each call site sets its
	/// volume first, mostly to 0.5.
	/// </summary>
	[HideInInspector]
	public AudioSource _audio;
	/// <summary>
	/// Binds the fields to direct children by name. radioStick, keyA1 and the four screwdrivers
	/// start hidden.
	/// </summary>
	void Awake()
	{
		_audio = GetComponent <AudioSource>();
		foreach (Transform c in transform) {
			switch (c.name) {
			case "bookWall":
				bookWall = c;
				break;
			case "windMillStick":
				windMillStick = c;
				break;
			case "radioStick":
				radioStick = c;	
				radioStick.GetComponent <Renderer>().enabled = false;
				break;
			case "stickHolder":
				stickHolder = c;
				break;
			case "keyCover":
				keyCover = c;
				break;
			case "roller1":
				roller1 = c;
				break;
			case "roller2":
				roller2 = c;
				break;
			case "roller3":
				roller3 = c;
				break;
			case "roller4":
				roller4 = c;
				break;
			case "spinner":
				spinner = c;
				break;
			case "pokerCover":
				pokerCover = c;
				break;
			case "gameCover":
				gameCover = c;
				break;
			case "gameCover2":
				gameCover2 = c;
				break;
			case "windMillStickCover":
				windMillStickCover = c;
				break;
			case "screwDrivers":
				screwDrivers = c;
				// Only the children of the screwDrivers child are searched here; no other nested
				// objects are bound.
				foreach (Transform t in c) {
					switch(t.name) {
					case "screwDriver1":
						screwDriver1 = t;	
						screwDriver1.GetComponent <Renderer>().enabled = false;
						// After this rename all four screwdrivers share the name screwDriver, so
						// later checks against screwDriver1.name match any of them, and the
						// toolbar receives that shared name.
						screwDriver1.name = "screwDriver";
						break;
					case "screwDriver2":
						screwDriver2 = t;	
						screwDriver2.GetComponent <Renderer>().enabled = false;
						screwDriver2.name = "screwDriver";
						break;
					case "screwDriver3":
						screwDriver3 = t;	
						screwDriver3.GetComponent <Renderer>().enabled = false;
						screwDriver3.name = "screwDriver";
						break;
					case "screwDriver4":
						screwDriver4 = t;	
						screwDriver4.GetComponent <Renderer>().enabled = false;
						screwDriver4.name = "screwDriver";
						break;
					}//switch
				}//foreach
				break;
			case "spinBlockRoller":
				spinBlockRoller = c;
				foreach (Transform t in spinBlockRoller) {
					// If a roller has several children, the loop leaves the field on the last one.
					sb = t;
				}//foreach
				break;
			case "spinBlockRoller1":
				spinBlockRoller1 = c;
				foreach (Transform t in spinBlockRoller1) {
					sb1 = t;
				}//foreach
				break;
			case "spinBlockRoller2":
				spinBlockRoller2 = c;
				foreach (Transform t in spinBlockRoller2) {
					sb2 = t;
				}//foreach
				break;
			case "spinBlockRoller3":
				spinBlockRoller3 = c;
				foreach (Transform t in spinBlockRoller3) {
					sb3 = t;
				}//foreach
				break;
			case "spinBlockRoller4":
				spinBlockRoller4 = c;
				foreach (Transform t in spinBlockRoller4) {
					sb4 = t;
				}//foreach
				break;
			case "spinBlockRoller5":
				spinBlockRoller5 = c;
				foreach (Transform t in spinBlockRoller5) {
					sb5 = t;
				}//foreach
				break;
			case "spinBlockRoller6":
				spinBlockRoller6 = c;
				foreach (Transform t in spinBlockRoller6) {
					sb6 = t;
				}//foreach
				break;
			case "spinBlockRoller7":
				spinBlockRoller7 = c;
				foreach (Transform t in spinBlockRoller7) {
					sb7 = t;
				}//foreach
				break;
			case "spinBlockEnd":
				spinBlockEnd = c;
				break;
			case "spinBlock":
				spinBlock = c;
				break;
			case "keyA1":
				keyA1 = c;
				keyA1.GetComponent <Renderer>().enabled = false;
				break;
			case "empty1":
				empty1 = c;
				break;
			case "empty2":
				empty2 = c;
				break;
			case "empty3":
				empty3 = c;
				break;
			case "empty4":
				empty4 = c;
				break;
			case "block1":
				block1 = c;
				break;
			case "block2":
				block2 = c;
				break;
			case "block3":
				block3 = c;
				break;
			case "block4":
				block4 = c;
				break;
			case "block5":
				block5 = c;
				break;
			case "block6":
				block6 = c;
				break;
			case "block7":
				block7 = c;
				break;
			case "block8":
				block8 = c;
				break;
			case "block9":
				block9 = c;
				break;
			case "block10":
				block10 = c;
				break;
			case "block11":
				block11 = c;
				break;
			case "block12":
				block12 = c;
				break;
			}//switch
		}//foreach
		// Full travel of the radio stick in local x; together with the 0.03851199 offset in
		// detact_KeyA1FoundOrNot it maps x from -0.03851199 to about 0.03674 onto 0 to 100 %.
		stickDistance = 0.075252F;
	}//Awake

	/// <summary>
	/// Runs after every Awake, so all parts are bound. The set calls replay progress in stage order
	/// without sounds or camera moves, and each one that fires marks its _set flag.
	/// </summary>
	void Start()
	{
		// Registers the windmill stick under the key windMillStick in the shared
		// Data.removeableObjects.
		Data.removeableObjects.Add("windMillStick", windMillStick);
		// The frame images are collected only in the Level4 scene; elsewhere frameXAs stays empty.
		if (Data.curScene.Equals("Level4")) {
			frameXAs.Clear();
			levelProject4 = GameObject.FindObjectOfType <LevelProject4>() as LevelProject4;
			frameXAs.Add(levelProject4.frame1A);
			frameXAs.Add(levelProject4.frame2A);
			frameXAs.Add(levelProject4.frame3A);
			frameXAs.Add(levelProject4.frame4A);
			frameXAs.Add(levelProject4.frame5A);
		}
		// These close-ups start unclickable. The step before each one enables its collider:
		// CloserPoint2 when the stick reaches 99 %, CloserPoint3 when the key is found,
		// CloserPoint6 when the poker is solved, and CloserPoint7 when the screws are solved.
		CloserPoint2.GetComponent <Collider>().enabled = false;
		CloserPoint3.GetComponent <Collider>().enabled = false;
		CloserPoint6.GetComponent <Collider>().enabled = false;
		CloserPoint7.GetComponent <Collider>().enabled = false;
		// The order matters, because later setters build on the state earlier ones leave; for
		// example, setKeyA1Found locks the stick that setRadioStickFound handed to physics.
		setRadioStickFound(Data.radioMachine_RadioStickFound);
		setKeyA1Found(Data.radioMachine_KeyA1Found);
		setPokerSolved(Data.radioMachine_PokerSolved);
		setWindMillStickTaken(Data.radioMachine_WindMillStickTaken);
		setScrewsSolved(Data.radioMachine_ScrewsSolved);
		setSpinner9Solved(Data.radioMachine_Spinner9Solved);
		setNumGameSolved(Data.radioMachine_NumGameSolved);
	}//Start

	/// <summary>
	/// checkIf_Behavior_IsReady runs every frame, even while this machine's camera is inactive.
	/// Everything else waits for activate, ready camera systems and smoothOrbitCam.preventFirstGo.
	/// </summary>
	void Update()
	{
		activate = smoothOrbitCam.isActivate();
		checkIf_Behavior_IsReady();
		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
			check_CloserPoint_ColliderEnableOrNot();
			// Each stage has the same pattern: detect while its own flag is false and its
			// prerequisite flag is true, otherwise run the action once unless Start already
			// restored it. A detect that sets the flag moves its stage to the action branch on the
			// next frame.
			if (!Data.radioMachine_RadioStickFound && Data.windMill_RadioStickTaken) {
				detact_RadioStickFoundOrNot();
			} else if (Data.radioMachine_RadioStickFound && Data.windMill_RadioStickTaken && !_setRadioStickFound) {
				action_RadioStickFound();
			}
			if (!Data.radioMachine_KeyA1Found && Data.radioMachine_RadioStickFound) {
				detact_KeyA1FoundOrNot();
			} else if (Data.radioMachine_KeyA1Found && Data.radioMachine_RadioStickFound && !_setKeyA1Found) {
				action_KeyA1Found();
			} //if
			if (!Data.radioMachine_PokerSolved && Data.radioMachine_KeyA1Found) {
				detact_PokerSolvedOrNot();
			} else if (Data.radioMachine_PokerSolved && Data.radioMachine_KeyA1Found && !_setPokerSolved) {
				action_PokerSolved();
			}//if
			if (!Data.radioMachine_WindMillStickTaken && Data.radioMachine_PokerSolved) {
				detact_WindMillStickTakenOrNot();
			} else if (Data.radioMachine_WindMillStickTaken && Data.radioMachine_PokerSolved && !_setWindMillStickTaken) {
				action_WindMillStickTaken();
			}//if
			// The screw chain starts from Data.projector_ScrewDriverTaken, which is set elsewhere,
			// and does not depend on the radio chain.
			if (!Data.radioMachine_ScrewsSolved && Data.projector_ScrewDriverTaken) {
				detact_ScrewsSolvedOrNot();
			} else if (Data.radioMachine_ScrewsSolved && Data.projector_ScrewDriverTaken && !_setScrewsSolved) {
				action_ScrewsSolved();
			}//if
			if (!Data.radioMachine_Spinner9Solved && Data.radioMachine_ScrewsSolved) {
				detact_Spinner9SolvedOrNot();
			} else if (Data.radioMachine_Spinner9Solved && Data.radioMachine_ScrewsSolved && !_setSpinner9Solved) {
				action_Spinner9Solved();
			}//if
			if (!Data.radioMachine_NumGameSolved && Data.radioMachine_Spinner9Solved) {
				detact_NumGameSolvedOrNot();
			} else if (Data.radioMachine_NumGameSolved && Data.radioMachine_Spinner9Solved && !_setNumGameSolved) {
				action_NumGameSolved();
			}//if

			// Starting from speed 0, after n frames the speed is about 0.0005·n, so 0.25 after 500
			// frames, and it stops growing at 0.5.
			if (speedUp) {
				if (speed < 0.5F) {
					speed += 0.0005F;
				}
				spinner.GetComponent <Animation>() ["spinner_Rotate"].speed = speed;
			}//if
			// Edge-triggered release. On the first frame with no clicked close-up, all twelve
			// rollers stop dragging and the CloserPoint4/5 latch is rearmed; this fires again only
			// after the camera has targeted CloserPoint4 or CloserPoint5.
			if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0) {
				clickedNull++;
				if (clickedNull == 1) {
					spinBlockRoller.GetComponent <DragRigidbody>().stopDragging();
					spinBlockRoller1.GetComponent <DragRigidbody>().stopDragging();
					spinBlockRoller2.GetComponent <DragRigidbody>().stopDragging();
					spinBlockRoller3.GetComponent <DragRigidbody>().stopDragging();
					spinBlockRoller4.GetComponent <DragRigidbody>().stopDragging();
					spinBlockRoller5.GetComponent <DragRigidbody>().stopDragging();
					spinBlockRoller6.GetComponent <DragRigidbody>().stopDragging();
					spinBlockRoller7.GetComponent <DragRigidbody>().stopDragging();
					roller1.GetComponent <DragRigidbody>().stopDragging();	
					roller2.GetComponent <DragRigidbody>().stopDragging();
					roller3.GetComponent <DragRigidbody>().stopDragging();	
					roller4.GetComponent <DragRigidbody>().stopDragging();	
					clickedNotNull = 0;
				} else if (clickedNull > 10) {
					clickedNull = 2;
				}	
			} else if (smoothOrbitCam.clickedTargetCloserPoint != null) {
				if (smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint4") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint5")) {
					if (clickedNotNull == 0) {
						clickedNotNull++;
						if (clickedNotNull == 1) {
							clickedNull = 0;
						} else if (clickedNotNull > 10) {
							clickedNotNull = 2;
						}	
					}//if
				}//if
			}//if
		}//if
	}//Update

	/// <summary>
	/// Shows the stick, hands it to physics so it can move, and parents stickHolder to it so the
	/// holder follows. It has the same effect as action_RadioStickFound, without the latch.
	/// </summary>
	void setRadioStickFound(bool RadioStickFound)
	{
		if (RadioStickFound) {
			radioStick.GetComponent <Renderer>().enabled = true;
			radioStick.GetComponent <Rigidbody>().isKinematic = false;
			stickHolder.parent = radioStick;
			_setRadioStickFound = true;
		}//if
	}//setRadioStickFound

	/// <summary>
	/// Restores the solved key state at once. The stick is locked at local x 0.03674, which maps to
	/// (0.03674 + 0.03851199) / 0.075252 × 100 ≈ 100 % in detact_KeyA1FoundOrNot, and the spinner
	/// is set straight to speed 0.5 instead of ramping up.
	/// </summary>
	void setKeyA1Found(bool KeyA1Found)
	{
		if (KeyA1Found) {
			CloserPoint2.SetActive(false);
			radioStick.GetComponent <Rigidbody>().isKinematic = true;
			radioStick.localPosition = new Vector3(0.03674F, radioStick.localPosition.y, radioStick.localPosition.z);
			keyA1.GetComponent <Renderer>().enabled = true;
			keyA1.GetComponent <Animation>().Play("keyA1_Insert");
			pokerCover.GetComponent <Animation>().Play("pokerCover_Open");
			CloserPoint3.GetComponent <Collider>().enabled = true;
			spinner.GetComponent <Animation>().wrapMode = WrapMode.Loop;
			spinner.GetComponent <Animation>()["spinner_Rotate"].speed = 0.5F;
			spinner.GetComponent <Animation>().Play("spinner_Rotate");
			_setKeyA1Found = true;
		}//if
	}//setKeyA1Found

	/// <summary>
	/// Freezes all twelve blocks, retires CloserPoint3 and opens the windmill stick cover with
	/// CloserPoint6 clickable. This matches the end of the live poker chain, without its 3.2 s of
	/// delays.
	/// </summary>
	void setPokerSolved(bool PokerSolved)
	{
		if (PokerSolved) {
			block1.GetComponent <Collider>().enabled = block2.GetComponent <Collider>().enabled = block3.GetComponent <Collider>().enabled = block4.GetComponent <Collider>().enabled = block5.GetComponent <Collider>().enabled = block6.GetComponent <Collider>().enabled = block7.GetComponent <Collider>().enabled = block8.GetComponent <Collider>().enabled = block9.GetComponent <Collider>().enabled = block10.GetComponent <Collider>().enabled = block11.GetComponent <Collider>().enabled = block12.GetComponent <Collider>().enabled = false;
			CloserPoint3.SetActive(false);
			pokerCover.GetComponent <Animation>().Play("pokerCover_Close");
			windMillStickCover.GetComponent <Animation>().Play("windMillStickCover_Open");
			CloserPoint6.GetComponent <Collider>().enabled = true;
			_setPokerSolved = true;
		}//if
	}//setPokerSolved

	/// <summary>
	/// Hides the taken stick and closes its cover at once, rather than after the 3.5 s wait used in
	/// the live path.
	/// </summary>
	void setWindMillStickTaken(bool WindMillStickTaken)
	{
		if (WindMillStickTaken) {
			CloserPoint6.SetActive(false);
			windMillStick.gameObject.SetActive(false);
			windMillStickCover.GetComponent <Animation>().Play("windMillStickCover_Close");
			_setWindMillStickTaken = true;
		}//if
	}//setWindMillStickTaken

	/// <summary>
	/// Disables every screwdriver collider and hides the renderers one level below each
	/// screwdriver; the screwdrivers' own renderers are still off from Awake.
	/// </summary>
	void setScrewsSolved(bool ScrewsSolved)
	{
		if (ScrewsSolved) {
			foreach (Transform t in screwDrivers) {
				t.GetComponent <Collider>().enabled = false;
				foreach (Transform ct in t) {
					ct.GetComponent <Renderer>().enabled = false;
				}//foreach
			}//foreach
			CloserPoint4.SetActive(false);
			CloserPoint7.GetComponent <Collider>().enabled = true;
			gameCover2.gameObject.SetActive(false);
			_setScrewsSolved = true;
		}//if
	}//setScrewsSolved

	/// <summary>
	/// Sets the eight spinner rollers straight to their final values 16, 15, 5, 1, 9, 15, 17, 16,
	/// locks them, shows only spinBlockEnd, and opens the game cover with CloserPoint5 clickable.
	/// checkIf_Behavior_IsReady skips its scrambled values when this stage is solved, so these
	/// values stay.
	/// </summary>
	void setSpinner9Solved(bool Spinner9Solved)
	{
		if (Spinner9Solved) {
			spinBlock.GetComponent <Renderer>().enabled = false;
			spinBlockRoller.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller", 16);
			spinBlockRoller1.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller1", 15);
			spinBlockRoller2.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller2", 5);
			spinBlockRoller3.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller3", 1);
			spinBlockRoller4.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller4", 9);
			spinBlockRoller5.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller5", 15);
			spinBlockRoller6.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller6", 17);
			spinBlockRoller7.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller7", 16);
			spinBlockRoller.GetComponent <Collider>().enabled = false;
			spinBlockRoller1.GetComponent <Collider>().enabled = false;
			spinBlockRoller2.GetComponent <Collider>().enabled = false;
			spinBlockRoller3.GetComponent <Collider>().enabled = false;
			spinBlockRoller4.GetComponent <Collider>().enabled = false;
			spinBlockRoller5.GetComponent <Collider>().enabled = false;
			spinBlockRoller6.GetComponent <Collider>().enabled = false;
			spinBlockRoller7.GetComponent <Collider>().enabled = false;
			spinBlockEnd.GetComponent <Renderer>().enabled = true;
			gameCover.GetComponent <Animation>().Play("gameCover_Open");
			CloserPoint5.GetComponent <Collider>().enabled = true;
			CloserPoint7.SetActive(false);
			_setSpinner9Solved = true;
		}//if
	}//setSpinner9Solved

	/// <summary>
	/// Shows the wall already opening without switching cameras, and closes the game cover.
	/// </summary>
	void setNumGameSolved(bool NumGameSolved)
	{
		if (NumGameSolved) {
			CloserPoint5.SetActive(false);
			gameCover.GetComponent <Animation>().Play("gameCover_Close");
			bookWall.GetComponent <Animation>().Play("wall_Open");
			_setNumGameSolved = true;
		}//if
	}//setNumGameSolved

	/// <summary>
	/// Runs its body once, on the first frame Data.CameraSystemsAreReady is true. Unsolved puzzles
	/// get their starting values: rollers 8, 20, 14, 12, 20, 1, 13, 25 and block statuses 3, 3, 3,
	/// 2, 2, 3, 3, 4, 4, 3, 3, 3. Solved puzzles keep what Start set.
	/// </summary>
	void checkIf_Behavior_IsReady()
	{
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1) {
				if (!Data.radioMachine_Spinner9Solved) {
					spinBlockRoller.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller", 8);
					spinBlockRoller1.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller1", 20);
					spinBlockRoller2.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller2", 14);
					spinBlockRoller3.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller3", 12);
					spinBlockRoller4.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller4", 20);
					spinBlockRoller5.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller5", 1);
					spinBlockRoller6.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller6", 13);
					spinBlockRoller7.GetComponent <RotateLikeLocker>().setValue("spinBlockRoller7", 25);
				}
				if (!Data.radioMachine_PokerSolved) {
					block1.GetComponent <RadioPokerBlocks>().setStatus(3);
					block2.GetComponent <RadioPokerBlocks>().setStatus(3);
					block3.GetComponent <RadioPokerBlocks>().setStatus(3);
					block4.GetComponent <RadioPokerBlocks>().setStatus(2);
					block5.GetComponent <RadioPokerBlocks>().setStatus(2);
					block6.GetComponent <RadioPokerBlocks>().setStatus(3);
					block7.GetComponent <RadioPokerBlocks>().setStatus(3);
					block8.GetComponent <RadioPokerBlocks>().setStatus(4);
					block9.GetComponent <RadioPokerBlocks>().setStatus(4);
					block10.GetComponent <RadioPokerBlocks>().setStatus(3);
					block11.GetComponent <RadioPokerBlocks>().setStatus(3);
					block12.GetComponent <RadioPokerBlocks>().setStatus(3);
				}
			} else if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}//if
		}//if
	}//checkIf_Behavior_IsReady

	/// <summary>
	/// While its puzzle is unsolved, each group of parts is clickable exactly while its CloserPoint
	/// collider is off, and the other way round, so a click reaches either the close-up or the
	/// parts. Once a stage is solved, its parts keep the last value set here.
	/// </summary>
	void check_CloserPoint_ColliderEnableOrNot()
	{
		if (CloserPoint1 != null && !Data.radioMachine_RadioStickFound) {
			radioStick.GetComponent <Collider>().enabled = !CloserPoint1.GetComponent <Collider>().enabled;
		}//if
		if (CloserPoint3 != null && !Data.radioMachine_PokerSolved) {
			// Only empty2 to empty4 follow this toggle; empty1 is left alone.
			block12.GetComponent <Collider>().enabled = block11.GetComponent <Collider>().enabled = block10.GetComponent <Collider>().enabled = block9.GetComponent <Collider>().enabled = block8.GetComponent <Collider>().enabled = block7.GetComponent <Collider>().enabled = block6.GetComponent <Collider>().enabled = block5.GetComponent <Collider>().enabled = block4.GetComponent <Collider>().enabled = block3.GetComponent <Collider>().enabled = block2.GetComponent <Collider>().enabled = block1.GetComponent <Collider>().enabled = empty4.GetComponent <Collider>().enabled = empty3.GetComponent <Collider>().enabled = empty2.GetComponent <Collider>().enabled = !CloserPoint3.GetComponent <Collider>().enabled;
		}//if
		if (CloserPoint4 != null && !Data.radioMachine_ScrewsSolved) {
			screwDriver4.GetComponent <Collider>().enabled = screwDriver3.GetComponent <Collider>().enabled = screwDriver2.GetComponent <Collider>().enabled = screwDriver1.GetComponent <Collider>().enabled = !CloserPoint4.GetComponent <Collider>().enabled;
		}//if
		if (CloserPoint5 != null && !Data.radioMachine_NumGameSolved) {
			roller4.GetComponent <Collider>().enabled = roller3.GetComponent <Collider>().enabled = roller2.GetComponent <Collider>().enabled = roller1.GetComponent <Collider>().enabled = !CloserPoint5.GetComponent <Collider>().enabled;
		}//if
		if (CloserPoint7 != null && !Data.radioMachine_Spinner9Solved) {
			spinBlockRoller7.GetComponent <Collider>().enabled = spinBlockRoller6.GetComponent <Collider>().enabled = spinBlockRoller5.GetComponent <Collider>().enabled = spinBlockRoller4.GetComponent <Collider>().enabled = spinBlockRoller3.GetComponent <Collider>().enabled = spinBlockRoller2.GetComponent <Collider>().enabled = spinBlockRoller1.GetComponent <Collider>().enabled = spinBlockRoller.GetComponent <Collider>().enabled = !CloserPoint7.GetComponent <Collider>().enabled;
		}//if
	}//check_CloserPoint_ColliderEnableOrNot

	/// <summary>
	/// Fires once, when the stick reports a hit, then marks the stage in Data and saves. The save
	/// goes to Data.curFileName, or to the no-argument Save when that name is empty.
	/// </summary>
	void detact_RadioStickFoundOrNot()
	{
		if (radioStick.GetComponent <CheckWasHit>().targetWasHit && RadioStickFoundCounter1 == 0) {
			RadioStickFoundCounter1++;
			if (RadioStickFoundCounter1 == 1) {
				Data.radioMachine_RadioStickFound = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("placeSomething"));
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (RadioStickFoundCounter1 > 10) {
				RadioStickFoundCounter1 = 2;
			}//if
		}//if
	}//detact_RadioStickFoundOrNot

	/// <summary>
	/// Runs on the frame after detection. _setRadioStickFound stays false here, so
	/// RadioStickFoundCounter2 alone keeps this from repeating.
	/// </summary>
	void action_RadioStickFound()
	{
		if (Data.radioMachine_RadioStickFound && RadioStickFoundCounter2 == 0) {
			RadioStickFoundCounter2++;
			if (RadioStickFoundCounter2 == 1) {
				radioStick.GetComponent <Renderer>().enabled = true;
				radioStick.GetComponent <Rigidbody>().isKinematic = false;
				stickHolder.parent = radioStick;
			} else if (RadioStickFoundCounter2 > 10) {
				RadioStickFoundCounter2 = 2;
			}//if
		}//if
	}//action_RadioStickFound

	/// <summary>
	/// Does three things each frame: plays one drag sound per press, moves the key cover with the
	/// stick, and checks for a key hit. KeyA1FoundCounter1 is shared by the sound and the hit
	/// check, so it stays at 1 while the stick is held, and a key hit is counted only on a frame
	/// when the stick is not held.
	/// </summary>
	void detact_KeyA1FoundOrNot()
	{
		if (radioStick.GetComponent <DragRigidbody>().pressing && KeyA1FoundCounter1 == 0) {
			KeyA1FoundCounter1++;
			if (KeyA1FoundCounter1 == 1) {
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));
			}//if
		} else if (!radioStick.GetComponent <DragRigidbody>().pressing) {
			KeyA1FoundCounter1 = 0;
		}//if
		// Maps stick x to 0 to 100. For example, x = -0.03851199 gives 0, and x = 0 gives
		// 0.03851199 / 0.075252 × 100 ≈ 51.2; the cover then sits at 0.0008688 × 51.2 ≈ 0.0445.
		percentage = ((radioStick.localPosition.x + 0.03851199F) / stickDistance) * 100F;
		keyCover.localPosition = new Vector3(0.0008688F * percentage, keyCover.localPosition.y, keyCover.localPosition.z);
		// Past 99 % the stick is made kinematic every frame, which holds it in place, and
		// CloserPoint2 becomes clickable once.
		if (percentage > 99F) {
			radioStick.GetComponent <Rigidbody>().isKinematic = true;
			closerPoint2Counter++;
			if (closerPoint2Counter == 1) {
				CloserPoint2.GetComponent <Collider>().enabled = true;
				enableKeyA1 = true;
			} else if (closerPoint2Counter > 10) {
				closerPoint2Counter = 2;
			}//if
		}//if
		// The key is clickable only in the second camera layer and is turned off in the first;
		// other states leave its collider as it was.
		if (enableKeyA1 && smoothOrbitCam.cameraSystemState == Data.CameraSystemState.secondLayer) {
			keyA1.GetComponent <Collider>().enabled = true;
		} else if (enableKeyA1 && smoothOrbitCam.cameraSystemState == Data.CameraSystemState.firstLayer) {
			keyA1.GetComponent <Collider>().enabled = false;
		}//if

		// Sets the flag and saves; on the next frame Update moves on to action_KeyA1Found.
		if (keyA1.GetComponent <CheckWasHit>().targetWasHit && KeyA1FoundCounter1 == 0) {
			KeyA1FoundCounter1++;
			if (KeyA1FoundCounter1 == 1) {
				Data.radioMachine_KeyA1Found = true;
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (KeyA1FoundCounter1 > 10) {
				KeyA1FoundCounter1 = 2;
			}//if
		}//if
	}//detact_KeyA1FoundOrNot

	/// <summary>
	/// Plays the insert, then starts a timed chain: after 1 s the camera moves to
	/// keyA1Found_OtherView, and 1.5 s after that the poker cover opens and the spinner starts
	/// ramping up.
	/// </summary>
	void action_KeyA1Found()
	{
		if (Data.radioMachine_KeyA1Found && KeyA1FoundCounter2 == 0) {
			KeyA1FoundCounter2++;
			if (KeyA1FoundCounter2 == 1) {
				CloserPoint2.SetActive(false);
				keyA1.GetComponent <Renderer>().enabled = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("cardInsert"));
				keyA1.GetComponent <Animation>().Play("keyA1_Insert");
				StartCoroutine(waitSecondToMoveKeyA1FoundOtherView(1F));
			} else if (KeyA1FoundCounter2 > 10) {
				KeyA1FoundCounter2 = 2;
			}//if
		}//if
	}//action_KeyA1Found

	/// <summary>
	/// While a block is touched, its setStatus() is called every frame; on frames when it is not
	/// touched, its public counter is reset to 0.
	/// </summary>
	void detact_PokerSolvedOrNot()
	{
		if (block1.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block1.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block1.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block2.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block2.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block2.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block3.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block3.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block3.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block4.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block4.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block4.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block5.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block5.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block5.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block6.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block6.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block6.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block7.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block7.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block7.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block8.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block8.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block8.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block9.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block9.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block9.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block10.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block10.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block10.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block11.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block11.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block11.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		if (block12.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			block12.GetComponent <RadioPokerBlocks>().setStatus();
		} else {
			block12.GetComponent <RadioPokerBlocks>().counter = 0;
		}//if
		// One button sound per touch: PokerSolvedCounter1 goes to 1 while any block is touched and
		// returns to 0 only when all twelve are free.
		if (block1.GetComponent <Touch_Rigidbody>().hasBeenTouched || block2.GetComponent <Touch_Rigidbody>().hasBeenTouched || block3.GetComponent <Touch_Rigidbody>().hasBeenTouched || block4.GetComponent <Touch_Rigidbody>().hasBeenTouched || block5.GetComponent <Touch_Rigidbody>().hasBeenTouched || block6.GetComponent <Touch_Rigidbody>().hasBeenTouched || block7.GetComponent <Touch_Rigidbody>().hasBeenTouched || block8.GetComponent <Touch_Rigidbody>().hasBeenTouched || block9.GetComponent <Touch_Rigidbody>().hasBeenTouched || block10.GetComponent <Touch_Rigidbody>().hasBeenTouched || block11.GetComponent <Touch_Rigidbody>().hasBeenTouched || block12.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			if (PokerSolvedCounter1 == 0) {
				PokerSolvedCounter1++;
				if (PokerSolvedCounter1 == 1) {
					_audio.volume = 0.5F;
					_audio.PlayOneShot(Sfx.getSound("buttonPush2"));
				}//if
			}//if
		} else if (!block1.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block2.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block3.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block4.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block5.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block6.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block7.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block8.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block9.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block10.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block11.GetComponent <Touch_Rigidbody>().hasBeenTouched && !block12.GetComponent <Touch_Rigidbody>().hasBeenTouched) {
			PokerSolvedCounter1 = 0;
		}//if
		// Solved when all twelve statuses are 1. This reuses PokerSolvedCounter1, so the check
		// passes only on a frame with no block touched, which is the frame the last click is
		// released.
		if (block1.GetComponent <RadioPokerBlocks>().status == 1 && block2.GetComponent <RadioPokerBlocks>().status == 1 && block3.GetComponent <RadioPokerBlocks>().status == 1 && block4.GetComponent <RadioPokerBlocks>().status == 1 && block5.GetComponent <RadioPokerBlocks>().status == 1 && block6.GetComponent <RadioPokerBlocks>().status == 1 && block7.GetComponent <RadioPokerBlocks>().status == 1 && block8.GetComponent <RadioPokerBlocks>().status == 1 && block9.GetComponent <RadioPokerBlocks>().status == 1 && block10.GetComponent <RadioPokerBlocks>().status == 1 && block11.GetComponent <RadioPokerBlocks>().status == 1 && block12.GetComponent <RadioPokerBlocks>().status == 1 && PokerSolvedCounter1 == 0) {
			PokerSolvedCounter1++;
			if (PokerSolvedCounter1 == 1) {
				Data.radioMachine_PokerSolved = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("correctSound3"));
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}//if
			} else if (PokerSolvedCounter1 > 10) {
				PokerSolvedCounter1 = 2;
			}//if
		}//if
	}//detact_PokerSolvedOrNot

	/// <summary>
	/// Freezes the blocks at once, then chains the delays: after 1 s it retires CloserPoint3 and
	/// closes the poker cover, after 1 s more it moves the camera to pokerSolved_OtherView, and
	/// after 1.2 s more it opens the windmill stick cover, 3.2 s in all.
	/// </summary>
	void action_PokerSolved()
	{
		if (Data.radioMachine_PokerSolved && PokerSolvedCounter2 == 0) {
			PokerSolvedCounter2++;
			if (PokerSolvedCounter2 == 1) {
				block1.GetComponent <Collider>().enabled = block2.GetComponent <Collider>().enabled = block3.GetComponent <Collider>().enabled = block4.GetComponent <Collider>().enabled = block5.GetComponent <Collider>().enabled = block6.GetComponent <Collider>().enabled = block7.GetComponent <Collider>().enabled = block8.GetComponent <Collider>().enabled = block9.GetComponent <Collider>().enabled = block10.GetComponent <Collider>().enabled = block11.GetComponent <Collider>().enabled = block12.GetComponent <Collider>().enabled = false;
				StartCoroutine(waitSecondToWaitASecond(1F));
			} else if (PokerSolvedCounter2 > 10) {
				PokerSolvedCounter2 = 2;
			}//if
		}//if
	}//action_PokerSolved

	/// <summary>
	/// Watches the windmill stick's GrabIt_Rigidbody; taking the stick sets the flag, plays a
	/// quieter grab sound at 0.3 and saves.
	/// </summary>
	void detact_WindMillStickTakenOrNot()
	{
		if (windMillStick.GetComponent <GrabIt_Rigidbody>().hasBeenTaken && WindMillStickTakenCounter1 == 0) {
			WindMillStickTakenCounter1++;
			if (WindMillStickTakenCounter1 == 1) {
				Data.radioMachine_WindMillStickTaken = true;
				_audio.volume = 0.3F;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}//if
			} else if (WindMillStickTakenCounter1 > 10) {
				WindMillStickTakenCounter1 = 2;
			}//if
		}//if
	}//detact_WindMillStickTakenOrNot

	/// <summary>
	/// Hides the stick and its close-up immediately; the cover closes 3.5 s later.
	/// </summary>
	void action_WindMillStickTaken()
	{
		if (Data.radioMachine_WindMillStickTaken && WindMillStickTakenCounter2 == 0) {
			WindMillStickTakenCounter2++;
			if (WindMillStickTakenCounter2 == 1) {
				CloserPoint6.SetActive(false);
				windMillStick.gameObject.SetActive(false);
				StartCoroutine(waitSecondToCloseCover(3.5F));
			} else if (WindMillStickTakenCounter2 > 10) {
				WindMillStickTakenCounter2 = 2;
			}//if
		}//if
	}//action_WindMillStickTaken

	/// <summary>
	/// Each of the four screwdrivers runs two latches. On its first hit it appears, plays the
	/// unscrew sound and its Out animation, and is marked as passed; once that animation has ended,
	/// it is deactivated.
	/// </summary>
	void detact_ScrewsSolvedOrNot()
	{
		if (screwDriver1.GetComponent <CheckWasHit>().targetWasHit && screwDriver1Counter1 == 0) {
			screwDriver1Counter1++;
			if (screwDriver1Counter1 == 1) {
				screwDriver1.GetComponent <Renderer>().enabled = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("unscrew"));
				screwDriver1.GetComponent <Animation>().Play("screwDriver1_Out");
				screwDriver1Pass = true;
			} else if (screwDriver1Counter1 > 10) {
				screwDriver1Counter1 = 2;
			}//if
		}//if
		if (screwDriver1.GetComponent <CheckWasHit>().targetWasHit && !screwDriver1.GetComponent <Animation>().IsPlaying("screwDriver1_Out") && screwDriver1Counter2 == 0) {
			screwDriver1Counter2++;
			if (screwDriver1Counter2 == 1) {
				screwDriver1.gameObject.SetActive(false);
				// Unless the other three are already passed, the tool is handed back: any frame
				// slot whose DragUI target has screwDriver1's name is cleared, and that name is
				// added to Data.toolBarBag. Because of the rename in Awake, every screwdriver
				// hands back the same item.
				if (!screwDriver2Pass || !screwDriver3Pass || !screwDriver4Pass) {
					foreach (Image i in frameXAs) {
						if (i.GetComponent <DragUI>().targetWasHit != null) {
							if (i.GetComponent <DragUI>().targetWasHit.name.Equals(screwDriver1.name)) {
								i.GetComponent <DragUI>().targetWasHit = null;
							}//if
						}//if
					}//foreach
					Data.toolBarBag.Add(screwDriver1.name);
				}//if
			} else if (screwDriver1Counter2 > 10) {
				screwDriver1Counter2 = 2;
			}//if
		}//if

		if (screwDriver2.GetComponent <CheckWasHit>().targetWasHit && screwDriver2Counter1 == 0) {
			screwDriver2Counter1++;
			if (screwDriver2Counter1 == 1) {
				screwDriver2.GetComponent <Renderer>().enabled = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("unscrew"));
				screwDriver2.GetComponent <Animation>().Play("screwDriver2_Out");
				screwDriver2Pass = true;
			} else if (screwDriver2Counter1 > 10) {
				screwDriver2Counter1 = 2;
			}//if
		}//if
		// The second screwdriver, with the same two latches and the same hand-back as the first.
		if (screwDriver2.GetComponent <CheckWasHit>().targetWasHit && !screwDriver2.GetComponent <Animation>().IsPlaying("screwDriver2_Out") && screwDriver2Counter2 == 0) {
			screwDriver2Counter2++;
			if (screwDriver2Counter2 == 1) {
				screwDriver2.gameObject.SetActive(false);
				if (!screwDriver1Pass || !screwDriver3Pass || !screwDriver4Pass) {
					foreach (Image i in frameXAs) {
						if (i.GetComponent <DragUI>().targetWasHit != null) {
							if (i.GetComponent <DragUI>().targetWasHit.name.Equals(screwDriver1.name)) {
								i.GetComponent <DragUI>().targetWasHit = null;
							}//if
						}//if
					}//foreach
					Data.toolBarBag.Add(screwDriver1.name);
				}//if
			} else if (screwDriver2Counter2 > 10) {
				screwDriver2Counter2 = 2;
			}//if
		}//if

		if (screwDriver3.GetComponent <CheckWasHit>().targetWasHit && screwDriver3Counter1 == 0) {
			screwDriver3Counter1++;
			if (screwDriver3Counter1 == 1) {
				screwDriver3.GetComponent <Renderer>().enabled = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("unscrew"));
				screwDriver3.GetComponent <Animation>().Play("screwDriver3_Out");
				screwDriver3Pass = true;
			} else if (screwDriver3Counter1 > 10) {
				screwDriver3Counter1 = 2;
			}//if
		}//if
		if (screwDriver3.GetComponent <CheckWasHit>().targetWasHit && !screwDriver3.GetComponent <Animation>().IsPlaying("screwDriver3_Out") && screwDriver3Counter2 == 0) {
			screwDriver3Counter2++;
			if (screwDriver3Counter2 == 1) {
				screwDriver3.gameObject.SetActive(false);
				if (!screwDriver1Pass || !screwDriver2Pass || !screwDriver4Pass) {
					foreach (Image i in frameXAs) {
						if (i.GetComponent <DragUI>().targetWasHit != null) {
							if (i.GetComponent <DragUI>().targetWasHit.name.Equals(screwDriver1.name)) {
								i.GetComponent <DragUI>().targetWasHit = null;
							}//if
						}//if
					}//foreach
					Data.toolBarBag.Add(screwDriver1.name);
				}//if
			} else if (screwDriver3Counter2 > 10) {
				screwDriver3Counter2 = 2;
			}//if
		}//if
		if (screwDriver4.GetComponent <CheckWasHit>().targetWasHit && screwDriver4Counter1 == 0) {
			screwDriver4Counter1++;
			if (screwDriver4Counter1 == 1) {
				screwDriver4.GetComponent <Renderer>().enabled = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("unscrew"));
				screwDriver4.GetComponent <Animation>().Play("screwDriver4_Out");
				screwDriver4Pass = true;
			} else if (screwDriver4Counter1 > 10) {
				screwDriver4Counter1 = 2;
			}//if
		}//if
		if (screwDriver4.GetComponent <CheckWasHit>().targetWasHit && !screwDriver4.GetComponent <Animation>().IsPlaying("screwDriver4_Out") && screwDriver4Counter2 == 0) {
			screwDriver4Counter2++;
			if (screwDriver4Counter2 == 1) {
				screwDriver4.gameObject.SetActive(false);
				if (!screwDriver1Pass || !screwDriver2Pass || !screwDriver3Pass) {
					foreach (Image i in frameXAs) {
						if (i.GetComponent <DragUI>().targetWasHit != null) {
							if (i.GetComponent <DragUI>().targetWasHit.name.Equals(screwDriver1.name)) {
								i.GetComponent <DragUI>().targetWasHit = null;
							}//if
						}//if
					}//foreach
					Data.toolBarBag.Add(screwDriver1.name);
				}//if
			} else if (screwDriver4Counter2 > 10) {
				screwDriver4Counter2 = 2;
			}//if
		}//if
		// While all four are passed, a new 0.5 s timer starts on each frame; the first one to
		// finish sets screwDriverAllPass.
		if (screwDriver1Pass && screwDriver2Pass && screwDriver3Pass && screwDriver4Pass) {
			StartCoroutine(waitSecondToPassALLScrewDrivers(0.5F));
		}
		// Marks the screw stage solved once, with a sound and a save.
		if (screwDriverAllPass && ScrewsSolvedCounter1 == 0) {
			ScrewsSolvedCounter1++;
			if (ScrewsSolvedCounter1 == 1) {
				Data.radioMachine_ScrewsSolved = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("metalStickUp"));
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}//if
			} else if (ScrewsSolvedCounter1 > 10) {
				ScrewsSolvedCounter1 = 2;
			}//if
		}//if
	}//detact_ScrewsSolvedOrNot

	/// <summary>
	/// Retires CloserPoint4, makes CloserPoint7 clickable for the spinner and removes gameCover2.
	/// </summary>
	void action_ScrewsSolved()
	{
		if (Data.radioMachine_ScrewsSolved && ScrewsSolvedCounter2 == 0) {
			ScrewsSolvedCounter2++;
			if (ScrewsSolvedCounter2 == 1) {
				CloserPoint4.SetActive(false);
				CloserPoint7.GetComponent <Collider>().enabled = true;
				gameCover2.gameObject.SetActive(false);
			} else if (ScrewsSolvedCounter2 > 10) {
				ScrewsSolvedCounter2 = 2;
			}//if
		}//if
	}//action_ScrewsSolved

	/// <summary>
	/// Passes a block down eight rollers. In step one, turning the first roller to 1 launches
	/// spinBlock, and when its animation ends, spinBlock is swapped for sb. Each later step needs
	/// roller k at its final value and roller k+1 at a set value, for example 16 with roller1 at 1;
	/// the step locks roller k, plays that piece's animation, and then swaps it for the next piece.
	/// </summary>
	void detact_Spinner9SolvedOrNot()
	{
		if (spinBlockRoller.GetComponent <RotateLikeLocker>().curValue == 1 && counterZ1 == 0) {
			counterZ1++;
			if (counterZ1 == 1) {
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				spinBlock.GetComponent <Animation>().Play("spinBlock_Go");
			} else if (counterZ1 > 10) {
				counterZ1 = 2;
			}//if
		}//if
		if (spinBlockRoller.GetComponent <RotateLikeLocker>().curValue == 1 && !spinBlock.GetComponent <Animation>().IsPlaying("spinBlock_Go") && counterZ2 == 0) {
			counterZ2++;
			if (counterZ2 == 1) {
				spinBlock.GetComponent <Renderer>().enabled = false;
				sb.GetComponent <Renderer>().enabled = true;
			} else if (counterZ2 > 10) {
				counterZ2 = 2;
			}//if
		}//if
		// The pairs checked below are (16,1), (15,30), (5,20), (1,16), (9,24), (15,30) and (17,2).
		// The first number of each pair is that roller's final value, the same value
		// setSpinner9Solved writes.
		if (spinBlockRoller.GetComponent <RotateLikeLocker>().curValue == 16 && spinBlockRoller1.GetComponent <RotateLikeLocker>().curValue == 1 && counter == 0) {
			counter++;
			if (counter == 1) {
				spinBlockRoller.GetComponent <Collider>().enabled = false;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				sb.GetComponent <Animation>().Play("spinBlock0_Go");
			} else if (counter > 10) {
				counter = 2;
			}//if
		}//if
		if (spinBlockRoller.GetComponent <RotateLikeLocker>().curValue == 16 && spinBlockRoller1.GetComponent <RotateLikeLocker>().curValue == 1 && !sb.GetComponent <Animation>().IsPlaying("spinBlock0_Go") && _counter == 0) {
			_counter++;
			if (_counter == 1) {
				sb.GetComponent <Renderer>().enabled = false;
				sb1.GetComponent <Renderer>().enabled = true;
			} else if (_counter > 10) {
				_counter = 2;
			}//if
		}//if
		if (spinBlockRoller1.GetComponent <RotateLikeLocker>().curValue == 15 && spinBlockRoller2.GetComponent <RotateLikeLocker>().curValue == 30 && counter1 == 0) {
			counter1++;
			if (counter1 == 1) {
				spinBlockRoller1.GetComponent <Collider>().enabled = false;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				sb1.GetComponent <Animation>().Play("spinBlock1_Go");
			} else if (counter1 > 10) {
				counter1 = 2;
			}//if
		}//if
		if (spinBlockRoller1.GetComponent <RotateLikeLocker>().curValue == 15 && spinBlockRoller2.GetComponent <RotateLikeLocker>().curValue == 30 && !sb1.GetComponent <Animation>().IsPlaying("spinBlock1_Go") && _counter1 == 0) {
			_counter1++;
			if (_counter1 == 1) {
				sb1.GetComponent <Renderer>().enabled = false;
				sb2.GetComponent <Renderer>().enabled = true;
			} else if (_counter1 > 10) {
				_counter1 = 2;
			}//if
		}//if
		if (spinBlockRoller2.GetComponent <RotateLikeLocker>().curValue == 5 && spinBlockRoller3.GetComponent <RotateLikeLocker>().curValue == 20 && counter2 == 0) {
			counter2++;
			if (counter2 == 1) {
				spinBlockRoller2.GetComponent <Collider>().enabled = false;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				sb2.GetComponent <Animation>().Play("spinBlock2_Go");
			} else if (counter2 > 10) {
				counter2 = 2;
			}//if
		}//if
		if (spinBlockRoller2.GetComponent <RotateLikeLocker>().curValue == 5 && spinBlockRoller3.GetComponent <RotateLikeLocker>().curValue == 20 && !sb2.GetComponent <Animation>().IsPlaying("spinBlock2_Go") && _counter2 == 0) {
			_counter2++;
			if (_counter2 == 1) {
				sb2.GetComponent <Renderer>().enabled = false;
				sb3.GetComponent <Renderer>().enabled = true;
			} else if (_counter2 > 10) {
				_counter2 = 2;
			}//if
		}//if
		if (spinBlockRoller3.GetComponent <RotateLikeLocker>().curValue == 1 && spinBlockRoller4.GetComponent <RotateLikeLocker>().curValue == 16 && counter3 == 0) {
			counter3++;
			if (counter3 == 1) {
				spinBlockRoller3.GetComponent <Collider>().enabled = false;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				sb3.GetComponent <Animation>().Play("spinBlock3_Go");
			} else if (counter3 > 10) {
				counter3 = 2;
			}//if
		}//if
		if (spinBlockRoller3.GetComponent <RotateLikeLocker>().curValue == 1 && spinBlockRoller4.GetComponent <RotateLikeLocker>().curValue == 16 && !sb3.GetComponent <Animation>().IsPlaying("spinBlock3_Go") && _counter3 == 0) {
			_counter3++;
			if (_counter3 == 1) {
				sb3.GetComponent <Renderer>().enabled = false;
				sb4.GetComponent <Renderer>().enabled = true;
			} else if (_counter3 > 10) {
				_counter3 = 2;
			}//if
		}//if
		if (spinBlockRoller4.GetComponent <RotateLikeLocker>().curValue == 9 && spinBlockRoller5.GetComponent <RotateLikeLocker>().curValue == 24 && counter4 == 0) {
			counter4++;
			if (counter4 == 1) {
				spinBlockRoller4.GetComponent <Collider>().enabled = false;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				sb4.GetComponent <Animation>().Play("spinBlock4_Go");
			} else if (counter4 > 10) {
				counter4 = 2;
			}//if
		}//if
		if (spinBlockRoller4.GetComponent <RotateLikeLocker>().curValue == 9 && spinBlockRoller5.GetComponent <RotateLikeLocker>().curValue == 24 && !sb4.GetComponent <Animation>().IsPlaying("spinBlock4_Go") && _counter4 == 0) {
			_counter4++;
			if (_counter4 == 1) {
				sb4.GetComponent <Renderer>().enabled = false;
				sb5.GetComponent <Renderer>().enabled = true;
			} else if (_counter4 > 10) {
				_counter4 = 2;
			}//if
		}//if
		if (spinBlockRoller5.GetComponent <RotateLikeLocker>().curValue == 15 && spinBlockRoller6.GetComponent <RotateLikeLocker>().curValue == 30 && counter5 == 0) {
			counter5++;
			if (counter5 == 1) {
				spinBlockRoller5.GetComponent <Collider>().enabled = false;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				sb5.GetComponent <Animation>().Play("spinBlock5_Go");
			} else if (counter5 > 10) {
				counter5 = 2;
			}//if
		}//if
		if (spinBlockRoller5.GetComponent <RotateLikeLocker>().curValue == 15 && spinBlockRoller6.GetComponent <RotateLikeLocker>().curValue == 30 && !sb5.GetComponent <Animation>().IsPlaying("spinBlock5_Go") && _counter5 == 0) {
			_counter5++;
			if (_counter5 == 1) {
				sb5.GetComponent <Renderer>().enabled = false;
				sb6.GetComponent <Renderer>().enabled = true;
			} else if (_counter5 > 10) {
				_counter5 = 2;
			}//if
		}//if
		if (spinBlockRoller6.GetComponent <RotateLikeLocker>().curValue == 17 && spinBlockRoller7.GetComponent <RotateLikeLocker>().curValue == 2 && counter6 == 0) {
			counter6++;
			if (counter6 == 1) {
				spinBlockRoller6.GetComponent <Collider>().enabled = false;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				sb6.GetComponent <Animation>().Play("spinBlock6_Go");
			} else if (counter6 > 10) {
				counter6 = 2;
			}//if
		}//if
		if (spinBlockRoller6.GetComponent <RotateLikeLocker>().curValue == 17 && spinBlockRoller7.GetComponent <RotateLikeLocker>().curValue == 2 && !sb6.GetComponent <Animation>().IsPlaying("spinBlock6_Go") && _counter6 == 0) {
			_counter6++;
			if (_counter6 == 1) {
				sb6.GetComponent <Renderer>().enabled = false;
				sb7.GetComponent <Renderer>().enabled = true;
			} else if (_counter6 > 10) {
				_counter6 = 2;
			}//if
		}//if
		// Only this last step also requires every earlier hand-off to have finished; the earlier
		// steps check roller values alone.
		if (spinBlockRoller7.GetComponent <RotateLikeLocker>().curValue == 16 && counterZ2 > 0 && _counter > 0 && _counter1 > 0 && _counter2 > 0 && _counter3 > 0 && _counter4 > 0 && _counter5 > 0 && _counter6 > 0 && counter7 == 0) {
			counter7++;
			if (counter7 == 1) {
				spinBlockRoller7.GetComponent <Collider>().enabled = false;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				sb7.GetComponent <Animation>().Play("spinBlock7_Go");
			} else if (counter7 > 10) {
				counter7 = 2;
			}//if
		}//if
		// When the last piece's animation ends, spinBlockEnd appears; that renderer is what the
		// solve check below watches.
		if (spinBlockRoller7.GetComponent <RotateLikeLocker>().curValue == 16 && counter7 > 0 && !sb7.GetComponent <Animation>().IsPlaying("spinBlock7_Go") && _counter7 == 0) {
			_counter7++;
			if (_counter7 == 1) {
				sb7.GetComponent <Renderer>().enabled = false;
				spinBlockEnd.GetComponent <Renderer>().enabled = true;
			} else if (_counter7 > 10) {
				_counter7 = 2;
			}//if
		}//if
		// One gear sound per press. Spinner9SolvedCounter1 is shared with the solve check, so the
		// stage is marked only on a frame with no roller held.
		if (spinBlockRoller.GetComponent <DragRigidbody>().pressing || spinBlockRoller1.GetComponent <DragRigidbody>().pressing || spinBlockRoller2.GetComponent <DragRigidbody>().pressing || spinBlockRoller3.GetComponent <DragRigidbody>().pressing || spinBlockRoller4.GetComponent <DragRigidbody>().pressing || spinBlockRoller5.GetComponent <DragRigidbody>().pressing || spinBlockRoller6.GetComponent <DragRigidbody>().pressing || spinBlockRoller7.GetComponent <DragRigidbody>().pressing) {
			if (Spinner9SolvedCounter1 == 0) {
				Spinner9SolvedCounter1++;
				if (Spinner9SolvedCounter1 == 1) {
					_audio.volume = 0.5F;
					_audio.PlayOneShot(Sfx.getSound("gearUp"));
				}//if
			}//if
		} else if (!spinBlockRoller.GetComponent <DragRigidbody>().pressing && !spinBlockRoller1.GetComponent <DragRigidbody>().pressing && !spinBlockRoller2.GetComponent <DragRigidbody>().pressing && !spinBlockRoller3.GetComponent <DragRigidbody>().pressing && !spinBlockRoller4.GetComponent <DragRigidbody>().pressing && !spinBlockRoller5.GetComponent <DragRigidbody>().pressing && !spinBlockRoller6.GetComponent <DragRigidbody>().pressing && !spinBlockRoller7.GetComponent <DragRigidbody>().pressing) {
			Spinner9SolvedCounter1 = 0;
		}//if
		// Marks the spinner solved and saves, without playing a sound of its own.
		if (spinBlockEnd.GetComponent <Renderer>().enabled && Spinner9SolvedCounter1 == 0) {
			Spinner9SolvedCounter1++;
			if (Spinner9SolvedCounter1 == 1) {
				Data.radioMachine_Spinner9Solved = true;
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}//if
			} else if (Spinner9SolvedCounter1 > 10) {
				Spinner9SolvedCounter1 = 2;
			}//if
		}//if
	}//detact_Spinner9SolvedOrNot

	/// <summary>
	/// Retires CloserPoint7 and moves the camera to spinner9Solved_OtherView at once; 1.5 s later
	/// the game cover opens and CloserPoint5 becomes clickable.
	/// </summary>
	void action_Spinner9Solved()
	{
		if (Data.radioMachine_Spinner9Solved && Spinner9SolvedCounter2 == 0) {
			Spinner9SolvedCounter2++;
			if (Spinner9SolvedCounter2 == 1) {
				CloserPoint7.SetActive(false);
				smoothOrbitCam.moveToCloserPoint(spinner9Solved_OtherView);
				StartCoroutine(waitSecondToOpenGameCover(1.5F));
			} else if (Spinner9SolvedCounter2 > 10) {
				Spinner9SolvedCounter2 = 2;
			}//if
		}//if
	}//action_Spinner9Solved

	/// <summary>
	/// Solved when the four rollers read 6, 8, 3, 9. As with the spinner, NumGameSolvedCounter1
	/// also latches the roller sound, so a match counts only on a frame with no roller pressed.
	/// </summary>
	void detact_NumGameSolvedOrNot()
	{
		if (roller1.GetComponent <DragRigidbody>().pressing || roller2.GetComponent <DragRigidbody>().pressing || roller3.GetComponent <DragRigidbody>().pressing || roller4.GetComponent <DragRigidbody>().pressing) {
			if (NumGameSolvedCounter1 == 0) {
				NumGameSolvedCounter1++;
				if (NumGameSolvedCounter1 == 1) {
					_audio.volume = 0.5F;
					_audio.PlayOneShot(Sfx.getSound("rollerSound2"));
				}//if
			}//if
		} else if (!roller1.GetComponent <DragRigidbody>().pressing && !roller2.GetComponent <DragRigidbody>().pressing && !roller3.GetComponent <DragRigidbody>().pressing && !roller4.GetComponent <DragRigidbody>().pressing) {
			NumGameSolvedCounter1 = 0;
		}//if
		if (roller1.GetComponent <RotateLikeLocker>().curValue == 6 && roller2.GetComponent <RotateLikeLocker>().curValue == 8 && roller3.GetComponent <RotateLikeLocker>().curValue == 3 && roller4.GetComponent <RotateLikeLocker>().curValue == 9 && NumGameSolvedCounter1 == 0) {
			NumGameSolvedCounter1++;
			if (NumGameSolvedCounter1 == 1){
				Data.radioMachine_NumGameSolved = true;
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("correctSound5"));
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}//if
			} else if (NumGameSolvedCounter1 > 10) {
				NumGameSolvedCounter1 = 2;
			}//if
		}//if
	}//detact_NumGameSolvedOrNot

	/// <summary>
	/// Closes the game cover and, 1 s later, hands the view to the book camera to show the wall
	/// opening.
	/// </summary>
	void action_NumGameSolved()
	{
		if (Data.radioMachine_NumGameSolved && NumGameSolvedCounter2 == 0) {
			NumGameSolvedCounter2++;
			if (NumGameSolvedCounter2 == 1) {
				CloserPoint5.SetActive(false);
				_audio.volume = 0.5F;
				_audio.PlayOneShot(Sfx.getSound("woodSlideOpen"));
				gameCover.GetComponent <Animation>().Play("gameCover_Close");
				StartCoroutine(waitSecondForObserveCamera_Door1(1F));
			} else if (NumGameSolvedCounter2 > 10) {
				NumGameSolvedCounter2 = 2;
			}//if
		}//if
	}//action_NumGameSolved

	/// <summary>
	/// activate is read once, when the coroutine starts. If it is false, nothing runs and the rest
	/// of the chain never starts; a change during the wait does not stop it.
	/// </summary>
	IEnumerator waitSecondToMoveKeyA1FoundOtherView(float second)
	{
		if (activate) {
			yield return new WaitForSeconds(second);
			smoothOrbitCam.moveToCloserPoint(keyA1Found_OtherView);
			StartCoroutine(waitSecondToOpenPokerCover(1.5F));
		}//if
	}//waitSecondToMoveKeyA1FoundOtherView

	/// <summary>
	/// Opens the poker area and starts the spinner from speed 0 with speedUp set, so Update ramps
	/// it up, unlike setKeyA1Found, which sets 0.5 directly.
	/// </summary>
	IEnumerator waitSecondToOpenPokerCover(float second)
	{
		if (activate) {
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5F;
			_audio.PlayOneShot(Sfx.getSound("woodSlideOpen"));
			pokerCover.GetComponent <Animation>().Play("pokerCover_Open");
			CloserPoint3.GetComponent <Collider>().enabled = true;
			spinner.GetComponent <Animation>().wrapMode = WrapMode.Loop;
			speedUp = true;
			_audio.PlayOneShot(Sfx.getSound("radioMachineTurnOn"));
			spinner.GetComponent <Animation>().Play("spinner_Rotate");
		}//if
	}//waitSecondToOpenPokerCover

	/// <summary>
	/// The first delay after the poker is solved: retires CloserPoint3 and closes the cover, then
	/// chains the camera move.
	/// </summary>
	IEnumerator waitSecondToWaitASecond(float second)
	{
		if (activate) {
			yield return new WaitForSeconds(second);
			CloserPoint3.SetActive(false);
			_audio.volume = 0.5F;
			_audio.PlayOneShot(Sfx.getSound("woodSlideOpen"));
			pokerCover.GetComponent <Animation>().Play("pokerCover_Close");
			StartCoroutine(waitSecondToMoveToPokerSolvedOtherView(1F));
		}//if
	}//waitSecondToWaitASecond

	/// <summary>
	/// Moves the camera to pokerSolved_OtherView, then waits 1.2 s before opening the windmill
	/// stick cover.
	/// </summary>
	IEnumerator waitSecondToMoveToPokerSolvedOtherView(float second)
	{
		if (activate) {
			yield return new WaitForSeconds(second);
			smoothOrbitCam.moveToCloserPoint(pokerSolved_OtherView);
			StartCoroutine(waitSecondToOpenWindMillStickCover(1.2F));
		}//if
	}//waitSecondToMoveToPokerSolvedOtherView

	/// <summary>
	/// Opens the cover and makes CloserPoint6 clickable, which is how the windmill stick stage
	/// becomes reachable.
	/// </summary>
	IEnumerator waitSecondToOpenWindMillStickCover(float second)
	{
		if (activate) {
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5F;
			_audio.PlayOneShot(Sfx.getSound("woodSlide3"));
			windMillStickCover.GetComponent <Animation>().Play("windMillStickCover_Open");
			CloserPoint6.GetComponent <Collider>().enabled = true;
		}//if
	}//waitSecondToOpenWindMillStickCover

	/// <summary>
	/// Opens the game cover over the number rollers and makes CloserPoint5 clickable.
	/// </summary>
	IEnumerator waitSecondToOpenGameCover(float second)
	{
		if (activate) {
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5F;
			_audio.PlayOneShot(Sfx.getSound("woodSlideOpen"));
			gameCover.GetComponent <Animation>().Play("gameCover_Open");
			CloserPoint5.GetComponent <Collider>().enabled = true;
		}//if
	}//waitSecondToOpenGameCover

	/// <summary>
	/// Closes the windmill stick cover after the stick has been taken.
	/// </summary>
	IEnumerator waitSecondToCloseCover(float second)
	{
		if (activate) {
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5F;
			_audio.PlayOneShot(Sfx.getSound("woodSlide3"));
			windMillStickCover.GetComponent <Animation>().Play("windMillStickCover_Close");
		}//if
	}//waitSecondToCloseCover

	/// <summary>
	/// Sets screwDriverAllPass after the delay; detact_ScrewsSolvedOrNot reads this flag to mark
	/// the stage.
	/// </summary>
	IEnumerator waitSecondToPassALLScrewDrivers(float second)
	{
		if (activate) {
			yield return new WaitForSeconds(second);
			screwDriverAllPass = true;
		}//if
	}//waitSecondToPassALLScrewDrivers

	/// <summary>
	/// Unlike the timers above, this chain does not test activate, so it keeps running after it
	/// turns the orbit camera off with setActivate(false). The orbit camera's audio is cut, and the
	/// book camera and its listener take over.
	/// </summary>
	IEnumerator waitSecondForObserveCamera_Door1(float second)
	{
		yield return new WaitForSeconds(second);
		smoothOrbitCam.setAudioEnable(false);
		smoothOrbitCam.setActivate(false);
		observeCamera_book.GetComponent <AudioListener>().enabled = true;
		observeCamera_book.GetComponent <Camera>().enabled = true;
		StartCoroutine(waitSecondToOpenDoor1(0.5F));
	}//waitSecondForObserveCamera_Door1

	/// <summary>
	/// 0.5 s after the camera switch, the wall opens with a stone sound; the view returns 2 s
	/// later.
	/// </summary>
	IEnumerator waitSecondToOpenDoor1(float second)
	{
		yield return new WaitForSeconds(second);
		_audio.volume = 0.5F;
		_audio.PlayOneShot(Sfx.getSound("stoneSlide4"));
		bookWall.GetComponent <Animation>().Play("wall_Open");
		StartCoroutine(waitSecondToGoBackLastCameraSystem(2F));
	}//waitSecondToOpenDoor1

	/// <summary>
	/// Hands control back: the book camera and its listener go off, and the orbit camera's audio
	/// and activation are restored, about 3.5 s after action_NumGameSolved.
	/// </summary>
	IEnumerator waitSecondToGoBackLastCameraSystem(float second)
	{
		yield return new WaitForSeconds(second);
		observeCamera_book.GetComponent <AudioListener>().enabled = false;
		observeCamera_book.GetComponent <Camera>().enabled = false;
		smoothOrbitCam.setAudioEnable(true);
		smoothOrbitCam.setActivate(true);
	}//waitSecondToGoBackLastCameraSystem
}//RadioMachineBehavior
