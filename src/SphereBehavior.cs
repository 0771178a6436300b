/*
 * Runs a staged sphere puzzle in a fixed order: the ring, then the slider, taking keyA2, finding
 * and solving keyA2-9, then taking keyA3. Awake caches child transforms by name and fills
 * Data.KeyAs. Start replays any stages already recorded in the static Data flags, so a loaded game
 * shows those results at once without sounds or camera moves. Each Update, while the orbit camera
 * is active and the camera systems are ready, a detect method watches the current stage's part,
 * then sets that stage's Data flag and saves. On a later frame the matching action method shows
 * the result with sound, camera moves and delayed coroutines.
 */
using UnityEngine;
using System.Collections;

public class SphereBehavior : MonoBehaviour
{

	/// <summary>
	/// Copied from smoothOrbitCam.isActivate() each Update. The coroutines read it only once,
	/// before their delay.
	/// </summary>
	private bool activate = false;

	public SmoothOrbitCam smoothOrbitCam;

	/// <summary>
	/// Camera targets. CloserPoint1 gates the ring and the slider, CloserPoint2 gates keyA2, and
	/// CloserPoint3 to 14 gate the keyA2-3 to keyA2-14 pieces. CloserPoint15's collider is switched
	/// off in Start and turned on again here only once keyA2 is solved.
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
	public GameObject CloserPoint13;
	public GameObject CloserPoint14;
	public GameObject CloserPoint15;
	
	/// <summary>
	/// Views the camera moves to after the slider stage and the keyA2-9 stage, before their delayed
	/// animations play.
	/// </summary>
	public GameObject sliderSolved_OtherView;
	public GameObject keyA2Solved_OtherView;
	
	private int CameraSystemReadyCounter = 0;
	
	/// <summary>
	/// The _set flags record that a set method already applied a stage at load, so Update does not
	/// run that stage's action method again.
	/// </summary>
	private bool _setCircleSolved = false;
	
	private bool _setSliderSolved = false;
	
	private bool _setKeyA2Taken = false;
	
	private bool _setKeyA2Found = false;
	
	private bool _setKeyA2Solved = false;
	
	private bool _setKeyA3Taken = false;
	
	/// <summary>
	/// Counter1 of each pair latches the detect step and Counter2 latches the action step. Each
	/// goes from 0 to 1 once, and the == 0 guards then keep the body from running again. The ring
	/// and slider Counter1 values are also reset to 0 on release.
	/// </summary>
	private int CircleSolvedCounter1 = 0;
	
	private int CircleSolvedCounter2 = 0;
	
	private int SliderSolvedCounter1 = 0;
	
	private int SliderSolvedCounter2 = 0;
	
	private int KeyA2TakenCounter1 = 0;
	
	private int KeyA2TakenCounter2 = 0;
	
	private int KeyA2FoundCounter1 = 0;
	
	private int KeyA2FoundCounter2 = 0;
	
	private int KeyA2SolvedCounter1 = 0;
	
	private int KeyA2SolvedCounter2 = 0;
	
	private int KeyA3TakenCounter1 = 0;
	
	private int KeyA3TakenCounter2 = 0;
	
	
	
	private Transform sphereTopCover;
	
	private Transform keyA2;
	
	private Transform keyA3;
	
	private Transform bottoms;
	
	
	
	private Transform slider;
	
	private Transform sphereRing;
	
	private Transform keyAs;
	
	private Transform keyA2_3;
	
	private Transform keyA2_4;
	
	private Transform keyA2_5;
	
	private Transform keyA2_6;
	
	private Transform keyA2_7;
	
	private Transform keyA2_8;
	
	private Transform keyA2_9;
	
	private Transform keyA2_10;
	
	private Transform keyA2_11;
	
	private Transform keyA2_12;
	
	private Transform keyA2_13;
	
	private Transform keyA2_14;

	/// <summary>
	/// Alternating latches for click handling. Each one is reset to 0 when the other fires, so
	/// dragging is stopped once each time the clicked target becomes none.
	/// </summary>
	private int clickedNull = 0;
	
	private int clickedNotNull = 0;

	[HideInInspector]
	public AudioSource _audio;

