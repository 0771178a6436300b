/*
 * Switches between the swiper camera and several observe cameras for the second cargo drone
 * segment, and shows a chapter card once the camera systems are ready. The further-camera handlers
 * read MovementScript.animationMode on levelManager. A forward pass hands the view to the observe
 * camera and back, and a reverse pass does the opposite. OnChangeScene only activates the black
 * screen fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CargoDrone1Behavior : MonoBehaviour {

    public GameObject swiperCameraForParent;
    public GameObject levelManager;

    public GameObject chapter;

    public Camera swiperCam;
    public Camera observeCamera_beginning;
    public Camera observeCamera_further;
    public Camera observeCamera_finish;

    private int CameraSystemReadyCounter = 0;

    public bool showingChapter = false;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        checkIf_Behavior_IsReady();

        // Written every frame so Data.showingChapter follows the chapter card coroutines.
        Data.showingChapter = showingChapter;

    }

    void OnChangeCameraBeginning() {

        swiperCam.enabled = false;
        observeCamera_beginning.enabled = true;

    }

    void OnChangeSwiper1() {

        observeCamera_beginning.enabled = false;

        swiperCam.enabled = true;

    }

    void OnChangeCameraFurther() {

        // Going forward, this point leaves the swiper for the further camera. In reverse, the same
        // point returns to the swiper, undoing what OnChangeSwiper2 did on the way in. Any other
        // mode leaves both cameras unchanged.
        if (levelManager.GetComponent<MovementScript>().animationMode == CameraPathAnimator.animationModes.forward)
        {

            swiperCam.enabled = false;
            observeCamera_further.enabled = true;

        }
        else if (levelManager.GetComponent<MovementScript>().animationMode == CameraPathAnimator.animationModes.reverse)
        {

            observeCamera_further.enabled = false;
            swiperCam.enabled = true;

        }

    }

    void OnChangeSwiper2() {

        // Mirror of OnChangeCameraFurther: going forward it returns to the swiper, and in reverse
        // it enters the further camera.
        if (levelManager.GetComponent<MovementScript>().animationMode == CameraPathAnimator.animationModes.forward)
        {

            observeCamera_further.enabled = false;
            swiperCam.enabled = true;

        }
        else if (levelManager.GetComponent<MovementScript>().animationMode == CameraPathAnimator.animationModes.reverse)
        {

            swiperCam.enabled = false;
            observeCamera_further.enabled = true;

        }

    }

    void OnChangeScene() {

        Data.screenFadeInBlack.gameObject.SetActive(true);

    }

    void OnChangeCameraFinish() {

        swiperCam.enabled = false;
        observeCamera_finish.enabled = true;

    }

    private void checkIf_Behavior_IsReady()
    {

        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;

            if (CameraSystemReadyCounter == 1)
            {
                StartCoroutine(waitSecondToShowChapter(0.5f));
            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }

        }

    }

    /// <summary>
    /// Shows the card 0.5 seconds after the cameras are ready; the follow-up coroutine hides it 3
    /// seconds later and destroys it.
    /// </summary>
    IEnumerator waitSecondToShowChapter(float second)
    {
        yield return new WaitForSeconds(second);

        showingChapter = true;
        chapter.SetActive(true);
        StartCoroutine(waitSecondToHideChapter(3.0f));
    }

    IEnumerator waitSecondToHideChapter(float second)
    {
        yield return new WaitForSeconds(second);
        showingChapter = false;
        chapter.SetActive(false);
        Destroy(chapter);
    }

}
