/*
 * Drives a staged hourglass puzzle: flip the body, turn two discs, turn two rollers, take a
 * pointer, then take a key from under a bottom cover. Awake and Start find the parts by child name
 * and replay progress stored in static Data flags, so solved stages show their end state without
 * camera moves. Each frame, while the orbit camera is active and ready, Update sets part colliders
 * from the camera's closer points. For each stage it then either watches for completion or, once
 * the stage's Data flag is true, plays that stage's one-time reaction. The first five stages are
 * chained, since each detector runs only after the previous flag is set, while the key stage is
 * watched on its own. Completing a stage sets its Data flag and saves at once, and reactions use
 * delayed coroutines to move the camera, show answer marks and play cover animations.
 */
using UnityEngine;
using System.Collections;

public class HourHGlassBehavior : MonoBehaviour {

	/// <summary>
	/// Shared by every sound in this class; each caller sets volume (0.5, or 0.3 for grab sounds)
	/// right before its PlayOneShot.
	/// </summary>
	[HideInInspector] public AudioSource _audio;

	/// <summary>
	/// Copied from the orbit camera at the start of each Update; the coroutines read it only once,
	/// before their wait, so a coroutine started while the camera is inactive does nothing.
	/// </summary>
	private bool activate;
	private Animation anim_cover1;
	private Animation anim_cover2;
	private Animation anim_bottomCover;
	private Animation anim_discCenter;

	public SmoothOrbitCam smoothOrbitCam;
	public Transform pointLightForBottomCover;
	
	public GameObject CloserPoint1;
	public GameObject CloserPoint2;
	public GameObject CloserPoint3;
	public GameObject CloserPoint6;
	public GameObject CloserPoint7;
	public GameObject flipBody_OtherView;
	public GameObject circleSolved_OtherView;
	public GameObject roller1Solved_OtherView;
	public GameObject roller2Solved_OtherView;

	/// <summary>
	/// One-shot latches: a block runs when its counter is 0, bumps it to 1, and does not run again
	/// until the counter is put back to 0. Counters ending in 2, and the pointer and key grab
	/// counters, are never reset here, so those blocks run at most once per scene load.
	/// </summary>
	private int CameraSystemReadyCounter = 0;
	private int flipBodyCounter1 = 0;
	private int flipBodyCounter2 = 0;
	private int circleSolvedCounter1 = 0;
	private int circleSolvedCounter2 = 0;
	private int roller1SolvedCounter1 = 0;
	private int roller1SolvedCounter2 = 0;
	private int roller2SolvedCounter1 = 0;
	private int roller2SolvedCounter2 = 0;
	private int pointerTakenCounter1 = 0;
	private int pointerTakenCounter2 = 0;
	private int keyDTakenCounter1 = 0;
	private int keyDTakenCounter2 = 0;
	private int keyDTakenSoundCounter1 = 0;

	private Transform body;
	private Transform discMiddle;
	private Transform discOuter;
	private Transform ans3;
	private Transform ans4;
	
	private Transform cover1;
	private Transform cover2;
	private Transform cover3;
	private Transform cover4;
	
	private Transform roller1;
	private Transform roller2;
	private Transform pointer;
	private Transform bottomCover;
	private Transform keyD;
	private Transform discCenter;

	/// <summary>
	/// Set only by the set methods on load; a true flag stops Update from calling the matching
	/// action method, so a stage restored from a save does not replay its camera moves and sounds.
	/// </summary>
	private bool _setFlipBody = false;
	private bool _setCircleSolved = false;
	private bool _setRoller1Solved = false;
	private bool _setRoller2Solved = false;
	private bool _setPointerTaken = false;
	private bool _setKeyDTaken = false;
	/// <summary>
	/// Latches for the stop-dragging step in Update: clickedNull makes it run once each time the
	/// camera loses its closer-point target, and clickedNotNull rearms it.
	/// </summary>
	private int clickedNull = 0;
	private int clickedNotNull = 0;

