using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Needs an Animation and an AudioSource on this object, direct children with the names matched in
/// Awake, and every public reference set in the Inspector, since Awake, Start and Update
/// dereference them directly.
/// </summary>
public class MagicTableBehavior : MonoBehaviour {
	/// <summary>
	/// Animation on this object. It plays the door1A, door2A and door3A clips, knob_Out/knob_In and
	/// upperCover, and it is the one that sampleClipEnd poses.
	/// </summary>
	private Animation anim;
	private Animation anim_Cover19;
	private Animation anim_drawer;
	private Animation anim_doorA_L;
	private Animation anim_doorB_L;
	private Animation anim_doorC_L;
	/// <summary>
	/// Copied from smoothOrbitCam.isActivate() at the top of every Update. The guarded coroutines
	/// test it once, when started, so a chain begun while the camera is inactive does nothing.
	/// </summary>
	private bool activate = false;
	/// <summary>
	/// smoothOrbitCam is the table's camera. The door-left stages move activation and camera audio
	/// from it to smoothOrbit_smallRoom when a door view reaches its end.
	/// </summary>
	public SmoothOrbitCam smoothOrbitCam;
	public SmoothOrbitCam smoothOrbit_smallRoom;
	/// <summary>
	/// Shown by the door-left stages: crab for door A, horse for door B, shark for door C. Each has
	/// its activateCount reset to 0 before it is activated.
	/// </summary>
	public Transform crab;
	public Transform shark;
	public Transform horse;
	/// <summary>
	/// magicTable_Starter carries the collider and the CheckWasHit that the player hits. starter is
	/// its last child, because the loop in Awake keeps overwriting it; it holds the Cover19
	/// Animation and the child meshes that are revealed when the starter is found.
	/// </summary>
	private Transform magicTable_Starter;
	private Transform starter;
	private Transform drawerKnob;
	private Transform drawer;
	/// <summary>
	/// keyBody_Collider is the drawer's KeyBody child, grabbed through GrabIt_Rigidbody. keyBody is
	/// the direct KeyBody child that is hit to insert the key, and keyBody2 is its last child, the
	/// key turned through RotateLikeSmooth.
	/// </summary>
	private Transform keyBody_Collider;
	private Transform keyBody;
	private Transform keyBody2;
	private Transform knob;
	/// <summary>
	/// Nine rollers in three combination sets: the set with no suffix opens door A right and is
	/// gated by closerPoint2, suffix 1 opens door B right (closerPoint4), and suffix 2 opens door C
	/// right (closerPoint7).
	/// </summary>
	private Transform roller_Left;
	private Transform roller_Middle;
	private Transform roller_Right;
	private Transform roller_Left1;
	private Transform roller_Middle1;
	private Transform roller_Right1;
	private Transform roller_Left2;
	private Transform roller_Middle2;
	private Transform roller_Right2;
	/// <summary>
	/// Raised along y as the knob turns, in detact_KnobSolvedOrNot.
	/// </summary>
	private Transform sliderA;
	private Transform sliderB;
	/// <summary>
	/// Four table meshes that are hidden on load once the key is solved, in place of replaying
	/// upperCover.
	/// </summary>
	private Transform table1;
	private Transform table2;
	private Transform table3;
	private Transform table4;
	private Transform doorA_L;
	private Transform doorB_L;
	private Transform doorC_L;
	/// <summary>
	/// Camera targets. Besides steering the view, their collider state is read in
	/// check_CloserPoint_ColliderEnableOrNot, and several are deactivated once their stage
	/// finishes.
	/// </summary>
	public GameObject closerPoint1;
	public GameObject closerPoint2;
	public GameObject closerPoint3;
	public GameObject closerPoint4;
	public GameObject closerPoint5;
	public GameObject closerPoint6;
	public GameObject closerPoint7;
	public GameObject closerPoint8;
	public GameObject closerPoint9;
	public GameObject closerPoint10;
	public GameObject closerPoint11;
	public GameObject closerPoint12;
	/// <summary>
	/// Views the camera is sent to by moveToCloserPoint during the animated reactions.
	/// </summary>
	public GameObject starterFound_OtherView;
	public GameObject doorA_R_Solved_OtherView;
	public GameObject doorB_R_Solved_OtherView;
	public GameObject doorC_R_Solved_OtherView;
	public GameObject knobSolved_OtherView;
	public GameObject keyBodySolved_OtherView;
	public GameObject tableSolved_OtherView;
	/// <summary>
	/// Set only by the load-time set* methods. Update calls an action_ method only while its flag
	/// is false, so a stage restored in Start skips its animated replay.
	/// </summary>
	private bool _setStarterFound = false;
	private bool _setKeyBodyTaken = false;
	private bool _setKeyBodyFound = false;
	private bool _setKeyBodySolved = false;
	private bool _setKnobFound = false;
	private bool _setKnobSolved = false;
	private bool _setDoorA_R_Solved = false;
	private bool _setDoorA_L_Solved = false;
	private bool _setDoorB_R_Solved = false;
	private bool _setDoorB_L_Solved = false;
	private bool _setDoorC_R_Solved = false;
	private bool _setDoorC_L_Solved = false;
	private bool _setDoorD_R_Solved = false;
	private bool _setDoorD_L_Solved = false;
	private bool _setTableSolved = false;
	/// <summary>
	/// Latch counters. Detection counters (…1) and reaction counters (…2) step from 0 to 1 on the
	/// first firing, and the guarded body runs at that step. After that the ==0 guard blocks it
	/// until something resets the counter to 0.
	/// </summary>
	private int CameraSystemReadyCounter = 0;
	private int starterCounter1 = 0;
	private int starterCounter2 = 0;
	private int keyTakenCounter1 = 0;
	private int keyTakenCounter2 = 0;
	private int keyFoundCounter1 = 0;
	private int keyFoundCounter2 = 0;
	private int keySolvedCounter1 = 0;
	private int keySolvedCounter2 = 0;
	private int knobFoundCounter1 = 0;
	private int knobFoundCounter2 = 0;
	private int knobSolvedCount1 = 0;
	private int knobSolvedCount2 = 0;
	private int doorA_R_Count1 = 0;
	private int doorA_R_Count2 = 0;
	private int doorA_L_Count1 = 0;
	private int doorA_L_Count2 = 0;
	private int doorB_R_Count1 = 0;
	private int doorB_R_Count2 = 0;
	private int doorB_L_Count1 = 0;
	private int doorB_L_Count2 = 0;
	private int doorC_R_Count1 = 0;
	private int doorC_R_Count2 = 0;
	private int doorC_L_Count1 = 0;
	private int doorC_L_Count2 = 0;
	private int TableSolvedCount1 = 0;
	private int TableSolvedCount2 = 0;
	/// <summary>
	/// Shared by the three door-left detectors: isEndCount1 latches entering a door view and
	/// isEndCount2 latches leaving it. isEndCount2 starts at 2, not 0, so the leaving branch stays
	/// off until an entering branch has set it to 0.
	/// </summary>
	int isEndCount1 = 0;
	int isEndCount2 = 2;
	private Transform tempPoker;
	private Transform pokers;
	private Transform poker1;
	private Transform poker3;
	private Transform poker4;
	private Transform poker6;
	private Transform poker7;
	private Transform poker9;
	/// <summary>
	/// pokersListAtBottom holds, in order, the pokers that are not in the triangle. Entry i is
	/// snapped to pokersListPositions[i], so removing one entry shifts the rest left by one slot.
	/// </summary>
	private ArrayList pokersListAtBottom = new ArrayList();
	private ArrayList pokersListPositions = new ArrayList();
	private Vector3 tempVector3;
	/// <summary>
	/// Bottom-row slots, added to pokersListPositions in index order. They share y and z and step
	/// along x.
	/// </summary>
	Vector3 position0 = new Vector3(-0.618f, -0.5353f, -0.617f);
	Vector3 position1 = new Vector3(-0.455f, -0.5353f, -0.617f);
	Vector3 position2 = new Vector3(-0.292f, -0.5353f, -0.617f);
	Vector3 position3 = new Vector3(-0.122f, -0.5353f, -0.617f);
	Vector3 position4 = new Vector3(0.043f, -0.5353f, -0.617f);
	Vector3 position5 = new Vector3(0.205f, -0.5353f, -0.617f);
	private Vector3 tempTrianglePosition;
	/// <summary>
	/// Triangle slots 0 to 5, copied into trianglePosition. The solved layout puts poker7, poker6,
	/// poker3, poker4, poker9 and poker1 into them in that order.
	/// </summary>
	Vector3 _position0 = new Vector3(-0.093f, -0.5353f, 0.4739f);
	Vector3 _position1 = new Vector3(-0.26f, -0.5353f, 0.208f);
	Vector3 _position2 = new Vector3(0.215f, -0.5353f, -0.062f);
	Vector3 _position3 = new Vector3(-0.5696f, -0.5353f, -0.3515f);
	Vector3 _position4 = new Vector3(-0.2614f, -0.5353f, -0.3477f);
	Vector3 _position5 = new Vector3(0.368f, -0.5353f, -0.34f);
	/// <summary>
	/// Half-widths of the drop box around each triangle slot. A release within ±0.085 in x and
	/// ±0.1315 in z of a slot counts as a drop on that slot.
	/// </summary>
	private float rangeX = 0.085f;
	private float rangeZ = 0.1315f;
	/// <summary>
	/// trianglePokers[i] is the poker sitting in slot i, or null when the slot is empty.
	/// </summary>
	private Vector3[] trianglePosition;
	private Transform[] trianglePokers;
	/// <summary>
	/// Read from the held poker's TouchDrag_Rigidbody each frame it is tracked.
	/// </summary>
	private Vector3 curMousePositionWhenRelease;
	private bool curMouseReleasing;
	/// <summary>
	/// The poker last seen pressed. It stays set after release until checkPokersTriangleList
	/// handles the drop, and Update's pickup and drop sounds are keyed off it.
	/// </summary>
	private Transform holdingPoker;
	private bool onePokerIsPressing;
	/// <summary>
	/// Per-slot results of the last drop test. A release lying exactly on a box edge passes neither
	/// comparison, so that slot keeps its previous value.
	/// </summary>
	private bool pokerInCorrectPosition0 = false;
	private bool pokerInCorrectPosition1 = false;
	private bool pokerInCorrectPosition2 = false;
	private bool pokerInCorrectPosition3 = false;
	private bool pokerInCorrectPosition4 = false;
	private bool pokerInCorrectPosition5 = false;
	/// <summary>
	/// Slot index the drop lands in. When several boxes match, the highest index tested wins.
	/// </summary>
	private int tempInteger = 0;
	private Transform bloomBlue_A;
	private Transform bloomBlue_B;
	private Transform bloomBlue_C;
	/// <summary>
	/// Sound latches for picking up and putting down pokers. firstTime stays false until the first
	/// pickup, so no put-down sound plays before any poker has been taken.
	/// </summary>
	private bool playOnce = false;
	private bool playOnce2 = false;
	private bool firstTime = false;
	private int playOnceCounter = 0;
	private int playOnceCounter2 = 0;
	/// <summary>
	/// Latches that stop the roller drags once when the camera's clicked closer point becomes null.
	/// </summary>
	private int clickedNull = 0;
	private int clickedNotNull = 0;
	/// <summary>
	/// The attribute applies to _audio below and hides it in the Inspector; Awake assigns it from
	/// this object's AudioSource.
	/// </summary>
	[HideInInspector]
	
