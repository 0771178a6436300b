/*
 * Runs a staged box puzzle: placing a treasure, turning a top disc through a sequence of values,
 * setting four pairs of rollers that each unlock a door, and finally taking a gear. Each stage is
 * unlocked only once the one before it is solved. Awake caches the parts under the "group1" child.
 * Start replays saved progress from the shared Data flags without sounds or camera moves. Update,
 * while the orbit camera is active, runs either a detect step or an action step for each stage
 * every frame. Detect steps set the stage's Data flag and save, then the action step plays the
 * solved sequence once through chained timed coroutines.
 */
using UnityEngine;
using System.Collections;

public class StarBoxBehavior : MonoBehaviour {

	private Animation anim;
	/// <summary>
	/// Animation components of the four door children; each door opens when the stage before it is
	/// solved and closes when its own rollers are solved.
	/// </summary>
	private Animation anim_nDoorA, anim_nDoorB, anim_nDoorC, anim_nDoorD; 

	/// <summary>
	/// Copied from smoothOrbitCam.isActivate() at the start of every Update; the coroutines read it
	/// only once, when they start, before their wait.
	/// </summary>
	private bool activate;
	public SmoothOrbitCam smoothOrbitCam;

	public GameObject CloserPoints_starBox;
	/// <summary>
	/// Closer points 1 to 6 pair with the treasure, the four roller pairs and the gear, in that
	/// order; check_CloserPoint_ColliderEnabledOrNot keys each part's collider off its closer
	/// point's collider.
	/// </summary>
	public GameObject closerPoint1, closerPoint2, closerPoint3, closerPoint4, closerPoint5, closerPoint6;
	public GameObject treasureFound_OtherView;
	public GameObject topDiscSolved_OtherView; 
	public GameObject doorASolved_OtherView;
	public GameObject doorBSolved_OtherView;
	public GameObject doorCSolved_OtherView;
	public GameObject doorDSolved_OtherView;
	private Transform upper;
	private Transform top_disc;
	private Transform ball1, ball2, ball3, ball4, ball5; 
	private Transform treasure;
	private Transform roller1_upper, roller1_bottom;
	private Transform roller2_upper, roller2_bottom;
	private Transform roller3_upper, roller3_bottom;
	private Transform roller4_upper, roller4_bottom;
	private Transform gear_Center;

	/// <summary>
	/// In each pair, Counter1 latches the detect step and Counter2 latches the action step. A latch
	/// goes to 1 on the first matching frame and stays there, so the guarded block runs once.
	/// </summary>
	private int treasureFoundCounter1, treasureFoundCounter2;

	private int topDiscSolvedCounter1, topDiscSolvedCounter2;

	private int doorACount1, doorACount2;

	private int doorBCount1, doorBCount2;

	private int doorCCount1, doorCCount2;

	private int doorDCount1, doorDCount2;

	private int gearCenterCounter1, gearCenterCounter2;

	/// <summary>
	/// One-shot latch for checkIf_StarBox_IsReady, so the roller values are pushed only on the
	/// first frame the camera systems report ready.
	/// </summary>
	private int CameraSystemReadyCounter;

	/// <summary>
	/// The first six are set by the matching set* methods when Start restores a solved stage, so
	/// Update's else-if branch does not replay that stage's action sequence.
	/// </summary>
	private bool _setTreasureFound, _setTopDiscSolved, _setDoorASolved, _setDoorBSolved, _setDoorCSolved, _setDoorDSolved, _setGearCenterFound;

	/// <summary>
	/// counter1 and counter2 are alternating latches for accepting disc answers: each accepts one
	/// step and then re-arms the other. counter2 starts at 2 so only counter1's block can accept
	/// the first answer.
	/// </summary>
	private int counter1;
	private int [] topDiscAns = {1, 10, 7, 13, 4, 1}; // each item = top_disc.curValue
	/// <summary>
	/// Index into topDiscAns of the next value the disc must show; reaching 6 solves the disc. A
	/// mistake resets it to 1.
	/// </summary>
	private int topDiscAnsCounter;
	/// <summary>
	/// Becomes true when the disc first shows 10, which turns on the mistake check; it is cleared
	/// again when a mistake is found.
	/// </summary>
	private bool startTopDiscGame;
	/// <summary>
	/// Maps an answer step index to the ball that flips when that step is accepted: 0 and 5 to
	/// ball1, 1 to ball3, 2 to ball4, 3 to ball2 and 4 to ball5.
	/// </summary>
	private System.Collections.Hashtable Balls = new System.Collections.Hashtable();
	private int counter2 = 2;
	/// <summary>
	/// Per-step flags marking answers already passed, used only by the mistake check; index 0 is
	/// never set.
	/// </summary>
	private bool[] balls = new bool[6];

	/// <summary>
	/// clickedNull and clickedNotNull form an edge detector: the first is armed when a roller
	/// closer point is clicked and fires once when the clicked point becomes null.
	/// </summary>
	private int clickedNull;
	private int clickedNotNull;

