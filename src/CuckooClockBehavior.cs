/*
 * Runs a two-stage cuckoo clock puzzle: first the clock face is found and shown, then the bird
 * door is solved. Progress is kept in shared Data flags, which are saved and restored. Awake
 * caches child parts by name, and Start replays any saved progress straight to its end state.
 * While the orbit camera is active and the camera systems are ready, Update runs a detect step
 * that sets a flag and saves, and then on a later frame an action step that plays the effects.
 * Counters that start at zero let each step's body run only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CuckooClockBehavior : MonoBehaviour {
	
	Animation anim, anim_LeftDoor, anim_RightDoor;
	
	bool activate;
	
	public SmoothOrbitCam smoothOrbitCam, smoothOrbit_smallRoom;
	public Transform giraffe;
		
	public GameObject closerPoint1, closerPoint3, clockFaceFound_OtherView;
	
	Transform clock_face, leftDoor, rightDoor, hour, minutes;
	
	/// <summary>
	/// Each counter's block runs only while it is 0, and the first increment leaves it at 1, so the
	/// body fires once; only isEndCount1 and isEndCount2 are set back to 0, each by the other's
	/// branch.
	/// </summary>
	int CameraSystemReadyCounter, clockFaceCounter1, clockFaceCounter2, isEndCount1, isEndCount2, birdDoorCount1, birdDoorCount2;
	/// <summary>
	/// Set when a stage's end state has been shown, either by the Start restore or by an action
	/// step, so Update never replays an action for a loaded game.
	/// </summary>
	bool _setClockFaceFound, _setBirdDoorSolved;
	
	Transform bloomOrange;

	[HideInInspector]
	public AudioSource _audio; 
	
	void Awake()
	{
		_audio 	   	 = GetComponent<AudioSource>();
		
		anim 		 = GetComponent<Animation>();
		
		// Children are matched by exact name and others are ignored; Start and the later steps
		// expect every named part to be found.
		foreach (Transform child in transform)
		{
			switch(child.name)
			{
				case "BloomOrange": 
					bloomOrange = child; 
					bloomOrange.gameObject.SetActive(false);
					break;
				case "clock_face": 
					clock_face = child;
					// The face can be hit but stays invisible until found; every child of
					// clock_face must carry a MeshRenderer.
					clock_face.GetComponent<Collider>().enabled = true;
					clock_face.GetComponent<MeshRenderer>().enabled = false;
					
					foreach (Transform child2 in clock_face)
					{
						child2.GetComponent<MeshRenderer>().enabled = false;
						
						if(child2.name.Equals("hour"))
							hour = child2;
						if(child2.name.Equals("minutes"))
							minutes = child2;
					}
					break;
				case "leftDoor": 
					leftDoor = child;
					anim_LeftDoor = leftDoor.GetComponent<Animation>();
					break;
				case "rightDoor": 
					rightDoor = child;
					anim_RightDoor = rightDoor.GetComponent<Animation>();
					break;
			}
		}
	}
	
	void Start()
	{
		Data.removeableObjects.Add(clock_face.transform.name, clock_face);
		
		// Stays unclickable until the clock face is found, either on restore or eight seconds
		// after the find action.
		closerPoint3.GetComponent<Collider>().enabled = false;
		
		setClockFaceFound(Data.cuckooClock_clockFaceFound);
		setBirdDoorSolved(Data.cuckooClock_birdDoorSolved);
	}
	
	void Update()
	{
		activate = smoothOrbitCam.isActivate();
		
		checkIf_CuckooClock_IsReady();
		
		if(activate && Data.CameraSystemsAreReady)
		{
			if(smoothOrbitCam.preventFirstGo)
			{
				check_CloserPoint_ColliderEnabledOrNot();
				
				// Because of the else-if, a new find is acted on only from the next frame, after
				// the detect step has set the flag.
				if(!Data.cuckooClock_clockFaceFound && Data.crab_ClockFaceTaken)
					detact_ClockFaceHasBeenFoundOrNot();
				
				else 
				
				if(Data.cuckooClock_clockFaceFound && Data.crab_ClockFaceTaken && !_setClockFaceFound)
					action_ClockFaceFound();
				
				// The bird door stage only starts once the clock face has been found.
				if(!Data.cuckooClock_birdDoorSolved && Data.cuckooClock_clockFaceFound)
					detact_BirdDoorSolvedOrNot();
				
				else
				
				if(Data.cuckooClock_birdDoorSolved && Data.cuckooClock_clockFaceFound && !_setBirdDoorSolved)
				action_BirdDoorSolved();
			}
		}
	}
	
	/// <summary>
	/// Jumps to the found state with no sound, animation or camera move: doors open, hands at z 54
	/// and 306 degrees, and bloom on. A false argument does nothing.
	/// </summary>
	void setClockFaceFound(bool clockFaceFound)
	{
		if(clockFaceFound) //Set it at First and No More Changeable
		{
			foreach (Transform child in clock_face)
			{ child.GetComponent<MeshRenderer>().enabled = true; }
			
			anim_LeftDoor.Play("cuckoo_Left_Open");
			anim_RightDoor.Play("cuckoo_Right_Open");
			
			closerPoint1.SetActive(false);
			
			bloomOrange.gameObject.SetActive(true);
			
			hour.localEulerAngles = new Vector3(hour.localEulerAngles.x, hour.localEulerAngles.y, 54);
			minutes.localEulerAngles = new Vector3(minutes.localEulerAngles.x, minutes.localEulerAngles.y, 306);
			
			closerPoint3.GetComponent<Collider>().enabled = true;
			
			_setClockFaceFound = true;
		}
	}
	
	/// <summary>
	/// Runs after setClockFaceFound in Start, so for a fully solved save the doors end up closed
	/// and the bloom off.
	/// </summary>
	void setBirdDoorSolved(bool birdDoorSolved)
	{
		if(birdDoorSolved) //Set it at First and No More Changeable
		{
			bloomOrange.gameObject.SetActive(false);
			
			anim_LeftDoor.Play("cuckoo_Left_Close");
			anim_RightDoor.Play("cuckoo_Right_Close");
			hour.localEulerAngles = new Vector3(hour.localEulerAngles.x, hour.localEulerAngles.y, 54);
			minutes.localEulerAngles = new Vector3(minutes.localEulerAngles.x, minutes.localEulerAngles.y, 306);
			
			closerPoint3.SetActive(false);
			
			_setBirdDoorSolved = true;
		}
	}
	
	void checkIf_CuckooClock_IsReady()
	{
		// Moves CameraSystemReadyCounter from 0 to 1 on the first frame the camera systems report
		// ready, then leaves it there.
		if(Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
		{
			CameraSystemReadyCounter ++;
			
			if(CameraSystemReadyCounter > 10)
				CameraSystemReadyCounter = 2;
		}	
	}
	
	void check_CloserPoint_ColliderEnabledOrNot()
	{
		if(!Data.cuckooClock_clockFaceFound)
		{  clock_face.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled; } //revervse value because inspector value is setting as false
		else{  clock_face.GetComponent<Collider>().enabled = false; }
	}
	
	void detact_ClockFaceHasBeenFoundOrNot()
	{
		// On the first hit, this sets the flag, plays a sound at half volume, and saves to the
		// current file, or through the default Save when no file name is set.
		if(clock_face.GetComponent<CheckWasHit>().targetWasHit)
		{
			if(clockFaceCounter1 == 0)
			{
				clockFaceCounter1++;
				
				if(clockFaceCounter1 == 1)
				{
					Data.cuckooClock_clockFaceFound = true;
					
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("woodImpact"));
					
					if(Data.curFileName.Equals(string.Empty))
						SaveFilesSecurity.Save();
					
					else if(!Data.curFileName.Equals(string.Empty))
						SaveFilesSecurity.Save(Data.curFileName);
				} 
				
				if(clockFaceCounter1 > 10)
				{
					clockFaceCounter1 = 2;
				}
			} 
		}
	}
	
	void action_ClockFaceFound()
	{
		// Reveals the face, plays the clock animation and moves the camera to the other view. The
		// bloom appears after 6.6 s, and closerPoint3 becomes clickable after 8 s.
		if(Data.cuckooClock_clockFaceFound && clockFaceCounter2 == 0)
		{
			clockFaceCounter2++;
			
			if(clockFaceCounter2 == 1)
			{
				foreach (Transform child in clock_face)
				{ child.GetComponent<MeshRenderer>().enabled = true; }
			
				_audio.volume = 1;
				_audio.PlayOneShot(Sfx.getSound("cuckooClockStart"));
				
				anim.Play("Take 001");
								
				closerPoint1.SetActive(false);
				
				smoothOrbitCam.moveToCloserPoint(clockFaceFound_OtherView);				
				
				StartCoroutine(waitSecondToEnableCloserPoint3(8));
				StartCoroutine(waitSecondToOpenBloom(6.6f));
			} 
			
			if(clockFaceCounter2 > 10)
				clockFaceCounter2 = 2;
		}
	}
	
	void detact_BirdDoorSolvedOrNot()
	{
		if(smoothOrbitCam.hitObject != null)
		{
			// Reaching the end of the CloserPoint3 view hands control to the small-room camera and
			// resets the giraffe. Leaving the end sets isEndCount1 back to 0, so the handoff can
			// fire again on the next arrival.
			if(smoothOrbitCam.hitObject.transform.name.Equals("CloserPoint3"))
			{
				if(closerPoint3.GetComponent<SmoothOrbitViewchanger>().isEnd)
				{
					if(isEndCount1 == 0)
					{
						isEndCount1 ++;
						
						if(isEndCount1 == 1)
						{
							giraffe.GetComponent<GiraffeBehavior>().activateCount = 0;
							
							giraffe.gameObject.SetActive(true);
							
							smoothOrbitCam.setCamera_AudioEnable(false);
							smoothOrbitCam.setActivate(false);
							
							smoothOrbit_smallRoom.setActivate(true);
							smoothOrbit_smallRoom.setCamera_AudioEnable(true);

							Data.screenFadeInWhite.gameObject.SetActive(true);
							Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);
							
							isEndCount2 = 0;
						} 
						
						if(isEndCount1 > 10)
						{
							isEndCount1 = 2;
						}
					}
				}
				else if(!closerPoint3.GetComponent<SmoothOrbitViewchanger>().isEnd)
				{
					if(isEndCount2 == 0)
					{
						isEndCount2 ++;
						
						if(isEndCount2 == 1)
						{
							isEndCount1 = 0;
						} 
						
						if(isEndCount2 > 10)
						{
							isEndCount2 = 2;
						}
					}
				}
			}
		}
		
		// Solved only once both giraffe items are taken and the view is not at its end; it saves
		// the same way as the clock face step.
		if(Data.giraffe_MagicTableKnobTaken && Data.giraffe_PhonoSpeakerTaken && birdDoorCount1 == 0 && !closerPoint3.GetComponent<SmoothOrbitViewchanger>().isEnd)
		{
			birdDoorCount1++;
			
			if(birdDoorCount1 == 1)
			{
				Data.cuckooClock_birdDoorSolved = true;
				
				if(Data.curFileName.Equals(string.Empty))
					SaveFilesSecurity.Save();
				
				else if(!Data.curFileName.Equals(string.Empty))
					SaveFilesSecurity.Save(Data.curFileName);
			} 
			
			if(birdDoorCount1 > 10)
			{
				birdDoorCount1 = 2;
			}
		} 
	}
	
	void action_BirdDoorSolved()
	{
		// Hides closerPoint3 and sends the camera back to its first layer. The doors close after 1
		// s, and the bloom turns off after 1.3 s.
		if(Data.cuckooClock_birdDoorSolved && birdDoorCount2 == 0)
		{
			birdDoorCount2++;
			
			if(birdDoorCount2 == 1)
			{
				closerPoint3.SetActive(false);
				
				smoothOrbitCam.GetComponent<SmoothOrbitCam>().backToFirstLayer();
				
				StartCoroutine(waitSecondToCloseBirdDoor(1));
				
				StartCoroutine(waitSecondToCloseBloom(1.3f));
			} 
			
			if(birdDoorCount2 > 10)
				birdDoorCount2 = 2;
		}
	}
	
	IEnumerator waitSecondToCloseBirdDoor(float second)
	{
		// activate is checked only when the coroutine starts. If it is false, nothing happens;
		// once the wait begins, the body runs even if activate changes later.
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1;
			_audio.PlayOneShot(Sfx.getSound("metalDoorOpen2"));
			anim_LeftDoor.Play("cuckoo_Left_Close");
			anim_RightDoor.Play("cuckoo_Right_Close");
		}
	}
	
	IEnumerator waitSecondToEnableCloserPoint3(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			closerPoint3.GetComponent<Collider>().enabled = true;
		}
	}
	
	IEnumerator waitSecondToOpenBloom(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			bloomOrange.gameObject.SetActive(true);
		}
	}
	
	IEnumerator waitSecondToCloseBloom(float second)
	{
		if(activate)
		{
			yield return new WaitForSeconds(second);
			
			bloomOrange.gameObject.SetActive(false);
		}
	}
}
