/*
 * Toggles the public pressDown flag when a mouse press hits an object on the Interactive layer, as
 * seen through the camera of a camera system looked up by name in Data.CameraSystems. The toggle
 * happens only while that system's SmoothOrbitCam is active, not transiting or UI-blocked, and in
 * the second-layer state, and while no UI drag or fade is under way.
 */
using UnityEngine;

[RequireComponent(typeof (Rigidbody))]
public class PressRigidbody : MonoBehaviour
{
    public bool pressDown = false;
    public string whichCameraSystem;
    public GameObject cameraSystem;
    public float force = 600;
    public float damping = 6;
    private Camera cam;

    void Start()
    {
        // The lookup by whichCameraSystem runs only when more than one camera system is
        // registered.
        if (Data.CameraSystems.Count > 1){
            cameraSystem = (GameObject)Data.CameraSystems[whichCameraSystem];
            cam = cameraSystem.GetComponentInChildren<Camera>();
        }
    }
    
    void OnMouseDown()
    {
        HandleInputBegin(Input.mousePosition);
    }
    
    void OnMouseUp()
    {
    }
    
    void OnMouseDrag()
    {
    }


    public void HandleInputBegin(Vector3 screenPosition)
    {
        if (cameraSystem != null &&
            !cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking &&
            !cameraSystem.GetComponent<SmoothOrbitCam>().transiting &&
            cameraSystem.GetComponent<SmoothOrbitCam>().activate &&
            !Data.draggingUI &&
            !Data.isFading &&
            cameraSystem.GetComponent<SmoothOrbitCam>().cameraSystemState == Data.CameraSystemState.secondLayer)
        {
            var ray = cam.ScreenPointToRay(screenPosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit) &&
                hit.transform.gameObject.layer == LayerMask.NameToLayer("Interactive"))
            {
                pressDown = !pressDown;
            }
        }
    }

    public void setPressDown(bool TorF)
    {
        this.pressDown = TorF;
    }
   
}
