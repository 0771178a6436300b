/*
 * Runs a five-stage puzzle on a machine, with each stage unlocked only after the one before it:
 * five top discs, three rollers, taking keyB1, putting the key into its lock, and turning it.
 * Progress is stored in boolean flags on the shared Data store. Awake finds child parts by name,
 * and Start replays any saved stages at once through the set* methods. Each frame, Update runs a
 * detect method for the current stage; it sets that stage's Data flag and saves. A later frame
 * runs the matching action method, which plays sounds, switches colliders and starts timed
 * coroutine chains for camera moves and door animations, with counters acting as one-shot latches.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PoundMachineBehavior : MonoBehaviour
{
    /// <summary>
    /// Copied from smoothOrbitCam.isActivate() at the top of each Update; the coroutines read it
    /// only before their wait, so a chain started while it is false ends at once with no effect.
    /// </summary>
    private bool activate;


    public SmoothOrbitCam smoothOrbitCam;
    /// <summary>
    /// Selection points on the orbit camera; while a point's collider is enabled, the matching
    /// puzzle parts have their colliders turned off.
    /// </summary>
    public GameObject CloserPoint1, CloserPoint2, CloserPoint3, CloserPoint4;
    /// <summary>
    /// Camera targets that smoothOrbitCam.moveToCloserPoint flies to after the disc stage and after
    /// the roller stage.
    /// </summary>
    public GameObject topDiscSolved_OtherView, rollersSolved_OtherView;
    /// <summary>
    /// Filled in Awake from direct children whose names match exactly; any that is not found stays
    /// null.
    /// </summary>
    private Transform keyB1, keyB1_R, animMech;
    private Transform door1, door2, door3, door4;
    private Transform roller1, roller2, roller3;
    private Transform topDisc1, topDisc2, topDisc3, topDisc4, topDisc5;
    public Camera observeCamera_door4;
    /// <summary>
    /// Set by the set* methods when Start replays a saved stage; while a flag is true, Update skips
    /// that stage's action method, so the sounds and camera moves are not played again.
    /// </summary>
    private bool _setTopDiscSolved, _setRollersSolved, _setKeyB1Taken, _setKeyB1Found, _setKeyB1Solved;
    /// <summary>
    /// Counter1 of each pair latches the detect step (sound and save), Counter2 latches the action
    /// step; only the value 1 triggers work.
    /// </summary>
    public int TopDiscSolvedCounter1 = 0, TopDiscSolvedCounter2 = 0;
    public int RollersSolvedCounter1 = 0, RollersSolvedCounter2 = 0;
    public int KeyB1TakenCounter1 = 0, KeyB1TakenCounter2 = 0;
    public int KeyB1FoundCounter1 = 0, KeyB1FoundCounter2 = 0;
    public int KeyB1SolvedCounter1 = 0, KeyB1SolvedCounter2 = 0;
    /// <summary>
    /// CameraSystemReadyCounter makes the disc reset run once; clickedNull and clickedNotNull take
    /// turns so that dragging is stopped once each time the camera leaves a closer point.
    /// </summary>
    private int CameraSystemReadyCounter = 0, clickedNull = 0, clickedNotNull = 0;
    /// <summary>
    /// While speedUp is true, Update raises speed by 0.0005 per frame until it reaches 0.25, about
    /// 500 frames from zero, and writes it to the spin clip.
    /// </summary>
    private bool speedUp = false;
    public float speed = 0;
    /// <summary>
    /// Becomes true only at the end of the door4 observation chain, after the orbit camera is
    /// handed back.
    /// </summary>
    public bool camHasBack = false;
    [HideInInspector] public AudioSource _audio;

    private static Dictionary<string,int> ok;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();
        // Only direct children are scanned, so a part nested deeper, or one with a different name,
        // leaves its field null.
        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "keyB1":
                    keyB1 = child;
                    break;
                case "keyB1_R":
                    keyB1_R = child;
                    // The key in the lock starts hidden and cannot be clicked; the key-found stage
                    // makes it visible.
                    keyB1_R.GetComponent<Collider>().enabled = keyB1_R.GetComponent<Renderer>().enabled = false;
                    break;
                case "door1":
                    door1 = child;
                    break;
                case "door2":
                    door2 = child;
                    break;
                case "door3":
                    door3 = child;
                    break;
                case "door4":
                    door4 = child;
                    break;
                case "roller1":
                    roller1 = child;
                    break;
                case "roller2":
                    roller2 = child;
                    break;
                case "roller3":
                    roller3 = child;
                    break;
                case "topDisc1":
                    topDisc1 = child;
                    break;
                case "topDisc2":
                    topDisc2 = child;
                    break;
                case "topDisc3":
                    topDisc3 = child;
                    break;
                case "topDisc4":
                    topDisc4 = child;
                    break;
                case "topDisc5":
                    topDisc5 = child;
                    break;
                case "animMech":
                    animMech = child;
                    break;
            }
        }
    }

    void Start()
    {
        // Registers the keyB1 part in the shared Data.removeableObjects under the name "keyB1".
        Data.removeableObjects.Add("keyB1", keyB1);

        // Stays off until the key is taken, so the lock's closer point cannot be selected before
        // then.
        CloserPoint4.GetComponent<Collider>().enabled = false;
        // Replays saved progress; each set method does nothing when passed false, so a new game
        // leaves every part in its scene state.
        setTopDiscSolved(Data.poundingMachine_TopDiscSolved);
        setRollersSolved(Data.poundingMachine_RollersSolved);
        setKeyB1Taken(Data.poundingMachine_KeyB1Taken);
        setKeyB1Found(Data.poundingMachine_KeyB1Found);
        setKeyB1Solved(Data.poundingMachine_KeyB1Solved);
    }

    void Update()
    {
        activate = smoothOrbitCam.isActivate();


        // Runs before the activate check, so the one-time disc reset happens even while the orbit
        // camera is inactive.
        checkIf_Behavior_IsReady();
        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            check_CloserPoint_ColliderEnableOrNot();
            // Each stage follows the same pattern: while its flag is false and the previous stage
            // is solved, detect runs; once the flag is true and was not applied at Start, action
            // runs, with Counter2 making its work happen once.
            if (!Data.poundingMachine_TopDiscSolved)
                detact_TopDiscSolvedOrNot();
            else if (Data.poundingMachine_TopDiscSolved && !_setTopDiscSolved)
                action_TopDiscSolved();

            if (!Data.poundingMachine_RollersSolved && Data.poundingMachine_TopDiscSolved)
                detact_RollersSolvedOrNot();
            else if (Data.poundingMachine_RollersSolved && Data.poundingMachine_TopDiscSolved && !_setRollersSolved)
                action_RollersSolved();

            if (!Data.poundingMachine_KeyB1Taken && Data.poundingMachine_RollersSolved)
                detact_KeyB1TakenOrNot();
            else if (Data.poundingMachine_KeyB1Taken && Data.poundingMachine_RollersSolved && !_setKeyB1Taken)
                action_KeyB1Taken();

            if (!Data.poundingMachine_KeyB1Found && Data.poundingMachine_KeyB1Taken)
                detact_KeyB1FoundOrNot();
            else if (Data.poundingMachine_KeyB1Found && Data.poundingMachine_KeyB1Taken && !_setKeyB1Found)
                action_KeyB1Found();

            if (!Data.poundingMachine_KeyB1Solved && Data.poundingMachine_KeyB1Found)
                detact_KeyB1SolvedOrNot();
            else if (Data.poundingMachine_KeyB1Solved && Data.poundingMachine_KeyB1Found && !_setKeyB1Solved)
                action_KeyB1Solved();


            // speedUp is set only by the wheel-start coroutine, so a stage loaded from a save
            // keeps the fixed speed chosen in setRollersSolved.
            if (speedUp)
            {
                if (speed < 0.25f)
                    speed += 0.0005f;
                animMech.GetComponent<Animation>()["animMech_Spin"].speed = speed;
            }


            // On the first frame with no closer point selected, drag is stopped on all eight
            // draggable parts and clickedNotNull is cleared. Later null frames do nothing, because
            // clickedNull is already 1.
            if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0)
            {
                clickedNull++;
                if (clickedNull == 1)
                {
                    topDisc1.GetComponent<DragRigidbody>().stopDragging();
                    topDisc2.GetComponent<DragRigidbody>().stopDragging();
                    topDisc3.GetComponent<DragRigidbody>().stopDragging();
                    topDisc4.GetComponent<DragRigidbody>().stopDragging();
                    topDisc5.GetComponent<DragRigidbody>().stopDragging();
                    roller1.GetComponent<DragRigidbody>().stopDragging();
                    roller2.GetComponent<DragRigidbody>().stopDragging();
                    roller3.GetComponent<DragRigidbody>().stopDragging();
                    clickedNotNull = 0;
                }
                else if (clickedNull > 10)
                    clickedNull = 2;
            }
            else if (smoothOrbitCam.clickedTargetCloserPoint != null)
            {
                // Only CloserPoint1 or CloserPoint2 re-arm the stop. Selecting one moves
                // clickedNotNull from 0 to 1 and clears clickedNull, so the next frame with no
                // selection stops dragging again.
                if (smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint1")
                    || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2"))
                {
                    if (clickedNotNull == 0)
                    {
                        clickedNotNull++;
                        if (clickedNotNull == 1)
                            clickedNull = 0;
                        else if (clickedNotNull > 10)
                            clickedNotNull = 2;
                    }
                }
            }
        }
    }
    
    #region Setting Object State
    /// <summary>
    /// Puts the discs into their solved state without sound or camera moves: each locker is set to
    /// 1, the value detection checks for, the colliders are turned off, CloserPoint1 is hidden and
    /// door2 is opened.
    /// </summary>
    private void setTopDiscSolved(bool TopDiscSolved)
    {
        if (TopDiscSolved)
        {
            CloserPoint1.SetActive(false);
            topDisc1.GetComponent<RotateLikeLocker>().setValue(topDisc1.name, 1);
            topDisc2.GetComponent<RotateLikeLocker>().setValue(topDisc2.name, 1);
            topDisc3.GetComponent<RotateLikeLocker>().setValue(topDisc3.name, 1);
            topDisc4.GetComponent<RotateLikeLocker>().setValue(topDisc4.name, 1);
            topDisc5.GetComponent<RotateLikeLocker>().setValue(topDisc5.name, 1);
            topDisc1.GetComponent<Collider>().enabled =
            topDisc2.GetComponent<Collider>().enabled =
            topDisc3.GetComponent<Collider>().enabled =
            topDisc4.GetComponent<Collider>().enabled =
            topDisc5.GetComponent<Collider>().enabled = false;
            door2.GetComponent<Animation>().Play("door2_Open");
            _setTopDiscSolved = true;
        }
    }

    /// <summary>
    /// Puts the solved roller state in place at once: door2 closes, and the spin runs at the full
    /// 0.25 straight away instead of ramping up through speedUp, before door1 opens.
    /// </summary>
    private void setRollersSolved(bool RollersSolved)
    {
        if (RollersSolved)
        {
            roller1.GetComponent<Collider>().enabled =
            roller2.GetComponent<Collider>().enabled =
            roller3.GetComponent<Collider>().enabled = false;
            door2.GetComponent<Animation>().Play("door2_Close");
            // ClampForever keeps the clip on its last frame after it ends instead of resetting it.
            animMech.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
            animMech.GetComponent<Animation>()["animMech_Spin"].speed = 0.25f;
            animMech.GetComponent<Animation>().Play("animMech_Spin");
            door1.GetComponent<Animation>().Play("door1_Open");
            _setRollersSolved = true;
        }
    }

    /// <summary>
    /// The key part is hidden, and keyB1_R takes over the name "keyB1". CloserPoint4's collider is
    /// turned on so the lock view can be selected.
    /// </summary>
    private void setKeyB1Taken(bool KeyB1Taken)
    {
        if (KeyB1Taken)
        {
            keyB1.gameObject.SetActive(false);
            keyB1_R.name = "keyB1";
            CloserPoint4.GetComponent<Collider>().enabled = true;
            _setKeyB1Taken = true;
        }
    }

    /// <summary>
    /// Shows the key in the lock and makes its Rigidbody respond to physics.
    /// </summary>
    private void setKeyB1Found(bool KeyB1Found)
    {
        if (KeyB1Found)
        {
            keyB1_R.GetComponent<Renderer>().enabled = true;
            keyB1_R.GetComponent<Rigidbody>().isKinematic = false;
            _setKeyB1Found = true;
        }
    }

    private void setKeyB1Solved(bool KeyB1Solved)
    {
        if (KeyB1Solved)
        {
            // Sets the key's local z angle to 90 degrees and keeps its x and y angles, giving the
            // turned pose.
            keyB1_R.localEulerAngles = new Vector3(keyB1_R.localEulerAngles.x, keyB1_R.localEulerAngles.y, 90f);
            keyB1_R.GetComponent<Rigidbody>().isKinematic = true;
            keyB1_R.GetComponent<Collider>().enabled = false;
            // Parenting the key to door3 makes it move along with door3's opening animation.
            keyB1_R.parent = door3;
            door3.GetComponent<Animation>().Play("door3_Open");
            door4.GetComponent<Animation>().Play("door4_Open");
            _setKeyB1Solved = true;
        }
    }
    #endregion Setting Object State

    #region Detection On/Off
    /// <summary>
    /// The first frame that Data.CameraSystemsAreReady is true, the counter moves to 1 and the
    /// discs are reset once; every later frame finds it non-zero and skips the block.
    /// </summary>
    private void checkIf_Behavior_IsReady()
    {
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;
            if (CameraSystemReadyCounter == 1)
            {
                if (!Data.poundingMachine_TopDiscSolved)
                {
                    // Each disc is set to 7, so no disc reads the solved value 1 when an unsolved
                    // puzzle starts.
                    topDisc1.GetComponent<RotateLikeLocker>().setValue(topDisc1.name, 7);
                    topDisc2.GetComponent<RotateLikeLocker>().setValue(topDisc2.name, 7);
                    topDisc3.GetComponent<RotateLikeLocker>().setValue(topDisc3.name, 7);
                    topDisc4.GetComponent<RotateLikeLocker>().setValue(topDisc4.name, 7);
                    topDisc5.GetComponent<RotateLikeLocker>().setValue(topDisc5.name, 7);
                }
            }
            else if (CameraSystemReadyCounter > 10)
                CameraSystemReadyCounter = 2;
        }
    }

    /// <summary>
    /// Each block is limited to its current stage and inverts the closer point's collider state
    /// onto the parts. For example, if CloserPoint2's collider is off, the three roller colliders
    /// turn on.
    /// </summary>
    private void check_CloserPoint_ColliderEnableOrNot()
    {
        //若CloserPoint1的Collider沒啟用,就啟用轉軸的Collider
        if (CloserPoint1 != null && !Data.poundingMachine_TopDiscSolved)
        {
            topDisc1.GetComponent<Collider>().enabled =
            topDisc2.GetComponent<Collider>().enabled =
            topDisc3.GetComponent<Collider>().enabled =
            topDisc4.GetComponent<Collider>().enabled =
            topDisc5.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
        }
        //若CloserPoint2的Collider沒啟用,就啟用滾輪的Collider
        if (CloserPoint2 != null && !Data.poundingMachine_RollersSolved && Data.poundingMachine_TopDiscSolved)
        {
            roller1.GetComponent<Collider>().enabled =
            roller2.GetComponent<Collider>().enabled =
            roller3.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
        }
        //若CloserPoint3的Collider沒啟用,按鈕keyB1的就能啟用Collider
        if (CloserPoint3 != null && !Data.poundingMachine_KeyB1Taken && Data.poundingMachine_RollersSolved)
        {
            keyB1.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
        }
        //若CloserPoint4的Collider沒啟用,鑰匙鎖keyB1_R的就能啟用Collider,反之則相反(沒啟用的話要能夠讓按鈕轉動,所以保持啟用)
        if (CloserPoint4 != null && !Data.poundingMachine_KeyB1Found && Data.poundingMachine_KeyB1Taken)
        {
            keyB1_R.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
        }
        // The key-found stage and the key-solved stage both drive keyB1_R's collider from
        // CloserPoint4, so the key can still be turned after it is placed.
        if (CloserPoint4 != null && !Data.poundingMachine_KeyB1Solved && Data.poundingMachine_KeyB1Found)
        {
            keyB1_R.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
        }
    }
    #endregion Detection On/Off

    #region Manual Detection
    /// <summary>
    /// Plays gearUp once for each press. Counter1 goes to 1 while any disc is pressed and returns
    /// to 0 only when none is pressed.
    /// </summary>
    private void detact_TopDiscSolvedOrNot()
    {
        if (topDisc1.GetComponent<DragRigidbody>().pressing ||
            topDisc2.GetComponent<DragRigidbody>().pressing ||
            topDisc3.GetComponent<DragRigidbody>().pressing ||
            topDisc4.GetComponent<DragRigidbody>().pressing ||
            topDisc5.GetComponent<DragRigidbody>().pressing)
        {
            if (TopDiscSolvedCounter1 == 0)
            {
                TopDiscSolvedCounter1++;
                if (TopDiscSolvedCounter1 == 1)
                {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("gearUp"));
                }
            }
        }
        else if (!topDisc1.GetComponent<DragRigidbody>().pressing &&
                !topDisc2.GetComponent<DragRigidbody>().pressing &&
                !topDisc3.GetComponent<DragRigidbody>().pressing &&
                !topDisc4.GetComponent<DragRigidbody>().pressing &&
                !topDisc5.GetComponent<DragRigidbody>().pressing)
        {
            // Because the solved check below needs Counter1 at 0, discs that are already aligned
            // register on the frame they are released. That frame resets the counter here, then
            // the check raises it to 1, sets the flag and saves.
            TopDiscSolvedCounter1 = 0;
        }

        // All five lockers must read 1 at the same time.
        if (topDisc1.GetComponent<RotateLikeLocker>().curValue == 1
            && topDisc2.GetComponent<RotateLikeLocker>().curValue == 1
            && topDisc3.GetComponent<RotateLikeLocker>().curValue == 1
            && topDisc4.GetComponent<RotateLikeLocker>().curValue == 1
            && topDisc5.GetComponent<RotateLikeLocker>().curValue == 1
            && TopDiscSolvedCounter1 == 0)
        {
            TopDiscSolvedCounter1++;
            if (TopDiscSolvedCounter1 == 1)
            {
                Data.poundingMachine_TopDiscSolved = true;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("topRollerSolved"));
                // Saves to the default slot when no file name is set, otherwise to
                // Data.curFileName.
                if (Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save();
                else if (!Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save(Data.curFileName);
            }
            else if (TopDiscSolvedCounter1 > 10)
                TopDiscSolvedCounter1 = 2;
        }
    }

    /// <summary>
    /// Hides CloserPoint1 and turns off the disc colliders. After 0.5 s the camera moves to
    /// topDiscSolved_OtherView, and 1.5 s after that door2 opens with a sound.
    /// </summary>
    private void action_TopDiscSolved()
    {
        if (Data.poundingMachine_TopDiscSolved && TopDiscSolvedCounter2 == 0)
        {
            TopDiscSolvedCounter2++;
            if (TopDiscSolvedCounter2 == 1)
            {
                CloserPoint1.SetActive(false);
                topDisc1.GetComponent<Collider>().enabled =
                topDisc2.GetComponent<Collider>().enabled =
                topDisc3.GetComponent<Collider>().enabled =
                topDisc4.GetComponent<Collider>().enabled =
                topDisc5.GetComponent<Collider>().enabled = false;
                StartCoroutine(waitSecondToMoveToTopDiscSolved(0.5f));
            }
            else if (TopDiscSolvedCounter2 > 10)
                TopDiscSolvedCounter2 = 2;
        }
    }

    /// <summary>
    /// Same press-sound latch as the discs, using rollerSound at volume 0.3.
    /// </summary>
    private void detact_RollersSolvedOrNot()
    {
        if (roller1.GetComponent<DragRigidbody>().pressing ||
            roller2.GetComponent<DragRigidbody>().pressing ||
            roller3.GetComponent<DragRigidbody>().pressing)
        {
            if (RollersSolvedCounter1 == 0)
            {
                RollersSolvedCounter1++;
                if (RollersSolvedCounter1 == 1)
                {
                    _audio.volume = 0.3f;
                    _audio.PlayOneShot(Sfx.getSound("rollerSound"));
                }
            }
        }
        else if (!roller1.GetComponent<DragRigidbody>().pressing &&
                !roller2.GetComponent<DragRigidbody>().pressing &&
                !roller3.GetComponent<DragRigidbody>().pressing)
        {
            RollersSolvedCounter1 = 0;
        }

        // Solved only when the three rollers read exactly 2, 3 and 5, in that order, and no roller
        // is pressed, the same release-frame timing as the discs.
        if (roller1.GetComponent<RotateLikeLocker>().curValue == 2
            && roller2.GetComponent<RotateLikeLocker>().curValue == 3
            && roller3.GetComponent<RotateLikeLocker>().curValue == 5
            && RollersSolvedCounter1 == 0)
        {
            RollersSolvedCounter1++;
            if (RollersSolvedCounter1 == 1)
            {
                Data.poundingMachine_RollersSolved = true;
                if (Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save();
                else if (!Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save(Data.curFileName);
            }
            else if (RollersSolvedCounter1 > 10)
                RollersSolvedCounter1 = 2;
        }
    }

    /// <summary>
    /// Closes door2 with a sound and starts a chain. At 0.8 s the camera moves to
    /// rollersSolved_OtherView; 1.5 s later the spin ramp and machine sound start; 2.65 s after
    /// that door1 opens, about 4.95 s in all.
    /// </summary>
    private void action_RollersSolved()
    {
        if (Data.poundingMachine_RollersSolved && RollersSolvedCounter2 == 0)
        {
            RollersSolvedCounter2++;
            if (RollersSolvedCounter2 == 1)
            {
                roller1.GetComponent<Collider>().enabled =
                roller2.GetComponent<Collider>().enabled =
                roller3.GetComponent<Collider>().enabled = false;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
                door2.GetComponent<Animation>().Play("door2_Close");
                StartCoroutine(waitSecondToMoveToRollersSolvedOtherView(0.8f));
            }
            else if (RollersSolvedCounter2 > 10)
                RollersSolvedCounter2 = 2;
        }
    }

    /// <summary>
    /// Triggers when GrabIt_Rigidbody reports keyB1 as taken; it then sets the flag, plays
    /// grabItSound and saves once.
    /// </summary>
    private void detact_KeyB1TakenOrNot()
    {
        if (keyB1.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && KeyB1TakenCounter1 == 0)
        {
            KeyB1TakenCounter1++;
            if (KeyB1TakenCounter1 == 1)
            {
                Data.poundingMachine_KeyB1Taken = true;
                _audio.volume = 0.3f;
                _audio.PlayOneShot(Sfx.getSound("grabItSound"));
                if (Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save();
                else if (!Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save(Data.curFileName);
            }
            else if (KeyB1TakenCounter1 > 10)
                KeyB1TakenCounter1 = 2;
        }
    }

    /// <summary>
    /// Does the same swap as setKeyB1Taken: it hides the key, renames keyB1_R and enables
    /// CloserPoint4. Unlike that method it leaves _setKeyB1Taken false, so Counter2 is what keeps
    /// it from repeating.
    /// </summary>
    private void action_KeyB1Taken()
    {
        if (Data.poundingMachine_KeyB1Taken && KeyB1TakenCounter2 == 0)
        {
            KeyB1TakenCounter2++;
            if (KeyB1TakenCounter2 == 1)
            {
                keyB1.gameObject.SetActive(false);
                keyB1_R.name = "keyB1";
                CloserPoint4.GetComponent<Collider>().enabled = true;
            }
            else if (KeyB1TakenCounter2 > 10)
                KeyB1TakenCounter2 = 2;
        }
    }

    /// <summary>
    /// Triggers when CheckWasHit on keyB1_R reports targetWasHit.
    /// </summary>
    private void detact_KeyB1FoundOrNot()
    {
        if (keyB1_R.GetComponent<CheckWasHit>().targetWasHit && KeyB1FoundCounter1 == 0)
        {
            KeyB1FoundCounter1++;
            if (KeyB1FoundCounter1 == 1)
            {
                Data.poundingMachine_KeyB1Found = true;
                if (Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save();
                else if (!Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save(Data.curFileName);
            }
            else if (KeyB1FoundCounter1 > 10)
                KeyB1FoundCounter1 = 2;
        }
    }

    /// <summary>
    /// Plays keyInsert, then shows the key in the lock with physics on, matching setKeyB1Found.
    /// </summary>
    private void action_KeyB1Found()
    {
        if (Data.poundingMachine_KeyB1Found && KeyB1FoundCounter2 == 0)
        {
            KeyB1FoundCounter2++;
            if (KeyB1FoundCounter2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("keyInsert"));
                keyB1_R.GetComponent<Renderer>().enabled = true;
                keyB1_R.GetComponent<Rigidbody>().isKinematic = false;
            }
            else if (KeyB1FoundCounter2 > 10)
                KeyB1FoundCounter2 = 2;
        }
    }

    /// <summary>
    /// Needs RotateLikeSmooth.percent to equal 100 exactly; any other value leaves the stage
    /// unsolved.
    /// </summary>
    private void detact_KeyB1SolvedOrNot()
    {
        if (keyB1_R.GetComponent<RotateLikeSmooth>().percent == 100 && KeyB1SolvedCounter1 == 0)
        {
            KeyB1SolvedCounter1++;
            if (KeyB1SolvedCounter1 == 1)
            {
                Data.poundingMachine_KeyB1Solved = true;
                if (Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save();
                else if (!Data.curFileName.Equals(string.Empty))
                    SaveFilesSecurity.Save(Data.curFileName);
            }
            else if (KeyB1SolvedCounter1 > 10)
                KeyB1SolvedCounter1 = 2;
        }
    }

    /// <summary>
    /// Plays two sounds at once, freezes the key, parents it to door3 and opens door3. door4 opens
    /// later inside the observation chain. The key's angle is not set to 90 here as it is in
    /// setKeyB1Solved.
    /// </summary>
    private void action_KeyB1Solved()
    {
        if (Data.poundingMachine_KeyB1Solved && KeyB1SolvedCounter2 == 0)
        {
            KeyB1SolvedCounter2++;
            if (KeyB1SolvedCounter2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("keyOpen"));
                _audio.PlayOneShot(Sfx.getSound("smallDoorOpen"));
                keyB1_R.GetComponent<Collider>().enabled = false;
                keyB1_R.GetComponent<Rigidbody>().isKinematic = true;
                keyB1_R.parent = door3;
                door3.GetComponent<Animation>().Play("door3_Open");
                StartCoroutine(waitSecondForObserveCamera_Door4(0.8f));
            }
            else if (KeyB1SolvedCounter2 > 10)
                KeyB1SolvedCounter2 = 2;
        }
    }
    #endregion Manual Detection

    #region Extraordinary Activation
    /// <summary>
    /// Checks activate only before waiting, so once the wait starts, the door opens even if the
    /// camera becomes inactive in the meantime.
    /// </summary>
    private IEnumerator waitSecondToOpenDoor2(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
            door2.GetComponent<Animation>().Play("door2_Open");
        }
    }

    /// <summary>
    /// Starts the wheel coroutine only after the camera move has been requested.
    /// </summary>
    private IEnumerator waitSecondToMoveToRollersSolvedOtherView(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            smoothOrbitCam.moveToCloserPoint(rollersSolved_OtherView);
            StartCoroutine(waitSecondToStartWheelAnimation(1.5f));
        }
    }

    private IEnumerator waitSecondToStartWheelAnimation(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            animMech.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
            speedUp = true;
            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("rollingMachineTurnOn"));
            animMech.GetComponent<Animation>().Play("animMech_Spin");
            // Delays door1 by 2.65 s after the spin starts.
            StartCoroutine(waitSecondToOpenDoor1(2.65f));
        }
    }

    private IEnumerator waitSecondToOpenDoor1(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("cupPutDown"));
            door1.GetComponent<Animation>().Play("door1_Open");
        }
    }

    /// <summary>
    /// First step of the disc chain: it waits, moves the camera, then opens door2 1.5 s later.
    /// </summary>
    private IEnumerator waitSecondToMoveToTopDiscSolved(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            smoothOrbitCam.moveToCloserPoint(topDiscSolved_OtherView);
            StartCoroutine(waitSecondToOpenDoor2(1.5f));
        }
    }

    /// <summary>
    /// Has no activate check. It hands control from the orbit camera to observeCamera_door4 by
    /// turning off the orbit camera's audio and activity and turning on the observer's Camera and
    /// AudioListener.
    /// </summary>
    private IEnumerator waitSecondForObserveCamera_Door4(float second)
    {
        yield return new WaitForSeconds(second);
        smoothOrbitCam.setAudioEnable(false);
        smoothOrbitCam.setActivate(false);
        observeCamera_door4.GetComponent<Camera>().enabled = true;
        observeCamera_door4.GetComponent<AudioListener>().enabled = true;
        // After 0.5 s door4 opens, and 2.0 s later the orbit camera is restored, about 3.3 s after
        // the action.
        StartCoroutine(waitSecondToOpenDoor4(0.5f));
    }

    private IEnumerator waitSecondToOpenDoor4(float second)
    {
        yield return new WaitForSeconds(second);
        door4.GetComponent<Animation>().Play("door4_Open");
        StartCoroutine(waitSecondToGoBackLastCameraSystem(2.0f));
    }

    /// <summary>
    /// Turns off the observer's camera and listener before turning the orbit camera back on.
    /// </summary>
    private IEnumerator waitSecondToGoBackLastCameraSystem(float second)
    {
        yield return new WaitForSeconds(second);
        observeCamera_door4.GetComponent<Camera>().enabled = false;
        observeCamera_door4.GetComponent<AudioListener>().enabled = false;
        smoothOrbitCam.setAudioEnable(true);
        smoothOrbitCam.setActivate(true);
        // Set last, so camHasBack is true only once the orbit camera is fully restored.
        camHasBack = true;
    }
    #endregion Extraordinary Activation

}
