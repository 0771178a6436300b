/*
 * While this button is held, it moves the assigned paper transform up its local y axis once per
 * frame. A press is accepted only when no fade is running and the object-view orbit camera is
 * inactive, but a release always clears the hold and plays a sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using EventSystems = UnityEngine.EventSystems;

public class Btn_ArrowDown : MonoBehaviour, EventSystems.IPointerDownHandler,EventSystems.IPointerUpHandler {

	public Transform paper;
	public float speed = 0.5f;

	public bool mouseDown;
	[HideInInspector] public AudioSource _audio;

	GameObject camSys_objView;

	void Start () {
		// Start overrides both the 0.5 default and any Inspector value, so the step is fixed.
		speed = 1.5f;
		_audio = GetComponent<AudioSource>(); 
		camSys_objView = (GameObject)Data.CameraSystems["CameraSystem-objView"];
	}

	public void OnPointerDown(EventSystems.PointerEventData ped) {
		if (!Data.isFading && !camSys_objView.GetComponent<SmoothOrbitCam_ObjView>().isActivate()) {
			mouseDown = true;
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound("buttonPush2"));
		}
	}
	public void OnPointerDrag(EventSystems.PointerEventData ped) {
	}
	public void OnPointerUp(EventSystems.PointerEventData ped) {
		mouseDown = false;
		_audio.PlayOneShot (Sfx.getSound("buttonUp2"));
	}
		
	float y;
	void Update () {
		if (mouseDown) {
			// Data.paper_paperPass freezes the paper even while the button stays held.
			if (!Data.paper_paperPass)
				ExecuteDragging ();
		}
	}

	void ExecuteDragging(){
		// Each frame adds 0.1 × 1.5 = 0.15, so y 10.0 becomes 10.15; the step is per frame, not
		// per second, and the clamp keeps y between -92.87107 and 114.1324.
		y = paper.localPosition.y + (.1f*speed);
		y = Mathf.Clamp (y, -92.87107f, 114.1324f);
		paper.localPosition = new Vector3 (paper.localPosition.x, y, paper.localPosition.z);
	}
}