	void Awake()
	{
		// Only direct children are matched, and only by exact name. Every named child must exist,
		// because later code calls into these fields without null checks.
		_audio = GetComponent<AudioSource>();
		foreach (Transform child in transform)
		{
			switch (child.name){//we can use this switch to find the right objects in our scene!
			case "keyA2":
				keyA2 = child;
				break;
			case "keyA3":
				keyA3 = child;
				break;
			case "keyAs":
				keyAs = child;
				// The list is replaced on each Awake. The keyAs children are hidden and added to
				// it in hierarchy order.
				Data.KeyAs = new ArrayList();
				Data.KeyAs.Clear();
				foreach (Transform t in child)
				{
					switch(t.name){
					case "keyA2-3":
						keyA2_3 = t;
						keyA2_3.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_3);
						break;
					case "keyA2-4":
						keyA2_4 = t;
						keyA2_4.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_4);
						break;
					case "keyA2-5":
						keyA2_5 = t;
						keyA2_5.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_5);
						break;
					case "keyA2-6":
						keyA2_6 = t;
						keyA2_6.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_6);
						break;
					case "keyA2-7":
						keyA2_7 = t;
						keyA2_7.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_7);
						break;
					case "keyA2-8":
						keyA2_8 = t;
						keyA2_8.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_8);
						break;
					case "keyA2-9":
						keyA2_9 = t;
						keyA2_9.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_9);
						break;
					case "keyA2-10":
						keyA2_10 = t;
						keyA2_10.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_10);
						break;
					case "keyA2-11":
						keyA2_11 = t;
						keyA2_11.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_11);
						break;
					case "keyA2-12":
						keyA2_12 = t;
						keyA2_12.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_12);
						break;
					case "keyA2-13":
						keyA2_13 = t;
						keyA2_13.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_13);
						break;
					case "keyA2-14":
						keyA2_14 = t;
						keyA2_14.GetComponent<Renderer>().enabled = false;
						Data.KeyAs.Add(keyA2_14);
						break;
					}
				}
				break;
			case "sphereRing":
				sphereRing = child;
				break;
			case "slider":
				slider = child;
				break;
			case "sphereTopCover":
				sphereTopCover = child;
				break;
			case "bottoms":
				bottoms = child;
				break;
			}
		}
	}

	void Start () {
		// Start runs after Awake, so keyA2 and keyA3 are already cached. The set calls below run
		// in puzzle order. For example, setKeyA2Solved turns CloserPoint15's collider back on
		// after it is disabled here.
		Data.removeableObjects.Add("keyA2",keyA2);
		Data.removeableObjects.Add("keyA3",keyA3);
		CloserPoint15.GetComponent<Collider>().enabled = false;
		setCircleSolved(Data.sphere_CircleSolved);
		setSliderSolved(Data.sphere_SliderSolved);
		setKeyA2Taken(Data.sphere_KeyA2Taken);
		setKeyA2Found(Data.sphere_KeyA2Found);
		setKeyA2Solved(Data.sphere_KeyA2Solved);
		setKeyA3Taken(Data.sphere_KeyA3Taken);
	}

	
	
	void Update () {
		// Nothing advances unless the orbit camera is active, Data.CameraSystemsAreReady is true
		// and smoothOrbitCam.preventFirstGo is true.
		activate = smoothOrbitCam.isActivate();
		checkIf_Behavior_IsReady();
		if (activate){
			if(Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo){
				check_CloserPoint_ColliderEnableOrNot();
				// Every stage follows one pattern. While its flag is false and the previous
				// stage's flag is true, the detect method watches for it. Once the flag is true
				// and no set method handled it at load, the action method runs. Because these are
				// if/else-if pairs, an action runs on the frame after its detection.
				if (!Data.sphere_CircleSolved && Data.book_GameSolved){
					detact_CircleSolvedOrNot();
				}
				else if (Data.sphere_CircleSolved && Data.book_GameSolved && !_setCircleSolved){
					action_CircleSolved();
				}
				if (!Data.sphere_SliderSolved && Data.sphere_CircleSolved){
					detact_SliderSolvedOrNot();
				}
				else if (Data.sphere_SliderSolved && Data.sphere_CircleSolved && !_setSliderSolved){
					action_SliderSolved();
				}
				if (!Data.sphere_KeyA2Taken && Data.sphere_SliderSolved){
					detact_KeyA2TakenOrNot();
				}
				else if (Data.sphere_KeyA2Taken && Data.sphere_SliderSolved && !_setKeyA2Taken){
					action_KeyA2Taken();
				}
				if (!Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
					detact_KeyA2FoundOrNot();
				}
				else if (Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken && !_setKeyA2Found){
					action_KeyA2Found();
				}	
				if (!Data.sphere_KeyA2Solved && Data.sphere_KeyA2Found){
					detact_KeyA2SolvedOrNot();
				}
				else if (Data.sphere_KeyA2Solved && Data.sphere_KeyA2Found && !_setKeyA2Solved){
					action_KeyA2Solved();
				}
				if (!Data.sphere_KeyA3Taken && Data.sphere_KeyA2Solved){
					detact_KeyA3TakenOrNot();
				}
				else if (Data.sphere_KeyA3Taken && Data.sphere_KeyA2Solved && !_setKeyA3Taken){
					action_KeyA3Taken();
				}
				// When no closer point is clicked, ring and slider dragging are stopped once and
				// the CloserPoint1 latch is re-armed. Example: clicking CloserPoint1 gives
				// clickedNotNull 1 and clickedNull 0. Deselecting then gives clickedNull 1, calls
				// stopDragging, and sets clickedNotNull back to 0.
				if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0){
					clickedNull++;
					if (clickedNull == 1){
						sphereRing.GetComponent<DragRigidbody>().stopDragging();
						slider.GetComponent<DragRigidbody>().stopDragging();
						clickedNotNull = 0;
					}
					else if (clickedNull > 10){
						clickedNull = 2;
					}
				}
				else if (smoothOrbitCam.clickedTargetCloserPoint != null 
				         && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint1") && clickedNotNull == 0){
					clickedNotNull++;
					if (clickedNotNull == 1){
						clickedNull = 0;
					}
					else if (clickedNotNull > 10){
						clickedNotNull = 2;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Load-time form of the ring result. It sets the ring's Y angle to 180, keeps X and Z, and
	/// disables the ring's collider without any sound.
	/// </summary>
	private void setCircleSolved(bool CircleSolved){
		if (CircleSolved){
			sphereRing.localEulerAngles = new Vector3(
				sphereRing.localEulerAngles.x, 
				180.0f, 
				sphereRing.localEulerAngles.z);
			sphereRing.GetComponent<Collider>().enabled = false;
			_setCircleSolved = true;
		}
	}
	
	/// <summary>
	/// Puts the slider at a fixed end rotation and disables it and CloserPoint1. It plays the
	/// cover-open animation straight away, without the camera move or the delay.
	/// </summary>
	private void setSliderSolved(bool SliderSolved){
		if (SliderSolved){
			slider.localEulerAngles = new Vector3(
				-0.0007632736f,
				270.3201f, 
				40.0f);
			slider.GetComponent<Collider>().enabled = false;
			CloserPoint1.SetActive(false);
			sphereTopCover.GetComponent<Animation>().Play("sphereTopCover_Open");
			_setSliderSolved = true;
		}
	}
	
	/// <summary>
	/// Hides keyA2 and renames every keyAs child to keyA2, as action_KeyA2Taken does, then closes
	/// the cover at once.
	/// </summary>
	private void setKeyA2Taken(bool KeyA2Taken){
		if (KeyA2Taken){
			keyA2.gameObject.SetActive(false);
			foreach (Transform t in keyAs)
			{
				t.name = "keyA2";
			}
			sphereTopCover.GetComponent<Animation>().Play("sphereTopCover_Close");
			_setKeyA2Taken = true;
		}
	}
	
	/// <summary>
	/// Shows keyA2-9 and turns off isKinematic so physics moves it.
	/// </summary>
	private void setKeyA2Found(bool KeyA2Found){
		if (KeyA2Found){
			keyA2_9.GetComponent<Renderer>().enabled = true;
			keyA2_9.GetComponent<Rigidbody>().isKinematic = false;
			_setKeyA2Found = true;
		}
	}
	
	/// <summary>
	/// Applies the whole keyA2-solved result at once. It hides keyA2-9 and CloserPoint3 to 14,
	/// re-enables CloserPoint15's collider, opens the bottoms, and enables keyA3's collider and
	/// physics.
	/// </summary>
	private void setKeyA2Solved(bool KeyA2Solved){
		if (KeyA2Solved){
			keyA2_9.gameObject.SetActive(false);
			CloserPoint3.SetActive(false);
			CloserPoint4.SetActive(false);
			CloserPoint5.SetActive(false);
			CloserPoint6.SetActive(false);
			CloserPoint7.SetActive(false);
			CloserPoint8.SetActive(false);
			CloserPoint9.SetActive(false);
			CloserPoint10.SetActive(false);
			CloserPoint11.SetActive(false);
			CloserPoint12.SetActive(false);
			CloserPoint13.SetActive(false);
			CloserPoint14.SetActive(false);
			CloserPoint15.GetComponent<Collider>().enabled = true;
			bottoms.GetComponent<Animation>().Play("bottoms_Open");
			keyA3.GetComponent<Collider>().enabled = true;
			keyA3.GetComponent<Rigidbody>().isKinematic = false;
			_setKeyA2Solved = true;
		}
	}
	
	private void setKeyA3Taken(bool KeyA3Taken){
		if(KeyA3Taken){
			keyA3.gameObject.SetActive(false);
			_setKeyA3Taken = true;
		}
	}
	
	private void checkIf_Behavior_IsReady(){
		if(Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0){
			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1){
			}
			else if (CameraSystemReadyCounter > 10){
				CameraSystemReadyCounter = 2;
			}
		}
	}
	
	/// <summary>
	/// Each part's collider is set to the inverse of its closer point's collider, but only during
	/// the stage that part belongs to. For example, while CloserPoint1's collider is enabled, the
	/// ring's collider is disabled. keyA2-9 follows CloserPoint9 both while it is being found and
	/// while it is being solved.
	/// </summary>
	private void check_CloserPoint_ColliderEnableOrNot(){
		if (CloserPoint1 != null && !Data.sphere_CircleSolved){
			sphereRing.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		}
		if (CloserPoint1 != null && !Data.sphere_SliderSolved && Data.sphere_CircleSolved){
			slider.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		}
		if (CloserPoint2 != null && !Data.sphere_KeyA2Taken && Data.sphere_SliderSolved){
			keyA2.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
		}
		if (CloserPoint3 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_3.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
		}
		if (CloserPoint4 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_4.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
		}
		if (CloserPoint5 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_5.GetComponent<Collider>().enabled = !CloserPoint5.GetComponent<Collider>().enabled;
		}
		if (CloserPoint6 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_6.GetComponent<Collider>().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
		}
		if (CloserPoint7 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_7.GetComponent<Collider>().enabled = !CloserPoint7.GetComponent<Collider>().enabled;
		}
		if (CloserPoint8 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_8.GetComponent<Collider>().enabled = !CloserPoint8.GetComponent<Collider>().enabled;
		}
		if (CloserPoint9 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_9.GetComponent<Collider>().enabled = !CloserPoint9.GetComponent<Collider>().enabled;
		}
		if (CloserPoint9 != null && !Data.sphere_KeyA2Solved && Data.sphere_KeyA2Found){
			keyA2_9.GetComponent<Collider>().enabled = !CloserPoint9.GetComponent<Collider>().enabled;
		}
		if (CloserPoint10 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_10.GetComponent<Collider>().enabled = !CloserPoint10.GetComponent<Collider>().enabled;
		}
		if (CloserPoint11 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_11.GetComponent<Collider>().enabled = !CloserPoint11.GetComponent<Collider>().enabled;
		}
		if (CloserPoint12 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_12.GetComponent<Collider>().enabled = !CloserPoint12.GetComponent<Collider>().enabled;
		}
		if (CloserPoint13 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_13.GetComponent<Collider>().enabled = !CloserPoint13.GetComponent<Collider>().enabled;
		}
		if (CloserPoint14 != null && !Data.sphere_KeyA2Found && Data.sphere_KeyA2Taken){
			keyA2_14.GetComponent<Collider>().enabled = !CloserPoint14.GetComponent<Collider>().enabled;
		}
	}
	
	/// <summary>
	/// CircleSolvedCounter1 serves both steps. Pressing the ring plays the spin sound once and sets
	/// the counter to 1, and releasing resets it to 0. The solve check needs 0, so it passes only
	/// on a frame when the ring is not pressed and its RotateLikeSmooth percent is exactly 100.
	/// </summary>
	private void detact_CircleSolvedOrNot(){
		if (sphereRing.GetComponent<DragRigidbody>().pressing && CircleSolvedCounter1 == 0){
			CircleSolvedCounter1++;
			if (CircleSolvedCounter1 == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("metalSpin"));
			}
		}else if (!sphereRing.GetComponent<DragRigidbody>().pressing){
			CircleSolvedCounter1 = 0;
		}
		if (sphereRing.GetComponent<RotateLikeSmooth>().percent == 100.0f && CircleSolvedCounter1 == 0){
			CircleSolvedCounter1++;
			if (CircleSolvedCounter1 == 1){
				Data.sphere_CircleSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound"));
				// An empty current file name uses the parameterless Save. Any other name is passed
				// on to Save.
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}

			}
			else if(CircleSolvedCounter1 > 10){
				CircleSolvedCounter1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Disables the ring's collider once, on the first call after solving.
	/// </summary>
	private void action_CircleSolved(){
		if(Data.sphere_CircleSolved && CircleSolvedCounter2 == 0){
			CircleSolvedCounter2++;
			if (CircleSolvedCounter2 == 1){
				sphereRing.GetComponent<Collider>().enabled = false;
			}else if(CircleSolvedCounter2 > 10){
				CircleSolvedCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Uses the same press-sound and release-then-check latch as the ring, with
	/// SliderSolvedCounter1 and the chain sound.
	/// </summary>
	private void detact_SliderSolvedOrNot(){
		if (slider.GetComponent<DragRigidbody>().pressing && SliderSolvedCounter1 == 0){
			SliderSolvedCounter1++;
			if (SliderSolvedCounter1 == 1){
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("metalChain"));
			}
		}else if (!slider.GetComponent<DragRigidbody>().pressing){
			SliderSolvedCounter1 = 0;
		}
		if (slider.GetComponent<RotateLikeSmooth>().percent == 100.0f && SliderSolvedCounter1 == 0){
			SliderSolvedCounter1++;
			if (SliderSolvedCounter1 == 1){
				Data.sphere_SliderSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound5"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}

			}
			else if(SliderSolvedCounter1 > 10){
				SliderSolvedCounter1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Disables the slider and CloserPoint1 and moves the camera to sliderSolved_OtherView. The
	/// cover opens 1.5 seconds later.
	/// </summary>
	private void action_SliderSolved(){
		if(Data.sphere_SliderSolved && SliderSolvedCounter2 == 0){
			SliderSolvedCounter2++;
			if (SliderSolvedCounter2 == 1){
				slider.GetComponent<Collider>().enabled = false;
				CloserPoint1.SetActive(false);
				smoothOrbitCam.moveToCloserPoint(sliderSolved_OtherView);
				StartCoroutine(waitSecondToOpenCover(1.5f));
			}else if(SliderSolvedCounter2 > 10){
				SliderSolvedCounter2 = 2;
			}
		}
	}
	
	/// <summary>
	/// Fires once, when keyA2's GrabIt_Rigidbody reports hasBeenTaken, then records and saves the
	/// stage.
	/// </summary>
	private void detact_KeyA2TakenOrNot(){
		if (keyA2.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && KeyA2TakenCounter1 == 0){
			KeyA2TakenCounter1++;
			if (KeyA2TakenCounter1 == 1){
				Data.sphere_KeyA2Taken = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(KeyA2TakenCounter1 > 10){
				KeyA2TakenCounter1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Hides keyA2, renames each keyAs child to keyA2, and closes the cover after 3 seconds.
	/// </summary>
	private void action_KeyA2Taken(){
		if(Data.sphere_KeyA2Taken && KeyA2TakenCounter2 == 0){
			KeyA2TakenCounter2++;
			if (KeyA2TakenCounter2 == 1){
				keyA2.gameObject.SetActive(false);
				foreach (Transform t in keyAs)
				{
					t.name = "keyA2";
				}
				StartCoroutine(waitSecondToCloseCover(3.0f));
			}else if(KeyA2TakenCounter2 > 10){
				KeyA2TakenCounter2 = 2;
			}
		}
	}
	
	/// <summary>
	/// Records keyA2-9 as found once its CheckWasHit reports a hit. No sound plays at this step.
	/// </summary>
	private void detact_KeyA2FoundOrNot(){
		if (keyA2_9.GetComponent<CheckWasHit>().targetWasHit && KeyA2FoundCounter1 == 0){
			KeyA2FoundCounter1++;
			if (KeyA2FoundCounter1 == 1){
				Data.sphere_KeyA2Found = true;
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(KeyA2FoundCounter1 > 10){
				KeyA2FoundCounter1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Shows keyA2-9 and hands it to physics, the same as setKeyA2Found.
	/// </summary>
	private void action_KeyA2Found(){
		if(Data.sphere_KeyA2Found && KeyA2FoundCounter2 == 0){
			KeyA2FoundCounter2++;
			if (KeyA2FoundCounter2 == 1){
				keyA2_9.GetComponent<Renderer>().enabled = true;
				keyA2_9.GetComponent<Rigidbody>().isKinematic = false;
			}else if(KeyA2FoundCounter2 > 10){
				KeyA2FoundCounter2 = 2;
			}
		}
	}
	
	/// <summary>
	/// Solved when keyA2-9's RotateLikeSmooth percent is exactly 100. Unlike the ring and slider,
	/// no press-sound step shares this counter.
	/// </summary>
	private void detact_KeyA2SolvedOrNot(){
		if (keyA2_9.GetComponent<RotateLikeSmooth>().percent == 100.0f && KeyA2SolvedCounter1 == 0){
			KeyA2SolvedCounter1++;
			if (KeyA2SolvedCounter1 == 1){
				Data.sphere_KeyA2Solved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound5"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(KeyA2SolvedCounter1 > 10){
				KeyA2SolvedCounter1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Hides keyA2-9 and CloserPoint3 to 14 at once and moves the camera to keyA2Solved_OtherView.
	/// The bottoms open after 1.5 seconds.
	/// </summary>
	private void action_KeyA2Solved(){
		if(Data.sphere_KeyA2Solved && KeyA2SolvedCounter2 == 0){
			KeyA2SolvedCounter2++;
			if (KeyA2SolvedCounter2 == 1){
				keyA2_9.gameObject.SetActive(false);
				CloserPoint3.SetActive(false);
				CloserPoint4.SetActive(false);
				CloserPoint5.SetActive(false);
				CloserPoint6.SetActive(false);
				CloserPoint7.SetActive(false);
				CloserPoint8.SetActive(false);
				CloserPoint9.SetActive(false);
				CloserPoint10.SetActive(false);
				CloserPoint11.SetActive(false);
				CloserPoint12.SetActive(false);
				CloserPoint13.SetActive(false);
				CloserPoint14.SetActive(false);
				smoothOrbitCam.moveToCloserPoint(keyA2Solved_OtherView);
				StartCoroutine(waitSecondToMoveToOpenBottoms(1.5f));
			}else if(KeyA2SolvedCounter2 > 10){
				KeyA2SolvedCounter2 = 2;
			}
		}
	}
	
	/// <summary>
	/// Uses the same one-time take check as keyA2, applied to keyA3.
	/// </summary>
	private void detact_KeyA3TakenOrNot(){
		if (keyA3.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && KeyA3TakenCounter1 == 0){
			KeyA3TakenCounter1++;
			if (KeyA3TakenCounter1 == 1){
				Data.sphere_KeyA3Taken = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(KeyA3TakenCounter1 > 10){
				KeyA3TakenCounter1 = 2;
			}
		}
	}
	
	private void action_KeyA3Taken(){
		if(Data.sphere_KeyA3Taken && KeyA3TakenCounter2 == 0){
			KeyA3TakenCounter2++;
			if (KeyA3TakenCounter2 == 1){
				keyA3.gameObject.SetActive(false);
			}else if(KeyA3TakenCounter2 > 10){
				KeyA3TakenCounter2 = 2;
			}
		}
	}
	
	/// <summary>
	/// activate is read only before the wait; if it is false, the coroutine ends without opening.
	/// Otherwise, after the given seconds it plays the door sound and the open animation.
	/// </summary>
	private IEnumerator waitSecondToOpenCover(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("rustedDoor1"));
			sphereTopCover.GetComponent<Animation>().Play("sphereTopCover_Open");
		}
	}
	
	/// <summary>
	/// Same shape as the open coroutine. After the delay it plays the second door sound and the
	/// close animation.
	/// </summary>
	private IEnumerator waitSecondToCloseCover(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("rustedDoor2"));
			sphereTopCover.GetComponent<Animation>().Play("sphereTopCover_Close");
		}
	}
	
	/// <summary>
	/// After the delay it enables CloserPoint15's collider, plays the bottoms sound and animation,
	/// and enables keyA3's collider and physics, matching setKeyA2Solved.
	/// </summary>
	private IEnumerator waitSecondToMoveToOpenBottoms(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			CloserPoint15.GetComponent<Collider>().enabled = true;
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("sphereButtomOpen"));
			bottoms.GetComponent<Animation>().Play("bottoms_Open");
			keyA3.GetComponent<Collider>().enabled = true;
			keyA3.GetComponent<Rigidbody>().isKinematic = false;
		}
	}
}
