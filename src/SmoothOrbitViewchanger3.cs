/*
 * Moves the object-view orbit camera, found in Data.CameraSystems under "CameraSystem-objView", to
 * the view this transform stands for. MoveToOtherView starts TriggerViewChange, which keeps moving
 * true for 1.5 seconds. While moving is true, Update eases the camera's rotation, distance and pan
 * toward RotaQuat, Distance and PanValues. When the wait ends, the camera gets its input back and
 * this view's orbit limits, and ready is set; Update copies ready into Data.CameraSystemsAreReady
 * every frame. Transition separately slides the camera's target object to this transform's
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;



public class SmoothOrbitViewchanger3 : MonoBehaviour
{
    /// <summary>
    /// These four bounds are copied into the camera's orbit limits only once a view change has
    /// finished.
    /// </summary>
    public float xMin;
	public float xMax;
	public float yMin;
	public float yMax;

    [HideInInspector]
    public Vector3 Position;
    [HideInInspector]
    public Vector3 Rotation;
    [HideInInspector]
    public Quaternion RotaQuat;
    public float Distance;
    [HideInInspector]
    public Vector2 PanValues;
    public float transitionDuration=0.8f;
    
    public float speed = 1.0f;
    [HideInInspector]
    public float backSpeed;
    private SmoothOrbitCam_ObjView smoothOrbitCam;

    public bool moving = false;

    public float originalDistance;

    public bool ready;

    private GameObject tempCamSys;


    // Use this for initialization
    void Start()
    {
        this.tempCamSys =(GameObject)Data.CameraSystems["CameraSystem-objView"];
        
        smoothOrbitCam = tempCamSys.GetComponent<SmoothOrbitCam_ObjView>();

        originalDistance = smoothOrbitCam.distance;

        Position = transform.localPosition;
        RotaQuat.eulerAngles = Rotation = transform.rotation.eulerAngles;
        // With the default speed of 1.0, this gives 0.1 per frame, and backSpeed becomes 0.1 × 13
        // = 1.3.
        speed /= 10;
        backSpeed = speed * 13.0f;
    }

    // Update is called once per frame
    void Update()
    {


        Data.CameraSystemsAreReady = ready;


        if (moving)
        {
            // Each frame covers a fixed fraction of the gap, so the ease depends on frame rate.
            // With speed 0.1, the gap left after n frames is 0.9^n. After the 90 frames of the 1.5
            // s wait at 60 fps, that is about 0.00008.
            Quaternion rot = Quaternion.Lerp(smoothOrbitCam.transform.rotation, RotaQuat, speed);


            float dis = Mathf.Lerp(smoothOrbitCam.distance, Distance, speed);
            Vector3 pan = Vector3.Lerp(smoothOrbitCam.targetPanCam.transform.localPosition, new Vector3(PanValues.x, PanValues.y, 0.0f), speed);

            // Roll is forced to zero so the camera never tilts sideways.
            rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, 0);

            smoothOrbitCam.rotation = rot;
            smoothOrbitCam.distance = dis;
            smoothOrbitCam.targetPanCam.transform.localPosition = pan;

        }
      
    }

    /// <summary>
    /// The parameter hides the component's own transform, so this resets whichever Transform is
    /// passed in.
    /// </summary>
    public void resetTransformLocal(Transform transform)
    {
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    // 移动到其他camera view
    public void MoveToOtherView()
    {

        // smoothOrbitCam is only set in Start, so a call made before Start does nothing.
        if(this.smoothOrbitCam != null)
        {
            smoothOrbitCam.originalRotation = smoothOrbitCam.transform.rotation;
            smoothOrbitCam.limitToXAxis = false;
            smoothOrbitCam.limitToYAxis = false;

            StartCoroutine(TriggerViewChange());
        }
    }

    public void RememberDynaViewRot()
    {
        Position = transform.localPosition;
        RotaQuat.eulerAngles = Rotation = transform.rotation.eulerAngles;
    }

    

     public IEnumerator TriggerViewChange()
    {
        smoothOrbitCam.ResetValues();
        moving = true;
        smoothOrbitCam.useable = false;
        Data.transiting = true;

        // The wait is fixed and does not depend on speed.
        yield return new WaitForSeconds(1.5f);



        moving = false;
        smoothOrbitCam.useable = true;
        Data.transiting = false;

        // The pan target is handed over before the second ResetValues call, and the limits are set
        // after it.
        smoothOrbitCam.tempPanPosition = PanValues;
        smoothOrbitCam.ResetValues();
        
        smoothOrbitCam.xMinLimit = xMin;
        smoothOrbitCam.xMaxLimit = xMax;
        smoothOrbitCam.yMinLimit = yMin;
        smoothOrbitCam.yMaxLimit = yMax;

        ready = true;
    }

   

    public IEnumerator Transition()
    {
        float t = 0f;
        // The start point is captured once, so Lerp runs between fixed ends. At timeScale 1 with
        // 0.8 s, t reaches 1 after about 0.8 s. Lerp clamps an overshoot, so the target ends
        // exactly here.
        Vector3 startingPos = smoothOrbitCam.targetObject.transform.position;
        while (t <= 1.0f)
        {
            Data.transiting = true;
            t += Time.deltaTime * (Time.timeScale / transitionDuration);
            smoothOrbitCam.targetObject.transform.position = Vector3.Lerp(startingPos, this.transform.position, t);
            yield return 0;
        }
        Data.transiting = false;


    }

}
