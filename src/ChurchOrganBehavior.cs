/*
 * Runs a chained organ puzzle. A key is inserted and turned, four roller and spinner puzzles
 * follow, then a main roller and a separate maze room, and each step opens or closes doors.
 * Progress is kept in static Data flags. Start replays the saved flags through the set methods to
 * pose the scene at once. Once the orbit camera is active and the camera systems are ready, Update
 * runs one of two methods for each stage: a detact_ method watches the puzzle pieces and sets and
 * saves the flag, or an action_ method plays the live reaction with camera moves and delayed door
 * coroutines. A stage is polled only after the previous stage's flag is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChurchOrganBehavior : MonoBehaviour
{
    /// <summary>
    /// Copied from smoothOrbitCam.isActivate() at the top of every Update. The stage logic runs
    /// only while it is true, and each door coroutine reads it once when it starts.
    /// </summary>
    bool activate = false;

    public SmoothOrbitCam smoothOrbitCam;
    /// <summary>
    /// Second orbit camera, switched on (and the main one switched off) when the player finishes
    /// moving to CloserPoint7 and enters the maze room.
    /// </summary>
    public SmoothOrbitCam smoothOrbit_smallRoom;

    /// <summary>
    /// Maze room object, switched on with its MazRoomBehavior.activateCount reset to 0 when the
    /// player reaches CloserPoint7.
    /// </summary>
    public Transform mazRoom = null;

    //마우스가 누룰 수 있는 부분. 이부분들을 가려내야함. 조건에 따라서. 
    public GameObject CloserPoint1 = null;
    public GameObject CloserPoint2 = null;
    public GameObject CloserPoint3 = null;
    public GameObject CloserPoint4 = null;
    public GameObject CloserPoint5 = null;
    public GameObject CloserPoint6 = null;
    public GameObject CloserPoint7 = null;

    /// <summary>
    /// Camera targets passed to smoothOrbitCam.moveToCloserPoint after a stage is solved live, so
    /// the door reaction is in view before the delayed coroutine plays it.
    /// </summary>
    public GameObject keyA3Solved_OtherView = null;
    public GameObject game1Solved_OtherView = null;
    public GameObject game2Solved_OtherView = null;
    public GameObject game3Solved_OtherView = null;
    public GameObject game4Solved_OtherView = null;

    /// <summary>
    /// Extra camera that is switched on for a few seconds only to show the final doors opening,
    /// then switched off again.
    /// </summary>
    public Camera observeCamera_finalDoor = null;

    /// <summary>
    /// One-shot latch for checkIf_Behavior_IsReady: it rises to 1 on the first ready frame and
    /// stays there, so the roller scramble runs once per component lifetime.
    /// </summary>
    int CameraSystemReadyCounter = 0;
    /// <summary>
    /// Paired latches for CloserPoint7. Arriving (isEnd true) needs isEndCount1 at 0 and resets
    /// isEndCount2. Leaving (isEnd false) needs isEndCount2 at 0 and resets isEndCount1. The two
    /// therefore alternate, and each arrival triggers once.
    /// </summary>
    int isEndCount1 = 0, isEndCount2 = 0;

    #region boolen type 의 변수
    /// <summary>
    /// Set true only by the set methods, when Start restored that stage from saved Data. Update's
    /// action branch requires false, so a stage posed at load time never replays its live camera
    /// move and door coroutine.
    /// </summary>
    bool _setKeyA3Found = false;
    bool _setKeyA3Solved = false;
    bool _setGame1Solved = false;
    bool _setGame2Solved = false;
    bool _setGame3Solved = false;
    bool _setGame4Solved = false;
    bool _setMainRollerSolved = false;
    bool _setMazSolved = false;
    #endregion
    /// <summary>
    /// Counter1 of each pair guards the detection step and Counter2 guards the action step. A
    /// branch runs only while its counter is 0, and the increment to 1 blocks later frames. Only
    /// the detection counters are reset to 0 (on release of the dragged pieces), so each action
    /// fires at most once.
    /// </summary>
    int KeyA3FoundCounter1 = 0, KeyA3FoundCounter2 = 0;
    int KeyA3SolvedCounter1 = 0, KeyA3SolvedCounter2 = 0;

    int Game1SolvedCounter1 = 0, Game1SolvedCounter2 = 0;
    int Game2SolvedCounter1 = 0, Game2SolvedCounter2 = 0;
    int Game3SolvedCounter1 = 0, Game3SolvedCounter2 = 0;
    int Game4SolvedCounter1 = 0, Game4SolvedCounter2 = 0;
    int MainRollerSolvedCounter1 = 0, MainRollerSolvedCounter2 = 0;

    int MazSolvedCounter1 = 0, MazSolvedCounter2 = 0;
    #region reference
    /// <summary>
    /// Filled in Awake from child names. A name with no matching child leaves its field null, and
    /// the later GetComponent calls on it would then fail.
    /// </summary>
    Transform keyA3 = null;

    Transform leftTopDoor = null;
    Transform leftBottomDoor = null;
    Transform rightTopDoor = null;
    Transform rightBottomDoor = null;
    Transform mainDoor = null;

    Transform middleRoller = null;
    Transform outerRoller = null;

    Transform leftRoller1 = null;
    Transform leftRoller2 = null;
    Transform leftRoller3 = null;
    Transform leftRoller4 = null;

    Transform rightRoller1 = null;
    Transform rightRoller2 = null;
    Transform rightRoller3 = null;
    Transform rightRoller4 = null;

    Transform spinner = null;
    Transform middleSpinner = null;

    Transform finalLeftDoor = null;
    Transform finalRightDoor = null;

    Transform Bloom02 = null;
    #endregion
    /// <summary>
    /// Caches the AudioSource and the named puzzle parts, and hides the bloom object and the key
    /// renderer until the matching stage restores or reveals them.
    /// </summary>
    void Awake()
    {
        _audio = GetComponent<AudioSource>();

        // Iterating a Transform visits only direct children, so every part must sit one level
        // below this object to be found.
        foreach (Transform obj in transform)
        {
            if (obj.name == "Bloom02")
            {
                Bloom02 = obj;
                // Stays hidden until the main roller is solved; setMainRollerSolved or
                // waitSecondToActivateBloom shows it, and the maze solve hides it again.
                Bloom02.gameObject.SetActive(false);
            }

            //문
            if (obj.name == "finalLeftDoor")
            {
                finalLeftDoor = obj;
            }
            if (obj.name == "finalRightDoor")
            {
                finalRightDoor = obj;
            }

            if (obj.name == "keyA3")
            {
                keyA3 = obj;
                // Only the renderer is turned off; the collider stays under the control of
                // check_CloserPoint_ColliderEnableOrNot until the key is found.
                keyA3.GetComponent<Renderer>().enabled = false;
            }
            if (obj.name == "leftTopDoor")
            {
                leftTopDoor = obj;
            }
            if (obj.name == "leftBottomDoor")
            {
                leftBottomDoor = obj;
            }
            if (obj.name == "rightTopDoor")
            {
                rightTopDoor = obj;
            }
            if (obj.name == "rightBottomDoor")
            {
                rightBottomDoor = obj;
            }
            if (obj.name == "mainDoor")
            {
                mainDoor = obj;
            }
            if (obj.name == "middleRoller")
            {
                middleRoller = obj;
            }
            if (obj.name == "outerRoller")
            {
                outerRoller = obj;
            }

            if (obj.name == "leftRoller1")
            {
                leftRoller1 = obj;
            }
            if (obj.name == "leftRoller2")
            {
                leftRoller2 = obj;
            }
            if (obj.name == "leftRoller3")
            {
                leftRoller3 = obj;
            }
            if (obj.name == "leftRoller4")
            {
                leftRoller4 = obj;
            }

            if (obj.name == "middleSpinner")
            {
                middleSpinner = obj;
            }

            if (obj.name == "rightRoller1")
            {
                rightRoller1 = obj;
            }
            if (obj.name == "rightRoller2")
            {
                rightRoller2 = obj;
            }
            if (obj.name == "rightRoller3")
            {
                rightRoller3 = obj;
            }
            if (obj.name == "rightRoller4")
            {
                rightRoller4 = obj;
            }

            if (obj.name == "spinner")
            {
                spinner = obj;
            }
        }
    }

    /// <summary>
    /// Runs after Awake, so every reference is set. Each call acts only when its saved flag is
    /// true. Running them in stage order matters: setGame4Solved replays close clips on the side
    /// doors after earlier calls played their open clips, and Animation.Play by default stops other
    /// clips on the same layer, so a fully restored game ends with the side doors closed and the
    /// main door open.
    /// </summary>
    void Start()
    {
        setKeyA3Found(Data.churchOrgan_KeyA3Found);
        setKeyA3Solved(Data.churchOrgan_KeyA3Solved);
        setGame1Solved(Data.churchOrgan_Game1Solved);
        setGame2Solved(Data.churchOrgan_Game2Solved);
        setGame3Solved(Data.churchOrgan_Game3Solved);
        setGame4Solved(Data.churchOrgan_Game4Solved);
        setMainRollerSolved(Data.churchOrgan_MainRollerSolved);
        setMazSolved(Data.churchOrgan_MazSolved);
    }

    /// <summary>
    /// Drives all live progress by polling; nothing here is event-driven, so every condition is
    /// re-read each frame.
    /// </summary>
    void Update()
    {
        activate = smoothOrbitCam.isActivate();

        // Called before the activation gate, so the initial roller scramble happens as soon as the
        // camera systems report ready, even while this orbit camera is inactive.
        checkIf_Behavior_IsReady();

        // preventFirstGo must also be true; until then no stage is polled and no puzzle collider
        // is toggled.
        if (activate == true && Data.CameraSystemsAreReady == true && smoothOrbitCam.preventFirstGo == true)
        {
            // Runs first so puzzle colliders match the current close-up before any drag or hit
            // state is read below.
            check_CloserPoint_ColliderEnableOrNot();

            #region detact If Key Is Found Or Not
            // The key stage opens only after sphere_KeyA3Taken. The first branch waits for the key
            // to be hit. The second reveals the key once the flag is set in this session, because
            // a restored key has _setKeyA3Found true.
            if (Data.churchOrgan_KeyA3Found == false && Data.sphere_KeyA3Taken == true)
            {
                detact_KeyA3FoundOrNot();

            }
            else if (Data.churchOrgan_KeyA3Found == true && Data.sphere_KeyA3Taken == true && _setKeyA3Found == false)
            {
                action_KeyA3Found();
            }
            #endregion

            #region detact If Key Rotate is Done or not
            // Every region below follows the same pattern: detect while the stage flag is false
            // and the previous flag is true, then act once the flag is true unless Start already
            // restored it.
            if (Data.churchOrgan_KeyA3Solved == false && Data.churchOrgan_KeyA3Found == true)
            {
                detact_KeyA3SolvedOrNot();
            }
            else if (Data.churchOrgan_KeyA3Solved == true && Data.churchOrgan_KeyA3Found == true && _setKeyA3Solved == false)
            {
                action_KeyA3Solved();
            }
            #endregion

            #region detact If Game1 Is Solved Or Not
            if (Data.churchOrgan_Game1Solved == false && Data.churchOrgan_KeyA3Solved == true)
            {
                detact_Game1SolvedOrNot();
            }
            else if (Data.churchOrgan_Game1Solved == true && Data.churchOrgan_KeyA3Solved == true && _setGame1Solved == false)
            {
                action_Game1Solved();
            }
            #endregion

            #region detact If Game2 Is Solved Or Not
            if (Data.churchOrgan_Game2Solved == false && Data.churchOrgan_Game1Solved == true)
            {
                detact_Game2SolvedOrNot();
            }
            else if (Data.churchOrgan_Game2Solved == true && Data.churchOrgan_Game1Solved == true && _setGame2Solved == false)
            {
                action_Game2Solved();
            }
            #endregion

            #region detact If Game3 Is Solved Or Not
            if (Data.churchOrgan_Game3Solved == false && Data.churchOrgan_Game2Solved == true)
            {
                detact_Game3SolvedOrNot();
            }
            else if (Data.churchOrgan_Game3Solved == true && Data.churchOrgan_Game2Solved == true && _setGame3Solved == false)
            {
                action_Game3Solved();
            }
            #endregion

            #region detact If Game4 Is Solved Or Not
            if (Data.churchOrgan_Game4Solved == false && Data.churchOrgan_Game3Solved == true)
            {
                detact_Game4SolvedOrNot();
            }
            else if (Data.churchOrgan_Game4Solved == true && Data.churchOrgan_Game3Solved == true && _setGame4Solved == false)
            {
                action_Game4Solved();
            }
            #endregion

            #region detact If MainRoller Is Solved Or Not
            if (Data.churchOrgan_MainRollerSolved == false && Data.churchOrgan_Game4Solved == true)
            {
                detact_MainRollerSolvedOrNot();
            }
            else if (Data.churchOrgan_MainRollerSolved == true && Data.churchOrgan_Game4Solved == true && _setMainRollerSolved == false)
            {
                action_MainRollerSolved();
            }
            #endregion

            #region detact If Maz Is Solved or Not
            if (Data.churchOrgan_MazSolved == false && Data.churchOrgan_MainRollerSolved == true)
            {
                detact_MazSolvedOrNot();
            }
            else if (Data.churchOrgan_MazSolved == true && Data.churchOrgan_MainRollerSolved == true && _setMazSolved == false)
            {
                action_MazSolved();
            }
            #endregion

            //시작하고 마우스 못누르게 처리

            if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0)
            {
                // Armed while clickedNull is 0. When the camera has no close-up target, this
                // releases every draggable piece once, then re-arms clickedNotNull so that the
                // next click on CloserPoint2 through CloserPoint6 sets clickedNull back to 0.
                // Leaving a puzzle close-up therefore drops any drag in progress exactly once.
                clickedNull++;
                if (clickedNull == 1)
                {
                    middleRoller.GetComponent<DragRigidbody>().stopDragging();
                    outerRoller.GetComponent<DragRigidbody>().stopDragging();
                    leftRoller1.GetComponent<DragRigidbody>().stopDragging();
                    leftRoller2.GetComponent<DragRigidbody>().stopDragging();
                    leftRoller3.GetComponent<DragRigidbody>().stopDragging();
                    leftRoller4.GetComponent<DragRigidbody>().stopDragging();
                    middleSpinner.GetComponent<DragRigidbody>().stopDragging();
                    rightRoller1.GetComponent<DragRigidbody>().stopDragging();
                    rightRoller2.GetComponent<DragRigidbody>().stopDragging();
                    rightRoller3.GetComponent<DragRigidbody>().stopDragging();
                    rightRoller4.GetComponent<DragRigidbody>().stopDragging();
                    spinner.GetComponent<DragRigidbody>().stopDragging();

                    clickedNotNull = 0;
                }
                else if (clickedNull > 10)
                {
                    clickedNull = 2;
                }
            }
            else if (smoothOrbitCam.clickedTargetCloserPoint != null)
            {
                // Only CloserPoint2 to CloserPoint6 re-arm the release above; these are the
                // close-ups that enable the draggable rollers and spinners.
                if (smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint4") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint5") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint6"))
                {
                    if (clickedNotNull == 0)
                    {
                        clickedNotNull++;
                        if (clickedNotNull == 1)
                        {
                            clickedNull = 0;
                        }
                        else if (clickedNotNull > 10)
                        {
                            clickedNotNull = 2;
                        }
                    }
                }
            }


        }
    }

    /// <summary>
    /// Restores the found key: its collider is turned off so it cannot be hit again, and it is made
    /// visible with physics enabled.
    /// </summary>
    void setKeyA3Found(bool KeyA3Found)
    {
        if (KeyA3Found == true)
        {
            keyA3.GetComponent<Collider>().enabled = false;
            keyA3.GetComponent<Renderer>().enabled = true;
            keyA3.GetComponent<Rigidbody>().isKinematic = false;



            _setKeyA3Found = true;
        }
    }
    /// <summary>
    /// Restores the turned key. Both front rollers are set to the solved value 1, the key is fixed
    /// at 90 degrees on Z and frozen, and the first door is opened.
    /// </summary>
    void setKeyA3Solved(bool KeyA3Solved)
    {
        if (KeyA3Solved == true)
        {
            middleRoller.GetComponent<RotateLikeLocker>().setValue("middleRoller", 1);
            outerRoller.GetComponent<RotateLikeLocker>().setValue("outerRoller", 1);

            keyA3.localEulerAngles = new Vector3(keyA3.localEulerAngles.x, keyA3.localEulerAngles.y, 90.0f);
            keyA3.GetComponent<Rigidbody>().isKinematic = true;

            leftTopDoor.GetComponent<Animation>().Play("leftTopDoor_Open");

            _setKeyA3Solved = true;
        }
    }

    /// <summary>
    /// Restores game 1. The rollers are set to 1 and 1, the same values detact_Game1SolvedOrNot
    /// requires, and their colliders are turned off so they cannot be dragged away from the
    /// solution.
    /// </summary>
    void setGame1Solved(bool Game1Solved)
    {
        if (Game1Solved == true)
        {
            middleRoller.GetComponent<RotateLikeLocker>().setValue("middleRoller", 1);
            outerRoller.GetComponent<RotateLikeLocker>().setValue("outerRoller", 1);

            middleRoller.GetComponent<Collider>().enabled = outerRoller.GetComponent<Collider>().enabled = false;
            leftBottomDoor.GetComponent<Animation>().Play("leftBottomDoor_Open");

            _setGame1Solved = true;
        }
    }
    void setGame2Solved(bool Game2Solved)
    {
        if (Game2Solved == true)
        {
            // leftRoller1, 2 and 4 are set through RotateLikeLocker to 4, 5 and 9, matching the
            // live check. leftRoller3 is posed by a direct 180 degree Z rotation instead of
            // setValue.
            leftRoller1.GetComponent<RotateLikeLocker>().setValue("leftRoller1", 4);
            leftRoller2.GetComponent<RotateLikeLocker>().setValue("leftRoller2", 5);
            leftRoller3.localEulerAngles = new Vector3(leftRoller3.localEulerAngles.x, leftRoller3.localEulerAngles.y, 180.0f);
            leftRoller4.GetComponent<RotateLikeLocker>().setValue("leftRoller4", 9);
            leftRoller1.GetComponent<Collider>().enabled = leftRoller2.GetComponent<Collider>().enabled = leftRoller3.GetComponent<Collider>().enabled = leftRoller4.GetComponent<Collider>().enabled = false;

            rightTopDoor.GetComponent<Animation>().Play("rightTopDoor_Open");

            _setGame2Solved = true;
        }
    }
    void setGame3Solved(bool Game3Solved)
    {
        if (Game3Solved == true)
        {
            // Value 4 matches the target in detact_Game3SolvedOrNot.
            spinner.GetComponent<RotateLikeLocker>().setValue("spinner", 4);
            spinner.GetComponent<Collider>().enabled = false;
            rightBottomDoor.GetComponent<Animation>().Play("rightBottomDoor_Open");

            _setGame3Solved = true;
        }
    }
    void setGame4Solved(bool Game4Solved)
    {
        if (Game4Solved == true)
        {
            // Values 6, 7, 8 and 9 match the targets in detact_Game4SolvedOrNot.
            rightRoller1.GetComponent<RotateLikeLocker>().setValue("rightRoller1", 6);
            rightRoller2.GetComponent<RotateLikeLocker>().setValue("rightRoller2", 7);
            rightRoller3.GetComponent<RotateLikeLocker>().setValue("rightRoller3", 8);
            rightRoller4.GetComponent<RotateLikeLocker>().setValue("rightRoller4", 9);
            rightRoller1.GetComponent<Collider>().enabled = rightRoller2.GetComponent<Collider>().enabled = rightRoller3.GetComponent<Collider>().enabled = rightRoller4.GetComponent<Collider>().enabled = false;

            // Closes all four side doors and opens the main door, the same end state that
            // waitSecondToCloseAllDoor and waitSecondToOpenMainDoor reach live.
            leftTopDoor.GetComponent<Animation>().Play("leftTopDoor_Close");
            leftBottomDoor.GetComponent<Animation>().Play("leftBottomDoor_Close");
            rightTopDoor.GetComponent<Animation>().Play("rightTopDoor_Close");
            rightBottomDoor.GetComponent<Animation>().Play("rightBottomDoor_Close");

            mainDoor.GetComponent<Animation>().Play("mainDoor_Open");

            _setGame4Solved = true;
        }
    }
    void setMainRollerSolved(bool MainRollerSolved)
    {
        if (MainRollerSolved == true)
        {
            middleSpinner.localEulerAngles = new Vector3(middleSpinner.localEulerAngles.x, middleSpinner.localEulerAngles.y, 90.0f);
            middleSpinner.GetComponent<Collider>().enabled = false;

            // Turning CloserPoint6 off removes the main roller close-up. Because
            // check_CloserPoint_ColliderEnableOrNot skips a null field but not an inactive object,
            // the middleSpinner collider is also turned off directly.
            CloserPoint6.SetActive(false);

            Bloom02.gameObject.SetActive(true);

            _setMainRollerSolved = true;
        }
    }
    void setMazSolved(bool MazSolved)
    {
        if (MazSolved == true)
        {
            // Bloom is hidden again once the maze stage is done.
            Bloom02.gameObject.SetActive(false);


            mainDoor.GetComponent<Animation>().Play("mainDoor_Close");
            // Speed is forced to 1 so the open clips play forward at normal rate, whatever speed
            // the clip states held before.
            finalLeftDoor.GetComponent<Animation>()["finalLeftDoor_Open"].speed = finalRightDoor.GetComponent<Animation>()["finalRightDoor_Open"].speed = 1;

            finalLeftDoor.GetComponent<Animation>().Play("finalLeftDoor_Open");
            finalRightDoor.GetComponent<Animation>().Play("finalRightDoor_Open");

            _setMazSolved = true;
        }
    }

    /// <summary>
    /// Once the camera systems are ready, scrambles the game 1 rollers to 9 and 4 unless game 1 is
    /// already solved. The rollers then start away from the 1 and 1 solution, and a restored solve
    /// is not overwritten.
    /// </summary>
    void checkIf_Behavior_IsReady()
    {
        if (Data.CameraSystemsAreReady == true && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;
            if (CameraSystemReadyCounter == 1)
            {
                if (Data.churchOrgan_Game1Solved == false)
                {
                    middleRoller.GetComponent<RotateLikeLocker>().setValue("middleRoller", 9);
                    outerRoller.GetComponent<RotateLikeLocker>().setValue("outerRoller", 4);
                }
            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }
    }

    /// <summary>
    /// Makes each unsolved stage's pieces clickable only while the matching CloserPoint's own
    /// collider is off. For example, when CloserPoint3's collider is enabled, all four left rollers
    /// are disabled, and when it is disabled they are enabled. Solved stages are skipped, so their
    /// pieces keep the collider state their set or action method gave them.
    /// </summary>
    void check_CloserPoint_ColliderEnableOrNot()
    {
        if (CloserPoint1 != null && Data.churchOrgan_KeyA3Found == false)
        {
            // The key's collider is the inverse of CloserPoint1's while the key stage is
            // unfinished.
            keyA3.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
        }
        if (CloserPoint1 != null && Data.churchOrgan_KeyA3Solved == false)
        {
            keyA3.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
        }
        if (CloserPoint2 != null && Data.churchOrgan_Game1Solved == false)
        {
            middleRoller.GetComponent<Collider>().enabled = outerRoller.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
        }

        if (CloserPoint3 != null && Data.churchOrgan_Game2Solved == false)
        {
            leftRoller1.GetComponent<Collider>().enabled = leftRoller2.GetComponent<Collider>().enabled = leftRoller3.GetComponent<Collider>().enabled = leftRoller4.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
        }

        if (CloserPoint4 != null && Data.churchOrgan_Game3Solved == false)
        {
            spinner.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
        }

        if (CloserPoint5 != null && Data.churchOrgan_Game4Solved == false)
        {
            rightRoller1.GetComponent<Collider>().enabled = rightRoller2.GetComponent<Collider>().enabled = rightRoller3.GetComponent<Collider>().enabled = rightRoller4.GetComponent<Collider>().enabled = !CloserPoint5.GetComponent<Collider>().enabled;
        }

        if (CloserPoint6 != null && Data.churchOrgan_MainRollerSolved == false)
        {
            middleSpinner.GetComponent<Collider>().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
        }
    }

    /// <summary>
    /// Marks the key found on the first frame its CheckWasHit reports a hit. It then plays the
    /// insert sound and saves at once, so the flag survives a reload.
    /// </summary>
    void detact_KeyA3FoundOrNot()
    {
        if (keyA3.GetComponent<CheckWasHit>().targetWasHit == true && KeyA3FoundCounter1 == 0)
        {
            KeyA3FoundCounter1++;
            if (KeyA3FoundCounter1 == 1)
            {
                Data.churchOrgan_KeyA3Found = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("keyInsert"));

                // Saves with the default call when no current file name is set, otherwise under
                // Data.curFileName; every detection below saves the same way.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();

                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);

                }
            }
            else if (KeyA3FoundCounter1 > 10)
            {
                KeyA3FoundCounter1 = 2;
            }
        }
    }
    /// <summary>
    /// Live reaction to finding the key: it is shown and given physics. The counter keeps this to
    /// one frame even though Update keeps calling it while _setKeyA3Found stays false.
    /// </summary>
    void action_KeyA3Found()
    {
        //눈에 보이지도 않으면. 눈에보이게 만든다음 처리.
        if (Data.churchOrgan_KeyA3Found == true && KeyA3FoundCounter2 == 0)
        {
            KeyA3FoundCounter2++;

            if (KeyA3FoundCounter2 == 1)
            {
                keyA3.GetComponent<Renderer>().enabled = true;
                keyA3.GetComponent<Rigidbody>().isKinematic = false;
            }
            else if (KeyA3FoundCounter2 > 10)
            {
                KeyA3FoundCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Compares RotateLikeSmooth.percent to exactly 100, so the stage completes only when the turn
    /// reports exactly 100, not a value close to it.
    /// </summary>
    void detact_KeyA3SolvedOrNot()
    {
        if (keyA3.GetComponent<RotateLikeSmooth>().percent == 100 && KeyA3SolvedCounter1 == 0)
        {
            KeyA3SolvedCounter1++;
            if (KeyA3SolvedCounter1 == 1)
            {
                Data.churchOrgan_KeyA3Solved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("keyOpen"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();

                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);

                }
            }
            else if (KeyA3SolvedCounter1 > 10)
            {
                KeyA3SolvedCounter1 = 2;
            }
        }
    }
    /// <summary>
    /// Live reaction to the key turn. The key is snapped to 90 degrees, made non-interactive and
    /// frozen, and the camera moves to the side view.
    /// </summary>
    void action_KeyA3Solved()
    {
        //문을열고, 특정한곳으로 이동.
        if (Data.churchOrgan_KeyA3Solved == true && KeyA3SolvedCounter2 == 0)
        {
            KeyA3SolvedCounter2++;
            if (KeyA3SolvedCounter2 == 1)
            {
                keyA3.localEulerAngles = new Vector3(keyA3.localEulerAngles.x, keyA3.localEulerAngles.y, 90.0f);

                keyA3.GetComponent<Collider>().enabled = false;
                keyA3.GetComponent<Rigidbody>().isKinematic = true;
                smoothOrbitCam.moveToCloserPoint(keyA3Solved_OtherView);
                // The 1.5 second delay lets the camera move start before the door sound and
                // animation play.
                StartCoroutine(waitSecondToOpenLeftTopDoor(1.5f));
            }
            else if (KeyA3SolvedCounter2 > 10)
            {
                KeyA3SolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Counter1 doubles as a release guard. For example, while either roller is dragged, the first
    /// frame plays the gear sound and sets Counter1 to 1, so the solution check below fails. When
    /// both are released Counter1 returns to 0, and if both values read 1 the stage is solved on
    /// that frame. A solve is therefore recorded only after the drag ends.
    /// </summary>
    void detact_Game1SolvedOrNot()
    {
        if ((middleRoller.GetComponent<DragRigidbody>().pressing == true || outerRoller.GetComponent<DragRigidbody>().pressing == true))
        {
            if (Game1SolvedCounter1 == 0)
            {

                Game1SolvedCounter1++;
                if (Game1SolvedCounter1 == 1)
                {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("gearUp"));

                }
            }
        }
        else if (middleRoller.GetComponent<DragRigidbody>().pressing == false && outerRoller.GetComponent<DragRigidbody>().pressing == false)
        {
            Game1SolvedCounter1 = 0;
        }
        // Requires Counter1 at 0, that is, no roller is being held, before accepting the 1 and 1
        // combination.
        if (middleRoller.GetComponent<RotateLikeLocker>().curValue == 1 && outerRoller.GetComponent<RotateLikeLocker>().curValue == 1 && Game1SolvedCounter1 == 0)
        {
            Game1SolvedCounter1++;

            if (Game1SolvedCounter1 == 1)
            {
                Data.churchOrgan_Game1Solved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound2"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();

                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);

                }
            }
            else if (Game1SolvedCounter1 > 10)
            {
                Game1SolvedCounter1 = 2;
            }
        }

    }
    /// <summary>
    /// Live reaction to game 1. The rollers are locked by turning their colliders off, the camera
    /// moves to the game 1 view, and after 1.5 seconds the door coroutine runs; despite its name,
    /// that coroutine opens leftBottomDoor.
    /// </summary>
    void action_Game1Solved()
    {
        if (Data.churchOrgan_Game1Solved == true && Game1SolvedCounter2 == 0)
        {
            Game1SolvedCounter2++;
            if (Game1SolvedCounter2 == 1)
            {
                middleRoller.GetComponent<Collider>().enabled = outerRoller.GetComponent<Collider>().enabled = false;
                smoothOrbitCam.moveToCloserPoint(game1Solved_OtherView);
                StartCoroutine(waitSecondToCloseLeftTopDoor(1.5f));
            }
            else if (Game1SolvedCounter2 > 10)
            {
                Game1SolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Same release-guarded pattern as game 1 over the four left rollers. The sound plays when any
    /// roller is grabbed, and the reset needs all four released.
    /// </summary>
    void detact_Game2SolvedOrNot()
    {
        if (leftRoller1.GetComponent<DragRigidbody>().pressing == true || leftRoller2.GetComponent<DragRigidbody>().pressing == true || leftRoller3.GetComponent<DragRigidbody>().pressing == true || leftRoller4.GetComponent<DragRigidbody>().pressing == true)
        {
            if (Game2SolvedCounter1 == 0)
            {

                Game2SolvedCounter1++;
                if (Game2SolvedCounter1 == 1)
                {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("woodRoller"));

                }
            }
        }
        else if (leftRoller1.GetComponent<DragRigidbody>().pressing == false && leftRoller2.GetComponent<DragRigidbody>().pressing == false && leftRoller3.GetComponent<DragRigidbody>().pressing == false && leftRoller4.GetComponent<DragRigidbody>().pressing == false)
        {
            Game2SolvedCounter1 = 0;
        }

        // Target combination is 4, 5, 6 and 9 for leftRoller1 to leftRoller4, checked only while
        // no left roller is held.
        if (leftRoller1.GetComponent<RotateLikeLocker>().curValue == 4 && leftRoller2.GetComponent<RotateLikeLocker>().curValue == 5 && leftRoller3.GetComponent<RotateLikeLocker>().curValue == 6 && leftRoller4.GetComponent<RotateLikeLocker>().curValue == 9 && Game2SolvedCounter1 == 0)
        {
            Game2SolvedCounter1++;

            if (Game2SolvedCounter1 == 1)
            {
                Data.churchOrgan_Game2Solved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound2"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();

                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);

                }
            }
            else if (Game2SolvedCounter1 > 10)
            {
                Game2SolvedCounter1 = 2;
            }
        }
    }
    /// <summary>
    /// Live reaction to game 2: the left rollers are locked, the camera moves, and rightTopDoor
    /// opens after 1.5 seconds.
    /// </summary>
    void action_Game2Solved()
    {
        if (Data.churchOrgan_Game2Solved == true && Game2SolvedCounter2 == 0)
        {
            Game2SolvedCounter2++;
            if (Game2SolvedCounter2 == 1)
            {
                leftRoller1.GetComponent<Collider>().enabled = leftRoller2.GetComponent<Collider>().enabled = leftRoller3.GetComponent<Collider>().enabled = leftRoller4.GetComponent<Collider>().enabled = false;
                smoothOrbitCam.moveToCloserPoint(game2Solved_OtherView);
                StartCoroutine(waitSecondToOpenRightTopDoor(1.5f));
            }
            else if (Game2SolvedCounter2 > 10)
            {
                Game2SolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Single-piece version of the release guard: holding the spinner plays the gear sound once,
    /// and releasing it resets Counter1 so the value check can pass.
    /// </summary>
    void detact_Game3SolvedOrNot()
    {
        if (spinner.GetComponent<DragRigidbody>().pressing == true && Game3SolvedCounter1 == 0)
        {

            Game3SolvedCounter1++;
            if (Game3SolvedCounter1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("gearUp"));

            }
        }
        else if (spinner.GetComponent<DragRigidbody>().pressing == false)
        {
            Game3SolvedCounter1 = 0;
        }
        // The spinner must rest at value 4 with no drag in progress.
        if (spinner.GetComponent<RotateLikeLocker>().curValue == 4 && Game3SolvedCounter1 == 0)
        {
            Game3SolvedCounter1++;

            if (Game3SolvedCounter1 == 1)
            {
                Data.churchOrgan_Game3Solved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound2"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();

                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);

                }
            }
            else if (Game3SolvedCounter1 > 10)
            {
                Game3SolvedCounter1 = 2;
            }
        }
    }
    /// <summary>
    /// Live reaction to game 3; the coroutine it starts opens rightBottomDoor after 1.5 seconds.
    /// </summary>
    void action_Game3Solved()
    {
        if (Data.churchOrgan_Game3Solved == true && Game3SolvedCounter2 == 0)
        {
            Game3SolvedCounter2++;
            if (Game3SolvedCounter2 == 1)
            {
                spinner.GetComponent<Collider>().enabled = false;
                smoothOrbitCam.moveToCloserPoint(game3Solved_OtherView);
                StartCoroutine(waitSecondToCloseRightTopDoor(1.5f));
            }
            else if (Game3SolvedCounter2 > 10)
            {
                Game3SolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Same release-guarded pattern over the four right rollers, with the roller sound on grab.
    /// </summary>
    void detact_Game4SolvedOrNot()
    {
        if (rightRoller1.GetComponent<DragRigidbody>().pressing == true || rightRoller2.GetComponent<DragRigidbody>().pressing == true || rightRoller3.GetComponent<DragRigidbody>().pressing == true || rightRoller4.GetComponent<DragRigidbody>().pressing == true)
        {
            if (Game4SolvedCounter1 == 0)
            {

                Game4SolvedCounter1++;
                if (Game4SolvedCounter1 == 1)
                {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("rollerSound"));

                }
            }
        }
        else if (rightRoller1.GetComponent<DragRigidbody>().pressing == false && rightRoller2.GetComponent<DragRigidbody>().pressing == false && rightRoller3.GetComponent<DragRigidbody>().pressing == false && rightRoller4.GetComponent<DragRigidbody>().pressing == false)
        {
            Game4SolvedCounter1 = 0;
        }

        // Target combination is 6, 7, 8 and 9 for rightRoller1 to rightRoller4.
        if (rightRoller1.GetComponent<RotateLikeLocker>().curValue == 6 && rightRoller2.GetComponent<RotateLikeLocker>().curValue == 7 && rightRoller3.GetComponent<RotateLikeLocker>().curValue == 8 && rightRoller4.GetComponent<RotateLikeLocker>().curValue == 9 && Game4SolvedCounter1 == 0)
        {
            Game4SolvedCounter1++;

            if (Game4SolvedCounter1 == 1)
            {
                Data.churchOrgan_Game4Solved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound2"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();

                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);

                }
            }
            else if (Game4SolvedCounter1 > 10)
            {
                Game4SolvedCounter1 = 2;
            }
        }
    }
    /// <summary>
    /// Live reaction to game 4. The right rollers are locked and the camera moves, then
    /// waitSecondToCloseAllDoor closes the four side doors and chains into opening the main door.
    /// </summary>
    void action_Game4Solved()
    {
        if (Data.churchOrgan_Game4Solved == true && Game4SolvedCounter2 == 0)
        {
            Game4SolvedCounter2++;
            if (Game4SolvedCounter2 == 1)
            {
                rightRoller1.GetComponent<Collider>().enabled = rightRoller2.GetComponent<Collider>().enabled = rightRoller3.GetComponent<Collider>().enabled = rightRoller4.GetComponent<Collider>().enabled = false;
                smoothOrbitCam.moveToCloserPoint(game4Solved_OtherView);

                StartCoroutine(waitSecondToCloseAllDoor(1.5f));
            }
            else if (Game4SolvedCounter2 > 10)
            {
                Game4SolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// The middle spinner is judged by RotateLikeSmooth.percent instead of a locker value, and it
    /// is accepted only after release, as in the games above.
    /// </summary>
    void detact_MainRollerSolvedOrNot()
    {
        if (middleSpinner.GetComponent<DragRigidbody>().pressing == true && MainRollerSolvedCounter1 == 0)
        {

            MainRollerSolvedCounter1++;
            if (MainRollerSolvedCounter1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("woodSlide3"));

            }
        }
        else if (middleSpinner.GetComponent<DragRigidbody>().pressing == false)
        {
            MainRollerSolvedCounter1 = 0;
        }

        // Exactly 100 percent is required, as with the key turn.
        if (middleSpinner.GetComponent<RotateLikeSmooth>().percent == 100 && MainRollerSolvedCounter1 == 0)
        {
            MainRollerSolvedCounter1++;

            if (MainRollerSolvedCounter1 == 1)
            {
                Data.churchOrgan_MainRollerSolved = true;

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
            else if (MainRollerSolvedCounter1 > 10)
            {
                MainRollerSolvedCounter1 = 2;
            }
        }

    }
    /// <summary>
    /// Live reaction to the main roller. Its collider and close-up point are removed, and the bloom
    /// appears after a short delay instead of at once as it does in setMainRollerSolved.
    /// </summary>
    void action_MainRollerSolved()
    {
        if (Data.churchOrgan_MainRollerSolved == true && MainRollerSolvedCounter2 == 0)
        {
            MainRollerSolvedCounter2++;
            if (MainRollerSolvedCounter2 == 1)
            {
                middleSpinner.GetComponent<Collider>().enabled = false;
                CloserPoint6.SetActive(false);

                // Delay of 0.2 seconds before the bloom object is shown.
                StartCoroutine(waitSecondToActivateBloom(0.2f));
            }
            else if (MainRollerSolvedCounter2 > 10)
            {
                MainRollerSolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Has two jobs: it switches into the maze room when the player finishes moving to
    /// CloserPoint7, and it marks the maze solved once the maze room reports success and the view
    /// is no longer at that point. The entry part runs only while the camera's hitObject is
    /// CloserPoint7.
    /// </summary>
    void detact_MazSolvedOrNot()
    {
        if (smoothOrbitCam.hitObject != null && smoothOrbitCam.hitObject.transform.name.Equals("CloserPoint7"))
        {
            if (CloserPoint7.GetComponent<SmoothOrbitViewchanger>().isEnd == true && isEndCount1 == 0)
            {
                isEndCount1++;
                if (isEndCount1 == 1)
                {
                    // activateCount is reset before the room is shown, so the maze room's own
                    // start-up logic starts from its initial count.
                    mazRoom.GetComponent<MazRoomBehavior>().activateCount = 0;

                    mazRoom.gameObject.SetActive(true);

                    // The main orbit camera is switched off before the small room camera is
                    // switched on. While this camera is inactive, Update skips all stage polling,
                    // including this method.
                    smoothOrbitCam.setCamera_AudioEnable(false);
                    smoothOrbitCam.setActivate(false);


                    smoothOrbit_smallRoom.setActivate(true);
                    smoothOrbit_smallRoom.setCamera_AudioEnable(true);

                    // The white overlay is turned on and faded out over 0.5 seconds to cover the
                    // camera switch.
                    Data.screenFadeInWhite.gameObject.SetActive(true);

                    Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);


                    // Re-arms the leaving branch so a later isEnd false can reset isEndCount1 for
                    // the next arrival.
                    isEndCount2 = 0;
                }
                else if (isEndCount1 > 10)
                {
                    isEndCount1 = 2;
                }
            }
            else if (CloserPoint7.GetComponent<SmoothOrbitViewchanger>().isEnd == false && isEndCount2 == 0)
            {
                isEndCount2++;
                if (isEndCount2 == 1)
                {
                    // Leaving CloserPoint7 re-arms the arrival branch above.
                    isEndCount1 = 0;
                }
                else if (isEndCount2 > 10)
                {
                    isEndCount2 = 2;
                }

            }
        }
        // Requires isEnd to be false, so the solve is recorded only once the view has left
        // CloserPoint7. It also reads CloserPoint7 even when the hitObject check above did not
        // pass.
        if (Data.mazRoomSolved_MazRoomSolved == true && MazSolvedCounter1 == 0&&CloserPoint7.GetComponent<SmoothOrbitViewchanger>().isEnd==false)
        {
            MazSolvedCounter1++;
            if (MazSolvedCounter1 == 1)
            {
                Data.churchOrgan_MazSolved = true;
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();

                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);

                }
            }
            else if (MazSolvedCounter1 > 10)
            {
                MazSolvedCounter1 = 2;
            }
        }
    }
    /// <summary>
    /// Live reaction to the maze. The camera returns to its first layer, then after 1.5 seconds the
    /// final door sequence starts.
    /// </summary>
    void action_MazSolved()
    {
        if (Data.churchOrgan_MazSolved == true && MazSolvedCounter2 == 0)
        {
            MazSolvedCounter2++;
            if (MazSolvedCounter2 == 1)
            {
                smoothOrbitCam.backToFirstLayer();

                StartCoroutine(waitSecondToCloseMainDoor(1.5f));
            }
            else if (MazSolvedCounter2 > 10)
            {
                MazSolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Each door coroutine reads activate once, before waiting. If the camera is inactive at that
    /// moment, the coroutine ends without sound or animation. A change of activate during the wait
    /// is not seen.
    /// </summary>
    IEnumerator waitSecondToOpenLeftTopDoor(float second)
    {
        if (activate == true)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("rustedDoor4"));

            leftTopDoor.GetComponent<Animation>().Play("leftTopDoor_Open");
        }
    }

    /// <summary>
    /// Plays the leftBottomDoor open clip, which is the reaction to game 1.
    /// </summary>
    IEnumerator waitSecondToCloseLeftTopDoor(float second)
    {
        if (activate == true)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("rustedDoor5"));

            leftBottomDoor.GetComponent<Animation>().Play("leftBottomDoor_Open");
        }
    }

    IEnumerator waitSecondToOpenRightTopDoor(float second)
    {
        if (activate == true)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("rustedDoor6"));

            rightTopDoor.GetComponent<Animation>().Play("rightTopDoor_Open");
        }
    }

    /// <summary>
    /// Plays the rightBottomDoor open clip, which is the reaction to game 3.
    /// </summary>
    IEnumerator waitSecondToCloseRightTopDoor(float second)
    {
        if (activate == true)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("rustedDoor3"));

            rightBottomDoor.GetComponent<Animation>().Play("rightBottomDoor_Open");
        }
    }

    /// <summary>
    /// Plays all four door sounds on the same frame, since PlayOneShot overlaps clips, then closes
    /// the side doors.
    /// </summary>
    IEnumerator waitSecondToCloseAllDoor(float second)
    {
        if (activate == true)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("rustedDoor3"));
            _audio.PlayOneShot(Sfx.getSound("rustedDoor4"));
            _audio.PlayOneShot(Sfx.getSound("rustedDoor5"));
            _audio.PlayOneShot(Sfx.getSound("rustedDoor6"));

            leftTopDoor.GetComponent<Animation>().Play("leftTopDoor_Close");
            leftBottomDoor.GetComponent<Animation>().Play("leftBottomDoor_Close");
            rightTopDoor.GetComponent<Animation>().Play("rightTopDoor_Close");
            rightBottomDoor.GetComponent<Animation>().Play("rightBottomDoor_Close");

            // The main door opens 1 second after the side doors start closing.
            StartCoroutine(waitSecondToOpenMainDoor(1));
        }
    }
    IEnumerator waitSecondToOpenMainDoor(float second)
    {
        if (activate == true)
        {
            yield return new WaitForSeconds(second);


            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("rustedDoor7"));

            mainDoor.GetComponent<Animation>().Play("mainDoor_Open");
        }
    }

    /// <summary>
    /// Start of the final chain. From action_MazSolved it runs 1.5 s to here, then 1.5 s to the
    /// observe camera, 1 s to the doors opening and 3 s back, about 7 seconds in all.
    /// Data.cannotTouch stays true from this point until the last step.
    /// </summary>
    IEnumerator waitSecondToCloseMainDoor(float second)
    {
        if (activate == true)
        {
            yield return new WaitForSeconds(second);

            Data.cannotTouch = true;

            // Bloom is hidden again here; setMazSolved does the same when restoring.
            Bloom02.gameObject.SetActive(false);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("rustedDoor7"));

            mainDoor.GetComponent<Animation>().Play("mainDoor_Close");

            StartCoroutine(waitSecondForObserveCamera_Door1(1.5f));
        }
    }
    /// <summary>
    /// Hands view and audio from the orbit camera to the final door camera. This and the following
    /// steps do not check activate, so once started they always run to the end.
    /// </summary>
    IEnumerator waitSecondForObserveCamera_Door1(float second)
    {
        yield return new WaitForSeconds(second);

        smoothOrbitCam.setAudioEnable(false);
        smoothOrbitCam.setActivate(false);


        observeCamera_finalDoor.GetComponent<AudioListener>().enabled = true;
        observeCamera_finalDoor.GetComponent<Camera>().enabled = true;


        StartCoroutine(waitSecondToOpenDoor1(1));
    }
    /// <summary>
    /// The clip speeds are forced to 1 before playing, as in setMazSolved, so both final doors open
    /// forward together.
    /// </summary>
    IEnumerator waitSecondToOpenDoor1(float second)
    {
        yield return new WaitForSeconds(second);

        finalLeftDoor.GetComponent<Animation>()["finalLeftDoor_Open"].speed = finalRightDoor.GetComponent<Animation>()["finalRightDoor_Open"].speed = 1;


        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("rustedDoor8"));

        finalLeftDoor.GetComponent<Animation>().Play("finalLeftDoor_Open");
        finalRightDoor.GetComponent<Animation>().Play("finalRightDoor_Open");



        StartCoroutine(waitSecondToGoBackLastCameraSystem(3));
    }
    /// <summary>
    /// Returns control after 3 seconds by disabling the observe camera, re-enabling the orbit
    /// camera and its audio, and lifting cannotTouch.
    /// </summary>
    IEnumerator waitSecondToGoBackLastCameraSystem(float second)
    {
        yield return new WaitForSeconds(second);

        observeCamera_finalDoor.GetComponent<AudioListener>().enabled = false;
        observeCamera_finalDoor.GetComponent<Camera>().enabled = false;

        smoothOrbitCam.setAudioEnable(true);
        smoothOrbitCam.setActivate(true);

        Data.cannotTouch = false;
    }

    /// <summary>
    /// Shows the bloom after the given delay; it is used only by action_MainRollerSolved.
    /// </summary>
    IEnumerator waitSecondToActivateBloom(float second)
    {
        yield return new WaitForSeconds(second);

        Bloom02.gameObject.SetActive(true);
    }

    /// <summary>
    /// Latches for the drag release logic in Update. clickedNull is 0 while armed to release all
    /// pieces, and clickedNotNull is 0 while armed to re-arm it on the next puzzle close-up.
    /// </summary>
    int clickedNull = 0, clickedNotNull = 0;



    /// <summary>
    /// Set in Awake from this object's AudioSource. Every sound sets volume to 0.5 before
    /// PlayOneShot, so each one-shot is scaled by that volume.
    /// </summary>
    [HideInInspector]
    public AudioSource _audio;
}
