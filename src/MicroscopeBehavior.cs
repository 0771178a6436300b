using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Drives the microscope puzzle as a chain of saved flags: driller key taken, lens found, numbers
/// solved, rollers solved. Each step is detected once, saved, then acted on once in a later frame.
/// </summary>
public class MicroscopeBehavior : MonoBehaviour {

	private bool activate;

	public SmoothOrbitCam smoothOrbitCam;
	public SmoothOrbitCam smoothOrbit_smallRoom;

	public GameObject Light;
	public Transform paper;

	public Image scope;
	public Image arrowUp;
	public Image arrowDown;
	public Image arrowLeft;
	public Image arrowRight;
	public Image aim;

	public GameObject CloserPoint1;
	public GameObject CloserPoint2;
	public GameObject CloserPoint3;
	public GameObject CloserPoint5;

	public GameObject numbersSolved_OtherView;
	
	Transform separateCollider2;
	Transform separateCollider3;
	Transform separateCollider4;
	Transform lens;
	Transform rollerHolder;
		Transform roller1;
		Transform roller2;
		Transform roller3;
		Transform roller4;
	Transform footSlider;
	Transform drillerKey;
	Transform specialTable;

	public Camera observeCamera_Kitchen;
	int CameraSystemReadyCounter;

	private int isEndCount1;
	private int isEndCount2;

	bool _setDrillerKeyTaken;
	bool _setLensFound;
	bool _setNumbersSolved;
	bool _setRollersSolved;
	bool _setCardTaken;

	int DrillerKeyTakenCounter1;
	int DrillerKeyTakenCounter2;
	int LensFoundCounter1;
	int LensFoundCounter2;
	int NumbersSolvedCounter1;
	int NumbersSolvedCounter2;
	int RollersSolvedCounter1;
	int RollersSolvedCounter2;
	int DrillerKeySoundCounter1;

	int clickedNull;
	int clickedNotNull;

	[HideInInspector]
	public AudioSource _audio;

	void Awake() {
		_audio = GetComponent<AudioSource>();
		//Find the objects in the Microscope.
		foreach (Transform child in transform) {
			switch (child.name) {
			case "separateCollider2":
				separateCollider2 = child;
				break;
			case "separateCollider3":
				separateCollider3 = child;
				break;
			case "separateCollider4":
				separateCollider4 = child;
				break;
			case "lens":
				lens = child;
				lens.GetComponent<Renderer>().enabled = false;
				break;
			case "rollerHolder":
				rollerHolder = child;
				foreach (Transform rollerHolderLine in rollerHolder) {
					switch (rollerHolderLine.name) {
					case "roller1":
						roller1 = rollerHolderLine;
						break;
					case "roller2":
						roller2 = rollerHolderLine;
						break;
					case "roller3":
						roller3 = rollerHolderLine;
						break;
					case "roller4":
						roller4 = rollerHolderLine;
						break;
					default:
						break;
					}
				}
				break;
			case "footSlider":
				footSlider = child;
				break;
			case "drillerKey":
				drillerKey = child;
				break;
			case "specialTable":
				specialTable = child;
				break;
			default:
				break;
			}
		}
	}

	void Start() {

		// Registers the driller key under the name "drillerKey" so other code can look it up; a
		// second registration with the same key would make Dictionary.Add throw.
		Data.removeableObjects.Add("drillerKey", drillerKey);

		//Set things to how they were according to the values which collected from the saved files.
		CloserPoint2.GetComponent<Collider>().enabled = false;

		// Restores saved progress. Each setter also sets its _set flag, so Update does not replay
		// the sound, camera change or animation for steps already done.
		setDrillerKeyTaken(Data.microscope_DrillerKeyTaken);
		setLensFound(Data.microscope_LensFound);
		setNumbersSolved(Data.microscope_NumbersSolved);
		setRollersSolved(Data.microscope_RollersSolved);
	}