	public AudioSource _audio ;
	
	/// <summary>
	/// Caches references and sets up the hidden start-of-game state. Start later reveals whatever
	/// the saved progress marks as done, which relies on Awake having run first.
	/// </summary>
	void Awake(){
		_audio = GetComponent <AudioSource>() ;
		
		// The lists are cleared before filling, so the bottom row holds only the pokers found
		// below.
		pokersListAtBottom.Clear ();
		pokersListPositions.Clear ();
		pokersListPositions.Add (position0);
		pokersListPositions.Add (position1);
		pokersListPositions.Add (position2);
		pokersListPositions.Add (position3);
		pokersListPositions.Add (position4);
		pokersListPositions.Add (position5);
		trianglePosition = new Vector3[6];
		trianglePosition [0] = _position0;
		trianglePosition [1] = _position1;
		trianglePosition [2] = _position2;
		trianglePosition [3] = _position3;
		trianglePosition [4] = _position4;
		trianglePosition [5] = _position5;
		// All six triangle slots start empty, so no poker begins in the triangle.
		trianglePokers = new Transform[6];
		anim = GetComponent<Animation> ();
		// Only direct children are matched by name here; the drawer's KeyBody and the pokers are
		// reached through inner loops. A child with an unmatched name is ignored.
		foreach (Transform child in transform){
			switch (child.name){
				case "BloomBlue_A":
					bloomBlue_A = child;
					// The blue glows stay off until their door's left panel opens.
					bloomBlue_A.gameObject.SetActive(false);
					break;
				case "BloomBlue_B":
					bloomBlue_B = child;
					bloomBlue_B.gameObject.SetActive(false);
					break;
				case "BloomBlue_C":
					bloomBlue_C = child;
					bloomBlue_C.gameObject.SetActive(false);
					break;
				case "pokers":
					pokers = child;
					// Bottom-row order follows the child order of the pokers object. The colliders
					// start off and are enabled by check_CloserPoint_ColliderEnableOrNot once the
					// key is solved.
					foreach (Transform poker in pokers){
						if (poker.name.Equals("poker1")){
							poker1 = poker;
							poker1.GetComponent<Collider>().enabled = false;
							pokersListAtBottom.Add(poker1);
						}
						if (poker.name.Equals("poker3")){
							poker3 = poker;
							poker3.GetComponent<Collider>().enabled = false;
							pokersListAtBottom.Add(poker3);
						}
						if (poker.name.Equals("poker4")){
							poker4 = poker;
							poker4.GetComponent<Collider>().enabled = false;
							pokersListAtBottom.Add(poker4);
						}
						if (poker.name.Equals("poker6")){
							poker6 = poker;
							poker6.GetComponent<Collider>().enabled = false;
							pokersListAtBottom.Add(poker6);
						}
						if (poker.name.Equals("poker7")){
							poker7 = poker;
							poker7.GetComponent<Collider>().enabled = false;
							pokersListAtBottom.Add(poker7);
						}
						if (poker.name.Equals("poker9")){
							poker9 = poker;
							poker9.GetComponent<Collider>().enabled = false;
							pokersListAtBottom.Add(poker9);
						}
					}
					break;
				case "magicTable_Starter":
					magicTable_Starter = child;
					// Each child overwrites starter, so the last one wins. Its meshes stay hidden
					// until the starter is found.
					foreach (Transform starterChild in magicTable_Starter){
						starter = starterChild;
						anim_Cover19 = starter.GetComponent<Animation>();
						foreach (Transform childchild in starter){
							childchild.GetComponent<MeshRenderer>().enabled = false;
						}
					}
					break;
				case "doorA_L":
					doorA_L = child;
					anim_doorA_L = doorA_L.GetComponent<Animation>();
				  	break;
				 case "doorB_L":
					doorB_L = child;
					anim_doorB_L = doorB_L.GetComponent<Animation>();
					break;
				case "doorC_L":
					doorC_L = child;
				  	anim_doorC_L = doorC_L.GetComponent<Animation>();
				  	break;
				case "KeyBody":
					keyBody = child;
					// The key inside KeyBody starts invisible and without a collider until the key
					// is found.
					foreach (Transform keyBodyChild in keyBody){
						keyBody2 = keyBodyChild;
						keyBody2.GetComponent<MeshRenderer>().enabled = false;
						keyBody2.GetComponent<Collider>().enabled = false;
						foreach (Transform childchild in keyBody2){
							childchild.GetComponent<MeshRenderer>().enabled = false;
						}
					}
					break;
				case "knob":
					// The knob starts hidden and unclickable until it is found.
					knob = child;
					knob.GetComponent<Collider>().enabled = false;
					knob.GetComponent<MeshRenderer>().enabled = false;
					break;
				case "polySurface17":
					// polySurface17 is treated as the drawer knob, and polySurface18 as the drawer
					// with its own Animation.
					drawerKnob = child;
					drawerKnob.GetComponent<Collider>().enabled = false;
					break;
				case "polySurface18":
					drawer = child;
					anim_drawer = drawer.GetComponent<Animation>();
					// The drawer's KeyBody child is separate from the direct KeyBody child above;
					// it is the grabbable key, and its collider starts off.
					foreach (Transform drawerChild in drawer){
						if (drawerChild.name.Equals("KeyBody")){
							keyBody_Collider = drawerChild;
							keyBody_Collider.GetComponent<Collider>().enabled = false;
						}
					}
					break;
				case "roller_Left":
					// Roller colliders start off. check_CloserPoint_ColliderEnableOrNot enables
					// each set once its stage opens.
					roller_Left = child;
					roller_Left.GetComponent<Collider>().enabled = false;
					break;
				case "roller_Middle":
					roller_Middle = child;
					roller_Middle.GetComponent<Collider>().enabled = false;
					break;
				case "roller_Right":
					roller_Right = child;
					roller_Right.GetComponent<Collider>().enabled = false;
					break;
				case "roller_Left1":
					roller_Left1 = child;
					roller_Left1.GetComponent<Collider>().enabled = false;
					break;
				case "roller_Middle1":
					roller_Middle1 = child;
					roller_Middle1.GetComponent<Collider>().enabled = false;
					break;
				case "roller_Right1":
					roller_Right1 = child;
					roller_Right1.GetComponent<Collider>().enabled = false;
					break;
				case "roller_Left2":
					roller_Left2 = child;
					roller_Left2.GetComponent<Collider>().enabled = false;
					break;
				case "roller_Middle2":
					roller_Middle2 = child;
					roller_Middle2.GetComponent<Collider>().enabled = false;
					break;
				case "roller_Right2":
					roller_Right2 = child;
					roller_Right2.GetComponent<Collider>().enabled = false;
					break;
				case "polySurface24":
					// Table pieces are hidden by setKeyBodySolved; the sliders are moved by the
					// knob.
					this.table1 = child;
					break;
				case "polySurface2":
					this.table2 = child;
					break;
				case "polySurface25":
					this.table3 = child;
					break;
				case "polySurface26":
					this.table4 = child;
					break;
				case "sliderA":
					this.sliderA = child;
					break;
				case "sliderB":
					this.sliderB = child;
					break;
			}
		}
	}
	/// <summary>
	/// Replays saved progress. Each set* call checks its Data flag and, when the flag is set, poses
	/// that stage instantly.
	/// </summary>
	void Start(){
		// Registers the grabbable key in Data.removeableObjects under its object name.
		Data.removeableObjects.Add (keyBody_Collider.transform.name, keyBody_Collider);
		// Both colliders start off. setDrawerKnobOut re-enables closerPoint12 and setKeyBodySolved
		// re-enables closerPoint11, so these lines must come before the replay.
		closerPoint11.GetComponent<Collider>().enabled = false;
			closerPoint12.GetComponent<Collider>().enabled = false;
		// Call order matters where two stages touch the same part. door1A is sampled open here and
		// then closed by setDoorA_R_Solved, and door2A is sampled open by setKnobSolved and then
		// closed by setDoorB_R_Solved. door3A_Close from setDoorC_R_Solved replaces door3A_Open
		// from setTableSolved. closerPoint11, enabled by setKeyBodySolved, is deactivated by
		// setTableSolved.
		setMagicTableStarterFound (Data.magicTable_magicTableStarterFound);
		setDrawerKnobOut (Data.phono_switchOn);
		setKeyBodyTaken (Data.magicTable_keyBodyTaken);
		setKeyBodyFound (Data.magicTable_keyBodyFound);
		setKeyBodySolved (Data.magicTable_keyBodySolved);
		setDoorA_R_Solved (Data.magicTable_DoorA_R_Solved);
		setDoorA_L_Solved (Data.magicTable_DoorA_L_Solved);
		setKnobFound (Data.magicTable_knobFound);
		setKnobSolved (Data.magicTable_knobSolved);
		setDoorB_R_Solved (Data.magicTable_DoorB_R_Solved);
		setDoorB_L_Solved (Data.magicTable_DoorB_L_Solved);
		setTableSolved (Data.magicTable_TableSolved);
		setDoorC_R_Solved (Data.magicTable_DoorC_R_Solved);
		setDoorC_L_Solved (Data.magicTable_DoorC_L_Solved);
	}
	/// <summary>
	/// Runs the puzzle only while this table's camera is active, the camera systems are ready and
	/// preventFirstGo is set.
	/// </summary>
	void Update(){
		activate = smoothOrbitCam.isActivate ();
		// This runs outside the gate below, so the roller digits are seeded as soon as
		// Data.CameraSystemsAreReady turns true.
		checkIf_MagicTable_IsReady ();
		if (activate&&Data.CameraSystemsAreReady&&smoothOrbitCam.preventFirstGo){
			// holdingPoker is set during detact_TableSolvedOrNot later in the frame, so these
			// sounds react one frame after a pickup or a drop.
			if (holdingPoker != null){
				playOnce = true;
				playOnce2 = false;
			}
			else{
				playOnce = false;
				playOnce2 = true;
			}
			// Trace: on the first frame a poker is held, the counter steps from 0 to 1 and
			// takePoker plays. Later frames count 2 to 11 and wrap back to 2, never reaching 1
			// again. Releasing sends the else branch to 0, which re-arms the next pickup.
			if (playOnce == true){
				playOnceCounter += 1;
				if (playOnceCounter == 1){
					_audio.volume = 1f ;
					_audio.PlayOneShot(Sfx.getSound("takePoker")) ;
					playOnce = false;
					firstTime = true;
				}
				else{
					if (playOnceCounter > 10){
						playOnceCounter = 2;
					}
				}
			}
			else{
				playOnceCounter = 0;
			}
			// Mirror for drops: while no poker is held, playOnceCounter2 reaches 1 once and
			// putPoker plays, and holding a poker resets it to 0. Before the first pickup
			// firstTime is false, so nothing plays.
			if (playOnce2 == true){
				if (firstTime == true){
					playOnceCounter2 += 1;
					if (playOnceCounter2 == 1){
						_audio.volume = 1f ;
						_audio.PlayOneShot(Sfx.getSound("putPoker"));
						playOnce2 = false;
					}
					else{
						if (playOnceCounter2 > 10){
							playOnceCounter2 = 2;
						}
					}
				}
			}
			else{
				playOnceCounter2 = 0;
			}
			// Updates which parts are clickable, from the closer points' collider state, before
			// the stage checks run.
			check_CloserPoint_ColliderEnableOrNot ();
			// Each pair below has one shape. While a stage's flag is false and its prerequisite is
			// true, the detact_ method is polled. Once the flag is true, the action_ reaction
			// runs, unless Start already restored that stage (its _set flag).
			if (!Data.magicTable_magicTableStarterFound&&Data.phono_magicTableStarterTaken){
				detact_StarterFoundOrNot ();
			}
			else if (Data.magicTable_magicTableStarterFound&&Data.phono_magicTableStarterTaken&&!_setStarterFound){
				action_StarterFound();
			}
			// The drawer key can be taken only after the phono switch is on.
			if (!Data.magicTable_keyBodyTaken&&Data.phono_switchOn){
				detact_KeyTakenOrNot ();
			}
			else if (Data.magicTable_keyBodyTaken&&Data.phono_switchOn&&!_setKeyBodyTaken){
				action_KeyTaken();
			}
			// The key stages run in order: taken, found, solved. Solving the key unlocks the poker
			// table further down.
			if (!Data.magicTable_keyBodyFound&&Data.magicTable_keyBodyTaken){
				detact_KeyBodyFoundOrNot ();
			}
			else if (Data.magicTable_keyBodyFound&&Data.magicTable_keyBodyTaken&&!_setKeyBodyFound){
				action_KeyBodyFound();
			}
			if (!Data.magicTable_keyBodySolved&&Data.magicTable_keyBodyFound){
				detact_KeyBodySolvedOrNot ();
			}
			else if (Data.magicTable_keyBodySolved&&Data.magicTable_keyBodyFound&&!_setKeyBodySolved){
				action_KeyBodySolved();
			}
			// The knob can be found only once Data.giraffe_MagicTableKnobTaken has been set.
			if (!Data.magicTable_knobFound&&Data.giraffe_MagicTableKnobTaken){
				detact_KnobFoundOrNot ();
			}
			else if (Data.magicTable_knobFound&&Data.giraffe_MagicTableKnobTaken&&!_setKnobFound){
				action_KnobFound();
			}
			if (!Data.magicTable_knobSolved&&Data.magicTable_knobFound){
				detact_KnobSolvedOrNot ();
			}
			else if (Data.magicTable_knobSolved&&Data.magicTable_knobFound&&!_setKnobSolved){
				action_KnobSolved();
			}
			// Door A right needs the starter, door B right needs the solved knob, and door C right
			// needs the solved table. Each left door needs its right door.
			if (!Data.magicTable_DoorA_R_Solved&&Data.magicTable_magicTableStarterFound){
				detact_DoorA_R_SolvedOrNot ();
			}
			else if (Data.magicTable_DoorA_R_Solved&&Data.magicTable_magicTableStarterFound&&!_setDoorA_R_Solved){
				action_DoorA_R_Solved();
			}
			if (!Data.magicTable_DoorA_L_Solved&&Data.magicTable_DoorA_R_Solved){
				detact_DoorA_L_SolvedOrNot ();
			}
			else if (Data.magicTable_DoorA_L_Solved&&Data.magicTable_DoorA_R_Solved&&!_setDoorA_L_Solved){
				action_DoorA_L_Solved();
			}
			if (!Data.magicTable_DoorB_R_Solved&&Data.magicTable_knobSolved){
				detact_DoorB_R_SolvedOrNot ();
			}
			else if (Data.magicTable_DoorB_R_Solved&&Data.magicTable_knobSolved&&!_setDoorB_R_Solved){
				action_DoorB_R_Solved();
			}
			if (!Data.magicTable_DoorB_L_Solved&&Data.magicTable_DoorB_R_Solved){
				detact_DoorB_L_SolvedOrNot ();
			}
			else if (Data.magicTable_DoorB_L_Solved&&Data.magicTable_DoorB_R_Solved&&!_setDoorB_L_Solved){
				action_DoorB_L_Solved();
			}
			if (!Data.magicTable_DoorC_R_Solved&&Data.magicTable_TableSolved){
				detact_DoorC_R_SolvedOrNot ();
			}
			else if (Data.magicTable_DoorC_R_Solved&&Data.magicTable_TableSolved&&!_setDoorC_R_Solved){
				action_DoorC_R_Solved();
			}
			if (!Data.magicTable_DoorC_L_Solved&&Data.magicTable_DoorC_R_Solved){
				detact_DoorC_L_SolvedOrNot ();
			}
			else if (Data.magicTable_DoorC_L_Solved&&Data.magicTable_DoorC_R_Solved&&!_setDoorC_L_Solved){
				action_DoorC_L_Solved();
			}
			if (!Data.magicTable_TableSolved&&Data.magicTable_keyBodySolved){
				detact_TableSolvedOrNot ();
			}
			else if (Data.magicTable_TableSolved&&Data.magicTable_keyBodySolved&&!_setTableSolved){
				action_TableSolved();
			}
			// On the first frame with no closer point clicked, all nine rollers stop dragging.
			// clickedNull then stays at 1 until a roller closer point is clicked, which sets it
			// back to 0.
			if (smoothOrbitCam.clickedTargetCloserPoint==null&&clickedNull==0){
				clickedNull++;
				if (clickedNull==1){
					roller_Left.GetComponent<DragRigidbody>().stopDragging();
					roller_Left1.GetComponent<DragRigidbody>().stopDragging();
					roller_Left2.GetComponent<DragRigidbody>().stopDragging();
					roller_Middle.GetComponent<DragRigidbody>().stopDragging ();
					roller_Middle1.GetComponent<DragRigidbody>().stopDragging ();
					roller_Middle2.GetComponent<DragRigidbody>().stopDragging ();
					roller_Right.GetComponent<DragRigidbody>().stopDragging();
					roller_Right1.GetComponent<DragRigidbody>().stopDragging();
					roller_Right2.GetComponent<DragRigidbody>().stopDragging();
					clickedNotNull = 0;
				}
				else{
					if (clickedNull>10){
						clickedNull=2;
					}
				}
			}
			else if (smoothOrbitCam.clickedTargetCloserPoint!=null){
				// Only targets named CloserPoint2, CloserPoint4 or CloserPoint7 re-arm the stop;
				// clicking any other point leaves clickedNull as it is.
				if (smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2")||smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint4")||smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint7")){
					if (clickedNotNull==0){
						clickedNotNull++;
						if (clickedNotNull==1){
							clickedNull=0;
						}
						else{
							if (clickedNotNull>10){
								clickedNotNull=2;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Load-time pose for the starter stage, matching the end state of action_StarterFound and its
	/// coroutine chain, without sounds or camera moves.
	/// </summary>
	private void setMagicTableStarterFound(bool starterFound){
		if (starterFound){
			closerPoint1.GetComponent<Collider>().enabled = false;
			magicTable_Starter.GetComponent<Collider>().enabled = false ;
			foreach (Transform child in starter){
				child.GetComponent<MeshRenderer>().enabled = true;
			}
			sampleClipEnd("door1A_Open");
			_setStarterFound = true;
		}
	}
	/// <summary>
	/// Restores the drawer as pulled out only while the key is still inside it. Parenting the knob
	/// to the drawer before setting localPosition makes the fixed z a drawer-local value.
	/// </summary>
	private void setDrawerKnobOut(bool drawerKnobOut){
		if (!Data.magicTable_keyBodyTaken&&drawerKnobOut){
			closerPoint3.SetActive(false);
			closerPoint12.GetComponent<Collider>().enabled = true;
			drawerKnob.parent = drawer;
			drawerKnob.localPosition = new Vector3(drawerKnob.localPosition.x, drawerKnob.localPosition.y, -0.2525306f);
			anim_drawer.Play("drawer_Open");
		}
	}
	/// <summary>
	/// Hides the grabbable key's child meshes, as action_KeyTaken does, but without closing the
	/// drawer.
	/// </summary>
	private void setKeyBodyTaken(bool keyBodyTaken){
		if (keyBodyTaken){
			foreach (Transform child in keyBody_Collider){
				child.GetComponent<MeshRenderer>().enabled = false;
			}
			_setKeyBodyTaken = true;
		}
	}
	/// <summary>
	/// Same result as action_KeyBodyFound: the key becomes a visible, non-kinematic body reparented
	/// to this object.
	/// </summary>
	private void setKeyBodyFound(bool keyBodyFound){
		if (keyBodyFound){
			keyBody2.GetComponent<Rigidbody>().isKinematic = false;
			keyBody2.GetComponent<MeshRenderer>().enabled = true;
			foreach (Transform childchild in keyBody2){
				childchild.GetComponent<MeshRenderer>().enabled = true;
			}
			keyBody2.parent = transform;
			_setKeyBodyFound = true;
		}
	}
	/// <summary>
	/// Instead of replaying upperCover, hides the four table pieces. It also enables closerPoint11
	/// so the poker stage can be approached, removes closerPoint5, and leaves the key unclickable.
	/// </summary>
	private void setKeyBodySolved(bool keyBodySolved){
		if (keyBodySolved){
			table1.GetComponent<MeshRenderer>().enabled = false;
			table2.GetComponent<MeshRenderer>().enabled = false;
			table3.GetComponent<MeshRenderer>().enabled = false;
			table4.GetComponent<MeshRenderer>().enabled = false;
			closerPoint11.GetComponent<Collider>().enabled = true;
			closerPoint5.SetActive(false);
			keyBody.GetComponent<Collider>().enabled = false;
			keyBody2.GetComponent<Collider>().enabled = false;
			anim_Cover19.Play("Cover19_Open");
			_setKeyBodySolved = true;
		}
	}
	/// <summary>
	/// The knob becomes visible and non-kinematic, as in action_KnobFound.
	/// </summary>
	private void setKnobFound(bool knobFound){
		if (knobFound){
			knob.GetComponent<Rigidbody>().isKinematic = false;
			knob.GetComponent<MeshRenderer>().enabled = true;
			_setKnobFound = true;
		}
	}
	private void setKnobSolved(bool knobSolved){
		if (knobSolved){
			sampleClipEnd("door2A_Open");
			// The y value 0.3823 equals the slider formula in detact_KnobSolvedOrNot at percent
			// 100: 0.3230065 + 100 × 0.000592935 ≈ 0.3823.
			sliderA.transform.localPosition = new Vector3 (0.8126588f, 0.3823f, 0.4213847f);
			sliderB.transform.localPosition = new Vector3 (0.8126588f, 0.3823f, 0.609749f);
			closerPoint6.SetActive(false);
			_setKnobSolved = true;
		}
	}
	/// <summary>
	/// door1A is posed at the end of its close clip, after setMagicTableStarterFound posed the open
	/// clip. Door A's left panel plays open and its glow is turned on.
	/// </summary>
	private void setDoorA_R_Solved(bool doorA_R_Solved){
		if (doorA_R_Solved){
			sampleClipEnd("door1A_Close");
			anim_doorA_L.Play("doorA_L_Open");
			bloomBlue_A.gameObject.SetActive(true);
			_setDoorA_R_Solved = true;
		}
	}
	/// <summary>
	/// Closes door A's left panel, removes its closer point, and turns off the glow that
	/// setDoorA_R_Solved turned on.
	/// </summary>
	private void setDoorA_L_Solved(bool doorA_L_Solved){
		if (doorA_L_Solved){
			anim_doorA_L.Play("doorA_L_Close");
			closerPoint8.SetActive(false);
			bloomBlue_A.gameObject.SetActive(false);
			_setDoorA_L_Solved = true;
		}
	}
	/// <summary>
	/// Door B counterpart of setDoorA_R_Solved: door2A is posed closed after setKnobSolved posed it
	/// open.
	/// </summary>
	private void setDoorB_R_Solved(bool doorB_R_Solved){
		if (doorB_R_Solved){
			sampleClipEnd("door2A_Close");
			anim_doorB_L.Play("doorB_L_Open");
			bloomBlue_B.gameObject.SetActive(true);
			_setDoorB_R_Solved = true;
		}
	}
	/// <summary>
	/// Closes door B's left panel, removes closerPoint9, and turns off bloomBlue_B.
	/// </summary>
	private void setDoorB_L_Solved(bool doorB_L_Solved){
		if (doorB_L_Solved){
			anim_doorB_L.Play("doorB_L_Close");
			closerPoint9.SetActive(false);
			bloomBlue_B.gameObject.SetActive(false);
			_setDoorB_L_Solved = true;
		}
	}
	/// <summary>
	/// door3A uses Play rather than sampleClipEnd. Because this runs after setTableSolved,
	/// door3A_Close replaces that method's door3A_Open on the same Animation.
	/// </summary>
	private void setDoorC_R_Solved(bool doorC_R_Solved){
		if (doorC_R_Solved){
			anim.Play("door3A_Close");
			anim_doorC_L.Play("doorC_L_Open");
			bloomBlue_C.gameObject.SetActive(true);
			_setDoorC_R_Solved = true;
		}
	}
	/// <summary>
	/// Closes door C's left panel, removes closerPoint10, and turns off bloomBlue_C.
	/// </summary>
	private void setDoorC_L_Solved(bool doorC_L_Solved){
		if (doorC_L_Solved){
			anim_doorC_L.Play("doorC_L_Close");
			closerPoint10.SetActive(false);
			bloomBlue_C.gameObject.SetActive(false);
			_setDoorC_L_Solved = true;
		}
	}
	/// <summary>
	/// Disables the poker colliders and deactivates closerPoint11. It empties the bottom list so
	/// checkPokersBottomList no longer snaps the pokers, then lays the six pokers out in the solved
	/// slot order.
	/// </summary>
	private void setTableSolved(bool tableSolved){
		if (tableSolved){
			poker1.GetComponent<Collider>().enabled = false;
			poker3.GetComponent<Collider>().enabled = false;
			poker4.GetComponent<Collider>().enabled = false;
			poker6.GetComponent<Collider>().enabled = false;
			poker7.GetComponent<Collider>().enabled = false;
			poker9.GetComponent<Collider>().enabled = false;
			closerPoint11.SetActive(false);
			anim.Play("door3A_Open");
			pokersListAtBottom.Clear();
			poker7.localPosition = trianglePosition [0];
			poker6.localPosition = trianglePosition [1];
			poker3.localPosition = trianglePosition [2];
			poker4.localPosition = trianglePosition [3];
			poker9.localPosition = trianglePosition [4];
			poker1.localPosition = trianglePosition [5];
			_setTableSolved = true;
		}
	}

	// Doors 1A and 2A are posed at their clip's end rather than played on load, so a later door's
	// clip on the same Animation does not stop them before they pose.
	private void sampleClipEnd(string clipName){
		// Enables the state at full weight at its last frame and applies it with Sample, so the
		// pose is written immediately. It then disables and rewinds the state so the clip is not
		// left playing.
		AnimationState state = anim[clipName];
		state.enabled = true;
		state.weight = 1f;
		state.normalizedTime = 1f;
		anim.Sample();
		state.enabled = false;
		state.time = 0f;
	}

	/// <summary>
	/// Seeds the nine rollers' starting digits once, on the first frame that
	/// Data.CameraSystemsAreReady is true; the counter stops it from repeating.
	/// </summary>
	private void checkIf_MagicTable_IsReady(){
		if (Data.CameraSystemsAreReady&&CameraSystemReadyCounter==0){
			CameraSystemReadyCounter+=1;
			if (CameraSystemReadyCounter==1){
				// The starting digits are 2-7-2, 6-2-4 and 4-6-4. The combinations accepted later
				// are 8-2-6, 2-8-1 and 1-7-8.
				roller_Left.GetComponent<RotateLikeLocker>().setValue(roller_Left.transform.name, 2);
				roller_Middle.GetComponent<RotateLikeLocker>().setValue(roller_Middle.transform.name, 7);
				roller_Right.GetComponent<RotateLikeLocker>().setValue(roller_Right.transform.name, 2);
				roller_Left1.GetComponent<RotateLikeLocker>().setValue(roller_Left1.transform.name, 6);
				roller_Middle1.GetComponent<RotateLikeLocker>().setValue(roller_Middle1.transform.name, 2);
				roller_Right1.GetComponent<RotateLikeLocker>().setValue(roller_Right1.transform.name, 4);
				roller_Left2.GetComponent<RotateLikeLocker>().setValue(roller_Left2.transform.name, 4);
				roller_Middle2.GetComponent<RotateLikeLocker>().setValue(roller_Middle2.transform.name, 6);
				roller_Right2.GetComponent<RotateLikeLocker>().setValue(roller_Right2.transform.name, 4);
			}
			else{
				if (CameraSystemReadyCounter>10){
					CameraSystemReadyCounter=2;
				}
			}
		}
	}
	
	/// <summary>
	/// A part's collider is set to the inverse of its closer point's collider, so the part is
	/// clickable only while that closer point's collider is off. Most blocks apply only during the
	/// stages named in their condition.
	/// </summary>
	private void check_CloserPoint_ColliderEnableOrNot(){
		if (!Data.magicTable_magicTableStarterFound){
			magicTable_Starter.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
		}
		if (Data.magicTable_keyBodyFound&&!Data.magicTable_keyBodySolved){
			keyBody.GetComponent<Collider>().enabled = !closerPoint5.GetComponent<Collider>().enabled;
			keyBody2.GetComponent<Collider>().enabled = !closerPoint5.GetComponent<Collider>().enabled;
		}
		if (Data.magicTable_magicTableStarterFound){
			roller_Right.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
			roller_Middle.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
			roller_Left.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
		}
		if (Data.magicTable_knobSolved){
			roller_Right1.GetComponent<Collider>().enabled = !closerPoint4.GetComponent<Collider>().enabled;
			roller_Middle1.GetComponent<Collider>().enabled = !closerPoint4.GetComponent<Collider>().enabled;
			roller_Left1.GetComponent<Collider>().enabled = !closerPoint4.GetComponent<Collider>().enabled;
		}
		if (Data.magicTable_TableSolved){
			roller_Right2.GetComponent<Collider>().enabled = !closerPoint7.GetComponent<Collider>().enabled;
			roller_Middle2.GetComponent<Collider>().enabled = !closerPoint7.GetComponent<Collider>().enabled;
			roller_Left2.GetComponent<Collider>().enabled = !closerPoint7.GetComponent<Collider>().enabled;
		}
		// The knob's collider follows closerPoint6 in every stage.
		knob.GetComponent<Collider>().enabled = !closerPoint6.GetComponent<Collider>().enabled;
		// The pokers are gated only between key solved and table solved; setTableSolved and
		// action_TableSolved turn them off after that.
		if (Data.magicTable_keyBodySolved&&!Data.magicTable_TableSolved){
			poker1.GetComponent<Collider>().enabled = !closerPoint11.GetComponent<Collider>().enabled;
			poker3.GetComponent<Collider>().enabled = !closerPoint11.GetComponent<Collider>().enabled;
			poker4.GetComponent<Collider>().enabled = !closerPoint11.GetComponent<Collider>().enabled;
			poker6.GetComponent<Collider>().enabled = !closerPoint11.GetComponent<Collider>().enabled;
			poker7.GetComponent<Collider>().enabled = !closerPoint11.GetComponent<Collider>().enabled;
			poker9.GetComponent<Collider>().enabled = !closerPoint11.GetComponent<Collider>().enabled;
		}
		// Once the switch is on, the grabbable key is clickable only while closerPoint12's
		// collider is off.
		if (Data.phono_switchOn){
			keyBody_Collider.GetComponent<Collider>().enabled = !closerPoint12.GetComponent<Collider>().enabled;
		}
	}
	/// <summary>
	/// Fires when the starter's CheckWasHit reports a hit: it sets the saved flag, plays a sound
	/// and saves. Update runs action_StarterFound on a later frame.
	/// </summary>
	private void detact_StarterFoundOrNot(){
		if (magicTable_Starter.GetComponent<CheckWasHit>().targetWasHit&&starterCounter1==0){
			starterCounter1+=1;
			if (starterCounter1==1){
				Data.magicTable_magicTableStarterFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("metalImpact2"));
				// Saves with no file name when Data.curFileName is empty, otherwise under that
				// name. The same choice follows every flag change below.
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (starterCounter1>10){
					starterCounter1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Reveals the starter and starts a timed chain: after 0.5 s Cover19 opens, after 1.5 s it
	/// closes, after 1 s the camera moves to starterFound_OtherView, and after 1 s more door1A
	/// opens, about 4 s in all.
	/// </summary>
	private void action_StarterFound(){
		if (Data.magicTable_magicTableStarterFound&&starterCounter2==0){
			starterCounter2+=1;
			if (starterCounter2==1){
				closerPoint1.GetComponent<Collider>().enabled = false;
				magicTable_Starter.GetComponent<Collider>().enabled = false ;
				foreach (Transform child in starter){
					child.GetComponent<MeshRenderer>().enabled = true;
				}
				StartCoroutine(waitSecondToAnimateStarterOpen(0.5f));
			}
			else{
				if (starterCounter2>10){
					starterCounter2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Public entry for the phono switch. It pushes the knob out, swaps closerPoint3 for
	/// closerPoint12's collider, and 1 s later attaches the knob to the drawer and opens it.
	/// </summary>
	public void action_phonoSwitchOn(){
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("woodSpin2"));
		anim.Play("knob_Out");
		closerPoint3.SetActive(false);
		closerPoint12.GetComponent<Collider>().enabled = true;
		StartCoroutine (waitSecondToParentDrawerToKnob (1f));
	}
	
	/// <summary>
	/// Polls the grabbable key's GrabIt_Rigidbody.hasBeenTaken.
	/// </summary>
	private void detact_KeyTakenOrNot(){
		if (keyBody_Collider.GetComponent<GrabIt_Rigidbody>().hasBeenTaken&&keyTakenCounter1==0){
			keyTakenCounter1+=1;
			if (keyTakenCounter1==1){
				Data.magicTable_keyBodyTaken = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (keyTakenCounter1>10){
					keyTakenCounter1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Hides the key. After 4 s the drawer closes, and 0.5 s later the knob is detached and knob_In
	/// plays.
	/// </summary>
	private void action_KeyTaken(){
		if (Data.magicTable_keyBodyTaken&&keyTakenCounter2==0){
			keyTakenCounter2+=1;
			if (keyTakenCounter2==1){
				foreach (Transform child in keyBody_Collider){
					child.GetComponent<MeshRenderer>().enabled = false;
				}
				StartCoroutine(waitSecondToCloseDrawer(4f));
			}
			else{
				if (keyTakenCounter2>10){
					keyTakenCounter2 = 2; 
				}
			}
		}
	}
	
	/// <summary>
	/// Needs both a hit on KeyBody and Data.keyBody_passed.
	/// </summary>
	private void detact_KeyBodyFoundOrNot(){
		if (keyBody.GetComponent<CheckWasHit>().targetWasHit&&Data.keyBody_passed&&keyFoundCounter1==0){
			keyFoundCounter1+=1;
			if (keyFoundCounter1==1){
				Data.magicTable_keyBodyFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("keyInsert"));
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (keyFoundCounter1>10){
					keyFoundCounter1 = 2; 
				}
			}
		}
		
	}
	/// <summary>
	/// Makes the key a visible, non-kinematic body and reparents it to this object, so it no longer
	/// moves with KeyBody.
	/// </summary>
	private void action_KeyBodyFound(){
		if (Data.magicTable_keyBodyFound&&keyFoundCounter2==0){
			keyFoundCounter2+=1;
			if (keyFoundCounter2==1){
				keyBody2.GetComponent<Rigidbody>().isKinematic = false;
				keyBody2.GetComponent<MeshRenderer>().enabled = true;
				foreach (Transform childchild in keyBody2){
					childchild.GetComponent<MeshRenderer>().enabled = true;
				}
				keyBody2.parent = transform;
			}
			else{
				if (keyFoundCounter2>10){
					keyFoundCounter2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Requires the key's RotateLikeSmooth percent to be exactly 100.
	/// </summary>
	private void detact_KeyBodySolvedOrNot(){
		if (keyBody2.GetComponent<RotateLikeSmooth>().percent == 100&&keySolvedCounter1==0){
			keySolvedCounter1+=1;
			if (keySolvedCounter1==1){
				Data.magicTable_keyBodySolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("keyOpen"));
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (keySolvedCounter1>10){
					keySolvedCounter1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Returns the camera to its origin and sends it to keyBodySolved_OtherView, then opens the
	/// poker stage through closerPoint11. After 1 s upperCover plays, and 1.5 s after that Cover19
	/// opens with no close.
	/// </summary>
	private void action_KeyBodySolved(){
		if (Data.magicTable_keyBodySolved&&keySolvedCounter2==0){
			keySolvedCounter2+=1;
			if (keySolvedCounter2==1){
				smoothOrbitCam.GetComponent<SmoothOrbitCam>().backToOriginPoint();
				smoothOrbitCam.moveToCloserPoint(keyBodySolved_OtherView);
				closerPoint11.GetComponent<Collider>().enabled = true;
				closerPoint5.SetActive(false);
				keyBody.GetComponent<Collider>().enabled = false;
				keyBody2.GetComponent<Collider>().enabled = false;
				StartCoroutine(waitSecondToAnimateTableOpen(1f));
			}
			else{
				if (keySolvedCounter2>10){
					keySolvedCounter2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Polls the knob's CheckWasHit; Update calls it only after the giraffe stage has set its flag.
	/// </summary>
	private void detact_KnobFoundOrNot(){
		if (knob.GetComponent<CheckWasHit>().targetWasHit&&knobFoundCounter1==0){
			knobFoundCounter1+=1;
			if (knobFoundCounter1==1){
				Data.magicTable_knobFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("metalImpact"));
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (knobFoundCounter1>10){
					knobFoundCounter1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Makes the knob visible and non-kinematic so it can be turned.
	/// </summary>
	private void action_KnobFound(){
		if (Data.magicTable_knobFound&&knobFoundCounter2==0){
			knobFoundCounter2+=1;
			if (knobFoundCounter2==1){
				knob.GetComponent<Rigidbody>().isKinematic = false;
				knob.GetComponent<MeshRenderer>().enabled = true;
			}
			else{
				if (knobFoundCounter2>10){
					knobFoundCounter2 = 2; 
				}
			}
		}
	}
	private void detact_KnobSolvedOrNot(){
		// Slider height tracks the knob: y = 0.3230065 + percent × 0.000592935. For example, y is
		// 0.3230065 at 0, about 0.3527 at 50, and 0.3823 at 100.
		float newValue = 0.3230065f+knob.GetComponent<RotateLikeSmooth>().percent*0.000592935f;
		sliderA.localPosition = new Vector3 (sliderA.localPosition.x, newValue, sliderA.localPosition.z);
		sliderB.localPosition = new Vector3 (sliderB.localPosition.x, newValue, sliderB.localPosition.z);
		
		// knobSolvedCount1 is shared by the sound and the solve check. Pressing sets it to 1, so
		// the solve test below can pass only in a frame with no press, after the else branch has
		// reset it; a turn to 100 counts when the knob is let go.
		if (knob.GetComponent<DragRigidbody>().pressing&&knobSolvedCount1==0){
			knobSolvedCount1+=1;
			if (knobSolvedCount1==1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("gearUp3"));
			}
		}
		else{
			if (!knob.GetComponent<DragRigidbody>().pressing){
				knobSolvedCount1 = 0;
			}
		}
		if (knob.GetComponent<RotateLikeSmooth>().percent == 100&&knobSolvedCount1==0){
			knobSolvedCount1+=1;
			if (knobSolvedCount1==1){
				Data.magicTable_knobSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound3"));
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (knobSolvedCount1>10){
					knobSolvedCount1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Removes closerPoint6. 0.5 s later the camera moves to knobSolved_OtherView, and 0.5 s after
	/// that door2A opens.
	/// </summary>
	private void action_KnobSolved(){
		if (Data.magicTable_knobSolved&&knobSolvedCount2==0){
			knobSolvedCount2+=1;
			if (knobSolvedCount2==1){
				closerPoint6.SetActive(false);
				StartCoroutine (waitSecondToMoveToDoorB_R (0.5f));
			}
			else{
				if (knobSolvedCount2>10){
					knobSolvedCount2 = 2; 
				}
			}
		}
	}
	private void detact_DoorA_R_SolvedOrNot(){
		// Same shared-latch pattern as the knob: touching any roller plays rollerSound once and
		// sets doorA_R_Count1 to 1. The combination 8-2-6 is therefore accepted only in a frame
		// where none of the three rollers is pressed.
		if (roller_Left.GetComponent<DragRigidbody>().pressing||roller_Middle.GetComponent<DragRigidbody>().pressing||roller_Right.GetComponent<DragRigidbody>().pressing){
			if (doorA_R_Count1==0){
				doorA_R_Count1+=1;
				if (doorA_R_Count1==1){
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("rollerSound"));
				}
			}
		}
		else{
			if (!roller_Left.GetComponent<DragRigidbody>().pressing&&!roller_Middle.GetComponent<DragRigidbody>().pressing&&!roller_Right.GetComponent<DragRigidbody>().pressing){
				doorA_R_Count1 = 0;
			}
		}
		if (roller_Left.GetComponent<RotateLikeLocker>().curValue == 8&&roller_Middle.GetComponent<RotateLikeLocker>().curValue == 2&&roller_Right.GetComponent<RotateLikeLocker>().curValue == 6&&doorA_R_Count1==0){
			doorA_R_Count1+=1;
			if (doorA_R_Count1==1){
				// The rollers are locked as soon as the combination is accepted.
				roller_Left.GetComponent<Collider>().enabled=false;
				roller_Middle.GetComponent<Collider>().enabled=false;
				roller_Right.GetComponent<Collider>().enabled=false;
				Data.magicTable_DoorA_R_Solved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound"));
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (doorA_R_Count1>10){
					doorA_R_Count1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Closes door1A at once. 1.5 s later the camera moves to doorA_R_Solved_OtherView, 1.5 s after
	/// that door A's left panel opens, and 0.2 s later bloomBlue_A lights.
	/// </summary>
	private void action_DoorA_R_Solved(){
		if (Data.magicTable_DoorA_R_Solved&&doorA_R_Count2==0){
			doorA_R_Count2+=1;
			if (doorA_R_Count2==1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
				anim.Play("door1A_Close");
				StartCoroutine(waitSecondToMoveToDoorA_L(1.5f));
			}
			else{
				if (doorA_R_Count2>10){
					doorA_R_Count2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Does two jobs. While the camera's hitObject is CloserPoint8, reaching the end of that view
	/// shows the crab and moves activation and audio to the small-room camera. Separately, the
	/// stage is solved once Data.crab_ClockFaceTaken is set and the view is not at its end.
	/// </summary>
	private void detact_DoorA_L_SolvedOrNot(){
		if (smoothOrbitCam.hitObject!=null){
			if (smoothOrbitCam.hitObject.transform.name.Equals("CloserPoint8")){
				// Entering latches isEndCount1 and zeroes isEndCount2 to arm the leaving branch.
				// Leaving latches isEndCount2 and zeroes isEndCount1, so the next arrival fires
				// again.
				if (closerPoint8.GetComponent<SmoothOrbitViewchanger>().isEnd && isEndCount1==0){
					isEndCount1+=1;
					if (isEndCount1==1){
						crab.GetComponent<CrabBehavior>().activateCount = 0;
						crab.gameObject.SetActive(true);
						smoothOrbitCam.setCamera_AudioEnable(false) ;
						smoothOrbitCam.setActivate(false);
						smoothOrbit_smallRoom.setActivate(true);
						smoothOrbit_smallRoom.setCamera_AudioEnable(true);
						// Activates the white fade object and starts its FadeOutImage over 0.5 s.
						Data.screenFadeInWhite.gameObject.SetActive(true);
						Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);
						isEndCount2 = 0;
					}
					else{
						if (isEndCount1>10){
							isEndCount1 = 2; 
						}
					}
				}
				else if (!closerPoint8.GetComponent<SmoothOrbitViewchanger>().isEnd && isEndCount2==0){
					isEndCount2+=1;
					if (isEndCount2==1){
						isEndCount1 = 0;
					}
					else{
						if (isEndCount2>10){
							isEndCount2 = 2; 
						}
					}
				}
			}
		}
		// Checked every frame regardless of hitObject; the isEnd test keeps it from firing while
		// CloserPoint8's view is at its end.
		if (Data.crab_ClockFaceTaken&&doorA_L_Count1==0&&!closerPoint8.GetComponent<SmoothOrbitViewchanger>().isEnd){
			doorA_L_Count1+=1;
			if (doorA_L_Count1==1){
				Data.magicTable_DoorA_L_Solved = true;
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (doorA_L_Count1>10){
					doorA_L_Count1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Removes CloserPoint8 and returns the camera to its first layer. After 1 s door A's left
	/// panel closes, and bloomBlue_A goes off 0.3 s later.
	/// </summary>
	private void action_DoorA_L_Solved(){
		if (Data.magicTable_DoorA_L_Solved==true&&doorA_L_Count2==0){
			doorA_L_Count2+=1;
			if (doorA_L_Count2==1){
				closerPoint8.SetActive(false);
				smoothOrbitCam.GetComponent<SmoothOrbitCam>().backToFirstLayer();
				StartCoroutine(waitSecondToCloseDoorA_L(1f));
			}
			else{
				if (doorA_L_Count2>10){
					doorA_L_Count2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Same pattern as detact_DoorA_L_SolvedOrNot, for CloserPoint9 and the horse; the stage is
	/// solved when Data.horse_scrollTaken is set.
	/// </summary>
	private void detact_DoorB_L_SolvedOrNot(){
		if (smoothOrbitCam.hitObject!=null){
			if (smoothOrbitCam.hitObject.transform.name.Equals("CloserPoint9")){
				if (closerPoint9.GetComponent<SmoothOrbitViewchanger>().isEnd == true && isEndCount1==0){
					isEndCount1+=1;
					if (isEndCount1==1){
						horse.GetComponent<HorseBehavior>().activateCount = 0;
						horse.gameObject.SetActive(true);
						smoothOrbitCam.setCamera_AudioEnable(false) ;
						smoothOrbitCam.setActivate(false);
						smoothOrbit_smallRoom.setActivate(true);
						smoothOrbit_smallRoom.setCamera_AudioEnable(true);
						Data.screenFadeInWhite.gameObject.SetActive(true);
						Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);
						isEndCount2 = 0;
					}
					else{
						if (isEndCount1>10){
							isEndCount1 = 2; 
						}
					}
				}
				else if (!closerPoint9.GetComponent<SmoothOrbitViewchanger>().isEnd&&isEndCount2==0){
					isEndCount2+=1;
					if (isEndCount2==1){
						isEndCount1 = 0;
					}
					else{
						if (isEndCount2>10){
							isEndCount2 = 2; 
						}
					}
				}
			}
		}
		if (Data.horse_scrollTaken&&doorB_L_Count1==0&&!closerPoint9.GetComponent<SmoothOrbitViewchanger>().isEnd){
			doorB_L_Count1+=1;
			if (doorB_L_Count1==1){
				Data.magicTable_DoorB_L_Solved = true;
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (doorB_L_Count1>10){
					doorB_L_Count1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Same sequence as action_DoorA_L_Solved for door B, with the camera call made before
	/// CloserPoint9 is deactivated.
	/// </summary>
	private void action_DoorB_L_Solved(){
		if (Data.magicTable_DoorB_L_Solved==true&&doorB_L_Count2==0){
			doorB_L_Count2+=1;
			if (doorB_L_Count2==1){
				smoothOrbitCam.GetComponent<SmoothOrbitCam>().backToFirstLayer();
				closerPoint9.SetActive(false);
				StartCoroutine(waitSecondToCloseDoorB_L(1f));
			}
			else{
				if (doorB_L_Count2>10){
					doorB_L_Count2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Roller set 1, with the same shared-latch pattern; the accepted combination is 2-8-1.
	/// </summary>
	private void detact_DoorB_R_SolvedOrNot(){
		if (roller_Left1.GetComponent<DragRigidbody>().pressing||roller_Middle1.GetComponent<DragRigidbody>().pressing||roller_Right1.GetComponent<DragRigidbody>().pressing){
			if (doorB_R_Count1==0){
				doorB_R_Count1+=1;
				if (doorB_R_Count1==1){
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("rollerSound"));
				}
			}
		}
		else{
			if (!roller_Left1.GetComponent<DragRigidbody>().pressing&&!roller_Middle1.GetComponent<DragRigidbody>().pressing&&!roller_Right1.GetComponent<DragRigidbody>().pressing){
				doorB_R_Count1 = 0;
			}
		}
		if (roller_Left1.GetComponent<RotateLikeLocker>().curValue == 2&&roller_Middle1.GetComponent<RotateLikeLocker>().curValue == 8&&roller_Right1.GetComponent<RotateLikeLocker>().curValue == 1&&doorB_R_Count1==0){
			doorB_R_Count1+=1;
			if (doorB_R_Count1==1){
				roller_Left1.GetComponent<Collider>().enabled=false;
				roller_Middle1.GetComponent<Collider>().enabled=false;
				roller_Right1.GetComponent<Collider>().enabled=false;
				Data.magicTable_DoorB_R_Solved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound"));
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (doorB_R_Count1>10){
					doorB_R_Count1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// door2A closes. 1.5 s later the camera returns to its first layer, 1.5 s after that door B's
	/// left panel opens, and bloomBlue_B lights 0.2 s later.
	/// </summary>
	private void action_DoorB_R_Solved(){
		if (Data.magicTable_DoorB_R_Solved&&doorB_R_Count2==0){
			doorB_R_Count2+=1;
			if (doorB_R_Count2==1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
				anim.Play("door2A_Close");
				StartCoroutine(waitSecondToMoveToDoorB_L(1.5f));
			}
			else{
				if (doorB_R_Count2>10){
					doorB_R_Count2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Roller set 2, with the same shared-latch pattern; the accepted combination is 1-7-8.
	/// </summary>
	private void detact_DoorC_R_SolvedOrNot(){
		if (roller_Left2.GetComponent<DragRigidbody>().pressing||roller_Middle2.GetComponent<DragRigidbody>().pressing||roller_Right2.GetComponent<DragRigidbody>().pressing){
			if (doorC_R_Count1==0){
				doorC_R_Count1+=1;
				if (doorC_R_Count1==1){
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("rollerSound"));
				}
			}
		}
		else{
			if (!roller_Left2.GetComponent<DragRigidbody>().pressing && !roller_Middle2.GetComponent<DragRigidbody>().pressing && !roller_Right2.GetComponent<DragRigidbody>().pressing){
				doorC_R_Count1 = 0;
			}
		}
		if (roller_Left2.GetComponent<RotateLikeLocker>().curValue == 1&&roller_Middle2.GetComponent<RotateLikeLocker>().curValue == 7&&roller_Right2.GetComponent<RotateLikeLocker>().curValue == 8&&doorC_R_Count1==0){
			doorC_R_Count1+=1;
			if (doorC_R_Count1==1){
				roller_Left2.GetComponent<Collider>().enabled=false;
				roller_Middle2.GetComponent<Collider>().enabled=false;
				roller_Right2.GetComponent<Collider>().enabled=false;
				Data.magicTable_DoorC_R_Solved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound"));
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (doorC_R_Count1>10){
					doorC_R_Count1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// door3A closes. After 1 s the camera returns to its first layer, after 1 s more door C's left
	/// panel opens, and bloomBlue_C lights 0.2 s later.
	/// </summary>
	private void action_DoorC_R_Solved(){
		if (Data.magicTable_DoorC_R_Solved&&doorC_R_Count2==0){
			doorC_R_Count2+=1;
			if (doorC_R_Count2==1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
				anim.Play("door3A_Close");
				StartCoroutine(waitSecondToMoveToDoorC_L(1f));
			}
			else{
				if (doorC_R_Count2>10){
					doorC_R_Count2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Same pattern for CloserPoint10 and the shark; the stage is solved when
	/// Data.shark_phonoHandlerTaken is set.
	/// </summary>
	private void detact_DoorC_L_SolvedOrNot(){
		if (smoothOrbitCam.hitObject!=null){
			if (smoothOrbitCam.hitObject.transform.name.Equals("CloserPoint10")){
				if (closerPoint10.GetComponent<SmoothOrbitViewchanger>().isEnd == true && isEndCount1==0){
					isEndCount1+=1;
					if (isEndCount1==1){
						shark.GetComponent<SharkBehavior>().activateCount = 0;
						shark.gameObject.SetActive(true);
						smoothOrbitCam.setCamera_AudioEnable(false);
						smoothOrbitCam.setActivate(false);
						smoothOrbit_smallRoom.setActivate(true);
						smoothOrbit_smallRoom.setCamera_AudioEnable(true);
						Data.screenFadeInWhite.gameObject.SetActive(true);
						Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);
						isEndCount2 = 0;
					}
					else{
						if (isEndCount1>10){
							isEndCount1 = 2; 
						}
					}
				}
				else if (!closerPoint10.GetComponent<SmoothOrbitViewchanger>().isEnd && isEndCount2==0){
					isEndCount2+=1;
					if (isEndCount2==1){
						isEndCount1 = 0;
					}
					else{
						if (isEndCount2>10){
							isEndCount2 = 2; 
						}
					}
				}
			}
		}
		if (Data.shark_phonoHandlerTaken&&doorC_L_Count1==0&&!closerPoint10.GetComponent<SmoothOrbitViewchanger>().isEnd){
			doorC_L_Count1+=1;
			if (doorC_L_Count1==1){
				Data.magicTable_DoorC_L_Solved = true;
				if (Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else{
				if (doorC_L_Count1>10){
					doorC_L_Count1 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Removes CloserPoint10 and returns the camera to its first layer. Door C's left panel closes
	/// after 1 s.
	/// </summary>
	private void action_DoorC_L_Solved(){
		if (Data.magicTable_DoorC_L_Solved==true&&doorC_L_Count2==0){
			doorC_L_Count2+=1;
			if (doorC_L_Count2==1){
				closerPoint10.SetActive(false);
				smoothOrbitCam.GetComponent<SmoothOrbitCam>().backToFirstLayer();
				StartCoroutine(waitSecondToCloseDoorC_L(1f));
			}
			else{
				if (doorC_L_Count2>10){
					doorC_L_Count2 = 2; 
				}
			}
		}
	}
	/// <summary>
	/// Each frame it snaps idle bottom pokers into their row, finds which poker is held, and places
	/// a released one. The table counts as solved when all six slots hold the right pokers.
	/// </summary>
	private void detact_TableSolvedOrNot(){
		checkPokersBottomList ();
		checkWhichPokerIsHolding ();
		checkPokersTriangleList ();
		if (trianglePokers[0]!=null&&trianglePokers[1]!=null&&trianglePokers[2]!=null&&trianglePokers[3]!=null&&trianglePokers[4]!=null&&trianglePokers[5]!=null){
			// Slots are compared by object name, expecting poker7, poker6, poker3, poker4, poker9
			// and poker1 in slots 0 to 5.
			if (trianglePokers[0].name.Equals(poker7.name)&&trianglePokers[1].name.Equals(poker6.name)&&trianglePokers[2].name.Equals(poker3.name)&&
				trianglePokers[3].name.Equals(poker4.name)&&trianglePokers[4].name.Equals(poker9.name)&&trianglePokers[5].name.Equals(poker1.name)&&TableSolvedCount1==0){
				// TableSolvedCount1 is reset in checkWhichPokerIsHolding whenever no poker is
				// pressed.
				TableSolvedCount1+=1;
				if (TableSolvedCount1==1){
					Data.magicTable_TableSolved = true;
					if (Data.curFileName.Equals(string.Empty)){
						SaveFilesSecurity.Save();
					}
					else if (!Data.curFileName.Equals(string.Empty)){
						SaveFilesSecurity.Save(Data.curFileName);
					}
				}
				else{
					if (TableSolvedCount1>10){
						TableSolvedCount1 = 2; 
					}
				}
			}
		}
	}
	/// <summary>
	/// Locks all the pokers, removes closerPoint11, and sends the camera to tableSolved_OtherView.
	/// door3A opens 1 s later.
	/// </summary>
	private void action_TableSolved(){
		if (Data.magicTable_TableSolved&&TableSolvedCount2==0){
			TableSolvedCount2+=1;
			if (TableSolvedCount2==1){
				poker1.GetComponent<Collider>().enabled = false;
				poker3.GetComponent<Collider>().enabled = false;
				poker4.GetComponent<Collider>().enabled = false;
				poker6.GetComponent<Collider>().enabled = false;
				poker7.GetComponent<Collider>().enabled = false;
				poker9.GetComponent<Collider>().enabled = false;
				closerPoint11.SetActive(false);
				smoothOrbitCam.moveToCloserPoint(tableSolved_OtherView);
				StartCoroutine(waitSecondToAnimateDoorC_R(1f));
			}
			else{
				if (TableSolvedCount2>10){
					TableSolvedCount2 = 2; 
				}
			}
		}
	}
	
	/// <summary>
	/// Coroutines with this guard test activate once, synchronously inside StartCoroutine, before
	/// waiting. If the camera is inactive at that moment, neither this step nor the later links of
	/// the chain run.
	/// </summary>
	private IEnumerator waitSecondToMoveToDoorA_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			smoothOrbitCam.moveToCloserPoint(doorA_R_Solved_OtherView);
			StartCoroutine(waitSecondToOpenDoorA_L(1.5f));
		}
	}
	/// <summary>
	/// Knob chain: camera to knobSolved_OtherView, then door2A opens 0.5 s later.
	/// </summary>
	private IEnumerator waitSecondToMoveToDoorB_R(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			smoothOrbitCam.moveToCloserPoint(knobSolved_OtherView);
			StartCoroutine (waitSecondToOpenDoorB_R (0.5f));
		}
	}
	private IEnumerator waitSecondToOpenDoorB_R(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim.Play("door2A_Open");
		}
	}
	/// <summary>
	/// Door B chain: back to the first layer, then door B's left panel opens 1.5 s later.
	/// </summary>
	private IEnumerator waitSecondToMoveToDoorB_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			smoothOrbitCam.backToFirstLayer ();
			StartCoroutine(waitSecondToOpenDoorB_L(1.5f));
		}
	}
	/// <summary>
	/// Opens door A's left panel with a sound; bloomBlue_A lights 0.2 s later.
	/// </summary>
	private IEnumerator waitSecondToOpenDoorA_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim_doorA_L.Play("doorA_L_Open");
			StartCoroutine(waitSecondToOpenBloomBlueA(0.2f));
		}
	}
	private IEnumerator waitSecondToOpenBloomBlueA(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			bloomBlue_A.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Closes door A's left panel; the glow goes off 0.3 s later.
	/// </summary>
	private IEnumerator waitSecondToCloseDoorA_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim_doorA_L.Play("doorA_L_Close");
			StartCoroutine (waitSecondToCloseBloomBlueA (0.3f));
		}
	}
	private IEnumerator waitSecondToCloseBloomBlueA(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			bloomBlue_A.gameObject.SetActive(false);
		}
	}
	private IEnumerator waitSecondToOpenDoorB_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim_doorB_L.Play("doorB_L_Open");
			StartCoroutine(waitSecondToOpenBloomBlueB(0.2f));
		}
	}
	private IEnumerator waitSecondToOpenBloomBlueB(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			bloomBlue_B.gameObject.SetActive(true);
		}
	}
	private IEnumerator waitSecondToCloseDoorB_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim_doorB_L.Play("doorB_L_Close");
			StartCoroutine (waitSecondToCloseBloomBlueB (0.3f));
		}
	}
	private IEnumerator waitSecondToCloseBloomBlueB(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			bloomBlue_B.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Started from action_TableSolved; door3A opens 1 s after the camera leaves for
	/// tableSolved_OtherView.
	/// </summary>
	private IEnumerator waitSecondToAnimateDoorC_R(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim.Play("door3A_Open");
		}
	}
	/// <summary>
	/// Door C chain: back to the first layer, then door C's left panel opens 1 s later.
	/// </summary>
	private IEnumerator waitSecondToMoveToDoorC_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			smoothOrbitCam.backToFirstLayer ();
			StartCoroutine(waitSecondToOpenDoorC_L(1f));
		}
	}
	private IEnumerator waitSecondToOpenDoorC_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim_doorC_L.Play("doorC_L_Open");
			StartCoroutine(waitSecondToOpenBloomBlueC(0.2f));
		}
	}
	private IEnumerator waitSecondToOpenBloomBlueC(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			bloomBlue_C.gameObject.SetActive(true);
		}
	}
	private IEnumerator waitSecondToCloseDoorC_L(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim_doorC_L.Play("doorC_L_Close");
			StartCoroutine (waitSecondToCloseBloomBlueC (0.3f));
		}
	}
	private IEnumerator waitSecondToCloseBloomBlueC(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			bloomBlue_C.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// First link of the starter chain; the next link closes the cover 1.5 s later.
	/// </summary>
	private IEnumerator waitSecondToAnimateStarterOpen(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalDoorOpen"));
			anim_Cover19.Play("Cover19_Open");
			StartCoroutine(waitSecondToAnimateStarterClose(1.5f));
		}
	}
	private IEnumerator waitSecondToAnimateStarterClose(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalDoorClose"));
			anim_Cover19.Play("Cover19_Close");
			StartCoroutine (waitSecondToMoveToStarterFoundOtherView(1f));
		}
	}
	/// <summary>
	/// Moves the camera to starterFound_OtherView; door1A opens 1 s later.
	/// </summary>
	private IEnumerator waitSecondToMoveToStarterFoundOtherView(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			smoothOrbitCam.moveToCloserPoint(starterFound_OtherView);
			StartCoroutine(waitSecondToOpenDoorA1(1f));
		}
	}
	private IEnumerator waitSecondToOpenDoorA1(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim.Play("door1A_Open");
		}
	}
	/// <summary>
	/// upperCover plays on this object's Animation. Cover19 then opens and, unlike in the starter
	/// chain, stays open.
	/// </summary>
	private IEnumerator waitSecondToAnimateTableOpen(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("magicTableOpen"));
			anim.Play("upperCover");
			StartCoroutine(waitSecondToAnimateStarterOpenNoClose(1.5f));
		}
	}
	private IEnumerator waitSecondToAnimateStarterOpenNoClose(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("metalDoorOpen"));
			anim_Cover19.Play("Cover19_Open");
		}
	}

	/// <summary>
	/// Has no activate guard, unlike the other chains, so the drawer opens 1 s after
	/// action_phonoSwitchOn whatever the camera state.
	/// </summary>
	private IEnumerator waitSecondToParentDrawerToKnob(float second){
		yield return new WaitForSeconds(second);
		drawerKnob.parent = drawer;
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("plasticDrawer"));
		anim_drawer.Play("drawer_Open");
	}
	/// <summary>
	/// The drawer closes 4 s after the key is taken. 0.5 s later the knob is reparented to this
	/// object before knob_In plays on this object's Animation.
	/// </summary>
	private IEnumerator waitSecondToCloseDrawer(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("plasticDrawer"));
			anim_drawer.Play("drawer_Close");
			StartCoroutine(waitSecondToUnParentDrawerToKnob(0.5f));
		}
	}
	private IEnumerator waitSecondToUnParentDrawerToKnob(float second){
		if (activate){
			yield return new WaitForSeconds(second);
			drawerKnob.parent = transform;
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodSpin2"));
			anim.Play("knob_In");
		}
	}
	
	/// <summary>
	/// Snaps each bottom-row poker that is not being dragged to the slot matching its list index.
	/// Example: with pokers [a, b, c] left, a goes to position0, b to position1 and c to position2;
	/// after a moves into the triangle, b snaps to position0 and c to position1 on the next call.
	/// The loop spans six positions but does nothing past the list's length.
	/// </summary>
	private void checkPokersBottomList(){
		for (int i=0; i<pokersListPositions.Count; i++){
			if (i<pokersListAtBottom.Count){
				tempPoker = (Transform) pokersListAtBottom[i];
				if (!tempPoker.GetComponent<TouchDrag_Rigidbody>().pressing){
					tempVector3 = (Vector3) pokersListPositions[i];
					tempPoker.localPosition = tempVector3;
				}
			}
		}
	}
	/// <summary>
	/// onePokerIsPressing is true while any poker is pressed; when none is pressed,
	/// TableSolvedCount1 is also re-armed.
	/// </summary>
	private void checkWhichPokerIsHolding(){
		if (!poker1.GetComponent<TouchDrag_Rigidbody>().pressing
		    && !poker3.GetComponent<TouchDrag_Rigidbody>().pressing
		    && !poker4.GetComponent<TouchDrag_Rigidbody>().pressing
		    && !poker6.GetComponent<TouchDrag_Rigidbody>().pressing
		    && !poker7.GetComponent<TouchDrag_Rigidbody>().pressing
		    && !poker9.GetComponent<TouchDrag_Rigidbody>().pressing){
			onePokerIsPressing = false;
			TableSolvedCount1 = 0;
		}
		else {
			onePokerIsPressing = true;
		}
		
		// If several pokers report pressing, the first in the order poker1, 3, 4, 6, 7, 9 is
		// taken. When none is pressed, holdingPoker keeps its last value for the drop handler.
		if (poker1.GetComponent<TouchDrag_Rigidbody>().pressing){
			holdingPoker = poker1;
		}
		else if (poker3.GetComponent<TouchDrag_Rigidbody>().pressing){
			holdingPoker = poker3;
		}
		else if (poker4.GetComponent<TouchDrag_Rigidbody>().pressing){
			holdingPoker = poker4;
		}
		else if (poker6.GetComponent<TouchDrag_Rigidbody>().pressing){
			holdingPoker = poker6;
		}
		else if (poker7.GetComponent<TouchDrag_Rigidbody>().pressing){
			holdingPoker = poker7;
		}
		else if (poker9.GetComponent<TouchDrag_Rigidbody>().pressing){
			holdingPoker = poker9;
		}
	}
	private void checkPokersTriangleList(){
		// Handles a drop once, only when a poker was held, nothing is pressed now, and that
		// poker's TouchDrag_Rigidbody reports releasing. holdingPoker is cleared afterwards, so
		// each release is processed a single time.
		if (holdingPoker!=null){
			curMousePositionWhenRelease = holdingPoker.GetComponent<TouchDrag_Rigidbody>().curMousePositionWhenRelease;
			curMouseReleasing = holdingPoker.GetComponent<TouchDrag_Rigidbody>().releasing;
			
			if (holdingPoker != null && onePokerIsPressing == false && curMouseReleasing == true){
				// Box test per slot, strict on both sides. Example for slot 0 at x -0.093, z
				// 0.4739: a release at x -0.05, z 0.5 lies inside x (-0.178, -0.008) and z
				// (0.3424, 0.6054), so pokerInCorrectPosition0 becomes true and tempInteger
				// becomes 0.
				if (curMousePositionWhenRelease.x > trianglePosition [0].x - rangeX && curMousePositionWhenRelease.x < trianglePosition [0].x + rangeX &&    curMousePositionWhenRelease.z > trianglePosition [0].z - rangeZ && curMousePositionWhenRelease.z < trianglePosition [0].z + rangeZ){
					pokerInCorrectPosition0 = true;
					tempInteger = 0;
				}
				else if (curMousePositionWhenRelease.x < trianglePosition [0].x - rangeX || curMousePositionWhenRelease.x > trianglePosition [0].x + rangeX ||    curMousePositionWhenRelease.z < trianglePosition [0].z - rangeZ || curMousePositionWhenRelease.z > trianglePosition [0].z + rangeZ){
					pokerInCorrectPosition0 = false;
				}
				if (curMousePositionWhenRelease.x > trianglePosition [1].x - rangeX && curMousePositionWhenRelease.x < trianglePosition [1].x + rangeX &&    curMousePositionWhenRelease.z > trianglePosition [1].z - rangeZ && curMousePositionWhenRelease.z < trianglePosition [1].z + rangeZ){
					pokerInCorrectPosition1 = true;
					tempInteger = 1;
				}
				else if (curMousePositionWhenRelease.x < trianglePosition [1].x - rangeX || curMousePositionWhenRelease.x > trianglePosition [1].x + rangeX ||    curMousePositionWhenRelease.z < trianglePosition [1].z - rangeZ || curMousePositionWhenRelease.z > trianglePosition [1].z + rangeZ){
					pokerInCorrectPosition1 = false;
				}
				if (curMousePositionWhenRelease.x > trianglePosition [2].x - rangeX && curMousePositionWhenRelease.x < trianglePosition [2].x + rangeX &&    curMousePositionWhenRelease.z > trianglePosition [2].z - rangeZ && curMousePositionWhenRelease.z < trianglePosition [2].z + rangeZ){
					pokerInCorrectPosition2 = true;
					tempInteger = 2;
				}
				else if (curMousePositionWhenRelease.x < trianglePosition [2].x - rangeX || curMousePositionWhenRelease.x > trianglePosition [2].x + rangeX ||    curMousePositionWhenRelease.z < trianglePosition [2].z - rangeZ || curMousePositionWhenRelease.z > trianglePosition [2].z + rangeZ){
					pokerInCorrectPosition2 = false;
				}
				if (curMousePositionWhenRelease.x > trianglePosition [3].x - rangeX && curMousePositionWhenRelease.x < trianglePosition [3].x + rangeX &&    curMousePositionWhenRelease.z > trianglePosition [3].z - rangeZ && curMousePositionWhenRelease.z < trianglePosition [3].z + rangeZ){
					pokerInCorrectPosition3 = true;
					tempInteger = 3;
				}
				else if (curMousePositionWhenRelease.x < trianglePosition [3].x - rangeX || curMousePositionWhenRelease.x > trianglePosition [3].x + rangeX ||    curMousePositionWhenRelease.z < trianglePosition [3].z - rangeZ || curMousePositionWhenRelease.z > trianglePosition [3].z + rangeZ){
					pokerInCorrectPosition3 = false;
				}
				if (curMousePositionWhenRelease.x > trianglePosition [4].x - rangeX && curMousePositionWhenRelease.x < trianglePosition [4].x + rangeX &&    curMousePositionWhenRelease.z > trianglePosition [4].z - rangeZ && curMousePositionWhenRelease.z < trianglePosition [4].z + rangeZ){
					pokerInCorrectPosition4 = true;
					tempInteger = 4;
				}
				else if (curMousePositionWhenRelease.x < trianglePosition [4].x - rangeX || curMousePositionWhenRelease.x > trianglePosition [4].x + rangeX ||    curMousePositionWhenRelease.z < trianglePosition [4].z - rangeZ || curMousePositionWhenRelease.z > trianglePosition [4].z + rangeZ){
					pokerInCorrectPosition4 = false;
				}
				if (curMousePositionWhenRelease.x > trianglePosition [5].x - rangeX && curMousePositionWhenRelease.x < trianglePosition [5].x + rangeX &&    curMousePositionWhenRelease.z > trianglePosition [5].z - rangeZ && curMousePositionWhenRelease.z < trianglePosition [5].z + rangeZ){
					pokerInCorrectPosition5 = true;
					tempInteger = 5;
				}
				else if (curMousePositionWhenRelease.x < trianglePosition [5].x - rangeX || curMousePositionWhenRelease.x > trianglePosition [5].x + rangeX ||    curMousePositionWhenRelease.z < trianglePosition [5].z - rangeZ || curMousePositionWhenRelease.z > trianglePosition [5].z + rangeZ){
					pokerInCorrectPosition5 = false;
				}
				// On a hit, the poker is first taken out of any slot it held. It is placed only if
				// the target slot is empty: it then leaves the bottom list, snaps to the slot and
				// is recorded there.
				if (pokerInCorrectPosition0 || pokerInCorrectPosition1 || pokerInCorrectPosition2 ||
				    pokerInCorrectPosition3 || pokerInCorrectPosition4 || pokerInCorrectPosition5){
					for (int j = 0; j < trianglePokers.Length; j ++){
						if (trianglePokers [j] != null && holdingPoker.name.Equals(trianglePokers [j].name)){
							trianglePokers[j] = null;
						}
					}
					if (trianglePokers [tempInteger] == null){
						pokersListAtBottom.Remove (holdingPoker);
						holdingPoker.localPosition = trianglePosition[tempInteger];
						trianglePokers[tempInteger] = holdingPoker;
					}
				}
				else if (!pokerInCorrectPosition0 && !pokerInCorrectPosition1 && !pokerInCorrectPosition2 &&    !pokerInCorrectPosition3 && !pokerInCorrectPosition4 && !pokerInCorrectPosition5){
					for (int j = 0; j < trianglePokers.Length; j ++){
						if (trianglePokers [j] != null && holdingPoker.name.Equals(trianglePokers [j].name)){
							trianglePokers[j] = null;
							pokersListAtBottom.Add (holdingPoker);
						}
					}
				}
				holdingPoker = null;
			}
		}
	}
}
