using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

using System.Linq;
using System;

/*
 * This script should be combined with the CameraPlane script to simulate holding and dragging
 * an object to various places in the scene. Place the script on the object you want to give that functionality.
 * The object should also be part of the "Interactive" layer and have a Collider component.
 */

[RequireComponent(typeof(Rigidbody))]
public class TouchDrag_Rigidbody : MonoBehaviour
{
    public string whichCameraSystem;
    public GameObject cameraSystem;

    private Camera cam;

    // This holds the spring joint that will pull the object around.
    // This transform should have a rigidbody attached.
    private Transform jointTrans;

    // This is the distance from the camera plane the object will
    // be dragged along. It is set initially when a drag is started.
    private float dragDepth;


    public bool pressing;

    // Set this to your liking.
    public float force = 600;
    public float damping = 6;

    private GameObject tempCameraSystem;


    public Vector3 curMousePositionWhenRelease;
    public bool releasing;


    // Use this for initialization
    void Start()
    {
        // The camera is looked up only when more than one camera system is registered. Otherwise
        // cam is not set here.
        if (Data.CameraSystems.Count > 1)
        {
            cameraSystem = (GameObject)Data.CameraSystems[whichCameraSystem];

            cam = cameraSystem.GetComponentInChildren<Camera>();
        }




    }


    // Update is called once per frame
    void Update()
    {
        


    }

    void OnMouseDown()
    {

      

        HandleInputBegin(Input.mousePosition);
        

    }

    void OnMouseUp()
    {
       
        HandleInputEnd(Input.mousePosition);


    }

    void OnMouseDrag()
    {
        HandleInput(Input.mousePosition);
    }

    public void HandleInputBegin(Vector3 screenPosition)
    {
        // Make sure the user pressed the mouse down over the draggable object.
        if (cameraSystem != null && !cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking && !cameraSystem.GetComponent<SmoothOrbitCam>().transiting
            && cameraSystem.GetComponent<SmoothOrbitCam>().activate && !Data.draggingUI && !Data.isFading )
        {
            // releasing is cleared by any press that passes the gates, even one that does not
            // start a drag.
            releasing = false;

            // A drag starts only in the secondLayer state.
            if (cameraSystem.GetComponent<SmoothOrbitCam>().cameraSystemState == Data.CameraSystemState.secondLayer)
            {
                Ray ray = cam.ScreenPointToRay(screenPosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit) )
                {


                    if (hit.transform.gameObject.layer == LayerMask.NameToLayer("Interactive"))
                    {


                        // Per-system nudges on grab. magicTable sets local y to -0.385, tomb adds
                        // 1.0 to local z, and shelf subtracts 0.0912 from local x. The balance
                        // line leaves the position unchanged. hit.point was taken before these
                        // nudges.
                        if (whichCameraSystem.Equals("CameraSystem-magicTable"))
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, -0.385f, transform.localPosition.z);
                        }

                        if (whichCameraSystem.Equals("CameraSystem-tomb"))
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 1.0f);
                        }

