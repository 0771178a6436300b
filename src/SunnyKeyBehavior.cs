/*
 * Toggles the sunny key between a closed and an open state each time its button is touched, and
 * stores the state in Data.sunnyKey_ButtonPressed. Opening renames the object "sunnyKey2" and
 * plays twelve triangle open animations; closing renames it "sunnyKey" and plays the close ones.
 * In both cases the toolbar slot whose frame shows the old name gets the new name, and the game is
 * saved. Start restores an open key by setting every triangle's local rotation to zero instead of
 * animating it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SunnyKeyBehavior : MonoBehaviour {
	public SmoothOrbitCam_ObjView smoothOrbitCam;
	/// <summary>
	/// frame1A to frame5A are checked in order and map to Data.toolBarBag slots 0 to 4.
	/// </summary>
	public Image frame1A;
	public Image frame2A;
	public Image frame3A;
	public Image frame4A;
	public Image frame5A;

	private bool activate;
	private int CameraSystemReadyCounter;
	private Transform sunnyKeyButton;
	private Transform triangle;
	private Transform triangle1;
	private Transform triangle2;
	private Transform triangle3;
	private Transform triangle4;
	private Transform triangle5;
	private Transform triangle6;
	private Transform triangle7;
	private Transform triangle8;
	private Transform triangle9;
	private Transform triangle10;
	private Transform triangle11;
	/// <summary>
	/// Mirrors Data.sunnyKey_ButtonPressed, and every toggle writes both together.
	/// </summary>
	public bool pressed;
	/// <summary>
	/// Touch latch that counts the frames of the current touch; it is 0 when nothing is touching.
	/// </summary>
	public int counter1;
	[HideInInspector] public AudioSource _audio;

	void Awake() {
		this._audio = this.GetComponent<AudioSource> ();
		// Caches the button and the twelve triangles by exact child name; any other children are
		// ignored.
		foreach (Transform child in this.transform) {
			switch (child.name) {
			case "sunnyKeyButton":
				this.sunnyKeyButton = child;
				break;
			case "triangle":
				this.triangle = child;
				break;
			case "triangle1":
				this.triangle1 = child;
				break;
			case "triangle2":
				this.triangle2 = child;
				break;
			case "triangle3":
				this.triangle3 = child;
				break;
			case "triangle4":
				this.triangle4 = child;
				break;
			case "triangle5":
				this.triangle5 = child;
				break;
			case "triangle6":
				this.triangle6 = child;
				break;
			case "triangle7":
				this.triangle7 = child;
				break;
			case "triangle8":
				this.triangle8 = child;
				break;
			case "triangle9":
				this.triangle9 = child;
				break;
			case "triangle10":
				this.triangle10 = child;
				break;
			case "triangle11":
				this.triangle11 = child;
				break;
			}
		}
	}

	// Use this for initialization
	void Start () {
		this.setButtonPressed (Data.sunnyKey_ButtonPressed);
	}
	
	// Update is called once per frame
	void Update () {
		// Detection only runs while the object-view camera is active, the camera systems are ready
		// and preventFirstGo is set.
		this.activate = this.smoothOrbitCam.isActivate ();
		this.checkIf_Behavior_IsReady();
		if (this.activate && Data.CameraSystemsAreReady && this.smoothOrbitCam.preventFirstGo) {
			this.detact_ButtonPressOrNot ();
		}
	}

	private void setButtonPressed(bool ButtonPressed) {
		// With false only the field changes, so the object keeps the name it has in the scene.
		this.pressed = ButtonPressed;
		if (ButtonPressed) {
			if (this.pressed) {
				// The object's name follows its state, with "sunnyKey2" for open, the same name
				// written into the toolbar below.
				this.transform.name = "sunnyKey2";
				this.triangle.localEulerAngles = new Vector3(0,0,0);
				this.triangle1.localEulerAngles = new Vector3(0,0,0);
				this.triangle2.localEulerAngles = new Vector3(0,0,0);
				this.triangle3.localEulerAngles = new Vector3(0,0,0);
				this.triangle4.localEulerAngles = new Vector3(0,0,0);
				this.triangle5.localEulerAngles = new Vector3(0,0,0);
				this.triangle6.localEulerAngles = new Vector3(0,0,0);
				this.triangle7.localEulerAngles = new Vector3(0,0,0);
				this.triangle8.localEulerAngles = new Vector3(0,0,0);
				this.triangle9.localEulerAngles = new Vector3(0,0,0);
				this.triangle10.localEulerAngles = new Vector3(0,0,0);
				this.triangle11.localEulerAngles = new Vector3(0,0,0);
			}else{
				this.transform.name = "sunnyKey";
			}
		}
	}

	/// <summary>
	/// Only latches its counter once the camera systems are ready; the first-ready branch has no
	/// action here.
	/// </summary>
	private void checkIf_Behavior_IsReady() {
		if (Data.CameraSystemsAreReady && this.CameraSystemReadyCounter == 0) {
			this.CameraSystemReadyCounter++;
			if (this.CameraSystemReadyCounter == 1) {
				//nothing
			} else if (this.CameraSystemReadyCounter > 10) {
				this.CameraSystemReadyCounter = 2;
			}
		}
	}
	private void detact_ButtonPressOrNot () {
		// Each frame of a touch increments counter1. The toggle happens only at 1, the count wraps
		// from 11 to 2, and release resets it to 0, so one continuous touch toggles once. For
		// example, a 15-frame touch toggles on frame 1 only.
		if (this.sunnyKeyButton.GetComponent<Touch_Rigidbody>().hasBeenTouched) {
			this.counter1++;
			if (this.counter1 == 1) {
				// Data and the field get the new state in one assignment, before any renaming, so
				// the branch below sees the new value.
				Data.sunnyKey_ButtonPressed = this.pressed = !this.pressed;
				// The sound and the button press animation play on every toggle, open or close.
				this._audio.volume = 1.0f;
				this._audio.PlayOneShot (Sfx.getSound("putMetal2"));
				//play animation
				this.sunnyKeyButton.GetComponent<Animation>().Play("btn_Press");
				if (this.pressed) { 
					this.transform.name = "sunnyKey2";//change name
					//play animation
					this.triangle.GetComponent<Animation>().Play("tri_Open");
					this.triangle1.GetComponent<Animation>().Play("tri1_Open");
					this.triangle2.GetComponent<Animation>().Play("tri2_Open");
					this.triangle3.GetComponent<Animation>().Play("tri3_Open");
					this.triangle4.GetComponent<Animation>().Play("tri4_Open");
					this.triangle5.GetComponent<Animation>().Play("tri5_Open");
					this.triangle6.GetComponent<Animation>().Play("tri6_Open");
					this.triangle7.GetComponent<Animation>().Play("tri7_Open");
					this.triangle8.GetComponent<Animation>().Play("tri8_Open");
					this.triangle9.GetComponent<Animation>().Play("tri9_Open");
					this.triangle10.GetComponent<Animation>().Play("tri10_Open");
					this.triangle11.GetComponent<Animation>().Play("tri11_Open");
					// Only the first frame whose DragUI shows "sunnyKey" has its slot renamed; if
					// no frame does, the toolbar is left alone.
					if (this.frame1A.GetComponent<DragUI>().whatsInside != null &&
						this.frame1A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey")) {
						//replace the name "sunnyKey" with "sunnyKey2"
						Data.toolBarBag[0] = "sunnyKey2";

					}else if (this.frame2A.GetComponent<DragUI>().whatsInside != null &&
						this.frame2A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey")) {
						//replace the name "sunnyKey" with "sunnyKey2"
						Data.toolBarBag[1] = "sunnyKey2";

					}else if (this.frame3A.GetComponent<DragUI>().whatsInside != null &&
						this.frame3A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey")) {
						//replace the name "sunnyKey" with "sunnyKey2"
						Data.toolBarBag[2] = "sunnyKey2";

					}else if (this.frame4A.GetComponent<DragUI>().whatsInside != null &&
						this.frame4A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey")) {
						//replace the name "sunnyKey" with "sunnyKey2"
						Data.toolBarBag[3] = "sunnyKey2";
						
					}else if (this.frame5A.GetComponent<DragUI>().whatsInside != null &&
						this.frame5A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey")) {
						//replace the name "sunnyKey" with "sunnyKey2"
						Data.toolBarBag[4] = "sunnyKey2";
						
					}
					
				}
				else {
					this.transform.name = "sunnyKey";
					// The closing path saves here, before its toolbar rename, and the common save
					// after the branch runs again once the rename is done.
					if (Data.curFileName.Equals(string.Empty)) {
						SaveFilesSecurity.Save();
					} else if (!Data.curFileName.Equals(string.Empty)) {
						SaveFilesSecurity.Save(Data.curFileName);
					}
					//play animation
					this.triangle.GetComponent<Animation>().Play("tri_Close");
					this.triangle1.GetComponent<Animation>().Play("tri1_Close");
					this.triangle2.GetComponent<Animation>().Play("tri2_Close");
					this.triangle3.GetComponent<Animation>().Play("tri3_Close");
					this.triangle4.GetComponent<Animation>().Play("tri4_Close");
					this.triangle5.GetComponent<Animation>().Play("tri5_Close");
					this.triangle6.GetComponent<Animation>().Play("tri6_Close");
					this.triangle7.GetComponent<Animation>().Play("tri7_Close");
					this.triangle8.GetComponent<Animation>().Play("tri8_Close");
					this.triangle9.GetComponent<Animation>().Play("tri9_Close");
					this.triangle10.GetComponent<Animation>().Play("tri10_Close");
					this.triangle11.GetComponent<Animation>().Play("tri11_Close");
					
					// Mirror of the opening chain, matching "sunnyKey2" and writing "sunnyKey".
					if (this.frame1A.GetComponent<DragUI>().whatsInside != null &&
					    this.frame1A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey2")) {
						//replace the name "sunnyKey2" with "sunnyKey"
						Data.toolBarBag[0] = "sunnyKey";
						
					}else if (this.frame2A.GetComponent<DragUI>().whatsInside != null &&
					          this.frame2A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey2")) {
						//replace the name "sunnyKey2" with "sunnyKey"
						Data.toolBarBag[1] = "sunnyKey";
						
					}else if (this.frame3A.GetComponent<DragUI>().whatsInside != null &&
					          this.frame3A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey2")) {
						//replace the name "sunnyKey2" with "sunnyKey"
						Data.toolBarBag[2] = "sunnyKey";
						
					}else if (this.frame4A.GetComponent<DragUI>().whatsInside != null &&
					          this.frame4A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey2")) {
						//replace the name "sunnyKey2" with "sunnyKey"
						Data.toolBarBag[3] = "sunnyKey";
						
					}else if (this.frame5A.GetComponent<DragUI>().whatsInside != null &&
					          this.frame5A.GetComponent<DragUI>().whatsInside.Equals("sunnyKey2")) {
						//replace the name "sunnyKey2" with "sunnyKey"
						Data.toolBarBag[4] = "sunnyKey";
						
					}

				}
				// Both paths end with this save; an empty Data.curFileName uses the parameterless
				// overload.
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}
			else if (this.counter1 > 10) {
				this.counter1 = 2;
			}
		}else {
			this.counter1 = 0;
		}
	}
}
