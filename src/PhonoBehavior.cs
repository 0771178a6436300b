/*
 * Runs a multi-stage puzzle on one object and its named children: a four-roller code, a battery, a
 * switch, a button, a magic-table starter, a handler and a speaker, ending in a solved state. Each
 * stage is driven by a pair of methods that Update calls each frame. A detect method watches an
 * interaction component, sets a global Data flag, plays a sound and saves. On a later frame the
 * matching action method plays animations, toggles colliders and starts coroutine chains that hand
 * control to observe cameras and back. Awake must fill the child references before Start, which
 * poses saved stages at once and sets the _set flags so their live actions are skipped.
 */
using UnityEngine;
using System.Collections;

public class PhonoBehavior : MonoBehaviour {
	private Animation anim;
	/// <summary>
	/// Shared by roller detection and action_RollersSolved. Detection uses it to play the roller
	/// sound once per press and resets it to 0 when the code matches, so the action can claim it
	/// once.
	/// </summary>
	int rollersSolvedCounter = 0;
	/// <summary>
	/// Lets checkIf_Phono_IsReady do its setup only on the first frame Data.CameraSystemsAreReady
	/// is true; it is never reset to 0.
	/// </summary>
	int CameraSystemReadyCounter = 0;

	/// <summary>
	/// Detect-only guard for the battery; the battery action is kept from repeating by
	/// _setBatteryTaken instead.
	/// </summary>
	int batteryTakenCounter = 0;
	/// <summary>
	/// Each stage has a pair of guards: Counter1 is claimed by the detect method and Counter2 by
	/// the action method. Each goes from 0 to 1 once and is not reset, so its block runs a single
	/// time.
	/// </summary>
	int switchOnCounter1 = 0;
	int switchOnCounter2 = 0;
	int handlerCounter1 = 0;
	int handlerCounter2 = 0;
	int speakerCounter1 = 0;
	int speakerCounter2 = 0;
	int buttonPressedCounter1 = 0;
	int buttonPressedCounter2 = 0;
	int magicTableStarterCounter1 = 0;
	int magicTableStarterCounter2 = 0;
	int Level1SolvedCounter1 = 0;
	int Level1SolvedCounter2 = 0;
	/// <summary>
	/// Copied from smoothOrbitCam at the start of every Update. The gate coroutines also read it,
	/// so they see the value from the most recent frame.
	/// </summary>
	bool activate;

	GameObject tempCamSys;

	public SmoothOrbitCam smoothOrbitCam;
	public Camera observeCamera_magicTable;
	public Camera ObserveCamera_gate;
	public GameObject CloserPoints;
	/// <summary>
	/// Each closer point's collider state controls its parts in
	/// check_CloserPoint_ColliderEnableOrNot. Point 1 drives the rollers, battery and switch; point
	/// 2 the button and then the starter; point 3 the speaker; point 4 the handler.
	/// </summary>
	public GameObject closerPoint1, closerPoint2, closerPoint3, closerPoint4;
	public GameObject rollersSolved_OtherView;
	public GameObject level1Solved_OtherView;

	private SmoothOrbitCam smoothOrbitCamScript;
	/// <summary>
	/// Filled by child name in Awake, except battery, which Start finds. A name missing from the
	/// hierarchy leaves its field null, and the first GetComponent on it throws.
	/// </summary>
	private Transform roller_1, roller_2, roller_3, roller_4,
							front_door, left_door, battery, battery_collider,
							button, handler, speaker,
							separateCollider_SideDoor,
							gate, gate_In, gate_Out,
							magicTable_Starter,
							Switch;
	
	/// <summary>
	/// Set by the set* methods when Start restores a stage from Data. Update's action branches
	/// require the flag to be false, so a restored stage is not animated again.
	/// </summary>
	private bool _setSwitchOn 					= false;
	private bool _setRollersSolved 				= false;
	private bool _setBatteryTaken 				= false;
	private bool _setButtonPressed 				= false;
	private bool _setMagicTableStarterTaken 	= false;
	private bool _setHandlerFound 				= false;
	private bool _setSpeakerFound 				= false;
	private bool _setLevel1Solved 				= false;

	//special
	public bool specialPos = false;

	/// <summary>
	/// Fetched in Awake. Every sound here goes through PlayOneShot after the volume is set first,
	/// so the last volume set applies to later one-shots.
	/// </summary>
	[HideInInspector]
	public AudioSource _audio;
	


