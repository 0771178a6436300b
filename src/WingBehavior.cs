/*
 * The first time the diamond child is grabbed, it sets Data.wing_DiamondTaken, plays the grab
 * sound, renames the first toolbar slot whose frame shows "wing" to "diamond" in Data.toolBarBag,
 * and saves. Polling runs in Update only while the object-view camera is active, the camera
 * systems are ready and preventFirstGo is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class WingBehavior : MonoBehaviour {
	public SmoothOrbitCam_ObjView smoothOrbitCam;
	public Image frame1A;
	public Image frame2A;
	public Image frame3A;
	public Image frame4A;
	public Image frame5A;
	
	private bool activate;
	private int CameraSystemReadyCounter;
	private Transform diamond;
	/// <summary>
	/// One-shot latch that is never reset, so the grab is handled at most once per component life
	/// even if hasBeenTaken stays true.
	/// </summary>
	public int counter1;
	[HideInInspector] public AudioSource _audio;
	
	void Awake () {
		this._audio = this.GetComponent<AudioSource> ();
		foreach (Transform child in this.transform) {
			// Takes the first child named "diamond", and break ends the search there.
			if (child.name.Equals ("diamond")) {
				this.diamond = child;
				break;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		this.activate = this.smoothOrbitCam.isActivate ();
		this.checkIf_Behavior_IsReady();
		if (this.activate && Data.CameraSystemsAreReady && this.smoothOrbitCam.preventFirstGo) {
			this.detact_DiamondTakenOrNot ();
		}
	}

	/// <summary>
	/// Only latches once the camera systems are ready; no action is attached to it.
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
	private void detact_DiamondTakenOrNot () {
		if (this.diamond.GetComponent<GrabIt_Rigidbody>().hasBeenTaken &&
			this.counter1 == 0) {
			this.counter1++;
			if (this.counter1 == 1) {
				Data.wing_DiamondTaken = true;
				this._audio.volume = 0.5f;
				this._audio.PlayOneShot (Sfx.getSound("grabItSound"));
				
				// frame1A to frame5A map to slots 0 to 4. The else-if chain rewrites only the
				// first match, and none if no frame shows "wing".
				if (this.frame1A.GetComponent<DragUI>().whatsInside != null &&
				    this.frame1A.GetComponent<DragUI>().whatsInside.Equals("wing")) {
					//replace the name "wing" with "diamond"
					Data.toolBarBag[0] = "diamond";
					
				}else if (this.frame2A.GetComponent<DragUI>().whatsInside != null &&
				          this.frame2A.GetComponent<DragUI>().whatsInside.Equals("wing")) {
					//replace the name "wing" with "diamond"
					Data.toolBarBag[1] = "diamond";
					
				}else if (this.frame3A.GetComponent<DragUI>().whatsInside != null &&
				          this.frame3A.GetComponent<DragUI>().whatsInside.Equals("wing")) {
					//replace the name "wing" with "diamond"
					Data.toolBarBag[2] = "diamond";
					
				}else if (this.frame4A.GetComponent<DragUI>().whatsInside != null &&
				          this.frame4A.GetComponent<DragUI>().whatsInside.Equals("wing")) {
					//replace the name "wing" with "diamond"
					Data.toolBarBag[3] = "diamond";
					
				}else if (this.frame5A.GetComponent<DragUI>().whatsInside != null &&
				          this.frame5A.GetComponent<DragUI>().whatsInside.Equals("wing")) {
					//replace the name "wing" with "diamond"
					Data.toolBarBag[4] = "diamond";
					
				}

				// Saved after the toolbar rename, so the saved toolbar holds "diamond".
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (this.counter1 > 10) {
				this.counter1 = 2;
			}
		}
	}
}
