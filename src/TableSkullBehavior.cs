/*
 * Tracks whether the table skull has been grabbed and hides it once taken. Awake finds and renames
 * the collider child, Start registers its "skull" child in Data.removeableObjects and applies the
 * saved flag, and Update acts only while the orbit camera is active, camera systems are ready and
 * preventFirstGo is set.
 */
using UnityEngine;

public class TableSkullBehavior : MonoBehaviour {
	[HideInInspector]
	public AudioSource _audio;
	bool activate;
	public SmoothOrbitCam smoothOrbitCam;
	int CameraSystemReadyCounter;

	public GameObject closerPoint1;
	Transform skull_collider;
	Transform skull;

	bool _setSkullTaken;

	int skullTakenCounter;

	void Awake() {
		_audio = GetComponent<AudioSource>();
		
		foreach(Transform t in this.transform) {
			if (t.name == "skull_collider") {
				skull_collider = t;
				skull_collider.name = "skull";
			}
		}
	}

	// Use this for initialization
	void Start() {
		foreach(Transform t in skull_collider) {
			if (t.name.Equals("skull")) {
				skull = t;
				Data.removeableObjects.Add(skull.transform.name, skull);
			}
		}
		setSkullTaken(Data.tableSkull_SkullTaken);
	}
	
	// Update is called once per frame
	void Update() {
		activate = smoothOrbitCam.isActivate();

		checkIf_Behavior_IsReady();
		if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
			check_CloserPoint_ColliderEnableOrNot();
			if (!Data.tableSkull_SkullTaken) {
				detact_SkullTakenOrNot();
			} else if (Data.tableSkull_SkullTaken && !_setSkullTaken) {
				action_SkullTaken();
			}
		}
	}

	void setSkullTaken(bool hasBeenTaken) {
		if (hasBeenTaken) {
			// Turning off closerPoint1's collider and skull_collider's collider stops further
			// interaction, and each child mesh is hidden.
			closerPoint1.GetComponent<Collider>().enabled = skull.parent.GetComponent<Collider>().enabled = false;

			foreach(Transform t in skull) {
				t.GetComponent<MeshRenderer>().enabled = false;
			}

			_setSkullTaken = true;
		}
	}

	
	void checkIf_Behavior_IsReady() {
		if (Data.CameraSystemsAreReady) {
			if (CameraSystemReadyCounter == 0) {
				CameraSystemReadyCounter++;
				if (CameraSystemReadyCounter == 1) { }
				else {
					if (CameraSystemReadyCounter > 10) {
						CameraSystemReadyCounter = 2;
					}
				}
			}
		}
	}

	void check_CloserPoint_ColliderEnableOrNot() {
		if (closerPoint1 != null) {
			if (!Data.tableSkull_SkullTaken) {
				// Keeps the skull collider opposite to the closer point's, so closer point
				// collider enabled means skull collider disabled.
				skull_collider.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
			}
		}
	}

	void detact_SkullTakenOrNot() {
		if (skull_collider.GetComponent<GrabIt_Rigidbody>().hasBeenTaken) {
			// The counter goes from 0 to 1 once, so the sound and save run only on the first frame
			// the grab is seen.
			if (skullTakenCounter == 0) {
				skullTakenCounter++;
				if (skullTakenCounter == 1) {

					Data.tableSkull_SkullTaken = true;

					_audio.volume = 0.3f;
					_audio.PlayOneShot(Sfx.getSound("grabItSound"));

					// An empty current file name saves to the default slot; otherwise that file is
					// saved.
					if (Data.curFileName.Equals(string.Empty))
						SaveFilesSecurity.Save();
					else if (!Data.curFileName.Equals(string.Empty))
						SaveFilesSecurity.Save(Data.curFileName);
				}
				else {
					if (this.skullTakenCounter > 10) {
						skullTakenCounter = 2;
					}
				}
			}
		}
	}

		void action_SkullTaken() {
			closerPoint1.GetComponent<Collider>().enabled = skull.parent.GetComponent<Collider>().enabled = false;

			foreach(Transform t in skull) {
				t.GetComponent<MeshRenderer>().enabled = false;
			}
		}
	}