	// Delegate to our AudioSource component
	[HideInInspector]
	public AudioSource _audio;
	
	// Use this for initialization
	void Awake () {
		_audio = GetComponent<AudioSource> ();
		anim = GetComponent<Animation> ();
		// Only the direct child named "group1" is searched. The parts found under it start
		// non-interactive (colliders off, treasure hidden, disc fully frozen) until their stage is
		// reached.
		foreach (Transform child in transform) {
			switch(child.name)
			{
			case "group1":
				upper = child;
				foreach (Transform child2 in upper) {
					if(child2.name.Equals("gear_Center")){
						gear_Center = child2;
						gear_Center.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("treasure")){
						treasure = child2;
						treasure.GetComponent<MeshRenderer>().enabled = false;
					}
					if(child2.name.Equals("top_disc")){
						top_disc = child2;
						top_disc.GetComponent<Collider>().enabled = false;
						top_disc.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					}
					if(child2.name.Equals("roller1_upper")){
						roller1_upper = child2;
						roller1_upper.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("roller1_bottom")){
						roller1_bottom = child2;
						roller1_bottom.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("roller2_upper")){
						roller2_upper = child2;
						roller2_upper.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("roller2_bottom")){
						roller2_bottom = child2;
						roller2_bottom.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("roller3_upper")){
						roller3_upper = child2;
						roller3_upper.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("roller3_bottom")){
						roller3_bottom = child2;
						roller3_bottom.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("roller4_upper")){
						roller4_upper = child2;
						roller4_upper.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("roller4_bottom")){
						roller4_bottom = child2;
						roller4_bottom.GetComponent<Collider>().enabled = false;
					}
					if(child2.name.Equals("Balls")){
						foreach(Transform child3 in child2){
							if(child3.name.Equals("ball1")){
								ball1 = child3;
								// ball1 is registered under both the first and the last step.
								// Hashtable.Add throws on a duplicate key, so each ball name must
								// appear only once under "Balls".
								Balls.Add(0, ball1); Balls.Add(5, ball1);
							}
							if(child3.name.Equals("ball2")){
								ball2 = child3;
								Balls.Add(3, ball2); 
							}
							if(child3.name.Equals("ball3")){
								ball3 = child3;
								Balls.Add(1, ball3); 
							}
							if(child3.name.Equals("ball4")){
								ball4 = child3;
								Balls.Add(2, ball4); 
							}
							if(child3.name.Equals("ball5")){
								ball5 = child3;
								Balls.Add(4, ball5); 
							}
						}
					}
					if(child2.name.Equals("nDoorA")){
						anim_nDoorA = child2.GetComponent<Animation>();
					}
					if(child2.name.Equals("nDoorB")){
						anim_nDoorB = child2.GetComponent<Animation>();
					}
					if(child2.name.Equals("nDoorC")){
						anim_nDoorC = child2.GetComponent<Animation>();
					}
					if(child2.name.Equals("nDoorD")){
						anim_nDoorD = child2.GetComponent<Animation>();
					}
				}
				break;
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Registers the gear under its object name. This needs Awake to have found "gear_Center";
		// if it did not, the null reference throws here.
		Data.removeableObjects.Add(gear_Center.transform.name, gear_Center);

		// Restores solved stages in puzzle order, so later ones override earlier visuals: for
		// example, setTopDiscSolved opens door A and setDoorASolved then closes it.
		setTreasureFound (Data.starBox_treasureFound);
		setTopDiscSolved (Data.starBox_topDiscSolved);
		setDoorASolved (Data.starBox_doorASolved);
		setDoorBSolved (Data.starBox_doorBSolved);
		setDoorCSolved (Data.starBox_doorCSolved);
		setDoorDSolved (Data.starBox_doorDSolved);
		setGearHasBeenTaken (Data.starBox_gearCenterHasBeenTaken);
		setPocketWatchSolved (Data.pocketWatch_rollerSolved);
	}

	void Update () {
		activate = smoothOrbitCam.isActivate();
		// Runs even while the camera is inactive, so the rollers get their starting values as soon
		// as the camera systems are ready.
		checkIf_StarBox_IsReady ();

		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {

			check_CloserPoint_ColliderEnabledOrNot ();

			// Every stage follows the same shape. While its Data flag is false and the previous
			// stage is solved, the detect method watches the part. Once the flag is true, the
			// action method runs, unless Start already restored the stage.
			if (!Data.starBox_treasureFound && Data.pocketWatch_treasureHasBeenTaken) {
				detact_TreasureFoundOrNot ();
			} else if (Data.starBox_treasureFound && Data.pocketWatch_treasureHasBeenTaken && !_setTreasureFound) {
				action_TreasureFound ();
			}

			if (!Data.starBox_topDiscSolved && Data.starBox_treasureFound) {
				detact_TopDiscSolvedOrNot ();
			} else if (Data.starBox_topDiscSolved && Data.starBox_treasureFound && !_setTopDiscSolved) {
				action_TopDiscSolved ();
			}

			if (!Data.starBox_doorASolved && Data.starBox_topDiscSolved) {
				detact_DoorASolvedOrNot ();
			} else if (Data.starBox_doorASolved && Data.starBox_topDiscSolved && !_setDoorASolved) {
				action_DoorASolved ();
			}
							
			if (!Data.starBox_doorBSolved && Data.starBox_doorASolved) {
				detact_DoorBSolvedOrNot ();
			} else if (Data.starBox_doorBSolved && Data.starBox_doorASolved && !_setDoorBSolved) {
				action_DoorBSolved ();
			}

			if (!Data.starBox_doorCSolved && Data.starBox_doorBSolved) {
				detact_DoorCSolvedOrNot ();
			} else if (Data.starBox_doorCSolved && Data.starBox_doorBSolved && !_setDoorCSolved) {
				action_DoorCSolved ();
			}

			if (!Data.starBox_doorDSolved && Data.starBox_doorCSolved) {
				detact_DoorDSolvedOrNot ();
			} else if (Data.starBox_doorDSolved && Data.starBox_doorCSolved && !_setDoorDSolved) {
				action_DoorDSolved ();
			}

			if (!Data.starBox_gearCenterHasBeenTaken && Data.starBox_doorDSolved) {
				detact_GearCenterHasBeenTakenOrNot ();
			} else if (Data.starBox_gearCenterHasBeenTaken && Data.starBox_doorDSolved && !_setGearCenterFound) {
				action_GearCenterHasBeenTaken ();
			}

			// to make sure a few things
			if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0) {
				clickedNull++;
				if(clickedNull == 1){
					// All eight rollers are reached here, so all roller fields must have been
					// found in Awake.
					roller1_upper.GetComponent<DragRigidbody>().stopDragging();
					roller1_bottom.GetComponent<DragRigidbody>().stopDragging();
					roller2_upper.GetComponent<DragRigidbody>().stopDragging();
					roller2_bottom.GetComponent<DragRigidbody>().stopDragging();
					roller3_upper.GetComponent<DragRigidbody>().stopDragging();
					roller3_bottom.GetComponent<DragRigidbody>().stopDragging();
					roller4_upper.GetComponent<DragRigidbody>().stopDragging();
					roller4_bottom.GetComponent<DragRigidbody>().stopDragging();
					clickedNotNull = 0;
				} else if(clickedNull > 10){
					clickedNull = 2;
				}
			} else if(smoothOrbitCam.clickedTargetCloserPoint != null){
				// These are the four closer points paired with the roller doors; clicking any of
				// them re-arms the stop-dragging step.
				if(smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2")
				   || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3")
				   || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint4")
				   || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint5")
				   ){
					if(clickedNotNull == 0){
						clickedNotNull++;
						if(clickedNotNull == 1){
							clickedNull = 0;
						} else if(clickedNotNull > 10){
							clickedNotNull = 2;
						}
					}
				}
					
			}
		}
	}

	/// <summary>
	/// Load-time form of action_TreasureFound. It makes the disc usable and frees its Z rotation at
	/// once, instead of after the timed ball flips.
	/// </summary>
	void setTreasureFound(bool treasureFound){
		if(treasureFound){
			closerPoint1.SetActive(false);
			treasure.GetComponent<MeshRenderer>().enabled = true;
			treasure.GetComponent<Collider>().enabled = false;
			// Reparenting makes the placed treasure turn together with the disc.
			treasure.parent = top_disc;
			top_disc.GetComponent<Collider>().enabled = true;
			// Position and the X and Y rotations stay frozen, so the disc can only spin about its
			// Z axis.
			top_disc.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition 
				| RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			
			_setTreasureFound = true;
		}
	}

	/// <summary>
	/// Load-time form of the top-disc solve. It leaves the balls flipped and door A open without
	/// sounds or camera moves.
	/// </summary>
	void setTopDiscSolved(bool topDiscSolved){
		if(topDiscSolved){
			top_disc.GetComponent<Collider>().enabled = false;
			ball1.GetComponent<Animation>().Play("ball1_flip");
			ball2.GetComponent<Animation>().Play("ball2_flip");
			ball3.GetComponent<Animation>().Play("ball3_flip");
			ball4.GetComponent<Animation>().Play("ball4_flip");
			ball5.GetComponent<Animation>().Play("ball5_flip");
			anim_nDoorA.Play("nDoorA_Open");
			_setTopDiscSolved = true;
		}
	}
	
	/// <summary>
	/// Load-time door transition: closes this door, opens the next and keeps its rollers
	/// unclickable. Doors B to D follow the same pattern.
	/// </summary>
	void setDoorASolved(bool doorASolved){
		if(doorASolved){
			anim_nDoorA.Play("nDoorA_Close");
			anim_nDoorB.Play("nDoorB_Open");
			roller1_upper.GetComponent<Collider>().enabled = false;
			roller1_bottom.GetComponent<Collider>().enabled = false;
			_setDoorASolved = true;
		}
	}
	
	void setDoorBSolved(bool doorBSolved){
		if(doorBSolved){
			anim_nDoorB.Play("nDoorB_Close");
			anim_nDoorC.Play("nDoorC_Open");
			roller2_upper.GetComponent<Collider>().enabled = false;
			roller2_bottom.GetComponent<Collider>().enabled = false;
			_setDoorBSolved = true;
		}
	}

	void setDoorCSolved(bool doorCSolved){
		if(doorCSolved){
			anim_nDoorC.Play("nDoorC_Close");
			anim_nDoorD.Play("nDoorD_Open");
			roller3_upper.GetComponent<Collider>().enabled = false;
			roller3_bottom.GetComponent<Collider>().enabled = false;
			_setDoorCSolved = true;
		}
	}

	/// <summary>
	/// The last door has no next door. Instead, the gear becomes clickable and plays its
	/// "gearComesOut" animation.
	/// </summary>
	void setDoorDSolved(bool doorDSolved){
		if(doorDSolved){
			anim_nDoorD.Play("nDoorD_Close");
			roller4_upper.GetComponent<Collider>().enabled = false;
			roller4_bottom.GetComponent<Collider>().enabled = false;
			gear_Center.GetComponent<Collider>().enabled = true;
			gear_Center.GetComponent<Animation>().Play("gearComesOut");
			_setDoorDSolved = true;
		}
	}

	/// <summary>
	/// Hides the gear and blocks its closer point, the same end state that
	/// action_GearCenterHasBeenTaken produces.
	/// </summary>
	void setGearHasBeenTaken(bool gearFound){
		if(gearFound){
			gear_Center.GetComponent<Collider>().enabled = false;
			gear_Center.GetComponent<MeshRenderer>().enabled = false;
			closerPoint6.GetComponent<Collider>().enabled = false;
		}
	}
	
	void setPocketWatchSolved(bool pocketWatchSolved){
		if (pocketWatchSolved) {
			CloserPoints_starBox.SetActive(false);
			// Puts the upper group straight into a 180-degree Z rotation instead of playing
			// "upperGroup_Open" as action_pocketWatchSolved does.
			upper.localEulerAngles = new Vector3(0f, 0f, 180f);
		}
	}

	void checkIf_StarBox_IsReady(){
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;
			if(CameraSystemReadyCounter == 1){
				// Each roller's RotateLikeLocker receives its own object name, with 3 for every
				// upper roller and 5 for every bottom roller.
				roller1_upper.GetComponent<RotateLikeLocker>().setValue(roller1_upper.transform.name, 3);
				roller1_bottom.GetComponent<RotateLikeLocker>().setValue(roller1_bottom.transform.name, 5);
				roller2_upper.GetComponent<RotateLikeLocker>().setValue(roller2_upper.transform.name, 3);
				roller2_bottom.GetComponent<RotateLikeLocker>().setValue(roller2_bottom.transform.name, 5);
				roller3_upper.GetComponent<RotateLikeLocker>().setValue(roller3_upper.transform.name, 3);
				roller3_bottom.GetComponent<RotateLikeLocker>().setValue(roller3_bottom.transform.name, 5);
				roller4_upper.GetComponent<RotateLikeLocker>().setValue(roller4_upper.transform.name, 3);
				roller4_bottom.GetComponent<RotateLikeLocker>().setValue(roller4_bottom.transform.name, 5);
			} else if(CameraSystemReadyCounter > 10){
				CameraSystemReadyCounter = 2;
			}
		}
	}

