using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Paper view inside the microscope. The player slides the paper with the arrows until it lines up,
/// which sets Data.paper_paperPass for MicroscopeBehavior.
/// </summary>
public class PaperBehavior : MonoBehaviour {

	private bool activate;
	
	public SmoothOrbitCam smoothOrbitCam;
	public Camera _camera;
	
	public Image scope;
	
	public Image arrowUp;
	public Image arrowDown;
	public Image arrowLeft;
	public Image arrowRight;
	
	int CameraSystemReadyCounter;
	[HideInInspector]
	public int activateCount = 0;
	[HideInInspector]
	public int hasLeftCount = 2;
	[HideInInspector]
	public int enableCount = 2;
	
	bool _setPaperPass;
	int PaperPassCounter1;
	int PaperPassCounter2;
	
	public bool paperPass;
	
	[HideInInspector]
	public AudioSource _audio;
	
	void Awake() {
		_audio = GetComponent<AudioSource>();
		//Find the objects in the paper.
		foreach (Transform child in transform) {
			switch (child.name) {
			case "pointer":
				break;
			default:
				break;
			}
		}
	}
	
	void Start() {
		//Set things to how they were according to the values which collected from the saved files.
		setPaperPass(Data.paper_paperPass);
	}
	
	void Update() {
		activate = smoothOrbitCam.isActivate();
		checkIf_Behavior_IsReady();
		
		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
			//ACTIONS
			if (!Data.paper_paperPass) {
				detact_PaperPassOrNot();
			} else if (Data.paper_paperPass && !_setPaperPass) {
				action_PaperPass();
			}
		}
	}
	
	void setPaperPass(bool PaperPass) {
		if (PaperPass) {
			//Turn off the all buttons and arrows. Because they are inside the body so they may cause a problem.
			arrowUp.GetComponent<Image>().enabled = arrowRight.GetComponent<Image>().enabled = arrowLeft.GetComponent<Image>().enabled = arrowDown.GetComponent<Image>().enabled = false;
			//Change the paper position, because the pointer move to out.
			transform.localPosition = new Vector3(-101.2f, 93.5f, transform.localPosition.z);
			//Change the fieldOfView when the pointer appears in the paper.
			_camera.GetComponent<Camera>().fieldOfView = 141.1923f;
			_setPaperPass = true;
		}
	}
	
	void checkIf_Behavior_IsReady() {
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter ++;
			if (CameraSystemReadyCounter == 1) {
				// The paper object starts hidden once cameras are ready;
				// MicroscopeBehavior.AlwaysOn enables it when the scope view ends.
				gameObject.SetActive(false);
			} else if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}
	
	void detact_PaperPassOrNot() {
		// Mathf.Floor makes the target a one-unit window: x in [-102, -101) and y in [93, 94). For
		// example, x = -101.2 passes but x = -100.9 floors to -101 and fails.
		if (Mathf.Floor(transform.localPosition.x) == -102) {
			if (Mathf.Floor(transform.localPosition.y) == 93) {
				// Once set, paperPass is never cleared here, so the detection stays latched.
				paperPass = true;
			}
		}
		if (paperPass && PaperPassCounter1 == 0) {
			PaperPassCounter1 ++;
			if (PaperPassCounter1 == 1) {
				Data.paper_paperPass = true;
				
				//Sound Playeing Area.
				_audio.volume = .5f;
				_audio.PlayOneShot (Sfx.getSound ("buttonUp"));
				
				//Save the game. Because it has been solved and we must less to user thinking for this section.
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				} else if (!Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (PaperPassCounter1 > 10) {
				PaperPassCounter1 = 2;
			}
		}
	}
	
	void action_PaperPass() {
		if (Data.paper_paperPass && PaperPassCounter2 == 0) {
			PaperPassCounter2 ++;
			if (PaperPassCounter2 == 1) {
				//Turn off the position motion controllers.
				arrowUp.GetComponent<Image>().enabled = arrowRight.GetComponent<Image>().enabled = arrowLeft.GetComponent<Image>().enabled = arrowDown.GetComponent<Image>().enabled = false;
				
				//Make the playing action.
				StartCoroutine(waitSecondToOutOfTheRoom(1f));
			} else if (PaperPassCounter2 > 10) {
				PaperPassCounter2 = 2;
			}
		}
	}
	
	IEnumerator waitSecondToOutOfTheRoom(float second) {
		// If this camera is inactive when started, the player is not moved out of the paper view.
		if (activate) {
			yield return new WaitForSeconds(second);
			outOfTheRoom();
		}
	}
	
	/// <summary>
	/// Hands control back to the microscope's orbit camera at its first layer, and hides the paper.
	/// </summary>
	public void outOfTheRoom() {
		smoothOrbitCam.setCamera_AudioEnable(false);
		smoothOrbitCam.setActivate(false);
		
		gameObject.SetActive(false);
		MicroscopeBehavior	microscopeBehavior = FindObjectOfType<MicroscopeBehavior>();
		microscopeBehavior.smoothOrbitCam.setCamera_AudioEnable(true);
		microscopeBehavior.smoothOrbitCam.setActivate(true);
		microscopeBehavior.smoothOrbitCam.backToFirstLayer();
	}
}
