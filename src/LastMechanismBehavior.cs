/*
 * Runs a multi-stage puzzle built from this object's children, moving it forward through
 * persistent flags on Data. Each frame, Update checks three things: the orbit camera is active,
 * camera systems are ready and preventFirstGo is true. If so, it polls hit and grab flags on the
 * child objects, in the order compass, diamond, both X halves taken, bottom half placed, top half
 * placed, key taken. Each stage has a detact_ method that sets the Data flag, plays a sound and
 * saves, and an action_ method that plays the visuals once. Start uses the set methods to restore
 * saved stages instantly, without delays. Awake must cache the direct children before Start
 * searches diamondHolder and xHolder.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LastMechanismBehavior : MonoBehaviour
{
	/// <summary>
	/// Copied from smoothOrbitCam every frame in Update; the coroutines read it when they start.
	/// </summary>
	private bool activate;

	public SmoothOrbitCam smoothOrbitCam;

	/// <summary>
	/// Each close-up point's collider state is inverted onto one puzzle target in
	/// check_CloserPoint_ColliderEnableOrNot; an unassigned point leaves its target's collider
	/// untouched.
	/// </summary>
	public GameObject CloserPoint1;
	public GameObject CloserPoint2;
	public GameObject CloserPoint3;
	public GameObject CloserPoint4;
	/// <summary>
	/// Shared by xBottom2, xTop2 and xKey, whose stages never overlap, so at most one of the three
	/// follows it at a time.
	/// </summary>
	public GameObject CloserPoint5;
	/// <summary>
	/// Camera target used both after the compass is found and after the diamond is found.
	/// </summary>
	public GameObject compassFound_OtherView;
	/// <summary>
	/// Raised once from 0 to 1 by checkIf_Behavior_IsReady.
	/// </summary>
	private int CameraSystemReadyCounter = 0;

	private Transform compass;
	private Transform pointer;
	private Transform diamondHolder;
	private Transform diamond;
	private Transform roundCover2;
	private Transform xBottom;
	private Transform roundCover3;
	private Transform xTop;
	private Transform roundCover4;
	private Transform xHolder;
	private Transform xKey;
	private Transform xTop2;
	private Transform xBottom2;

	/// <summary>
	/// True once a stage's finished state is applied by its set method; Update only calls the
	/// matching action_ method while this is false, so stages restored in Start never replay their
	/// animations.
	/// </summary>
	private bool _setCompassFound = false;
	private bool _setDiamondFound = false;
	private bool _setXBottomTaken = false;
	private bool _setXTopTaken = false;
	private bool _setXBottomFound = false;
	private bool _setXTopFound = false;
	private bool _setXKeyTaken = false;

    /// <summary>
    /// Counter1 fields latch the detact_ methods and Counter2 fields latch the action_ methods: the
    /// first call moves a counter from 0 to 1 and runs the body, and later calls find it nonzero
    /// and do nothing.
    /// </summary>
    private int CompassFoundCounter1 = 0;
    private int CompassFoundCounter2 = 0;
    private int DiamondFoundCounter1 = 0;
    private int DiamondFoundCounter2 = 0;
    private int XBottomTakenCounter1 = 0;
    private int XBottomTakenCounter2 = 0;
    private int XTopTakenCounter1 = 0;
    private int XTopTakenCounter2 = 0;
    private int XBottomFoundCounter1 = 0;
    private int XBottomFoundCounter2 = 0;
    private int XTopFoundCounter1 = 0;
    private int XTopFoundCounter2 = 0;
    private int XKeyTakenCounter1 = 0;
    private int XKeyTakenCounter2 = 0;

	[HideInInspector]
	public AudioSource _audio;


	/// <summary>
	/// Children are matched by exact name; a child that is missing leaves its field null, and the
	/// first GetComponent on that field throws.
	/// </summary>
	void Awake()
	{
		_audio = GetComponent<AudioSource> ();

		foreach (Transform child1 in this.transform) {
			switch (child1.name) {
			case "compass":
				this.compass = child1;
				// The compass and its pointer start invisible; they are shown only by
				// setCompassFound or action_CompassFound.
				this.compass.GetComponent<Renderer> ().enabled = false;

				foreach (Transform child2 in this.compass) {
					if (child2.name.Equals ("pointer")) {
						this.pointer = child2;
						this.pointer.GetComponent<Renderer> ().enabled = false;
					}
				}
				break;
			case "diamondHolder":
				this.diamondHolder = child1;
				break;
			case "roundCover2":
				this.roundCover2 = child1;

				// Only roundCover2 is searched for xBottom, and only roundCover3 for xTop.
				foreach (Transform child2 in this.roundCover2) {
					if (child2.name.Equals ("xBottom")) {
						this.xBottom = child2;
					}
				}
				break;
			case "roundCover3":
				this.roundCover3 = child1;

				foreach (Transform child2 in this.roundCover3) {
					if (child2.name.Equals ("xTop")) {
						this.xTop = child2;
					}
				}	
				break;
			case "roundCover4":
				this.roundCover4 = child1;
				break;
			case "xHolder":
				this.xHolder = child1;
				break;
			}
		}
	}


	/// <summary>
	/// Runs after every Awake, so diamondHolder and xHolder are already cached when their children
	/// are searched here.
	/// </summary>
	void Start()
	{
		foreach (Transform child1 in this.diamondHolder) {
			if (child1.name.Equals ("diamond")) {
				this.diamond = child1;
				this.diamond.GetComponent<Renderer> ().enabled = false;

				// Add to Data.removeableObjects
				Data.removeableObjects.Add ("diamond", this.diamond);
			}
		}

		foreach (Transform child1 in this.xHolder) {
			switch (child1.name) {
			case "xKey":
				this.xKey = child1;
				this.xKey.GetComponent<Collider>().enabled = this.xKey.GetComponent<Renderer> ().enabled = false;

				// Add to Data.removeableObjects
				Data.removeableObjects.Add ("xKey", this.xKey);
				break;
			case "xTop2":
				this.xTop2 = child1;
				// xTop2 is registered under the key "xTop", the name it takes when the top half is
				// taken.
				this.xTop2.GetComponent<Collider>().enabled = this.xTop2.GetComponent<Renderer> ().enabled = false;

				// Add to Data.removeableObjects
				Data.removeableObjects.Add ("xTop", this.xTop2);
				break;
			case "xBottom2":
				this.xBottom2 = child1;
				// Only the renderer is hidden; the collider stays as the scene set it until
				// check_CloserPoint_ColliderEnableOrNot starts driving it.
				this.xBottom2.GetComponent<Renderer>().enabled = false;

				// Add to Data.removeableObjects
				Data.removeableObjects.Add ("xBottom", this.xBottom2);
				break;
			}
		}


		// Restores saved progress in chain order, which matters: when the key was taken,
		// setXTopFound first shows and pops xKey, and setXKeyTaken then hides it again.
		setCompassFound (Data.lastMechanism_CompassFound);
		setDiamondFound (Data.lastMechanism_DiamondFound);


		setXBottomTaken (Data.lastMechanism_XBottomTaken);
		setXTopTaken (Data.lastMechanism_XTopTaken);

		setXBottomFound (Data.lastMechanism_XBottomFound);
		setXTopFound (Data.lastMechanism_XTopFound);

		setXKeyTaken (Data.lastMechanism_XKeyTaken);
	}


	void Update ()
	{
		// A stage is polled only while the camera is active, camera systems are ready and
		// preventFirstGo is true.
		this.activate = this.smoothOrbitCam.isActivate ();
		checkIf_Behavior_IsReady ();
		if (this.activate && Data.CameraSystemsAreReady && this.smoothOrbitCam.preventFirstGo == true) {
			check_CloserPoint_ColliderEnableOrNot ();

			// I-
			if (Data.lastMechanism_CompassFound == false && Data.shelf_CompassFound == true) {
				detact_CompassFoundOrNot ();
			} else if (Data.lastMechanism_CompassFound == true && Data.shelf_CompassFound == true && this._setCompassFound == false) {
				action_CompassFound ();
			}

			// II-
			if (Data.lastMechanism_DiamondFound == false && Data.lastMechanism_CompassFound == true) {
				detact_DiamondFoundOrNot ();
			} else if (Data.lastMechanism_DiamondFound == true && Data.lastMechanism_CompassFound == true && this._setDiamondFound == false) {
				action_DiamondFound ();
			}

			// III-
			if (Data.lastMechanism_XBottomTaken == false && Data.lastMechanism_DiamondFound == true) {
				detact_XBottomTakenOrNot ();
			} else if (Data.lastMechanism_XBottomTaken == true && Data.lastMechanism_DiamondFound == true && this._setXBottomTaken == false) {
				action_XBottomTaken ();
			}

			if (Data.lastMechanism_XTopTaken == false && Data.lastMechanism_DiamondFound == true) {
				detact_XTopTakenOrNot ();
			} else if (Data.lastMechanism_XTopTaken == true && Data.lastMechanism_DiamondFound == true && this._setXTopTaken == false) {
				action_XTopTaken ();
			}

			// VI-
			if (Data.lastMechanism_XBottomFound == false && Data.lastMechanism_XBottomTaken == true) {
				detact_XBottomFoundOrNot ();
			} else if (Data.lastMechanism_XBottomFound == true && Data.lastMechanism_XBottomTaken == true && this._setXBottomFound == false) {
				action_XBottomFound ();
			}

			// VII-
			if (Data.lastMechanism_XTopFound == false && Data.lastMechanism_XTopTaken == true) {
				detact_XTopFoundOrNot ();
			} else if (Data.lastMechanism_XTopFound == true && Data.lastMechanism_XTopTaken == true && this._setXTopFound == false) {
				action_XTopFound ();
			}

			// VIII-
			if (Data.lastMechanism_XKeyTaken == false && Data.lastMechanism_XBottomFound == true && Data.lastMechanism_XTopFound == true) {
				detact_XKeyTakenOrNot ();
			} else if (Data.lastMechanism_XKeyTaken == true && Data.lastMechanism_XBottomFound == true && Data.lastMechanism_XTopFound == true && this._setXKeyTaken == false) {
				action_XKeyTaken ();
			}
		}
	}


	/// <summary>
	/// Jumps straight to the solved compass state: the pointer spins and the cover and holder
	/// animations play, with no sounds, camera move or delays. Nothing happens when the flag is
	/// false.
	/// </summary>
	private void setCompassFound(bool CompassFound)
	{
		if (CompassFound == true) {
			// The chained assignment enables both renderers in one statement.
			this.compass.GetComponent<Renderer> ().enabled = this.pointer.GetComponent<Renderer> ().enabled = true;
			this.compass.GetComponent<Collider> ().enabled = false;
			this.pointer.GetComponent<Animation> ().wrapMode = WrapMode.PingPong;
			this.pointer.GetComponent<Animation> ().Play ("pointer_Spins");
			this.roundCover4.GetComponent<Animation> ().Play ("roundCover4_Open");
			this.diamondHolder.GetComponent<Animation> ().Play ("diamondHolder_Pop");

			this._setCompassFound = true;
		}
	}


	private void setDiamondFound(bool DiamondFound)
	{
		if (DiamondFound == true) {
			this.diamond.GetComponent<Collider> ().enabled = false;
			this.diamond.GetComponent<Renderer> ().enabled = true;
			this.roundCover2.GetComponent<Animation> ().Play ("roundCover2_Open");
			this.roundCover3.GetComponent<Animation> ().Play ("roundCover3_Open");
			this.xHolder.GetComponent<Animation> ().Play ("xHolder_Open");

			this._setDiamondFound = true;
		}
	}

	private void setXBottomTaken(bool XBottomTaken)
	{
		if (XBottomTaken == true) {
			// Hides and deactivates the grabbed bottom half still inside roundCover2, and passes
			// its name "xBottom" to xBottom2 so the child named "xBottom" from then on is the one
			// registered under that key.
			this.xBottom.GetComponent<Collider> ().enabled = this.xBottom.GetComponent<Renderer> ().enabled = false;
			this.xBottom.name = "taken";
			this.xBottom.gameObject.SetActive (false);
			this.xBottom2.name = "xBottom";

			this._setXBottomTaken = true;
		}
	}

	private void setXTopTaken(bool XTopTaken)
	{
		if (XTopTaken == true) {
			this.xTop.GetComponent<Collider> ().enabled = this.xTop.GetComponent<Renderer> ().enabled = false;
			this.xTop.name = "taken";
			this.xTop.gameObject.SetActive (false);
			this.xTop2.name = "xTop";

			this._setXTopTaken = true;
		}
	}


	private void setXBottomFound(bool XBottomFound)
	{
		if (XBottomFound == true) {
			this.xBottom2.GetComponent<Collider>().enabled = false;
			this.xBottom2.GetComponent<Renderer> ().enabled = true;

			this._setXBottomFound = true;
		}
	}

	private void setXTopFound(bool XTopFound)
	{
		// Once the top half is placed, both placed halves are deactivated and the key becomes
		// visible and clickable.
		if (XTopFound == true) {
			this.xTop2.GetComponent<Collider>().enabled = false;
			this.xTop2.GetComponent<Renderer> ().enabled = true;
			this.xBottom2.gameObject.SetActive (false);
			this.xTop2.gameObject.SetActive (false);
			this.xKey.GetComponent<Collider>().enabled = this.xKey.GetComponent<Renderer> ().enabled = true;
			this.xKey.GetComponent<Animation> ().Play ("xKey_Pop");

			this._setXTopFound = true;
		}
	}


	private void setXKeyTaken(bool XKeyTaken)
	{
		if (XKeyTaken == true) {
			this.xKey.GetComponent<Collider>().enabled = this.xKey.GetComponent<Renderer> ().enabled = false;

			this._setXKeyTaken = true;
		}
	}


	private void checkIf_Behavior_IsReady()
	{
		// Once the counter is 1 the outer test fails, so this changes nothing after the first
		// ready frame.
		if (Data.CameraSystemsAreReady == true && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;

			if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}


	/// <summary>
	/// Each target's collider is set to the opposite of its close-up point's collider. For example,
	/// while CloserPoint1's collider is enabled the compass collider is off, and once
	/// CloserPoint1's is disabled the compass can be hit. Each rule stops once its stage is solved,
	/// so a collider turned off by a set or action_ method stays off.
	/// </summary>
	private void check_CloserPoint_ColliderEnableOrNot()
	{
		// 1
		if (CloserPoint1 != null && Data.lastMechanism_CompassFound == false) {
			this.compass.GetComponent<Collider> ().enabled = !(this.CloserPoint1.GetComponent<Collider> ().enabled);
		}

		// 2
		if (CloserPoint2 != null && Data.lastMechanism_XBottomTaken == false) {
			this.xBottom.GetComponent<Collider> ().enabled = !(this.CloserPoint2.GetComponent<Collider> ().enabled);
		}

		// 3
		if (CloserPoint3 != null && Data.lastMechanism_DiamondFound == false) {
			this.diamond.GetComponent<Collider> ().enabled = !(this.CloserPoint3.GetComponent<Collider> ().enabled);
		}

		// 4
		if (CloserPoint4 != null && Data.lastMechanism_XTopTaken == false) {
			this.xTop.GetComponent<Collider> ().enabled = !(this.CloserPoint4.GetComponent<Collider> ().enabled);
		}

		// 5
		if (CloserPoint5 != null && Data.lastMechanism_XBottomFound == false) {
			this.xBottom2.GetComponent<Collider> ().enabled = !(this.CloserPoint5.GetComponent<Collider> ().enabled);
		}
		// xTop2 is driven only after the bottom half is placed, so the two halves must be placed
		// bottom first.
		if (CloserPoint5 != null && Data.lastMechanism_XTopFound == false && Data.lastMechanism_XBottomFound == true) {
			this.xTop2.GetComponent<Collider> ().enabled = !(this.CloserPoint5.GetComponent<Collider> ().enabled);
		}
		if (CloserPoint5 != null && Data.lastMechanism_XKeyTaken == false && Data.lastMechanism_XTopFound == true && Data.lastMechanism_XBottomFound == true) {
			this.xKey.GetComponent<Collider> ().enabled = !(this.CloserPoint5.GetComponent<Collider> ().enabled);
		}
	}

	//***************
	// Detacting Part
	//***************
	private void detact_CompassFoundOrNot()
	{
		// CheckWasHit.targetWasHit is polled each frame; the latch makes the flag, sound and save
		// happen only once per scene load.
		if (this.compass.GetComponent<CheckWasHit> ().targetWasHit == true) {
            if (CompassFoundCounter1 == 0)
            {
                CompassFoundCounter1++;
                if (CompassFoundCounter1 == 1)
                {
                    Data.lastMechanism_CompassFound = true;

                    this._audio.volume = 0.5f;
                    this._audio.PlayOneShot(Sfx.getSound("woodHit"));

                    // With no current file name the parameterless Save is used; otherwise the
                    // progress goes to the named file.
                    if (Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save();
                    }
                    else if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
                else if (CompassFoundCounter1 > 10)
                {
                    CompassFoundCounter1 = 2;
                }
            }
		}
	}
	private void action_CompassFound()
	{
		// Shows the compass and starts a timed chain of coroutines: the pointer spins after 0.7 s,
		// cover 4 opens 1.2 s later and the holder pops 0.7 s after that, 2.6 s in all from the
		// hit.
		if (Data.lastMechanism_CompassFound == true) {
            if (CompassFoundCounter2 == 0)
            {
                CompassFoundCounter2++;
                if (CompassFoundCounter2 == 1)
                {
                    this.compass.GetComponent<Renderer>().enabled = this.pointer.GetComponent<Renderer>().enabled = true;
                    this.compass.GetComponent<Collider>().enabled = false;
                    StartCoroutine(waitSecondToSpinPointer(0.7f));
                }
                else if (CompassFoundCounter2 > 10)
                {
                    CompassFoundCounter2 = 2;
                }
            }
		}
	}

	//*************************************
	private void detact_DiamondFoundOrNot()
	{
		if(this.diamond.GetComponent<CheckWasHit>().targetWasHit == true){
            if (DiamondFoundCounter1 == 0)
            {
                DiamondFoundCounter1++;
                if (DiamondFoundCounter1 == 1)
                {
                    Data.lastMechanism_DiamondFound = true;

                    this._audio.volume = 0.5f;
                    this._audio.PlayOneShot(Sfx.getSound("glassImpact"));

                    if (Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save();
                    }
                    else if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
                else if (DiamondFoundCounter1 > 10)
                {
                    DiamondFoundCounter1 = 2;
                }
            }
		}
	}
	private void action_DiamondFound()
	{
		if (Data.lastMechanism_DiamondFound == true) {
            if (DiamondFoundCounter2 == 0)
            {
                DiamondFoundCounter2++;
                if (DiamondFoundCounter2 == 1)
                {
                    // Shows the diamond in place and turns the camera to the shared view. Covers 2
                    // and 3 and the X holder open 1.2 s later, but only if the camera is still
                    // active when the coroutine starts.
                    this.diamond.GetComponent<Collider>().enabled = false;
                    this.diamond.GetComponent<Renderer>().enabled = true;
                    this.smoothOrbitCam.moveToCloserPoint(this.compassFound_OtherView);
                    StartCoroutine(waitSecondToOpenRoundCovers(1.2f));
                }
                else if (DiamondFoundCounter2 > 10)
                {
                    DiamondFoundCounter2 = 2;
                }
            }
		}
	}


	//*************************************

	private void detact_XBottomTakenOrNot()
	{
		// GrabIt_Rigidbody.hasBeenTaken replaces the hit check for the grab stages.
		if(this.xBottom.GetComponent<GrabIt_Rigidbody>().hasBeenTaken == true){
            if (XBottomTakenCounter1 == 0)
            {
                XBottomTakenCounter1++;
                if (XBottomTakenCounter1 == 1)
                {
                    Data.lastMechanism_XBottomTaken = true;

                    this._audio.volume = 0.3f;
                    this._audio.PlayOneShot(Sfx.getSound("grabItSound"));

                    if (Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save();
                    }
                    else if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
                else if (XBottomTakenCounter1 > 10)
                {
                    XBottomTakenCounter1 = 2;
                }
            }
		}
	}
	private void action_XBottomTaken()
	{
		if (Data.lastMechanism_XBottomTaken == true) {
            if (XBottomTakenCounter2 == 0)
            {
                XBottomTakenCounter2++;
                if (XBottomTakenCounter2 == 1)
                {
                    // Repeats setXBottomTaken's hide-and-rename, including passing the "xBottom"
                    // name to xBottom2.
                    this.xBottom.GetComponent<Collider>().enabled = this.xBottom.GetComponent<Renderer>().enabled = false;
                    this.xBottom.name = "taken";
                    this.xBottom.gameObject.SetActive(false);
                    this.xBottom2.name = "xBottom";
                }
                else if (XBottomTakenCounter2 > 10)
                {
                    XBottomTakenCounter2 = 2;
                }
            }
		}
	}

	//*************************************
	private void detact_XTopTakenOrNot()
	{
		if(this.xTop.GetComponent<GrabIt_Rigidbody>().hasBeenTaken == true){
            if (XTopTakenCounter1 == 0)
            {
                XTopTakenCounter1++;
                if (XTopTakenCounter1 == 1)
                {
                    Data.lastMechanism_XTopTaken = true;

                    this._audio.volume = 0.3f;
                    this._audio.PlayOneShot(Sfx.getSound("grabItSound"));

                    if (Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save();
                    }
                    else if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
                else if (XTopTakenCounter1 > 10)
                {
                    XTopTakenCounter1 = 2;
                }
            }
		}
	}
	private void action_XTopTaken()
	{
		if (Data.lastMechanism_XTopTaken == true) {
            if (XTopTakenCounter2 == 0)
            {
                XTopTakenCounter2++;
                if (XTopTakenCounter2 == 1)
                {
                    // Repeats setXTopTaken's hide-and-rename, passing the "xTop" name to xTop2.
                    this.xTop.GetComponent<Collider>().enabled = this.xTop.GetComponent<Renderer>().enabled = false;
                    this.xTop.name = "taken";
                    this.xTop.gameObject.SetActive(false);
                    this.xTop2.name = "xTop";
                }
                else if (XTopTakenCounter2 > 10)
                {
                    XTopTakenCounter2 = 2;
                }
            }
		}
	}

	//*************************************
	private void detact_XBottomFoundOrNot()
	{
		// The bottom half counts as placed when its copy xBottom2 inside xHolder is hit.
		if(this.xBottom2.GetComponent<CheckWasHit>().targetWasHit == true){
            if (XBottomFoundCounter1 == 0)
            {
                XBottomFoundCounter1++;
                if (XBottomFoundCounter1 == 1)
                {
                    Data.lastMechanism_XBottomFound = true;

                    this._audio.volume = 0.5f;
                    this._audio.PlayOneShot(Sfx.getSound("metalImpact"));

                    if (Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save();
                    }
                    else if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
                else if (XBottomFoundCounter1 > 10)
                {
                    XBottomFoundCounter1 = 2;
                }
            }
		}
	}
	private void action_XBottomFound()
	{
		if (Data.lastMechanism_XBottomFound == true) {
            if (XBottomFoundCounter2 == 0)
            {
                XBottomFoundCounter2++;
                if (XBottomFoundCounter2 == 1)
                {
                    // The placed half's collider is turned off before its renderer is shown, so it
                    // cannot be hit again.
                    this.xBottom2.GetComponent<Collider>().enabled = false;
                    this.xBottom2.GetComponent<Renderer>().enabled = true;
                }
                else if (XBottomFoundCounter2 > 10)
                {
                    XBottomFoundCounter2 = 2;
                }
            }
		}
	}

	private void detact_XTopFoundOrNot()
	{
		// Update polls this once the top half is taken, but xTop2's collider is only enabled after
		// the bottom half is placed.
		if(this.xTop2.GetComponent<CheckWasHit>().targetWasHit == true){
            if (XTopFoundCounter1 == 0)
            {
                XTopFoundCounter1++;
                if (XTopFoundCounter1 == 1)
                {
                    Data.lastMechanism_XTopFound = true;

                    this._audio.volume = 0.5f;
                    this._audio.PlayOneShot(Sfx.getSound("glassImpact"));

                    if (Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save();
                    }
                    else if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
                else if (XTopFoundCounter1 > 10)
                {
                    XTopFoundCounter1 = 2;
                }
            }
		}
	}
	private void action_XTopFound()
	{
		if (Data.lastMechanism_XTopFound == true) {
            if (XTopFoundCounter2 == 0)
            {
                XTopFoundCounter2++;
                if (XTopFoundCounter2 == 1)
                {
                    // Same end state as setXTopFound, except that the key's pop animation is
                    // delayed 0.5 s through waitSecondToPopXKey.
                    this.xTop2.GetComponent<Collider>().enabled = false;
                    this.xTop2.GetComponent<Renderer>().enabled = true;
                    this.xBottom2.gameObject.SetActive(false);
                    this.xTop2.gameObject.SetActive(false);
                    this.xKey.GetComponent<Collider>().enabled = this.xKey.GetComponent<Renderer>().enabled = true;
                    StartCoroutine(waitSecondToPopXKey(0.5f));
                }
                else if (XTopFoundCounter2 > 10)
                {
                    XTopFoundCounter2 = 2;
                }
            }
		}
	}

	//*************************************
	private void detact_XKeyTakenOrNot()
	{
		// Final stage: grabbing the key sets the last flag and saves.
		if(this.xKey.GetComponent<GrabIt_Rigidbody>().hasBeenTaken == true){
            if (XKeyTakenCounter1 == 0)
            {
                XKeyTakenCounter1++;
                if (XKeyTakenCounter1 == 1)
                {
                    Data.lastMechanism_XKeyTaken = true;

                    this._audio.volume = 0.3f;
                    this._audio.PlayOneShot(Sfx.getSound("grabItSound"));

                    if (Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save();
                    }
                    else if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
                else if (XKeyTakenCounter1 > 10)
                {
                    XKeyTakenCounter1 = 2;
                }
            }
		}
	}

	private void action_XKeyTaken()
	{
		if (Data.lastMechanism_XKeyTaken == true) {
            if (XKeyTakenCounter2 == 0)
            {
                XKeyTakenCounter2++;
                if (XKeyTakenCounter2 == 1)
                {
                    // Hides the grabbed key and turns off its collider; this is the last step of
                    // the chain.
                    this.xKey.GetComponent<Collider>().enabled = this.xKey.GetComponent<Renderer>().enabled = false;
                }
                else if (XKeyTakenCounter2 > 10)
                {
                    XKeyTakenCounter2 = 2;
                }
            }
		}
	}


	/// <summary>
	/// activate is checked only when the coroutine starts. If the camera deactivates during the
	/// wait, the steps after the yield still run. The cover and holder steps it starts also run
	/// when the camera has left by then, since the compass step is already saved as solved.
	/// </summary>
	IEnumerator waitSecondToSpinPointer(float second)
	{
		if (this.activate) {
			yield return new WaitForSeconds (second);

			// The wrap mode is set before Play so the spin goes back and forth instead of stopping
			// after one pass.
			this.pointer.GetComponent<Animation> ().wrapMode = WrapMode.PingPong;
			this._audio.volume = 0.5f;
			this._audio.PlayOneShot (Sfx.getSound ("fanWhoosh"));
			this.pointer.GetComponent<Animation> ().Play ("pointer_Spins");

			// Turns the camera to the shared view just before cover 4 starts opening.
			this.smoothOrbitCam.moveToCloserPoint(this.compassFound_OtherView);

			StartCoroutine (waitSecondToOpenRoundCover4(1.2f));
		}
	}

	IEnumerator waitSecondToOpenRoundCover4(float second)
	{
		// The condition also holds when the compass flag is true, which is always the case when
		// this starts from waitSecondToSpinPointer.
		if (this.activate || Data.lastMechanism_CompassFound == true) {
			yield return new WaitForSeconds (second);

			this._audio.volume = 0.5f;
			this._audio.PlayOneShot (Sfx.getSound ("woodSlide3"));
			this.roundCover4.GetComponent<Animation> ().Play ("roundCover4_Open");

			StartCoroutine (waitSecondToPopDiamondHolder(0.7f));
		}
	}

	IEnumerator waitSecondToPopDiamondHolder(float second)
	{
		// Like waitSecondToOpenRoundCover4, this passes whenever the compass flag is set, whatever
		// the camera state.
		if (this.activate || Data.lastMechanism_CompassFound == true) {
			yield return new WaitForSeconds (second);

			this._audio.volume = 0.5f;
			this._audio.PlayOneShot (Sfx.getSound ("rustedDoor2"));
			this.diamondHolder.GetComponent<Animation> ().Play ("diamondHolder_Pop");
		}
	}

	IEnumerator waitSecondToOpenRoundCovers(float second)
	{
		// Unlike the compass chain, only activate is checked, so if the camera is inactive when
		// this starts nothing plays until setDiamondFound runs on a later load.
		if (this.activate) {
			yield return new WaitForSeconds (second);

			this._audio.volume = 0.5f;
			this._audio.PlayOneShot (Sfx.getSound ("woodSpin"));
			// Both clips are played together; PlayOneShot lets them overlap on the same
			// AudioSource.
			this._audio.PlayOneShot (Sfx.getSound ("woodSpin2"));
			this.roundCover2.GetComponent<Animation> ().Play ("roundCover2_Open");
			this.roundCover3.GetComponent<Animation> ().Play ("roundCover3_Open");
			this.xHolder.GetComponent<Animation> ().Play ("xHolder_Open");
		}
	}

	IEnumerator waitSecondToPopXKey(float second)
	{
		// Only activate is checked here. The key is already visible and clickable before the pop
		// animation, because action_XTopFound enabled it before starting this.
		if (this.activate) {
			yield return new WaitForSeconds (second);

			this._audio.volume = 0.5f;
			this._audio.PlayOneShot (Sfx.getSound ("takeMetal2"));
			this.xKey.GetComponent<Animation> ().Play ("xKey_Pop");
		}
	}
}
