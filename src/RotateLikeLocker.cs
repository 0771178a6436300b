/*
 * Makes a dragged rigidbody act like a combination-lock dial with evenly spaced stops. Start
 * divides 360 degrees into angles stops, gives each a window of plus or minus range degrees, and
 * maps values 1..angles to the stop angles. While DragRigidbody is not pressing, Update reads the
 * chosen local axis: inside a window it raises angular drag and updates curValue, and in a gap or
 * while pressing it sets drag to zero. setValue turns the object to a value's angle.
 */
using UnityEngine;
using System.Collections;

public class RotateLikeLocker : MonoBehaviour 
{
	private Rigidbody rb;
	
	private float rotZ;
	private float curAngle;
	public string rotateXYZ;
	private float top;
	private float lowLimit;
	private float upLimit;
	private Hashtable value = new Hashtable();
	private DragRigidbody dragRigidbodyScript;
	
	public int curValue = 1;
	public float angularDrag = 1000;
	public int angles = 6;
	public int range = 3;
	private ArrayList LowBound = new ArrayList();
	private ArrayList UpperBound = new ArrayList();
	private ArrayList tops = new ArrayList();
	
	void Start ()
	{
		value.Clear();
		dragRigidbodyScript = GetComponent<DragRigidbody> ();
		rb = GetComponent<Rigidbody>();
		// 360 / angles is integer division, so angles 7 gives stops 51 degrees apart.
		top = 360 / angles;
		for (int i = 0; i < angles; i++)
		{
			// Stop 0's lower bound is stored wrapped as 360 - range, for example 357 with range 3,
			// so its window covers the 0/360 seam.
			if (i == 0 )
				{ tops.Add (top * 0.0f ); UpperBound.Add (top * 0.0f + range); LowBound.Add (360.0f + (top * i - range)); }
			else if (i < angles)
			{ tops.Add (top * i); UpperBound.Add (top * i + range); LowBound.Add (top * i - range); }
			// Keys start at 1: value 1 is angle 0, value 2 is one step, and so on.
			value.Add(i + 1, top * i);
			
		}
	}

	void Update()
	{
		if (dragRigidbodyScript.pressing) {
			notHeavy ();
		} else {
			switch (rotateXYZ)
			{
			case "x":
				rotZ = transform.localRotation.eulerAngles.x;
				break;
			case "y":
				rotZ = transform.localRotation.eulerAngles.y;
				break;
			case "z":
				rotZ = transform.localRotation.eulerAngles.z;
				break;
			}
			// Angles just below 360 belong to the zero stop's window, which is checked from -range.
			if (rotZ >= (float)LowBound[0])
				rotZ -= 360.0f;
			// With angles 6 and range 3, a reading of 62 falls in stop 1's window [57, 63) and
			// calls heavy, while 70 falls in the gap [63, 117) and calls notHeavy.
			for (int i = 0; i < angles; i++)
			{
				if (i == 0)
				{
					if (rotZ >= (float)LowBound[0] - 360.0f && rotZ < (float)UpperBound[0])
					{
						heavy (rotZ);
						break;
					}
					else if (rotZ >= (float)UpperBound[0] && rotZ < (float)LowBound[1])
					{
						notHeavy ();
						break;
					}
				}
				else if (i > 0 && i < angles - 1)
				{
					if (rotZ >= (float)LowBound[i] && rotZ < (float)UpperBound[i])
					{
						heavy (rotZ);
						break;
					}
					else if (rotZ >= (float)UpperBound[i] && rotZ < (float)LowBound[i+1])
					{
						notHeavy ();
						break;
					}
				}
				else if (i == angles - 1)
				{
					if (rotZ >= (float)LowBound[i] && rotZ < (float)UpperBound[i])
					{
						heavy (rotZ);
						break;
					}
					else if (rotZ >= (float)UpperBound[i] && rotZ < (float)LowBound[0])
					{
						notHeavy ();
						break;
					}
				}
			}
		}
	}
	
	void heavy (float angle)
	{
		rb.angularDrag = angularDrag;
		
		for (int i = 0; i < angles; i++)
		{
			lowLimit = (float)tops[i] - range;
			upLimit = (float)tops[i] + range;
			if (angle > lowLimit && angle < upLimit)
			{
				curAngle = (float)tops[i];
				rotZ = curAngle;
				// Exact float equality matches here because tops and value both store the same
				// product top * i.
				foreach(DictionaryEntry each in value)
				{
					if(curAngle == (float)each.Value)
					{
						curValue = (int)each.Key;
						return;
					}
				}
				break;
			}
			
		}
	}
	
	void notHeavy ()
	{
		rb.angularDrag = 0;
	}
	
	public void setValue (string transformName, int num)
	{
		// Only the object with the matching name responds, and it turns only on y or z; any other
		// rotateXYZ leaves the rotation unchanged.
		if (transformName.Equals (transform.name)) {
			foreach (DictionaryEntry each in value) {
				if ((int)each.Key == num) {
					if (rotateXYZ.Equals ("y")) {
						transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, (float)each.Value, transform.localRotation.eulerAngles.z);
					} else if (rotateXYZ.Equals ("z")) {
						transform.localRotation = Quaternion.Euler (transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, (float)each.Value);
					}
				}
			}
		}
	}
	
	public int getValueCount ()
	{
		return value.Count;
	}
}
