/*
 * Runs a staged puzzle around a mirror. While the orbit camera is active and Data reports the
 * camera systems ready, each frame walks a chain of steps: clock hands, key, twelve rotating
 * pieces, stick, picture, badge, and a separate key. Most steps run only after the previous step's
 * Data flag is set. Each step has a detect method, which watches child components and then sets
 * its Data flag and saves, and an action method, which plays the animated transition once through
 * chained coroutines. Start first replays saved flags through the set methods. These snap objects
 * to their solved state and raise a _set flag, so Update never replays the animation for a step
 * that was restored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MirrorBehavior : MonoBehaviour {
	/// <summary>
	/// Fetched in Awake from this GameObject, and used for every sound effect. Each call sets the
	/// volume (0.5, or 0.3 for grab sounds) right before PlayOneShot, so the volume left on the
	/// source is whatever the last effect set.
	/// </summary>
	[HideInInspector]public AudioSource _audio;
	/// <summary>
	/// Refreshed at the top of every Update from smoothOrbitCam.isActivate(). Most coroutines read
	/// it once, before their wait; if it is false at that moment the coroutine ends without waiting
	/// or acting.
	/// </summary>
	private bool activate;

	public SmoothOrbitCam smoothOrbitCam;
	public Camera _camera;

	/// <summary>
	/// The puzzle code reads only the Collider enabled state of these points.
	/// check_CloserPoint_ColliderEnableOrNot gives the related puzzle objects the opposite state,
	/// so those objects take clicks only while their closer point's collider is off. closerPoint5
	/// also supplies a SmoothOrbitViewchanger whose isEnd drives the orthographic switch.
	/// </summary>
	public GameObject closerPoint1;
	public GameObject closerPoint2;
	public GameObject closerPoint3;
	public GameObject closerPoint4;
	public GameObject closerPoint5;
	public GameObject closerPoint6;

	/// <summary>
	/// Passed to smoothOrbitCam.moveToCloserPoint when the matching step's action runs, to frame
	/// the part of the scene that changes next.
	/// </summary>
	public GameObject hourMinuteSolved_OtherView;
	public GameObject keySolved_OtherView;
	public GameObject pizzaSolved_OtherView;
	public GameObject pictureTurned_OtherView;

	//找child
	private Transform hidingKeyHole,
					  minutePointer,hourPointer,
					  mirrorKey,
					  mirror1,
					  leftDoor,rightDoor,
					  mirrorStick,
					  hidingBadge,badge,
					  pictureSpin,
					  mirrorStick2,
					  hidingKeyCover,
					  keyA;

	/// <summary>
	/// Twelve children found by name in Awake. Their renderers start hidden and are shown once the
	/// key step is solved. This class reads their DragRigidbody and RotateLikeLocker, and toggles
	/// their Collider, Renderer and Rigidbody.
	/// </summary>
	private Transform pizza1,pizza2,pizza3,pizza4,pizza5,pizza6;
	private Transform pizza7,pizza8,pizza9,pizza10,pizza11,pizza12;

	/// <summary>
	/// Normally off. The badge sequence turns on its Camera and AudioListener for about 2.5 seconds
	/// so the opening of door2 is shown, then turns them off again.
	/// </summary>
	public Camera observeCamera_door2;
	public Transform door2;
	public Transform door3_In,door3_Out;

	//counter
	private int CameraSystemReadyCounter;

	/// <summary>
	/// Each step has two counters. Counter1 guards the detect side: the press sound and the
	/// flag-and-save. Counter2 guards the action. A body runs only on the increment from 0 to 1, so
	/// it fires once rather than every frame.
	/// </summary>
	private int HourMinuteSolvedCounter1,HourMinuteSolvedCounter2;
	private int KeyFoundCounter1,KeyFoundCounter2;
	private int KeySolvedCounter1,KeySolvedCounter2;
	private int PizzaSolvedCounter1,PizzaSolvedCounter2;
	private int StickTakenCounter1,StickTakenCounter2;
	private int StickFoundCounter1,StickFoundCounter2;
	private int PictureTurnedCounter1,PictureTurnedCounter2;
	private int BadgeTakenCounter1,BadgeTakenCounter2;
	private int KeyATakenCounter1,KeyATakenCounter2;

	/// <summary>
	/// Set to true by a set method when Start restores that step from saved data. Update tests it
	/// so the animated action is skipped for restored steps.
	/// </summary>
	bool _setHourMinuteSolved,_setKeyFound,_setKeySolved;
	bool _setPizzaSolved,_setStickTaken,_setStickFound;
	bool _setPictureTurned,_setBadgeTaken,_setKeyATaken;

	/// <summary>
	/// A pair of alternating latches used at the end of Update. See the comment there for the
	/// sequence.
	/// </summary>
	int clickedNull,clickedNotNull;


	/// <summary>
	/// Resolves references by name. It scans direct children only, plus badge inside hidingBadge
	/// and the two pointers inside hidingKeyHole. Children with other names are ignored. A missing
	/// child leaves its field null, and Start, Update or the set methods then fail when they call
	/// into it.
	/// </summary>
	void Awake () {
		_audio = GetComponent<AudioSource> ();
		foreach (Transform t in this.transform) {
			switch(t.name){
			case "pizza1":
				pizza1 = t;
				// Every piece starts invisible. setKeySolved or action_KeySolved later enables all
				// twelve renderers together.
				pizza1.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza2":
				pizza2 = t;
				pizza2.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza3":
				pizza3 = t;
				pizza3.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza4":
				pizza4 = t;
				pizza4.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza5":
				pizza5 = t;
				pizza5.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza6":
				pizza6 = t;
				pizza6.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza7":
				pizza7 = t;
				pizza7.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza8":
				pizza8 = t;
				pizza8.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza9":
				pizza9 = t;
				pizza9.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza10":
				pizza10 = t;
				pizza10.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza11":
				pizza11 = t;
				pizza11.GetComponent<Renderer>().enabled = false;
				break;
			case "pizza12":
				pizza12 = t;
				pizza12.GetComponent<Renderer>().enabled = false;
				break;
			case "mirrorKey":
				mirrorKey = t;
				// The key is neither clickable nor visible until the key-found step turns on its
				// collider and renderer.
				mirrorKey.GetComponent<Collider>().enabled = false;
				mirrorKey.GetComponent<Renderer>().enabled = false;
				break;
			case "mirror1":mirror1 = t;break;
			case "leftDoor":leftDoor = t;break;
			case "rightDoor":rightDoor = t;break;
			case "mirrorStick":mirrorStick = t;break;
			case "hidingBadge":
				hidingBadge = t;
				foreach(Transform insider in hidingBadge){
					switch(insider.name){
					case "badge":
						badge = insider;
						break;
					}
				}
				break;
			case "hidingKeyCover":hidingKeyCover = t;break;
			case "hidingKeyHole":
				hidingKeyHole = t;
				foreach(Transform insider in hidingKeyHole){
					switch(insider.name){
					case "hourPointer":hourPointer = insider;break;
					case "minutePointer":minutePointer = insider;break;
					}
				}
				break;
			case "mirrorStick2":mirrorStick2 = t;break;
			case "pictureSpin":pictureSpin = t;break;
			case "keyA":keyA = t;break;
			}
		}
	}
	void Start () {
		// Registers the grabbable objects in Data.removeableObjects by name. mirrorStick2 is
		// stored under the key "mirrorStick", which is the name it is given when the first stick
		// is taken.
		Data.removeableObjects.Add (badge.name, badge);
		Data.removeableObjects.Add ("mirrorStick", mirrorStick2);
		Data.removeableObjects.Add (keyA.name, keyA);
		//设置开局
		setHourMinuteSolved (Data.mirror_HourMinuteSolved);
		setKeyFound (Data.mirror_KeyFound);
		setKeySolved (Data.mirror_KeySolved);
		setPizzaSolved (Data.mirror_PizzaSolved);
		setStickTaken (Data.mirror_StickTaken);
		setStickFound (Data.mirror_StickFound);
		setPictureTurned (Data.mirror_PictureTurned);
		setBadgeTaken (Data.mirror_BadgeTaken);
		setKeyATaken (Data.mirror_KeyATaken);
	}
	void Update () {
		// The readiness check below runs even when the camera is inactive. The step logic that
		// follows runs only when the camera is active, the camera systems are ready and
		// preventFirstGo is true.
		activate = smoothOrbitCam.isActivate();

		checkIf_Behavior_IsReady();

		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {

			// Collider gating runs before the detect methods, so each detect sees this frame's
			// clickable state.
			check_CloserPoint_ColliderEnableOrNot();

			//step 1-1
			if (!Data.mirror_HourMinuteSolved) {
				// The clock is polled until solved. After the flag turns true, the else branch
				// runs the action once, unless Start already restored this step and set
				// _setHourMinuteSolved.
				detact_HourMinuteSolvedOrNot();
			}else if (Data.mirror_HourMinuteSolved && !_setHourMinuteSolved) {
				action_HourMinuteSolved();
			}
			//step 1-2
			if (!Data.mirror_KeyFound && Data.mirror_HourMinuteSolved) {
				// Every later step follows the same pattern: it is detected only once its
				// prerequisite flag is true, and acted on only if it was not restored at load.
				detact_KeyFoundOrNot();
			}else if (Data.mirror_KeyFound && Data.mirror_HourMinuteSolved && !_setKeyFound) {
				action_KeyFound();
			}
			//step2-1
			if (!Data.mirror_KeySolved && Data.mirror_KeyFound) {
				detact_KeySolvedOrNot();
			}else if (Data.mirror_KeySolved && Data.mirror_KeyFound && !_setKeySolved ) {
				action_KeySolved();
			}
			//step 2-2
			if (!Data.mirror_PizzaSolved && Data.mirror_KeySolved) {
				detact_PizzaSolvedOrNot ();
			} else if (Data.mirror_PizzaSolved && Data.mirror_KeySolved && !_setPizzaSolved) {
				action_PizzaSolved();
			}
			//step 2-3
			if (!Data.mirror_StickTaken && Data.mirror_PizzaSolved) {
				// The stick can be taken only after the pieces are solved and the side doors have
				// been opened by action_PizzaSolved.
				detact_StickTakenOrNot();
			}else if (Data.mirror_StickTaken && Data.mirror_PizzaSolved && !_setStickTaken) {
				action_StickTaken();
			}
			//step 2-4
			if (!Data.mirror_StickFound && Data.mirror_StickTaken) {
				detact_StickFoundOrNot ();
			}else if (Data.mirror_StickFound && Data.mirror_StickTaken && !_setStickFound) {
				action_StickFound();
			}
			//step 2-5
			if (!Data.mirror_PictureTurned && Data.mirror_StickFound) {
				detact_PictureTurnedOrNot();
			}else if (Data.mirror_PictureTurned && Data.mirror_StickFound && !_setPictureTurned) {
				action_PictureTurned();
			}
			//step2-6
			if (!Data.mirror_BadgeTaken && Data.mirror_PictureTurned) {
				// The badge can be taken only after the picture has been turned and hidingBadge
				// has been opened.
				detact_BadgeTakenOrNot();
			}else if (Data.mirror_BadgeTaken && Data.mirror_PictureTurned && !_setBadgeTaken) {
				action_BadgeTaken();
			}
			//step 2-7
			if (!Data.mirror_KeyATaken) {
				// Unlike the other steps, this one has no prerequisite and is polled from the
				// first active frame.
				detact_KeyATakenOrNot();
			}else if (Data.mirror_KeyATaken && !_setKeyATaken) {
				action_KeyATaken();
			}


			// Trace: when clickedTargetCloserPoint becomes null with clickedNull at 0, clickedNull
			// becomes 1, every piece gets stopDragging, and clickedNotNull is cleared. Later null
			// frames do nothing. When CloserPoint5 is clicked with clickedNotNull at 0,
			// clickedNotNull becomes 1 and clickedNull is cleared, so the next null frame releases
			// the pieces once again.
			if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0) {
				clickedNull++;
				if (clickedNull == 1) {
					pizza1.GetComponent<DragRigidbody> ().stopDragging ();
					pizza2.GetComponent<DragRigidbody> ().stopDragging ();
					pizza3.GetComponent<DragRigidbody> ().stopDragging ();
					pizza4.GetComponent<DragRigidbody> ().stopDragging ();
					pizza5.GetComponent<DragRigidbody> ().stopDragging ();
					pizza6.GetComponent<DragRigidbody> ().stopDragging ();
					pizza7.GetComponent<DragRigidbody> ().stopDragging ();
					pizza8.GetComponent<DragRigidbody> ().stopDragging ();
					pizza9.GetComponent<DragRigidbody> ().stopDragging ();
					pizza10.GetComponent<DragRigidbody> ().stopDragging ();
					pizza11.GetComponent<DragRigidbody> ().stopDragging ();
					pizza12.GetComponent<DragRigidbody> ().stopDragging ();
					clickedNotNull = 0;
				}else if(clickedNull > 10){clickedNull = 2;}
			}else if (smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals ("CloserPoint5") && clickedNotNull == 0) {
				clickedNotNull++;
				if (clickedNotNull == 1) {
					clickedNull = 0;
				}else if(clickedNotNull > 10){clickedNotNull = 2;}
			}
		}
	}

	/// <summary>
	/// Load-time version of the clock step. It sets the hand angles directly (z = 50 and 180),
	/// disables their colliders and opens the cover, with no sound or camera move.
	/// </summary>
	private void setHourMinuteSolved(bool HourMinuteSolved){
		if (HourMinuteSolved) {
			hourPointer.GetComponent<Collider> ().enabled = false;
			hourPointer.localEulerAngles = new Vector3 (hourPointer.localEulerAngles.x, hourPointer.localEulerAngles.y, 50);
			minutePointer.GetComponent<Collider> ().enabled = false;
			minutePointer.localEulerAngles = new Vector3 (minutePointer.localEulerAngles.x, minutePointer.localEulerAngles.y, 180);
			hidingKeyHole.GetComponent<Animation> ().Play ("hidingKeyHole_Open");
			_setHourMinuteSolved = true;
		}
	}
	/// <summary>
	/// Same end state as action_KeyFound: the key gets physics, a collider and visibility.
	/// </summary>
	private void setKeyFound(bool KeyFound){
		if (KeyFound) {
			mirrorKey.GetComponent<Rigidbody> ().isKinematic = false;
			mirrorKey.GetComponent<Collider> ().enabled = true;
			mirrorKey.GetComponent<Renderer> ().enabled = true;
			 _setKeyFound = true;
		}
	}
	/// <summary>
	/// Unlike action_KeySolved, this snaps the key to z = 90. It also shows all pieces and lowers
	/// the mirror at once instead of after a delay.
	/// </summary>
	private void setKeySolved(bool setKeySolved){
		if (setKeySolved) {
			mirrorKey.localEulerAngles = new Vector3 (mirrorKey.localEulerAngles.x, mirrorKey.localEulerAngles.y, 90);
			mirrorKey.GetComponent<Collider> ().enabled = false;
			pizza1.GetComponent<Renderer> ().enabled = pizza2.GetComponent<Renderer> ().enabled = pizza3.GetComponent<Renderer> ().enabled = pizza4.GetComponent<Renderer> ().enabled = pizza5.GetComponent<Renderer> ().enabled = pizza6.GetComponent<Renderer> ().enabled = pizza7.GetComponent<Renderer> ().enabled = pizza8.GetComponent<Renderer> ().enabled = pizza9.GetComponent<Renderer> ().enabled = pizza10.GetComponent<Renderer> ().enabled = pizza11.GetComponent<Renderer> ().enabled = pizza12.GetComponent<Renderer> ().enabled = true;
			mirror1.GetComponent<Animation> ().Play ("bigMirror_Down");
			_setKeySolved = true;
		}
	}
	/// <summary>
	/// Opens both doors and freezes every piece as kinematic so they can no longer be turned.
	/// </summary>
	private void setPizzaSolved(bool PizzaSolved){
		if (PizzaSolved) {
			leftDoor.GetComponent<Animation> ().Play ("leftDoor_Open");
			rightDoor.GetComponent<Animation> ().Play ("rightDoor_Open");
			pizza1.GetComponent<Rigidbody> ().isKinematic = pizza2.GetComponent<Rigidbody> ().isKinematic = pizza3.GetComponent<Rigidbody> ().isKinematic = pizza4.GetComponent<Rigidbody> ().isKinematic = pizza5.GetComponent<Rigidbody> ().isKinematic = pizza6.GetComponent<Rigidbody> ().isKinematic = pizza7.GetComponent<Rigidbody> ().isKinematic = pizza8.GetComponent<Rigidbody> ().isKinematic = pizza9.GetComponent<Rigidbody> ().isKinematic = pizza10.GetComponent<Rigidbody> ().isKinematic = pizza11.GetComponent<Rigidbody> ().isKinematic = pizza12.GetComponent<Rigidbody> ().isKinematic = true;
			_setPizzaSolved = true;
		}
	}
	/// <summary>
	/// Swaps the sticks by name, closes the doors, raises the mirror and hides the pieces. These
	/// are the same results the three chained coroutines reach live, but applied instantly.
	/// </summary>
	private void setStickTaken(bool StickTaken){
		if (StickTaken) {
			mirrorStick.name = "taken";
			mirrorStick.gameObject.SetActive (false);
			mirrorStick2.name = "mirrorStick";
			leftDoor.GetComponent<Animation> ().Play ("leftDoor_Close");
			rightDoor.GetComponent<Animation> ().Play ("rightDoor_Close");
			mirror1.GetComponent<Animation> ().Play ("bigMirror_Up");
			pizza1.GetComponent<Renderer> ().enabled = pizza2.GetComponent<Renderer> ().enabled = pizza3.GetComponent<Renderer> ().enabled = pizza4.GetComponent<Renderer> ().enabled = pizza5.GetComponent<Renderer> ().enabled = pizza6.GetComponent<Renderer> ().enabled = pizza7.GetComponent<Renderer> ().enabled = pizza8.GetComponent<Renderer> ().enabled = pizza9.GetComponent<Renderer> ().enabled = pizza10.GetComponent<Renderer> ().enabled = pizza11.GetComponent<Renderer> ().enabled = pizza12.GetComponent<Renderer> ().enabled = false;
			 _setStickTaken = true;
		}
	}
	/// <summary>
	/// Lets pictureSpin move physically and carries the second stick with it as a child.
	/// </summary>
	private void setStickFound(bool StickFound){
		if (StickFound) {
			pictureSpin.GetComponent<Rigidbody> ().isKinematic = false;
			mirrorStick2.GetComponent<Renderer> ().enabled = true;
			mirrorStick2.parent = pictureSpin;
			_setStickFound = true;
		}
	}
	/// <summary>
	/// Puts the picture at z = 180, disables the stick's collider and opens hidingBadge.
	/// </summary>
	private void setPictureTurned(bool PictureTurned){
		if (PictureTurned) {
			mirrorStick2.GetComponent<Collider> ().enabled = false;
			pictureSpin.localEulerAngles = new Vector3 (pictureSpin.localEulerAngles.x, pictureSpin.localEulerAngles.y, 180);
			hidingBadge.GetComponent<Animation> ().Play ("hidingBadge_Open");
			_setPictureTurned = true;
		}
	}
	/// <summary>
	/// Hides the badge, opens door2 and enables both door3 colliders. These are the same end
	/// effects as the observe-camera sequence, without switching cameras.
	/// </summary>
	private void setBadgeTaken(bool BadgeTaken){
		if (BadgeTaken) {
			badge.GetComponent<Collider> ().enabled = badge.GetComponent<Renderer>().enabled = false;
			door2.GetComponent<Animation> ().Play ("door2_Open");
			door3_Out.GetComponent<Collider> ().enabled = door3_In.GetComponent<Collider> ().enabled = true;
			_setBadgeTaken = true;
		}
	}
	/// <summary>
	/// Makes keyA unclickable and invisible.
	/// </summary>
	private void setKeyATaken(bool KeyATaken){
		if (KeyATaken) {
			keyA.GetComponent<Collider> ().enabled = keyA.GetComponent<Renderer> ().enabled = false;
			_setKeyATaken = true;
		}
	}

	/// <summary>
	/// Runs its body once, on the first frame Data.CameraSystemsAreReady is true. It seeds each
	/// piece's RotateLikeLocker with a starting value. If the pieces are already solved, all twelve
	/// are reseeded to the same value, which keeps them consistent with the all-equal solved
	/// condition. The hour hand is seeded only while the clock is unsolved.
	/// </summary>
	private void checkIf_Behavior_IsReady(){
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1) {
				pizza1.GetComponent<RotateLikeLocker>().setValue(pizza1.transform.name, 7);
				pizza2.GetComponent<RotateLikeLocker>().setValue(pizza2.transform.name, 3);
				pizza3.GetComponent<RotateLikeLocker>().setValue(pizza3.transform.name, 7);
				pizza4.GetComponent<RotateLikeLocker>().setValue(pizza4.transform.name, 12);
				pizza5.GetComponent<RotateLikeLocker>().setValue(pizza5.transform.name, 2);
				pizza6.GetComponent<RotateLikeLocker>().setValue(pizza6.transform.name, 9);
				pizza7.GetComponent<RotateLikeLocker>().setValue(pizza7.transform.name, 4);
				pizza8.GetComponent<RotateLikeLocker>().setValue(pizza8.transform.name, 6);
				pizza9.GetComponent<RotateLikeLocker>().setValue(pizza9.transform.name, 12);
				pizza10.GetComponent<RotateLikeLocker>().setValue(pizza10.transform.name, 2);
				pizza11.GetComponent<RotateLikeLocker>().setValue(pizza11.transform.name, 7);
				pizza12.GetComponent<RotateLikeLocker>().setValue(pizza12.transform.name, 1);
				if (Data.mirror_PizzaSolved) {
					foreach (Transform p in new Transform[]{pizza1,pizza2,pizza3,pizza4,pizza5,pizza6,pizza7,pizza8,pizza9,pizza10,pizza11,pizza12}) {p.GetComponent<RotateLikeLocker>().setValue(p.name, 7);}
				}
				if (!Data.mirror_HourMinuteSolved) {hourPointer.GetComponent<RotateLikeLocker>().setValue(hourPointer.transform.name, 17);}
			}else if(CameraSystemReadyCounter > 10){CameraSystemReadyCounter = 2;}
		}
	}
	/// <summary>
	/// For each unsolved step, the object's collider is set to the inverse of its closer point's
	/// collider, every frame. Solved steps stop being gated here, so the set and action methods
	/// keep control of those colliders. mirrorStick2 is gated by two conditions that both use
	/// closerPoint3.
	/// </summary>
	private void check_CloserPoint_ColliderEnableOrNot(){
		if (!Data.mirror_HourMinuteSolved) {
			hourPointer.GetComponent<Collider> ().enabled = !closerPoint1.GetComponent<Collider> ().enabled;
			minutePointer.GetComponent<Collider> ().enabled = !closerPoint1.GetComponent<Collider> ().enabled;
		}
		if (Data.mirror_HourMinuteSolved && !Data.mirror_KeyFound) {
			mirrorKey.GetComponent<Collider> ().enabled = !closerPoint1.GetComponent<Collider> ().enabled;
		}
		if (!Data.mirror_KeyATaken) {
			hidingKeyCover.GetComponent<Collider> ().enabled = !closerPoint2.GetComponent<Collider> ().enabled;
		}
		if (!Data.mirror_StickFound) {
			mirrorStick2.GetComponent<Collider> ().enabled = !closerPoint3.GetComponent<Collider> ().enabled;
		}
		if (!Data.mirror_PictureTurned) {
			mirrorStick2.GetComponent<Collider> ().enabled = !closerPoint3.GetComponent<Collider> ().enabled;
		}
		if (!Data.mirror_PizzaSolved) {
			pizza1.GetComponent<Collider> ().enabled = pizza2.GetComponent<Collider> ().enabled = pizza3.GetComponent<Collider> ().enabled = pizza4.GetComponent<Collider> ().enabled = pizza5.GetComponent<Collider> ().enabled = pizza6.GetComponent<Collider> ().enabled = pizza7.GetComponent<Collider> ().enabled = pizza8.GetComponent<Collider> ().enabled = pizza9.GetComponent<Collider> ().enabled = pizza10.GetComponent<Collider> ().enabled = pizza11.GetComponent<Collider> ().enabled = pizza12.GetComponent<Collider> ().enabled = !closerPoint5.GetComponent<Collider> ().enabled;
		}
		//开启平行关
		if (smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals ("CloserPoint5")) {
			// While CloserPoint5 is the clicked target, the main camera follows the view changer:
			// it is orthographic when isEnd is true and perspective otherwise.
			if (closerPoint5.GetComponent<SmoothOrbitViewchanger> ().isEnd) {
				_camera.orthographic = true;
			} else {
				_camera.orthographic = false;
			}
		}
		if (!Data.mirror_StickTaken) {
			// The first stick is gated by closerPoint6, and the badge below by closerPoint4.
			mirrorStick.GetComponent<Collider> ().enabled = !closerPoint6.GetComponent<Collider> ().enabled;
		}
		if (!Data.mirror_BadgeTaken) {
			badge.GetComponent<Collider> ().enabled = !closerPoint4.GetComponent<Collider> ().enabled;
		}
	}
	/// <summary>
	/// The first block plays gearUp once per press: the counter goes 0 to 1 while either hand is
	/// pressed and resets to 0 on release. Because a press holds the counter at 1, the solve check
	/// can pass only once both hands are released. It requires hour curValue 4 and minute curValue
	/// 7.
	/// </summary>
	private void detact_HourMinuteSolvedOrNot(){
		//1.---detact_接触悬挂-------
		if (hourPointer.GetComponent<DragRigidbody>().pressing || minutePointer.GetComponent<DragRigidbody>().pressing) {
			if (HourMinuteSolvedCounter1 == 0) {
				HourMinuteSolvedCounter1++;
				if (HourMinuteSolvedCounter1 == 1) {
					_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("gearUp"));
				}
			}
		}else if(!hourPointer.GetComponent<DragRigidbody>().pressing && !minutePointer.GetComponent<DragRigidbody>().pressing){
			HourMinuteSolvedCounter1 = 0;
		}
		//----判定是否转正确---
		if (hourPointer.GetComponent<RotateLikeLocker>().curValue == 4 && 
			minutePointer.GetComponent<RotateLikeLocker>().curValue == 7 &&
			HourMinuteSolvedCounter1 == 0) 
		{
			HourMinuteSolvedCounter1++;
			if (HourMinuteSolvedCounter1 == 1) {
				Data.mirror_HourMinuteSolved = true;
				// With an empty Data.curFileName the parameterless Save is used; otherwise
				// progress is saved under that file name. Every detect method saves this way right
				// after setting its flag.
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(HourMinuteSolvedCounter1 > 10){HourMinuteSolvedCounter1 = 2;}
		}
	}
	/// <summary>
	/// Runs once. It disables both hands, moves the camera to hourMinuteSolved_OtherView, and opens
	/// the cover with a sound one second later.
	/// </summary>
	private void action_HourMinuteSolved(){
		if(Data.mirror_HourMinuteSolved && HourMinuteSolvedCounter2 == 0){
			HourMinuteSolvedCounter2++;
			if(HourMinuteSolvedCounter2 == 1){
				//----set_------------
				hourPointer.GetComponent<Collider> ().enabled = false;
				minutePointer.GetComponent<Collider> ().enabled = false;

				smoothOrbitCam.moveToCloserPoint(hourMinuteSolved_OtherView);
				StartCoroutine(waitSecondToOpenCover(1f));
			}else if(HourMinuteSolvedCounter2 > 10){HourMinuteSolvedCounter2 = 2;}
		}
	}
	/// <summary>
	/// activate is checked only here, before the wait. If the camera is deactivated during the
	/// second, the cover still opens.
	/// </summary>
	IEnumerator waitSecondToOpenCover(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
			hidingKeyHole.GetComponent<Animation> ().Play ("hidingKeyHole_Open");
		}
	}

	private void detact_KeyFoundOrNot(){
		// The key counts as found as soon as its CheckWasHit reports a hit. This step has no press
		// or release handling, so it fires the first frame targetWasHit is true.
		if (mirrorKey.GetComponent<CheckWasHit> ().targetWasHit && KeyFoundCounter1 == 0) {
			KeyFoundCounter1++;
			if (KeyFoundCounter1 == 1) {
				Data.mirror_KeyFound = true;
				_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("keyInsert"));
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(KeyFoundCounter1 > 10){KeyFoundCounter1 = 2;}
		}
	}
	private void action_KeyFound(){
		// Live counterpart of setKeyFound, with the same three changes. The sound has already
		// played in detect.
		if(Data.mirror_KeyFound && KeyFoundCounter2 == 0){
			KeyFoundCounter2++;
			if(KeyFoundCounter2 == 1){
				mirrorKey.GetComponent<Rigidbody> ().isKinematic = false;
				mirrorKey.GetComponent<Collider> ().enabled = true;
				mirrorKey.GetComponent<Renderer>().enabled = true;
			}else if(KeyFoundCounter2 > 10){KeyFoundCounter2 = 2;}
		}
	}
	private void detact_KeySolvedOrNot(){
		// Equality test, so the key's RotateLikeSmooth percent must reach exactly 100.
		if (mirrorKey.GetComponent<RotateLikeSmooth>().percent == 100 && 
			KeySolvedCounter1 == 0) 
		{
			KeySolvedCounter1++;
			if (KeySolvedCounter1 == 1) {
				Data.mirror_KeySolved = true;
				_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("keyOpen"));
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(KeySolvedCounter1 > 10){KeySolvedCounter1 = 2;}
		}
	}
	private void action_KeySolved(){
		// Shows the pieces and returns the camera to its first layer right away. The mirror comes
		// down with a sound 1.5 seconds later. The key's rotation is left wherever the player
		// turned it.
		if(Data.mirror_KeySolved && KeySolvedCounter2 == 0){
			KeySolvedCounter2++;
			if(KeySolvedCounter2 == 1){
				mirrorKey.GetComponent<Collider> ().enabled = false;
				pizza1.GetComponent<Renderer> ().enabled = pizza2.GetComponent<Renderer> ().enabled = pizza3.GetComponent<Renderer> ().enabled = pizza4.GetComponent<Renderer> ().enabled = pizza5.GetComponent<Renderer> ().enabled = pizza6.GetComponent<Renderer> ().enabled = pizza7.GetComponent<Renderer> ().enabled = pizza8.GetComponent<Renderer> ().enabled = pizza9.GetComponent<Renderer> ().enabled = pizza10.GetComponent<Renderer> ().enabled = pizza11.GetComponent<Renderer> ().enabled = pizza12.GetComponent<Renderer> ().enabled = true;
				smoothOrbitCam.backToFirstLayer();
				StartCoroutine (waitSecondToDownMirror (1.5f));
			}else if(KeySolvedCounter2 > 10){KeySolvedCounter2 = 2;}
		}
	}
	IEnumerator waitSecondToDownMirror(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("woodSlide"));
			mirror1.GetComponent<Animation> ().Play ("bigMirror_Down");
		}
	}

	/// <summary>
	/// Same press and release pattern as the clock, with gearUp2. The solve check compares
	/// neighbouring pieces in a ring, from 1 to 2 and on to 12 and back to 1, so it passes only
	/// when all twelve curValue are equal. For example, eleven at 7 and one at 6 fails. It is
	/// checked only while no piece is pressed.
	/// </summary>
	private void detact_PizzaSolvedOrNot(){
		//1.---detact_接触悬挂-------
		if (pizza1.GetComponent<DragRigidbody>().pressing || pizza2.GetComponent<DragRigidbody>().pressing || pizza3.GetComponent<DragRigidbody>().pressing || pizza4.GetComponent<DragRigidbody>().pressing || pizza5.GetComponent<DragRigidbody>().pressing || pizza6.GetComponent<DragRigidbody>().pressing || pizza7.GetComponent<DragRigidbody>().pressing || pizza8.GetComponent<DragRigidbody>().pressing || pizza9.GetComponent<DragRigidbody>().pressing || pizza10.GetComponent<DragRigidbody>().pressing || pizza11.GetComponent<DragRigidbody>().pressing || pizza12.GetComponent<DragRigidbody>().pressing) {
			if (PizzaSolvedCounter1 == 0) {
				PizzaSolvedCounter1++;
				if (PizzaSolvedCounter1 == 1) {
					_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("gearUp2"));
				}
			}
		}else if(!pizza1.GetComponent<DragRigidbody>().pressing && !pizza2.GetComponent<DragRigidbody>().pressing && !pizza3.GetComponent<DragRigidbody>().pressing && !pizza4.GetComponent<DragRigidbody>().pressing && !pizza5.GetComponent<DragRigidbody>().pressing && !pizza6.GetComponent<DragRigidbody>().pressing && !pizza7.GetComponent<DragRigidbody>().pressing && !pizza8.GetComponent<DragRigidbody>().pressing && !pizza9.GetComponent<DragRigidbody>().pressing && !pizza10.GetComponent<DragRigidbody>().pressing && !pizza11.GetComponent<DragRigidbody>().pressing && !pizza12.GetComponent<DragRigidbody>().pressing){
			PizzaSolvedCounter1 = 0;
		}
		//----判定是否转正确---
		if (pizza1.GetComponent<RotateLikeLocker>().curValue == pizza2.GetComponent<RotateLikeLocker>().curValue && 
			pizza2.GetComponent<RotateLikeLocker>().curValue == pizza3.GetComponent<RotateLikeLocker>().curValue &&
			pizza3.GetComponent<RotateLikeLocker>().curValue == pizza4.GetComponent<RotateLikeLocker>().curValue && 
			pizza4.GetComponent<RotateLikeLocker>().curValue == pizza5.GetComponent<RotateLikeLocker>().curValue && 
			pizza5.GetComponent<RotateLikeLocker>().curValue == pizza6.GetComponent<RotateLikeLocker>().curValue && 
			pizza6.GetComponent<RotateLikeLocker>().curValue == pizza7.GetComponent<RotateLikeLocker>().curValue && 
			pizza7.GetComponent<RotateLikeLocker>().curValue == pizza8.GetComponent<RotateLikeLocker>().curValue && 
			pizza8.GetComponent<RotateLikeLocker>().curValue == pizza9.GetComponent<RotateLikeLocker>().curValue && 
			pizza9.GetComponent<RotateLikeLocker>().curValue == pizza10.GetComponent<RotateLikeLocker>().curValue && 
			pizza10.GetComponent<RotateLikeLocker>().curValue == pizza11.GetComponent<RotateLikeLocker>().curValue && 
			pizza11.GetComponent<RotateLikeLocker>().curValue == pizza12.GetComponent<RotateLikeLocker>().curValue && 
			pizza12.GetComponent<RotateLikeLocker>().curValue == pizza1.GetComponent<RotateLikeLocker>().curValue && 
			PizzaSolvedCounter1 == 0) 
		{
			PizzaSolvedCounter1++;
			if (PizzaSolvedCounter1 == 1) {
				Data.mirror_PizzaSolved = true;
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(PizzaSolvedCounter1 > 10){PizzaSolvedCounter1 = 2;}
		}
	}
	private void action_PizzaSolved(){
		// Forces perspective, freezes every piece as kinematic, frames pizzaSolved_OtherView, and
		// opens the two doors 1.5 seconds later.
		if(Data.mirror_PizzaSolved && PizzaSolvedCounter2 == 0){
			PizzaSolvedCounter2++;
			if(PizzaSolvedCounter2 == 1){
				//----set_------------
				_camera.orthographic = false;
				pizza1.GetComponent<Rigidbody> ().isKinematic = pizza2.GetComponent<Rigidbody> ().isKinematic = pizza3.GetComponent<Rigidbody> ().isKinematic = pizza4.GetComponent<Rigidbody> ().isKinematic = pizza5.GetComponent<Rigidbody> ().isKinematic = pizza6.GetComponent<Rigidbody> ().isKinematic = pizza7.GetComponent<Rigidbody> ().isKinematic = pizza8.GetComponent<Rigidbody> ().isKinematic = pizza9.GetComponent<Rigidbody> ().isKinematic = pizza10.GetComponent<Rigidbody> ().isKinematic = pizza11.GetComponent<Rigidbody> ().isKinematic = pizza12.GetComponent<Rigidbody> ().isKinematic = true;
				smoothOrbitCam.moveToCloserPoint(pizzaSolved_OtherView);
				StartCoroutine(waitSecondToOpenLeftRightDoors(1.5f));
			}else if(PizzaSolvedCounter2 > 10){PizzaSolvedCounter2 = 2;}
		}
	}
	private void detact_StickTakenOrNot(){
		// Triggered by GrabIt_Rigidbody.hasBeenTaken on the first stick. The grab sound uses
		// volume 0.3.
		if (mirrorStick.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && 
			StickTakenCounter1 == 0) 
		{
			StickTakenCounter1++;
			if (StickTakenCounter1 == 1) {
				Data.mirror_StickTaken = true;
				_audio.volume = 0.3f;_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(StickTakenCounter1 > 10){StickTakenCounter1 = 2;}
		}
	}
	private void action_StickTaken(){
		// Renames the first stick to "taken" and deactivates it. The second stick takes the name
		// "mirrorStick", matching the key it was registered under in Start. The close sequence
		// then runs: after 3 s the doors close, 1 s later the mirror rises, and 1.2 s after that
		// the pieces hide. That is 5.2 s in total.
		if(Data.mirror_StickTaken && StickTakenCounter2 == 0){
			StickTakenCounter2++;
			if(StickTakenCounter2 == 1){
				mirrorStick.name = "taken";
				mirrorStick.gameObject.SetActive (false);
				mirrorStick2.name = "mirrorStick";
				StartCoroutine(waitSecondToCloseLeftRightDoors(3f));
			}else if(StickTakenCounter2 > 10){StickTakenCounter2 = 2;}
		}
	}
	/// <summary>
	/// Each link in this chain checks activate when it starts. If the camera is inactive at that
	/// moment, that link and every later one are skipped.
	/// </summary>
	IEnumerator  waitSecondToCloseLeftRightDoors(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			smoothOrbitCam.backToFirstLayer();
			_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("woodSlide2"));
			leftDoor.GetComponent<Animation> ().Play ("leftDoor_Close");
			rightDoor.GetComponent<Animation> ().Play ("rightDoor_Close");
			StartCoroutine (waitSecondToUpMirror (1f));
		}
	}
	IEnumerator  waitSecondToUpMirror(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("woodSlide"));
			mirror1.GetComponent<Animation> ().Play ("bigMirror_Up");
			StartCoroutine (waitSecondToDisablePizzas(1.2f));
		}
	}
	/// <summary>
	/// Last link of the stick-taken chain. It hides all twelve pieces after the mirror has gone
	/// back up.
	/// </summary>
	IEnumerator  waitSecondToDisablePizzas(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			pizza1.GetComponent<Renderer> ().enabled = pizza2.GetComponent<Renderer> ().enabled = pizza3.GetComponent<Renderer> ().enabled = pizza4.GetComponent<Renderer> ().enabled = pizza5.GetComponent<Renderer> ().enabled = pizza6.GetComponent<Renderer> ().enabled = pizza7.GetComponent<Renderer> ().enabled = pizza8.GetComponent<Renderer> ().enabled = pizza9.GetComponent<Renderer> ().enabled = pizza10.GetComponent<Renderer> ().enabled = pizza11.GetComponent<Renderer> ().enabled = pizza12.GetComponent<Renderer> ().enabled = false;
		}
	}
		
	/// <summary>
	/// Started by action_PizzaSolved. It opens both doors with a sound.
	/// </summary>
	IEnumerator  waitSecondToOpenLeftRightDoors(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("woodSlide2"));
			leftDoor.GetComponent<Animation> ().Play ("leftDoor_Open");
			rightDoor.GetComponent<Animation> ().Play ("rightDoor_Open");
		}
	}

	private void detact_StickFoundOrNot(){
		// The stick is found when the second stick's CheckWasHit reports a hit. The impact sound
		// and a save follow.
		if (mirrorStick2.GetComponent<CheckWasHit> ().targetWasHit && 
			StickFoundCounter1 == 0) 
		{
			StickFoundCounter1++;
			if (StickFoundCounter1 == 1) {
				Data.mirror_StickFound = true;
				_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("metalImpact"));
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(StickFoundCounter1 > 10){StickFoundCounter1 = 2;}
		}
	}
	private void action_StickFound(){
		// pictureSpin is made non-kinematic and becomes the parent of mirrorStick2, so the stick
		// turns along with the picture.
		if(Data.mirror_StickFound && StickFoundCounter2 == 0){
			StickFoundCounter2++;
			if(StickFoundCounter2 == 1){
				//-----set-------------
				pictureSpin.GetComponent<Rigidbody> ().isKinematic = false;
				mirrorStick2.GetComponent<Renderer> ().enabled = true;
				mirrorStick2.parent = pictureSpin;
			}else if(StickFoundCounter2 > 10){StickFoundCounter2 = 2;}
		}
	}
	/// <summary>
	/// woodSlide2 plays once per press of the picture. The turn counts only when RotateLikeSmooth
	/// reaches exactly 100 while the picture is not pressed, because a press holds the counter at
	/// 1.
	/// </summary>
	private void detact_PictureTurnedOrNot(){
		//1.---detact_接触悬挂-------
		if (pictureSpin.GetComponent<DragRigidbody>().pressing && PictureTurnedCounter1 == 0) {
			PictureTurnedCounter1++;
			if (PictureTurnedCounter1 == 1) {
				_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("woodSlide2"));
			}
		}else if(!pictureSpin.GetComponent<DragRigidbody>().pressing){
			PictureTurnedCounter1 = 0;
		}

		if (pictureSpin.GetComponent<RotateLikeSmooth>().percent == 100 && 
			PictureTurnedCounter1 == 0) 
		{
			PictureTurnedCounter1++;
			if (PictureTurnedCounter1 == 1) {
				Data.mirror_PictureTurned = true;
				_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("buttonUp"));
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(PictureTurnedCounter1 > 10){PictureTurnedCounter1 = 2;}
		}
	}
	private void action_PictureTurned(){
		// Disables the stick's collider, frames pictureTurned_OtherView, and opens hidingBadge
		// with a spin sound 1.2 seconds later.
		if(Data.mirror_PictureTurned && PictureTurnedCounter2 == 0){
			PictureTurnedCounter2++;
			if(PictureTurnedCounter2 == 1){
				//-----set------------
				mirrorStick2.GetComponent<Collider> ().enabled = false;
				smoothOrbitCam.moveToCloserPoint(pictureTurned_OtherView);
				StartCoroutine(waitSecondToSpinBadge(1.2f));
			}else if(PictureTurnedCounter2 > 10){PictureTurnedCounter2 = 2;}
		}
	}
	IEnumerator  waitSecondToSpinBadge(float second){
		if (activate) {
			yield return new WaitForSeconds (second);
			_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("woodSpin"));
			hidingBadge.GetComponent<Animation> ().Play ("hidingBadge_Open");
		}
	}

	private void detact_BadgeTakenOrNot(){
		// Triggered when the badge's GrabIt_Rigidbody reports it was taken.
		if (badge.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && 
			BadgeTakenCounter1 == 0) 
		{
			BadgeTakenCounter1++;
			if (BadgeTakenCounter1 == 1) {
				Data.mirror_BadgeTaken = true;
				_audio.volume = 0.3f;_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(BadgeTakenCounter1 > 10){BadgeTakenCounter1 = 2;}
		}
	}
	private void action_BadgeTaken(){
		// Hides the badge right away. After 3.2 s the observe camera takes over, 0.5 s later door2
		// opens, and 2 s after that control returns: 5.7 s in all. Unlike the other coroutines,
		// these three do not check activate.
		if(Data.mirror_BadgeTaken && BadgeTakenCounter2 == 0){
			BadgeTakenCounter2++;
			if(BadgeTakenCounter2 == 1){
				//-----set-------
				badge.GetComponent<Collider> ().enabled = badge.GetComponent<Renderer> ().enabled = false;
				StartCoroutine(waitSecondForObserveCamera_Door2(3.2f));
			}else if(BadgeTakenCounter2 > 10){BadgeTakenCounter2 = 2;}
		}
	}
	/// <summary>
	/// Turns off the orbit camera's audio and activation before enabling the observe camera's
	/// listener and camera, so only one listener is on at a time.
	/// </summary>
	IEnumerator  waitSecondForObserveCamera_Door2(float second){
		yield return new WaitForSeconds (second);
		smoothOrbitCam.setAudioEnable (false);
		smoothOrbitCam.setActivate (false);
		observeCamera_door2.GetComponent<AudioListener> ().enabled = true;
		observeCamera_door2.GetComponent<Camera> ().enabled = true;
		StartCoroutine (waitSecondToOpenDoor2 (0.5f));
	}
	/// <summary>
	/// Opens door2 and enables both door3 colliders while the observe camera is showing the door.
	/// </summary>
	IEnumerator  waitSecondToOpenDoor2(float second){
		yield return new WaitForSeconds (second);
		_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("woodDoorSlideUp"));
		door2.GetComponent<Animation> ().Play ("door2_Open");
		door3_Out.GetComponent<Collider> ().enabled = door3_In.GetComponent<Collider> ().enabled = true;
		StartCoroutine (waitSecondToGoBackLastCameraSystem (2f));
	}
	/// <summary>
	/// Reverses the switch: the observe camera's listener and camera are turned off before the
	/// orbit camera's audio and activation are restored.
	/// </summary>
	IEnumerator  waitSecondToGoBackLastCameraSystem(float second){
		yield return new WaitForSeconds (second);
		observeCamera_door2.GetComponent<AudioListener> ().enabled = false;
		observeCamera_door2.GetComponent<Camera> ().enabled = false;
		smoothOrbitCam.setAudioEnable(true);
		smoothOrbitCam.setActivate (true);
	}

	/// <summary>
	/// woodSpin plays once per press of the cover. keyA counts as taken only while the cover is not
	/// pressed, since a press holds KeyATakenCounter1 at 1.
	/// </summary>
	private void detact_KeyATakenOrNot(){
		//1.---detact_接触悬挂-------
		if (hidingKeyCover.GetComponent<DragRigidbody> ().pressing && KeyATakenCounter1 == 0) {
			KeyATakenCounter1++;
			if (KeyATakenCounter1 == 1) {
				_audio.volume = 0.5f;_audio.PlayOneShot(Sfx.getSound("woodSpin"));
			}
		}else if(!hidingKeyCover.GetComponent<DragRigidbody>().pressing){
			KeyATakenCounter1 = 0;
		}
		if (keyA.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && KeyATakenCounter1 == 0) {
			KeyATakenCounter1++;
			if (KeyATakenCounter1 == 1) {
				Data.mirror_KeyATaken = true;
				_audio.volume = 0.3f;_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				if(Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save();}
				else if(!Data.curFileName.Equals(string.Empty)){SaveFilesSecurity.Save(Data.curFileName);}
			}else if(KeyATakenCounter1 > 10){KeyATakenCounter1 = 2;}
		}
	}
	private void action_KeyATaken(){
		// Runs once after a live take and hides keyA. When keyA was restored at load, setKeyATaken
		// already did this.
		if(Data.mirror_KeyATaken && KeyATakenCounter2 == 0){
			KeyATakenCounter2++;
			if(KeyATakenCounter2 == 1){
				keyA.GetComponent<Collider> ().enabled = keyA.GetComponent<Renderer>().enabled = false;
			}else if(KeyATakenCounter2 > 10){KeyATakenCounter2 = 2;}
		}
	}
}