	// Use this for initialization
	void Awake () {

		_audio = GetComponent<AudioSource>();
		
		// Only direct children, the children of body and the children of its covers group are
		// searched; a part without its exact name leaves its field null, and Start and Update use
		// these fields without checks.
		foreach (Transform child in transform) {

			if(child.name.Equals("bottomCover")) {

				bottomCover = child;
				anim_bottomCover = bottomCover.GetComponent<Animation>();
			}

			if(child.name.Equals("keyD")) {

				keyD = child;
			}

			if(child.name.Equals("body")) {

				body = child;

				foreach (Transform child2 in body) {

					switch(child2.name) {

					case "discCenter":

						discCenter = child2;
						anim_discCenter = discCenter.GetComponent<Animation>();
						break;
						
					case "discMiddle":
						
						discMiddle = child2;
						break;
						
					case "discOuter":
						
						discOuter = child2;
						break;
						
					case "ans3":
						
						ans3 = child2;
						// Answer marks stay hidden until the discs (ans3) or roller1 (ans4) stage
						// is solved.
						ans3.GetComponent<Renderer>().enabled = false;
						break;
						
					case "ans4":
						
						ans4 = child2;
						ans4.GetComponent<Renderer>().enabled = false;
						break;
						
					case "covers":
						
						foreach (Transform child3 in child2) {
							
							switch(child3.name) {
								
							case "cover1":
								
								cover1 = child3;
								anim_cover1 = cover1.GetComponent<Animation>();
								break;
								
							case "cover2":
								
								cover2 = child3;
								anim_cover2 = cover2.GetComponent<Animation>();
								break;
							}
						}
						break;
						
					case "roller1":
						
						roller1 = child2;
						// Roller colliders start off; check_CloserPoint_ColliderEnableOrNot turns
						// them on only while the matching closer point's collider is off.
						roller1.GetComponent<Collider>().enabled = false;
						break;
						
					case "roller2":
						
						roller2 = child2;
						roller2.GetComponent<Collider>().enabled = false;
						break;
					}
				}
			}
			
		}

	}

	void Start() {
		
		// Start runs after Awake, so keyD and discCenter are already found here; keyD and the
		// pointer are registered by name in Data.removeableObjects.
		Data.removeableObjects.Add(keyD.transform.name, keyD);

		// The pointer is a child of discCenter, not a direct child of body, so Awake's scan does
		// not find it.
		foreach (Transform child in discCenter) {
			
			switch(child.name) {
				
			case "pointer":

				pointer = child;
				Data.removeableObjects.Add(pointer.transform.name, pointer);
				break;
			}
		}

		//First, load the data about this object.

		setFlipBody(Data.hourGlass_FlipBody);
		// Each setter acts only when its flag is true and applies the end state directly, in
		// puzzle order; for example setRoller1Solved plays cover1_Close after setCircleSolved has
		// played cover1_Open on the same Animation.
		setCircleSolved(Data.hourGlass_CirclesSolved);
		setRoller1Solved(Data.hourGlass_Roller1Solved);
		setRoller2Solved(Data.hourGlass_Roller2Solved);
		setPointerTaken(Data.hourGlass_PointerTaken);
		setKeyDTaken(Data.hourGlass_KeyDTaken);
	}
	
