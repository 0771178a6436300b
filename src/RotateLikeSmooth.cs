/*
 * Limits a dragged rigidbody's rotation on one local axis to a range around its starting angle and
 * reports its place in that range as percent. Start reads the axis and builds the range from
 * setRotZMin below to setRotZMax above, with rotAvr degrees per percent. Update clamps the angle
 * with ClampAngle2, writes it back, computes percent, and tells DragRigidbody to stop at 100 or 0
 * when its flags ask for that. BacktoZero lerps all local angles to zero.
 */
using UnityEngine;
using System.Collections;

public class RotateLikeSmooth : MonoBehaviour
{
	public string rotateXYZ = "z";
	public float setRotZMax = 90;
	private Rigidbody rb;
	private Quaternion tempQuaternion;
	
	private float rotZ;
	private float rotZMin;
	private float rotZMax;
	public float setRotZMin;
	private float rotAvr;
	public float percent;
	public float angularDrag = 5;
    private float transitionDuration = 0.1f;
    
    void Start ()
	{
		rb = GetComponent<Rigidbody>();
		if (rotateXYZ.Equals ("x")) 	
		{
			rotZ = transform.localRotation.eulerAngles.x;
		}
		else if (rotateXYZ.Equals ("y"))
		{
			rotZ = transform.localRotation.eulerAngles.y;
		}
		else if (rotateXYZ.Equals ("z"))
		{
			rotZ = transform.localRotation.eulerAngles.z;
		}
		rotZMin = rotZ - setRotZMin;
		rotZMax = rotZ + setRotZMax;
		// Example: a start of 30 with setRotZMin 0 and setRotZMax 90 gives a range of 30..120 and
		// rotAvr 0.9 degrees per percent.
		rotAvr = (rotZMax - rotZMin) / 100;
	}

	void Update()
	{
		if (rotateXYZ.Equals ("x"))
		{
			rotZ = transform.localRotation.eulerAngles.x;
		}
		else if (rotateXYZ.Equals ("y"))
		{
			rotZ = transform.localRotation.eulerAngles.y;
		}
		else if (rotateXYZ.Equals ("z"))
		{
			rotZ = transform.localRotation.eulerAngles.z;
		}
		rotZ = ClampAngle2(rotZ, rotZMin, rotZMax);
		if (rotateXYZ.Equals ("x"))
		{
			transform.localEulerAngles = new Vector3 (rotZ, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z);
		}
		else if (rotateXYZ.Equals ("y"))
		{
			transform.localEulerAngles = new Vector3 (transform.localRotation.eulerAngles.x, rotZ, transform.localRotation.eulerAngles.z);
		}
		else if (rotateXYZ.Equals ("z"))
		{
			transform.localEulerAngles = new Vector3 (transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, rotZ);
		}
		float rotPercent = rotZ;
		// A reading above rotZMax is treated as a wrapped negative angle: with a range of -10..80,
		// 350 becomes -10 and gives percent 0.
		if (rotPercent > rotZMax) rotPercent -= 360;
		percent = (rotPercent - rotZMin ) / rotAvr;
		if (Mathf.Approximately(percent, 100)) percent = 100;
		// A percent next to a limit counts as on it, so dragging stops when the clamp lands on or near it.
		if (transform.GetComponent<DragRigidbody> () != null && transform.GetComponent<DragRigidbody> ().stopDraggingIfPercentageHundred && percent >= 100) {
			transform.GetComponent<DragRigidbody> ().stopDragging();
		}

        // Reaching 0 with the zero flag set also makes the body kinematic, so it stops responding
        // to forces until isKinematic is cleared.
        if (transform.GetComponent<DragRigidbody>() != null && transform.GetComponent<DragRigidbody>().stopDraggingIfPercentageZero && (percent <= 0 || Mathf.Approximately(percent, 0)))
        {
            transform.GetComponent<DragRigidbody>().stopDragging();
            transform.GetComponent<Rigidbody>().isKinematic = true;
        }
            rb.angularDrag = angularDrag;
    }


	/// <summary>
	/// Example with min -10 and max 80: 100 is outside the critic region and clamps straight to 80,
	/// while 300 becomes -60, clamps to -10 and is returned as 350.
	/// </summary>
	public static float ClampAngle2 (float angle, float min, float max)
	{        
		if (angle < 90 || angle > 270){       // if angle in the critic region...
			if (angle > 180) angle -= 360;  // convert all angles to -180..+180
			if (max > 180) max -= 360;
			if (min > 180) min -= 360;
		}    
		angle = Mathf.Clamp(angle, min, max);
		if (angle < 0) angle += 360;  // if angle negative, convert to 0..360
		return angle;        
	}
		
	public void BacktoZero () 
	{
		StartCoroutine(BackToPercentageZero());
	}
	
	IEnumerator BackToPercentageZero ()
	{
		float t = 0;
		Vector3 startingRot = transform.localEulerAngles;
		while (t < 1f)
		{
			// Dividing by transitionDuration 0.1 brings t to 1 after about 0.1 seconds at
			// timeScale 1.
			t += Time.deltaTime * (Time.timeScale/transitionDuration);
			transform.localEulerAngles = Vector3.Lerp(startingRot, Vector3.zero, t); 
            if (t >= 1f)
            {
                this.transform.GetComponent<Rigidbody>().isKinematic = true;
                // While kinematic the body ignores forces; waitSecondToMassBackTo1 clears that 0.1
                // seconds later.
                StartCoroutine(waitSecondToMassBackTo1(0.1f));
            }
			yield return 0;
		}
	}

    IEnumerator waitSecondToMassBackTo1(float second)
    {
        yield return new WaitForSeconds(second);
        this.transform.GetComponent<Rigidbody>().isKinematic = false;
    }
}
