/*
 * Holds the camera and chapter card logic for the third cargo drone segment. Once
 * Data.CameraSystemsAreReady is seen, it shows the chapter card after 0.5 seconds, hides and
 * destroys it 3 seconds later, and copies showingChapter into Data every frame.
 * OnChangeCameraFinish hands the view from the swiper camera to the finish camera, and
 * OnChangeScene activates the black fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CargoDrone2Behavior : MonoBehaviour {

    public GameObject swiperCameraForParent;
    public GameObject levelManager;

    public GameObject chapter;

    public Camera swiperCam;
    public Camera observeCamera_beginning;
    public Camera observeCamera_further;
    public Camera observeCamera_finish;

    private bool hasDone1 = false;
    private bool hasDone2 = false;

    /// <summary>
    /// Latch so the chapter card coroutine starts only once.
    /// </summary>
    private int CameraSystemReadyCounter = 0;

    public bool showingChapter = false;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        checkIf_Behavior_IsReady();

        Data.showingChapter = showingChapter;

    }

    void OnChangeCameraBeginning() {

        if (levelManager.GetComponent<MovementScript2>().animationMode == CameraPathAnimator.animationModes.forward)
        {

            if (hasDone1 == false)
            {

            }

        }

    }

    void OnChangeSwiper1() {

        if (levelManager.GetComponent<MovementScript2>().animationMode == CameraPathAnimator.animationModes.forward)
        {

            if (hasDone1 == false)
            {

            }

        }

    }

    void OnChangeCameraFurther() {

        if (levelManager.GetComponent<MovementScript2>().animationMode == CameraPathAnimator.animationModes.forward)
        {

            if (hasDone2 == false)
            {

            }

        }

    }

    void OnChangeSwiper2() {

        if (levelManager.GetComponent<MovementScript2>().animationMode == CameraPathAnimator.animationModes.forward)
        {

            if (hasDone2 == false)
            {

            }

        }

    }

    void OnChangeCameraFinish() {

        // Only the swiper camera is disabled here; the beginning and further cameras keep whatever
        // state they had.
        swiperCam.enabled = false;
        observeCamera_finish.enabled = true;

    }

    void OnChangeScene() {

        Data.screenFadeInBlack.gameObject.SetActive(true);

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

    IEnumerator waitSecondToShowChapter(float second)
    {
        yield return new WaitForSeconds(second);

        showingChapter = true;
        chapter.SetActive(true);
        StartCoroutine(waitSecondToHideChapter(3.0f));
    }

    /// <summary>
    /// Destroying the card after hiding it means this object cannot show it again.
    /// </summary>
    IEnumerator waitSecondToHideChapter(float second)
    {
        yield return new WaitForSeconds(second);
        showingChapter = false;
        chapter.SetActive(false);
        Destroy(chapter);
    }
}