	// Update is called once per frame
	void Update () {

		activate = smoothOrbitCam.isActivate();

		// Called before the activation check, so the initial locker values are set as soon as
		// Data.CameraSystemsAreReady is true, even while this camera is inactive.
		checkIf_Behavior_IsReady();
		
		if(activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
		
			check_CloserPoint_ColliderEnableOrNot();

			// A detector sets the stage flag, so the matching reaction runs on a following frame.
			// Each later stage also needs the previous flag, e.g. the rollers are checked only
			// after the circles are solved.
			if(!Data.hourGlass_FlipBody) detact_FlipBodyOrNot();
			else if (Data.hourGlass_FlipBody && !_setFlipBody) action_FlipBody();

			if(!Data.hourGlass_CirclesSolved && Data.hourGlass_FlipBody) detact_CircleSolvedOrNot();
			else if (Data.hourGlass_CirclesSolved && Data.hourGlass_FlipBody && !_setCircleSolved) action_CircleSolved();

			if(!Data.hourGlass_Roller1Solved && Data.hourGlass_CirclesSolved) detact_Roller1SolvedOrNot();
			else if (Data.hourGlass_Roller1Solved && Data.hourGlass_CirclesSolved && !_setRoller1Solved) action_Roller1Solved();

			if(!Data.hourGlass_Roller2Solved && Data.hourGlass_Roller1Solved) detact_Roller2SolvedOrNot();
			else if (Data.hourGlass_Roller2Solved && Data.hourGlass_Roller1Solved && !_setRoller2Solved) action_Roller2Solved();

			if(!Data.hourGlass_PointerTaken && Data.hourGlass_Roller2Solved) detact_PointerTakenOrNot();
			else if (Data.hourGlass_PointerTaken && Data.hourGlass_Roller2Solved && !_setPointerTaken) action_PointerTaken();

			// The key stage has no prerequisite flag; it can be reached whenever CloserPoint7's
			// collider is off.
			if(!Data.hourGlass_KeyDTaken) detact_KeyDTakenOrNot();
			else if (Data.hourGlass_KeyDTaken && !_setKeyDTaken) action_KeyDTaken();
			

			// When the camera has no closer-point target, dragging is stopped once on body and
			// both rollers; disc and bottom-cover drags are not stopped here.
			if(smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0) {
				clickedNull ++;
				if (clickedNull == 1) {

					body.GetComponent<DragRigidbody>().stopDragging();
					roller1.GetComponent<DragRigidbody>().stopDragging();
					roller2.GetComponent<DragRigidbody>().stopDragging();
					clickedNotNull = 0;
					
				} else if (clickedNull > 10) {
					
					clickedNull = 2;
				}
			}
			else if(smoothOrbitCam.clickedTargetCloserPoint != null) {

				// Only CloserPoint1 to CloserPoint3 rearm the stop-dragging latch; other closer
				// points leave clickedNull unchanged.
				if(smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint1") || 
				   smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2") ||
				   smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3")) {

					if(clickedNotNull == 0) {
						clickedNotNull++;
						if (clickedNotNull == 1) {
							
							clickedNull = 0;
							
						} else if (clickedNotNull > 10) {
							
							clickedNotNull = 2;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Load-time counterpart of action_FlipBody: it also sets the flipped angle (0, 0, 179)
	/// directly, but does not move the camera.
	/// </summary>
	private void setFlipBody(bool flipBody) {

		if(flipBody) {
			
			body.localEulerAngles = new Vector3(0, 0, 179);
			body.GetComponent<Collider>().enabled = false;
			body.GetComponent<Rigidbody>().isKinematic = true;
			
			discMiddle.GetComponent<Rigidbody>().isKinematic = false;
			discOuter.GetComponent<Rigidbody>().isKinematic = false;
			roller1.GetComponent<Rigidbody>().isKinematic = false;
			roller2.GetComponent<Rigidbody>().isKinematic = false;

			// Turning these closer-point colliders on makes check_CloserPoint_ColliderEnableOrNot
			// switch the rollers', discs' and pointer's own colliders off.
			CloserPoint1.SetActive(false);
			CloserPoint2.GetComponent<Collider>().enabled = true;
			CloserPoint3.GetComponent<Collider>().enabled = true;
			CloserPoint6.GetComponent<Collider>().enabled = true;
			
			_setFlipBody = true;
		}
	}
	
	/// <summary>
	/// Load-time end state of the discs: cover1 open, both lockers at 1 (the value
	/// detact_CircleSolvedOrNot treats as solved), disc colliders off and ans3 shown.
	/// </summary>
	private void setCircleSolved(bool circleSolved) {

		if(circleSolved) {
			
			anim_cover1.GetComponent<Animation>().Play("cover1_Open");
			discMiddle.GetComponent<RotateLikeLocker>().setValue(discMiddle.transform.name, 1);
			discOuter.GetComponent<RotateLikeLocker>().setValue(discOuter.transform.name, 1);
			discMiddle.GetComponent<Collider>().enabled = discOuter.GetComponent<Collider>().enabled = false;
			ans3.GetComponent<Renderer>().enabled = true;
			
			_setCircleSolved = true;
		}
	}
	
	/// <summary>
	/// Closes cover1 and opens cover2 at once, the state action_Roller1Solved reaches through its
	/// delayed coroutine chain.
	/// </summary>
	private void setRoller1Solved(bool roller1Solved) {

		if(roller1Solved) {
			
			roller1.GetComponent<Collider>().enabled = false;
			anim_cover1.Play("cover1_Close");
			anim_cover2.Play("cover2_Open");
			ans4.GetComponent<Renderer>().enabled = true;
			
			_setRoller1Solved = true;
		}
	}
	
	/// <summary>
	/// Same end state as action_Roller2Solved, without its camera move and the 1.5 s wait before
	/// discCenter opens.
	/// </summary>
	private void setRoller2Solved(bool roller2Solved) {

		if(roller2Solved) {
			
			roller2.GetComponent<Collider>().enabled = false;
			
			anim_cover2.Play("cover2_Close");
			anim_discCenter.Play("discCenter_Open");
			
			_setRoller2Solved = true;
		}
	}

	/// <summary>
	/// Plays discCenter_Close after setRoller2Solved has played discCenter_Open, so a load with the
	/// pointer taken ends with the disc closed.
	/// </summary>
	private void setPointerTaken(bool pointerTaken) {
		
		if(pointerTaken) {
			
			pointer.GetComponent<Collider>().enabled = pointer.GetComponent<Renderer>().enabled = false;
			anim_discCenter.Play("discCenter_Close");
			
			_setPointerTaken = true;
		}
	}

	/// <summary>
	/// The bottom cover's collider goes off too, so it can no longer be dragged once the key is
	/// gone.
	/// </summary>
	private void setKeyDTaken(bool keyDTaken) {
		
		if(keyDTaken) {
			
			bool _bool = false;
			keyD.GetComponent<Renderer>().enabled = _bool;
			bottomCover.GetComponent<Collider>().enabled = _bool;
			keyD.GetComponent<Collider>().enabled = _bool;
			
			_setKeyDTaken = true;
		}
	}

	/// <summary>
	/// Runs once after camera systems are ready: both rollers go to 1 and, unless already solved,
	/// the discs go to 8 and 6, so the solved check (both at 1) is not met at start.
	/// </summary>
	private void checkIf_Behavior_IsReady() {
		
		if(Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			
			CameraSystemReadyCounter++;
			
			if(CameraSystemReadyCounter == 1) {
				
				roller1.GetComponent<RotateLikeLocker>().setValue(roller1.transform.name, 1);
				roller2.GetComponent<RotateLikeLocker>().setValue(roller2.transform.name, 1);

				if(!Data.hourGlass_CirclesSolved){

					discMiddle.GetComponent<RotateLikeLocker>().setValue(discMiddle.transform.name, 8);
					discOuter.GetComponent<RotateLikeLocker>().setValue(discOuter.transform.name, 6);
				}

			} else if (CameraSystemReadyCounter > 10) {
				
				CameraSystemReadyCounter = 2;
			}
		}
	}

	/// <summary>
	/// Each part's collider is the inverse of its closer point's collider: while CloserPoint6's
	/// collider is on, the discs and pointer can't be hit, and when it is off they can. Each rule
	/// stops once its stage is done, so solved parts keep the state their reaction gave them.
	/// </summary>
	private void check_CloserPoint_ColliderEnableOrNot() {
	
		//Closer Point 1 -> body flip.
		if(CloserPoint1 != null && !Data.hourGlass_FlipBody)
			body.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		
		//Closer Point 6 -> disc (middle & outer).
		if(CloserPoint6 != null && !Data.hourGlass_CirclesSolved) {
			
			bool _bool = !CloserPoint6.GetComponent<Collider>().enabled;
			discOuter.GetComponent<Collider>().enabled = _bool;
			discMiddle.GetComponent<Collider>().enabled = _bool;
		}
		
		//Closer Point 6 -> pointer.
		if(CloserPoint6 != null && !Data.hourGlass_PointerTaken) {
			
			pointer.GetComponent<Collider>().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
		}
		
		//Closer Point 2 -> roller1.
		if(CloserPoint2 != null && !Data.hourGlass_Roller1Solved)
			roller1.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
		
		//Closer Point 3 -> roller2.
		if(CloserPoint3 != null && !Data.hourGlass_Roller2Solved)
			roller2.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;

		//Closer Point 7 -> keyD.
		if(CloserPoint7 != null && !Data.hourGlass_KeyDTaken) {
			
			bool _bool = !CloserPoint7.GetComponent<Collider>().enabled;
			bottomCover.GetComponent<Collider>().enabled = _bool;
			keyD.GetComponent<Collider>().enabled = _bool;
		}
	}

	/// <summary>
	/// The press sound and the completion check share flipBodyCounter1: while the body is held
	/// after the sound the counter is 1, so reaching percent 100 is only caught on a frame with no
	/// press. Example: the user drags to 100 and releases; that frame resets the counter to 0, and
	/// then the 100 check latches and saves.
	/// </summary>
	private void detact_FlipBodyOrNot() {
		
		if(body.GetComponent<DragRigidbody>().pressing && flipBodyCounter1 == 0){
			
			flipBodyCounter1 ++;
			if (flipBodyCounter1 == 1) {
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("metalChain"));
			}
		}
		else if(!body.GetComponent<DragRigidbody>().pressing){
			
			flipBodyCounter1 = 0;
		}
		
		if(body.GetComponent<RotateLikeSmooth>().percent == 100 && flipBodyCounter1 == 0) {
			
			flipBodyCounter1 ++;
			if (flipBodyCounter1 == 1) {
				
				Data.hourGlass_FlipBody = true;
				
				// Same save pattern in every detector: an empty current file name uses the
				// parameterless Save, otherwise progress goes to the current file.
				if(Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save();
					
				}
				else if (!Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save(Data.curFileName);
				}
				
			} else if (flipBodyCounter1 > 10) {
				
				flipBodyCounter1 = 2;
			}
		}
	}

	/// <summary>
	/// flipBodyCounter2 keeps this to one run, since _setFlipBody is set only by setFlipBody;
	/// unlike that setter it leaves the body's angle as dragged and sends the camera to
	/// flipBody_OtherView.
	/// </summary>
	private void action_FlipBody() {
		
		if(Data.hourGlass_FlipBody && flipBodyCounter2 == 0) {
			
			flipBodyCounter2 ++;
			if (flipBodyCounter2 == 1) {
				
				body.GetComponent<Collider>().enabled = false;
				body.GetComponent<Rigidbody>().isKinematic = true;

				discMiddle.GetComponent<Rigidbody>().isKinematic = false;
				discOuter.GetComponent<Rigidbody>().isKinematic = false;
				roller1.GetComponent<Rigidbody>().isKinematic = false;
				roller2.GetComponent<Rigidbody>().isKinematic = false;
				
				smoothOrbitCam.moveToCloserPoint(flipBody_OtherView);
				CloserPoint1.SetActive(false);
				CloserPoint2.GetComponent<Collider>().enabled = true;
				CloserPoint3.GetComponent<Collider>().enabled = true;
				CloserPoint6.GetComponent<Collider>().enabled = true;
				
			} else if (flipBodyCounter2 > 10) {
				
				flipBodyCounter2 = 2;
			}
			
		}
	}

	private void detact_CircleSolvedOrNot() {
		
		// Same shared-latch pattern as the flip: the gear sound plays once per press on either
		// disc, and the solved check (both lockers at 1) only latches on a frame when neither disc
		// is pressed.
		if((discMiddle.GetComponent<DragRigidbody>().pressing || discOuter.GetComponent<DragRigidbody>().pressing) && circleSolvedCounter1 == 0){
			
			circleSolvedCounter1 ++;
			if (circleSolvedCounter1 == 1) {
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("gearUp"));
			}
		}
		else if(!discMiddle.GetComponent<DragRigidbody>().pressing && !discOuter.GetComponent<DragRigidbody>().pressing){
			
			circleSolvedCounter1 = 0;
		}
		
		if(discMiddle.GetComponent<RotateLikeLocker>().curValue == 1 && discOuter.GetComponent<RotateLikeLocker>().curValue == 1 && circleSolvedCounter1 == 0) {
			
			circleSolvedCounter1 ++;
			if (circleSolvedCounter1 == 1) {
				
				Data.hourGlass_CirclesSolved = true;
				
				if(Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save();
					
				}
				else if (!Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save(Data.curFileName);
				}
				
			} else if (circleSolvedCounter1 > 10) {
				
				circleSolvedCounter1 = 2;
			}
		}
	}

	private void action_CircleSolved() {
		
		if(Data.hourGlass_CirclesSolved && circleSolvedCounter2 == 0) {
			
			circleSolvedCounter2 ++;
			if (circleSolvedCounter2 == 1) {
				
				discMiddle.GetComponent<Collider>().enabled = discOuter.GetComponent<Collider>().enabled = false;
				// Colliders go off at once; the view change and ans3 reveal follow after 0.5 s,
				// and cover1 opens 1.5 s after that.
				StartCoroutine(waitSecondToMoveToOtherView(0.5f));
				
			} else if (circleSolvedCounter2 > 10) {
				
				circleSolvedCounter2 = 2;
			}
			
		}
	}

	private void detact_Roller1SolvedOrNot() {
		
		if(roller1.GetComponent<DragRigidbody>().pressing && roller1SolvedCounter1 == 0) {
			
			roller1SolvedCounter1 ++;
			
			if (roller1SolvedCounter1 == 1) {
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("rollerSound"));
			}
		}
		else if(!roller1.GetComponent<DragRigidbody>().pressing) {
			
			roller1SolvedCounter1 = 0;
		}
		
		// Roller1 is solved at locker value 3, starting from 1 as set in checkIf_Behavior_IsReady;
		// as with the discs, it registers on a frame when roller1 is not pressed.
		if(roller1.GetComponent<RotateLikeLocker>().curValue == 3 && roller1SolvedCounter1 == 0) {
			
			roller1SolvedCounter1 ++;
			
			if (roller1SolvedCounter1 == 1) {
				
				Data.hourGlass_Roller1Solved = true;
				
				if(Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save();
					
				}
				else if (!Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save(Data.curFileName);
				}
				
			} else if (roller1SolvedCounter1 > 10) {
				
				roller1SolvedCounter1 = 2;
			}
		}
	}

	private void action_Roller1Solved() {
		
		if(Data.hourGlass_Roller1Solved && roller1SolvedCounter2 == 0) {
			
			roller1SolvedCounter2 ++;
			if (roller1SolvedCounter2 == 1) {
				
				roller1.GetComponent<Collider>().enabled = false;

				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("woodGrind"));
				anim_cover1.Play("cover1_Close");
				ans4.GetComponent<Renderer>().enabled = true;
				
				// cover1 closes now; the camera moves after 0.8 s and cover2 opens 1.5 s after
				// that, 2.3 s in total.
				StartCoroutine(waitSecondToMoveToRoller2(0.8f));
				
			} else if (roller1SolvedCounter2 > 10) {
				
				roller1SolvedCounter2 = 2;
			}
			
		}
	}

	private void detact_Roller2SolvedOrNot() {
		
		if(roller2.GetComponent<DragRigidbody>().pressing && roller2SolvedCounter1 == 0) {
			
			roller2SolvedCounter1 ++;
			
			if (roller2SolvedCounter1 == 1) {
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("rollerSound"));
			}
		}
		else if(!roller2.GetComponent<DragRigidbody>().pressing) {
			
			roller2SolvedCounter1 = 0;
		}
		
		// Roller2 is solved at locker value 4, starting from 1.
		if(roller2.GetComponent<RotateLikeLocker>().curValue == 4 && roller2SolvedCounter1 == 0) {
			
			roller2SolvedCounter1 ++;
			
			if (roller2SolvedCounter1 == 1) {
				
				Data.hourGlass_Roller2Solved = true;
				
				if(Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save();
					
				}
				else if (!Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save(Data.curFileName);
				}
				
			} else if (roller2SolvedCounter1 > 10) {
				
				roller2SolvedCounter1 = 2;
			}
		}
	}

	private void action_Roller2Solved() {
		
		if(Data.hourGlass_Roller2Solved && roller2SolvedCounter2 == 0) {
			
			roller2SolvedCounter2 ++;
			if (roller2SolvedCounter2 == 1) {
				
				roller2.GetComponent<Collider>().enabled = false;

				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("woodGrind"));
				anim_cover2.Play("cover2_Close");
				
				smoothOrbitCam.moveToCloserPoint(roller2Solved_OtherView);
				
				// The camera moves at once here; discCenter opens 1.5 s later with its sound.
				StartCoroutine(waitSecondToOpenDiscCenter(1.5f));
				
			} else if (roller2SolvedCounter2 > 10) {
				
				roller2SolvedCounter2 = 2;
			}
			
		}
	}

