/*
 * Drives the crab puzzle view as a chain of stages: left and right finger, left and right arm,
 * cover, then clock face. Each stage watches a draggable or grabbable part, records completion in
 * the shared Data flags, saves the game, and then plays the matching animation and collider
 * changes. Start replays stages already recorded in Data through the set methods, which raise the
 * _set flags so Update does not replay them. Update acts only while this crab's orbit camera is
 * active and the camera systems are ready; it also runs the entry move and, after outOfTheRoom,
 * the leave sequence that hands control back to the magic table camera. Most one-time actions use
 * int counters as latches that fire on the step from 0 to 1.
 */
using UnityEngine;

public class CrabBehavior : MonoBehaviour {
	/// <summary>
	/// Filled in Awake by matching child names; a field stays null if no matching child exists.
	/// </summary>
	private Transform crabLeftArm;
	private Transform leftFinger;

	private Transform crabRightArm;
	private Transform rightFinger;

	private Transform clock_face;

	/// <summary>
	/// The value 1 triggers the one-time move to near_OtherView. Wrapping from above 10 back to 2
	/// keeps the counter from reaching 1 again unless another class resets this public field.
	/// </summary>
	[HideInInspector]
	public int activateCount;

	public GameObject CloserPoint1;

	private Animation anim;
	private Animation anim_LeftArm;
	private Animation anim_RightArm;

	[HideInInspector]
	public AudioSource _audio;
	/// <summary>
	/// The leave sequence sets this to 0 to request the hand-off to the magic table. The starting
	/// value 2 means idle, and the next ready frame moves it to 1 and runs the hand-off once.
	/// </summary>
	[HideInInspector]
	public int hasLeftCount = 2;//離開
	/// <summary>
	/// outOfTheRoom sets this to 0; Update then raises it to 1 and starts the move to
	/// leave_OtherView. The starting value 2 keeps that move from running before outOfTheRoom is
	/// called.
	/// </summary>
	[HideInInspector]
	public int enableCount = 2;//進入

	/// <summary>
	/// Latch for checkIf_Crab_IsReady. It goes from 0 to 1 once and is never reset, so the crab
	/// hides itself only once.
	/// </summary>
	private int CameraSystemReadyCounter = 0;

	/// <summary>
	/// The Counter1 fields gate detection, and for the arms and right finger they also gate the
	/// drag sound. The Counter2 fields gate the one-time visual action after Data records the
	/// stage.
	/// </summary>
	private int leftFingerCounter1 = 0;
	private int leftFingerSoundCounter1 = 0;
	private int leftFingerCounter2 = 0;
	private int leftArmCounter1 = 0;
	private int leftArmCounter2 = 0;

	private int rightFingerCounter1 = 0;
	private int rightFingerCounter2 = 0;
	private int rightArmCounter1 = 0;
	private int rightArmCounter2 = 0;

	private int coverOpenedCounter1 = 0;
	private int coverOpenedCounter2 = 0;

	private int clockFaceTakenCounter1 = 0;
	private int clockFaceTakenCounter2 = 0;

	/// <summary>
	/// Raised by the set methods when Start restores a stage from Data, so Update skips that
	/// stage's action branch and does not play its animation a second time.
	/// </summary>
	private bool _setLeftFingerSolved = false;
	private bool _setLeftArmSolved = false;
	private bool _setRightFingerSolved = false;
	private bool _setRightArmSolved = false;
	private bool _setCoverOpened = false;
	private bool _setClockFaceTaken = false;

	public SmoothOrbitCam smoothOrbitCam;


	public GameObject near_OtherView;
	public GameObject leave_OtherView;

	/// <summary>
	/// Counts frames in which leave_OtherView reports isEnd while leaving; the value 2 starts the
	/// hand-off.
	/// </summary>
	int leavingCounter = 0;

	bool activate = false;

	bool leaving = false;

