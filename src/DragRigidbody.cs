/*
 * Lets the player drag a Rigidbody on the "Interactive" layer with the mouse by linking it to a
 * hidden kinematic anchor through a spring-driven ConfigurableJoint. Mouse down raycasts from the
 * chosen camera, saves the hit's depth from the camera and creates the anchor. Mouse drag moves
 * the anchor across the plane at that depth, and mouse up destroys it. Each step runs only while
 * Data flags no pinch, UI drag or fade and the camera system's orbit component allows input.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class DragRigidbody : MonoBehaviour
{
	/// <summary>
	/// When false, every accepted press schedules waitSecondToStop(0.5f), so one drag lasts at most
	/// half a second.
	/// </summary>
	public bool dragContinuously;
	public bool stopDraggingIfPercentageHundred;
	public bool stopDraggingIfPercentageZero;
	public string whichCameraSystem;
	public string whichCamera;
	/// <summary>
	/// Force and damping become the spring and damper of each joint drive built in AttachJoint, so
	/// a change takes effect only on the next press.
	/// </summary>
	public float force = 240;
	public float damping = 6;

	private Camera cam;
	private Transform jointTrans;
	/// <summary>
	/// Depth saved on press; later drags put the anchor on the plane at this same depth, so the
	/// object keeps its distance from the camera while it follows the pointer.
	/// </summary>
	private float dragDepth;

	/// <summary>
	/// Set true by each accepted drag step; set false when the anchor is released by mouse up, the
	/// timer or stopDragging.
	/// </summary>
	public bool pressing;
	private GameObject cameraSystem;


	void Start ()
	{
		cameraSystem = (GameObject)Data.CameraSystems [whichCameraSystem];
		cam = (Camera)Data.Cameras [whichCamera];
	}

	void Update()
	{
	}

	void OnMouseDown ()
	{
		if (!Data.pinching) {
			HandleInputBegin (Input.mousePosition);
		}
	}
	void OnMouseUp()
	{
		if (!Data.pinching) {
			HandleInputEnd (Input.mousePosition);
		}
	}
	void OnMouseDrag()
	{
		if (!Data.pinching) {
			HandleInput (Input.mousePosition);
		}
	}

	/// <summary>
	/// The camera system's name decides which orbit component is checked; only the SmoothOrbitCam
	/// branch also requires transiting to be false.
	/// </summary>
	public void HandleInputBegin (Vector3 screenPosition)
	{
		if (!cameraSystem.name.Equals("CameraSystem-objView")) {
			if (cameraSystem != null && cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking == false && cameraSystem.GetComponent<SmoothOrbitCam>().transiting == false && cameraSystem.GetComponent<SmoothOrbitCam>().activate == true && Data.draggingUI == false && Data.isFading == false) {
				var ray = cam.ScreenPointToRay (screenPosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					if ((hit.transform.gameObject.layer == LayerMask.NameToLayer ("Interactive"))) {
						dragDepth = CameraPlane.CameraToPointDepth (cam, hit.point);
						jointTrans = AttachJoint (hit.rigidbody, hit.point);
					}
				}
				// The timer starts even when the ray hit nothing interactive; with no anchor it
				// only clears pressing.
				if (!dragContinuously) {
					StartCoroutine (waitSecondToStop (0.5f));
				}
			}
		} else {
			if (cameraSystem != null && cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().uiBlocking == false && cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().activate == true && Data.draggingUI == false && Data.isFading == false) {
				var ray = cam.ScreenPointToRay (screenPosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					if ((hit.transform.gameObject.layer == LayerMask.NameToLayer ("Interactive"))) {
						dragDepth = CameraPlane.CameraToPointDepth (cam, hit.point);
						jointTrans = AttachJoint (hit.rigidbody, hit.point);
					}
				}
				if (!dragContinuously) {
					StartCoroutine (waitSecondToStop (0.5f));
				}
			}	
		}
	}

	public void HandleInput (Vector3 screenPosition)
	{
		if (!cameraSystem.name.Equals("CameraSystem-objView")) {
			if (cameraSystem != null && cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking == false && cameraSystem.GetComponent<SmoothOrbitCam>().transiting == false && cameraSystem.GetComponent<SmoothOrbitCam>().activate == true && Data.draggingUI == false && Data.isFading == false) {
				// A drag with no anchor from an accepted press is ignored.
				if (jointTrans == null) {
					return;
				}
				jointTrans.position = CameraPlane.ScreenToWorldPlanePoint (cam, dragDepth, screenPosition);
				pressing = true;
			}
		} else {
			if (cameraSystem != null && cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().uiBlocking == false && cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().activate == true && Data.draggingUI == false && Data.isFading == false) {
				if (jointTrans == null) {
					return;
				}
				jointTrans.position = CameraPlane.ScreenToWorldPlanePoint (cam, dragDepth, screenPosition);
				pressing = true;
			}	
		}
	}

	public void HandleInputEnd (Vector3 screenPosition)
	{
		if (!cameraSystem.name.Equals("CameraSystem-objView")) {
			if (cameraSystem != null && cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking == false && cameraSystem.GetComponent<SmoothOrbitCam>().transiting == false && cameraSystem.GetComponent<SmoothOrbitCam>().activate == true && Data.draggingUI == false && Data.isFading == false) {
				if (jointTrans == null) {
					return;
				}
				// Destroying the anchor also removes its joint, which releases the body.
				// Afterwards jointTrans compares equal to null under Unity's object equality.
				Destroy (jointTrans.gameObject);
				pressing = false;
			}
		} else {
			if (cameraSystem != null && cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().uiBlocking == false && cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().activate == true && Data.draggingUI == false && Data.isFading == false) {
				if (jointTrans == null) {
					return;
				}
				Destroy (jointTrans.gameObject);
				pressing = false;
			}	
		}
	}

	Transform AttachJoint (Rigidbody rb, Vector3 attachmentPosition)
	{
		GameObject go = new GameObject ("Attachment Point");
		go.hideFlags = HideFlags.HideInHierarchy;
		go.transform.position = attachmentPosition;

		var newRb = go.AddComponent<Rigidbody> ();
		// The anchor is kinematic, so it moves only when its position is set, and the joint pulls
		// the connected body toward it.
		newRb.isKinematic = true;

		var joint = go.AddComponent<ConfigurableJoint> ();
		joint.connectedBody = rb;
		joint.configuredInWorldSpace = true;
		joint.xDrive = NewJointDrive (force, damping);
		joint.yDrive = NewJointDrive (force, damping);
		joint.zDrive = NewJointDrive (force, damping);
		joint.slerpDrive = NewJointDrive (force, damping);
		joint.rotationDriveMode = RotationDriveMode.Slerp;

		return go.transform;
	}

	JointDrive NewJointDrive (float force, float damping)
	{
		JointDrive drive = new JointDrive ();
		drive.mode = JointDriveMode.Position;
		drive.positionSpring = force;
		drive.positionDamper = damping;
		// With no force cap, only the spring and damper limit the pull.
		drive.maximumForce = Mathf.Infinity;
		return drive;
	}

	/// <summary>
	/// Releases the drag after the delay, like mouse up but without the camera and UI checks.
	/// </summary>
	public IEnumerator waitSecondToStop(float second)
	{
		yield return new WaitForSeconds (second);
		if (jointTrans != null) {
			Destroy (jointTrans.gameObject);
		}
		pressing = false;
	}

	/// <summary>
	/// Releases any current drag without the camera and UI checks that HandleInputEnd applies.
	/// </summary>
	public void stopDragging() {
		if (jointTrans != null) {
			Destroy (jointTrans.gameObject);
		}
		pressing = false;
	}
}