	/// <summary>
	/// Scans only direct children. Rollers, button and starter start with colliders off until the
	/// closer-point logic enables them, and the speaker and handler meshes start hidden until they
	/// are found.
	/// </summary>
	void Awake()
	{
		_audio = GetComponent<AudioSource>();
		anim = GetComponent<Animation>();

		foreach(Transform obj in transform)
		{
			switch(obj.name)
			{
				case "gate":
					gate = obj;
					break;
				case "gate_In":
					gate_In = obj;
					break;
				case "gate_Out":
					gate_Out = obj;
					break;
				case "magicTable_Starter":
					magicTable_Starter = obj;
					magicTable_Starter.GetComponent<Collider>().enabled = false;
					break;
				case "roller_1":
					roller_1 = obj;
					roller_1.GetComponent<Collider>().enabled = false;
					break;
				case "roller_2":
					roller_2 = obj;
					roller_2.GetComponent<Collider>().enabled = false;
					break;
				case "roller_3":
					roller_3 = obj;
					roller_3.GetComponent<Collider>().enabled = false;
					break;
				case "roller_4":
					roller_4 = obj;
					roller_4.GetComponent<Collider>().enabled = false;
					break;
				case "front_door":
					// front_door itself is not stored here. Only its battery_collider child and,
					// one level deeper, the inner "switch" are kept.
					foreach(Transform subObj in obj)
					{
						if(subObj.name.Equals("battery_collider"))
						{
							battery_collider = subObj;
						}
						if(subObj.name.Equals("switch"))
						{
							foreach(Transform getObj in subObj)
							{
								// The inner child has the same name as its container. The inner
								// one is used, for its collider and its RotateLikeSmooth.
								if(getObj.name.Equals("switch"))
								{
									Switch = getObj;
								}
							}
						}
					}
					break;
				case "speaker":
					speaker = obj;
					speaker.GetComponent<MeshRenderer>().enabled = false;
					break;
				case "button":
					button = obj;
					button.GetComponent<Collider>().enabled = false;
					break;
				case "handler":
					handler = obj;
					handler.GetComponent<MeshRenderer>().enabled = false;
					break;
				case "separateCollider_SideDoor":
					separateCollider_SideDoor = obj;
					break;
			}
		}
	}

	void Start () 
	{
		// Registers each removable part in Data.removeableObjects under its own name.
		Data.removeableObjects.Add(magicTable_Starter.transform.name, magicTable_Starter);
		// The battery sits under battery_collider, so it is found here rather than in Awake.
		// battery.parent is later used to reach the collider.
		foreach(Transform subObj in battery_collider)
		{
			if(subObj.name.Equals("battery"))
			{
				battery = subObj;
				Data.removeableObjects.Add(battery.transform.name, battery);
			}
		}
		Data.removeableObjects.Add(handler.transform.name, handler);

		//gate in and out disable cause the gate is not up
		gate_In.GetComponent<Collider>().enabled = false;
		// The gate colliders are enabled again only by setSwitchOn or the magic-table camera
		// sequence.
		gate_Out.GetComponent<Collider>().enabled = false;

		// Door stages are posed at their clip's end rather than played, so later calls do not cancel
		// earlier ones on the same Animation component.
		setBatteryTaken(Data.phono_batteryTaken);
		// Order matters for the shared Animation. The side door is posed open here and then closed
		// by setMagicTableStarterTaken. Likewise setRollersSolved poses the front door open before
		// setSwitchOn poses it closed, so a save with both flags set ends with the door closed.
		setButtonPressed(Data.phono_buttonPressed);
		setMagicTableStarterTaken(Data.phono_magicTableStarterTaken);
		setRollersSolved(Data.phono_rollersSolved);
		setSwitchOn(Data.phono_switchOn);
		setHandlerFound(Data.phono_handlerFound);
		setSpeakerFound(Data.phono_speakerFound);
		// This only sets _setLevel1Solved. A loaded solved game therefore skips
		// action_Level1Solved and does not start the looping music; only setSpeakerFound plays a
		// single spin.
		setLevel1Solved(Data.phono_level1Solved);
	
	}


