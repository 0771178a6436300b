/*
 * Switches among the swiper camera and four observation cameras for a cargo drone scene, and shows
 * a one-time chapter card. The at-drone view plays its own animation before the beginning view
 * takes over, and OnChangeSwiper then returns control to the swiper camera. The chapter appears
 * half a second after Data reports the camera systems ready, stays up for three seconds and is
 * then destroyed, while Update mirrors showingChapter into Data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CargoDrone4Behavior : MonoBehaviour
{
	public GameObject swiperCameraForParent;
	public GameObject chapter;
	public Camera swiperCam;//INSIDE The PARENT named "Swiper_Camera"
	public Camera observeCamera_atDrone;
	public Camera observeCamera_beginning;
	public Camera observeCamera_atSecondF;
	public Camera observeCamera_finish;

	private int CameraSystemReadyCounter;//count the missing of camera system ready, to know when destroy this chapter.
	public bool showingChapter;

	void Start(){
	}

	void Update(){

		checkIf_Behavior_IsReady ();
		Data.showingChapter = showingChapter;

	}

	void OnChangeCameraAtDrone() {

		swiperCam.enabled = false;
		// The speed is set on the clip state before Play, so the fly-in runs at 1.8 times its
		// authored pace; for example, a 3.6 second clip finishes in 2 seconds.
		observeCamera_atDrone.GetComponent<Animation> ()["observeCamera_atDrone"].speed = 1.8f;
		observeCamera_atDrone.GetComponent<Animation> ().Play("observeCamera_atDrone");
		observeCamera_atDrone.enabled = true;

	}

	void OnChangeCameraBeginning() {

		observeCamera_atDrone.enabled = false;
		observeCamera_beginning.enabled = true;

	}


	void OnChangeSwiper() {
		
		observeCamera_beginning.enabled = false;
		swiperCam.enabled = true;

	}

	void OnChangeCameraSecondF() {
		swiperCam.enabled = false;
		observeCamera_atSecondF.enabled = true;
	}

	void OnChangeSwiper2() {
		swiperCam.enabled = true;
		observeCamera_atSecondF.enabled = false;
	}

	void OnChangeCameraFinish(){
		swiperCam.enabled = false;
		observeCamera_finish.enabled = true;

	}

	void OnChangeScene(){
		Data.screenFadeInBlack.gameObject.SetActive(true);

	}


	private void checkIf_Behavior_IsReady(){

		// The counter only moves from 0 to 1 here, so the chapter coroutine starts on the first
		// ready frame and never again.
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
		Object.Destroy (chapter);
	}
}
