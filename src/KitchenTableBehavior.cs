/*
 * Runs the kitchen-table step in which a frame, found among this object's children, can be taken
 * once the microscope rollers are solved. Each frame, while the orbit camera is active, camera
 * systems are ready and preventFirstGo is set, it keeps the frame's collider opposite to the
 * closer point's collider. It detects the grab through GrabIt_Rigidbody, records it in shared
 * Data, plays a sound and saves. It then hides the frame and, after timed coroutines, returns the
 * camera to the first layer and closes the table. A taken state loaded from save skips straight to
 * the closed table.
 */
using UnityEngine;
using System.Collections;

public class KitchenTableBehavior : MonoBehaviour
{
	//main value
	// camera property
	public SmoothOrbitCam smoothOrbitCam;
	private bool activate;
	public GameObject CloserPoint1;
	
	public Transform specialTable;
	/// <summary>
	/// Assigned in Start from the child named "bigFrame2" and registered in Data.removeableObjects
	/// under that key.
	/// </summary>
	private Transform bigFrame2;
	
	// step counter
	private int CameraSystemReadyCounter = 0;
	/// <summary>
	/// Both counters work as one-shot latches: the guarded block runs only when a counter goes from
	/// 0 to 1.
	/// </summary>
	private int BigFrame2TakenCounter1 = 0;
	private int BigFrame2TakenCounter2 = 0;

	/// <summary>
	/// Set when the taken state is applied at start, so Update does not replay the take sequence.
	/// </summary>
	private bool _setBigFrame2Taken = false;
	
	[HideInInspector]
	public AudioSource _audio;

	
	//main function
	private void Awake ()
	{
		_audio = GetComponent<AudioSource> ();
	}

	private void Start ()
	{
		foreach (Transform child in transform) {

			switch (child.name) {

			case "bigFrame2":
				bigFrame2 = child;
				Data.removeableObjects.Add ("bigFrame2", bigFrame2);
				break;
			}
		}

		// Called after the child scan so bigFrame2 is assigned before it is used.
		setBigFrame2Taken (Data.kitchenTable_BigFrame2Taken);
	}



	private void Update ()
	{
		activate = smoothOrbitCam.isActivate ();

		// main function
		checkIf_Behavior_IsReady ();
		
		if ((activate) && (Data.CameraSystemsAreReady) && (smoothOrbitCam.preventFirstGo)) {
			
			check_CloserPoint_ColliderEnableOrNot ();
			
			// Until the frame is taken, watch for the grab; once taken, run the hide-and-close
			// sequence once.
			if ((Data.kitchenTable_BigFrame2Taken == false) && (Data.microscope_RollersSolved == true)) {
				
				detact_BigFrame2TakenOrNot ();
				
			} else if ((Data.kitchenTable_BigFrame2Taken == true) && (Data.microscope_RollersSolved == true) && (_setBigFrame2Taken == false)) {
				
				action_BigFrame2Taken ();
			}
		}
	}

	private void setBigFrame2Taken (bool BigFrame2Taken)
	{
		if (BigFrame2Taken) {

			bigFrame2.GetComponent<Collider>().enabled = bigFrame2.GetComponent<Renderer>().enabled = false;
			
			CloserPoint1.SetActive (false);
			
			specialTable.GetComponent<Animation>().Play ("specialTable_Close");

			_setBigFrame2Taken = true;
		}
	}

	//Sub functions 
	private void checkIf_Behavior_IsReady ()
	{
		if (Data.CameraSystemsAreReady) {
			if (CameraSystemReadyCounter == 0) {
				
				CameraSystemReadyCounter++;
				
				if (CameraSystemReadyCounter == 1) {
					// do nothing
				} else if (CameraSystemReadyCounter > 10) {
					CameraSystemReadyCounter = 2;
				}
			}
		}
	}


	private void check_CloserPoint_ColliderEnableOrNot ()
	{
		if ((CloserPoint1 != null) && (Data.kitchenTable_BigFrame2Taken == false)) {
			// The frame is grabbable only while the closer point's collider is off; if that
			// collider is enabled, the frame's is disabled.
			bigFrame2.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		}
	}


	private void detact_BigFrame2TakenOrNot ()
	{
		if (bigFrame2.GetComponent<GrabIt_Rigidbody>().hasBeenTaken) {
			
			if (BigFrame2TakenCounter1 == 0) {
				
				BigFrame2TakenCounter1++;
				
				if (BigFrame2TakenCounter1 == 1) {

					Data.kitchenTable_BigFrame2Taken = true;
					
					_audio.volume = 0.3f;
					_audio.PlayOneShot (Sfx.getSound ("grabItSound"));
					
					// An empty current file name saves to the default slot; otherwise the save
					// uses the current name.
					if (Data.curFileName.Equals (string.Empty)) {
						SaveFilesSecurity.Save ();
					} else if (!Data.curFileName.Equals (string.Empty)) {
						SaveFilesSecurity.Save (Data.curFileName);
					}
					
				} else if (BigFrame2TakenCounter1 > 10) {
					BigFrame2TakenCounter1 = 2;
				}
			}
		}
	}


	private void action_BigFrame2Taken ()
	{
		if ((Data.kitchenTable_BigFrame2Taken == true) && (BigFrame2TakenCounter2 == 0)) {
			
			BigFrame2TakenCounter2++;
			
			if (BigFrame2TakenCounter2 == 1) {

				bigFrame2.GetComponent<Collider>().enabled = bigFrame2.GetComponent<Renderer>().enabled = false;
				
				CloserPoint1.SetActive (false);
				
				// The camera goes back after 3 seconds and the table closes 1 second later, about
				// 4 seconds after the grab.
				StartCoroutine (waitSecondToMoveToFirstLayer (3));

			} else if (BigFrame2TakenCounter2 > 10) {
				BigFrame2TakenCounter2 = 2;
			}
		}
	}


	IEnumerator waitSecondToMoveToFirstLayer (float second)
	{
		// The check runs when the coroutine starts, so if the camera is inactive then, neither the
		// camera move nor the table close happens.
		if (activate) {
			yield return new WaitForSeconds (second);
			
			smoothOrbitCam.backToFirstLayer ();
			
			StartCoroutine (waitSecondToCloseSpecialTable (1));
		}
	}


	IEnumerator waitSecondToCloseSpecialTable (float second)
	{
		if (activate) {
			yield return new WaitForSeconds (second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot (Sfx.getSound ("stoneSlide"));
			
			specialTable.GetComponent<Animation>().Play ("specialTable_Close");
		}
	}
}
