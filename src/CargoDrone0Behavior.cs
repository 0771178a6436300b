/*
 * Controls cameras and the toolbar for the first cargo drone sequence. Once
 * Data.CameraSystemsAreReady is seen, a chapter card appears after 0.5 seconds and is hidden and
 * destroyed 3 seconds later; showingChapter is copied to Data every frame. CameraJumpBehavior
 * calls OnChangeObserveCamera_CargoDrone1 at the end of its transition. One second later the drone
 * observe camera plays its animation, and six seconds after that the toolbar appears and the
 * swiper camera takes over. On a replay, Start shows the toolbar at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CargoDrone0Behavior : MonoBehaviour
{

    public GameObject swiperCameraForParent;

    public GameObject chapter;

    public Camera swiperCam;
    public Camera observeCamera_drone1;
    public Camera observeCamera_finish;

    public GameObject ToolBar;

    public GameObject frame1;
    public GameObject frame1A;

    public GameObject frame2;
    public GameObject frame2A;

    public GameObject frame3;
    public GameObject frame3A;

    public GameObject frame4;
    public GameObject frame4A;

    public GameObject frame5;
    public GameObject frame5A;

    private int CameraSystemReadyCounter = 0;
    private int transitionCounter;

    /// <summary>
    /// Static, so every instance shares the last source cached in Start.
    /// </summary>
    private static AudioSource _audio;

    public bool showingChapter = false;

	// Use this for initialization
	void Start ()
    {
        // A replay skips the intro, so the toolbar and all ten frame images are shown immediately
        // instead of waiting for waitSecondToChangeSwiperCam.
        if (Data.ModernKidsRoomAnimationFinished)
        {
            Image ToolBarRenderer = ToolBar.GetComponent<Image>();
            bool ToolBarActive = true;

            ToolBarRenderer.enabled = ToolBarActive;

            frame5A.GetComponent<Image>().enabled = ToolBarActive;
            frame5.GetComponent<Image>().enabled = ToolBarActive;

            frame4A.GetComponent<Image>().enabled = ToolBarActive;
            frame4.GetComponent<Image>().enabled = ToolBarActive;

            frame3A.GetComponent<Image>().enabled = ToolBarActive;
            frame3.GetComponent<Image>().enabled = ToolBarActive;

            frame2A.GetComponent<Image>().enabled = ToolBarActive;
            frame2.GetComponent<Image>().enabled = ToolBarActive;

            frame1A.GetComponent<Image>().enabled = ToolBarActive;
            frame1.GetComponent<Image>().enabled = ToolBarActive;
        }

        _audio = transform.GetComponent<AudioSource>();

    }
	
	// Update is called once per frame
	void Update () {


        checkIf_Behavior_IsReady();

        // Written every frame so Data.showingChapter stays in step with the chapter card
        // coroutines.
        Data.showingChapter = showingChapter;

    }

    void OnChangeCamera1() {

        swiperCam.enabled = false;
        observeCamera_finish.enabled = true;

    }

    void OnChangeScene() {

        Data.screenFadeInBlack.gameObject.SetActive(true);

    }

    public void OnChangeObserveCamera_CargoDrone1() {

        StartCoroutine(waitSecondToChangeObserveCam1(1.0f));

    }

    IEnumerator waitSecondToChangeObserveCam1(float second) {

        yield return new WaitForSeconds(second);

        swiperCam.enabled = false;
        observeCamera_drone1.enabled = true;

        // The clip runs at a fifth of normal speed, so it lasts five times its authored length.
        observeCamera_drone1.GetComponent<Animation>()["observeCamera_cargoDrone1_playAnim"].speed = 0.2f;
        observeCamera_drone1.GetComponent<Animation>().Play("observeCamera_cargoDrone1_playAnim");

        // The total delay from the call until the swiper camera returns is 1 + 6 = 7 seconds.
        StartCoroutine(waitSecondToChangeSwiperCam(6.0f));

    }

    IEnumerator waitSecondToChangeSwiperCam(float second) {

        yield return new WaitForSeconds(second);

        Image ToolBarRenderer = ToolBar.GetComponent<Image>();
        bool ToolBarActive = true;

        ToolBarRenderer.enabled = ToolBarActive;

        frame5A.GetComponent<Image>().enabled = ToolBarActive;
        frame5.GetComponent<Image>().enabled = ToolBarActive;

        frame4A.GetComponent<Image>().enabled = ToolBarActive;
        frame4.GetComponent<Image>().enabled = ToolBarActive;

        frame3A.GetComponent<Image>().enabled = ToolBarActive;
        frame3.GetComponent<Image>().enabled = ToolBarActive;

        frame2A.GetComponent<Image>().enabled = ToolBarActive;
        frame2.GetComponent<Image>().enabled = ToolBarActive;

        frame1A.GetComponent<Image>().enabled = ToolBarActive;
        frame1.GetComponent<Image>().enabled = ToolBarActive;

        swiperCam.enabled = true;
        // Swiper rotation is switched on in the same step that the swiper camera returns.
        swiperCameraForParent.GetComponent<NewSwiperRotation5>().activate = true;

        observeCamera_drone1.enabled = false;

    }

    private void checkIf_Behavior_IsReady() {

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
    /// The card is destroyed after it is hidden, so this pair of coroutines can show it only once.
    /// </summary>
    IEnumerator waitSecondToShowChapter(float second) {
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