	/// <summary>
	/// Collects part transforms and their Animation components from direct children and turns off
	/// the clock face and arm colliders, so those parts receive no raycast hits until a stage
	/// enables them.
	/// </summary>
	void Awake()
	{
		_audio = gameObject.GetComponent<AudioSource> ();

		anim = gameObject.GetComponent<Animation> ();


		foreach (Transform child in transform) {

			switch (child.name) {

			case "clock_face":
			clock_face = child;
				clock_face.GetComponent<Collider> ().enabled = false;
				break;
			case "crabLeftArm":
				crabLeftArm = child;
				crabLeftArm.GetComponent<Collider> ().enabled = false;
				anim_LeftArm = crabLeftArm.GetComponent<Animation>();

				// Only direct children of the arm are searched, so leftFinger must sit directly
				// under crabLeftArm.
				foreach(Transform crabLeftArmChild in crabLeftArm)
				{
					if(crabLeftArmChild.name.Equals("leftFinger"))
					{
						leftFinger = crabLeftArmChild;
					}
				}

				break;
			case "crabRightArm":
				crabRightArm = child;
				crabRightArm.GetComponent<Collider> ().enabled = false;

				anim_RightArm = crabRightArm.GetComponent<Animation>();

				foreach(Transform crabRightArmChild in crabRightArm)
				{
					if(crabRightArmChild.name.Equals("rightFinger"))
					{
						rightFinger = crabRightArmChild;
					}
				}

				break;
			}
		}


	}

	void Start(){

		// Hidden until the cover is open; setCoverOpened below shows it again when the save
		// already has the cover open.
		CloserPoint1.SetActive (false);

		setLeftFingerSolved (Data.crab_LeftFingerSolved);
		setLeftArmSolved (Data.crab_LeftArmSolved);
		setRightFingerSolved (Data.crab_RightFingerSolved);
		setRightArmSolved (Data.crab_RightArmSolved);
		setCoverOpened (Data.crab_CoverOpened);
		setClockFaceTaken (Data.crab_ClockFaceTaken);

	}