	void Update()
	{
		activate = smoothOrbitCam.isActivate();

		// Called before the activation check, so roller setup and hiding happen even while the
		// orbit camera is inactive.
		checkIf_Phono_IsReady();

		if(activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
		{
			// Runs before detection so that this frame's clickability follows the closer points.
			check_CloserPoint_ColliderEnableOrNot();

			// In each stage, detect runs while the stage's flag is false and its prerequisite is
			// met. Once the flag is true and the stage was not restored, the action runs instead.
			// Because the two branches are exclusive, the action always starts on the frame after
			// detection. Prerequisite chains: scroll, rollers, battery, switch; pocket-watch
			// rollers, button, starter; handler; speaker.
			if(!Data.phono_rollersSolved && Data.horse_scrollTaken)
			{
				detact_RollersSolvedOrNot();
			}
			else if(Data.phono_rollersSolved && Data.horse_scrollTaken && !_setRollersSolved)
			{
				action_RollersSolved();
			}

			if(!Data.phono_batteryTaken && Data.phono_rollersSolved)
			{
				detact_BatteryHasBeenTakenOrNot();
			}
			else if(Data.phono_batteryTaken && Data.phono_rollersSolved && !_setBatteryTaken)
			{
				action_BatteryHasBeenTaken();
			}
			
			
			if(!Data.phono_switchOn && Data.phono_batteryTaken)
			{
				detact_SwitchOnOrNot();
			}
			else if(Data.phono_switchOn && Data.phono_batteryTaken && !_setSwitchOn)
			{
				action_SwitchOn();
			}
			
			
			
			if(!Data.phono_buttonPressed && Data.pocketWatch_rollerSolved)	//pocketWatch_rollerSolved means all music box's roller has been solved
			{
				detact_ButtonPressedOrNot();
			}
			else if(Data.phono_buttonPressed && Data.pocketWatch_rollerSolved && !_setButtonPressed)
			{
				action_ButtonPressed();
			}
			
			
			if(!Data.phono_magicTableStarterTaken && Data.phono_buttonPressed)
			{
				detact_MagicTableStarterHasBeenTakenOrNot();
			}
			else if(Data.phono_magicTableStarterTaken && Data.phono_buttonPressed && !_setMagicTableStarterTaken)
			{
				action_MagicTableStarterHasBeenTaken();
			}

			
			
			if(!Data.phono_handlerFound && Data.shark_phonoHandlerTaken)
			{
				detact_HandlerFoundOrNot();
			}
			else if(Data.phono_handlerFound && Data.shark_phonoHandlerTaken && !_setHandlerFound)
			{
				action_HandlerFound();
			}
			
			
			
			if(!Data.phono_speakerFound && Data.giraffe_PhonoSpeakerTaken)
			{
				detact_SpeakerFoundOrNot();
			}
			else if(Data.phono_speakerFound && Data.giraffe_PhonoSpeakerTaken && !_setSpeakerFound)
			{
				action_SpeakerFound();
			}
			
			
			
			// Has no prerequisite here; detect_Level1SolvedOrNot waits until both the speaker and
			// the handler are found.
			if(!Data.phono_level1Solved)
			{
				detact_Level1SolvedOrNot();
			}
			else if(!_setLevel1Solved)
			{
				action_Level1Solved();
			}
		}
	}

	/// <summary>
	/// Used only on load; action_BatteryHasBeenTaken does the same live.
	/// </summary>
	void setBatteryTaken(bool hasBeenTaken)
	{
		// Disables the grab collider, hides each child mesh of the battery and enables the switch
		// collider so the switch stage can start.
		if(hasBeenTaken)
		{
			battery_collider.GetComponent<Collider>().enabled = false;
			foreach(Transform subObj in battery)
			{
				subObj.GetComponent<MeshRenderer>().enabled=false;
			}
			
			Switch.GetComponent<Collider>().enabled = true;
			_setBatteryTaken = true;
		}
	}

	void setButtonPressed(bool buttonPressed)
	{
		if(buttonPressed)
		{
			// Same effect as action_ButtonPressed, but the door is posed at once with no button
			// animation or delay.
			button.GetComponent<Collider>().enabled = false;
			separateCollider_SideDoor.GetComponent<Collider>().enabled = false;

			sampleClipEnd("sideDoor_Open");

			_setButtonPressed = true;
		}
	}

	void setMagicTableStarterTaken(bool starterTaken)
	{
		if(starterTaken)
		{
			// Also deactivates closerPoint2 immediately, matching what the live action does.
			magicTable_Starter.GetComponent<Collider>().enabled = false;
			magicTable_Starter.GetComponent<MeshRenderer>().enabled = false;
			closerPoint2.SetActive(false);

			sampleClipEnd("sideDoor_Close");

			_setMagicTableStarterTaken = true;
		}
	}

	void setRollersSolved(bool rollersPassed)
	{
		if(rollersPassed)
		{
			// Puts the rollers on the combination that detect_RollersSolvedOrNot accepts and locks
			// their colliders.
			roller_1.GetComponent<RotateLikeLocker>().setValue(roller_1.name,9);
			roller_2.GetComponent<RotateLikeLocker>().setValue(roller_2.name,6);
			roller_3.GetComponent<RotateLikeLocker>().setValue(roller_3.name,5);
			roller_4.GetComponent<RotateLikeLocker>().setValue(roller_4.name,5);
			roller_1.GetComponent<Collider>().enabled = roller_2.GetComponent<Collider>().enabled = roller_3.GetComponent<Collider>().enabled = roller_4.GetComponent<Collider>().enabled = false;
			sampleClipEnd("frontDoor_Open");
			_setRollersSolved = true;
		}
	}

	void setSwitchOn(bool switchOn)
	{
		if(switchOn)
		{
			// Turns on the gate colliders that Start disabled, and locks the switch.
			sampleClipEnd("frontDoor_Close");
			gate_In.GetComponent<Collider>().enabled = true;
			gate_Out.GetComponent<Collider>().enabled = true;
			Switch.GetComponent<Collider>().enabled = false;
			_setSwitchOn = true;
		}
	}

	void setHandlerFound(bool handlerFound)
	{
		if(handlerFound)
		{
			// Plays on the gate's own Animation component, so it does not affect the posed door
			// clips on anim.
			gate.GetComponent<Animation>().Play("gate_Open");
			handler.GetComponent<MeshRenderer>().enabled = true;
			_setHandlerFound = true;
		}
	}

	void setSpeakerFound(bool speakerFound)
	{
		if(speakerFound)
		{
			speaker.GetComponent<MeshRenderer>().enabled = true;
			// Played normally, not posed. Here the wrap mode is whatever the clip already has,
			// unlike phonoPlayMusic.
			anim.Play("spinning_single");
			_setSpeakerFound = true;
		}
	}
	void setBackPartOpened(bool backPartOpened)
	{
		if(backPartOpened)
		{
			anim.Play("backPart_Open");
			_setLevel1Solved = true;
		}
	}

	void setLevel1Solved(bool level1Solved)
	{
		if(level1Solved)
		{
			// Only marks the stage; Update then never calls action_Level1Solved.
			_setLevel1Solved = true;
		}
	}

	/// <summary>
	/// Poses the object at the last frame of a clip without leaving it playing. The state is
	/// enabled at full weight and set to normalizedTime 1, and Sample applies that pose right away.
	/// The state is then disabled and rewound, so the transforms keep the pose and a later Play of
	/// another clip does not undo an earlier pose. The clip must exist on anim.
	/// </summary>
	private void sampleClipEnd(string clipName)
	{
		AnimationState state = anim[clipName];
		state.enabled = true;
		state.weight = 1f;
		state.normalizedTime = 1f;
		anim.Sample();
		state.enabled = false;
		state.time = 0f;
	}

	void checkIf_Phono_IsReady()
	{
		if(Data.CameraSystemsAreReady && CameraSystemReadyCounter==0)
		{
			CameraSystemReadyCounter++;
			if(CameraSystemReadyCounter==1)
			{
				if(!Data.phono_rollersSolved)
				{
					// Starting combination for an unsolved puzzle. Solved saves get the target
					// values instead.
					roller_1.GetComponent<RotateLikeLocker>().setValue(roller_1.name,4);
					roller_2.GetComponent<RotateLikeLocker>().setValue(roller_2.name,3);
					roller_3.GetComponent<RotateLikeLocker>().setValue(roller_3.name,8);
					roller_4.GetComponent<RotateLikeLocker>().setValue(roller_4.name,0);
				}
				else
				{
					roller_1.GetComponent<RotateLikeLocker>().setValue(roller_1.name,9);
					roller_2.GetComponent<RotateLikeLocker>().setValue(roller_2.name,6);
					roller_3.GetComponent<RotateLikeLocker>().setValue(roller_3.name,5);
					roller_4.GetComponent<RotateLikeLocker>().setValue(roller_4.name,5);
				}

				// Until the pocket-watch rollers are solved, front_door is deactivated. Every
				// other direct child, except the gate parts and separate colliders, has its
				// MeshRenderer turned off, so each such child needs one.
				if(!Data.pocketWatch_rollerSolved)
				{
					foreach(Transform obj in transform)
					{
						if(obj.name.Equals("front_door"))
						{
							obj.gameObject.SetActive(false);
						}
						if(!obj.name.Equals("gate") && 
						   !obj.name.Equals("gate_In") &&
						   !obj.name.Equals("gate_Out") &&
						   !obj.name.Equals("separateCollider") &&
						   !obj.name.Equals("separateColliderSpeaker") &&
						   !obj.name.Equals("separateCollider_SideDoor") &&
						   !obj.name.Equals("front_door"))
						{
							obj.GetComponent<MeshRenderer>().enabled = false;
						}
					}
				}
			}
			else if(CameraSystemReadyCounter>10)
			{
				CameraSystemReadyCounter=2;
			}
		}
	}

	/// <summary>
	/// Every frame, each listed part's collider is the inverse of its closer point's collider.
	/// While closerPoint1's collider is enabled, the rollers, battery and switch are not clickable.
	/// Each part stops being driven once its stage flag is true, so colliders that the actions
	/// disable stay disabled. The starter is the one exception: it is driven from the moment the
	/// button is pressed onward.
	/// </summary>
	void check_CloserPoint_ColliderEnableOrNot()
	{
		if(!Data.phono_rollersSolved && Data.horse_scrollTaken)
		{
			roller_1.GetComponent<Collider>().enabled = roller_2.GetComponent<Collider>().enabled = roller_3.GetComponent<Collider>().enabled = roller_4.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
		}
		if(!Data.phono_buttonPressed)
		{
			button.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
		}
		else
		{
			magicTable_Starter.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
		}
		if(!Data.phono_speakerFound)
		{
			speaker.GetComponent<Collider>().enabled = !closerPoint3.GetComponent<Collider>().enabled;
		}
		if(!Data.phono_handlerFound)
		{
			handler.GetComponent<Collider>().enabled = !closerPoint4.GetComponent<Collider>().enabled;
		}
		if(!Data.phono_batteryTaken )
		{
			battery_collider.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
		}
		if(!Data.phono_switchOn )
		{
			Switch.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
		}
		
	}

	void detact_RollersSolvedOrNot()
	{
		// The sound plays when any roller is first pressed. The counter then stays at 1 until all
		// four are released and it returns to 0, giving one sound per press.
		if(roller_1.GetComponent<DragRigidbody>().pressing || roller_2.GetComponent<DragRigidbody>().pressing || roller_3.GetComponent<DragRigidbody>().pressing || roller_4.GetComponent<DragRigidbody>().pressing)
		{
			if(rollersSolvedCounter == 0)
			{
				rollersSolvedCounter++;
				if(rollersSolvedCounter==1)
				{
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("rollerSound"));
				}
			}
		}
		if(!roller_1.GetComponent<DragRigidbody>().pressing && !roller_2.GetComponent<DragRigidbody>().pressing && !roller_3.GetComponent<DragRigidbody>().pressing && !roller_4.GetComponent<DragRigidbody>().pressing)
		{
			rollersSolvedCounter = 0;
		}
		// Checked every frame, pressed or not. It fires as soon as the rollers read 9, 6, 5, 5.
		if(roller_1.GetComponent<RotateLikeLocker>().curValue==9 && roller_2.GetComponent<RotateLikeLocker>().curValue==6 && roller_3.GetComponent<RotateLikeLocker>().curValue==5 && roller_4.GetComponent<RotateLikeLocker>().curValue==5)
		{
			Data.phono_rollersSolved = true;
			rollersSolvedCounter = 0;
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("buttonPress"));
			// An empty current file name uses the parameterless Save; otherwise the named file is
			// saved. Every detect method repeats this pattern.
			if(Data.curFileName.Equals(string.Empty))
			{
				SaveFilesSecurity.Save();
			}
			else if(!Data.curFileName.Equals(string.Empty))
			{
				SaveFilesSecurity.Save(Data.curFileName);
			}
		}
	}

	void action_RollersSolved()
	{
		// Shares rollersSolvedCounter with detection, which resets it to 0 when the code matches.
		if(Data.phono_rollersSolved && rollersSolvedCounter == 0)
		{
			rollersSolvedCounter++;
			if(rollersSolvedCounter == 1)
			{
				// Removes the scroll from the toolbar, then saves again so the removal is stored.
				Data.toolBarBag.Remove("scroll");

				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}

				roller_1.GetComponent<Collider>().enabled = roller_2.GetComponent<Collider>().enabled = roller_3.GetComponent<Collider>().enabled = roller_4.GetComponent<Collider>().enabled = false;

				// The door opens 0.8 s after the camera starts moving to rollersSolved_OtherView.
				StartCoroutine(waitSecondToSpinFrontDoor(0.8f));

				smoothOrbitCam.moveToCloserPoint(rollersSolved_OtherView);
			}
			else if(rollersSolvedCounter>10)
			{
				rollersSolvedCounter = 2;
			}
		}
	}

	void detact_BatteryHasBeenTakenOrNot()
	{
		// Becomes true once the GrabIt_Rigidbody on battery_collider reports a grab. Because the
		// counter then stays at 1, the stage is saved only once.
		if(battery_collider.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && batteryTakenCounter==0)
		{
			batteryTakenCounter++;
			if(batteryTakenCounter==1)
			{
				Data.phono_batteryTaken = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot (Sfx.getSound("grabItSound"));
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(batteryTakenCounter>10)
			{
				batteryTakenCounter = 2;
			}
		}
	}

	/// <summary>
	/// Runs once, on the next active frame after the battery is taken during play.
	/// </summary>
	void action_BatteryHasBeenTaken()
	{
		// battery.parent is battery_collider, as found in Start.
		battery.parent.GetComponent<Collider>().enabled = false;
		foreach(Transform subObj in battery)
		{
			subObj.GetComponent<MeshRenderer>().enabled=false;
		}
		Switch.GetComponent<Collider>().enabled = true;
		// The only action that sets its own _set flag, which ends its Update calls.
		_setBatteryTaken = true;
	}
	
	void detact_ButtonPressedOrNot()
	{
		if(button.GetComponent<Touch_Rigidbody>().hasBeenTouched && buttonPressedCounter1==0)
		{
			buttonPressedCounter1++;
			if(buttonPressedCounter1==1)
			{
				Data.phono_buttonPressed = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("buttonPush"));
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(buttonPressedCounter1>10)
			{
				buttonPressedCounter1 = 2;
			}
		}
	}

	void action_ButtonPressed()
	{
		if(Data.phono_buttonPressed && buttonPressedCounter2==0)
		{
			buttonPressedCounter2++;
			if(buttonPressedCounter2==1)
			{
				button.GetComponent<Collider>().enabled = false;
				separateCollider_SideDoor.GetComponent<Collider>().enabled = false;
				// Animation.Play stops other clips on the same layer by default, so sideDoor_Open
				// replaces btn_Pressed 0.5 s later.
				anim.Play("btn_Pressed");
				StartCoroutine(waitSecondToOpenSideDoor(0.5f));
			}
			else if(buttonPressedCounter2>10)
			{
				buttonPressedCounter2 = 2;
			}
		}
	}

	void detact_SwitchOnOrNot()
	{
		// Only an exact reading of 100 counts as switched on.
		if(Switch.GetComponent<RotateLikeSmooth>().percent==100 && switchOnCounter1==0)
		{
			switchOnCounter1++;
			if(switchOnCounter1==1)
			{
				Data.phono_switchOn = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound("cupPutDown"));
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(switchOnCounter1>10)
			{
				switchOnCounter1 = 2;
			}
		}
	}

	void action_SwitchOn()
	{
		if(Data.phono_switchOn && switchOnCounter2==0)
		{
			switchOnCounter2++;
			if(switchOnCounter2==1)
			{
				Switch.GetComponent<Collider>().enabled = false;
				// Starts a 5 s chain from this moment: 1 s later the magic-table camera, 3 s on
				// it, 0.5 s later the front door closes, and 0.5 s after that the first camera
				// layer returns.
				closerPoint1.SetActive(true);
				StartCoroutine(waitSecondForObserveCamera_MagicTable(1f));
			}
			else if(switchOnCounter2>10)
			{
				switchOnCounter2 = 2;
			}
		}
	}

	void detact_MagicTableStarterHasBeenTakenOrNot()
	{
		if(magicTable_Starter.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && magicTableStarterCounter1==0)
		{
			magicTableStarterCounter1++;
			if(magicTableStarterCounter1==1)
			{
				Data.phono_magicTableStarterTaken = true;
				_audio.volume = 0.3f;
				_audio.PlayOneShot (Sfx.getSound("grabItSound"));
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(magicTableStarterCounter1>10)
			{
				magicTableStarterCounter1 = 2;
			}
		}
	}

	void action_MagicTableStarterHasBeenTaken()
	{
		if(Data.phono_magicTableStarterTaken && magicTableStarterCounter2==0)
		{
			magicTableStarterCounter2++;
			if(magicTableStarterCounter2==1)
			{
				magicTable_Starter.GetComponent<Collider>().enabled = false;
				magicTable_Starter.GetComponent<MeshRenderer>().enabled = false;

				// closerPoint2 is deactivated at once, while the side door closes 3.5 s later.
				StartCoroutine(waitSecondToCloseSideDoor(3.5f));
				closerPoint2.SetActive(false);
			}
			else if(magicTableStarterCounter2>10)
			{
				magicTableStarterCounter2 = 2;
			}
		}
	}


	


	void detact_HandlerFoundOrNot()
	{
		// Becomes true once the handler's CheckWasHit reports a hit.
		if(handler.GetComponent<CheckWasHit>().targetWasHit && handlerCounter1==0)
		{
			handlerCounter1++;
			if(handlerCounter1==1)
			{
				Data.phono_handlerFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot (Sfx.getSound("takeMetal2"));
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(handlerCounter1>10)
			{
				handlerCounter1 = 2;
			}
		}
	}

	void action_HandlerFound()
	{
		if(Data.phono_handlerFound && handlerCounter2==0)
		{
			handlerCounter2++;
			if(handlerCounter2==1)
			{
				handler.GetComponent<MeshRenderer>().enabled = true;
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("gearUp4"));
				anim.Play("spinning_single");
				// The gate opens only if the orbit camera is still active when this coroutine
				// starts.
				StartCoroutine(waitSecondForObserveCamera_gate(3f));
				
			}
			else if(handlerCounter2>10)
			{
				handlerCounter2 = 2;
			}
		}
	}

	public void phonoPlayMusic()
	{
		// Sets looping on the clip itself, so the spin continues until another clip on the same
		// layer is played.
		anim.GetClip("spinning_single").wrapMode = WrapMode.Loop;
		anim.Play("spinning_single");
	}
	
	void detact_SpeakerFoundOrNot()
	{
		if(speaker.GetComponent<CheckWasHit>().targetWasHit && speakerCounter1==0)
		{
			speakerCounter1++;
			if(speakerCounter1==1)
			{
				Data.phono_speakerFound = true;
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("glassImpact"));
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(speakerCounter1>10)
			{
				speakerCounter1 = 2;
			}
		}
	}

	void action_SpeakerFound()
	{
		if(Data.phono_speakerFound && speakerCounter2==0)
		{
			speakerCounter2++;
			if(speakerCounter2==1)
			{
				speaker.GetComponent<MeshRenderer>().enabled = true;
				_audio.volume = 1.0f;
				_audio.PlayOneShot (Sfx.getSound("gearUp4"));
				anim.Play("spinning_single");
				// Returns to the overall camera as soon as the speaker appears.
				smoothOrbitCam.backToFirstLayer();	//overall camera
			}
			else if(speakerCounter2>10)
			{
				speakerCounter2 = 2;
			}
		}
	}
	
	void detact_Level1SolvedOrNot()
	{
		// Needs both the speaker and the handler. The first frame both are true, the level is
		// marked solved and saved.
		if(Data.phono_speakerFound && Data.phono_handlerFound && Level1SolvedCounter1==0)
		{
			Level1SolvedCounter1++;
			if(Level1SolvedCounter1==1)
			{
				Data.phono_level1Solved = true;
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(Level1SolvedCounter1>10)
			{
				Level1SolvedCounter1 = 2;
			}
		}
	}
	void action_Level1Solved()
	{
		if(Data.phono_level1Solved && Level1SolvedCounter2==0)
		{
			Level1SolvedCounter2++;
			if(Level1SolvedCounter2==1)
			{
				// The action for level 1 starts the looping spin and nothing else.
				phonoPlayMusic();
			}
			else if(Level1SolvedCounter2>10)
			{
				Level1SolvedCounter2 = 2;
			}
		}
	}
	
	IEnumerator waitSecondToSpinFrontDoor(float second)
	{
		yield return new WaitForSeconds(second);
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("woodSlide2"));
		anim.Play("frontDoor_Open");
	}
	IEnumerator waitSecondToOpenSideDoor(float second)
	{
		yield return new WaitForSeconds(second);
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("woodSpin"));
		anim.Play("sideDoor_Open");
	}
	IEnumerator waitSecondToCloseSideDoor(float second)
	{
		yield return new WaitForSeconds(second);
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("woodSpin"));
		anim.Play("sideDoor_Close");
	}
	IEnumerator waitSecondForObserveCamera_gate(float second)
	{
		// Checked once, before waiting. If activate was false, the gate does not open and the
		// camera does not switch.
		if(activate)
		{
			yield return new WaitForSeconds(second);
			_audio.volume = 1.0f;
			_audio.PlayOneShot(Sfx.getSound("metalDoorOpen2"));
			gate.GetComponent<Animation>().Play("gate_Open");
			smoothOrbitCam.setAudioEnable(false);
			smoothOrbitCam.setActivate(false);
			// Sound and view move from the orbit camera to the gate observe camera for 3 s.
			ObserveCamera_gate.GetComponent<AudioListener>().enabled = true;
			ObserveCamera_gate.GetComponent<Camera>().enabled = true;
			StartCoroutine(waitSecondToGoBackLastCameraSystem_gate(3f));
		}
	}
	IEnumerator waitSecondToGoBackLastCameraSystem_gate(float second)
	{
		// Captured before waiting. Orbit-camera control is handed back only if it was active at
		// that moment, while the observe camera is turned off in every case.
		bool wasActive = activate;
		yield return new WaitForSeconds(second);
		if(wasActive)
		{
			smoothOrbitCam.setAudioEnable(true);
			smoothOrbitCam.setActivate(true);
		}
		ObserveCamera_gate.GetComponent<AudioListener>().enabled = false;
		ObserveCamera_gate.GetComponent<Camera>().enabled = false;
	}
	IEnumerator waitSecondForObserveCamera_MagicTable(float second)
	{
		yield return new WaitForSeconds(second);

		gate_In.GetComponent<Collider>().enabled = true;
		gate_Out.GetComponent<Collider>().enabled = true;

		// Requires a MagicTableBehavior in the scene; the lookup happens 1 s after the switch is
		// turned on.
		MagicTableBehavior magicTableBehavior = FindObjectOfType<MagicTableBehavior>();
		magicTableBehavior.action_phonoSwitchOn();
		
		smoothOrbitCam.setAudioEnable(false);
		smoothOrbitCam.setActivate(false);
		observeCamera_magicTable.GetComponent<AudioListener>().enabled = true;
		observeCamera_magicTable.GetComponent<Camera>().enabled = true;
		StartCoroutine(waitSecondToGoBackLastCameraSystem_MagicTable(3f));
	}
	IEnumerator waitSecondToGoBackLastCameraSystem_MagicTable(float second)
	{
		yield return new WaitForSeconds(second);
		observeCamera_magicTable.GetComponent<AudioListener>().enabled = false;
		observeCamera_magicTable.GetComponent<Camera>().enabled = false;
		smoothOrbitCam.setAudioEnable(true);
		smoothOrbitCam.setActivate(true);
		// Chained so the door closes only after the orbit camera is back.
		StartCoroutine(waitSecondToAnimateFrontDoorClose(0.5f));
		
	}
	IEnumerator waitSecondToAnimateFrontDoorClose(float second)
	{
		yield return new WaitForSeconds(second);
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("woodSlide2"));
		anim.Play("frontDoor_Close");
		StartCoroutine(waitSecondToBackFirstLayer(0.5f));
	}
	IEnumerator waitSecondToBackFirstLayer(float second)
	{
		yield return new WaitForSeconds(second);
		// Ends the switch sequence by returning the orbit camera to its first layer.
		smoothOrbitCam.backToFirstLayer();
	}
}
