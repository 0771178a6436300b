using UnityEngine;
using System.Collections;

public class PictureFrameBehavior : MonoBehaviour {
	
	private bool activate = false;
	
	public SmoothOrbitCam smoothOrbitCam;
	
	public GameObject CloserPoint1, CloserPoint4;
	public GameObject bigFrame2_OtherView;
	
	private Transform bigFrame2, key3, sideDoor;
	
	private int CameraSystemReadyCounter = 0, BigFrame2FoundCounter1 = 0, BigFrame2FoundCounter2 = 0, 
	Key3TakenCounter1 = 0, Key3TakenCounter2 = 0;
	private bool _setBigFrame2Found = false, _setKey3Taken = false;
	private bool sideDoorOpen = false;
	
	[HideInInspector] public AudioSource _audio;

	// Use this for initialization
	void Awake () {
		_audio = GetComponent<AudioSource>();
		
		foreach (Transform item in transform) {
			if(item.name == "bigFrame2") {
				bigFrame2 = item;
				// The frame stays hidden until the player brings it here, either in play or from a
				// loaded save.
				bigFrame2.GetComponent<Renderer>().enabled = false;
			}
			else if(item.name == "key3") {
				key3 = item;
			}
			else if(item.name == "sideDoor") {
				sideDoor = item;
			}
		}
	}
	
	void Start () {
		// Registers key3 under this name so other code can look it up; Awake must already have
		// found the child, and a second Add with the same key throws.
		Data.removeableObjects.Add("key3", key3);
		
		// CloserPoint4 starts disabled so key3 stays unreachable until the side door opens;
		// setBigFrame2Found below turns it back on for a loaded save.
		CloserPoint4.GetComponent<Collider>().enabled = false;
		
		//_____ check the frames _____//
		//_BigFrame2_
		setBigFrame2Found(Data.pictureFrame_BigFrame2Found);
		//_Key3_
		setKey3Taken(Data.pictureFrame_Key3Taken);
	}
	
	// Update is called once per frame
	void Update () {
		//_____ the behavior only runs while the orbit camera is activated here
		activate = smoothOrbitCam.isActivate();
		
		checkIf_Behavior_IsReady();
		
		// All three conditions must hold before any puzzle step runs; activate is refreshed from
		// the orbit camera every frame, so the frame and key only progress while the player is
		// looking through this camera.
		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
			//_____ distance checker
			check_CloserPoint_ColliderEnableOrNot();
			
			//_____ if the grandma's boudoir was not taken
			//_____ [ waiting for a big frame2 brought to boudoir ]
			//_____ before i check this, player has to pass the task of kitchenTable [ where the bigFrame2 and cup first together ] first
			if (!Data.pictureFrame_BigFrame2Found && Data.kitchenTable_BigFrame2Taken) {
				detact_BigFrame2FoundOrNot();
			}
			//_____ if the boudoir has the big frame2
			//_____ [ trigger -> move the camera to see the bigFrame and the sideDoor ]
			//_____ [ trigger -> enable key3 and sideDoor collider ]
			else if (Data.pictureFrame_BigFrame2Found && Data.kitchenTable_BigFrame2Taken && !_setBigFrame2Found){
				action_BigFrame2Found();
			}
			
			//_____ if the key3 in the new picture frame wasn't take, this script will check that time by time
			//_____ [ will not trigger that if grandma boudoir picture frame2 wasn't brought-in ]
			if (!Data.pictureFrame_Key3Taken && Data.pictureFrame_BigFrame2Found) {
				//_____ the player need to brought the big frame2 to grandma boudoir first
				detact_Key3TakenOrNot();
			}
			//_____ if key3 here was taken and discover the omit,
			//_____ sideDoor picture frame will close and key3 here will disappear too
			else if (Data.pictureFrame_Key3Taken && Data.pictureFrame_BigFrame2Found && !_setKey3Taken) {
				action_Key3Taken();
			}
		}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Sets the big frame2 found.
	/// </summary>
	/// <param name="BigFrame2Found">If set to <c>true</c> big frame2 found.</param>
	private void setBigFrame2Found(bool BigFrame2Found) {
		// Used on load to restore the finished state directly, with no camera move, delay or
		// sound, and _setBigFrame2Found is set so Update skips action_BigFrame2Found.
		if (BigFrame2Found) {
			bigFrame2.GetComponent<Collider>().enabled = false;
			bigFrame2.GetComponent<Renderer>().enabled = true;
			
			sideDoor.GetComponent<Animation>().Play("sideDoor_Open");
			CloserPoint4.GetComponent<Collider>().enabled = true;
			sideDoorOpen = true;
			
			_setBigFrame2Found = true;
		}
	}
	
