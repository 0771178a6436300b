/*
 * Runs the book puzzle: while the orbit camera is active and the camera systems are ready, it
 * watches the sliding book side, the cube horse grab and a hit on pillar24, and turns each into a
 * Data flag followed by a save. The detact_ methods set the flag. On the next frame Update sees
 * the flag and runs the matching action_ method, whose coroutine chain plays sounds, animations
 * and camera switches. Start replays saved flags through setCubeHorseTaken and setGameSolved,
 * without sounds or camera moves. Integer counters act as one-shot latches, so each event fires
 * once even though Update polls every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BookBehavior : MonoBehaviour {
	public SmoothOrbitCam smoothOrbitCam;
	public GameObject CloserPoint1;
	public GameObject CloserPoint2;
	public GameObject CloserPoint3;
	public GameObject cubeHorseTaken_OtherView;
	public Camera observeCamera_sphere;

	private bool activate;
	private int CameraSystemReadyCounter;
	private int specCounter, specCounter2;
	/// <summary>
	/// These are true only when Start restored the matching saved flag, and they stop Update from
	/// running the action_ method again for a state that is already shown.
	/// </summary>
	private bool _setCubeHorseTaken, _setGameSolved;
	private bool hasCubeHorse;
	//status CubeHorse
	private int CubeHorseTakenCounter1;
	private int CubeHorseTakenCounter2;
	//status GameSolved
	private int GameSolvedCounter1;
	private int GameSolvedCounter2;
	private Transform cubeHorse;
	private Transform bookCover;
	private Transform bookSide;
	private Transform pillars;
	private Transform pillar24, sphereWall;
	/// <summary>
	/// Gates the cube horse collider mirroring in check_CloserPoint_ColliderEnableOrNot; it is set
	/// when CloserPoint3 is enabled or when a taken state is restored.
	/// </summary>
	private bool closerPoint3ShowUp;
	private bool bookSideSlided;
	[HideInInspector] public AudioSource _audio;

	void Awake() {
		this._audio = this.GetComponent<AudioSource> ();
		foreach (Transform child in this.transform) {
			switch (child.name) {
			case "sphereWall":
				this.sphereWall = child;
				break;
			case "cubeHorse":
				this.cubeHorse = child;
				break;
			case "bookCover":
				this.bookCover = child;
				break;
			case "bookSide":
				this.bookSide = child;
				break;
			case "pillars":
				this.pillars = child;
				// Data.Pillars is rebuilt on every Awake, in child order, so it holds only this
				// book's pillars.
				Data.Pillars = new ArrayList();
				Data.Pillars.Clear();
				foreach(Transform child2 in this.pillars){
					Data.Pillars.Add(child2);
					if (child2.name.Equals("pillar24")) {
						this.pillar24 = child2;
					}
				}
				break;
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Registers the horse under the key "cubeHorse", so Awake must already have found it among
		// the children.
		Data.removeableObjects.Add ("cubeHorse",this.cubeHorse);
		this.CloserPoint3.GetComponent<Collider>().enabled = false;
		this.setCubeHorseTaken (Data.book_CubeHorseTaken);
		this.setGameSolved (Data.book_GameSolved);
	}
	
	// Update is called once per frame
	void Update () {
		this.activate = this.smoothOrbitCam.isActivate ();
		this.checkIf_Behavior_IsReady();
		if (this.activate && Data.CameraSystemsAreReady && this.smoothOrbitCam.preventFirstGo) {
			this.check_CloserPoint_ColliderEnableOrNot();
			if(!Data.book_CubeHorseTaken) {
				this.detact_CubeHorseTakenOrNot();
			}else if (Data.book_CubeHorseTaken && !this._setCubeHorseTaken) {
				this.action_CubeHorseTaken();
			}
			// Pillar hits are only checked once the horse is taken, and pillar24 is the only
			// pillar watched.
			if(!Data.book_GameSolved && Data.book_CubeHorseTaken) {
				this.detact_GameSolvedOrNot();
			}else if (Data.book_GameSolved && Data.book_CubeHorseTaken && !this._setGameSolved) {
				this.action_GameSolved();
			}
		}

	}

	private void setCubeHorseTaken(bool CubeHorseTaken) {
		if(CubeHorseTaken) {
			// Puts the book side straight at its slid position, a fixed local z, instead of
			// replaying the drag.
			this.bookSideSlided = true;
			//stopped sliding
			this.bookSide.localPosition = new Vector3(this.bookSide.localPosition.x,
			                                                this.bookSide.localPosition.y,
			                                                0.03499985f);
			this.bookSide.GetComponent<Collider>().enabled = false;
			this.closerPoint3ShowUp = true;
			this.CloserPoint1.GetComponent<Collider>().enabled = false;
			this.CloserPoint3.GetComponent<Collider>().enabled = false;
			// Hides the horse and makes it unclickable; checkIf_Behavior_IsReady puts it back in
			// the toolbar bag if no frame holds it.
			this.cubeHorse.GetComponent<Collider>().enabled = this.cubeHorse.GetComponent<Renderer>().enabled = false;
			//play animation
			this.bookCover.GetComponent<Animation>().Play("bookCover_Open");
			foreach (Transform child in this.pillars) {
					child.name = "cubeHorse";
			}
			this._setCubeHorseTaken = true;
		}
	}
	private void setGameSolved(bool GameSolved) {
		if(GameSolved) {
			//cover is close
			this.bookCover.GetComponent<Animation>().Play("bookCover_Close");
			this.sphereWall.GetComponent<Animation>().Play("sphereWall_Open");
			this._setGameSolved = true;
		}
	}
	/// <summary>
	/// The body runs once, on the first frame the camera systems are ready; the == 0 guard leaves
	/// the counter at 1 after that.
	/// </summary>
	private void checkIf_Behavior_IsReady() {
		if (Data.CameraSystemsAreReady && this.CameraSystemReadyCounter == 0) {
			this.CameraSystemReadyCounter++;
			if (this.CameraSystemReadyCounter == 1) {
				// For a save where the horse is taken but the puzzle isn't solved, the horse is
				// added to Data.toolBarBag unless some Data.frameA image already shows
				// "cubeHorse".
				if (Data.book_CubeHorseTaken && !Data.book_GameSolved) {
					foreach (DictionaryEntry thisPair in Data.frameA) {
						Image thisImage = (Image)thisPair.Value;
						if (thisImage.GetComponent<DragUI>().whatsInside != null &&
							thisImage.GetComponent<DragUI>().whatsInside.Equals("cubeHorse")){
							this.hasCubeHorse = true;
						}
					}
					if(!this.hasCubeHorse) {
						Data.toolBarBag.Add("cubeHorse");
					}
				}
			} else if (this.CameraSystemReadyCounter > 10) {
				this.CameraSystemReadyCounter = 2;
			}
		}
	}
	/// <summary>
	/// Each target collider is set to the inverse of its closer point's collider: bookSide mirrors
	/// CloserPoint1 until it slides, every pillar mirrors CloserPoint2 until solved, and the horse
	/// mirrors CloserPoint3 after it shows up and before it is taken.
	/// </summary>
	private void check_CloserPoint_ColliderEnableOrNot() {
		if (this.CloserPoint1 != null && !this.bookSideSlided) {
			this.bookSide.GetComponent<Collider>().enabled = !this.CloserPoint1.GetComponent<Collider>().enabled;
		}else if (this.CloserPoint1 != null && this.bookSideSlided) {
			this.bookSide.GetComponent<Collider>().enabled = false;
		}
		if (this.CloserPoint2 != null && !Data.book_GameSolved) {
			foreach (Transform child in this.pillars) {
					child.GetComponent<Collider>().enabled = !this.CloserPoint2.GetComponent<Collider>().enabled;
			}
		}
		if (this.CloserPoint3 != null && this.closerPoint3ShowUp && !Data.book_CubeHorseTaken) {
			this.cubeHorse.GetComponent<Collider>().enabled = !this.CloserPoint3.GetComponent<Collider>().enabled;
		}
	}
	private void detact_CubeHorseTakenOrNot () {
		//detact the situation of bookside of the book
		if (this.smoothOrbitCam.clickedTargetCloserPoint != null &&
			this.smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint1")) {
			// At or above 51.7 percent of the slide the horse is revealed; below that its collider
			// is forced off.
			if (this.bookSide.GetComponent<TranslateStartEnd>().percent >= 51.7f) {
				//here is my target
				this.specCounter2++;
				// specCounter2 has no zero guard and is never reset: it counts up each frame,
				// fires at 1 and wraps from 11 to 2. Frames 1 to 11 give 1, 2 … 11, then 2 again
				// and never 1, so the pop plays once.
				if (this.specCounter2 == 1) {
					this.bookSideSlided = true;
					this.bookSide.GetComponent<Collider>().enabled = false;
					this.cubeHorse.GetComponent<Collider>().enabled = true;
					//play tom
					this._audio.volume = 0.5f;
					this._audio.PlayOneShot (Sfx.getSound("metalImpact2"));
					//play animation
					this.cubeHorse.GetComponent<Animation>().Play("cubeHorse_Pop");
				} else if (this.specCounter2 > 10) {
					this.specCounter2 = 2;
				}
			}else if (this.bookSide.GetComponent<TranslateStartEnd>().percent < 51.7f) {
				this.cubeHorse.GetComponent<Collider>().enabled = false;
			}
		} else if (this.smoothOrbitCam.clickedTargetCloserPoint == null &&
			this.bookSide.GetComponent<TranslateStartEnd>().percent >= 51.7f) {
			// The same wrap latch applies here: once no closer point is clicked and the side has
			// passed 51.7, CloserPoint1 is disabled and CloserPoint3 is enabled, one time only.
			this.specCounter++;
			if (this.specCounter == 1) {
				this.closerPoint3ShowUp = true;
				this.CloserPoint1.GetComponent<Collider>().enabled = false;
				this.CloserPoint3.GetComponent<Collider>().enabled = true;
			} else if (this.specCounter > 10) {
				this.specCounter = 2;
			}
		} else if (this.smoothOrbitCam.clickedTargetCloserPoint != null &&
			this.smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3")) {
			//here is the target
			//told CloserPoint1  not to take my clicking on the cubehorse
			this.CloserPoint1.GetComponent<Collider>().enabled = false;
		}
		//control tom on bookside sliding
		if (this.bookSide.GetComponent<DragRigidbody>().pressing &&
		    this.CubeHorseTakenCounter1 == 0) {
			// The roller sound plays once per drag, because the counter goes to 1 on press and
			// back to 0 on release.
			this.CubeHorseTakenCounter1++;
			if (this.CubeHorseTakenCounter1 == 1) {
				this._audio.volume = 0.5f;
				this._audio.PlayOneShot (Sfx.getSound("woodRoller"));
			}
		}else if (!this.bookSide.GetComponent<DragRigidbody>().pressing) {
			this.CubeHorseTakenCounter1 = 0;
		}
		//detact user touched cubeHorse or not
		if (this.cubeHorse.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && this.CubeHorseTakenCounter1 == 0) {
			// The roller check above keeps the counter at 1 while the side is pressed, so a grab
			// only registers in a frame where the book side is released.
			this.CubeHorseTakenCounter1++;
			if (this.CubeHorseTakenCounter1 == 1) {
				Data.book_CubeHorseTaken = true;
				this._audio.volume = 0.3f;
				this._audio.PlayOneShot (Sfx.getSound("grabItSound"));
				// An empty Data.curFileName uses the parameterless Save; otherwise the game saves
				// under that name.
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
				
			} else if (this.CubeHorseTakenCounter1 > 10) {
				this.CubeHorseTakenCounter1 = 2;
			}
		}
	}
	private void action_CubeHorseTaken () {
		if (Data.book_CubeHorseTaken && this.CubeHorseTakenCounter2 == 0) {
			this.CubeHorseTakenCounter2++;
			// Hides the horse at once; then, after 3 s, the orbit camera moves to
			// cubeHorseTaken_OtherView, and 1.5 s after that the cover opens, 4.5 s in total.
			if (this.CubeHorseTakenCounter2 == 1) {
				this.cubeHorse.GetComponent<Collider>().enabled = this.cubeHorse.GetComponent<Renderer>().enabled = false;
				//smoothOrbitCam move to the specific coordinate and rotation
				//using coroutine
				StartCoroutine(this.waitSecondToMoveToCubeHorseTaken(3));

			} else if (this.CubeHorseTakenCounter2 > 10) {
				this.CubeHorseTakenCounter2 = 2;
			}
		}
	}
	private void detact_GameSolvedOrNot() {
		// The first hit sets Data.book_GameSolved and saves, and action_GameSolved follows on the
		// next frame.
		if (this.pillar24.GetComponent<CheckWasHit>().targetWasHit && this.GameSolvedCounter1 == 0) {
			this.GameSolvedCounter1++;
			if (this.GameSolvedCounter1 == 1) {
				Data.book_GameSolved = true;
				//SAVE FILE HERE
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (this.GameSolvedCounter1 > 10) {
				this.GameSolvedCounter1 = 2;
			}
		}
	}
	private void action_GameSolved() {
		if (Data.book_GameSolved && this.GameSolvedCounter2 == 0) {
			this.GameSolvedCounter2++;
			// Timeline after the cover closes: at 1 s the orbit camera and its audio are switched
			// off and the observe camera is switched on, at 1.5 s the sphere wall opens, and at
			// 3.5 s control returns, so the observe camera shows for 2.5 s.
			if (this.GameSolvedCounter2 == 1) {
				this._audio.volume = 0.5f;
				this._audio.PlayOneShot (Sfx.getSound("metalImpact2"));
				//play animation
				this.bookCover.GetComponent<Animation>().Play("bookCover_Close");
				//wait 1 second then open door
				//using coroutine
				StartCoroutine(this.waitSecondForObserveCamera_Door1(1));
			} else if (this.GameSolvedCounter2 > 10) {
				this.GameSolvedCounter2 = 2;
			}
		}
	}
	//actions
	private IEnumerator waitSecondToMoveToCubeHorseTaken(float second) {
		if (this.activate) {
			yield return new WaitForSeconds(second);
			this.smoothOrbitCam.moveToCloserPoint(this.cubeHorseTaken_OtherView);
			StartCoroutine (this.waitSecondToOpenCover (1.5f));
		}
	}
	private IEnumerator waitSecondToOpenCover (float second) {
		if (this.activate) {
			yield return new WaitForSeconds(second);
			//play tom
			this._audio.volume = 0.5f;
			this._audio.PlayOneShot (Sfx.getSound("woodSpin"));
			this.bookCover.GetComponent<Animation>().Play("bookCover_Open");
			foreach (Transform child in this.pillars) {
					child.name = "cubeHorse";
			}
		}

	}
	private IEnumerator waitSecondForObserveCamera_Door1 (float second) {
		yield return new WaitForSeconds (second);
		// Hands view and audio from the orbit camera to observeCamera_sphere;
		// waitSecondToGoBackLastCameraSystem reverses these four switches.
		this.smoothOrbitCam.setAudioEnable (false);
		this.smoothOrbitCam.setActivate (false);
		this.observeCamera_sphere.GetComponent<AudioListener>().enabled = true;
		this.observeCamera_sphere.GetComponent<Camera>().enabled = true;
		StartCoroutine (this.waitSecondToOpenDoor1 (0.5f));
	}
	
	private IEnumerator waitSecondToOpenDoor1 (float second) {
		yield return new WaitForSeconds (second);
		//play tom
		this._audio.volume = 0.5f;
		this._audio.PlayOneShot (Sfx.getSound("stoneSlide4"));
		this.sphereWall.GetComponent<Animation> ().Play ("sphereWall_Open");
		StartCoroutine (this.waitSecondToGoBackLastCameraSystem (2));
	}

	private IEnumerator waitSecondToGoBackLastCameraSystem (float second) {
		yield return new WaitForSeconds (second);
		this.observeCamera_sphere.GetComponent<AudioListener> ().enabled = false;
		this.observeCamera_sphere.GetComponent<Camera> ().enabled = false;
		this.smoothOrbitCam.setAudioEnable (true);
		this.smoothOrbitCam.setActivate (true);
	}
}
