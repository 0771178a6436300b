using UnityEngine;
using System.Collections;
public class SmoothOrbitViewchanger2 : MonoBehaviour {
	
	//values from CameraPanzoomDragorbitsphericalclamping.cs
	public float xMin;
    public float xMax;
    public float yMin;
    public float yMax;
	
	//vector values to control transitioning to and from other views
	[HideInInspector]
	public Vector3 Position;
	[HideInInspector]
	public Vector3 Rotation;
	[HideInInspector]
	public Quaternion RotaQuat;
	public float Distance;
	[HideInInspector]
	public Vector2 PanValues;
	
	private bool moving = false;
	
	//control speed
	[HideInInspector]
	public float backSpeed;
	public float transitionDuration= 0.8f;
	public float speed = 1f;
	
	//GettingCameraScript
	public SmoothOrbitCam smoothOrbitCam;
	
	//distance
	public float originalDistance;
	
	//to check if the object has been moved to other camera
	public bool backToOtherView = false;
	int counter = 0;
	int count = 0;
	public bool changed = false;
	
	void Start () {
		originalDistance = smoothOrbitCam.distance;
		
		Position = transform.localPosition;
		RotaQuat.eulerAngles = Rotation = transform.rotation.eulerAngles;
		
		// Speed is scaled down tenfold and the return speed is 13 times that, so a speed of 1
		// gives 0.1 and a backSpeed of 1.3.
		speed = speed/10;
		backSpeed = speed *13;
	}
	
	int counterA=0;
	void Update () {
		if(Data.CameraSystemsAreReady && counterA == 0) 
		{
			counterA++;
			if(counterA == 1) 
			{
				if(!name.Equals("OtherView1"))
				{
				    counter=1;
				}
			}else if(counterA > 10)
			counterA = 2;
		}
		//transitioning between camera systems
		if(moving) //set Position 
		{
			// Reapplied every frame of the 0.15 s window so the orbit camera holds the stored
			// pose.
			smoothOrbitCam.rotation = RotaQuat;
			smoothOrbitCam.distance = Distance;
			smoothOrbitCam.targetPanCam.transform.localPosition = new Vector3(PanValues.x, PanValues.y, 0);
		}//if backToOtherView = true then application started and dynamic view changed
		
		//control scripts acivation
		if(backToOtherView) 
			{
				count++;
				// Counter advances only on the first frame backToOtherView is true. Count is reset
				// when it turns false, and wraps to 2, never 1.
				if(count==1) 
				{
				   counter ++;
				   // OtherView1 starts at 0, so its first return does not count as a change. Other
				   // views start at 1 once systems are ready, so their first return does.
				   if(counter != 0 && counter != 1) 
				   {
					   changed = true;
				   }
				}else if(count>10)
				count=2;
			
			}else if(!backToOtherView)
			{
				count=0;
				changed = false;
			}
	}
	
	//for resetting positions
	public void  resetTransformLocal(Transform transform){
			transform.localRotation = Quaternion.identity;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
	}
	
	
	//for triggers - and non-symetrical - to return back to other Views then temporarily tranist then return to  dynamic 
	//from viewer to targetV2 - then to targetV1 -> to return to targetV3 -> targetV4-> -2 - -3 -4 viewpanrelocate
	//not symetrical
	public void MoveToOtherView(){
		//obtain last rotation
		smoothOrbitCam.originalRotation = smoothOrbitCam.transform.rotation;
		smoothOrbitCam.limitToXAxis = false;
		smoothOrbitCam.limitToYAxis = false;
		StartCoroutine(TriggerViewChange());
	}
	
	public void RememberDynaViewRot(){
			Position = transform.localPosition;
			RotaQuat.eulerAngles = Rotation = transform.rotation.eulerAngles;
	}
	
	public IEnumerator TriggerViewChange(){
		smoothOrbitCam.ResetValues();
		moving = true;
		Data.transiting = true;
		
		smoothOrbitCam.useable = false;
		yield return new WaitForSeconds(.15f);

		moving = false;
		Data.transiting = false;
		
		smoothOrbitCam.useable = true;
		//maintain paniing scrollenv position
		smoothOrbitCam.tempPanPosition = PanValues;
		// Pan is stored first so the reset keeps it. The limits are set after the reset.
		smoothOrbitCam.ResetValues();
		smoothOrbitCam.xMinLimit = xMin;
		smoothOrbitCam.xMaxLimit = xMax;
		smoothOrbitCam.yMinLimit = yMin;
		smoothOrbitCam.yMaxLimit = yMax;
		
		//return back
		backToOtherView = true;
	}
	
	public IEnumerator Transition()
	{
		float t=0f;
		Vector3 startingPos = smoothOrbitCam.targetObject.transform.position;
		while(t<=1.0f)
		{
			Data.transiting = true;
			t += Time.deltaTime * (Time.timeScale/transitionDuration);
			// Vector3.Lerp clamps t, so the final step lands on this view's position.
			smoothOrbitCam.targetObject.transform.position = Vector3.Lerp(startingPos,transform.position,t);
			yield return 0;
		}
		Data.transiting = false;
	}
	public void setBackToOtherViewsFalse(){
			backToOtherView = false;
	}
}