	void Update () {

		activate = smoothOrbitCam.isActivate ();

		// Runs on every frame, before the activation gate. On the first frame the camera systems
		// are ready it deactivates this object, which stops Update until something reactivates it.
		checkIf_Crab_IsReady ();

		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {


			check_CloserPoint_ColliderEnableOrNot ();


			activateCount++;

			// First active frame: fly to the near view, put the camera in its first layer and cap
			// the zoom distance at 70.
			if (activateCount == 1) {

				smoothOrbitCam.moveToCloserPoint (near_OtherView);

				smoothOrbitCam.cameraSystemState = Data.CameraSystemState.firstLayer;

				smoothOrbitCam.distanceMax = 70.0f;

			} else if (activateCount > 10) {
				activateCount = 2;
			}

			// Waits for Data.transiting to be false before starting the leave move that
			// outOfTheRoom requested.
			if (!Data.transiting && enableCount == 0) {

				enableCount++;

				if (enableCount == 1) {
					smoothOrbitCam.moveToCloserPoint (leave_OtherView);

					leaving = true;

				} else if (enableCount > 10) {
					enableCount = 2;
				}
			}

			// isEnd must be seen on two frames while leaving. For example, isEnd on frames 5 and 6
			// gives leavingCounter 1 and then 2, and hasLeftCount becomes 0 on frame 6.
			if (leaving && leave_OtherView.GetComponent<SmoothOrbitViewchanger> ().isEnd) {
				leavingCounter++;

				if (leavingCounter == 2) {
					hasLeftCount = 0;
				}
			}

			if (!Data.transiting && hasLeftCount == 0) {
				hasLeftCount++;

				// Hand-off: fade from white, silence and deactivate this camera, hide the crab and
				// return the magic table camera to its first layer. The rest of this Update still
				// runs after SetActive(false), because deactivating an object does not end the
				// current method.
				if (hasLeftCount == 1) {

					leaving = false;
					leavingCounter = 0;
				
					Data.screenFadeInWhite.gameObject.SetActive (true);
					Data.screenFadeInWhite.GetComponent<ScreenFadeIn> ().FadeOutImage (0.5f);


					smoothOrbitCam.setCamera_AudioEnable(false);
					smoothOrbitCam.setActivate(false);

					gameObject.SetActive(false);

					// FindObjectOfType searches only active objects, so the magic table object
					// must be active at this point.
					MagicTableBehavior magicTable = GameObject.FindObjectOfType<MagicTableBehavior>();

					magicTable.smoothOrbitCam.setCamera_AudioEnable(true);
					magicTable.smoothOrbitCam.setActivate(true);
					magicTable.smoothOrbitCam.backToFirstLayer();


				} else if (hasLeftCount > 10) {
					hasLeftCount = 2;
				}
			}


			//detact_LeftFingerSolvedOrNot
			if (!Data.crab_LeftFingerSolved && Data.magicTable_DoorA_R_Solved) {
			
				detact_LeftFingerSolvedOrNot ();
			} else if(Data.crab_LeftFingerSolved && Data.magicTable_DoorA_R_Solved && !_setLeftFingerSolved){

				action_LeftFingerSolved();
			}
			//detact_LeftArmSolvedOrNot
			if (!Data.crab_LeftArmSolved && Data.crab_LeftFingerSolved) {

				detact_LeftArmSolvedOrNot ();
			} else if(Data.crab_LeftArmSolved && Data.crab_LeftFingerSolved && !_setLeftArmSolved){

				action_LeftArmSolved();
			}

			//detact_RightFingerSolvedOrNot
			if (!Data.crab_RightFingerSolved && Data.magicTable_DoorA_R_Solved) {

				detact_RightFingerSolvedOrNot ();
			} else if(Data.crab_RightFingerSolved && Data.magicTable_DoorA_R_Solved && !_setRightFingerSolved){

				action_RightFingerSolved();
			}
			//detact_RightArmSolvedOrNot
			if (!Data.crab_RightArmSolved && Data.crab_RightFingerSolved) {

				detact_RightArmSolvedOrNot ();
			} else if(Data.crab_RightArmSolved && Data.crab_RightFingerSolved && !_setRightArmSolved){

				action_RightArmSolved();
			}

			//detact_CoverOpenedOrNot
			if (!Data.crab_CoverOpened && Data.crab_RightArmSolved && Data.crab_LeftArmSolved) {

				detact_CoverOpenedOrNot ();
			} else if(Data.crab_CoverOpened && Data.crab_RightArmSolved && Data.crab_LeftArmSolved && !_setCoverOpened){

				action_CoverOpened();
			}
			//detact_ClockFaceTakenOrNot
			if (!Data.crab_ClockFaceTaken && Data.crab_CoverOpened) {

				detact_ClockFaceTakenOrNot ();
			} else if(Data.crab_ClockFaceTaken && Data.crab_CoverOpened && !_setClockFaceTaken){

				action_ClockFaceTaken();
			}
		}

	}
		


	/// <summary>
	/// Restores a saved finger stage: it plays the arm animation, makes the finger kinematic and
	/// collider-less, and makes the arm clickable for the next stage. These are the same steps as
	/// action_LeftFingerSolved, but without the counter latch.
	/// </summary>
	void setLeftFingerSolved(bool leftFingerSolved)
	{
		if (leftFingerSolved) {

			anim_LeftArm.Play ("leftArm");
			leftFinger.GetComponent<Collider> ().enabled = false;
			leftFinger.GetComponent<Rigidbody> ().isKinematic = true;
			crabLeftArm.GetComponent<Collider> ().enabled = true;

			_setLeftFingerSolved = true;
		}
	}

	void setLeftArmSolved(bool leftArmSolved)
	{
		if (leftArmSolved) {
			
			crabLeftArm.GetComponent<Collider> ().enabled = false;

			_setLeftArmSolved = true;

		}
	}

	void setRightFingerSolved(bool rightFingerSolved)
	{
		if (rightFingerSolved) {

			anim_RightArm.Play ("rightArm");
			rightFinger.GetComponent<Collider> ().enabled = false;
			rightFinger.GetComponent<Rigidbody> ().isKinematic = true;
			crabRightArm.GetComponent<Collider> ().enabled = true;

			_setRightFingerSolved = true;
		}
	}