	private void detact_PointerTakenOrNot() {
		
		// No press sound at this stage, so the latch guards only the grab; pointerTakenCounter1 is
		// never reset, so the grab registers once per load.
		if(pointer.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && pointerTakenCounter1 == 0) {
			
			pointerTakenCounter1 ++;
			if (pointerTakenCounter1 == 1) {
				
				Data.hourGlass_PointerTaken = true;
				
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				
				if(Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save();
					
				}
				else if (!Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save(Data.curFileName);
				}
				
			} else if (pointerTakenCounter1 > 10) {
				
				pointerTakenCounter1 = 2;
			}
		}
	}
	
	private void action_PointerTaken() {
		
		if(Data.hourGlass_PointerTaken && pointerTakenCounter2 == 0) {
			
			pointerTakenCounter2 ++;
			if (pointerTakenCounter2 == 1) {
				
				pointer.GetComponent<Collider>().enabled = pointer.GetComponent<Renderer>().enabled = false;
				// The pointer is hidden at once; after 3 s the camera returns to the first layer,
				// and 1 s later discCenter closes.
				StartCoroutine(waitSecondToBackToFirstLayer(3f));
				
			} else if (pointerTakenCounter2 > 10) {
				
				pointerTakenCounter2 = 2;
			}
			
		}
	}

