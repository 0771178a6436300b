/*
 * Drives a staged puzzle on a giraffe object: a neck slider, then the head, then a body slider,
 * then taking a speaker and a knob. Each frame, while its orbit camera is active and the camera
 * systems are ready, Update runs a chain of stages. In each stage a detect method polls a drag,
 * rotate or grab component, sets the shared Data flag and saves, and the matching action method
 * applies the visible result once. Start restores already-saved stages through the set methods.
 * outOfTheRoom arms a leave sequence that ends by fading white and handing control to the
 * CuckooClockBehavior camera.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GiraffeBehavior : MonoBehaviour {
	
	Animation anim, anim_Head;
	bool activate = false, leaving = false;
	public GameObject CloserPoint4;
	
	/// <summary>
	/// Counts frames spent active. Only the value 1 moves the camera, and after 11 it wraps to 2,
	/// so the entry move happens once per activation (1, 2, …, 11, 2, …).
	/// </summary>
	[HideInInspector]public int activateCount = 0;
	int CameraSystemReadyCounter = 0;
	/// <summary>
	/// Each stage has two one-shot guards: the "1" counter gates detection and the "2" counter
	/// gates the action. A guarded body runs only while the counter is 0, and incrementing it to 1
	/// blocks it from running again until the counter is reset.
	/// </summary>
	int neckSliderCounter1 = 0, neckSliderCounter2 = 0;
	int headCounter1 = 0, headCounter2 = 0;
	int bodySliderCounter1 = 0, bodySliderCounter2 = 0;
	int speakerCounter1 = 0, speakerCounter2 = 0;
	int knobCounter1 = 0, knobCounter2 = 0;
	
	// 已經關掉的東西
	bool _setNeckSliderSolved = false;
	/// <summary>
	/// Set only by the restore methods in Start; when true, Update skips that stage's action branch
	/// because the result is already applied.
	/// </summary>
	bool _setHeadSolved = false;
	bool _setBodySliderSolved = false;
	bool _setPhonoSpeakerTaken = false;
	bool _setMagicTableKnobTaken = false;
	
	Transform generalHandler2, generalHandler3, head, speaker, knob, neckDoor;
	
	public SmoothOrbitCam smoothOrbitCam;
	public GameObject neckCloserPoint, neck_OtherView, near_OtherView;
	public GameObject bodyCloserPoint, body_OtherView, leave_OtherView;
	
	int leavingCounter = 0;
	/// <summary>
	/// Both start at 2 so the leave blocks in Update stay idle: outOfTheRoom sets enableCount to 0,
	/// and the leave sequence later sets hasLeftCount to 0.
	/// </summary>
	[HideInInspector]public int hasLeftCount = 2, enableCount = 2;
	
	[HideInInspector]public AudioSource _audio;
	
	/// <summary>
	/// Caches direct children by name and disables the colliders of speaker, knob, generalHandler2
	/// and head so they can't be touched before their stage. Start dereferences speaker and knob,
	/// so those children must exist.
	/// </summary>
	void Awake () {
		// get audio
		_audio = GetComponent<AudioSource>();
		anim = GetComponent<Animation>();

		foreach (Transform tf in transform) {
			if (tf.name.Equals("speaker")) {
				speaker = tf;
				speaker.GetComponent<Collider>().enabled = false;
			}
			else if (tf.name.Equals("knob")) {
				knob = tf;
				knob.GetComponent<Collider>().enabled = false;
			}
			else if (tf.name.Equals("generalHandler2")) {
				generalHandler2 = tf;
				generalHandler2.GetComponent<Collider>().enabled = false;
			}
			else if (tf.name.Equals("generalHandler3")) {
				generalHandler3 = tf;
			}
			else if (tf.name.Equals("head")) {
				head = tf;
				head.GetComponent<Collider>().enabled = false;
				anim_Head = head.GetComponent<Animation>();
			}
			else if (tf.name.Equals("polySurface4")) {
				neckDoor = tf;
			}
		}
	}
	
	void Start () {
		// Registers the speaker and knob under their names.
		Data.removeableObjects.Add(speaker.transform.name, speaker);
		Data.removeableObjects.Add(knob.transform.name, knob);
		
		// Stays off until the body slider is solved.
		CloserPoint4.GetComponent<Collider>().enabled = false;
		
		// Order matters: setNeckSliderSolved enables the head collider and setHeadSolved then
		// disables it, so a later solved stage overrides the state an earlier one left.
		setNeckSliderSolved(Data.giraffe_NeckSliderSolved);
		
		setHeadSolved(Data.giraffe_HeadSolved);
		setBodySliderSolved(Data.giraffe_BodySliderSolved);
		
		setPhonoSpeakerTaken(Data.giraffe_PhonoSpeakerTaken);
		setMagicTableKnobTaken(Data.giraffe_MagicTableKnobTaken);
	}
	
	void Update () {
		activate = smoothOrbitCam.isActivate();
		// Runs every frame, even when inactive, so the one-time hide can fire as soon as the
		// cameras are ready.
		checkIf_Giraffe_IsReady();
		
		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
			check_CloserPoint_ColliderEnableOrNot();
			
			activateCount++;
			if (activateCount == 1) {
				smoothOrbitCam.moveToCloserPoint(near_OtherView);
				smoothOrbitCam.cameraSystemState = Data.CameraSystemState.firstLayer;
				smoothOrbitCam.distanceMax = 70.0f;
				
				// On entry, the neck closer point is shown until the head is solved, and the body
				// closer point after that.
				if (!Data.giraffe_HeadSolved) {
					neckCloserPoint.SetActive(true);
				}
				else {
					neckCloserPoint.SetActive(false);
					bodyCloserPoint.SetActive(true);
				}
			}
			else if (activateCount > 10) {
				activateCount = 2;
			}
			
			
			// enableCount is 0 only after outOfTheRoom, and incrementing it to 1 makes this block
			// run once. Setting leaving arms the next block.
			if (!Data.transiting && enableCount == 0) {
				enableCount++;
				if (enableCount == 1) {
					smoothOrbitCam.moveToCloserPoint(leave_OtherView);
					
					leaving = true;
				}
				else if (enableCount > 10) {
					enableCount = 2;
				}
			}
			
			// Once the leave view reports its end, leavingCounter counts frames; on the second
			// such frame hasLeftCount becomes 0, which triggers the handoff below.
			if (leaving && leave_OtherView.GetComponent<SmoothOrbitViewchanger>().isEnd) {
				leavingCounter++;
				if (leavingCounter == 2) {
					hasLeftCount = 0;
				}
			}
			
			// The handoff fades to white, turns this camera and its audio off, deactivates this
			// object, and returns the CuckooClockBehavior camera to its first layer.
			if (!Data.transiting && hasLeftCount == 0) {
				hasLeftCount++;
				if (hasLeftCount == 1) {
					leaving = false;
					leavingCounter = 0;
					
					Data.screenFadeInWhite.gameObject.SetActive(true);
					Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);
					
					smoothOrbitCam.setCamera_AudioEnable(false);
					smoothOrbitCam.setActivate(false);
					
					this.gameObject.SetActive(false);
					
					CuckooClockBehavior garden = FindObjectOfType<CuckooClockBehavior>();
					
					garden.smoothOrbitCam.setCamera_AudioEnable(true);
					garden.smoothOrbitCam.setActivate(true);
					garden.smoothOrbitCam.backToFirstLayer();
				}
				else if (hasLeftCount > 10) {
					hasLeftCount = 2;
				}
			}
			
			// Each stage is polled only after the previous flag is set. The else branch applies
			// the result once when the flag is true but the stage was not restored in Start.
			if (!Data.giraffe_NeckSliderSolved && Data.cuckooClock_clockFaceFound) {
				detact_NeckSliderSolvedOrNot();
			}
			else if (Data.giraffe_NeckSliderSolved && Data.cuckooClock_clockFaceFound && !_setNeckSliderSolved) {
				action_NeckSliderSolved();
			}
			
			if (!Data.giraffe_HeadSolved && Data.giraffe_NeckSliderSolved) {
				detact_HeadSolvedOrNot();
			}
			else if (Data.giraffe_HeadSolved && Data.giraffe_NeckSliderSolved && !_setHeadSolved) {
				action_HeadSolved();
			}
			
			if (!Data.giraffe_BodySliderSolved && Data.giraffe_HeadSolved) {
				detact_BodySliderSolvedOrNot();
			}
			else if (Data.giraffe_BodySliderSolved && Data.giraffe_HeadSolved && !_setBodySliderSolved) {
				action_BodySliderSolved();
			}
			
			if (!Data.giraffe_PhonoSpeakerTaken && Data.giraffe_BodySliderSolved) {
				detact_PhonoSpeakerTakenOrNot();
			}
			else if (Data.giraffe_PhonoSpeakerTaken && Data.giraffe_BodySliderSolved && !_setPhonoSpeakerTaken) {
				action_PhonoSpeakerTaken();
			}
			
			// The knob and speaker both depend only on the body slider, so they can be taken in
			// either order.
			if (!Data.giraffe_MagicTableKnobTaken && Data.giraffe_BodySliderSolved) {
				detact_MagicTableKnobTakenOrNot();
			}
			else if (Data.giraffe_MagicTableKnobTaken && Data.giraffe_BodySliderSolved && !_setMagicTableKnobTaken) {
				action_MagicTableKnobTaken();
			}
		}
	}
	
	/// <summary>
	/// Restores the solved neck: the head slides out, the handle is fixed at z 80 and disabled, and
	/// the head becomes physics-driven and grabbable.
	/// </summary>
	void setNeckSliderSolved (bool neckSliderSolved) {
		if (neckSliderSolved) {
			anim_Head.Play("head_Out");
			generalHandler3.localEulerAngles = new Vector3(generalHandler3.localEulerAngles.x, generalHandler3.localEulerAngles.y, 80.0f);
			generalHandler3.GetComponent<Collider>().enabled = false;
			head.GetComponent<Rigidbody>().isKinematic = false;
			head.GetComponent<Collider>().enabled = true;
			_setNeckSliderSolved = true;
		}
	}
	
	/// <summary>
	/// Restores the solved head at z 80 and locks it. It unlocks the body handle, swaps the closer
	/// points, sets the neck door angle and plays its opening.
	/// </summary>
	void setHeadSolved (bool headSolved) {
		if (headSolved) {
			head.localEulerAngles = new Vector3(head.localEulerAngles.x, head.localEulerAngles.y, 80.0f);
			head.GetComponent<Collider>().enabled = false;
			head.GetComponent<Rigidbody>().isKinematic = true;
			generalHandler2.GetComponent<Collider>().enabled = true;
			
			neckCloserPoint.SetActive(false);
			bodyCloserPoint.SetActive(true);
			neckDoor.localEulerAngles = new Vector3(65.04767f, 180.0f, 180.0f);
			anim.Play("neckDoor_Open");
			_setHeadSolved = true;
		}
	}
	
	/// <summary>
	/// Restores the solved body slider with the handle at z 31, opens the back door and enables
	/// CloserPoint4's collider.
	/// </summary>
	void setBodySliderSolved (bool bodySliderSolved) {
		if (bodySliderSolved) {
			CloserPoint4.GetComponent<Collider>().enabled = true;
			generalHandler2.GetComponent<Collider>().enabled = false;
			generalHandler2.localEulerAngles = new Vector3(generalHandler2.localEulerAngles.x, generalHandler2.localEulerAngles.y, 31.0f);
			anim.Play("backDoor_Open");
			_setBodySliderSolved = true;
		}
	}
	
	void setPhonoSpeakerTaken (bool phonoSpeakerTaken) {
		if (phonoSpeakerTaken) {
			
			// This reads the Data flags rather than the parameter, so whichever of the two
			// restores runs while both flags are true hides CloserPoint4.
			if (Data.giraffe_PhonoSpeakerTaken && Data.giraffe_MagicTableKnobTaken) {
				CloserPoint4.SetActive(false);
			}
			
			speaker.GetComponent<MeshRenderer>().enabled = false;
			_setPhonoSpeakerTaken = true;
		}
	}
	
	void setMagicTableKnobTaken (bool magicTableKnobTaken) {
		if (magicTableKnobTaken) {
			
			if (Data.giraffe_PhonoSpeakerTaken && Data.giraffe_MagicTableKnobTaken) {
				CloserPoint4.SetActive(false);
			}
			
			knob.GetComponent<MeshRenderer>().enabled = false;
			_setMagicTableKnobTaken = true;
		}
	}
	
	// check if cameraSystem is ready
	void checkIf_Giraffe_IsReady () {
		// On the first frame the cameras are ready, this object and both closer points are
		// deactivated. The counter then stays at 1, so this never repeats, and Update stops until
		// the object is reactivated.
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1) {
				this.gameObject.SetActive(false);
				neckCloserPoint.gameObject.SetActive(false);
				bodyCloserPoint.gameObject.SetActive(false);
			}
			else if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}
	
	// if画面上的closerPoints還沒有消失的話
	void check_CloserPoint_ColliderEnableOrNot () {
		// 如果還沒有解決build neck
		if (!Data.giraffe_NeckSliderSolved) {
			// Until the neck is solved, the head and handle colliders are enabled exactly when the
			// neck closer point's collider is disabled, and vice versa. The chained assignment
			// sets both.
			head.GetComponent<Collider>().enabled = generalHandler3.GetComponent<Collider>().enabled = !neckCloserPoint.GetComponent<Collider>().enabled;
		}
		// 如果還沒有解決build body
		if (!Data.giraffe_HeadSolved) {
			generalHandler2.GetComponent<Collider>().enabled = !bodyCloserPoint.GetComponent<Collider>().enabled;
		}
		// The same inverse rule ties the speaker and knob to CloserPoint4. SetActive(false) does
		// not make the reference null, so the rule keeps applying after it is hidden.
		if (CloserPoint4 != null && Data.giraffe_BodySliderSolved && !Data.giraffe_PhonoSpeakerTaken) {
			speaker.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
		}
		if (CloserPoint4 != null && Data.giraffe_BodySliderSolved && !Data.giraffe_MagicTableKnobTaken) {
			knob.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
		}
	}

	void detact_NeckSliderSolvedOrNot () {
		// Plays the press sound once per press; releasing resets the counter. The same counter
		// also gates solving, so while the handle is held (counter 1) reaching 100 is ignored. For
		// example, at 100 while held, nothing happens; on release the counter is 0, so the stage
		// solves on that frame.
		if (generalHandler3.GetComponent<DragRigidbody>().pressing && neckSliderCounter1 == 0) {
			
			neckSliderCounter1++;
			if (neckSliderCounter1 == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("putMetal2"));
			}
		}
		else if (!generalHandler3.GetComponent<DragRigidbody>().pressing) {
			neckSliderCounter1 = 0;
		}
		
		// The check needs percent to be exactly 100.0f.
		if (generalHandler3.GetComponent<RotateLikeSmooth>().percent == 100.0f && neckSliderCounter1 == 0) {
			
			neckSliderCounter1++;
			if (neckSliderCounter1 == 1) {
				Data.giraffe_NeckSliderSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("stoneSlide3"));
				
				// An empty current file name saves to the default target; otherwise the save goes
				// under that name.
				if (Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if (neckSliderCounter1 > 10) {
				neckSliderCounter1 = 2;
			}
		}
	}

	/// <summary>
	/// Applies the neck result live. This block runs once because neckSliderCounter2 is never reset
	/// here.
	/// </summary>
	void action_NeckSliderSolved () {
		if (Data.giraffe_NeckSliderSolved && neckSliderCounter2 == 0) {
			neckSliderCounter2++;
			
			if (neckSliderCounter2 == 1) {
				anim_Head.Play("head_Out");
				generalHandler3.GetComponent<Collider>().enabled = false;
				head.GetComponent<Rigidbody>().isKinematic = false;
			}
			else if (neckSliderCounter2 > 10) {
				neckSliderCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Uses the same press-sound and release-then-solve pattern as the neck slider, driven by the
	/// head's components.
	/// </summary>
	void detact_HeadSolvedOrNot () {
		if (head.GetComponent<DragRigidbody>().pressing && headCounter1 == 0) {
			
			headCounter1++;
			if (headCounter1 == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("stoneSlide4"));
			}
		}
		else if (!head.GetComponent<DragRigidbody>().pressing) {
			headCounter1 = 0;
		}
		
		if (head.GetComponent<RotateLikeSmooth>().percent == 100.0f && headCounter1 == 0) {
			
			headCounter1++;
			if (headCounter1 == 1) {
				Data.giraffe_HeadSolved = true;
				
				if (Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if (headCounter1 > 10) {
				headCounter1 = 2;
			}
		}
	}

	/// <summary>
	/// Applies the head result live. Unlike the restore, it also moves the camera to neck_OtherView
	/// and plays a sound.
	/// </summary>
	void action_HeadSolved () {
		
		if (Data.giraffe_HeadSolved && headCounter2 == 0) {
			headCounter2++;
			
			if (headCounter2 == 1) {
				head.GetComponent<Collider>().enabled = false;
				head.GetComponent<Rigidbody>().isKinematic = true;
				
				neckCloserPoint.SetActive(false);
				bodyCloserPoint.SetActive(true);
				generalHandler2.GetComponent<Collider>().enabled = true;
				
				// 轉換點圖示的工作
				smoothOrbitCam.moveToCloserPoint(neck_OtherView);
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("woodSlide3"));
				
				anim.Play("neckDoor_Open");	
			}
			else if (headCounter2 > 10) {
				headCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Uses the same pattern as the neck slider, applied to generalHandler2.
	/// </summary>
	void detact_BodySliderSolvedOrNot () {
		
		if (generalHandler2.GetComponent<DragRigidbody>().pressing && bodySliderCounter1 == 0) {
			
			bodySliderCounter1++;
			if (bodySliderCounter1 == 1) {
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("putMetal2"));
			}
		}
		else if (!generalHandler2.GetComponent<DragRigidbody>().pressing) {
			bodySliderCounter1 = 0;
		}
		
		if (generalHandler2.GetComponent<RotateLikeSmooth>().percent == 100.0f && bodySliderCounter1 == 0) {
			
			bodySliderCounter1++;
			if (bodySliderCounter1 == 1) {
				Data.giraffe_BodySliderSolved = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("correctSound3"));
				
				if (Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if (bodySliderCounter1 > 10) {
				bodySliderCounter1 = 2;
			}
		}
	}

	/// <summary>
	/// Turns the camera toward body_OtherView and leaves the back door animation to the coroutine,
	/// so the door opens one second later.
	/// </summary>
	void action_BodySliderSolved () {
		if (Data.giraffe_BodySliderSolved) {
			if (bodySliderCounter2 == 0) {
				bodySliderCounter2++;
				
				if (bodySliderCounter2 == 1) {
					CloserPoint4.GetComponent<Collider>().enabled = true;
					generalHandler2.GetComponent<Collider>().enabled = false;
					// 轉換點圖示的工作
					smoothOrbitCam.moveToCloserPoint(body_OtherView);
					
					StartCoroutine(waitSecondToOpenBackCover(1.0f));
				}
				else if (bodySliderCounter2 > 10) {
					bodySliderCounter2 = 2;
				}
			}
		}
	}

	/// <summary>
	/// Solves as soon as the grab component reports the speaker taken; there is no press step.
	/// </summary>
	void detact_PhonoSpeakerTakenOrNot () {
		
		if (speaker.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && speakerCounter1 == 0) {
			
			speakerCounter1++;
			if (speakerCounter1 == 1) {
				Data.giraffe_PhonoSpeakerTaken = true;
				
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				
				if (Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if (speakerCounter1 > 10) {
				speakerCounter1 = 2;
			}
		}
	}

	void action_PhonoSpeakerTaken () {
		if (Data.giraffe_PhonoSpeakerTaken && speakerCounter2 == 0) {
			speakerCounter2++;
			
			if (speakerCounter2 == 1) {
				// The chained assignment disables both the collider and the renderer.
				speaker.GetComponent<Collider>().enabled = speaker.GetComponent<MeshRenderer>().enabled = false;
			}
			else if (speakerCounter2 > 10) {
				speakerCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// Uses the same one-shot grab check as the speaker.
	/// </summary>
	void detact_MagicTableKnobTakenOrNot () {
		
		if (knob.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && knobCounter1 == 0) {
			
			knobCounter1++;
			if (knobCounter1 == 1) {
				Data.giraffe_MagicTableKnobTaken = true;
				
				_audio.volume = 0.3f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				
				if (Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if (!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if (knobCounter1 > 10) {
				knobCounter1 = 2;
			}
		}
	}

	void action_MagicTableKnobTaken () {
		if (Data.giraffe_MagicTableKnobTaken && knobCounter2 == 0) {
			knobCounter2++;
			
			if (knobCounter2 == 1) {
				// The chained assignment disables both the collider and the renderer.
				knob.GetComponent<Collider>().enabled = knob.GetComponent<MeshRenderer>().enabled = false;
			}
			else if (knobCounter2 > 10) {
				knobCounter2 = 2;
			}
		}
	}
	
	/// <summary>
	/// Starts leaving: this moves the camera back to the near view, hides the closer points and
	/// arms Update's leave block, which then runs only while the camera is active and ready.
	/// </summary>
	public void outOfTheRoom () {
		smoothOrbitCam.moveToCloserPoint(near_OtherView);
		
		neckCloserPoint.gameObject.SetActive(false);
		bodyCloserPoint.gameObject.SetActive(false);
		
		enableCount = 0;
	}
	
	/// <summary>
	/// Runs as a coroutine on this component, so it stops if the object is deactivated before the
	/// wait ends.
	/// </summary>
	IEnumerator waitSecondToOpenBackCover (float second) {
		yield return new WaitForSeconds(second);
		
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("smallDoorOpen"));
		
		anim.Play("backDoor_Open");
	}
}