	/// <summary>
	/// Each unsolved part's collider is set to the opposite of its closer point's collider, so at
	/// any moment only one of the pair can be hit. A part is no longer controlled once its stage is
	/// solved.
	/// </summary>
	void check_CloserPoint_ColliderEnabledOrNot(){

		// An unassigned closer point leaves its part's collider untouched.
		if (closerPoint1 != null && !Data.starBox_treasureFound) {
			treasure.GetComponent<Collider> ().enabled = !closerPoint1.GetComponent<Collider> ().enabled;
		}
		
		if (closerPoint2 != null && !Data.starBox_doorASolved) {
			roller1_upper.GetComponent<Collider>().enabled = roller1_bottom.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
		}

		if (closerPoint3 != null && !Data.starBox_doorBSolved) {
			roller2_upper.GetComponent<Collider>().enabled = roller2_bottom.GetComponent<Collider>().enabled = !closerPoint3.GetComponent<Collider>().enabled;
		}

		if (closerPoint4 != null && !Data.starBox_doorCSolved) {
			roller3_upper.GetComponent<Collider>().enabled = roller3_bottom.GetComponent<Collider>().enabled = !closerPoint4.GetComponent<Collider>().enabled;
		}

		if (closerPoint5 != null && !Data.starBox_doorDSolved) {
			roller4_upper.GetComponent<Collider>().enabled = roller4_bottom.GetComponent<Collider>().enabled = !closerPoint5.GetComponent<Collider>().enabled;
		}

		if (closerPoint6 != null && !Data.starBox_gearCenterHasBeenTaken) {
			gear_Center.GetComponent<Collider>().enabled = !closerPoint6.GetComponent<Collider>().enabled;
		}
	}

