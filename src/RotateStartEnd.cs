/*
 * Clamps the local z rotation to a range around the starting angle, from setRotZMin below it to
 * setRotZMax above it, and reports the position in that range as percent each frame.
 */
using UnityEngine;

public class RotateStartEnd : MonoBehaviour
{
	public float setRotZMin = 1;
	public float setRotZMax = 1;
	
	private float rotX;
	private float rotY;
	private float rotZ;
	public float rotZMin;
	public float rotZMax;
	private float rotAvr;
	public float percent;
	private Quaternion tempQuaternion;
	
	void Start ()
	{
		rotZ = transform.localRotation.eulerAngles.z;
		rotZMin = rotZ - setRotZMin;
		rotZMax = rotZ + setRotZMax;
		rotAvr = (rotZMax - rotZMin) / 100;
	}

	void Update()
	{
		rotZ = transform.localRotation.eulerAngles.z;
		tempQuaternion = transform.localRotation;
		rotX = tempQuaternion.eulerAngles.x;
		rotY = tempQuaternion.eulerAngles.y;
		rotZ = (rotZMin + rotZMax) / 2 + Mathf.DeltaAngle ((rotZMin + rotZMax) / 2, tempQuaternion.eulerAngles.z);
		// Angle is taken relative to the middle of the range, so a range crossing 0 or 360 degrees works.
		rotZ = Mathf.Clamp(rotZ, rotZMin, rotZMax);
		tempQuaternion.eulerAngles = new Vector3 (rotX, rotY, rotZ);
		transform.localRotation = tempQuaternion;
		// Example: a start of 0 with both limits 1 gives a range of -1..1 and rotAvr 0.02, so a
		// reading of 359 maps to -1 and percent 0.
		percent = (rotZ - rotZMin ) / rotAvr;
	}
}