	void Update() {
		activate = smoothOrbitCam.isActivate();
		checkIf_Behavior_IsReady();

		// Puzzle logic only runs while this orbit camera is active and every camera system reports
		// ready.
		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
			
			check_CloserPoint_ColliderEnableOrNot();

			//ACTIONS
			if (!Data.microscope_DrillerKeyTaken) {
				detact_DrillerKeyTakenOrNot();
			} else if (Data.microscope_DrillerKeyTaken && !_setDrillerKeyTaken) {
				action_DrillerKeyTaken();
			}

			// The lens step only opens once the convex lens has been found on the shelf, and each
			// later step requires the one before it.
			if (!Data.microscope_LensFound && Data.shelf_ConvexLensFound) {
				detact_LensFoundOrNot();
			} else if (Data.microscope_LensFound && Data.shelf_ConvexLensFound && !_setLensFound) {
				action_LensFound();
			}

			AlwaysOn();

			if (!Data.microscope_NumbersSolved && Data.microscope_LensFound) {
				detact_NumbersSolvedOrNot();
			} else if (Data.microscope_NumbersSolved && Data.microscope_LensFound && !_setNumbersSolved) {
				action_NumbersSolved();
			}

			if (!Data.microscope_RollersSolved && Data.microscope_NumbersSolved) {
				detact_RollersSolvedOrNot();
			} else if (Data.microscope_RollersSolved && Data.microscope_NumbersSolved && !_setRollersSolved) {
				action_RollersSolved();
			}

			// Runs once when the clicked closer point becomes null and stops any roller drag in
			// progress. Resetting clickedNotNull lets the next click on CloserPoint3 be seen
			// again.
			if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0) {
				clickedNull ++;
				if (clickedNull == 1) {
					roller1.GetComponent<DragRigidbody>().stopDragging();
					roller2.GetComponent<DragRigidbody>().stopDragging();
					roller3.GetComponent<DragRigidbody>().stopDragging();
					roller4.GetComponent<DragRigidbody>().stopDragging();
					//Altında kalma durumunda tetiklenecek. Kısacası clickedNotNull = 0 olmak zorundayken bunu engellemek için false olmuş.
					clickedNotNull = 0;
				} else if (clickedNull > 10) {
					clickedNull = 2;
				}
			} else if (smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3") && clickedNotNull == 0) {
				clickedNotNull ++;
				if (clickedNotNull == 1) {
					clickedNull = 0;
				} else if (clickedNotNull > 10) {
					clickedNotNull = 2;
				}
			}
		}
	}

	void setDrillerKeyTaken(bool DrillerKeyTaken) {
		if (DrillerKeyTaken) {
			// Hides the key and takes its collider away so it can no longer be grabbed.
			drillerKey.GetComponent<Collider>().enabled = drillerKey.GetComponent<Renderer>().enabled = false;
			//Set the false. Because can't be use again.
			CloserPoint5.SetActive(false);
			_setDrillerKeyTaken = true;
		}
	}
	void setLensFound(bool LensFound) {
		if (LensFound) {
			lens.GetComponent<Renderer>().enabled = true;
			lens.GetComponent<Collider>().enabled = false;
			//Set the false. Because can't be use again.
			CloserPoint1.SetActive(false);
			//This is using again in the game. Enable.
			CloserPoint2.GetComponent<Collider>().enabled = true;
			_setLensFound = true;
		}
	}
	void setNumbersSolved(bool NumbersSolved) {
		if (NumbersSolved) {
			rollerHolder.GetComponent<Animation>().Play("rollerHolder_Open");
			_setNumbersSolved = true;
		}
	}
	/// <summary>
	/// Mirrors action_RollersSolved without the sound or camera cutaway. The rollers are set to the
	/// closed-holder values 1, 5, 9, 10 and locked, and both end animations are played.
	/// </summary>
	void setRollersSolved(bool RollersSolved) {
		if (RollersSolved) {
			//Collider Arrange
			roller1.GetComponent<RotateLikeLocker>().setValue(roller1.name, 1);
			roller2.GetComponent<RotateLikeLocker>().setValue(roller2.name, 5);
			roller3.GetComponent<RotateLikeLocker>().setValue(roller3.name, 9);
			roller4.GetComponent<RotateLikeLocker>().setValue(roller4.name, 10);
			roller4.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled = roller2.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = false;
			//Animations
			rollerHolder.GetComponent<Animation>().Play("rollerHolder_Close");
			specialTable.GetComponent<Animation>().Play("specialTable_Open");
			//Others
			_setRollersSolved = true;
		}
	}

	/// <summary>
	/// Runs once, on the first frame all camera systems are ready. If the combination is unsolved,
	/// it sets the rollers to their starting values 7, 3, 4, 8.
	/// </summary>
	void checkIf_Behavior_IsReady() {
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter ++;
			if (CameraSystemReadyCounter == 1) {
				if (!Data.microscope_RollersSolved) {
					roller1.GetComponent<RotateLikeLocker>().setValue(roller1.name, 7);
					roller2.GetComponent<RotateLikeLocker>().setValue(roller2.name, 3);
					roller3.GetComponent<RotateLikeLocker>().setValue(roller3.name, 4);
					roller4.GetComponent<RotateLikeLocker>().setValue(roller4.name, 8);
				}
			} else if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}

	/// <summary>
	/// Each closer point's collider is on while the player is zoomed out. The puzzle parts'
	/// colliders are set to the opposite, so they are only clickable after zooming in, and the
	/// separate colliders follow the closer point.
	/// </summary>
	void check_CloserPoint_ColliderEnableOrNot() {
		if (CloserPoint1 != null && !Data.microscope_LensFound) {
			lens.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		}

		if (CloserPoint3 != null && !Data.microscope_RollersSolved) {
			roller4.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled = roller2.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
			separateCollider2.GetComponent<Collider>().enabled = CloserPoint3.GetComponent<Collider>().enabled;
		}

		if (CloserPoint5 != null && !Data.microscope_DrillerKeyTaken) {
			drillerKey.GetComponent<Collider>().enabled = !CloserPoint5.GetComponent<Collider>().enabled;
			separateCollider4.GetComponent<Collider>().enabled = CloserPoint5.GetComponent<Collider>().enabled;
		}
		else if (CloserPoint5 != null && Data.microscope_DrillerKeyTaken) {
			separateCollider4.GetComponent<Collider>().enabled = CloserPoint5.GetComponent<Collider>().enabled;
		}
	}

	void detact_DrillerKeyTakenOrNot() {
		// The disc sound plays once per press; releasing the foot slider re-arms it.
		if (footSlider.GetComponent<DragRigidbody>().pressing && DrillerKeySoundCounter1 == 0) {
			DrillerKeySoundCounter1 ++;
			if (DrillerKeySoundCounter1 == 1) {
				_audio.volume = .5f;
				_audio.PlayOneShot (Sfx.getSound ("metalDiscTurn"));
			}
		} else if (!footSlider.GetComponent<DragRigidbody>().pressing) {
			DrillerKeySoundCounter1 = 0;
		}

		if (drillerKey.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && DrillerKeyTakenCounter1 == 0) {
			DrillerKeyTakenCounter1 ++;
			if(DrillerKeyTakenCounter1 == 1) {
				//Collect the value this microscope stuff. Because value will be true when grabbed the drillerKey.
				Data.microscope_DrillerKeyTaken = true;

				//Sound Playeing Area.
				_audio.volume = .3f;
				_audio.PlayOneShot (Sfx.getSound ("grabItSound"));

				//Save the game. Because it has been solved and we must less to user thinking for this section.
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (DrillerKeyTakenCounter1 > 10) {
				DrillerKeyTakenCounter1 = 2;
			}
		}
	}

	void action_DrillerKeyTaken() {
		if (Data.microscope_DrillerKeyTaken && DrillerKeyTakenCounter2 == 0) {
			DrillerKeyTakenCounter2 ++;
			if (DrillerKeyTakenCounter2 == 1) {
				//Disable the collider and renderer of the drillerKey because it has been taken. It must not think as repairtable.
				drillerKey.GetComponent<Collider>().enabled = drillerKey.GetComponent<Renderer>().enabled = false;
				//Set the false. Because can't be use again.
				CloserPoint5.SetActive(false);
			} else if (DrillerKeyTakenCounter2 > 10) {
				DrillerKeyTakenCounter2 = 2;
			}
		}
	}

	void detact_LensFoundOrNot() {
		if (lens.GetComponent<CheckWasHit>().targetWasHit && LensFoundCounter1 == 0) {
			LensFoundCounter1 ++;
			if(LensFoundCounter1 == 1) {
				//Collect the value this microscope stuff. Because value will be true if lens was found and thrown the microscope.
				Data.microscope_LensFound = true;

				//Sound Playeing Area.
				_audio.volume = .5f;
				_audio.PlayOneShot (Sfx.getSound ("putMetal"));
				
				//Save the game. Because this value is crucual for us.
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (LensFoundCounter1 > 10) {
				LensFoundCounter1 = 2;
			}
		}
	}

	void action_LensFound() {
		if (Data.microscope_LensFound && LensFoundCounter2 == 0) {
			LensFoundCounter2 ++ ;
			if (LensFoundCounter2 == 1) {
				lens.GetComponent<Renderer>().enabled = true;
				lens.GetComponent<Collider>().enabled = false;
				//Set the false. Because can't be use again.
				CloserPoint1.SetActive(false);
				//Back to via middle layer the which was its 2nd layer.
				smoothOrbitCam.backToFirstLayer();
				//This is using again in the game. Enable.
				CloserPoint2.GetComponent<Collider>().enabled = true;
			} else if (LensFoundCounter2 > 10) {
				LensFoundCounter2 = 2;
			}
		}
	}

	void detact_NumbersSolvedOrNot() {		
		// The paper reports the pass. The step is only taken once the CloserPoint2 view has ended,
		// so the camera is back out of the magnified view.
		if (Data.paper_paperPass && NumbersSolvedCounter1 == 0 && !CloserPoint2.GetComponent<SmoothOrbitViewchanger>().isEnd) {
			NumbersSolvedCounter1 ++;
			if (NumbersSolvedCounter1 == 1) {
				//Collect the value this microscope stuff. Because value will be true if numbers are corrects.
				Data.microscope_NumbersSolved = true;
				
				//Save the game. Because this value is crucual for us.
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (NumbersSolvedCounter1 > 10) {
				NumbersSolvedCounter1 = 2;
			}
		}
	}

	void action_NumbersSolved() {
		if (Data.microscope_NumbersSolved && NumbersSolvedCounter2 == 0) {
			NumbersSolvedCounter2 ++ ;
			if (NumbersSolvedCounter2 == 1) {
				// Leaves the zoomed layer before the roller holder opens after 1.5 seconds.
				smoothOrbitCam.GetComponent<SmoothOrbitCam>().backToFirstLayer();

				//Make the playing action.
				StartCoroutine(waitSecondToOpenRollerHolder(1.5f));
			} else if (NumbersSolvedCounter2 > 10) {
				NumbersSolvedCounter2 = 2;
			}
		}
	}

	void detact_RollersSolvedOrNot() {
		// The spin sound plays once per drag. It shares RollersSolvedCounter1 with the solve check
		// below, so the solve is only detected in a frame with no roller pressed.
		if (roller1.GetComponent<DragRigidbody>().pressing || roller2.GetComponent<DragRigidbody>().pressing || roller3.GetComponent<DragRigidbody>().pressing || roller4.GetComponent<DragRigidbody>().pressing) {
			if (RollersSolvedCounter1 == 0) {
				RollersSolvedCounter1 ++;
				if (RollersSolvedCounter1 == 1) {
					_audio.volume = 1f;
					_audio.PlayOneShot (Sfx.getSound ("lockerSpin"));
				}
			}
		} else if (!roller1.GetComponent<DragRigidbody>().pressing && !roller2.GetComponent<DragRigidbody>().pressing && !roller3.GetComponent<DragRigidbody>().pressing && !roller4.GetComponent<DragRigidbody>().pressing) {
			RollersSolvedCounter1 = 0;
		}

		// The winning combination is 6, 8, 9, 6 on rollers 1 to 4.
		if (roller1.GetComponent<RotateLikeLocker>().curValue == 6 && roller2.GetComponent<RotateLikeLocker>().curValue == 8 && roller3.GetComponent<RotateLikeLocker>().curValue == 9 && roller4.GetComponent<RotateLikeLocker>().curValue == 6 && RollersSolvedCounter1 == 0) {
			RollersSolvedCounter1 ++;
			if (RollersSolvedCounter1 == 1) {
				//Collect the value this microscope stuff. Because value will be true if rollers are corrects.
				Data.microscope_RollersSolved = true;

				//Sound Playeing Area.
				_audio.volume = .5f;
				_audio.PlayOneShot (Sfx.getSound ("correctSound3"));

				//Save the game. Because this value is crucual for us.
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (RollersSolvedCounter1 > 10) {
				RollersSolvedCounter1 = 2;
			}
		}
	}

	void action_RollersSolved() {
		if (Data.microscope_RollersSolved && RollersSolvedCounter2 == 0) {
			RollersSolvedCounter2 ++;
			if (RollersSolvedCounter2 == 1) {
				//Arrange The Values for Open Close Gear.
				roller1.GetComponent<RotateLikeLocker>().setValue(roller1.name, 1);
				roller2.GetComponent<RotateLikeLocker>().setValue(roller2.name, 5);
				roller3.GetComponent<RotateLikeLocker>().setValue(roller3.name, 9);
				roller4.GetComponent<RotateLikeLocker>().setValue(roller4.name, 10);
				//Find The Values for Close RollerHolder. Because when the roller's numbers are changes, collider of the roller. If player able to spin the rollers when the rollerHolder is closed. That may produce problems.
				roller4.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled = roller2.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = false;
				
				//Sound Playeing Area.
				_audio.volume = .5f;
				_audio.PlayOneShot (Sfx.getSound ("gearUp2"));

				//Play The Close Animation.
				rollerHolder.GetComponent<Animation>().Play("rollerHolder_Close");

				//Make the playing action.
				StartCoroutine(waitSecondForObserveCamera_Kitchen(1.2f));
			} else if (RollersSolvedCounter2 > 10) {
				RollersSolvedCounter2 = 2;
			}
		}
	}

	void AlwaysOn() {
		
		// Fires once each time the CloserPoint2 view finishes: it hands control to the small-room
		// camera, enables the paper, and shows the scope overlay. The arrows only appear while the
		// paper puzzle is unsolved.
		if (smoothOrbitCam.hitObject != null && smoothOrbitCam.hitObject.transform.name.Equals("CloserPoint2")) {
			if (CloserPoint2.GetComponent<SmoothOrbitViewchanger>().isEnd && isEndCount1 == 0) {
				isEndCount1 ++;
				if (isEndCount1 == 1) {
					// Resetting activateCount before activating the paper lets it start fresh each
					// time it is shown.
					paper.GetComponent<PaperBehavior>().activateCount = 0;
					paper.gameObject.SetActive(true);
					smoothOrbitCam.setCamera_AudioEnable(false);
					smoothOrbitCam.setActivate(false);
					//Make the small room true again.
					smoothOrbit_smallRoom.setActivate(true);
					//100% its false.
					smoothOrbit_smallRoom.setCamera_AudioEnable(true);
					//Open the Light.
					Light.GetComponent<Light>().enabled = true;
					//Turn on the images.
					scope.GetComponent<Image>().enabled = true;
					if (!Data.paper_paperPass) {
						arrowUp.GetComponent<Image>().enabled = arrowDown.GetComponent<Image>().enabled = arrowLeft.GetComponent<Image>().enabled = arrowRight.GetComponent<Image>().enabled = aim.GetComponent<Image>().enabled = true;
					}
					isEndCount2 = 0;
				} else if (isEndCount1 > 10) {
					isEndCount1 = 2;
				}
			} else if (!CloserPoint2.GetComponent<SmoothOrbitViewchanger>().isEnd && isEndCount2 == 0) {
				isEndCount2 ++;
				if (isEndCount2 == 1) {
					//Turn off the images.
					scope.GetComponent<Image>().enabled = arrowUp.GetComponent<Image>().enabled = arrowUp.GetComponent<Image>().enabled = arrowDown.GetComponent<Image>().enabled = arrowLeft.GetComponent<Image>().enabled = arrowRight.GetComponent<Image>().enabled = aim.GetComponent<Image>().enabled = false;
					isEndCount1 = 0;
				} else if (isEndCount2 > 10) {
					isEndCount2 = 2;
				}
			}
		}
	}
	
	IEnumerator waitSecondToOpenRollerHolder(float second) {
		// If this camera is no longer active when the coroutine starts, nothing plays and the
		// holder stays as it was.
		if (activate) {
			yield return new WaitForSeconds(second);
			//Sound
			_audio.volume = .5f;
			_audio.PlayOneShot (Sfx.getSound ("gearUp2"));
			//Animation
			rollerHolder.GetComponent<Animation>().Play("rollerHolder_Open");
		}
	}
	
	IEnumerator waitSecondForObserveCamera_Kitchen(float second) {
		yield return new WaitForSeconds(second);
		//First arrange to the play.
		smoothOrbitCam.setAudioEnable(false);
		smoothOrbitCam.setActivate(false);
		//Second options. These are value for if.
		observeCamera_Kitchen.GetComponent<AudioListener>().enabled = true;
		observeCamera_Kitchen.GetComponent<Camera>().enabled = true;

		//First time play the sound of table moves.
		StartCoroutine(waitSecondToOpenTable(.5f));
	}
	
	IEnumerator waitSecondToOpenTable(float second) {
		yield return new WaitForSeconds(second);
		_audio.volume = .5f;
		_audio.PlayOneShot (Sfx.getSound ("stoneSlide"));
		specialTable.GetComponent<Animation>().Play("specialTable_Open");

		//Make the second interval for being return previous camera system.
		StartCoroutine(waitSecondToGoBackLastCameraSystem(2f));
	}
	
	IEnumerator waitSecondToGoBackLastCameraSystem(float second) {
		yield return new WaitForSeconds(second);
		//There are two cameras have AudioListener. This part was arranged to make up the previous camera system.
		observeCamera_Kitchen.GetComponent<AudioListener>().enabled = false;
		observeCamera_Kitchen.GetComponent<Camera>().enabled = false;
		smoothOrbitCam.setAudioEnable(true);
		smoothOrbitCam.setActivate(true);
	}
}