	private void detact_KeyDTakenOrNot() {

		// The sound uses its own counter, so dragging the bottom cover never holds back detection
		// of the key grab.
		if(bottomCover.GetComponent<DragRigidbody>().pressing && keyDTakenSoundCounter1 == 0) {
			
			keyDTakenSoundCounter1 ++;
			
			if (keyDTakenSoundCounter1 == 1) {
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("woodGrind"));
			}
		}
		else if(!bottomCover.GetComponent<DragRigidbody>().pressing) {
			
			keyDTakenSoundCounter1 = 0;
		}
		
		if(keyD.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && keyDTakenCounter1 == 0) {
			
			keyDTakenCounter1 ++;
			if (keyDTakenCounter1 == 1) {
				
				Data.hourGlass_KeyDTaken = true;
				
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));

				if(Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save();
					
				}
				else if (!Data.curFileName.Equals(string.Empty)) {
					
					SaveFilesSecurity.Save(Data.curFileName);
				}
				
			} else if (keyDTakenCounter1 > 10) {
				
				keyDTakenCounter1 = 2;
			}
		}
	}
	
	private void action_KeyDTaken() {
		
		if(Data.hourGlass_KeyDTaken && keyDTakenCounter2 == 0) {
			
			keyDTakenCounter2 ++;
			if (keyDTakenCounter2 == 1) {
				
				bool _bool = false;
				keyD.GetComponent<Renderer>().enabled = _bool;
				bottomCover.GetComponent<Collider>().enabled = _bool;
				keyD.GetComponent<Collider>().enabled = _bool;
				
				// Only the camera return follows; the bottom cover is not animated here.
				StartCoroutine(waitSecondToBackToFirstLayer2(3f));
				
			} else if (keyDTakenCounter2 > 10) {
				
				keyDTakenCounter2 = 2;
			}
			
		}
	}

	/// <summary>
	/// Every coroutine here tests activate once before waiting; after the wait, the camera move and
	/// any chained coroutine run even if the camera has since been deactivated.
	/// </summary>
	IEnumerator waitSecondToMoveToRoller2(float second) {

		if(activate) {

			yield return new WaitForSeconds(second);

			smoothOrbitCam.moveToCloserPoint(roller1Solved_OtherView);

			StartCoroutine(waitSecondToOpenCover2(1.5f));
		}
	}

	IEnumerator waitSecondToOpenCover2(float second) {

		if(activate) {
			
			yield return new WaitForSeconds(second);

			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodGrind"));
			anim_cover2.Play("cover2_Open");
		}
	}

	/// <summary>
	/// Started only from waitSecondToBackToFirstLayer, after the pointer is taken.
	/// </summary>
	IEnumerator waitSecondToCloseDiscCenter(float second) {
		
		if(activate) {
			
			yield return new WaitForSeconds(second);

			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim_discCenter.Play("discCenter_Close");
		}
	}

	IEnumerator waitSecondToOpenDiscCenter(float second) {
		
		if(activate) {
			
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			anim_discCenter.Play("discCenter_Open");
		}
	}

	IEnumerator waitSecondToBackToFirstLayer(float second) {
		
		if(activate) {
			
			yield return new WaitForSeconds(second);
			
			smoothOrbitCam.backToFirstLayer();
			
			StartCoroutine(waitSecondToCloseDiscCenter(1f));
		}
	}

	/// <summary>
	/// Started from action_CircleSolved; it chains waitSecondToOpenCover1 for the second delay.
	/// </summary>
	IEnumerator waitSecondToMoveToOtherView(float second) {
		
		if(activate) {
			
			yield return new WaitForSeconds(second);

			smoothOrbitCam.moveToCloserPoint(circleSolved_OtherView);
			ans3.GetComponent<Renderer>().enabled = true;

			StartCoroutine(waitSecondToOpenCover1(1.5f));
		}
	}

	IEnumerator waitSecondToOpenCover1(float second) {
		
		if(activate) {
			
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodGrind"));
			anim_cover1.Play("cover1_Open");
		}
	}

	/// <summary>
	/// Key-stage version of waitSecondToBackToFirstLayer, without closing discCenter afterwards.
	/// </summary>
	IEnumerator waitSecondToBackToFirstLayer2(float second) {
		
		if(activate) {
			
			yield return new WaitForSeconds(second);
			
			smoothOrbitCam.backToFirstLayer();
		}
	}
}