	/// <summary>
	/// Fires when the treasure reports a hit. It sets the flag, plays a sound and saves; the
	/// visuals are left to action_TreasureFound on a later frame.
	/// </summary>
	void detact_TreasureFoundOrNot(){
		if (treasure.GetComponent<CheckWasHit>().targetWasHit && treasureFoundCounter1 == 0) {
			treasureFoundCounter1++;
			if(treasureFoundCounter1 == 1){
				Data.starBox_treasureFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound("glassImpact"));
				// An empty current file name saves with Save(); any other name saves to that file.
				// Every detect step repeats this choice.
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				} else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if(treasureFoundCounter1 > 10){
				treasureFoundCounter1 = 2;
			}
		}
	}

	void action_TreasureFound(){
		if (Data.starBox_treasureFound && treasureFoundCounter2 == 0) {
			treasureFoundCounter2++;
			if(treasureFoundCounter2 == 1){
				closerPoint1.SetActive(false);
				treasure.GetComponent<MeshRenderer>().enabled = true;
				treasure.GetComponent<Collider>().enabled = false;
				treasure.parent = top_disc;
				// Timing after a hit: the camera moves at once. At 1.5 s all balls flip. At about
				// 3 s the disc collider turns on, the balls flip back and the disc's Z rotation is
				// freed.
				StartCoroutine(waitSecondToColliderEnabled(3f));
				smoothOrbitCam.moveToCloserPoint(treasureFound_OtherView);
				StartCoroutine(waitSecondToFlip(1.5f));
			} else if(treasureFoundCounter2 > 10){
				treasureFoundCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Accepts disc values in the order 1, 10, 7, 13, 4, 1. Each accepted step after the first
	/// flips a ball; for example, showing 10 at step 1 flips ball3. A wrong value resets the count
	/// to step 1. At step 6 the disc is solved once it is released.
	/// </summary>
	void detact_TopDiscSolvedOrNot(){
		
		if (topDiscAnsCounter < 6) {
			// Only one latch is armed at a time, so a value that stays on the dial is accepted
			// once, not on every frame.
			if (topDiscAnsCounter < 6 && topDiscAns [topDiscAnsCounter].Equals (top_disc.GetComponent<RotateLikeLocker> ().curValue) && counter1 == 0) {
				counter1++;
				if (counter1 == 1) {

					// The first step (value 1) is accepted silently and flips no ball.
					foreach(DictionaryEntry de in Balls){
						if((int)de.Key == topDiscAnsCounter){
							Transform ball = (Transform)de.Value;
							if(topDiscAnsCounter != 0){
								_audio.volume = 0.5f;
								_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
								ball.GetComponent<Animation> ().Play (ball.name + "_flip");
							}
						}
					}

					topDiscAnsCounter++;
					counter2 = 0;
				} else if (counter1 > 10) {
					counter1 = 2;
				}
			} 
			
			// No two consecutive answers are equal, so this block cannot also accept on the same
			// frame that counter1's block just advanced the index.
			if (topDiscAnsCounter < 6 && topDiscAns [topDiscAnsCounter].Equals (top_disc.GetComponent<RotateLikeLocker> ().curValue) && counter2 == 0) {
				counter2++;
				if (counter2 == 1) {

					foreach(DictionaryEntry de in Balls){
						if((int)de.Key == topDiscAnsCounter){
							Transform ball = (Transform)de.Value;
							if(topDiscAnsCounter != 0){
								_audio.volume = 0.5f;
								_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
								ball.GetComponent<Animation> ().Play (ball.name + "_flip");
							}
						}
					}

					topDiscAnsCounter++;
					counter1 = 0;
				} else if (counter2 > 10) {
					counter2 = 2;
				}
			}

			// The mistake check runs only while the disc shows a value outside 2, 3, 5, 6, 8, 9,
			// 11, 12, 14 and 15. Among the answers, this leaves 1, 4, 7, 10 and 13 as stopping
			// points.
			if (!top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (2) && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (3) 
			    && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (5) && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (6)
			    && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (8) && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (9)
			    && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (11) && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (12)
			    && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (14) && !top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (15)
			    ) {
				
				// The check starts only at 10, which is also the second required value, so
				// returning to 1 before reaching 10 is never treated as a mistake.
				if (!startTopDiscGame && top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (10)) {
					startTopDiscGame = true;
				}

				if (startTopDiscGame) { 

					// If the disc is on the last accepted answer, steps 1 up to the one just
					// passed are marked as done. Because this uses index minus one, a start at
					// step 0 would read outside the array.
					if (top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (topDiscAns [topDiscAnsCounter-1])) { 
						for (int i = topDiscAnsCounter - 1; i > 0; i--) {
							balls [i] = true;
						}
					}

					// Landing on an answer that has not been reached counts as a mistake. For
					// example, at step 2 (expecting 7), turning to 13 matches step 3, which is
					// unmarked; turning back to 1 matches step 5.
					for (int i = 1; i < topDiscAns.Length; i++) {
						if (top_disc.GetComponent<RotateLikeLocker> ().curValue.Equals (topDiscAns [i]) && !balls [i]) {
							startTopDiscGame = false;
						} 
					}

					if (!startTopDiscGame) {
						_audio.volume = 0.5f;
						_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));

						// Flips back every marked ball and returns the index to 1, so 10 is needed
						// next. Step 5's ball has no flip-back here. The index changes only if
						// some step was marked.
						for (int i = 0; i < balls.Length; i++) {
							if (balls [i]) {
								if (i == 1) {
									ball3.GetComponent<Animation> ().Play ("ball3_flipBack");
								}
								if (i == 2) {
									ball4.GetComponent<Animation> ().Play ("ball4_flipBack");
								}
								if (i == 3) {
									ball2.GetComponent<Animation> ().Play ("ball2_flipBack");
								}
								if (i == 4) {
									ball5.GetComponent<Animation> ().Play ("ball5_flipBack");
								}
								balls [i] = false;
								topDiscAnsCounter = 1;
							}
						}
					}
					
				}
				
			}
		}

		// topDiscSolvedCounter1 is shared: it latches the grab sound while the disc is held and
		// resets on release.
		if (top_disc.GetComponent<DragRigidbody> ().pressing && topDiscSolvedCounter1 == 0) {
			topDiscSolvedCounter1++;
			if(topDiscSolvedCounter1 == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("gearUp"));
			}
		} else if (!top_disc.GetComponent<DragRigidbody> ().pressing) {
			topDiscSolvedCounter1 = 0;
		}

		// Because of that sharing, reaching step 6 registers the solve only on a frame when the
		// disc is not being held.
		if (topDiscAnsCounter == 6 && topDiscSolvedCounter1 == 0) {
			topDiscSolvedCounter1++;
			if(topDiscSolvedCounter1 == 1){
				Data.starBox_topDiscSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound2"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				} else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if(topDiscSolvedCounter1 > 10){
				topDiscSolvedCounter1 = 2;
			}
		}
	}

	void action_TopDiscSolved(){
		if (Data.starBox_topDiscSolved && topDiscSolvedCounter2 == 0) {
			topDiscSolvedCounter2++;
			if(topDiscSolvedCounter2 == 1){
				// After 1.5 s, waitSecondToMoveToDoorA locks the disc, sends the camera to the
				// solved view and back, then opens door A 1.5 s later.
				StartCoroutine(waitSecondToMoveToDoorA(1.5f));
			} else if(topDiscSolvedCounter2 > 10){
				topDiscSolvedCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Door A opens when the upper roller reads 7 and the bottom roller reads 3. As with the disc,
	/// doorACount1 also latches the roller sound, so the solve registers only when neither roller
	/// is held.
	/// </summary>
	void detact_DoorASolvedOrNot(){	

		if ((roller1_upper.GetComponent<DragRigidbody> ().pressing || roller1_bottom.GetComponent<DragRigidbody> ().pressing) && doorACount1 == 0) {
			doorACount1++;
			if(doorACount1 == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("woodRoller"));
			}
		} else if (!roller1_upper.GetComponent<DragRigidbody> ().pressing && !roller1_bottom.GetComponent<DragRigidbody> ().pressing) {
			doorACount1 = 0;
		}
		
		if (roller1_upper.GetComponent<RotateLikeLocker> ().curValue == 7 && roller1_bottom.GetComponent<RotateLikeLocker> ().curValue == 3 
			&& doorACount1 == 0) {
			doorACount1++;
			if(doorACount1 == 1){
				Data.starBox_doorASolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound3"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				} else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if(doorACount1 > 10){
				doorACount1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Locks both rollers and closes door A. At 1.5 s the camera moves to the door A view, and at 3
	/// s door B opens.
	/// </summary>
	void action_DoorASolved(){
		if (Data.starBox_doorASolved && doorACount2 == 0) {
			doorACount2++;
			if(doorACount2 == 1){
				roller1_upper.GetComponent<Collider>().enabled = roller1_bottom.GetComponent<Collider>().enabled = false;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
				anim_nDoorA.Play("nDoorA_Close");
				StartCoroutine(waitSecondToMoveToDoorB(1.5f));
			} else if(doorACount2 > 10){
				doorACount2 = 2;
			}
		}
	}
	
	/// <summary>
	/// Same scheme as door A, with upper 2 and bottom 8.
	/// </summary>
	void detact_DoorBSolvedOrNot(){	
		
		if ((roller2_upper.GetComponent<DragRigidbody> ().pressing || roller2_bottom.GetComponent<DragRigidbody> ().pressing) && doorBCount1 == 0) {
			doorBCount1++;
			if(doorBCount1 == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("woodRoller"));
			}
		} else if (!roller2_upper.GetComponent<DragRigidbody> ().pressing && !roller2_bottom.GetComponent<DragRigidbody> ().pressing) {
			doorBCount1 = 0;
		}
		
		if (roller2_upper.GetComponent<RotateLikeLocker> ().curValue == 2 && roller2_bottom.GetComponent<RotateLikeLocker> ().curValue == 8 
			&& doorBCount1 == 0) {
			doorBCount1++;
			if(doorBCount1 == 1){
				Data.starBox_doorBSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound3"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				} else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if(doorBCount1 > 10){
				doorBCount1 = 2;
			}
		}
	}

	/// <summary>
	/// Closes door B. The camera moves to the door B view after 1.5 s, and door C opens 1.5 s after
	/// that.
	/// </summary>
	void action_DoorBSolved(){
		if (Data.starBox_doorBSolved && doorBCount2 == 0) {
			doorBCount2++;
			if(doorBCount2 == 1){
				roller2_upper.GetComponent<Collider>().enabled = roller2_bottom.GetComponent<Collider>().enabled = false;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
				anim_nDoorB.Play("nDoorB_Close");
				StartCoroutine(waitSecondToMoveToDoorC(1.5f));
			} else if(doorBCount2 > 10){
				doorBCount2 = 2;
			}
		}
	}

	/// <summary>
	/// Same scheme as door A, with upper 1 and bottom 4.
	/// </summary>
	void detact_DoorCSolvedOrNot(){
				
		if ((roller3_upper.GetComponent<DragRigidbody> ().pressing || roller3_bottom.GetComponent<DragRigidbody> ().pressing) && doorCCount1 == 0) {
			doorCCount1++;
			if(doorCCount1 == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("woodRoller"));
			}
		} else if (!roller3_upper.GetComponent<DragRigidbody> ().pressing && !roller3_bottom.GetComponent<DragRigidbody> ().pressing) {
			doorCCount1 = 0;
		}
		
		if (roller3_upper.GetComponent<RotateLikeLocker> ().curValue == 1 && roller3_bottom.GetComponent<RotateLikeLocker> ().curValue == 4 
			&& doorCCount1 == 0) {
			doorCCount1++;
			if(doorCCount1 == 1){
				Data.starBox_doorCSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound3"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				} else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if(doorCCount1 > 10){
				doorCCount1 = 2;
			}
		}
	}

	void action_DoorCSolved(){
		if (Data.starBox_doorCSolved && doorCCount2 == 0) {
			doorCCount2++;
			if(doorCCount2 == 1){
				roller3_upper.GetComponent<Collider>().enabled = roller3_bottom.GetComponent<Collider>().enabled = false;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
				anim_nDoorC.Play("nDoorC_Close");
				StartCoroutine(waitSecondToMoveToDoorD(1.5f));
			} else if(doorCCount2 > 10){
				doorCCount2 = 2;
			}
		}
	}

	/// <summary>
	/// Same scheme as door A, with upper 5 and bottom 2.
	/// </summary>
	void detact_DoorDSolvedOrNot(){
				
		if ((roller4_upper.GetComponent<DragRigidbody> ().pressing || roller4_bottom.GetComponent<DragRigidbody> ().pressing) && doorDCount1 == 0) {
			doorDCount1++;
			if(doorDCount1 == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("woodRoller"));
			}
		} else if (!roller4_upper.GetComponent<DragRigidbody> ().pressing && !roller4_bottom.GetComponent<DragRigidbody> ().pressing) {
			doorDCount1 = 0;
		}
		
		if (roller4_upper.GetComponent<RotateLikeLocker> ().curValue == 5 && roller4_bottom.GetComponent<RotateLikeLocker> ().curValue == 2 
		    && doorDCount1 == 0) {
			doorDCount1++;
			if(doorDCount1 == 1){
				Data.starBox_doorDSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound3"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				} else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if(doorDCount1 > 10){
				doorDCount1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Closes door D. The camera moves to the door D view after 1.5 s, and the gear comes out 1.5 s
	/// after that.
	/// </summary>
	void action_DoorDSolved(){
		if (Data.starBox_doorDSolved && doorDCount2 == 0) {
			doorDCount2++;
			if(doorDCount2 == 1){
				roller4_upper.GetComponent<Collider>().enabled = roller4_bottom.GetComponent<Collider>().enabled = false;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
				anim_nDoorD.Play("nDoorD_Close");

				StartCoroutine(waitSecondToMoveToMainDoor(1.5f));
			}  else if(doorDCount2 > 10){
				doorDCount2 = 2;
			}
		}
	}
	
	/// <summary>
	/// Fires once when the gear's GrabIt_Rigidbody reports it taken; the flag is then saved.
	/// </summary>
	void detact_GearCenterHasBeenTakenOrNot(){	

		if (gear_Center.GetComponent<GrabIt_Rigidbody> ().hasBeenTaken && gearCenterCounter1 == 0) {
			gearCenterCounter1++;
			if(gearCenterCounter1 == 1){
				Data.starBox_gearCenterHasBeenTaken = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot (Sfx.getSound ("grabItSound"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				} else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if(gearCenterCounter1 > 10){
				gearCenterCounter1 = 2;
			}
		}
	}

	/// <summary>
	/// Hides the gear and disables closerPoint6's collider, so the emptied spot can no longer be
	/// clicked.
	/// </summary>
	void action_GearCenterHasBeenTaken(){
		if (Data.starBox_gearCenterHasBeenTaken && gearCenterCounter2 == 0) {
			gearCenterCounter2++;
			if(gearCenterCounter2 == 1){
				gear_Center.GetComponent<Collider>().enabled = false;
				gear_Center.GetComponent<MeshRenderer>().enabled = false;
				closerPoint6.GetComponent<Collider>().enabled = false;
			} else if(gearCenterCounter2 > 10){
				gearCenterCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Public entry point that opens the lid live. It disables this box's closer points, plays the
	/// opening sound at full volume and plays "upperGroup_Open" on this object's Animation.
	/// </summary>
	public void action_pocketWatchSolved(){
		CloserPoints_starBox.SetActive(false);
		// sound
		_audio.volume = 1f;
		_audio.PlayOneShot (Sfx.getSound ("starBoxOpen2"));
		// open
		anim.Play("upperGroup_Open");
	}

	/// <summary>
	/// Each timed coroutine checks activate once, before waiting. If the camera is inactive at that
	/// moment, the whole step and any coroutine it would chain are skipped, and the latch that
	/// started it is not reset.
	/// </summary>
	IEnumerator waitSecondToFlip(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
			ball1.GetComponent<Animation> ().Play ("ball1_flip");
			ball2.GetComponent<Animation> ().Play ("ball2_flip");
			ball3.GetComponent<Animation> ().Play ("ball3_flip");
			ball4.GetComponent<Animation> ().Play ("ball4_flip");
			ball5.GetComponent<Animation> ().Play ("ball5_flip");
			StartCoroutine (waitSecondToFlipBack (1.5f));
		}
	}
	
	IEnumerator waitSecondToFlipBack(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
			ball1.GetComponent<Animation> ().Play ("ball1_flipBack");
			ball2.GetComponent<Animation> ().Play ("ball2_flipBack");
			ball3.GetComponent<Animation> ().Play ("ball3_flipBack");
			ball4.GetComponent<Animation> ().Play ("ball4_flipBack");
			ball5.GetComponent<Animation> ().Play ("ball5_flipBack");
			// Frees the disc's Z rotation only after the flip-back, so the disc cannot be turned
			// while the balls are still animating.
			top_disc.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition 
				| RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		}
	}

	IEnumerator waitSecondToColliderEnabled(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			top_disc.GetComponent<Collider> ().enabled = true;
		}
	}

	IEnumerator waitSecondToOpenDoorA(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("starBoxOpen"));
			anim_nDoorA.Play ("nDoorA_Open");
		}
	}

	IEnumerator waitSecondToMoveToDoorB(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			smoothOrbitCam.moveToCloserPoint(doorASolved_OtherView);

			StartCoroutine(waitSecondToOpenDoorB(1.5f));
		}
	}

	IEnumerator waitSecondToOpenDoorB(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("starBoxOpen"));
			anim_nDoorB.Play ("nDoorB_Open");
		}
	}

	IEnumerator waitSecondToMoveToDoorC(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			smoothOrbitCam.moveToCloserPoint(doorBSolved_OtherView);
			
			StartCoroutine(waitSecondToOpenDoorC(1.5f));
		}
	}

	IEnumerator waitSecondToOpenDoorC(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("starBoxOpen"));
			anim_nDoorC.Play ("nDoorC_Open");
		}
	}

	IEnumerator waitSecondToMoveToDoorD(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			smoothOrbitCam.moveToCloserPoint(doorCSolved_OtherView);
			
			StartCoroutine(waitSecondToOpenDoorD(1.5f));
		}
	}

	IEnumerator waitSecondToOpenDoorD(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("starBoxOpen"));
			anim_nDoorD.Play ("nDoorD_Open");
		}
	}

	IEnumerator waitSecondToMoveToMainDoor(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			smoothOrbitCam.moveToCloserPoint(doorDSolved_OtherView);
			
			StartCoroutine(waitSecondToGetGear(1.5f));
		}
	}

	IEnumerator waitSecondToGetGear(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			// The collider is enabled before the animation starts, so the gear can be grabbed
			// while it is still coming out.
			gear_Center.GetComponent<Collider>().enabled = true;
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("metalChain"));
			gear_Center.GetComponent<Animation>().Play("gearComesOut");
		}
	}

	IEnumerator waitSecondToMoveToDoorA(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			top_disc.GetComponent<Collider> ().enabled = false;
			// backToOriginPoint is called on the same frame as moveToCloserPoint, right after it.
			smoothOrbitCam.moveToCloserPoint(topDiscSolved_OtherView);
			
			// move back origin point
			smoothOrbitCam.backToOriginPoint();

			// Door A opens 1.5 s after the camera calls, with the box-open sound.
			StartCoroutine(waitSecondToOpenDoorA(1.5f));
		}
	}
}
