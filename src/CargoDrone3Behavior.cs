/*
 * Drives the camera hand-offs and a one-time chapter card for a cargo drone scene. Each OnChange
 * method swaps which camera renders by disabling one camera and enabling another, so
 * OnChangeCameraBeginning moves the view off the swiper camera and OnChangeSwiper brings it back.
 * Update polls the shared Data flags every frame. Once the camera systems report ready, a
 * coroutine chain shows the chapter object after half a second, hides it three seconds later and
 * destroys it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CargoDrone3Behavior : MonoBehaviour
{
	public GameObject swiperCameraForParent;
	public GameObject levelManager;
	public GameObject chapter;
	public Camera swiperCam;//INSIDE The PARENT named "Swiper_Camera"
	public Camera observeCamera_beginning;
	public Camera observeCamera_further;//Ani based camera
	public Camera observeCamera_kitchen;
	public Camera observeCamera_room;
	public Camera observeCamera_finish;

	private bool hasDone1;
	private bool hasDone2;
	private bool hasDone3;

	/// <summary>
	/// Latch that stays zero until the camera systems are first seen ready; once set, the ready
	/// check stops firing, so the chapter is shown only once.
	/// </summary>
	private int CameraSystemReadyCounter;//count the missing of camera system ready, to know when destroy this chapter.
	public bool showingChapter;

	void Start(){
	}

	void Update(){

		checkIf_Behavior_IsReady ();
		// Copied every frame so that other code reading Data knows whether the chapter card is on
		// screen.
		Data.showingChapter = showingChapter;

	}

	void OnChangeCameraBeginning() {
		
		swiperCam.enabled = false;
		observeCamera_beginning.enabled = true;
	}

	void OnChangeSwiper() {
		
		observeCamera_beginning.enabled = false;
		swiperCam.enabled = true;

	}

	void OnChangeCameraFurther() {
		if ((int)levelManager.GetComponent<MovementScript3>().animationMode == 0 && this.hasDone1 == false) {
			
		}
	}

	void OnChangeSwiper2() {
		if ((int)levelManager.GetComponent<MovementScript3>().animationMode == 0 && this.hasDone1 == false) {
			
		}
	}

	void OnChangeCameraKitchen() {
		if ((int)levelManager.GetComponent<MovementScript3>().animationMode == 0 && this.hasDone2 == false) {
			
		}
	}

	void OnChangeSwiper3() {
		if ((int)levelManager.GetComponent<MovementScript3>().animationMode == 0 && this.hasDone2 == false) {
			
		}
	}

	void OnChangeCameraRoom() {
		if ((int)levelManager.GetComponent<MovementScript3>().animationMode == 0 && this.hasDone3 == false) {
			
		}
	}

	void OnChangeSwiper4() {
		if ((int)levelManager.GetComponent<MovementScript3>().animationMode == 0 && this.hasDone3 == false) {
			
		}
	}

	void OnChangeCameraFinish() {
		swiperCam.enabled = false;
		observeCamera_finish.enabled = true;

	}

	void OnChangeScene() {
		Data.screenFadeInBlack.gameObject.SetActive(true);

	}

	private void checkIf_Behavior_IsReady(){

		// On the first ready frame the counter goes from 0 to 1, which starts the show coroutine;
		// on later frames the counter is no longer zero, so nothing else runs.
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter += 1;
			if (CameraSystemReadyCounter == 1) {
				StartCoroutine (waitSecondToShowChapter (0.5f));//make show chapter effect
				
			} else if (CameraSystemReadyCounter > 10){
				CameraSystemReadyCounter = 2;
			}
		}
	}

	IEnumerator waitSecondToShowChapter(float second){
		yield return new WaitForSeconds (second);
		showingChapter = true;
		chapter.SetActive (true);
		StartCoroutine (waitSecondToHideChapter (3));
	}

	IEnumerator waitSecondToHideChapter(float second){
		yield return new WaitForSeconds (second);
		showingChapter = false;
		chapter.SetActive (false);
		// Destroying the chapter means the card exists for this single showing only, so the latch
		// above must keep the show step from being started again.
		Object.Destroy (chapter);
	}

}
