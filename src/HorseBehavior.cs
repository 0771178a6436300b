/*
 * Runs a staged puzzle on a horse object while its orbit camera is active. The stages unlock in
 * order: a handle is turned to full, then the tail is turned to full, then the roller is set to
 * 10, then the scroll is picked up. Each stage has a detect method and an action method. The
 * detect method watches a dragged part, sets a flag in the shared Data store and saves. The action
 * method plays the stage's sound and animation and enables the next part's collider. Start
 * restores finished stages from Data for a loaded save. Leaving starts when outOfTheRoom sets
 * enableCount to 0; once the leave view ends, this object deactivates and hands the camera to the
 * magic table.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HorseBehavior : MonoBehaviour
{
    /// <summary>
    /// Legacy Animation component; the set and action methods play its tail, leg door and front
    /// clips by name.
    /// </summary>
    Animation anim;

    /// <summary>
    /// Copied from the orbit camera every frame; the front-open coroutine reads it once, when it
    /// starts.
    /// </summary>
    bool activate;

    /// <summary>
    /// True from the move to the leave view until the hand-off; while true, Update counts frames in
    /// which that view reports it has ended.
    /// </summary>
    bool leaving;

    /// <summary>
    /// Hidden at Start and shown only between the roller being solved and the scroll being taken.
    /// While its collider is enabled, the scroll's collider is kept disabled.
    /// </summary>
    public GameObject CloserPoint2;

    Transform generalHandler;
    Transform roller;
    Transform tail;

    Transform horse_front;

    Transform scroll;

    /// <summary>
    /// These flags record that Start already restored a stage from the save, so Update does not
    /// replay that stage's action a second time.
    /// </summary>
    bool _setSliderSolved;
    bool _setTailSolved;
    bool _setRollerSolved;
    bool _setGoldenPhonoTaken;

    /// <summary>
    /// Each counter below acts as a one-shot latch. A block runs only when its counter is 0, bumps
    /// it to 1 and does its work. It does not fire again until something sets the counter back to
    /// 0.
    /// </summary>
    int CameraSystemReadyCounter;

    int sliderCounter1;
    int sliderCounter2;

    int rollerCounter1;
    int rollerCounter2;

    int goldenPhonoCounter1;
    int goldenPhonoCounter2;

    int tailCounter1;
    int tailCounter2;

    [HideInInspector]
    public int activateCount;

    public SmoothOrbitCam smoothOrbitCam;

    public GameObject near_OtherView;
    public GameObject leave_OtherView;

    int leavingCounter;

    /// <summary>
    /// Starts at 2 so the hand-off block stays idle; it is armed only when set to 0 after the leave
    /// view ends.
    /// </summary>
    [HideInInspector]
    public int hasLeftCount = 2;
    /// <summary>
    /// Starts at 2 so the leave step stays idle until outOfTheRoom sets it to 0.
    /// </summary>
    [HideInInspector]
    public int enableCount = 2;

    [HideInInspector]
    public AudioSource _audio;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();

        anim = GetComponent<Animation>();

        // Searches direct children only; scroll is looked up one level deeper, under horse_front.
        // The roller, tail and scroll colliders start disabled so they can't be used before their
        // stage.
        foreach (Transform item in transform)
        {
            switch (item.name)
            {
                case "generalHandler":

                    generalHandler = item;

                    break;
                case "roller":

                    roller = item;

                    roller.GetComponent<Collider>().enabled = false;

                    break;
                case "tail":

                    tail = item;

                    tail.GetComponent<Collider>().enabled = false;

                    break;
                case "horse_front":

                    horse_front = item;

                    foreach (Transform subItem in horse_front)
                    {
                        if (subItem.name.Equals("scroll"))
                        {
                            scroll = subItem;

                            scroll.GetComponent<Collider>().enabled = false;
                        }
                    }

                    break;
            }
        }
    }

    void Start()
    {
        #region 準備移除其自身的物件
        // Start runs after Awake, so scroll has already been found when it is registered here
        // under its name.
        Data.removeableObjects.Add(scroll.transform.name, scroll);
        #endregion

        CloserPoint2.SetActive(false);

        #region 檢查已經解開或是沒解開的設定
        // Replays saved progress in stage order, and each call acts only if its flag is true. A
        // later stage therefore overrides the collider changes of an earlier one: for example, a
        // solved tail disables the tail collider that a solved slider just enabled.
        setSliderSolved(Data.horse_sliderSolved);
        setTailSolved(Data.horse_tailSolved);
        setRollerSolved(Data.horse_rollerSolved);
        setScrollTaken(Data.horse_scrollTaken);
        #endregion
    }

    //==================================================================================================================

    void Update()
    {
        activate = smoothOrbitCam.isActivate();

        // Runs even while inactive. On the first frame the camera systems are ready, this object
        // deactivates itself, which stops Update until something reactivates it.
        checkIf_Horse_IsReady();

        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            // Runs every active frame, so the scroll's collider follows CloserPoint2's collider
            // without delay.
            check_CloserPoint_ColliderEnableOrNot();

            activateCount++;

            if (activateCount == 1)
            {
                smoothOrbitCam.moveToCloserPoint(near_OtherView);

                smoothOrbitCam.cameraSystemState = Data.CameraSystemState.firstLayer;

                smoothOrbitCam.distanceMax = 70f;
            }
            else if (activateCount > 10)
            {
                activateCount = 2;
            }

            // enableCount is 0 only after outOfTheRoom. The move to the leave view waits until no
            // transition is running, and the increment stops it from repeating.
            if (!Data.transiting && enableCount == 0)
            {
                enableCount++;

                if (enableCount == 1)
                {
                    //離開此地
                    smoothOrbitCam.moveToCloserPoint(leave_OtherView);

                    leaving = true;
                }
                else if (enableCount > 10)
                {
                    enableCount = 2;
                }
            }

            if (leaving)
            {
                // The hand-off is armed on the second frame in which the leave view reports its
                // end, not on the first.
                if (leave_OtherView.GetComponent<SmoothOrbitViewchanger>().isEnd)
                {
                    leavingCounter++;

                    if (leavingCounter == 2)
                    {
                        hasLeftCount = 0;
                    }
                }
            }

            // Hand-off back to the magic table, run once, after any transition has finished.
            if (!Data.transiting && hasLeftCount == 0)
            {
                hasLeftCount++;

                if (hasLeftCount == 1)
                {
                    // Clearing these lets a later outOfTheRoom run the whole leave sequence again.
                    leaving = false;

                    leavingCounter = 0;

                    Data.screenFadeInWhite.gameObject.SetActive(true);

                    Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);

                    smoothOrbitCam.setCamera_AudioEnable(false);

                    smoothOrbitCam.setActivate(false);

                    // Deactivating this object stops its later Updates, but the rest of this block
                    // still runs in the current frame.
                    gameObject.SetActive(false);

                    // FindObjectOfType finds only active objects, so an active MagicTableBehavior
                    // must exist at this point.
                    MagicTableBehavior magicTableBehavior = FindObjectOfType<MagicTableBehavior>();

                    magicTableBehavior.smoothOrbitCam.setCamera_AudioEnable(true);

                    magicTableBehavior.smoothOrbitCam.setActivate(true);

                    magicTableBehavior.smoothOrbitCam.backToFirstLayer();
                }
                else if (hasLeftCount > 10)
                {
                    hasLeftCount = 2;
                }
            }

            #region 檢測是否已經解開了某部分
            // Each stage is gated on the previous stage's flag. While the stage is unsolved, its
            // detect method watches the part; once it is solved, its action runs unless Start
            // already restored it.
            if (!Data.horse_sliderSolved && Data.magicTable_DoorB_R_Solved)
            {
                detact_SliderSolvedOrNot();
            }
            else if (Data.horse_sliderSolved && Data.magicTable_DoorB_R_Solved && !_setSliderSolved)
            {
                action_SliderSolved();
            }

            if (!Data.horse_tailSolved && Data.horse_sliderSolved)
            {
                detact_TailSolvedOrNot();
            }
            else if (Data.horse_tailSolved && Data.horse_sliderSolved && !_setTailSolved)
            {
                action_TailSolved();
            }

            if (!Data.horse_rollerSolved && Data.horse_tailSolved)
            {
                detact_RollerSolvedOrNot();
            }
            else if (Data.horse_rollerSolved && Data.horse_tailSolved && !_setRollerSolved)
            {
                action_RollerSolved();
            }

            if (!Data.horse_scrollTaken && Data.horse_rollerSolved)
            {
                detact_ScrollTakenOrNot();
            }
            else if (Data.horse_scrollTaken && Data.horse_rollerSolved && !_setGoldenPhonoTaken)
            {
                action_ScrollTaken();
            }
            #endregion
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    #region 設定解開與沒解開的本該要狀態
    private void setSliderSolved(bool sliderSolved)
    {
        if (sliderSolved)
        {
            // Snaps the handle to its solved angle, z = 47, and disables its collider, then brings
            // the tail out as the next part.
            generalHandler.localEulerAngles = new Vector3(generalHandler.localEulerAngles.x, generalHandler.localEulerAngles.y, 47f);

            generalHandler.GetComponent<Collider>().enabled = false;

            anim.Play("tail_Out");

            tail.GetComponent<Collider>().enabled = true;

            _setSliderSolved = true;
        }
    }

    private void setTailSolved(bool tailSolved)
    {
        if (tailSolved)
        {
            tail.GetComponent<Collider>().enabled = false;

            // Places the tail directly in its solved pose, at local z -0.212 and rotated 90 on z,
            // instead of replaying the drag.
            tail.localPosition = new Vector3(tail.localPosition.x, tail.localPosition.y, -0.212f);

            tail.localEulerAngles = new Vector3(tail.localEulerAngles.x, tail.localEulerAngles.y, 90f);

            anim.Play("legDoor_Open");

            roller.GetComponent<Collider>().enabled = true;

            _setTailSolved = true;
        }
    }

    private void setRollerSolved(bool rollerSolved)
    {
        if (rollerSolved)
        {
            // CloserPoint2 is shown here, and its collider then drives the scroll collider through
            // check_CloserPoint_ColliderEnableOrNot.
            CloserPoint2.SetActive(true);

            roller.GetComponent<Collider>().enabled = false;

            scroll.GetComponent<Collider>().enabled = true;

            anim.Play("legDoor_Close");

            // Sets horse_front's local z to a fixed value instead of playing horseFront_Open,
            // which only the delayed coroutine plays.
            horse_front.localPosition = new Vector3(horse_front.localPosition.x, horse_front.localPosition.y, 2.662744f);

            _setRollerSolved = true;
        }
    }

    private void setScrollTaken(bool ScrollTaken)
    {
        if (ScrollTaken)
        {
            // The scroll is hidden and made unclickable but not destroyed; CloserPoint2 is hidden
            // again.
            CloserPoint2.SetActive(false);

            scroll.GetComponent<Collider>().enabled = false;

            scroll.GetComponent<MeshRenderer>().enabled = false;

            _setGoldenPhonoTaken = true;
        }
    }
    #endregion

    //------------------------------------------------------------------------------------------------------------------

    private void checkIf_Horse_IsReady()
    {
        // One-shot latch: fires on the first frame Data.CameraSystemsAreReady is true.
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;

            if (CameraSystemReadyCounter == 1)
            {
                gameObject.SetActive(false);
            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }
    }

    private void check_CloserPoint_ColliderEnableOrNot()
    {
        // Skipped once the scroll is taken, so the collider disabled by setScrollTaken or
        // action_ScrollTaken stays off.
        if (CloserPoint2 != null && !Data.horse_scrollTaken)
        {
            scroll.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    #region Function -> detact Or action

    #region Slider
    private void detact_SliderSolvedOrNot()
    {
        // The metal sound plays once per press. Releasing resets the latch so the next press plays
        // it again.
        if (generalHandler.GetComponent<DragRigidbody>().pressing && sliderCounter1 == 0)
        {
            sliderCounter1++;

            if (sliderCounter1 == 1)
            {
                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("putMetal2"));
            }
        }
        else if (!generalHandler.GetComponent<DragRigidbody>().pressing)
        {
            sliderCounter1 = 0;
        }

        // The latch is still 1 while the handle is held, so the solve fires only on a frame where
        // it is not pressed. For example, reaching 100 while dragging solves on the frame after
        // release.
        if (generalHandler.GetComponent<RotateLikeSmooth>().percent == 100 && sliderCounter1 == 0)
        {
            sliderCounter1++;

            if (sliderCounter1 == 1)
            {
                Data.horse_sliderSolved = true;

                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("stoneSlide3"));

                // An empty current file name uses the parameterless save; otherwise progress is
                // saved into the current file.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (sliderCounter1 > 10)
            {
                sliderCounter1 = 2;
            }
        }
    }

    private void action_SliderSolved()
    {
        if (Data.horse_sliderSolved && sliderCounter2 == 0)
        {
            sliderCounter2++;

            if (sliderCounter2 == 1)
            {
                // Same end state as setSliderSolved, except the handle's angle and collider are
                // left as the drag left them.
                anim.Play("tail_Out");

                tail.GetComponent<Collider>().enabled = true;
            }
            else if (sliderCounter2 > 10)
            {
                sliderCounter2 = 2;
            }
        }
    }
    #endregion

    //------------------------------------------------------------------------------------------------------------------

    #region Tail
    private void detact_TailSolvedOrNot()
    {
        if (tail.GetComponent<DragRigidbody>().pressing && tailCounter1 == 0)
        {
            tailCounter1++;

            if (tailCounter1 == 1)
            {
                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("stoneSlide4"));
            }
        }
        else if (!tail.GetComponent<DragRigidbody>().pressing)
        {
            tailCounter1 = 0;
        }

        // Same release-gated pattern as the slider. No sound plays here; the wood sound plays in
        // action_TailSolved.
        if (tail.GetComponent<RotateLikeSmooth>().percent == 100 && tailCounter1 == 0)
        {
            tailCounter1++;

            if (tailCounter1 == 1)
            {
                Data.horse_tailSolved = true;

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (tailCounter1 > 10)
            {
                tailCounter1 = 2;
            }
        }
    }

    private void action_TailSolved()
    {
        if (Data.horse_tailSolved && tailCounter2 == 0)
        {
            tailCounter2++;

            if (tailCounter2 == 1)
            {
                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("woodSlide3"));

                anim.Play("legDoor_Open");

                tail.GetComponent<Collider>().enabled = false;

                roller.GetComponent<Collider>().enabled = true;
            }
            else if (tailCounter2 > 10)
            {
                tailCounter2 = 2;
            }
        }
    }
    #endregion

    //------------------------------------------------------------------------------------------------------------------

    #region Roller
    private void detact_RollerSolvedOrNot()
    {
        if (roller.GetComponent<DragRigidbody>().pressing && rollerCounter1 == 0)
        {
            rollerCounter1++;

            if (rollerCounter1 == 1)
            {
                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("stoneSlide4"));
            }
        }
        else if (!roller.GetComponent<DragRigidbody>().pressing)
        {
            rollerCounter1 = 0;
        }

        // The roller counts as solved when its locker value is exactly 10, checked only while it
        // is not pressed.
        if (roller.GetComponent<RotateLikeLocker>().curValue == 10 && rollerCounter1 == 0)
        {
            rollerCounter1++;

            if (rollerCounter1 == 1)
            {
                Data.horse_rollerSolved = true;

                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("correctSound"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (rollerCounter1 > 10)
            {
                rollerCounter1 = 2;
            }
        }
    }

    private void action_RollerSolved()
    {
        if (Data.horse_rollerSolved && rollerCounter2 == 0)
        {
            rollerCounter2++;

            if (rollerCounter2 == 1)
            {
                // Shows CloserPoint2 and swaps the roller's collider for the scroll's, so the
                // scroll becomes the next target.
                CloserPoint2.SetActive(true);

                roller.GetComponent<Collider>().enabled = false;

                scroll.GetComponent<Collider>().enabled = true;

                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("woodSlide3"));

                anim.Play("legDoor_Close");

                // The front opens one second after the leg door starts closing, through the
                // coroutine below.
                StartCoroutine(waitSecondToAnimFrontOpen(1f));
            }
            else if (rollerCounter2 > 10)
            {
                rollerCounter2 = 2;
            }
        }
    }
    #endregion

    //------------------------------------------------------------------------------------------------------------------

    #region ScrollTaken
    private void detact_ScrollTakenOrNot()
    {
        // Fires once on the first frame the grab component reports the scroll taken; it is not
        // gated on release.
        if (scroll.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && goldenPhonoCounter1 == 0)
        {
            goldenPhonoCounter1++;

            if (goldenPhonoCounter1 == 1)
            {
                Data.horse_scrollTaken = true;

                // Uses a quieter volume, 0.3, than the other stages' 0.5.
                _audio.volume = 0.3f;

                _audio.PlayOneShot(Sfx.getSound("grabItSound"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (goldenPhonoCounter1 > 10)
            {
                goldenPhonoCounter1 = 2;
            }
        }
    }

    private void action_ScrollTaken()
    {
        if (Data.horse_scrollTaken && goldenPhonoCounter2 == 0)
        {
            goldenPhonoCounter2++;

            if (goldenPhonoCounter2 == 1)
            {
                CloserPoint2.SetActive(false);

                // Hides the scroll in place, matching setScrollTaken.
                scroll.GetComponent<Collider>().enabled = false;

                scroll.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (goldenPhonoCounter2 > 10)
            {
                goldenPhonoCounter2 = 2;
            }
        }
    }
    #endregion

    //------------------------------------------------------------------------------------------------------------------

    private IEnumerator waitSecondToAnimFrontOpen(float second)
    {
        // If activate is false when the coroutine starts, it ends at once without playing the
        // sound or animation.
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;

            _audio.PlayOneShot(Sfx.getSound("stoneSlide"));

            anim.Play("horseFront_Open");
        }
    }

    #endregion

    //==================================================================================================================

    public void outOfTheRoom()
    {
        // Moves the camera back to the near view and arms the leave step that Update runs on a
        // later frame.
        smoothOrbitCam.moveToCloserPoint(near_OtherView);

        enableCount = 0;
    }
}