	/// <summary>
	/// Sets the key3 taken.
	/// </summary>
	/// <param name="Key3Taken">If set to <c>true</c> key3 taken.</param>
	private void setKey3Taken(bool Key3Taken) {
		// Load-time counterpart for the key; _setKey3Taken keeps Update from hiding the key and
		// closing the door a second time.
		if (Key3Taken) {
			key3.GetComponent<Collider>().enabled = false;
			key3.GetComponent<Renderer>().enabled = false;
			
			sideDoor.GetComponent<Animation>().Play("sideDoor_Close");
			
			_setKey3Taken = true;
		}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Checks if behavior is ready for us to carry on.
	/// </summary>
	private void checkIf_Behavior_IsReady() {
		//_____ will gave us the sign of the camera system is ready or not
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;

			if (CameraSystemReadyCounter == 1) {
				return;
			}
			
			if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}
	
	/// <summary>
	/// Check the distance - the bigFrame2 and key3 colliders are only enabled
	/// while the collider of their closer point is disabled.
	/// </summary>
	private void check_CloserPoint_ColliderEnableOrNot() {
		if (CloserPoint1 != null && !Data.pictureFrame_BigFrame2Found) {
			// Each collider is the inverse of its closer point's, so the player must first move in
			// to the closer point, which disables it, before the object can be hit.
			bigFrame2.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		}
		
		if (CloserPoint4 != null && !Data.pictureFrame_Key3Taken) {
			key3.GetComponent<Collider>().enabled = sideDoorOpen && !CloserPoint4.GetComponent<Collider>().enabled;
		}
	}
	
	/// <summary>
	/// Detacts if big frame2 found or not.
	/// </summary>
	private void detact_BigFrame2FoundOrNot() {
		//_____ check if user has hit the bigFrame2
		if (bigFrame2.GetComponent<CheckWasHit>().targetWasHit && BigFrame2FoundCounter1 == 0) {
			BigFrame2FoundCounter1++;
			
			// The counter only ever reaches 1 here, because the outer test requires it to be 0, so
			// the found flag, sound and auto-save happen once per session even if targetWasHit
			// stays true.
			if (BigFrame2FoundCounter1 == 1) {
				Data.pictureFrame_BigFrame2Found = true;
				
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("cupPutDown"));
				// Auto-save check: if no save exists, create one, else update it
				if (Data.curFileName.Equals("")){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals("")) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			
			if (BigFrame2FoundCounter1 > 10) {
				BigFrame2FoundCounter1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Action if big frame2 found.
	/// </summary>
	private void action_BigFrame2Found() {
		// The counter makes the camera move and side-door coroutine start at most once, even
		// though _setBigFrame2Found is never set on this path and the branch keeps being entered.
		if (Data.pictureFrame_BigFrame2Found && BigFrame2FoundCounter2 == 0) {
			BigFrame2FoundCounter2++;
			
			if (BigFrame2FoundCounter2 == 1) {
				bigFrame2.GetComponent<Collider>().enabled = false;
				bigFrame2.GetComponent<Renderer>().enabled = true;
				
				smoothOrbitCam.moveToCloserPoint(bigFrame2_OtherView);
				
				// The delay gives the camera time to reach bigFrame2_OtherView before the door
				// slides open.
				StartCoroutine(waitSecondToOpenSideDoor(1.2f));
			}
			
			if (BigFrame2FoundCounter2 > 10) {
				BigFrame2FoundCounter2 = 2;
			}
		}
	}
	
	/// <summary>
	/// Detacts if key3 taken or not.
	/// </summary>
	private void detact_Key3TakenOrNot() {
		//_____ check if user has hit the key3
		if (key3.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && Key3TakenCounter1 == 0) {
			Key3TakenCounter1++;
			
			if (Key3TakenCounter1 == 1) {
				Data.pictureFrame_Key3Taken = true;
				
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				// Auto-save check: if no save exists, create one, else update it
				if (Data.curFileName.Equals("")){
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals("")) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			
			if (Key3TakenCounter1 > 10) {
				Key3TakenCounter1 = 2;
			}
		}
	}
	
	/// <summary>
	/// Action if key3 taken.
	/// </summary>
	private void action_Key3Taken() {
		if (Data.pictureFrame_Key3Taken && Key3TakenCounter2 == 0) {
			Key3TakenCounter2++;
			
			if (Key3TakenCounter2 == 1) {
				key3.GetComponent<Collider>().enabled = false;
				key3.GetComponent<Renderer>().enabled = false;
				
				// The key is hidden at once, and the door closes 3.5 seconds later under the same
				// activate rule as the opening.
				StartCoroutine(waitSecondToCloseSideDoor(3.5f));
			}
			
			if (Key3TakenCounter2 > 10) {
				Key3TakenCounter2 = 2;
			}
		}
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// activate is read once, when the coroutine starts; if the camera was not active then, the
	/// door never opens and CloserPoint4 stays disabled, so key3 cannot be reached.
	/// </summary>
	IEnumerator waitSecondToOpenSideDoor(float second) {
		if (activate) {
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodSlide3"));
			
			sideDoor.GetComponent<Animation>().Play("sideDoor_Open");
			CloserPoint4.GetComponent<Collider>().enabled = true;
			sideDoorOpen = true;
		}
	}
	
	IEnumerator waitSecondToCloseSideDoor(float second) {
		if (activate) {
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodSlide3"));
			
			sideDoor.GetComponent<Animation>().Play("sideDoor_Close");
		}
	}
	
}
