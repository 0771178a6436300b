/*
 * Drives a slot-machine puzzle in a Unity scene: it finds its parts among its direct children by
 * name, restores their state from the shared Data flags in Start, and then, on frames where the
 * orbit camera is active and ready, advances a fixed chain of stages: battery placed, three coins
 * won, drawer opened and phone handle taken. Each stage has a detect method that sets a Data flag
 * and saves the game once, and an action method that plays that stage's animations once on a later
 * frame. A coin is won by pulling the handle while the big roller, the three top rollers and the
 * four binary buttons all match a randomly drawn answer digit. Int counters act as one-shot
 * latches, and chained coroutines time the animations and sounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotMachineBehavior : MonoBehaviour {
	//animator
	Animation anim_BatteryCaseLeft,anim_BatteryCaseRight;
	Animation anim_Coin1,anim_Coin2,anim_Coin3;
	Animation anim_btn8,anim_btn4,anim_btn2,anim_btn1;
	Animation anim_rollerBig,anim_rollerA_Top,anim_rollerA_Top1,anim_rollerA_Top2;
	Animation anim_drawer;

	//camera activate
	bool activate = false;
	public SmoothOrbitCam smoothOrbitCam;

	//set game object
	private Transform battery_collider,battery;

	private Transform coin1,coin2,coin3;

	private Transform btn8, btn4, btn2, btn1;

	private Transform batteryCase_Left, batteryCase_Right;

	private Transform handle;

	private Transform rollerBig,rollerA_Top,rollerA_Top1,rollerA_Top2;

	private Transform drawer;

	private Transform handle_acientPhone;

	private Transform num0,num1,num2,num3,num4,num5,num6,num7,num8,num9;

	/// <summary>
	/// These three flags choose which coin stage Update evaluates; only coin1Go starts true, and
	/// setCoinNDown or the waitSecondToLetCoinNGO coroutines move them forward.
	/// </summary>
	public bool coin1Go = true,coin2Go = false,coin3Go = false;
	private Transform bk;

	private Transform separateCollider;
	/// <summary>
	/// Both the active state and the collider state of these points gate interaction: an active
	/// point whose collider is disabled enables the controls that belong to it (battery for 1,
	/// drawer handle for 2, rollers, buttons and lever for 3).
	/// </summary>
	public GameObject closerPoint1,closerPoint2,closerPoint3;
	/// <summary>
	/// Starts at 1, not 0, so the battery case close branch in
	/// check_CloserPoint_ColliderEnabledOrNot cannot fire, sound and animate before the case has
	/// been opened once.
	/// </summary>
	private int batteryCaseOpenCounter = 1;

	//call one time function
	private void Awake (){
		// GetComponent returns null if no AudioSource is attached, and every sound call later in
		// the class goes through this field.
		_audio = GetComponent<AudioSource>();//sound effects

		//show number List
		showNum.Clear();

		//set GameObject
		foreach (Transform tmp in transform) {
			// Only direct children are matched by exact name; a child with any other name is
			// ignored, and any part whose name is missing stays null and makes the later
			// GetComponent calls on it throw.
			switch(tmp.name){
			case "numbers":
				foreach(Transform numbers in tmp){
					// Each digit mesh starts hidden; waitSecondToButtonsUp later shows only the
					// one whose key equals curCoinAns.
					if(numbers.name.Equals("0")){
						num0 = numbers;
						num0.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(0,num0);
					}
					if(numbers.name.Equals("1")){
						num1 = numbers;
						num1.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(1,num1);
					}
					if(numbers.name.Equals("2")){
						num2 = numbers;
						num2.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(2,num2);
					}
					if(numbers.name.Equals("3")){
						num3 = numbers;
						num3.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(3,num3);
					}
					if(numbers.name.Equals("4")){
						num4 = numbers;
						num4.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(4,num4);
					}
					if(numbers.name.Equals("5")){
						num5 = numbers;
						num5.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(5,num5);
					}
					if(numbers.name.Equals("6")){
						num6 = numbers;
						num6.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(6,num6);
					}
					if(numbers.name.Equals("7")){
						num7 = numbers;
						num7.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(7,num7);
					}
					if(numbers.name.Equals("8")){
						num8 = numbers;
						num8.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(8,num8);
					}
					if(numbers.name.Equals("9")){
						num9 = numbers;
						num9.GetComponent<MeshRenderer>().enabled = false;
						showNum.Add(9,num9);
					}
					if(numbers.name.Equals("bk")){
						bk = numbers;
					}
				}
				break;
			case "battery":
				battery_collider = tmp;
				foreach(Transform tmp1 in battery_collider){
					if(tmp1.name.Equals("battery")){
						battery = tmp1;
						// The inserted battery's meshes are hidden until action_BatteryFound or
						// setBatteryFound shows them.
						foreach(Transform tmp2 in battery){
							tmp2.GetComponent<MeshRenderer>().enabled = false;
						}
					}
				}
				break;
			case "coin1":
				coin1 = tmp;
				anim_Coin1 = coin1.GetComponent<Animation>();
				break;
			case "coin2":
				coin2 = tmp;
				anim_Coin2 = coin2.GetComponent<Animation>();
				break;
			case "coin3":
				coin3 = tmp;
				anim_Coin3 = coin3.GetComponent<Animation>();
				break;
			case "rollerBig":
				rollerBig = tmp;
				// Roller, button and lever colliders start disabled;
				// check_CloserPoint_ColliderEnabledOrNot switches them on each active frame only
				// while CloserPoint3 is the focused point.
				rollerBig.GetComponent<Collider>().enabled = false;
				anim_rollerBig = rollerBig.GetComponent<Animation>();
				break;
			case "rollerA_Top":
				rollerA_Top = tmp;
				rollerA_Top.GetComponent<Collider>().enabled = false;
				anim_rollerA_Top = rollerA_Top.GetComponent<Animation>();
				break;
			case "rollerA_Top1":
				rollerA_Top1 = tmp;
				rollerA_Top1.GetComponent<Collider>().enabled = false;
				anim_rollerA_Top1 = rollerA_Top1.GetComponent<Animation>();
				break;
			case "rollerA_Top2":
				rollerA_Top2 = tmp;
				rollerA_Top2.GetComponent<Collider>().enabled = false;
				anim_rollerA_Top2 = rollerA_Top2.GetComponent<Animation>();
				break;
			case "btn8":
				btn8 = tmp;
				btn8.GetComponent<Collider>().enabled = false;
				anim_btn8 = btn8.GetComponent<Animation>();
				break;
			case "btn4":
				btn4 = tmp;
				btn4.GetComponent<Collider>().enabled = false;
				anim_btn4 = btn4.GetComponent<Animation>();
				break;
			case "btn2":
				btn2 = tmp;
				btn2.GetComponent<Collider>().enabled = false;
				anim_btn2 = btn2.GetComponent<Animation>();
				break;
			case "btn1":
				btn1 = tmp;
				btn1.GetComponent<Collider>().enabled = false;
				anim_btn1 = btn1.GetComponent<Animation>();
				break;
			case "batteryCase_Left":
				batteryCase_Left = tmp;
				anim_BatteryCaseLeft = batteryCase_Left.GetComponent<Animation>();
				break;
			case "batteryCase_Right":
				batteryCase_Right = tmp;
				anim_BatteryCaseRight = batteryCase_Right.GetComponent<Animation>();
				break;
			case "handle":
				handle = tmp;
				handle.GetComponent<Collider>().enabled = false;
				break;
			case "drawer":
				drawer = tmp;
				anim_drawer = drawer.GetComponent<Animation>();
				foreach(Transform tmp2 in drawer){
					// The phone handle is looked up one level down, under the drawer, and its
					// collider stays off until CloserPoint2 is focused.
					if(tmp2.name.Equals("handler2")){
						handle_acientPhone = tmp2;
						handle_acientPhone.GetComponent<Collider>().enabled = false;
					}
				}
				break;
			case "separateCollider":
				separateCollider = tmp;
				break;
			}
		}
	}

	//call one time function
	private void Start(){
		//add this ancientPhone_handle into removeableObject_dictionary , for further display
		Data.removeableObjects.Add(handle_acientPhone.transform.name,handle_acientPhone);

		// These defaults are set before the saved flags are replayed below, so a restored stage
		// can still override them, e.g. setBatteryFound activates closerPoint3 and setCoin3Down
		// deactivates it again.
		closerPoint2.SetActive(true);
		closerPoint3.SetActive(false);

		//set battery direct to found? or need to explore it
		setBatteryFound( Data.slotMachine_batteryFound);
		// The replay order matters: each setter builds on the previous one, and setBatteryFound
		// and setCoin1Down each call ResetMachine, which draws curCoinAns from the range of the
		// first coin not yet down. With coin1 down, for example, the last draw falls in 4 to 6.
		setCoin1Down(Data.slotMachine_coin1Down);
		setCoin2Down(Data.slotMachine_coin2Down);
		setCoin3Down(Data.slotMachine_coin3Down);
		setDrawerOpen(Data.slotMachine_drawerOpen);
		setHandler2Taken(Data.slotMachine_actientPhoneHandleTaken);
	}

	public int rollerBigValue;
	public int rollerA_TopValue;
	public int rollerA_Top1Value;
	public int rollerA_Top2Value;
	public int btnsValue;
	/// <summary>
	/// The Count2 counters start at 2 so the button-up branch cannot fire until a press-down has
	/// reset it to 0; the Count1 counters start at 0 so the first press is heard.
	/// </summary>
	public int btn1Count1,btn1Count2 = 2,btn2Count1,btn2Count2 = 2,btn4Count1,btn4Count2 = 2,btn8Count1,btn8Count2 = 2;
	public int handleCounter,handleCounter2;
	/// <summary>
	/// Maps each digit 0 to 9 to its mesh Transform; the keys are boxed ints, so they are cast back
	/// with (int) when the entries are read.
	/// </summary>
	private IDictionary showNum = new Hashtable();//use for showing mechanical number
	[HideInInspector] public AudioSource _audio;//sound effects
	
	//for detect the result i fit camera had been activated
	private void Update(){
		// activate is also read by the coroutines at their start, so its value on the frame a
		// coroutine begins decides whether that coroutine does anything.
		activate = smoothOrbitCam.isActivate();
		//use for stopping used roller and button to move when back from grab event

		checkIf_SlotMachine_IsReady();

		//in process movement, when first called
		if(activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo){
			// Collider gating runs before the stage checks so the stage code sees this frame's
			// enabled state.
			check_CloserPoint_ColliderEnabledOrNot();
			//battery, battery index, awake value
			//if battery poped out, setBatteryFound() = true
			if(!Data.slotMachine_batteryFound && Data.phono_batteryTaken){
				//this will enable this gameObject's collider at first
				detact_BatteryFoundOrNot();
			}
			else if(Data.slotMachine_batteryFound && Data.phono_batteryTaken && !_setBatteryFound){
				//this will disable this gameObject's collider
				action_BatteryFound();
			}
			//1st coin, machine keys
			if(!Data.slotMachine_coin1Down && coin1Go && Data.slotMachine_batteryFound){
				// Detection reads the correctness flags that checkIfAnsCorrect set on an earlier
				// frame's handle pull, since detact_HandleAction runs later in this method; the
				// roller and button values are then refreshed for the next pull.
				detact_Coin1DownOrNot();
				detact_rollersAndButtonsValue();
			}
			else if(Data.slotMachine_coin1Down && coin1Go && Data.slotMachine_batteryFound && !_setCoin1Down){
				action_Coin1Down();
			}
			//2nd conin, fork
			if(!Data.slotMachine_coin2Down && coin2Go && Data.slotMachine_coin1Down){
				detact_Coin2DownOrNot();
				detact_rollersAndButtonsValue();
			}
			else if(Data.slotMachine_coin2Down && coin2Go && Data.slotMachine_coin1Down && !_setCoin2Down){
				action_Coin2Down();
			}
			//3rd coin,doll
			if(!Data.slotMachine_coin3Down && coin3Go && Data.slotMachine_coin2Down){
				detact_Coin3DownOrNot();
				detact_rollersAndButtonsValue();
			}
			else if(Data.slotMachine_coin3Down && coin3Go && Data.slotMachine_coin2Down && !_setCoin3Down){
				action_Coin3Down();
			}
			//drawer
			if(!Data.slotMachine_drawerOpen && Data.slotMachine_coin3Down){
				detact_DrawerOpenOrNot();
			}
			else if(Data.slotMachine_drawerOpen && Data.slotMachine_coin3Down && !_setDrawerOpen){
				action_DrawerOpen();
			}
			//handler2
			if(!Data.slotMachine_actientPhoneHandleTaken && Data.slotMachine_drawerOpen){
				detact_Handler2TakenOrNot();
			}
			else if(Data.slotMachine_actientPhoneHandleTaken && Data.slotMachine_drawerOpen && !_setHandler2Found){
				action_Handler2Taken();
			}

			//handle action for set final answer
			//without this action,when player enter the story, he may still dont know what to do without doing anything, let him doing something
			if(closerPoint3.activeInHierarchy && !closerPoint3.GetComponent<Collider>().enabled){
				detact_HandleAction();
			}

			//for using, when not focus on any gameObject, while in normal state, call checkIfAr in state back
			if(smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0){
				clickedNull++;
				if(clickedNull == 1){
					rollerBig.GetComponent<DragRigidbody>().stopDragging();
					rollerA_Top.GetComponent<DragRigidbody>().stopDragging();
					rollerA_Top1.GetComponent<DragRigidbody>().stopDragging();
					rollerA_Top2.GetComponent<DragRigidbody>().stopDragging();

					clickedNotNull = 0;
				}
				else if(clickedNull > 10){
					clickedNull = 2;
				}
			}
			else if(smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3") && clickedNotNull == 0){
				clickedNotNull++;
				if(clickedNotNull == 1){
					clickedNull = 0;
				}
				else if(clickedNotNull > 10){
					clickedNotNull = 2;
				}
			}

		}
	}

	/// <summary>
	/// The digit the player must enter for the current coin, 0 to 9 while a coin is pending; it is
	/// set to 99 right after a win so that no switch case in checkIfAnsCorrect matches until
	/// ResetMachine draws a new one.
	/// </summary>
	public int curCoinAns;
	/// <summary>
	/// Indexed by the big roller's value: position 1 gives 0, position 2 gives 9, down to position
	/// 10 giving 1. Position 0 gives 99, which matches no drawn answer 0 to 9, and a value outside
	/// 0 to 10 throws IndexOutOfRangeException.
	/// </summary>
	int[] convertRollerBigValue = {99,0,9,8,7,6,5,4,3,2,1};
	private int clickedNull;
	private int clickedNotNull;

	//bool value 
	bool _setBatteryFound,_setCoin1Down,_setCoin2Down,_setCoin3Down,_setDrawerOpen,_setHandler2Found;
	//for showing that the result that scene had been activated
	bool btn1PressedDown,btn2PressedDown,btn4PressedDown,btn8PressedDown;

	//set battery found? if it had been found, set it to corresponding position
	void setBatteryFound(bool batteryFound){
		//if it had been found, set it to corresponding position
		if(batteryFound){
			// Restores the placed battery: its meshes are shown and every coin not yet won is slid
			// down into view.
			foreach(Transform tmp in battery){
				tmp.GetComponent<MeshRenderer>().enabled = true;
			}
			if(!Data.slotMachine_coin1Down){
				anim_Coin1.Play("coin1_SlideDown");
			}
			if(!Data.slotMachine_coin2Down){
				anim_Coin2.Play("coin2_SlideDown");
			}
			if(!Data.slotMachine_coin3Down){
				anim_Coin3.Play("coin3_SlideDown");
			}
			// This draws an answer and shows its digit a second later; Start's later setters may
			// draw again and replace it.
			ResetMachine();

			closerPoint3.SetActive(true);
			closerPoint1.SetActive(false);

			_setBatteryFound = true;
		}
	}
	//set coin1 gone
	void setCoin1Down(bool coin1Down){
		//if this variable is true, then set it to corresponding position, else, still the default position
		if(coin1Down){
			// Restoring a won coin1 leaves coin1Go and coin2Go true, the same state that
			// waitSecondToLetCoin2GO produces after a live win.
			anim_Coin1.Play("coin1_SlideUp");
			coin1Go = true;
			coin2Go = true;
			coin3Go = false;
			ResetMachine();
			_setCoin1Down = true;
		}
	}
	//set coin2 gone
	void setCoin2Down(bool coin2Down){
		//if this variable is true, then set it to corresponding position, else, still the default position
		if(coin2Down){
			anim_Coin2.Play("coin2_SlideUp");
			coin1Go = false;
			coin2Go = false;
			coin3Go = true;
			ResetMachine();
			_setCoin2Down = true;
		}
	}
	//set coin3 gone
	void setCoin3Down(bool coin3Down){
		//if this variable is true, then set it to corresponding position, else, still the default position
		if(coin3Down){
			anim_Coin3.Play("coin3_SlideUp");
			// Once the last coin is won the slot controls are no longer reachable, because no
			// controls are enabled while CloserPoint3 is inactive.
			closerPoint3.SetActive(false);
			_setCoin3Down = true;
		}
	}
	//set drawer open
	void setDrawerOpen(bool drawerOpen){
		//if this variable is true, then set it to corresponding position, else, still the default position
		if(drawerOpen){
			separateCollider.GetComponent<Collider>().enabled = false;
			anim_drawer.Play("drawer_Open");
			closerPoint2.SetActive(true);
			closerPoint3.SetActive(false);
			_setDrawerOpen = true;
		}
	}
	//set drawer handler2 taken
	void setHandler2Taken(bool handlerTaken){
		//if this variable is true, then set it to corresponding position, else, still the default position
		if(handlerTaken){
			// The chained assignment disables both the collider and the mesh of the phone handle
			// in one statement, so a taken handle can neither be seen nor hit.
			handle_acientPhone.GetComponent<Collider>().enabled = handle_acientPhone.GetComponent<MeshRenderer>().enabled = false;
			anim_drawer.Play("drawer_Close");
			closerPoint2.SetActive(false);
			_setHandler2Found = true;
		}
	}

	//first check scene is active
	int CameraSystemReadyCounter=0;
	/// <summary>
	/// Counts up once when the camera systems first report ready and then stays at 1, since the
	/// branch is only entered while the counter is 0.
	/// </summary>
	void checkIf_SlotMachine_IsReady(){
		if(Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0){
			CameraSystemReadyCounter++;
			if(CameraSystemReadyCounter == 1){
			}
			else if(CameraSystemReadyCounter > 10){
				CameraSystemReadyCounter = 2;
			}
		}
	}

	void check_CloserPoint_ColliderEnabledOrNot(){
		if(!Data.slotMachine_batteryFound){
			// Until the battery is placed, its slot collider is enabled exactly when
			// closerPoint1's collider is disabled, i.e. while that point is the focused one.
			battery_collider.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
			// The open and close branches latch each other through the two counters, so each edge
			// of closerPoint1's collider plays the case animation and sound once rather than every
			// frame.
			if(closerPoint1.GetComponent<Collider>().enabled == false && batteryCaseCloseCounter == 0){
				batteryCaseCloseCounter++;
				if(batteryCaseCloseCounter == 1){
					batteryCaseOpenCounter = 0;
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("metalImpact2"));
					anim_BatteryCaseLeft.Play("batteryCaseLeft_Open");
					anim_BatteryCaseRight.Play("batteryCaseRight_Open");
				}
				else if(batteryCaseCloseCounter > 10){
					batteryCaseCloseCounter = 2;
				}
			}
			else if(closerPoint1.GetComponent<Collider>().enabled == true && batteryCaseOpenCounter == 0){
				batteryCaseOpenCounter++;
				if(batteryCaseOpenCounter == 1){
					batteryCaseCloseCounter = 0;
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("metalImpact2"));
					anim_BatteryCaseLeft.Play("batteryCaseLeft_Close");
					anim_BatteryCaseRight.Play("batteryCaseRight_Close");
				}
				else if(batteryCaseOpenCounter > 10){
					batteryCaseOpenCounter = 2;
				}
			}
		}
		// Every control collider takes the same value: on only when CloserPoint3 is active and its
		// own collider is off, otherwise all nine are forced off.
		if(closerPoint3.activeInHierarchy){
			bool controlsEnabled = !closerPoint3.GetComponent<Collider>().enabled;
			btn8.GetComponent<Collider>().enabled = controlsEnabled;
			btn4.GetComponent<Collider>().enabled = controlsEnabled;
			btn2.GetComponent<Collider>().enabled = controlsEnabled;
			btn1.GetComponent<Collider>().enabled = controlsEnabled;
			rollerA_Top2.GetComponent<Collider>().enabled = controlsEnabled;
			rollerA_Top1.GetComponent<Collider>().enabled = controlsEnabled;
			rollerA_Top.GetComponent<Collider>().enabled = controlsEnabled;
			rollerBig.GetComponent<Collider>().enabled = controlsEnabled;
			handle.GetComponent<Collider>().enabled = controlsEnabled;
		}
		else{
			bool controlsEnabled = false;
			btn8.GetComponent<Collider>().enabled = controlsEnabled;
			btn4.GetComponent<Collider>().enabled = controlsEnabled;
			btn2.GetComponent<Collider>().enabled = controlsEnabled;
			btn1.GetComponent<Collider>().enabled = controlsEnabled;
			rollerA_Top2.GetComponent<Collider>().enabled = controlsEnabled;
			rollerA_Top1.GetComponent<Collider>().enabled = controlsEnabled;
			rollerA_Top.GetComponent<Collider>().enabled = controlsEnabled;
			rollerBig.GetComponent<Collider>().enabled = controlsEnabled;
			handle.GetComponent<Collider>().enabled = controlsEnabled;
		}
		// The phone handle follows the same rule as the controls, keyed to closerPoint2.
		if(closerPoint2.activeInHierarchy){
			handle_acientPhone.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
		}
		else{
			handle_acientPhone.GetComponent<Collider>().enabled = false;
		}
	}

	void detact_HandleAction(){
		// handleCounter2 plays the pull-down sound once per press and is re-armed as soon as the
		// lever is released.
		if(handle.GetComponent<DragRigidbody>().pressing && handleCounter2 == 0){
			handleCounter2++;
			if(handleCounter2 == 1){
				_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("slotMachineHandleDown"));
			}
		}
		else if(!handle.GetComponent<DragRigidbody>().pressing){
			handleCounter2 = 0;
		}
		// A full pull is a percent of exactly 100; the lever is sent back to zero and the answer
		// is checked once, and the latch re-arms only after percent reads 99 or less.
		if(handle.GetComponent<RotateLikeSmooth>().percent == 100 && handleCounter == 0){
			handleCounter++;
			if(handleCounter == 1){
				_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("slotMachineHandleUp"));
				handle.GetComponent<RotateLikeSmooth>().BacktoZero();
				//check if result is correct once you pull the handler
				checkIfAnsCorrect();
			}
			else if(handleCounter > 10){
				handleCounter = 2;
			}
		}
		else if(handle.GetComponent<RotateLikeSmooth>().percent <= 99){
			handleCounter = 0;
		}
	}

	/// <summary>
	/// Sets the three correctness flags from the current control values; the detect methods consume
	/// them on a later frame and reset them to false after a win.
	/// </summary>
	void checkIfAnsCorrect(){
		//do action while roller is correct

		//compare roller big value to convertRollerBigValue array to check if it is correct
		if(curCoinAns == convertRollerBigValue[rollerBigValue]){
			rollerBigCorrect = true;
		}
		else{
			rollerBigCorrect = false;
		}
		//compare button value to check if it is correct
		if (curCoinAns == btnsValue){
			btnsCorrect = true;
		}
		else{
			btnsCorrect = false;
		}
		//compare top roller values to check if they are correct
		switch(curCoinAns){
		    case 0:
				if(rollerA_TopValue == 3 && rollerA_Top1Value == 6 && rollerA_Top2Value == 9){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
			case 1:
				if(rollerA_TopValue == 4 && rollerA_Top1Value == 4 && rollerA_Top2Value == 4){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
		    case 2:
				if( (rollerA_TopValue == 5 && rollerA_Top1Value == 7 && rollerA_Top2Value == 10)||
					(rollerA_TopValue == 5 && rollerA_Top1Value == 8 && rollerA_Top2Value == 10)){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
			case 3:
				if( (rollerA_TopValue == 5 && rollerA_Top1Value == 5 && rollerA_Top2Value == 8) ||
					(rollerA_TopValue == 5 && rollerA_Top1Value == 8 && rollerA_Top2Value == 8) ){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
			case 4:
				if( (rollerA_TopValue == 6 && rollerA_Top1Value == 9 && rollerA_Top2Value == 4) ||
					(rollerA_TopValue == 9 && rollerA_Top1Value == 4 && rollerA_Top2Value == 4) ||
					(rollerA_TopValue == 6 && rollerA_Top1Value == 5 && rollerA_Top2Value == 4) ){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
			case 5:
				if( (rollerA_TopValue == 7 && rollerA_Top1Value == 5 && rollerA_Top2Value == 8) ||
					(rollerA_TopValue == 7 && rollerA_Top1Value == 10 && rollerA_Top2Value == 8) ){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
			case 6:
				if( (rollerA_TopValue == 7 && rollerA_Top1Value == 3 && rollerA_Top2Value == 9) ||
					(rollerA_TopValue == 7 && rollerA_Top1Value == 10 && rollerA_Top2Value == 9) ){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
			case 7:
				if( (rollerA_TopValue == 5 && rollerA_Top1Value == 4 && rollerA_Top2Value == 4) ||
					(rollerA_TopValue == 3 && rollerA_Top1Value == 4 && rollerA_Top2Value == 4) ){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
			case 8:
				if( (rollerA_TopValue == 3 && rollerA_Top1Value == 9 && rollerA_Top2Value == 9) ||
				   (rollerA_TopValue == 3 && rollerA_Top1Value == 3 && rollerA_Top2Value == 9) ||
				   (rollerA_TopValue == 1 && rollerA_Top1Value == 6 && rollerA_Top2Value == 9) ||
				   (rollerA_TopValue == 3 && rollerA_Top1Value == 6 && rollerA_Top2Value == 1) ||
				   (rollerA_TopValue == 3 && rollerA_Top1Value == 1 && rollerA_Top2Value == 9)	){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
			case 9:
				if( (rollerA_TopValue == 1 && rollerA_Top1Value == 4 && rollerA_Top2Value == 8) ||
					(rollerA_TopValue == 3 && rollerA_Top1Value == 5 && rollerA_Top2Value == 8) ||
					(rollerA_TopValue == 3 && rollerA_Top1Value == 9 && rollerA_Top2Value == 8)){
					rollerA_TopCorrect = true;
				}
				else{
					rollerA_TopCorrect = false;
				}
				break;
		}
	}

	void detact_rollersAndButtonsValue(){
		// Roller and button values are only sampled while CloserPoint3 is focused, so the stored
		// values keep their last readings while the view is elsewhere.
		if(closerPoint3.GetComponent<Collider>().enabled == false){
			//sound effects
			//use rollerBigCounter for playing sounds
			if(rollerBig.GetComponent<DragRigidbody>().pressing && rollerBigCounter == 0){
				rollerBigCounter++;
				if(rollerBigCounter == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("rollerSound"));
				}
			}
			else if(!rollerBig.GetComponent<DragRigidbody>().pressing){
				rollerBigCounter = 0;
			}
			//use rollerACounter1 for playing sounds
			if(rollerA_Top.GetComponent<DragRigidbody>().pressing && rollerACounter1 == 0){
				rollerACounter1++;
				if(rollerACounter1 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("woodSlide3"));
				}
			}
			else if(!rollerA_Top.GetComponent<DragRigidbody>().pressing){
				rollerACounter1 = 0;
			}
			//use rollerACounter2 for playing sounds
			if(rollerA_Top1.GetComponent<DragRigidbody>().pressing && rollerACounter2 == 0){
				rollerACounter2++;
				if(rollerACounter2 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("woodSlide3"));
				}
			}
			else if(!rollerA_Top1.GetComponent<DragRigidbody>().pressing){
				rollerACounter2 = 0;
			}
			//use rollerACounter3 for playing sounds
			if(rollerA_Top2.GetComponent<DragRigidbody>().pressing && rollerACounter3 == 0){
				rollerACounter3++;
				if(rollerACounter3 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("woodSlide3"));
				}			
			}
			else if(!rollerA_Top2.GetComponent<DragRigidbody>().pressing){
				rollerACounter3 = 0;
			}

			//set roller1 to variable
			rollerBigValue = rollerBig.GetComponent<RotateLikeLocker>().curValue;
			rollerA_TopValue = rollerA_Top.GetComponent<RotateLikeLocker>().curValue;
			rollerA_Top1Value = rollerA_Top1.GetComponent<RotateLikeLocker>().curValue;
			rollerA_Top2Value = rollerA_Top2.GetComponent<RotateLikeLocker>().curValue;
			//give button used state to variable
			btn1PressedDown = btn1.GetComponent<PressRigidbody>().pressDown;
			btn2PressedDown = btn2.GetComponent<PressRigidbody>().pressDown;
			btn4PressedDown = btn4.GetComponent<PressRigidbody>().pressDown;
			btn8PressedDown = btn8.GetComponent<PressRigidbody>().pressDown;

			//set animation t button so that we can oss cilp the button
			//when we press the button, the button will  going down with sound, and revert the state with sound;vice verse
			if(btn1PressedDown && btn1Count1 == 0){
				btn1Count1++;
				if(btn1Count1 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonPush"));
					anim_btn1.Play("btn1_Down");
					btn1Count2 = 0;
				}
				else if(btn1Count1 > 10){
					btn1Count1 = 2;
				}
			}
			else if(!btn1PressedDown && btn1Count2 == 0){
				btn1Count2++;
				if(btn1Count2 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonUp"));
					anim_btn1.Play("btn1_Up");
					btn1Count1 = 0;
				}
				else if(btn1Count2 > 10){
					btn1Count2 = 2;
				}
			}
			if(btn2PressedDown && btn2Count1 == 0){
				btn2Count1++;
				if(btn2Count1 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonPush"));
					anim_btn2.Play("btn2_Down");
					btn2Count2 = 0;
				}
				else if(btn2Count1 > 10){
					btn2Count1 = 2;
				}
			}
			else if(!btn2PressedDown && btn2Count2 == 0){
				btn2Count2++;
				if(btn2Count2 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonUp"));
					anim_btn2.Play("btn2_Up");
					btn2Count1 = 0;
				}
				else if(btn2Count2 > 10){
					btn2Count2 = 2;
				}
			}
			if(btn4PressedDown && btn4Count1 == 0){
				btn4Count1++;
				if(btn4Count1 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonPush"));
					anim_btn4.Play("btn4_Down");
					btn4Count2 = 0;
				}
				else if(btn4Count1 > 10){
					btn4Count1 = 2;
				}			
			}
			else if(!btn4PressedDown && btn4Count2 == 0){
				btn4Count2++;
				if(btn4Count2 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonUp"));
					anim_btn4.Play("btn4_Up");
					btn4Count1 = 0;
				}
				else if(btn4Count2 > 10){
					btn4Count2 = 2;
				}
			}
			if(btn8PressedDown && btn8Count1 == 0){
				btn8Count1++;
				if(btn8Count1 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonPush"));
					anim_btn8.Play("btn8_Down");
					btn8Count2 = 0;
				}
				else if(btn8Count1 > 10){
					btn8Count1 = 2;
				}
			}
			else if(!btn8PressedDown && btn8Count2 == 0){
				btn8Count2++;
				if(btn8Count2 == 1){
					_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonUp"));
					anim_btn8.Play("btn8_Up");
					btn8Count1 = 0;
				}
				else if(btn8Count2 > 10){
					btn8Count2 = 2;
				}
			}
			
			//pass button used state to variable for checking in the further process
			if(btn8PressedDown == false && btn4PressedDown == false && btn2PressedDown == false && btn1PressedDown == false){
				btnsValue = 0;
			}
			else if(btn8PressedDown == false && btn4PressedDown == false && btn2PressedDown == false && btn1PressedDown == true){
				btnsValue = 1;
			}
			else if(btn8PressedDown == false && btn4PressedDown == false && btn2PressedDown == true && btn1PressedDown == false){
				btnsValue = 2;
			}
			else if(btn8PressedDown == false && btn4PressedDown == false && btn2PressedDown == true && btn1PressedDown == true){
				btnsValue = 3;
			}
			else if(btn8PressedDown == false && btn4PressedDown == true && btn2PressedDown == false && btn1PressedDown == false){
				btnsValue = 4;
			}
			else if(btn8PressedDown == false && btn4PressedDown == true && btn2PressedDown == false && btn1PressedDown == true){
				btnsValue = 5;
			}
			else if(btn8PressedDown == false && btn4PressedDown == true && btn2PressedDown == true && btn1PressedDown == false){
				btnsValue = 6;
			}
			else if(btn8PressedDown == false && btn4PressedDown == true && btn2PressedDown == true && btn1PressedDown == true){
				btnsValue = 7;
			}
			else if(btn8PressedDown == true && btn4PressedDown == false && btn2PressedDown == false && btn1PressedDown == false){
				btnsValue = 8;
			}
			else if(btn8PressedDown == true && btn4PressedDown == false && btn2PressedDown == false && btn1PressedDown == true){
				btnsValue = 9;
			}
			else if(btn8PressedDown == true && btn4PressedDown == false && btn2PressedDown == true && btn1PressedDown == false){
				btnsValue = 10;
			}
			else if(btn8PressedDown == true && btn4PressedDown == false && btn2PressedDown == true && btn1PressedDown == true){
				btnsValue = 11;
			}
			else if(btn8PressedDown == true && btn4PressedDown == true && btn2PressedDown == false && btn1PressedDown == false){
				btnsValue = 12;
			}
			else if(btn8PressedDown == true && btn4PressedDown == true && btn2PressedDown == false && btn1PressedDown == true){
				btnsValue = 13;
			}
			else if(btn8PressedDown == true && btn4PressedDown == true && btn2PressedDown == true && btn1PressedDown == false){
				btnsValue = 14;
			}
			else if(btn8PressedDown == true && btn4PressedDown == true && btn2PressedDown == true && btn1PressedDown == true){
				btnsValue = 15;
			}
		}
	}
	void resetRollersButtonsValue(){
		// 99 lies outside the 0 to 15 that the button encoding produces.
		btnsValue = 99;
	}

	private bool rollerBigCorrect, rollerA_TopCorrect;
	private bool btnsCorrect;

	void detact_BatteryFoundOrNot(){
		//if it is true, set it to correct position
		if(battery_collider.GetComponent<CheckWasHit>().targetWasHit && batteryFoundCounter1 == 0){
			batteryFoundCounter1++;
			if(batteryFoundCounter1 == 1){
				Data.slotMachine_batteryFound = true;
				_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("cupPutDown"));
				//save game, for resatrt game resetting
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(batteryFoundCounter1 > 10){
				batteryFoundCounter1 = 2;
			}
		}
	}
	/// <summary>
	/// Runs on a frame after detection and starts the timed chain: case close, camera back to the
	/// first layer, coin1 down with ResetMachine, then the coin slide cascade.
	/// </summary>
	void action_BatteryFound(){
		if(Data.slotMachine_batteryFound && batteryFoundCounter2 == 0){
			batteryFoundCounter2++;
			if(batteryFoundCounter2 == 1){
				//set battery to enble mode and disable to hit so that we can display it
				foreach(Transform tmp in battery){
					tmp.GetComponent<MeshRenderer>().enabled = true;
				}
				// Swapping the points moves interaction from the battery slot to the machine
				// controls.
				closerPoint1.SetActive(false);
				closerPoint3.SetActive(true);
				// Each coroutine in this chain checks activate only at its start, and if it is
				// false that link does nothing and starts none of the later links.
				StartCoroutine(waitSecondToCloseBatteryCase(0.5f));
			}
			else if(batteryFoundCounter2 > 10){
				batteryFoundCounter2 = 2;
			}
		}
	}
	
	void detact_Coin1DownOrNot(){
		//if m rollers and button values are correct, mvoe the first machine key down, and save it ,and the battery is now invisable
		if(rollerBigCorrect && rollerA_TopCorrect && btnsCorrect && coin1DownCounter1 == 0){
			coin1DownCounter1++;
			if(coin1DownCounter1 == 1){
				rollerBigCorrect = rollerA_TopCorrect = btnsCorrect = false;
				btnsValue = 99;
				Data.slotMachine_coin1Down = true;
				_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("correctSound4"));
				//save file
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(coin1DownCounter1 > 10){
				coin1DownCounter1 = 2;
			}
		}
	}
	void action_Coin1Down(){
		//animated the machine key if it is true
		if(Data.slotMachine_coin1Down && coin1DownCounter2 == 0){
			//play it, and prepare for next key machine
			coin1DownCounter2++;
			if(coin1DownCounter2 == 1){
				// With curCoinAns at 99 no top roller case matches, so rollerA_TopCorrect stays
				// false and coin2 cannot be won before ResetMachine draws the next answer.
				curCoinAns = 99;
				smoothOrbitCam.backToFirstLayer();
				// Timeline from here: coin1 slides up at 2 s, the machine resets at 3 s with an
				// answer in 4 to 6, and at 4 s the flags switch evaluation to coin2.
				StartCoroutine(waitSecondToAnimateCoin1Up(2.0f));
			}
			else if(coin1DownCounter2 > 10){
				coin1DownCounter2 = 2;
			}
		}
	}

	void detact_Coin2DownOrNot(){
		//see detact_Coin1DownOrNot()
		if(rollerBigCorrect && rollerA_TopCorrect && btnsCorrect && coin2DownCounter1 == 0){
			coin2DownCounter1++;
			if(coin2DownCounter1 == 1){
				rollerBigCorrect = rollerA_TopCorrect = btnsCorrect = false;
				Data.slotMachine_coin2Down = true;
				_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("correctSound4"));
				//save file
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(coin2DownCounter1 > 10){
				coin2DownCounter1 = 2;
			}
		}
	}
	void action_Coin2Down(){
		//see action_Coin1Down()
		if(Data.slotMachine_coin2Down && coin2DownCounter2 == 0){
			coin2DownCounter2++;
			if(coin2DownCounter2 == 1){
				curCoinAns = 99;
				btnsValue = 0;
				smoothOrbitCam.backToFirstLayer();
				// coin2 slides up at 2 s, ResetMachine draws 7 to 9 at 3 s, and coin3 becomes the
				// active stage at 4 s.
				StartCoroutine(waitSecondToAnimateCoin2Up(2.0f));
			}
			else if(coin2DownCounter2 > 10){
				coin2DownCounter2 = 2;
			}
		}
	}
	
	void detact_Coin3DownOrNot(){
		//see detact_Coin1DownOrNot()
		if(rollerBigCorrect && rollerA_TopCorrect && btnsCorrect && coin3DownCounter1 == 0){
			coin3DownCounter1++;
			if(coin3DownCounter1 == 1){
				rollerBigCorrect = rollerA_TopCorrect = btnsCorrect = false;
				Data.slotMachine_coin3Down = true;
				_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("correctSound4"));
				//save file
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(coin3DownCounter1 > 10){
				coin3DownCounter1 = 2;
			}
		}
	}
	void action_Coin3Down(){
		//see action_Coin1Down()
		if(Data.slotMachine_coin3Down && coin3DownCounter2 == 0){
			coin3DownCounter2++;
			if(coin3DownCounter2 == 1){
				curCoinAns = 99;
				btnsValue = 0;
				// After the last coin the controls point is switched off straight away and no
				// further machine reset is scheduled.
				closerPoint3.SetActive(false);
				smoothOrbitCam.backToFirstLayer();
				StartCoroutine(waitSecondToAnimateCoin3Up(2.0f));
			}
			else if(coin3DownCounter2 > 10){
				coin3DownCounter2 = 2;
			}
		}
	}

	void detact_DrawerOpenOrNot(){
		//if all coins are down, open the drawer, add save it
		if(Data.slotMachine_coin1Down && Data.slotMachine_coin2Down && Data.slotMachine_coin3Down && drawerOpenCounter1 == 0){
			drawerOpenCounter1++;
			if(drawerOpenCounter1 == 1){
				Data.slotMachine_drawerOpen = true;
				//Enter game play first time
				//if curent file is empty, load default position you set at first
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				//if curent file is full ,it may be the case that enter old game for a second and then you set a save point , just save it by Data.curfilename
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(drawerOpenCounter1 > 10){
				drawerOpenCounter1 = 2;
			}
		}
	}
	void action_DrawerOpen(){
		//open the drawer
		if(Data.slotMachine_drawerOpen && drawerOpenCounter2 == 0){
			drawerOpenCounter2++;
			if(drawerOpenCounter2 == 1){
				// The drawer focus point is made available at once, while the drawer itself opens
				// 3 s later in waitSecondToOpenDrawer.
				closerPoint2.SetActive(true);
				closerPoint3.SetActive(false);
				StartCoroutine(waitSecondToOpenDrawer(3.0f));
			}
			else if(drawerOpenCounter2 > 10){
				drawerOpenCounter2 = 2;
			}
		}
	}

	void detact_Handler2TakenOrNot(){
		//if the ancient phone's handler is picked ,save it
		if(handle_acientPhone.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && handler2FoundCounter1 == 0){
			handler2FoundCounter1++;
			if(handler2FoundCounter1 == 1){
				Data.slotMachine_actientPhoneHandleTaken = true;
				_audio.volume = 0.3f; _audio.PlayOneShot(Sfx.getSound("grabItSound"));
				//Enter game play first time
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if(handler2FoundCounter1 > 10){
				handler2FoundCounter1 = 2;
			}
		}
	}
	void action_Handler2Taken(){
		//close the drawer, and the drawer's handler will be gone in the scene
		if(Data.slotMachine_actientPhoneHandleTaken && handler2FoundCounter2 == 0){
			handler2FoundCounter2++;
			if(handler2FoundCounter2 == 1){
				// closerPoint3 is deactivated now, and the drawer closes 3.5 s later, which also
				// deactivates closerPoint2.
				StartCoroutine(waitSecondToCloseDrawer(3.5f));
				closerPoint3.SetActive(false);
			}
			else if(handler2FoundCounter2 > 10){
				handler2FoundCounter2 = 2;
			}
		}
	}

	/// <summary>
	/// One-shot latch counters for the detect and action methods: a 1 method waits for its
	/// condition, a 2 method runs the stage's action; each stays at 1 once fired.
	/// </summary>
	private int rollerBigCounter;
	private int rollerACounter1;
	private int rollerACounter2;
	private int rollerACounter3;
	private int batteryCaseCloseCounter;
	private int batteryFoundCounter1;
	private int batteryFoundCounter2;
	private int coin1DownCounter1;
	private int coin1DownCounter2;
	private int coin2DownCounter1;
	private int coin2DownCounter2;
	private int coin3DownCounter1;
	private int coin3DownCounter2;
	private int drawerOpenCounter1;
	private int drawerOpenCounter2;
	private int handler2FoundCounter1;
	private int handler2FoundCounter2;
	/// <summary>
	/// Draws the pending coin's answer: coin1 from 0 to 3, coin2 from 4 to 6 and coin3 from 7 to 9,
	/// since Random.Range with ints excludes the upper bound. With all coins down curCoinAns is
	/// left unchanged.
	/// </summary>
	private void ResetMachine(){
		//random mechanical value for selecting one time which is also fit the series number(2829218016584353) we need
		if(!Data.slotMachine_coin1Down){
			curCoinAns = Random.Range(0,4);
		}
		else if( !Data.slotMachine_coin2Down){
			curCoinAns = Random.Range(4,7);
		}
		else if( !Data.slotMachine_coin3Down){
			curCoinAns = Random.Range(7,10);
		}

		//play restting machine sound effects, the following number animation, is other function, show specify number
		//button up
		_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("buttonPush"));//button sound effects
		_audio.PlayOneShot(Sfx.getSound("metalChain"));//mechanical number set sound effects

		// The rollers spin and all four buttons go down at once, and the coroutine raises the
		// buttons and reveals the digit one second later.
		anim_rollerBig.Play("rollerBig_Spin");
		anim_rollerA_Top.Play("rollerA_Top");
		anim_rollerA_Top1.Play("rollerA_Top1");
		anim_rollerA_Top2.Play("rollerA_Top2");
		anim_btn8.Play("btn8_Down");
		anim_btn4.Play("btn4_Down");
		anim_btn2.Play("btn2_Down");
		anim_btn1.Play("btn1_Down");
		StartCoroutine(waitSecondToButtonsUp(1.0f));
	}
	/// <summary>
	/// Unlike the other coroutines this one does not check activate, so the buttons always come
	/// back up and the digit is always updated.
	/// </summary>
	IEnumerator waitSecondToButtonsUp(float second){
		//when buttus animation played, then do reset the machine, then the button will be back to up, the spine will gone after that
		yield return new WaitForSeconds(second);

		//roller and buttons up
		anim_btn8.Play("btn8_Up");
		anim_btn4.Play("btn4_Up");
		anim_btn2.Play("btn2_Up");
		anim_btn1.Play("btn1_Up");
		// Clearing btnsValue and every pressDown makes the next sampling pass see all buttons up.
		btnsValue = 0;
		btn1.GetComponent<PressRigidbody>().pressDown = false;
		btn2.GetComponent<PressRigidbody>().pressDown = false;
		btn4.GetComponent<PressRigidbody>().pressDown = false;
		btn8.GetComponent<PressRigidbody>().pressDown = false;

		//mechanical numbers spine,after button up, disable all mechanical number and enable correct number
		bk.GetComponent<MeshRenderer>().enabled = false;
		// All digit meshes and the background are hidden first, then only the entry whose key
		// equals curCoinAns is shown; it reads curCoinAns when the wait ends, and a value of 99
		// shows no digit.
		foreach(DictionaryEntry tmp in showNum){
			Transform tmp2 = ((Transform)tmp.Value);
			tmp2.GetComponent<MeshRenderer>().enabled = false;
		}
		foreach(DictionaryEntry tmp in showNum){
			int key = (int)tmp.Key;
			if(key == curCoinAns){
				Transform value = ((Transform)tmp.Value);
				value.GetComponent<MeshRenderer>().enabled = true;
			}
		}
	}
	IEnumerator waitSecondToCloseBatteryCase(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("metalImpact2"));
			anim_BatteryCaseLeft.Play("batteryCaseLeft_Close");
			anim_BatteryCaseRight.Play("batteryCaseRight_Close");
			//go back to default position, and then animated coin
			StartCoroutine(waitSecondToBackToFirstLayer(0.5f));
		}
	}
	/// <summary>
	/// Puts the camera back on its first layer before the coin animation so the coins are seen from
	/// there.
	/// </summary>
	IEnumerator waitSecondToBackToFirstLayer(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			//use for change pivot, you know why :D
			smoothOrbitCam.backToFirstLayer();
			StartCoroutine(waitSecondToAnimateAsDefaultActions(0.5f));
		}
	}
	IEnumerator waitSecondToAnimateAsDefaultActions(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			// Coin1 slides down and the machine draws the first answer together.
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("coinDown"));//reset coin sound effects
			anim_Coin1.Play("coin1_SlideDown");
			//call ResetMachine
			ResetMachine();
			StartCoroutine(waitSecondToAnimateAction1(0.5f));
		}
	}
	IEnumerator waitSecondToAnimateAction1(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			// The cascade slides each coin up while the next slides down, 0.5 s apart, and after
			// one more second all three slide down together.
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("coinUp"));
			_audio.PlayOneShot(Sfx.getSound("coinDown"));
			anim_Coin1.Play("coin1_SlideUp");
			anim_Coin2.Play("coin2_SlideDown");
			StartCoroutine(waitSecondToAnimateAction2(0.5f));
		}
	}
	IEnumerator waitSecondToAnimateAction2(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("coinUp"));
			_audio.PlayOneShot(Sfx.getSound("coinDown"));
			anim_Coin2.Play("coin2_SlideUp");
			anim_Coin3.Play("coin3_SlideDown");
			StartCoroutine(waitSecondToAnimateAction3(0.5f));
		}
	}
	IEnumerator waitSecondToAnimateAction3(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("coinUp"));
			anim_Coin3.Play("coin3_SlideUp");
			StartCoroutine(waitSecondToAnimateAction4(1.0f));
		}
	}
	IEnumerator waitSecondToAnimateAction4(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("coinDown"));
			anim_Coin1.Play("coin1_SlideDown");
			anim_Coin2.Play("coin2_SlideDown");
			anim_Coin3.Play("coin3_SlideDown");
		}
	}
	IEnumerator waitSecondToCloseDrawer(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("plasticDrawer"));
			anim_drawer.Play("drawer_Close");
			closerPoint2.SetActive(false);
		}
	}
	IEnumerator waitSecondToAnimateCoin1Up(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("coinUp"));
			anim_Coin1.Play("coin1_SlideUp");
			// The two coroutines run in parallel: the reset fires 1 s after coin1 slides up and
			// the stage switch 2 s after it, so the new digit shows before coin2 becomes live.
			StartCoroutine(waitSecondToResetMachine(1.0f));
			StartCoroutine(waitSecondToLetCoin2GO(2.0f));
		}
	}
	IEnumerator waitSecondToAnimateCoin2Up(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("coinUp"));
			anim_Coin2.Play("coin2_SlideUp");
			StartCoroutine(waitSecondToResetMachine(1.0f));
			StartCoroutine(waitSecondToLetCoin3GO(2.0f));
		}
	}
	IEnumerator waitSecondToAnimateCoin3Up(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("coinUp"));
			anim_Coin3.Play("coin3_SlideUp");
		}
	}
	IEnumerator waitSecondToResetMachine(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			ResetMachine();
		}
	}
	IEnumerator waitSecondToLetCoin2GO(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			// coin1Go stays true so action_Coin1Down is still reached, but its latch keeps it from
			// repeating.
			coin1Go = true;
			coin2Go = true;
			coin3Go = false;
		}
	}
	
	IEnumerator waitSecondToLetCoin3GO(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			coin1Go = false;
			coin2Go = false;
			coin3Go = true;
		}
	}
	
	IEnumerator waitSecondToOpenDrawer(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			_audio.volume = 0.5f; _audio.PlayOneShot(Sfx.getSound("plasticDrawer"));
			anim_drawer.Play("drawer_Open");
			// The separating collider is turned off only once the drawer has opened, the same
			// pairing setDrawerOpen uses when restoring.
			separateCollider.GetComponent<Collider>().enabled = false;
		}
	}
}