                        if (whichCameraSystem.Equals("CameraSystem-balance"))
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
                        }
                        

                        if (whichCameraSystem.Equals("CameraSystem-shelf"))
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x - 0.0912f, transform.localPosition.y, transform.localPosition.z);
                        }


                        // We need to convert the depth relative to the camera's facing direction,
                        // not the camera's actual depth (which is along its local z-axis). To do that
                        // we can use a little math to project the point on to the camera's forward
                        // direction vector.
                        //
                        // If you don't understand how this works, you may want to do some Googling
                        // to learn more about vectors and vector math.
                        //
                        dragDepth = CameraPlane.CameraToPointDepth(cam, hit.point);

                        // We need to actually hit an object
                        if (jointTrans != null)
                        {
                            Destroy(jointTrans.gameObject);
                        }
                        jointTrans = AttachJoint(hit.rigidbody, hit.point);
                        // pressing stays true until HandleInputEnd or letGo destroys the joint.
                        pressing = true;



                    }


                }


            }


        }
        
    }

    

    public void HandleInput(Vector3 screenPosition)
    {

        if (cameraSystem != null && !cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking && !cameraSystem.GetComponent<SmoothOrbitCam>().transiting
            && cameraSystem.GetComponent<SmoothOrbitCam>().activate && !Data.draggingUI && !Data.isFading )
        {


            // No joint means no drag was started, for example because the grab was refused by the
            // gates.
            if (jointTrans == null)
            {
                return;
            }


            releasing = false;


            // We want to push the object according to the position of the
            // mouse on the draggingPlane and not the depth it is at.
            // This ensures that the object will stay at the point on the
            // draggingPlane where we originally grabbed it (at dragDepth).
            jointTrans.position = CameraPlane.ScreenToWorldPlanePoint(cam, dragDepth, screenPosition);


            // Some systems then set this object's world position directly, overriding the spring
            // pull for that frame. magicTable pins y at 120.08, tomb adds 0.5 to x, and shelf adds
            // 3.0 to x.
            if (whichCameraSystem.Equals("CameraSystem-magicTable"))
            {
                transform.position = new Vector3(jointTrans.position.x, 120.08f, jointTrans.position.z);
            }

            if (whichCameraSystem.Equals("CameraSystem-tomb"))
            {
                transform.position = new Vector3(jointTrans.position.x + 0.5f, jointTrans.position.y, jointTrans.position.z);
            }

            if (whichCameraSystem.Equals("CameraSystem-balance"))
            {
                transform.position = new Vector3(jointTrans.position.x , jointTrans.position.y, jointTrans.position.z);
            }
            

            if (whichCameraSystem.Equals("CameraSystem-shelf"))
            {
                transform.position = new Vector3(jointTrans.position.x + 3.0f, jointTrans.position.y, jointTrans.position.z);
            }


            pressing = true;


        }

    }

  
    public void HandleInputEnd(Vector3 screenPosition)
    {
        // While any gate is closed the release is ignored, and the joint survives until a later
        // release or letGo.
        if (cameraSystem != null && !cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking && !cameraSystem.GetComponent<SmoothOrbitCam>().transiting
            && cameraSystem.GetComponent<SmoothOrbitCam>().activate && !Data.draggingUI && !Data.isFading)
        {

            if (jointTrans == null)
            {
                return;
            }
            releasing = true;



            // This field stores the object's local position at release, not a mouse position.
            curMousePositionWhenRelease = transform.localPosition;

            // Destroying the anchor removes the joint. After the end of the frame, jointTrans
            // compares equal to null, so later drag calls return early.
            Destroy(jointTrans.gameObject);
            pressing = false;


        }

    }

    #region Helpers

    /// <summary>
    /// This method creates and attaches a joint.
    /// </summary>
    Transform AttachJoint(Rigidbody rb, Vector3 attachmentPosition)
    {
        // The anchor is hidden from the hierarchy and made kinematic, so only the drag code moves
        // it. Its drives pull the connected body toward it.
        GameObject go = new GameObject("Attachment Point");
        go.hideFlags = HideFlags.HideInHierarchy;
        go.transform.position = attachmentPosition;

        Rigidbody newRb = go.AddComponent<Rigidbody>();
        newRb.isKinematic = true;

        ConfigurableJoint joint = go.AddComponent<ConfigurableJoint>();
        joint.connectedBody = rb;
        // World-space configuration keeps the drive targets independent of the anchor's
        // orientation.
        joint.configuredInWorldSpace = true;
        joint.xDrive = NewJointDrive(force, damping);
        joint.yDrive = NewJointDrive(force, damping);
        joint.zDrive = NewJointDrive(force, damping);
        joint.slerpDrive = NewJointDrive(force, damping);
        // In Slerp mode only slerpDrive controls rotation.
        joint.rotationDriveMode = RotationDriveMode.Slerp;

        return go.transform;
    }

    /// <summary>
    /// This method creates and returns a modified JointDrive struct.
    /// </summary>
    JointDrive NewJointDrive(float force, float damping)
    {
        JointDrive drive = new JointDrive();
        drive.mode = JointDriveMode.Position;
        drive.positionSpring = force;
        drive.positionDamper = damping;
        // With no force cap, the spring (default 600) and damper (default 6) alone set how hard
        // the body is pulled.
        drive.maximumForce = Mathf.Infinity;

        return drive;
    }

    /// <summary>
    /// Draws helpers for debugging purposes.
    /// </summary>
    void DrawHelperAtCenter(Vector3 direction, Color color, float scale)
    {
        Gizmos.color = color;
        Vector3 destination = transform.position + direction * scale;
        Gizmos.DrawLine(transform.position, destination);
    }

    #endregion

    /// <summary>
    /// Releases the drag without the input gates that HandleInputEnd applies.
    /// </summary>
    public void letGo()
        {
        if (jointTrans == null)
        {
            return;
        }
        releasing = true;



        curMousePositionWhenRelease = transform.localPosition;

        Destroy(jointTrans.gameObject);
        pressing = false;
    }
    

}