	void setRightArmSolved(bool rightArmSolved)
	{
		if (rightArmSolved) {

			crabRightArm.GetComponent<Collider> ().enabled = false;

			_setRightArmSolved = true;

		}
	}

	/// <summary>
	/// Restores the open cover: it plays the lid animation, shows CloserPoint1 and enables the
	/// clock face collider. check_CloserPoint_ColliderEnableOrNot overwrites that collider on each
	/// active frame.
	/// </summary>
	void setCoverOpened(bool coverOpened)
	{
		if (coverOpened) {

			anim.Play ("upperCover_Open");

			CloserPoint1.SetActive (true);
			clock_face.GetComponent<Collider> ().enabled = true;

			_setCoverOpened = true;
		}
	}

	/// <summary>
	/// Restores a taken clock face by removing its collider and CloserPoint1 and hiding the
	/// MeshRenderer on each direct child; the clock_face object itself stays active.
	/// </summary>
	void setClockFaceTaken(bool clockFaceTaken)
	{
		if (clockFaceTaken) {

			CloserPoint1.SetActive (false);
			clock_face.GetComponent<Collider> ().enabled = false;

			foreach (Transform child in clock_face) {

				child.GetComponent<MeshRenderer> ().enabled = false;
			}

			_setClockFaceTaken = true;
		}
	}

	void checkIf_Crab_IsReady()
	{
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;

			if (CameraSystemReadyCounter == 1) {
			
				gameObject.SetActive (false);
			} else if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}

	/// <summary>
	/// Keeps the clock face collider opposite to CloserPoint1's collider, so only one of them can
	/// be clicked at a time. It is skipped once the clock face is taken, so that collider stays
	/// off.
	/// </summary>
	void check_CloserPoint_ColliderEnableOrNot()
	{
		if (CloserPoint1 != null) {
			if (!Data.crab_ClockFaceTaken) {
				clock_face.GetComponent<Collider> ().enabled = !CloserPoint1.GetComponent<Collider> ().enabled;
			}
		}
	}

	//detact_LeftFingerSolvedOrNot
	void detact_LeftFingerSolvedOrNot()
	{
		// The left finger has its own sound latch. The slide sound plays once per press and resets
		// on release, while leftFingerCounter1 guards only the solve.
		if (leftFinger.GetComponent<DragRigidbody> ().pressing && leftFingerSoundCounter1 == 0) {
			leftFingerSoundCounter1++;
			if (leftFingerSoundCounter1 == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("stoneSlide3"));
			}
		} else if (!leftFinger.GetComponent<DragRigidbody> ().pressing) {
			leftFingerSoundCounter1 = 0;
		}

