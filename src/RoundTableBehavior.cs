/*
 * Runs a chain of puzzle mechanisms on a round table: drawers, keys, a sliding-stone grid, a wing
 * piece and a set of number rollers, ending with the exit door opening. Awake caches child
 * transforms by name, and Start registers some of them in Data.removeableObjects and replays saved
 * progress from the Data flags with no delays. Each frame that the orbit camera is active and
 * ready, Update runs a detect step that watches a component flag, sets the Data flag, plays a
 * sound and saves. On a later frame an action step plays the transition once, often through
 * chained coroutines. Counters keep the detect and action steps of a mechanism from repeating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// Needs an AudioSource on the same GameObject, the eight CloserPoint objects, the camera script
/// and the child names matched in Awake and Start. Start reads sunnyKeyHolder, drawer3, wing and
/// key4 without null checks, so a hierarchy missing any of them fails there.
/// </summary>
public class RoundTableBehavior : MonoBehaviour
{
    /// <summary>
    /// Copy of smoothOrbitCam.isActivate(), taken at the top of every Update. The delay coroutines
    /// read it once, before their wait, and do nothing at all if it was false at that moment.
    /// </summary>
    private bool activate;

    public SmoothOrbitCam smoothOrbitCam;
    /// <summary>
    /// Each CloserPoint guards one part, as check_CloserPoint_ColliderEnableOrNot shows: 1 drawer3,
    /// 2 sliderRight, 3 key3 and sunnyKey2, 4 the grid stones, 5 wing, 6 cover_Left and key4, 7
    /// xKey, 8 the rollers. A part's collider is on only while its CloserPoint's collider is off,
    /// and solved steps deactivate their CloserPoint.
    /// </summary>
    public GameObject CloserPoint1, CloserPoint2, CloserPoint3, CloserPoint4, CloserPoint5, CloserPoint6, CloserPoint7, CloserPoint8;
    /// <summary>
    /// Targets handed to smoothOrbitCam.moveToCloserPoint by the action steps:
    /// drawer3Solved_OtherView after drawer3, key3Solved_OtherView after the sunny key,
    /// jiugonggeSolved_OtherView after the grid, xKeyFound_OtherView after the x key and
    /// addNumSolved_OtherView after the rollers.
    /// </summary>
    public GameObject key3Solved_OtherView, jiugonggeSolved_OtherView, drawer3Solved_OtherView, xKeyFound_OtherView, addNumSolved_OtherView;
    /// <summary>
    /// Used only at the end of the roller puzzle. observeCamera_ExitDoor is switched on with its
    /// AudioListener while the orbit camera is off, exitDoor plays exitDoor_Open, and then control
    /// goes back to the orbit camera.
    /// </summary>
    public Transform exitDoor;
    public Camera observeCamera_ExitDoor;

    /// <summary>
    /// Raised from 0 to 1 by checkIf_Behavior_IsReady on the first frame that
    /// Data.CameraSystemsAreReady is true. It stays at 1 afterwards, because that method only acts
    /// while the counter is 0.
    /// </summary>
    private int CameraSystemReadyCounter;

    /// <summary>
    /// Filled in Awake and Start by exact name match on children. A name that is absent from the
    /// hierarchy leaves its field null, and the first GetComponent call on it throws.
    /// </summary>
    private Transform key3, drawer1, cover_Right, drawer2, drawer3, xKey, sliderRight, roller, roller1, roller2, roller3, roller5, roller6, roller7, roller8,
        jiugongge, jiugongge1, jiugongge2, jiugongge3, jiugongge4, jiugongge5, jiugongge6, jiugongge7, empty, keyHolder, sunnyKeyHolder,
        sunnyKey2, wing, cover_Left, key4;

    // Mechanisms Solved or not (local bools)
    private bool _setDrawer3Solved, _setSliderRightTaken, _setKey3Found, _setKey3Solved, _setSunnyKeyFound, _setJiugonggeSolved,
        _setWingsTaken, _setKey4Taken, _setXKeyFound, _setAddNumSolved;

    // Mechanisms grab or click possibility (counters)
    private int SliderRightTakenCounter1 = 0;
    /// <summary>
    /// In each pair, Counter1 gates the detect_ method and Counter2 gates the action_ method. A
    /// value of 0 means the step has not fired, and the increment to 1 runs the step. Since the
    /// guard asks for 0, the counter then stays at 1. The exceptions are AddNumSolvedCounter1 and
    /// Key4TakenCounter1, which their detect methods also reset to 0 while nothing is pressed.
    /// </summary>
    private int SliderRightTakenCounter2 = 0;
    private int Drawer3SolvedCounter1 = 0;
    private int Drawer3SolvedCounter2 = 0;

    private int Key3FoundCounter1 = 0;
    private int Key3FoundCounter2 = 0;
    private int Key3SolvedCounter1 = 0;
    private int Key3SolvedCounter2 = 0;

    private int SunnyKeyFoundCounter1 = 0;
    private int SunnyKeyFoundCounter2 = 0;
    private int JiugonggeSolvedCounter1 = 0;
    private int JiugonggeSolvedCounter2 = 0;

    private int WingsTakenCounter1 = 0;
    private int WingsTakenCounter2 = 0;
    private int Key4TakenCounter1 = 0;
    private int Key4TakenCounter2 = 0;

    private int XKeyFoundCounter1 = 0;
    private int XKeyFoundCounter2 = 0;
    private int AddNumSolvedCounter1 = 0;
    private int AddNumSolvedCounter2 = 0;

    // clicking on jiugongge
    private int stoneCounter = 0;
    /// <summary>
    /// Local positions of the nine grid cells, indexed [row, column]. Start fills them in: the row
    /// sets x, the column sets z, and every cell shares the same y.
    /// </summary>
    private Vector3[,] stonePos;
    /// <summary>
    /// Records which stone transform currently sits in each cell. Moves only swap entries, so the
    /// nine entries set in Start are kept, just reordered. detect_JiugonggeSolvedOrNot writes each
    /// entry's position from stonePos, so this array, not the scene, decides where the stones are.
    /// </summary>
    private Transform[,] stoneTransform;
    /// <summary>
    /// clickedStone holds the stone whose touch was just acted on, so that one touch moves it only
    /// once; it is cleared when that stone's hasBeenTouched goes false. tempStone is scratch space
    /// for swapStones.
    /// </summary>
    private Transform clickedStone, tempStone;

    // for add_Num Game click on other area
    private int clickedNull, clickedNotNull;
    
    /// <summary>
    /// Fetched in Awake and shared by every sound cue in this class. Each cue sets volume right
    /// before its PlayOneShot call.
    /// </summary>
    [HideInInspector]
    public AudioSource _audio;

    /// <summary>
    /// Runs before Start, so the fields cached here are ready when Start searches sunnyKeyHolder
    /// and drawer3. It walks only the direct children of this object and, below those, only the
    /// children of drawer1 and drawer2; a child with any other name is ignored. Parts that must not
    /// be used yet get their collider or renderer switched off here.
    /// </summary>
    void Awake()
    {
        _audio = GetComponent<AudioSource>();

        // set tag in children so we can get it go further.
        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "key3":
                    key3 = child;
                    // key3 starts invisible. setKey3Found or action_Key3Found shows it and makes
                    // its Rigidbody non-kinematic once the key counts as found.
                    key3.GetComponent<Renderer>().enabled = false;
                    break;
                case "keyHolder":
                    keyHolder = child;
                    break;
                case "sunnyKeyHolder":
                    sunnyKeyHolder = child;
                    break;
                case "drawer1":
                    drawer1 = child;

                    foreach (Transform drawer1_Child in drawer1)
                    {
                        switch (drawer1_Child.name)
                        {
                            case "cover_Left":
                                cover_Left = drawer1_Child;
                                break;
                            case "cover_Right":
                                cover_Right = drawer1_Child;
                                break;
                            case "drawer3":
                                drawer3 = drawer1_Child;
                                break;

                            case "jiugongge":
                                jiugongge = drawer1_Child;
                                // The stones start unclickable.
                                // check_CloserPoint_ColliderEnableOrNot turns their colliders on
                                // once the sunny key is found and CloserPoint4's collider is off.
                                jiugongge.GetComponent<Collider>().enabled = false;
                                break;
                            case "jiugongge1":
                                jiugongge1 = drawer1_Child;
                                jiugongge1.GetComponent<Collider>().enabled = false;
                                break;
                            case "jiugongge2":
                                jiugongge2 = drawer1_Child;
                                jiugongge2.GetComponent<Collider>().enabled = false;
                                break;
                            case "jiugongge3":
                                jiugongge3 = drawer1_Child;
                                jiugongge3.GetComponent<Collider>().enabled = false;
                                break;
                            case "jiugongge4":
                                jiugongge4 = drawer1_Child;
                                jiugongge4.GetComponent<Collider>().enabled = false;
                                break;
                            case "jiugongge5":
                                jiugongge5 = drawer1_Child;
                                jiugongge5.GetComponent<Collider>().enabled = false;
                                break;
                            case "jiugongge6":
                                jiugongge6 = drawer1_Child;
                                jiugongge6.GetComponent<Collider>().enabled = false;
                                break;
                            case "jiugongge7":
                                jiugongge7 = drawer1_Child;
                                jiugongge7.GetComponent<Collider>().enabled = false;
                                break;

                            case "empty":
                                empty = drawer1_Child;
                                break;

                            case "wing":
                                wing = drawer1_Child;
                                // wing and key4 start unclickable. The CloserPoint5 and
                                // CloserPoint6 checks in check_CloserPoint_ColliderEnableOrNot
                                // turn their colliders on later.
                                wing.GetComponent<Collider>().enabled = false;
                                break;
                            case "key4":
                                key4 = drawer1_Child;
                                key4.GetComponent<Collider>().enabled = false;
                                break;
                        }
                    }
                    break;
                case "drawer2":
                    drawer2 = child;

                    foreach (Transform drawer2_Child in drawer2)
                    {
                        switch (drawer2_Child.name)
                        {
                            case "roller":
                                roller = drawer2_Child;
                                // The eight rollers start unclickable. The CloserPoint8 check
                                // switches them on once the x key is found and that CloserPoint's
                                // collider is off.
                                roller.GetComponent<Collider>().enabled = false;
                                break;
                            case "roller1":
                                roller1 = drawer2_Child;
                                roller1.GetComponent<Collider>().enabled = false;
                                break;
                            case "roller2":
                                roller2 = drawer2_Child;
                                roller2.GetComponent<Collider>().enabled = false;
                                break;
                            case "roller3":
                                roller3 = drawer2_Child;
                                roller3.GetComponent<Collider>().enabled = false;
                                break;
                            case "roller5":
                                roller5 = drawer2_Child;
                                roller5.GetComponent<Collider>().enabled = false;
                                break;
                            case "roller6":
                                roller6 = drawer2_Child;
                                roller6.GetComponent<Collider>().enabled = false;
                                break;
                            case "roller7":
                                roller7 = drawer2_Child;
                                roller7.GetComponent<Collider>().enabled = false;
                                break;
                            case "roller8":
                                roller8 = drawer2_Child;
                                roller8.GetComponent<Collider>().enabled = false;
                                break;
                            case "xKey":
                                xKey = drawer2_Child;
                                // xKey is hidden until found. setXKeyFound and action_XKeyFound
                                // show it again but keep its collider off.
                                xKey.GetComponent<Renderer>().enabled = false;
                                break;
                        }
                    }
                    break;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // set tag in children so we can get it go further.
        foreach (Transform child in sunnyKeyHolder)
        {
            // sunnyKeyHolder and drawer3 were set in Awake; if either is missing, the foreach
            // throws. Only direct children are searched.
            if (child.name.Equals("sunnyKey2"))
            {
                sunnyKey2 = child;

                // Add this to our global Dictionary
                Data.removeableObjects.Add("sunnyKey2", sunnyKey2);
                // The chained assignment sets the collider's enabled to false and passes that
                // false on to the renderer. The key is therefore both hidden and unclickable until
                // found.
                sunnyKey2.GetComponent<Renderer>().enabled = sunnyKey2.GetComponent<Collider>().enabled = false;
            }
        }
        // set tag in children so we can get it go further.
        foreach (Transform drawer3_Child in drawer3)
        {
            // sliderRight stays unclickable until the CloserPoint2 check in
            // check_CloserPoint_ColliderEnableOrNot turns it on after drawer3 is solved.
            if (drawer3_Child.name.Equals("sliderRight"))
            {
                sliderRight = drawer3_Child;
                sliderRight.GetComponent<Collider>().enabled = false;

                // Add this to our global Dictionary
                Data.removeableObjects.Add("sliderRight", sliderRight);
            }
        }

        // Add this to our global Dictionary
        Data.removeableObjects.Add("wing", wing);
        // Registers wing and key4 under those names, as was done for sunnyKey2 and sliderRight.
        // Both are added even when a loaded save already marks them as taken.
        Data.removeableObjects.Add("key4", key4);

        // These stuffs are for jiugongge;
        stonePos = new Vector3[3, 3];
        // Rows step along x by about 0.098 (0.0607, -0.0371, -0.1348), and columns step along z by
        // about 0.098 (0.101, 0.003, -0.095). y is the same for all nine, so the stones slide in
        // one plane.
        stonePos[0, 0] = new Vector3(0.06072998f, 0.06433451f, 0.1012202f);
        stonePos[0, 1] = new Vector3(0.0603f, 0.06433451f, 0.0035f);
        stonePos[0, 2] = new Vector3(0.0602085f, 0.06433451f, -0.09526208f);
        stonePos[1, 0] = new Vector3(-0.0370506f, 0.06433451f, 0.1009079f);
        stonePos[1, 1] = new Vector3(-0.0375f, 0.06433451f, 0.0032f);
        stonePos[1, 2] = new Vector3(-0.03785032f, 0.06433451f, -0.09450743f);
        stonePos[2, 0] = new Vector3(-0.1348f, 0.06433451f, 0.1008f);
        stonePos[2, 1] = new Vector3(-0.1348f, 0.06433451f, 0.0033f);
        stonePos[2, 2] = new Vector3(-0.1348f, 0.06433451f, -0.0943f);

        stoneTransform = new Transform[3, 3];
        // Starting layout, row by row: jiugongge5, jiugongge7, jiugongge3 / jiugongge4, empty,
        // jiugongge6 / jiugongge, jiugongge2, jiugongge1. The solved layout tested later is empty,
        // jiugongge1, jiugongge2 / jiugongge3, jiugongge, jiugongge4 / jiugongge5, jiugongge6,
        // jiugongge7.
        stoneTransform[0, 0] = jiugongge5;
        stoneTransform[0, 1] = jiugongge7;
        stoneTransform[0, 2] = jiugongge3;
        stoneTransform[1, 0] = jiugongge4;
        stoneTransform[1, 1] = empty;
        stoneTransform[1, 2] = jiugongge6;
        stoneTransform[2, 0] = jiugongge;
        stoneTransform[2, 1] = jiugongge2;
        stoneTransform[2, 2] = jiugongge1;


        // Reset the CloserPoint Collider
        CloserPoint2.GetComponent<Collider>().enabled = CloserPoint8.GetComponent<Collider>().enabled = CloserPoint6.GetComponent<Collider>().enabled
            = CloserPoint5.GetComponent<Collider>().enabled = CloserPoint4.GetComponent<Collider>().enabled = false;


        // Replays saved progress in chain order. Each set method acts only when its flag is true.
        // It puts the parts straight into their end state with no sound, camera move or delay, and
        // sets its _set flag so that Update never runs the matching action_ step. Order matters
        // where two steps animate the same object. With both drawer3 flags true, drawer3_Open
        // starts and is then replaced by drawer3_Close, because Animation.Play stops clips on the
        // same layer.
        setDrawer3Solved(Data.roundTable_Drawer3Solved);
        setSliderRightTaken(Data.roundTable_SliderRightTaken);
        setKey3Found(Data.roundTable_Key3Found);
        setKey3Solved(Data.roundTable_Key3Solved);
        setSunnyKeyFound(Data.roundTable_SunnyKeyFound);
        setJiugonggeSolved(Data.roundTable_JiugonggeSolved);
        setWingsTaken(Data.roundTable_WingsTaken);
        setKey4Taken(Data.roundTable_Key4Taken);
        setXKeyFound(Data.roundTable_XKeyFound);
        setAddNumSolved(Data.roundTable_AddNumSolved);

    }

    // Update is called once per frame
    void Update()
    {
        // Read every frame, even when the block below is skipped, so coroutines started later see
        // the current state.
        activate = smoothOrbitCam.isActivate();

        checkIf_Behavior_IsReady();

        // All mechanism logic waits until three things hold: the orbit camera is active,
        // Data.CameraSystemsAreReady is true, and smoothOrbitCam.preventFirstGo is true. Until
        // then no detection, action or collider update happens.
        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            // To make sure the other CloserPoint is un-touchable.
            // (when the mechanism has not been solved.
            check_CloserPoint_ColliderEnableOrNot();

            // Each mechanism follows this shape. While its Data flag is false, detect_ watches for
            // the solving input; once the flag is true and no set method restored it, action_ runs
            // the transition. Because the action is in an else-if, it starts the frame after
            // detection. On later frames action_ returns at once, because its Counter2 is no
            // longer 0.
            if (!Data.roundTable_Drawer3Solved)
            {
                detact_Drawer3SolvedOrNot();
            }
            else if (Data.roundTable_Drawer3Solved && !_setDrawer3Solved)
            {
                action_Drawer3Solved();
            }

            // Later steps also require the flag of the step before. The slider needs drawer3, and
            // key3 needs Data.pictureFrame_Key3Taken; then key3 solved, the sunny key, the grid
            // and the wings each need the one before. If the prerequisite is false, neither branch
            // runs.
            if (!Data.roundTable_SliderRightTaken && Data.roundTable_Drawer3Solved)
            {
                detact_SliderRightTakenOrNot();
            }
            else if (Data.roundTable_SliderRightTaken && Data.roundTable_Drawer3Solved && !_setSliderRightTaken)
            {
                action_SliderRightTaken();
            }

            if (!Data.roundTable_Key3Found && Data.pictureFrame_Key3Taken)
            {
                detact_Key3FoundOrNot();
            }
            else if (Data.roundTable_Key3Found && Data.pictureFrame_Key3Taken && !_setKey3Found)
            {
                action_Key3Found();
            }

            if (!Data.roundTable_Key3Solved && Data.roundTable_Key3Found)
            {
                detact_Key3SolvedOrNot();
            }
            else if (Data.roundTable_Key3Solved && Data.roundTable_Key3Found && !_setKey3Solved)
            {
                action_Key3Solved();
            }

            if (!Data.roundTable_SunnyKeyFound && Data.roundTable_Key3Solved)
            {
                detact_SunnyKeyFoundOrNot();
            }
            else if (Data.roundTable_SunnyKeyFound && Data.roundTable_Key3Solved && !_setSunnyKeyFound)
            {
                action_SunnyKeyFound();
            }

            if (!Data.roundTable_JiugonggeSolved && Data.roundTable_SunnyKeyFound)
            {
                detact_JiugonggeSolvedOrNot();
            }
            else if (Data.roundTable_JiugonggeSolved && Data.roundTable_SunnyKeyFound && !_setJiugonggeSolved)
            {
                action_JiugonggeSolved();
            }


            if (!Data.roundTable_WingsTaken && Data.roundTable_JiugonggeSolved)
            {
                detact_WingsTakenOrNot();
            }
            else if (Data.roundTable_WingsTaken && Data.roundTable_JiugonggeSolved && !_setWingsTaken)
            {
                action_WingsTaken();
            }

            // Key4 has no prerequisite flag here. Its key and cover become clickable only through
            // the CloserPoint6 check, which waits for the sunny key.
            if (!Data.roundTable_Key4Taken)
            {
                detact_Key4TakenOrNot();
            }
            else if (Data.roundTable_Key4Taken && !_setKey4Taken)
            {
                action_Key4Taken();
            }

            // The x key waits on Data.lastMechanism_XKeyTaken, and the roller puzzle waits on the
            // x key.
            if (!Data.roundTable_XKeyFound && Data.lastMechanism_XKeyTaken)
            {
                detact_XKeyFoundOrNot();
            }
            else if (Data.roundTable_XKeyFound && Data.lastMechanism_XKeyTaken && !_setXKeyFound)
            {
                action_XKeyFound();
            }

            if (!Data.roundTable_AddNumSolved && Data.roundTable_XKeyFound)
            {
                detact_AddNumSolvedOrNot();
            }
            else if (Data.roundTable_AddNumSolved && Data.roundTable_XKeyFound && !_setAddNumSolved)
            {
                action_AddNumSolved();
            }

            // This part is wait for the first interation have done.
            // These tags clickedTargetCloserPoint is to detect the player is clicked on CloserPoint or not.
            // These variables which starts from "clicked-" such as: 
            // (clickedTargetCloserPoint and clickedNull & clickedNotNull)
            // (this is for addNumClick part to == 0:2 time stops interaction and == 1:do correct action when clicked on other area)
            if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0)
            {
                // clickedNull and clickedNotNull work as a two-state toggle. On the first frame
                // the camera has no clicked CloserPoint while clickedNull is 0, every roller's
                // drag is stopped once and clickedNotNull is cleared. When CloserPoint8 is clicked
                // while clickedNotNull is 0, clickedNull is cleared, so the next move away stops
                // the drags again. Clicking any other CloserPoint changes neither. Both start at
                // 0, so the first active frame with no target also stops the drags.
                ++clickedNull;
                if (clickedNull == 1)
                {
                    roller.GetComponent<DragRigidbody>().stopDragging();
                    roller1.GetComponent<DragRigidbody>().stopDragging();
                    roller2.GetComponent<DragRigidbody>().stopDragging();
                    roller3.GetComponent<DragRigidbody>().stopDragging();
                    roller5.GetComponent<DragRigidbody>().stopDragging();
                    roller6.GetComponent<DragRigidbody>().stopDragging();
                    roller7.GetComponent<DragRigidbody>().stopDragging();
                    roller8.GetComponent<DragRigidbody>().stopDragging();
                    clickedNotNull = 0;
                }
                else if (clickedNull > 10)
                {
                    clickedNull = 2;
                }
            }
            else if (smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint8") && clickedNotNull == 0)
            {
                ++clickedNotNull;
                if (clickedNotNull == 1)
                {
                    clickedNull = 0;
                }
                else if (clickedNotNull > 10)
                {
                    // Do nothing, just to save memory, before is clickedNotNull ++;
                    clickedNotNull = 2;
                }
            }
        }

    }

    /// <summary>
    /// Restore counterpart of action_Drawer3Solved. It makes the same collider and CloserPoint
    /// changes, but drawer3_Open plays at once, without the press animation, sound, camera move or
    /// the 1.7 s of coroutine delays.
    /// </summary>
    private void setDrawer3Solved(bool Drawer3Solved)
    {
        if (Drawer3Solved)
        {
            CloserPoint1.SetActive(false);
            CloserPoint2.GetComponent<Collider>().enabled = true;
            drawer3.GetComponent<Collider>().enabled = false;
            drawer3.GetComponent<Animation>().Play("drawer3_Open");

            _setDrawer3Solved = true;
        }
    }

    /// <summary>
    /// Hides and disables the slider, removes CloserPoint2 and plays drawer3_Close at once, instead
    /// of after the 3 s wait used in action_SliderRightTaken.
    /// </summary>
    private void setSliderRightTaken(bool SliderRightTaken)
    {
        if (SliderRightTaken)
        {
            sliderRight.GetComponent<Collider>().enabled = sliderRight.GetComponent<Renderer>().enabled = false;

            CloserPoint2.SetActive(false);

            drawer3.GetComponent<Animation>().Play("drawer3_Close");

            _setSliderRightTaken = true;
        }
    }

    /// <summary>
    /// Shows key3 and lets physics move it, matching action_Key3Found. Its collider is not touched
    /// here.
    /// </summary>
    private void setKey3Found(bool Key3Found)
    {
        if (Key3Found)
        {
            key3.GetComponent<Rigidbody>().isKinematic = false;
            key3.GetComponent<Renderer>().enabled = true;
            _setKey3Found = true;
        }
    }

    /// <summary>
    /// Hides key3 and starts both holder animations in the same frame. action_Key3Solved instead
    /// plays sounds and opens sunnyKeyHolder 0.7 s after keyHolder.
    /// </summary>
    private void setKey3Solved(bool Key3Solved)
    {
        if (Key3Solved)
        {
            key3.GetComponent<Collider>().enabled = key3.GetComponent<Renderer>().enabled = false;

            keyHolder.GetComponent<Animation>().Play("key3_Open");
            sunnyKeyHolder.GetComponent<Animation>().Play("sunnyKeyHolder_Open");

            _setKey3Solved = true;
        }
    }

    /// <summary>
    /// Sets the end state of the sunny key step: the key is shown but unclickable, CloserPoint1 and
    /// CloserPoint2 are gone, CloserPoint4 and CloserPoint6 have their colliders on, cover_Left is
    /// freed for physics and drawer1 is opened. It skips the camera move, the 1.2 s delay and the
    /// sound used in action_SunnyKeyFound.
    /// </summary>
    private void setSunnyKeyFound(bool SunnyKeyFound)
    {
        if (SunnyKeyFound)
        {
            sunnyKey2.GetComponent<Renderer>().enabled = true;
            sunnyKey2.GetComponent<Collider>().enabled = false;

            CloserPoint1.SetActive(false);
            CloserPoint2.SetActive(false);
            CloserPoint4.GetComponent<Collider>().enabled = CloserPoint6.GetComponent<Collider>().enabled = true;

            cover_Left.GetComponent<Rigidbody>().isKinematic = false;
            drawer1.GetComponent<Animation>().Play("drawer1_Open");

            _setSunnyKeyFound = true;
        }
    }

    /// <summary>
    /// Places the stones directly at their solved cells instead of going through stoneTransform,
    /// which still holds the starting layout. This works because detect_JiugonggeSolvedOrNot runs
    /// only while the grid is unsolved, and it is the only code that writes positions from
    /// stoneTransform.
    /// </summary>
    private void setJiugonggeSolved(bool JiugonggeSolved)
    {
        if (JiugonggeSolved)
        {
            empty.localPosition = stonePos[0, 0];
            jiugongge1.localPosition = stonePos[0, 1];
            jiugongge2.localPosition = stonePos[0, 2];
            jiugongge3.localPosition = stonePos[1, 0];
            jiugongge.localPosition = stonePos[1, 1];
            jiugongge4.localPosition = stonePos[1, 2];
            jiugongge5.localPosition = stonePos[2, 0];
            jiugongge6.localPosition = stonePos[2, 1];
            jiugongge7.localPosition = stonePos[2, 2];

            // The chained assignment turns all eight stone colliders off; empty has no collider
            // change.
            jiugongge.GetComponent<Collider>().enabled = jiugongge7.GetComponent<Collider>().enabled = jiugongge6.GetComponent<Collider>().enabled
                = jiugongge5.GetComponent<Collider>().enabled = jiugongge4.GetComponent<Collider>().enabled = jiugongge3.GetComponent<Collider>().enabled
                = jiugongge2.GetComponent<Collider>().enabled = jiugongge1.GetComponent<Collider>().enabled = false;

            CloserPoint4.SetActive(false);

            CloserPoint5.GetComponent<Collider>().enabled = true;
            cover_Right.GetComponent<Animation>().Play("cover_Right_Open");

            _setJiugonggeSolved = true;
        }
    }

    /// <summary>
    /// Hides the wing by switching off its collider and the renderer of each direct child. Every
    /// direct child must carry a Renderer, or the access throws. It then removes CloserPoint5 and
    /// closes cover_Right without the 3.5 s delay.
    /// </summary>
    private void setWingsTaken(bool WingsTaken)
    {
        if (WingsTaken)
        {
            wing.GetComponent<Collider>().enabled = false;
            foreach (Transform wing_Child in wing)
            {
                wing_Child.GetComponent<Renderer>().enabled = false;
            }

            CloserPoint5.SetActive(false);

            cover_Right.GetComponent<Animation>().Play("cover_Right_Close");

            _setWingsTaken = true;
        }
    }

    /// <summary>
    /// Only hides key4 and makes it unclickable. No CloserPoint is removed here, nor in
    /// action_Key4Taken.
    /// </summary>
    private void setKey4Taken(bool Key4Taken)
    {
        if (Key4Taken)
        {
            key4.GetComponent<Collider>().enabled = key4.GetComponent<Renderer>().enabled = false;

            _setKey4Taken = true;
        }
    }

    /// <summary>
    /// Shows xKey but keeps it unclickable, removes CloserPoint7, turns CloserPoint8's collider on
    /// and opens drawer2 at once. action_XKeyFound turns that collider on only inside
    /// waitSecondToOpenDrawer2, after 1.2 s.
    /// </summary>
    private void setXKeyFound(bool XKeyFound)
    {
        if (XKeyFound)
        {
            xKey.GetComponent<Collider>().enabled = false;
            xKey.GetComponent<Renderer>().enabled = true;

            CloserPoint7.SetActive(false);
            CloserPoint8.GetComponent<Collider>().enabled = true;

            drawer2.GetComponent<Animation>().Play("drawer2_Open");

            _setXKeyFound = true;
        }
    }

    /// <summary>
    /// Disables every roller collider, removes CloserPoint8, closes drawer2 and opens the exit door
    /// directly. It skips the observe-camera sequence that action_AddNumSolved runs.
    /// </summary>
    private void setAddNumSolved(bool AddNumSolved)
    {
        if (AddNumSolved)
        {
            roller.GetComponent<Collider>().enabled = roller8.GetComponent<Collider>().enabled = roller7.GetComponent<Collider>().enabled
                = roller6.GetComponent<Collider>().enabled = roller5.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled
                = roller2.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = false;

            CloserPoint8.SetActive(false);

            drawer2.GetComponent<Animation>().Play("drawer2_Close");
            exitDoor.GetComponent<Animation>().Play("exitDoor_Open");

            _setAddNumSolved = true;
        }
    }

    /// <summary>
    /// Acts only while the counter is 0 and the camera systems are ready. The first such frame
    /// moves the counter to 1, and the branch for values above 10 is not reached from there.
    /// </summary>
    private void checkIf_Behavior_IsReady()
    {
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            ++CameraSystemReadyCounter;
            if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }
    }

    // This will detect the CloserPoint to enable or not, when the mechanism has not been solved.
    // This content is under updated.
    // If player has not saved the game (only try to play mechanism), 
    // and when switched to Level C still can not play mechanism,
    // Because CloserPoint box collider has been disable, and first round data is need something we done here.
    private void check_CloserPoint_ColliderEnableOrNot()
    {
        // Called every active frame before any detection. For each unsolved mechanism whose
        // prerequisite holds, it sets the part's collider to the opposite of its CloserPoint's
        // collider, so the part is clickable only while that CloserPoint is not. A null
        // CloserPoint field skips its mechanism. Parts whose step is solved are left as the set or
        // action methods put them.
        if (CloserPoint1 != null && !Data.roundTable_Drawer3Solved)
        {
            drawer3.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
        }

        if (CloserPoint2 != null && !Data.roundTable_SliderRightTaken && Data.roundTable_Drawer3Solved)
        {
            sliderRight.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
        }

        if (CloserPoint3 != null && !Data.roundTable_Key3Found)
        {
            // key3 and sunnyKey2 are both tied to CloserPoint3, at different stages: key3 until it
            // is found, and sunnyKey2 after key3 is solved and until the sunny key is found.
            key3.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
        }
        if (CloserPoint3 != null && !Data.roundTable_SunnyKeyFound && Data.roundTable_Key3Solved)
        {
            sunnyKey2.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
        }

        if (CloserPoint4 != null && !Data.roundTable_JiugonggeSolved && Data.roundTable_SunnyKeyFound)
        {
            jiugongge.GetComponent<Collider>().enabled = jiugongge7.GetComponent<Collider>().enabled = jiugongge6.GetComponent<Collider>().enabled
                = jiugongge5.GetComponent<Collider>().enabled = jiugongge4.GetComponent<Collider>().enabled = jiugongge3.GetComponent<Collider>().enabled
                = jiugongge2.GetComponent<Collider>().enabled = jiugongge1.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
        }

        if (CloserPoint5 != null && !Data.roundTable_WingsTaken)
        {
            wing.GetComponent<Collider>().enabled = !CloserPoint5.GetComponent<Collider>().enabled;
        }

        if (CloserPoint6 != null && !Data.roundTable_Key4Taken && Data.roundTable_SunnyKeyFound)
        {
            // cover_Left and key4 are switched together, so the cover can be dragged only while
            // key4 can be grabbed.
            cover_Left.GetComponent<Collider>().enabled = key4.GetComponent<Collider>().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
        }

        if (CloserPoint7 != null && !Data.roundTable_XKeyFound)
        {
            xKey.GetComponent<Collider>().enabled = !CloserPoint7.GetComponent<Collider>().enabled;
        }
        if (CloserPoint8 != null && !Data.roundTable_AddNumSolved && Data.roundTable_XKeyFound)
        {
            roller.GetComponent<Collider>().enabled = roller8.GetComponent<Collider>().enabled = roller7.GetComponent<Collider>().enabled
                = roller6.GetComponent<Collider>().enabled = roller5.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled
                = roller2.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = !CloserPoint8.GetComponent<Collider>().enabled;
        }
    }

    /// <summary>
    /// Fires on the first frame that drawer3's Touch_Rigidbody reports hasBeenTouched. It marks the
    /// step solved in Data, plays buttonPress at half volume and saves.
    /// </summary>
    private void detact_Drawer3SolvedOrNot()
    {
        if (drawer3.GetComponent<Touch_Rigidbody>().hasBeenTouched && Drawer3SolvedCounter1 == 0)
        {
            ++Drawer3SolvedCounter1;
            if (Drawer3SolvedCounter1 == 1)
            {
                // detact property.
                Data.roundTable_Drawer3Solved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPress"));

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    // An empty Data.curFileName selects the Save overload with no arguments, and
                    // any other name is passed on. The same pair of branches follows every solved
                    // step in this class.
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (Drawer3SolvedCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                Drawer3SolvedCounter1 = 2;
            }
        }
    }

    // Change the transition (action part)
    // Change the transition from start to this part, and do the title action
    private void action_Drawer3Solved()
    {
        // Timeline from the frame after detection: CloserPoint1 is removed, CloserPoint2's
        // collider comes on and drawer3 plays drawer3_Pressed. 0.5 s later the camera moves to
        // drawer3Solved_OtherView, and 1.2 s after that drawer3_Open plays, 1.7 s in all. Each
        // coroutine in the chain gives up if activate is false when it starts.
        if (Data.roundTable_Drawer3Solved && Drawer3SolvedCounter2 == 0)
        {
            ++Drawer3SolvedCounter2;
            if (Drawer3SolvedCounter2 == 1)
            {
                CloserPoint1.SetActive(false);
                CloserPoint2.GetComponent<Collider>().enabled = true;

                drawer3.GetComponent<Collider>().enabled = false;
                drawer3.GetComponent<Animation>().Play("drawer3_Pressed");

                StartCoroutine(waitSecondToPressDrawer3(0.5f));
            }
            else if (Drawer3SolvedCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                Drawer3SolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Fires once when sliderRight's GrabIt_Rigidbody reports hasBeenTaken. It runs only after
    /// drawer3 is solved, as Update requires, and plays grabItSound at 0.3 volume before saving.
    /// </summary>
    private void detact_SliderRightTakenOrNot()
    {
        if (sliderRight.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && SliderRightTakenCounter1 == 0)
        {
            ++SliderRightTakenCounter1;
            if (SliderRightTakenCounter1 == 1)
            {
                // detact property.
                Data.roundTable_SliderRightTaken = true;

                // grabItSound
                _audio.volume = 0.3f;
                _audio.PlayOneShot(Sfx.getSound("grabItSound"));

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }

            }
            else if (SliderRightTakenCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                SliderRightTakenCounter1 = 2;
            }
        }
    }

    // Change the transition (action part)
    // Change the transition from start to this part, and do the title action
    private void action_SliderRightTaken()
    {
        // Hides the slider and removes CloserPoint2 at once, then closes drawer3 after 3 s. The
        // camera is not moved for this step.
        if (Data.roundTable_SliderRightTaken && SliderRightTakenCounter2 == 0)
        {
            ++SliderRightTakenCounter2;
            if (SliderRightTakenCounter2 == 1)
            {
                sliderRight.GetComponent<Collider>().enabled = sliderRight.GetComponent<Renderer>().enabled = false;

                CloserPoint2.SetActive(false);

                StartCoroutine(waitSecondToCloseDrawer3(3f));
            }
            else if (SliderRightTakenCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                SliderRightTakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Watches key3's CheckWasHit.targetWasHit. It is reached only after
    /// Data.pictureFrame_Key3Taken is set, and it plays cupPutDown before saving.
    /// </summary>
    private void detact_Key3FoundOrNot()
    {
        if (key3.GetComponent<CheckWasHit>().targetWasHit && Key3FoundCounter1 == 0)
        {
            ++Key3FoundCounter1;
            if (Key3FoundCounter1 == 1)
            {
                // detact property.
                Data.roundTable_Key3Found = true;

                // cupPutDown
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("cupPutDown"));

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }

            }
            else if (Key3FoundCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                Key3FoundCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Makes key3 visible and non-kinematic so physics can move it. This step has no sound, camera
    /// move or delay, and it mirrors setKey3Found.
    /// </summary>
    private void action_Key3Found()
    {
        if (Data.roundTable_Key3Found && Key3FoundCounter2 == 0)
        {
            ++Key3FoundCounter2;
            if (Key3FoundCounter2 == 1)
            {
                key3.GetComponent<Rigidbody>().isKinematic = false;
                key3.GetComponent<Renderer>().enabled = true;
            }
            else if (Key3FoundCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                Key3FoundCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Counts key3 as solved only when its RotateLikeSmooth.percent equals exactly 100; a value
    /// that stops short, such as 99, never counts. No sound plays here, because action_Key3Solved
    /// plays the key and slide sounds on the next frame.
    /// </summary>
    private void detact_Key3SolvedOrNot()
    {
        if (key3.GetComponent<RotateLikeSmooth>().percent == 100 && Key3SolvedCounter1 == 0)
        {
            ++Key3SolvedCounter1;
            if (Key3SolvedCounter1 == 1)
            {
                // detact property.
                Data.roundTable_Key3Solved = true;

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (Key3SolvedCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                Key3SolvedCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Hides key3, plays keyOpen and woodSlideOpen together and opens keyHolder. 0.7 s later
    /// sunnyKeyHolder opens with drawerOpen_half.
    /// </summary>
    private void action_Key3Solved()
    {
        if (Data.roundTable_Key3Solved && Key3SolvedCounter2 == 0)
        {
            ++Key3SolvedCounter2;
            if (Key3SolvedCounter2 == 1)
            {
                key3.GetComponent<Collider>().enabled = key3.GetComponent<Renderer>().enabled = false;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("keyOpen"));
                _audio.PlayOneShot(Sfx.getSound("woodSlideOpen"));

                keyHolder.GetComponent<Animation>().Play("key3_Open");

                StartCoroutine(waitSecondToOpenSunnyKeyHolder(0.7f));
            }
            else if (Key3SolvedCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                Key3SolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Fires once on sunnyKey2's CheckWasHit.targetWasHit after key3 is solved, plays metalImpact
    /// and saves.
    /// </summary>
    private void detact_SunnyKeyFoundOrNot()
    {
        if (sunnyKey2.GetComponent<CheckWasHit>().targetWasHit && SunnyKeyFoundCounter1 == 0)
        {
            ++SunnyKeyFoundCounter1;
            if (SunnyKeyFoundCounter1 == 1)
            {
                // detact property.
                Data.roundTable_SunnyKeyFound = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("metalImpact"));

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (SunnyKeyFoundCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                SunnyKeyFoundCounter1 = 2;
            }
        }
    }

    // Change the transition (action part)
    // Change the transition from start to this part, and do the title action
    private void action_SunnyKeyFound()
    {
        // Unlike setSunnyKeyFound, this moves the camera to key3Solved_OtherView first, and only
        // 1.2 s later frees cover_Left and opens drawer1. Turning the CloserPoint4 and
        // CloserPoint6 colliders on here makes the grid stones, cover_Left and key4 unclickable
        // through check_CloserPoint_ColliderEnableOrNot, until something turns those CloserPoint
        // colliders off.
        if (Data.roundTable_SunnyKeyFound && SunnyKeyFoundCounter2 == 0)
        {
            ++SunnyKeyFoundCounter2;
            if (SunnyKeyFoundCounter2 == 1)
            {
                sunnyKey2.GetComponent<Renderer>().enabled = true;
                sunnyKey2.GetComponent<Collider>().enabled = false;

                CloserPoint1.SetActive(false);
                CloserPoint2.SetActive(false);

                CloserPoint4.GetComponent<Collider>().enabled = CloserPoint6.GetComponent<Collider>().enabled = true;

                smoothOrbitCam.moveToCloserPoint(key3Solved_OtherView);

                StartCoroutine(waitSecondToOpenDrawer1(1.2f));
            }
            else if (SunnyKeyFoundCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                SunnyKeyFoundCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Runs every active frame while the grid is unsolved. Each pass snaps every stone to the cell
    /// that stoneTransform puts it in, looks for a newly touched stone and, if the empty cell is an
    /// orthogonal neighbour, swaps them, then checks for the solved layout. A touch on a stone with
    /// no empty neighbour is used up without a move.
    /// </summary>
    private void detact_JiugonggeSolvedOrNot()
    {
        // For jiugongge game
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Writing the position every frame keeps each stone on its grid cell, whatever
                // physics or a drag did to it.
                stoneTransform[i, j].localPosition = stonePos[i, j];

                if (!stoneTransform[i, j].name.Equals("empty"))
                {
                    // A touch counts only while clickedStone is null. stoneCounter moves to 1 on
                    // the first touched stone found in row-major order, and that stone is
                    // remembered until its hasBeenTouched clears.
                    if (clickedStone == null && stoneTransform[i, j].GetComponent<Touch_Rigidbody>().hasBeenTouched)
                    {
                        ++stoneCounter;
                        if (stoneCounter == 1)
                        {
                            clickedStone = stoneTransform[i, j];

                            // Each branch lists the in-grid neighbours of cell (i, j) and swaps
                            // with whichever one is empty. Example from the start layout: touching
                            // jiugongge7 at [0,1] finds [0,0] and [0,2] occupied and [1,1] empty.
                            // swapStones(1,1,0,1) then puts jiugongge7 in [1,1] and empty in
                            // [0,1], and the next pass moves both to those cells' stonePos.
                            if (i == 0 && j == 0)
                            {
                                if (stoneTransform[0, 1].name.Equals("empty"))
                                {
                                    swapStones(0, 1, i, j);
                                }
                                else if (stoneTransform[1, 0].name.Equals("empty"))
                                {
                                    swapStones(1, 0, i, j);
                                }
                            }
                            else if (i == 0 && j == 1)
                            {
                                if (stoneTransform[0, 0].name.Equals("empty"))
                                {
                                    swapStones(0, 0, i, j);
                                }
                                else if (stoneTransform[0, 2].name.Equals("empty"))
                                {
                                    swapStones(0, 2, i, j);
                                }
                                else if (stoneTransform[1, 1].name.Equals("empty"))
                                {
                                    swapStones(1, 1, i, j);
                                }
                            }
                            else if (i == 0 && j == 2)
                            {
                                if (stoneTransform[0, 1].name.Equals("empty"))
                                {
                                    swapStones(0, 1, i, j);
                                }
                                else if (stoneTransform[1, 2].name.Equals("empty"))
                                {
                                    swapStones(1, 2, i, j);
                                }
                            }
                            else if (i == 1 && j == 0)
                            {
                                if (stoneTransform[0, 0].name.Equals("empty"))
                                {
                                    swapStones(0, 0, i, j);
                                }
                                else if (stoneTransform[1, 1].name.Equals("empty"))
                                {
                                    swapStones(1, 1, i, j);
                                }
                                else if (stoneTransform[2, 0].name.Equals("empty"))
                                {
                                    swapStones(2, 0, i, j);
                                }
                            }
                            else if (i == 1 && j == 1)
                            {
                                if (stoneTransform[0, 1].name.Equals("empty"))
                                {
                                    swapStones(0, 1, i, j);
                                }
                                else if (stoneTransform[1, 0].name.Equals("empty"))
                                {
                                    swapStones(1, 0, i, j);
                                }
                                else if (stoneTransform[2, 1].name.Equals("empty"))
                                {
                                    swapStones(2, 1, i, j);
                                }
                                else if (stoneTransform[1, 2].name.Equals("empty"))
                                {
                                    swapStones(1, 2, i, j);
                                }
                            }
                            else if (i == 1 && j == 2)
                            {
                                if (stoneTransform[0, 2].name.Equals("empty"))
                                {
                                    swapStones(0, 2, i, j);
                                }
                                else if (stoneTransform[1, 1].name.Equals("empty"))
                                {
                                    swapStones(1, 1, i, j);
                                }
                                else if (stoneTransform[2, 2].name.Equals("empty"))
                                {
                                    swapStones(2, 2, i, j);
                                }
                            }
                            else if (i == 2 && j == 0)
                            {
                                if (stoneTransform[1, 0].name.Equals("empty"))
                                {
                                    swapStones(1, 0, i, j);
                                }
                                else if (stoneTransform[2, 1].name.Equals("empty"))
                                {
                                    swapStones(2, 1, i, j);
                                }
                            }
                            else if (i == 2 && j == 1)
                            {
                                if (stoneTransform[2, 0].name.Equals("empty"))
                                {
                                    swapStones(2, 0, i, j);
                                }
                                else if (stoneTransform[1, 1].name.Equals("empty"))
                                {
                                    swapStones(1, 1, i, j);
                                }
                                else if (stoneTransform[2, 2].name.Equals("empty"))
                                {
                                    swapStones(2, 2, i, j);
                                }
                            }
                            else if (i == 2 && j == 2)
                            {
                                if (stoneTransform[1, 2].name.Equals("empty"))
                                {
                                    swapStones(1, 2, i, j);
                                }
                                else if (stoneTransform[2, 1].name.Equals("empty"))
                                {
                                    swapStones(2, 1, i, j);
                                }
                            }
                            // Returning ends this pass. The cells after the touched one are not
                            // snapped again, and the solved check is skipped until the next frame.
                            return;
                        }
                        else if (stoneCounter > 10)
                        {
                            // Do nothing, just to save memory, before is stoneCounter ++;
                            stoneCounter = 2;
                        }
                    }
                    else if (clickedStone != null && !clickedStone.GetComponent<Touch_Rigidbody>().hasBeenTouched)
                    {
                        // set once again.
                        stoneCounter = 0;
                        // This reset runs when a non-empty stone is visited while the remembered
                        // stone is no longer touched. It readies stoneCounter and clickedStone for
                        // the next touch.
                        clickedStone = null;
                    }
                }
            }
        }

        // [0,0] is not tested. Swaps never duplicate or drop an entry, so if the other eight cells
        // hold the eight named stones, [0,0] holds empty. This layout matches the positions
        // setJiugonggeSolved writes.
        if (stoneTransform[0, 1].name.Equals("jiugongge1") && stoneTransform[0, 2].name.Equals("jiugongge2")
            && stoneTransform[1, 0].name.Equals("jiugongge3") && stoneTransform[1, 1].name.Equals("jiugongge") && stoneTransform[1, 2].name.Equals("jiugongge4")
            && stoneTransform[2, 0].name.Equals("jiugongge5") && stoneTransform[2, 1].name.Equals("jiugongge6") && stoneTransform[2, 2].name.Equals("jiugongge7")
            && JiugonggeSolvedCounter1 == 0)
        {
            ++JiugonggeSolvedCounter1;
            if (JiugonggeSolvedCounter1 == 1)
            {
                // detact property.
                Data.roundTable_JiugonggeSolved = true;

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (JiugonggeSolvedCounter1 > 10)
            {
                // Do nothing, just to save memory, before is stoneCounter ++;
                JiugonggeSolvedCounter1 = 2;
            }
        }
    }

    // Change the transition (action part)
    // Change the transition from start to this part, and do the title action
    private void action_JiugonggeSolved()
    {
        // Locks all stones and removes CloserPoint4. It turns CloserPoint5's collider on, which
        // keeps the wing unclickable until that collider is off. It then moves the camera to
        // jiugonggeSolved_OtherView and opens cover_Right 1.2 s later.
        if (Data.roundTable_JiugonggeSolved && JiugonggeSolvedCounter2 == 0)
        {
            ++JiugonggeSolvedCounter2;
            if (JiugonggeSolvedCounter2 == 1)
            {
                jiugongge.GetComponent<Collider>().enabled = jiugongge7.GetComponent<Collider>().enabled = jiugongge6.GetComponent<Collider>().enabled
               = jiugongge5.GetComponent<Collider>().enabled = jiugongge4.GetComponent<Collider>().enabled = jiugongge3.GetComponent<Collider>().enabled
               = jiugongge2.GetComponent<Collider>().enabled = jiugongge1.GetComponent<Collider>().enabled = false;

                CloserPoint4.SetActive(false);

                CloserPoint5.GetComponent<Collider>().enabled = true;

                smoothOrbitCam.moveToCloserPoint(jiugonggeSolved_OtherView);

                StartCoroutine(waitSecondToOpenCoverRight(1.2f));
            }
            else if (JiugonggeSolvedCounter2 > 10)
            {
                // Do nothing, just to save memory, before is stoneCounter ++;
                JiugonggeSolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Fires once when the wing's GrabIt_Rigidbody reports hasBeenTaken after the grid is solved.
    /// It plays grabItSound at 0.3 volume and saves.
    /// </summary>
    private void detact_WingsTakenOrNot()
    {
        if (wing.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && WingsTakenCounter1 == 0)
        {
            ++WingsTakenCounter1;
            if (WingsTakenCounter1 == 1)
            {
                // detact property.
                Data.roundTable_WingsTaken = true;

                // grabItSound
                _audio.volume = 0.3f;
                _audio.PlayOneShot(Sfx.getSound("grabItSound"));

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }

            }
            else if (WingsTakenCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                WingsTakenCounter1 = 2;
            }
        }
    }

    // Change the transition (action part)
    // Change the transition from start to this part, and do the title action
    private void action_WingsTaken()
    {
        // Hides the wing and removes CloserPoint5 at once; cover_Right closes 3.5 s later. Each
        // direct child of wing must carry a Renderer.
        if (Data.roundTable_WingsTaken && WingsTakenCounter2 == 0)
        {
            ++WingsTakenCounter2;
            if (WingsTakenCounter2 == 1)
            {
                wing.GetComponent<Collider>().enabled = false;
                foreach (Transform wing_Child in wing)
                {
                    wing_Child.GetComponent<Renderer>().enabled = false;
                }
                CloserPoint5.SetActive(false);

                StartCoroutine(waitSecondToCloseCoverRight(3.5f));
            }
            else if (WingsTakenCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                WingsTakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Key4TakenCounter1 serves two jobs. While cover_Left's DragRigidbody is pressing, the first
    /// frame sets it to 1 and plays drawerOpen_One once per press, and releasing resets it to 0.
    /// The grab check below also needs 0, so key4 counts as taken only on a frame when the cover is
    /// not pressed. Example: press the cover (counter 1), release it (0), grab key4 (counter 1,
    /// flag set, save).
    /// </summary>
    private void detact_Key4TakenOrNot()
    {
        // Detact cover_Left opening
        if (cover_Left.GetComponent<DragRigidbody>().pressing && Key4TakenCounter1 == 0)
        {
            ++Key4TakenCounter1;
            if (Key4TakenCounter1 == 1)
            {
                _audio.volume = 1;
                _audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));
            }
        }
        else if (!cover_Left.GetComponent<DragRigidbody>().pressing)
        {
            Key4TakenCounter1 = 0;
        }

        if (key4.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && Key4TakenCounter1 == 0)
        {
            ++Key4TakenCounter1;
            if (Key4TakenCounter1 == 1)
            {
                // detact property.
                Data.roundTable_Key4Taken = true;

                // grabItSound
                _audio.volume = 0.3f;
                _audio.PlayOneShot(Sfx.getSound("grabItSound"));

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (Key4TakenCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                Key4TakenCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Hides key4 and disables its collider. This step has no sound, camera move or delay.
    /// </summary>
    private void action_Key4Taken()
    {
        if (Data.roundTable_Key4Taken && Key4TakenCounter2 == 0)
        {
            ++Key4TakenCounter2;
            if (Key4TakenCounter2 == 1)
            {
                key4.GetComponent<Collider>().enabled = key4.GetComponent<Renderer>().enabled = false;
            }
            else if (Key4TakenCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                Key4TakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Fires once on xKey's CheckWasHit.targetWasHit after Data.lastMechanism_XKeyTaken is set. It
    /// plays placeSomething and saves.
    /// </summary>
    private void detact_XKeyFoundOrNot()
    {
        if (xKey.GetComponent<CheckWasHit>().targetWasHit && XKeyFoundCounter1 == 0)
        {
            ++XKeyFoundCounter1;
            if (XKeyFoundCounter1 == 1)
            {
                // detact property.
                Data.roundTable_XKeyFound = true;

                // placeSomething
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("placeSomething"));

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (XKeyFoundCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                XKeyFoundCounter1 = 2;
            }
        }
    }

    // Change the transition (action part)
    // Change the transition from start to this part, and do the title action
    private void action_XKeyFound()
    {
        // Shows the x key but keeps it unclickable, removes CloserPoint7 and moves the camera to
        // xKeyFound_OtherView. After 1.2 s it turns CloserPoint8's collider on and opens drawer2.
        if (Data.roundTable_XKeyFound && XKeyFoundCounter2 == 0)
        {
            ++XKeyFoundCounter2;
            if (XKeyFoundCounter2 == 1)
            {
                xKey.GetComponent<Collider>().enabled = false;
                xKey.GetComponent<Renderer>().enabled = true;

                CloserPoint7.SetActive(false);

                smoothOrbitCam.moveToCloserPoint(xKeyFound_OtherView);

                StartCoroutine(waitSecondToOpenDrawer2(1.2f));
            }
            else if (XKeyFoundCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                XKeyFoundCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// While any roller is pressed, rollerSound plays once per press, with AddNumSolvedCounter1 at
    /// 1. When no roller is pressed, the counter drops back to 0. Because the solve test below also
    /// needs 0, the combination is accepted only on a frame with no roller held.
    /// </summary>
    private void detact_AddNumSolvedOrNot()
    {
        if (roller.GetComponent<DragRigidbody>().pressing || roller1.GetComponent<DragRigidbody>().pressing || roller2.GetComponent<DragRigidbody>().pressing
            || roller3.GetComponent<DragRigidbody>().pressing || roller5.GetComponent<DragRigidbody>().pressing || roller6.GetComponent<DragRigidbody>().pressing
            || roller7.GetComponent<DragRigidbody>().pressing || roller8.GetComponent<DragRigidbody>().pressing)
        {
            if (AddNumSolvedCounter1 == 0)
            {
                ++AddNumSolvedCounter1;
                if (AddNumSolvedCounter1 == 1)
                {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("rollerSound"));
                }
            }
        }
        else if (!roller.GetComponent<DragRigidbody>().pressing && !roller1.GetComponent<DragRigidbody>().pressing
           && !roller2.GetComponent<DragRigidbody>().pressing && !roller3.GetComponent<DragRigidbody>().pressing && !roller5.GetComponent<DragRigidbody>().pressing
           && !roller6.GetComponent<DragRigidbody>().pressing && !roller7.GetComponent<DragRigidbody>().pressing && !roller8.GetComponent<DragRigidbody>().pressing)
        {
            // set once again.
            AddNumSolvedCounter1 = 0;
        }

        // Required RotateLikeLocker.curValue for each roller: roller 4, roller1 2, roller2 3,
        // roller3 3, roller5 4, roller6 4, roller7 3, roller8 3. All eight must match in the same
        // frame; correctSound then plays and the game saves.
        if (roller.GetComponent<RotateLikeLocker>().curValue == 4 && roller1.GetComponent<RotateLikeLocker>().curValue == 2
            && roller2.GetComponent<RotateLikeLocker>().curValue == 3 && roller3.GetComponent<RotateLikeLocker>().curValue == 3
            && roller5.GetComponent<RotateLikeLocker>().curValue == 4 && roller6.GetComponent<RotateLikeLocker>().curValue == 4
            && roller7.GetComponent<RotateLikeLocker>().curValue == 3 && roller8.GetComponent<RotateLikeLocker>().curValue == 3 && AddNumSolvedCounter1 == 0)
        {
            ++AddNumSolvedCounter1;
            if (AddNumSolvedCounter1 == 1)
            {
                // detact property.
                Data.roundTable_AddNumSolved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound"));

                // Save this mechanism into the forge document.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (AddNumSolvedCounter1 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter1 ++;
                AddNumSolvedCounter1 = 2;
            }
        }
    }

    // Change the transition (action part)
    // Change the transition from start to this part, and do the title action
    private void action_AddNumSolved()
    {
        // Locks the rollers, removes CloserPoint8 and moves the camera to addNumSolved_OtherView,
        // then runs a chain. 1.5 s later drawer2 closes, and 1.2 s after that the exit-door camera
        // takes over. 0.5 s later the door opens, and 2 s after that control returns, 5.2 s in all
        // from this call.
        if (Data.roundTable_AddNumSolved && AddNumSolvedCounter2 == 0)
        {
            ++AddNumSolvedCounter2;
            if (AddNumSolvedCounter2 == 1)
            {
                roller.GetComponent<Collider>().enabled = roller8.GetComponent<Collider>().enabled = roller7.GetComponent<Collider>().enabled
                = roller6.GetComponent<Collider>().enabled = roller5.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled
                = roller2.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = false;

                CloserPoint8.SetActive(false);

                smoothOrbitCam.moveToCloserPoint(addNumSolved_OtherView);
                StartCoroutine(waitSecondToCloseDrawer2(1.5f));
            }
            else if (AddNumSolvedCounter2 > 10)
            {
                // Do nothing, just to save memory, before is SliderRightTakenCounter2 ++;
                AddNumSolvedCounter2 = 2;
            }
        }
    }

    // ---------------------------------------
    // functions for jiugongge game.

    private void swapStones(int targetI, int targetJ, int i, int j)
    {
        // Plays woodImpact and swaps two grid entries. Only stoneTransform changes here; the
        // transforms move on the next pass of detect_JiugonggeSolvedOrNot. Callers pass the empty
        // cell first and the touched stone second, though the swap itself works the same either
        // way.
        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("woodImpact"));

        tempStone = stoneTransform[targetI, targetJ];
        stoneTransform[targetI, targetJ] = stoneTransform[i, j];
        stoneTransform[i, j] = tempStone;
        tempStone = null;
    }

    // ---------------------------------------
    // functions that allow user to wait for second to do action. (some coroutine)

    private IEnumerator waitSecondToOpenDrawer1(float second)
    {
        // Each delay coroutine guarded by activate tests it once, before waiting. If the camera
        // was inactive when the coroutine started, it ends at once and its sound and animation
        // never play. The action step's counter keeps it from being retried. Here cover_Left
        // becomes non-kinematic in the same frame that drawer1_Open starts.
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSlide"));

            cover_Left.GetComponent<Rigidbody>().isKinematic = false;
            drawer1.GetComponent<Animation>().Play("drawer1_Open");
        }
    }

    /// <summary>
    /// Plays drawerOpen_One and cover_Right_Open after the delay. It is started by
    /// action_JiugonggeSolved with 1.2 s.
    /// </summary>
    private IEnumerator waitSecondToOpenCoverRight(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));

            cover_Right.GetComponent<Animation>().Play("cover_Right_Open");
        }
    }

    /// <summary>
    /// Second half of the key3 transition: sunnyKeyHolder opens with drawerOpen_half after the
    /// delay.
    /// </summary>
    private IEnumerator waitSecondToOpenSunnyKeyHolder(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("drawerOpen_half"));

            sunnyKeyHolder.GetComponent<Animation>().Play("sunnyKeyHolder_Open");
        }
    }

    /// <summary>
    /// Closes cover_Right after the delay. It is started by action_WingsTaken with 3.5 s.
    /// </summary>
    private IEnumerator waitSecondToCloseCoverRight(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));

            cover_Right.GetComponent<Animation>().Play("cover_Right_Close");
        }
    }

    /// <summary>
    /// Second half of the drawer3 sequence, started by waitSecondToPressDrawer3 after the camera
    /// move.
    /// </summary>
    private IEnumerator waitSecondToOpenDrawer3(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));

            drawer3.GetComponent<Animation>().Play("drawer3_Open");
        }
    }

    /// <summary>
    /// Closes drawer3 after the delay. It is started by action_SliderRightTaken with 3 s.
    /// </summary>
    private IEnumerator waitSecondToCloseDrawer3(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));

            drawer3.GetComponent<Animation>().Play("drawer3_Close");
        }
    }

    /// <summary>
    /// Turns CloserPoint8's collider on before opening drawer2. Through
    /// check_CloserPoint_ColliderEnableOrNot, this switches the roller colliders off until that
    /// collider is off again.
    /// </summary>
    private IEnumerator waitSecondToOpenDrawer2(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            CloserPoint8.GetComponent<Collider>().enabled = true;

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSlide"));

            drawer2.GetComponent<Animation>().Play("drawer2_Open");
        }
    }

    /// <summary>
    /// The exit-door sequence starts only from here, so it is also dropped if activate was false
    /// when this coroutine began.
    /// </summary>
    private IEnumerator waitSecondToCloseDrawer2(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSlide"));

            // To allow we back to where we was watching the mechanism Exit Door and after the secret door.
            // Need to make drawer2 have been closed, and then do next step.
            drawer2.GetComponent<Animation>().Play("drawer2_Close");

            StartCoroutine(waitSecondForObserveCamera_ExitDoor(1.2f));
        }
    }

    /// <summary>
    /// Has no activate guard. It disables smoothOrbitCam's audio and activation before enabling the
    /// observe camera and its AudioListener, so the two cameras are never both active. With the
    /// orbit camera off, Update's mechanism block pauses.
    /// </summary>
    private IEnumerator waitSecondForObserveCamera_ExitDoor(float second)
    {
        yield return new WaitForSeconds(second);

        smoothOrbitCam.setAudioEnable(false);

        smoothOrbitCam.setActivate(false);
        observeCamera_ExitDoor.GetComponent<AudioListener>().enabled = true;
        observeCamera_ExitDoor.GetComponent<Camera>().enabled = true;

        StartCoroutine(waitSecondToOpenExitDoor(0.5f));
    }

    /// <summary>
    /// Opens the exit door with bigDoorOpen2 while the observe camera is showing it, then waits 2 s
    /// before handing back.
    /// </summary>
    private IEnumerator waitSecondToOpenExitDoor(float second)
    {
        yield return new WaitForSeconds(second);

        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("bigDoorOpen2"));

        exitDoor.GetComponent<Animation>().Play("exitDoor_Open");

        StartCoroutine(waitSecondToGoBackLastCameraSystem(2f));
    }

    /// <summary>
    /// Undoes waitSecondForObserveCamera_ExitDoor in mirror order: the observe camera goes off
    /// first, then the orbit camera's audio and activation come back on, which lets Update run the
    /// mechanism block again.
    /// </summary>
    private IEnumerator waitSecondToGoBackLastCameraSystem(float second)
    {
        yield return new WaitForSeconds(second);

        observeCamera_ExitDoor.GetComponent<AudioListener>().enabled = false;
        observeCamera_ExitDoor.GetComponent<Camera>().enabled = false;

        smoothOrbitCam.setAudioEnable(true);
        smoothOrbitCam.setActivate(true);
    }
    /// <summary>
    /// First half of the drawer3 sequence. After the 0.5 s given for the press animation, it moves
    /// the camera and starts waitSecondToOpenDrawer3 with 1.2 s.
    /// </summary>
    private IEnumerator waitSecondToPressDrawer3(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            smoothOrbitCam.moveToCloserPoint(drawer3Solved_OtherView);
            StartCoroutine(waitSecondToOpenDrawer3(1.2f));
        }
    }
}
