/*
 * Sets a SmoothOrbitCam, assigned from outside, to the view this transform stands for, and tracks
 * how often the camera comes back to this view. TriggerViewChange holds moving true for 1.5
 * seconds, and during that time Update writes the target rotation, distance and pan straight to
 * the camera each frame. At the end the coroutine applies this view's limits, sets ready and opens
 * a backToOtherView period. Only the object named "OtherView1" publishes ready to
 * Data.CameraSystemsAreReady. Frame counters in Update turn a repeated return into changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

using System;


public class SmoothOrbitViewchangerDyna : MonoBehaviour
{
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
    /// <summary>
    /// This must be assigned before Start, because Start reads its distance.
    /// </summary>
    public SmoothOrbitCam smoothOrbitCam;

    private bool moving = false;

    public float originalDistance;

    public bool ready;

    public bool backToOtherView;





    // Use this for initialization
    void Start()
    {
        ready = false;
        originalDistance = smoothOrbitCam.distance;

        Position = transform.localPosition;
        RotaQuat.eulerAngles = Rotation = transform.rotation.eulerAngles;
        speed /= 10;
        backSpeed = speed * 13.0f;
    }

    private int counter = 0;

    private int count = 0;

    public bool changed = false;

    

    private int counterA;
    // Update is called once per frame
    void Update()
    {

        // Only this object's ready decides the shared flag that every instance reads below.
        if(transform.name.Equals("OtherView1"))
        {
            Data.CameraSystemsAreReady = ready;
        }
        

        // This runs once per instance, on the first frame the shared flag is true. Every instance
        // except "OtherView1" pre-sets counter to 1.
        if (Data.CameraSystemsAreReady && counterA ==0)
        {
            counterA += 1;

            if(counterA == 1)
            {
                if (!transform.name.Equals("OtherView1"))
                {
                    counter = 1;
                }
            }

            if (counterA > 10)
            {
                counterA = 2;
            }
        }



        if (moving)
        {
            // The camera snaps rather than blends, and the same targets are written every frame of
            // the wait.
            smoothOrbitCam.rotation = RotaQuat;
            smoothOrbitCam.distance = Distance;
            smoothOrbitCam.targetPanCam.transform.localPosition =  new Vector3(PanValues.x, PanValues.y, 0.0f);

        }

        if (backToOtherView)
        {
            count += 1;

            // count equals 1 only on the first frame of a backToOtherView period, so counter rises
            // by one per period. For another view, counter goes from 1 to 2 in its first period
            // and sets changed. For "OtherView1", counter starts at 0, so changed first appears in
            // the second period.
            if (count == 1)
            {
                counter += 1;
                if (counter != 0 && counter != 1)
                {

                    changed = true;
                  
                }
            }

            // Wrapping to 2 keeps count from reaching 1 again, or growing, during a long period.
            if (count > 10)
            {
                count = 2;
            }


        }
        else if (!backToOtherView)
        {
            // Closing the period lets the next one count again and clears changed.
            count = 0;
            changed = false;
        }

    }

    public void resetTransformLocal(Transform transform)
    {
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    // 移动到其他camera view
    public void MoveToOtherView()
    {

        // This assumes smoothOrbitCam is set.
        smoothOrbitCam.originalRotation = smoothOrbitCam.transform.rotation;
        smoothOrbitCam.limitToXAxis = false;
        smoothOrbitCam.limitToYAxis = false;

        StartCoroutine(TriggerViewChange());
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
        Data.transiting = true;
        smoothOrbitCam.useable = false;
        yield return new WaitForSeconds(1.5f);
        moving = false;
        Data.transiting = false;
        smoothOrbitCam.useable = true;
        smoothOrbitCam.tempPanPosition = PanValues;
        smoothOrbitCam.ResetValues();
        smoothOrbitCam.xMinLimit = xMin;
        smoothOrbitCam.xMaxLimit = xMax;
        smoothOrbitCam.yMinLimit = yMin;
        smoothOrbitCam.yMaxLimit = yMax;
        ready = true;
        // The period stays open until setBackToOtherViewsFalse is called.
        backToOtherView = true;
    }

   

    public IEnumerator Transition()
    {
        float t = 0f;
        Vector3 startingPos = smoothOrbitCam.targetObject.transform.position;
        while (t <= 1.0f)
        {
            Data.transiting = true;
            // At timeScale 1, t passes 1 after about transitionDuration seconds.
            t += Time.deltaTime * (Time.timeScale / transitionDuration);
            smoothOrbitCam.targetObject.transform.position = Vector3.Lerp(startingPos, this.transform.position, t);
            yield return 0;
        }
        Data.transiting = false;
    }

    public void setBackToOtherViewsFalse()
    {
        backToOtherView = false;
    }
}