		// Requires exactly 100 percent; the right-side stages accept any value above 99.
		if (leftFinger.GetComponent<RotateLikeSmooth> ().percent == 100 && leftFingerCounter1 == 0) {

			leftFingerCounter1++;

			if (leftFingerCounter1 == 1) {
				//完成了左手指
				Data.crab_LeftFingerSolved = true;

				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("stoneImpact3"));

				// An empty curFileName saves through the parameterless overload; otherwise the
				// current file name is reused.
				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}


			} else if (leftFingerCounter1 > 10) {
				leftFingerCounter1 = 2;
			}
		}
	}


	/// <summary>
	/// Live counterpart of setLeftFingerSolved. It runs once through leftFingerCounter2 on the
	/// frame after detection, and making the rigidbody kinematic stops physics from moving the
	/// finger.
	/// </summary>
	void action_LeftFingerSolved()
	{
		if (Data.crab_LeftFingerSolved && leftFingerCounter2 == 0) {
			leftFingerCounter2++;
			if (leftFingerCounter2 == 1) {
				anim_LeftArm.Play ("leftArm");
				leftFinger.GetComponent<Collider> ().enabled = false;
				leftFinger.GetComponent<Rigidbody> ().isKinematic = true;
				crabLeftArm.GetComponent<Collider> ().enabled = true;
			} else if (leftFingerCounter2 > 10) {
				leftFingerCounter2 = 2;
			}
		}
	}

	//detact_LeftArmSolvedOrNot
	void detact_LeftArmSolvedOrNot()
	{
		// leftArmCounter1 doubles as the sound latch, so it is 1 while pressing and the solve
		// check below cannot fire. The arm counts as solved only on a frame where it is released
		// at 100 percent, because the release branch has just reset the counter to 0.
		if (crabLeftArm.GetComponent<DragRigidbody> ().pressing && leftArmCounter1 == 0) {
			leftArmCounter1++;
			if (leftArmCounter1 == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("stoneSlide4"));
			}
		} else if (!crabLeftArm.GetComponent<DragRigidbody> ().pressing) {
			leftArmCounter1 = 0;
		}

		if (crabLeftArm.GetComponent<RotateLikeSmooth> ().percent == 100 && leftArmCounter1 == 0) {

			leftArmCounter1++;

			if (leftArmCounter1 == 1) {
				Data.crab_LeftArmSolved = true;

				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("stoneImpact3"));

				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}

			} else if (leftArmCounter1 > 10) {
				leftArmCounter1 = 2;
			}
		}
	}

	/// <summary>
	/// Turns the arm collider off so the solved arm no longer receives raycast hits.
	/// </summary>
	void action_LeftArmSolved()
	{
		if (Data.crab_LeftArmSolved && leftArmCounter2 == 0) {
			leftArmCounter2++;
			if (leftArmCounter2 == 1) {
				crabLeftArm.GetComponent<Collider> ().enabled = false;
			} else if (leftArmCounter2 > 10) {
				leftArmCounter2 = 2;
			}
		}
	}


	//detact_RightFingerSolvedOrNot
	void detact_RightFingerSolvedOrNot()
	{
		// rightFingerCounter1 is shared with the sound, as with the left arm, so a solve registers
		// only on a frame without pressing.
		if (rightFinger.GetComponent<DragRigidbody> ().pressing && rightFingerCounter1 == 0) {
			rightFingerCounter1++;
			if (rightFingerCounter1 == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("stoneSlide3"));
			}
		} else if (!rightFinger.GetComponent<DragRigidbody> ().pressing) {
			rightFingerCounter1 = 0;
		}

		if (rightFinger.GetComponent<RotateLikeSmooth> ().percent > 99 && rightFingerCounter1 == 0) {

			rightFingerCounter1++;

			if (rightFingerCounter1 == 1) {
				Data.crab_RightFingerSolved = true;

				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("stoneImpact3"));

				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}

			} else if (rightFingerCounter1 > 10) {
				rightFingerCounter1 = 2;
			}
		}
	}

	void action_RightFingerSolved()
	{
		if (Data.crab_RightFingerSolved && rightFingerCounter2 == 0) {
			rightFingerCounter2++;
			if (rightFingerCounter2 == 1) {

				anim_RightArm.Play ("rightArm");
				rightFinger.GetComponent<Collider> ().enabled = false;
				rightFinger.GetComponent<Rigidbody> ().isKinematic = true;
				crabRightArm.GetComponent<Collider> ().enabled = true;
			} else if (rightFingerCounter2 > 10) {
				rightFingerCounter2 = 2;
			}
		}
	}

	//detact_RightArmSolvedOrNot
	void detact_RightArmSolvedOrNot()
	{
		// Same shared latch as the left arm; the solve fires only on a released frame above 99
		// percent.
		if (crabRightArm.GetComponent<DragRigidbody> ().pressing && rightArmCounter1 == 0) {
			rightArmCounter1++;
			if (rightArmCounter1 == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("stoneSlide4"));
			}
		} else if (!crabRightArm.GetComponent<DragRigidbody> ().pressing) {
			rightArmCounter1 = 0;
		}

		if (crabRightArm.GetComponent<RotateLikeSmooth> ().percent > 99 && rightArmCounter1 == 0) {

			rightArmCounter1++;

			if (rightArmCounter1 == 1) {
				Data.crab_RightArmSolved = true;

				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("stoneImpact3"));

				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}

			} else if (rightArmCounter1 > 10) {
				rightArmCounter1 = 2;
			}
		}
	}

	void action_RightArmSolved()
	{
		if (Data.crab_RightArmSolved && rightArmCounter2 == 0) {
			rightArmCounter2++;
			if (rightArmCounter2 == 1) {
				
				crabRightArm.GetComponent<Collider> ().enabled = false;
			} else if (rightArmCounter2 > 10) {
				rightArmCounter2 = 2;
			}
		}
	}


	//detact_CoverOpenedOrNot
	void detact_CoverOpenedOrNot()
	{
		// Update already checks both arms, so this sets the flag and saves on its first call. The
		// sound and animation come from action_CoverOpened on the next frame.
		if (Data.crab_LeftArmSolved && Data.crab_RightArmSolved && coverOpenedCounter1 == 0) {
			coverOpenedCounter1++;
			if (coverOpenedCounter1 == 1) {


				Data.crab_CoverOpened = true;

				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}

			} else if (coverOpenedCounter1 > 10) {
				coverOpenedCounter1 = 2;
			}
		}
	}

	void action_CoverOpened()
	{
		if (Data.crab_CoverOpened && coverOpenedCounter2 == 0) {
			coverOpenedCounter2++;
			if (coverOpenedCounter2 == 1) {

				// Showing CloserPoint1 here also starts the collider swap in
				// check_CloserPoint_ColliderEnableOrNot, since that method reads CloserPoint1's
				// collider.
				CloserPoint1.SetActive (true);

				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound ("drawerOpen_One"));

				anim.Play ("upperCover_Open");

				clock_face.GetComponent<Collider> ().enabled = true;
			} else if (coverOpenedCounter2 > 10) {
				coverOpenedCounter2 = 2;
			}
		}
	}

	//detact_ClockFaceTakenOrNot
	void detact_ClockFaceTakenOrNot()
	{
		// hasBeenTaken is read from the GrabIt_Rigidbody on the clock face. The grab sound plays
		// at 0.3 volume, quieter than the 0.5 used by the other stages.
		if (clock_face.GetComponent<GrabIt_Rigidbody> ().hasBeenTaken && clockFaceTakenCounter1 == 0) {
			clockFaceTakenCounter1++;
			if (clockFaceTakenCounter1 == 1) {


				Data.crab_ClockFaceTaken = true;

				_audio.volume = 0.3f;
				_audio.PlayOneShot (Sfx.getSound ("grabItSound"));

				if (Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save ();
				} else if (!Data.curFileName.Equals (string.Empty)) {
					SaveFilesSecurity.Save (Data.curFileName);
				}

			} else if (clockFaceTakenCounter1 > 10) {
				clockFaceTakenCounter1 = 2;
			}
		}
	}

	/// <summary>
	/// After this runs, check_CloserPoint_ColliderEnableOrNot stops touching the clock face
	/// collider, because Data.crab_ClockFaceTaken is now true.
	/// </summary>
	void action_ClockFaceTaken()
	{
		if (Data.crab_ClockFaceTaken && clockFaceTakenCounter2 == 0) {
			clockFaceTakenCounter2++;
			if (clockFaceTakenCounter2 == 1) {

				CloserPoint1.SetActive (false);

				clock_face.GetComponent<Collider> ().enabled = false;
				foreach (Transform child in clock_face) {
				
					child.GetComponent<MeshRenderer> ().enabled = false;
				}
			} else if (clockFaceTakenCounter2 > 10) {
				clockFaceTakenCounter2 = 2;
			}
		}
	}
		

	/// <summary>
	/// Public entry for leaving the crab view. It moves the camera to near_OtherView and sets
	/// enableCount to 0, so the next active, non-transiting Update starts the move to
	/// leave_OtherView and the hand-off after it.
	/// </summary>
	public void outOfTheRoom(){
		smoothOrbitCam.moveToCloserPoint (near_OtherView);
		enableCount = 0;
	}
}
