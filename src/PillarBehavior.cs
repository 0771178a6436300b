/*
 * Runs a chained puzzle on the pillar. Each frame, while its orbit camera is active and the camera
 * systems are ready, Update works through seven stages in a fixed order: key1 found, key1 turned,
 * button sequence, key2 taken, bagua rollers, coin taken and key1 taken. Each stage is unlocked by
 * the previous stage's flag in the shared Data store. For each stage, a detact_ method watches a
 * component on a scene part; on success it sets the Data flag, plays a sound and saves. A matching
 * action_ method then runs once to animate the result, often through chained timed coroutines.
 * Start replays saved flags through the set* methods so a loaded scene matches its save without
 * sounds or camera moves.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects child objects with the exact names matched in Awake, and the CloserPoint, camera and
/// view references assigned in the Inspector. Almost every method dereferences these fields without
/// checking them first.
/// </summary>
public class PillarBehavior : MonoBehaviour
{
    /// <summary>
    /// Copy of smoothOrbitCam.isActivate() taken at the top of every Update. The wait coroutines
    /// read it once, at the moment they start.
    /// </summary>
    private bool activate;
    /// <summary>
    /// Camera controller that this class queries for activation, the clicked target and
    /// preventFirstGo. It is also told to move to a view, to return to its first layer and to
    /// switch its audio on or off.
    /// </summary>
    public SmoothOrbitCam smoothOrbitCam;
    /// <summary>
    /// Each CloserPoint's collider state gates a group of parts in
    /// check_CloserPoint_ColliderEnableOrNot. Point 1 gates key1 and key1_pop, points 2 to 5 gate
    /// the four groups of five circles, point 6 gates key2, and point 7 gates the bagua rollers and
    /// the coin. Stages deactivate a point once its parts are done.
    /// </summary>
    public GameObject CloserPoint1;
    public GameObject CloserPoint2, CloserPoint3, CloserPoint4, CloserPoint5;
    public GameObject CloserPoint6, CloserPoint7;
    /// <summary>
    /// Target passed to smoothOrbitCam.moveToCloserPoint when the button sequence is solved during
    /// play. Restoring the solved state from a save does not use it.
    /// </summary>
    public GameObject alphaSolved_OtherView;
    /// <summary>
    /// Extra camera that is switched on for a few seconds after key1 is taken from the pillar,
    /// while the Pisces box's top cover opens. Its Camera and AudioListener are toggled as a pair,
    /// opposite to the orbit camera.
    /// </summary>
    public Camera observeCamera_PiscesBox;
    /// <summary>
    /// One-shot latch for checkIf_Behavior_IsReady. It goes from 0 to 1 the first time the camera
    /// systems report ready and stays there.
    /// </summary>
    private int CameraSystemReadyCounter;
    /// <summary>
    /// The _set flags are raised only by the set* methods, which only Start calls. Update's action
    /// branches require the flag to be false, so a stage restored from a save is not animated a
    /// second time.
    /// </summary>
    private bool _setKey1Found, _setKey1Solved;
    private bool _setAlphaSolved;
    private bool _setKeYTaken, _setBaguaSolved, _setCoinTaken;
    private bool _setKey1Taken;
    /// <summary>
    /// Counter1 of each pair latches the stage's detact_ method and Counter2 its action_ method. A
    /// body runs only while its counter is 0, and the increment to 1 stops it from running again
    /// until something sets the counter back to 0.
    /// </summary>
    private int Key1FoundCounter1, Key1FoundCounter2;
    private int Key1SolvedCounter1, Key1SolvedCounter2;
    private int AlphaSolvedCounter1, AlphaSolvedCounter2;
    private int Key2TakenCounter1, Key2TakenCounter2;
    private int BaguaSolvedCounter1, BaguaSolvedCounter2;
    private int CoinTakenCounter1, CoinTakenCounter2;
    private int Key1TakenCounter1, Key1TakenCounter2;
    /// <summary>
    /// Child object that setAlphaSolved and action_AlphaSolved deactivate once the button sequence
    /// is solved.
    /// </summary>
    private Transform separateCollider;
    private Transform topCover;
    /// <summary>
    /// key1 is the key shown in the keyhole, and key1_pop is the second key that later pops out of
    /// the top cover. After the keyhole is turned they swap roles by name: key1 is renamed "taken"
    /// and deactivated, and key1_pop takes the name "key1".
    /// </summary>
    private Transform key1, key1_pop, key2, keyHole;
    private Transform baguaBoard;
    /// <summary>
    /// The three bagua rollers, each carrying a RotateLikeLocker and a DragRigidbody. The bagua
    /// stage is solved when all three lockers read 1.
    /// </summary>
    private Transform centerRoller, innerRoller, outerRoller;
    private Transform coin;
    /// <summary>
    /// Twenty press buttons. Each one is expected to carry PressRigidbody, Rigidbody, Animation and
    /// Collider components, plus animation clips named after the object with _up and _down
    /// appended. Only circle_F, circle_E, circle_R, circle_W and circle_X are read by the sequence
    /// check. circleN_R and circleN_S are separate buttons from circle_R and circle_S.
    /// </summary>
    private Transform circle_L, circle_O, circle_C, circle_F, circle_S, circle_J,
                      circle_B, circle_Y, circle_R, circle_T, circle_W, circle_E,
                      circleN_R, circle_D, circle_K, circle_A, circleN_S, circle_H,
                      circle_M, circle_X;
    /// <summary>
    /// Set in Update once both key2 and the coin are taken, and never cleared. It allows the
    /// close-cover and pop-key chain, and it lets key1_pop's collider follow CloserPoint1.
    /// </summary>
    private bool ableToCloseTopCover;
    /// <summary>
    /// Raised when the circles have risen, either by waitSecondToPopALL or by the restore in
    /// setKey1Solved. Button presses are not scored before that.
    /// </summary>
    private bool startToDetect;
    /// <summary>
    /// Progress through the required sequence F, E, R, W. OKPass is set when X completes it, and
    /// the progress flags are cleared by ResetBtns.
    /// </summary>
    private bool passF, passE, passR, passW;
    private bool OKPass;
    /// <summary>
    /// Latch inside ResetBtns. Every caller sets it back to 0 right after the call, so each call
    /// performs a full reset.
    /// </summary>
    private int totalCounter;
    /// <summary>
    /// Press latches, one per button. Each one guards the push sound and down animation so they run
    /// once per press; the release branch zeroes it again.
    /// </summary>
    private int LCount1 = 0, OCount1 = 0, CCount1 = 0, FCount1 = 0, SCount1 = 0, JCount1 = 0, BCount1 = 0, YCount1 = 0, RCount1 = 0, TCount1 = 0, WCount1 = 0, ECount1 = 0, rCount1 = 0, DCount1 = 0, KCount1 = 0, ACount1 = 0, sCount1 = 0, HCount1 = 0, MCount1 = 0, XCount1 = 0;
    /// <summary>
    /// Release latches start at 2 rather than 0. This keeps the release branch, with its sound and
    /// up animation, from firing for buttons that were never pressed. A press sets the latch to 0,
    /// which arms the release.
    /// </summary>
    private int LCount2 = 2, OCount2 = 2, CCount2 = 2, FCount2 = 2, SCount2 = 2, JCount2 = 2, BCount2 = 2, YCount2 = 2, RCount2 = 2, TCount2 = 2, WCount2 = 2, ECount2 = 2, rCount2 = 2, DCount2 = 2, KCount2 = 2, ACount2 = 2, sCount2 = 2, HCount2 = 2, MCount2 = 2, XCount2 = 2;
    /// <summary>
    /// Edge latches for the clicked camera target. clickedNull fires once when the target becomes
    /// null, and clickedNotNull re-arms it when CloserPoint7 is clicked.
    /// </summary>
    private int clickedNull, clickedNotNull;

    /// <summary>
    /// Single source used for every sound of the pillar. Each call sets the volume just before
    /// PlayOneShot, so the level always matches the clip about to play.
    /// </summary>
    [HideInInspector]
    public AudioSource _audio;

    /// <summary>
    /// Caches the AudioSource and finds parts by exact child name. It looks one level under this
    /// object, and one more level under topCover and baguaBoard only. A part whose name is not
    /// matched leaves its field null.
    /// </summary>
    private void Awake()
    {
        _audio = GetComponent<AudioSource>();

        foreach (Transform chd in transform)
        {
            switch (chd.name)
            {
                case "separateCollider":
                    separateCollider = chd;
                    break;
                case "topCover":
                    topCover = chd;
                    foreach (Transform chd2 in topCover)
                    {
                        switch (chd2.name)
                        {
                            case "key1":
                                // key1 starts invisible and appears in the keyhole only when the
                                // key is found.
                                key1 = chd2; key1.GetComponent<Renderer>().enabled = false;
                                break;
                            case "key1_pop":
                                // key1_pop starts invisible and unclickable; it is enabled only
                                // when it pops out of the closed cover.
                                key1_pop = chd2; key1_pop.GetComponent<Collider>().enabled = key1_pop.GetComponent<Renderer>().enabled = false;
                                break;
                            case "key2":
                                key2 = chd2;
                                break;
                            case "keyHole":
                                keyHole = chd2;
                                break;
                        }
                    }
                    break;
                case "baguaBoard":
                    baguaBoard = chd;
                    foreach (Transform chd2 in baguaBoard)
                    {
                        switch (chd2.name)
                        {
                            case "centerRoller":
                                centerRoller = chd2;
                                break;
                            case "innerRoller":
                                innerRoller = chd2;
                                break;
                            case "outerRoller":
                                outerRoller = chd2;
                                break;
                            case "coin":
                                coin = chd2;
                                break;
                        }
                    }
                    break;
                case "circle_L":
                    circle_L = chd;
                    break;
                case "circle_O":
                    circle_O = chd;
                    break;
                case "circle_C":
                    circle_C = chd;
                    break;
                case "circle_F":
                    circle_F = chd;
                    break;
                case "circle_S":
                    circle_S = chd;
                    break;
                case "circle_J":
                    circle_J = chd;
                    break;
                case "circle_B":
                    circle_B = chd;
                    break;
                case "circle_Y":
                    circle_Y = chd;
                    break;
                case "circle_R":
                    circle_R = chd;
                    break;
                case "circle_T":
                    circle_T = chd;
                    break;
                case "circle_W":
                    circle_W = chd;
                    break;
                case "circle_E":
                    circle_E = chd;
                    break;
                case "circleN_R":
                    circleN_R = chd;
                    break;
                case "circle_D":
                    circle_D = chd;
                    break;
                case "circle_K":
                    circle_K = chd;
                    break;
                case "circle_A":
                    circle_A = chd;
                    break;
                case "circleN_S":
                    circleN_S = chd;
                    break;
                case "circle_H":
                    circle_H = chd;
                    break;
                case "circle_M":
                    circle_M = chd;
                    break;
                case "circle_X":
                    circle_X = chd;
                    break;
            }
        }
    }

    /// <summary>
    /// Registers the two grabbable items in Data.removeableObjects, then replays saved progress.
    /// The call order matters because later calls override earlier ones. For example,
    /// setAlphaSolved plays topCover_Open, and setKeYTaken or setCoinTaken may then play
    /// topCover_Close. setKey1Taken runs last, so it hides key1_pop after those methods enabled it.
    /// </summary>
    private void Start()
    {
        Data.removeableObjects.Add("key2", key2);
        Data.removeableObjects.Add("coin", coin);

        // CloserPoint6's collider stays off until the sequence is solved. While it is off,
        // check_CloserPoint_ColliderEnableOrNot keeps key2's collider on.
        CloserPoint6.GetComponent<Collider>().enabled = false;

        // setKey1Found has to run before setKey1Solved. The first puts key1_pop under keyHole, and
        // the second turns keyHole to 90 degrees before moving key1_pop back under topCover.
        // Assigning Transform.parent keeps the world pose, so key1_pop keeps the turned
        // orientation.
        setKey1Found(Data.pillar_Key1Found);
        setKey1Solved(Data.pillar_Key1Solved);
        setAlphaSolved(Data.pillar_AlphaSolved);
        setKeYTaken(Data.pillar_Key2Taken);
        setBaguaSolved(Data.pillar_BaguaSolved);
        setCoinTaken(Data.pillar_CoinTaken);
        setKey1Taken(Data.pillar_Key1Taken);
    }

    /// <summary>
    /// Each stage follows the same pattern. While its flag is false and its prerequisite is true,
    /// detact_ watches for success. Once the flag is true, the else-if branch calls action_, unless
    /// the stage was restored at Start. The flag is set inside the first branch, so the else-if is
    /// not reached until the next frame; the action therefore starts one frame after success.
    /// </summary>
    private void Update()
    {
        activate = smoothOrbitCam.isActivate();

        // Runs before the activation check, so the rollers get their start values as soon as the
        // camera systems are ready, even while this pillar is not the active one.
        checkIf_Behavior_IsReady();

        // Nothing below runs until the camera is active, the camera systems are ready and the
        // camera's preventFirstGo reads true.
        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            // Both items must be out before the cover may close and key1_pop may pop. This is
            // latched here each frame rather than inside either action, so it does not matter
            // which item is taken last.
            if (Data.pillar_Key2Taken && Data.pillar_CoinTaken)
            {
                ableToCloseTopCover = true;
            }

            check_CloserPoint_ColliderEnableOrNot();

            // The first stage waits on Data.piscesBox_Key1Taken. That is the only flag from
            // another puzzle that gates this chain.
            if (!Data.pillar_Key1Found && Data.piscesBox_Key1Taken)
            {
                detact_Key1FoundOrNot();
            }
            else if (Data.pillar_Key1Found && Data.piscesBox_Key1Taken && !_setKey1Found)
            {
                action_Key1Found();
            }

            if (!Data.pillar_Key1Solved && Data.pillar_Key1Found)
            {
                detact_Key1SolvedOrNot();
            }
            else if (Data.pillar_Key1Solved && Data.pillar_Key1Found && !_setKey1Solved)
            {
                action_Key1Solved();
            }

            // startToDetect is an extra gate: presses made before the circles finish rising in
            // waitSecondToPopALL are not scored.
            if (!Data.pillar_AlphaSolved && startToDetect && Data.pillar_Key1Solved)
            {
                detact_AlphaSolvedOrNot();
            }
            else if (Data.pillar_AlphaSolved && startToDetect && Data.pillar_Key1Solved && !_setAlphaSolved)
            {
                action_AlphaSolved();
            }

            // Both key2 and the bagua stage depend only on the sequence being solved, so the
            // player can do them in either order.
            if (!Data.pillar_Key2Taken && Data.pillar_AlphaSolved)
            {
                detact_Key2TakenOrNot();
            }
            else if (Data.pillar_Key2Taken && Data.pillar_AlphaSolved && !_setKeYTaken)
            {
                action_Key2Taken();
            }

            if (!Data.pillar_BaguaSolved && Data.pillar_AlphaSolved)
            {
                detact_BaguaSolvedOrNot();
            }
            else if (Data.pillar_BaguaSolved && Data.pillar_AlphaSolved && !_setBaguaSolved)
            {
                action_BaguaSolved();
            }

            if (!Data.pillar_CoinTaken && Data.pillar_BaguaSolved)
            {
                detact_CoinTakenOrNot();
            }
            else if (Data.pillar_CoinTaken && Data.pillar_BaguaSolved && !_setCoinTaken)
            {
                action_CoinTaken();
            }

            // This branch is gated on the coin alone, but key1_pop only becomes grabbable once its
            // collider is enabled, which happens after both key2 and the coin are taken.
            if (!Data.pillar_Key1Taken && Data.pillar_CoinTaken)
            {
                detact_Key1TakenOrNot();
            }
            else if (Data.pillar_Key1Taken && Data.pillar_CoinTaken && !_setKey1Taken)
            {
                action_Key1Taken();
            }

            // Trace: at start clickedNull is 0, so the first frame with no target stops all three
            // roller drags and sets clickedNull to 1. Clicking CloserPoint7 sets clickedNotNull to
            // 1 and clickedNull back to 0. The next frame with no target stops the drags again and
            // sets clickedNotNull to 0. A drag therefore cannot continue after the camera leaves
            // the rollers' point. Clicking any other point changes nothing.
            if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0)
            {
                clickedNull++;
                if (clickedNull == 1)
                {
                    centerRoller.GetComponent<DragRigidbody>().stopDragging();
                    innerRoller.GetComponent<DragRigidbody>().stopDragging();
                    outerRoller.GetComponent<DragRigidbody>().stopDragging();

                    clickedNotNull = 0;
                }
                else if (clickedNull > 10)
                {
                    clickedNull = 2;
                }
            }
            else if (smoothOrbitCam.clickedTargetCloserPoint != null &&
                       smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint7") &&
                       clickedNotNull == 0)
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

    /// <summary>
    /// Restore form of action_Key1Found. It has no latch and is called only from Start.
    /// </summary>
    private void setKey1Found(bool Key1Found)
    {
        if (Key1Found)
        {
            key1.GetComponent<Renderer>().enabled = true;

            key1.parent = key1_pop.parent = keyHole;

            _setKey1Found = true;
        }
    }

    /// <summary>
    /// Restore form of action_Key1Solved. It sets the keyhole's local Y angle to 90 directly,
    /// because no drag happened. It also raises the circles at once instead of after the 1.2 second
    /// coroutine, with no sound and no camera move.
    /// </summary>
    private void setKey1Solved(bool Key1Solved)
    {
        if (Key1Solved)
        {
            // Only the Y angle is replaced; X and Z keep their current values. This must happen
            // while key1_pop is still a child of keyHole, so that it turns with it.
            keyHole.localEulerAngles = new Vector3(keyHole.localEulerAngles.x, 90f, keyHole.localEulerAngles.z);

            key1.GetComponent<Collider>().enabled = key1.GetComponent<Renderer>().enabled = false;
            key1_pop.GetComponent<Renderer>().enabled = true;

            // The names are swapped so that the object carrying the name "key1" from now on is the
            // pop-up key.
            key1.name = "taken";
            key1.gameObject.SetActive(false);
            key1_pop.name = "key1";

            key1_pop.parent = topCover;

            CloserPoint1.SetActive(false);

            circle_L.GetComponent<Animation>().Play("circle_L_up");
            circle_O.GetComponent<Animation>().Play("circle_O_up");
            circle_C.GetComponent<Animation>().Play("circle_C_up");
            circle_F.GetComponent<Animation>().Play("circle_F_up");
            circle_S.GetComponent<Animation>().Play("circle_S_up");
            circle_J.GetComponent<Animation>().Play("circle_J_up");
            circle_B.GetComponent<Animation>().Play("circle_B_up");
            circle_Y.GetComponent<Animation>().Play("circle_Y_up");
            circle_R.GetComponent<Animation>().Play("circle_R_up");
            circle_T.GetComponent<Animation>().Play("circle_T_up");
            circle_W.GetComponent<Animation>().Play("circle_W_up");
            circle_E.GetComponent<Animation>().Play("circle_E_up");
            circleN_R.GetComponent<Animation>().Play("circleN_R_up");
            circle_D.GetComponent<Animation>().Play("circle_D_up");
            circle_K.GetComponent<Animation>().Play("circle_K_up");
            circle_A.GetComponent<Animation>().Play("circle_A_up");
            circleN_S.GetComponent<Animation>().Play("circleN_S_up");
            circle_H.GetComponent<Animation>().Play("circle_H_up");
            circle_M.GetComponent<Animation>().Play("circle_M_up");
            circle_X.GetComponent<Animation>().Play("circle_X_up");

            // Raised here directly, because the restore skips waitSecondToPopALL, which would
            // otherwise raise it.
            startToDetect = true;

            _setKey1Solved = true;
        }
    }

    /// <summary>
    /// Restores the solved sequence. The five solution buttons, F, R, W, E and X, play their down
    /// clips and the other fifteen play up clips. The top cover opens at once, and CloserPoints 2
    /// to 5 are shut as in action_AlphaSolved.
    /// </summary>
    private void setAlphaSolved(bool AlphaSolved)
    {
        if (AlphaSolved)
        {
            separateCollider.gameObject.SetActive(false);

            CloserPoint2.SetActive(false);
            CloserPoint3.SetActive(false);
            CloserPoint4.SetActive(false);
            CloserPoint5.SetActive(false);
            // Turning CloserPoint6's collider on makes check_CloserPoint_ColliderEnableOrNot turn
            // key2's collider off until that point's collider is off again.
            CloserPoint6.GetComponent<Collider>().enabled = true;

            topCover.GetComponent<Animation>().Play("topCover_Open");

            circle_L.GetComponent<Animation>().Play("circle_L_up");
            circle_O.GetComponent<Animation>().Play("circle_O_up");
            circle_C.GetComponent<Animation>().Play("circle_C_up");
            circle_F.GetComponent<Animation>().Play("circle_F_down");
            circle_S.GetComponent<Animation>().Play("circle_S_up");
            circle_J.GetComponent<Animation>().Play("circle_J_up");
            circle_B.GetComponent<Animation>().Play("circle_B_up");
            circle_Y.GetComponent<Animation>().Play("circle_Y_up");
            circle_R.GetComponent<Animation>().Play("circle_R_down");
            circle_T.GetComponent<Animation>().Play("circle_T_up");
            circle_W.GetComponent<Animation>().Play("circle_W_down");
            circle_E.GetComponent<Animation>().Play("circle_E_down");
            circleN_R.GetComponent<Animation>().Play("circleN_R_up");
            circle_D.GetComponent<Animation>().Play("circle_D_up");
            circle_K.GetComponent<Animation>().Play("circle_K_up");
            circle_A.GetComponent<Animation>().Play("circle_A_up");
            circleN_S.GetComponent<Animation>().Play("circleN_S_up");
            circle_H.GetComponent<Animation>().Play("circle_H_up");
            circle_M.GetComponent<Animation>().Play("circle_M_up");
            circle_X.GetComponent<Animation>().Play("circle_X_down");

            _setAlphaSolved = true;
        }
    }

    /// <summary>
    /// Restore form of action_Key2Taken. It reads the Data flags directly rather than
    /// ableToCloseTopCover, because Update sets that field only later. When both items were taken,
    /// it closes the cover and pops key1_pop immediately.
    /// </summary>
    private void setKeYTaken(bool KeYTaken)
    {
        if (KeYTaken)
        {
            key2.GetComponent<Collider>().enabled = key2.GetComponent<Renderer>().enabled = false;

            CloserPoint6.SetActive(false);

            if (Data.pillar_Key2Taken && Data.pillar_CoinTaken)
            {
                topCover.GetComponent<Animation>().Play("topCover_Close");

                key1_pop.GetComponent<Collider>().enabled = true;
                CloserPoint1.SetActive(true);

                // Animation.Play stops the other clips in the same layer, so this pop replaces any
                // earlier clip on key1_pop.
                key1_pop.GetComponent<Animation>().Play("key1_Pop");
            }

            _setKeYTaken = true;
        }
    }

    private void setBaguaSolved(bool BaguaSolved)
    {
        if (BaguaSolved)
        {
            baguaBoard.GetComponent<Animation>().Play("bagua_Open");

            _setBaguaSolved = true;
        }
    }

    /// <summary>
    /// Mirror of setKeYTaken for the coin. With both saved flags true, the close-and-pop block runs
    /// in both methods; the later Play calls simply restart the same clips.
    /// </summary>
    private void setCoinTaken(bool CoinTaken)
    {
        if (CoinTaken)
        {
            coin.GetComponent<Collider>().enabled = coin.GetComponent<Renderer>().enabled = false;

            CloserPoint7.SetActive(false);

            if (Data.pillar_Key2Taken && Data.pillar_CoinTaken)
            {
                topCover.GetComponent<Animation>().Play("topCover_Close");

                key1_pop.GetComponent<Collider>().enabled = true;
                CloserPoint1.SetActive(true);

                key1_pop.GetComponent<Animation>().Play("key1_Pop");
            }

            _setCoinTaken = true;
        }
    }

    /// <summary>
    /// Restore for key1 already taken. If Data.piscesBox_ScrollTaken is still false, it opens the
    /// Pisces box cover at once, instead of going through the observe-camera sequence that
    /// action_Key1Taken uses.
    /// </summary>
    private void setKey1Taken(bool Key1Taken)
    {
        if (Key1Taken)
        {
            key1_pop.GetComponent<Collider>().enabled = key1_pop.GetComponent<Renderer>().enabled = false;

            if (!Data.piscesBox_ScrollTaken)
            {
                PiscesBoxBehavior _piscesBoxBehavior = FindObjectOfType<PiscesBoxBehavior>();

                _piscesBoxBehavior.openTopCover();
            }

            _setKey1Taken = true;
        }
    }

    /// <summary>
    /// Runs its body once, the first time Data.CameraSystemsAreReady reads true. It passes each
    /// roller's name and the numbers 7, 3 and 5 to that roller's RotateLikeLocker. The counter then
    /// stays at 1, so the call is not repeated.
    /// </summary>
    private void checkIf_Behavior_IsReady()
    {
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;
            if (CameraSystemReadyCounter == 1)
            {
                centerRoller.GetComponent<RotateLikeLocker>().setValue(centerRoller.name, 7);
                innerRoller.GetComponent<RotateLikeLocker>().setValue(innerRoller.name, 3);
                outerRoller.GetComponent<RotateLikeLocker>().setValue(outerRoller.name, 5);
            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }
    }

    /// <summary>
    /// Called every active frame. Each part's collider is set to the opposite of its CloserPoint's
    /// collider, so a part can be clicked only while its point's collider is off. Each rule stops
    /// applying once its stage is done, which leaves the collider as the stage's code last set it.
    /// The null checks skip points that are unassigned or destroyed. A point that was only
    /// deactivated still passes the check and reports its component's enabled flag.
    /// </summary>
    private void check_CloserPoint_ColliderEnableOrNot()
    {
        if (CloserPoint1 != null)
            if (!Data.pillar_Key1Found)
            {
                // key1's collider follows CloserPoint1 only until the key is found. After that,
                // key1 is disabled by action_Key1Solved.
                key1.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
            }

        // key1_pop's collider follows CloserPoint1 only after both items are taken and until it is
        // taken itself. Otherwise it stays as action and restore code set it.
        if (CloserPoint1 != null)
            if (ableToCloseTopCover)
                if (Data.pillar_Key1Found && !Data.pillar_Key1Taken)
                {
                    key1_pop.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
                }

        if (CloserPoint2 != null)
            if (!Data.pillar_AlphaSolved)
            {
                // The five circles under CloserPoint2 are switched together by one chained
                // assignment. The blocks for CloserPoints 3, 4 and 5 repeat this for their own
                // five circles.
                bool _boolean = !CloserPoint2.GetComponent<Collider>().enabled;

                circle_L.GetComponent<Collider>().enabled =
                    circle_S.GetComponent<Collider>().enabled =
                    circle_F.GetComponent<Collider>().enabled =
                    circle_C.GetComponent<Collider>().enabled =
                    circle_O.GetComponent<Collider>().enabled = _boolean;
            }

        if (CloserPoint3 != null)
            if (!Data.pillar_AlphaSolved)
            {
                bool _boolean = !CloserPoint3.GetComponent<Collider>().enabled;

                circle_J.GetComponent<Collider>().enabled =
                    circle_T.GetComponent<Collider>().enabled =
                    circle_R.GetComponent<Collider>().enabled =
                    circle_Y.GetComponent<Collider>().enabled =
                    circle_B.GetComponent<Collider>().enabled = _boolean;
            }

        if (CloserPoint4 != null)
            if (!Data.pillar_AlphaSolved)
            {
                bool _boolean = !CloserPoint4.GetComponent<Collider>().enabled;

                circle_W.GetComponent<Collider>().enabled =
                    circle_K.GetComponent<Collider>().enabled =
                    circle_D.GetComponent<Collider>().enabled =
                    circleN_R.GetComponent<Collider>().enabled =
                    circle_E.GetComponent<Collider>().enabled = _boolean;
            }

        if (CloserPoint5 != null)
            if (!Data.pillar_AlphaSolved)
            {
                bool _boolean = !CloserPoint5.GetComponent<Collider>().enabled;

                circle_A.GetComponent<Collider>().enabled =
                    circle_X.GetComponent<Collider>().enabled =
                    circle_M.GetComponent<Collider>().enabled =
                    circle_H.GetComponent<Collider>().enabled =
                    circleN_S.GetComponent<Collider>().enabled = _boolean;
            }

        if (CloserPoint6 != null)
            if (!Data.pillar_Key2Taken)
            {
                // Only while key2 is still in place. action_Key2Taken then disables the collider
                // for good.
                key2.GetComponent<Collider>().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
            }

        if (CloserPoint7 != null)
            if (!Data.pillar_BaguaSolved)
            {
                // The rollers follow CloserPoint7 until the bagua stage is solved. The coin below
                // shares the same point until it is taken.
                bool _boolean = !CloserPoint7.GetComponent<Collider>().enabled;

                centerRoller.GetComponent<Collider>().enabled =
                    outerRoller.GetComponent<Collider>().enabled =
                    innerRoller.GetComponent<Collider>().enabled = _boolean;
            }

        if (CloserPoint7 != null)
            if (!Data.pillar_CoinTaken)
            {
                coin.GetComponent<Collider>().enabled = !CloserPoint7.GetComponent<Collider>().enabled;
            }
    }

    /// <summary>
    /// Marks the key as found the first time key1's CheckWasHit reports a hit. It plays the
    /// put-down sound and saves immediately, so a reload restores the state through setKey1Found.
    /// </summary>
    private void detact_Key1FoundOrNot()
    {
        if (key1.GetComponent<CheckWasHit>().targetWasHit &&
                Key1FoundCounter1 == 0)
        {
            Key1FoundCounter1++;
            if (Key1FoundCounter1 == 1)
            {
                Data.pillar_Key1Found = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("cupPutDown"));

                // Every save in this class uses the same split: an empty Data.curFileName calls
                // the no-argument Save, and any other value saves to that file.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (Key1FoundCounter1 > 10)
            {
                Key1FoundCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Shows key1 in the keyhole and puts both keys under keyHole, so that dragging the keyhole
    /// turns them with it.
    /// </summary>
    private void action_Key1Found()
    {
        if (Data.pillar_Key1Found &&
                Key1FoundCounter2 == 0)
        {
            Key1FoundCounter2++;
            if (Key1FoundCounter2 == 1)
            {
                key1.GetComponent<Renderer>().enabled = true;

                key1.parent = key1_pop.parent = keyHole;
            }
            else if (Key1FoundCounter2 > 10)
            {
                Key1FoundCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// A drag only plays the grind sound; it never solves the stage. Trace: while pressing, the
    /// first branch sets the counter to 1 and plays the sound, and the solve check fails because
    /// the counter is 1. On the frame after release, the counter is reset to 0, and the solve check
    /// passes if percent is exactly 100. The key therefore counts as turned when it is let go at
    /// full rotation.
    /// </summary>
    private void detact_Key1SolvedOrNot()
    {
        if (keyHole.GetComponent<DragRigidbody>().pressing &&
                Key1SolvedCounter1 == 0)
        {
            Key1SolvedCounter1++;
            if (Key1SolvedCounter1 == 1)
            {
                _audio.volume = 1f;
                _audio.PlayOneShot(Sfx.getSound("woodGrind"));
            }
        }
        else if (!keyHole.GetComponent<DragRigidbody>().pressing)
        {
            Key1SolvedCounter1 = 0;
        }

        // The check is for exact equality with 100, so a keyhole left at 99 is not solved. Once
        // the flag is set, Update stops calling this method.
        if (keyHole.GetComponent<RotateLikeSmooth>().percent == 100 &&
                Key1SolvedCounter1 == 0)
        {
            Key1SolvedCounter1++;
            if (Key1SolvedCounter1 == 1)
            {
                Data.pillar_Key1Solved = true;

                _audio.volume = 0.3f;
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
            else if (Key1SolvedCounter1 > 10)
            {
                Key1SolvedCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Runs once after the keyhole is solved during play. It hides key1, switches the name "key1"
    /// over to key1_pop, detaches key1_pop from the keyhole, and shuts CloserPoint1.
    /// </summary>
    private void action_Key1Solved()
    {
        if (Data.pillar_Key1Solved &&
                Key1SolvedCounter2 == 0)
        {
            Key1SolvedCounter2++;
            if (Key1SolvedCounter2 == 1)
            {
                key1.GetComponent<Collider>().enabled = key1.GetComponent<Renderer>().enabled = false;
                key1_pop.GetComponent<Renderer>().enabled = true;

                key1.name = "taken";
                key1.gameObject.SetActive(false);
                key1_pop.name = "key1";
                // Clears key1_pop's local Z angle before the reparent. The restore in
                // setKey1Solved does not do this.
                key1_pop.localEulerAngles = new Vector3(key1_pop.localEulerAngles.x, key1_pop.localEulerAngles.y, 0);

                key1_pop.parent = topCover;

                CloserPoint1.SetActive(false);

                // The camera returns to its first layer first. The circles rise 1.2 seconds later,
                // and only then can presses be scored.
                smoothOrbitCam.backToFirstLayer();

                StartCoroutine(waitSecondToPopALL(1.2f));
            }
            else if (Key1SolvedCounter2 > 10)
            {
                Key1SolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Has two parts. The first is a press/release latch on each of the twenty buttons, which
    /// handles sounds, kinematic state and animation. The second is the sequence check on F, E, R,
    /// W and X. The check reads every pressDown flag each frame, so earlier buttons must still read
    /// pressed while later ones are added: F alone, then F and E, then F, E and R, then F, E, R and
    /// W, and finally all five with X. The other fifteen buttons are never read by the check.
    /// </summary>
    private void detact_AlphaSolvedOrNot()
    {
        // On the first frame pressDown reads true, this plays the push sound, makes the button
        // kinematic so physics stops moving it, plays its down clip and arms the release branch by
        // zeroing LCount2. LCount1 stays at 1 until the release.
        if (circle_L.GetComponent<PressRigidbody>().pressDown &&
                LCount1 == 0)
        {
            LCount1++;
            if (LCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_L.GetComponent<Rigidbody>().isKinematic = true;

                circle_L.GetComponent<Animation>().Play("circle_L_down");

                LCount2 = 0;
            }
            else if (LCount1 > 10)
            {
                LCount1 = 2;
            }
        }
        else if (!circle_L.GetComponent<PressRigidbody>().pressDown &&
                    LCount2 == 0)
        {
            // On the first frame pressDown reads false after a press, this plays the release
            // sound, hands the button back to physics, plays its up clip and re-arms the press
            // branch by zeroing LCount1.
            LCount2++;
            if (LCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_L.GetComponent<Rigidbody>().isKinematic = false;

                circle_L.GetComponent<Animation>().Play("circle_L_up");

                LCount1 = 0;
            }
            else if (LCount2 > 10)
            {
                LCount2 = 2;
            }
        }

        // Same latch for circle_O, with its own counter pair, so presses on different buttons are
        // tracked separately and can overlap.
        if (circle_O.GetComponent<PressRigidbody>().pressDown &&
                OCount1 == 0)
        {
            OCount1++;
            if (OCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_O.GetComponent<Rigidbody>().isKinematic = true;

                circle_O.GetComponent<Animation>().Play("circle_O_down");

                OCount2 = 0;
            }
            else if (OCount1 > 10)
            {
                OCount1 = 2;
            }
        }
        else if (!circle_O.GetComponent<PressRigidbody>().pressDown &&
                    OCount2 == 0)
        {
            OCount2++;
            if (OCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_O.GetComponent<Rigidbody>().isKinematic = false;

                circle_O.GetComponent<Animation>().Play("circle_O_up");

                OCount1 = 0;
            }
            else if (OCount2 > 10)
            {
                OCount2 = 2;
            }
        }

        if (circle_C.GetComponent<PressRigidbody>().pressDown &&
                CCount1 == 0)
        {
            CCount1++;
            if (CCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_C.GetComponent<Rigidbody>().isKinematic = true;

                circle_C.GetComponent<Animation>().Play("circle_C_down");

                CCount2 = 0;
            }
            else if (CCount1 > 10)
            {
                CCount1 = 2;
            }
        }
        else if (!circle_C.GetComponent<PressRigidbody>().pressDown &&
                    CCount2 == 0)
        {
            CCount2++;
            if (CCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_C.GetComponent<Rigidbody>().isKinematic = false;

                circle_C.GetComponent<Animation>().Play("circle_C_up");

                CCount1 = 0;
            }
            else if (CCount2 > 10)
            {
                CCount2 = 2;
            }
        }

        // circle_F is the first button of the sequence. Its latch here only handles sound and
        // animation; the sequence check further down reads pressDown directly.
        if (circle_F.GetComponent<PressRigidbody>().pressDown &&
                FCount1 == 0)
        {
            FCount1++;
            if (FCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_F.GetComponent<Rigidbody>().isKinematic = true;

                circle_F.GetComponent<Animation>().Play("circle_F_down");

                FCount2 = 0;
            }
            else if (FCount1 > 10)
            {
                FCount1 = 2;
            }
        }
        else if (!circle_F.GetComponent<PressRigidbody>().pressDown &&
                    FCount2 == 0)
        {
            FCount2++;
            if (FCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_F.GetComponent<Rigidbody>().isKinematic = false;

                circle_F.GetComponent<Animation>().Play("circle_F_up");

                FCount1 = 0;
            }
            else if (FCount2 > 10)
            {
                FCount2 = 2;
            }
        }

        if (circle_S.GetComponent<PressRigidbody>().pressDown &&
                SCount1 == 0)
        {
            SCount1++;
            if (SCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_S.GetComponent<Rigidbody>().isKinematic = true;

                circle_S.GetComponent<Animation>().Play("circle_S_down");

                SCount2 = 0;
            }
            else if (SCount1 > 10)
            {
                SCount1 = 2;
            }
        }
        else if (!circle_S.GetComponent<PressRigidbody>().pressDown &&
                    SCount2 == 0)
        {
            SCount2++;
            if (SCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_S.GetComponent<Rigidbody>().isKinematic = false;

                circle_S.GetComponent<Animation>().Play("circle_S_up");

                SCount1 = 0;
            }
            else if (SCount2 > 10)
            {
                SCount2 = 2;
            }
        }

        if (circle_J.GetComponent<PressRigidbody>().pressDown &&
                JCount1 == 0)
        {
            JCount1++;
            if (JCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_J.GetComponent<Rigidbody>().isKinematic = true;

                circle_J.GetComponent<Animation>().Play("circle_J_down");

                JCount2 = 0;
            }
            else if (JCount1 > 10)
            {
                JCount1 = 2;
            }
        }
        else if (!circle_J.GetComponent<PressRigidbody>().pressDown &&
                    JCount2 == 0)
        {
            JCount2++;
            if (JCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_J.GetComponent<Rigidbody>().isKinematic = false;

                circle_J.GetComponent<Animation>().Play("circle_J_up");

                JCount1 = 0;
            }
            else if (JCount2 > 10)
            {
                JCount2 = 2;
            }
        }

        if (circle_B.GetComponent<PressRigidbody>().pressDown &&
                BCount1 == 0)
        {
            BCount1++;
            if (BCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_B.GetComponent<Rigidbody>().isKinematic = true;

                circle_B.GetComponent<Animation>().Play("circle_B_down");

                BCount2 = 0;
            }
            else if (BCount1 > 10)
            {
                BCount1 = 2;
            }
        }
        else if (!circle_B.GetComponent<PressRigidbody>().pressDown &&
                    BCount2 == 0)
        {
            BCount2++;
            if (BCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_B.GetComponent<Rigidbody>().isKinematic = false;

                circle_B.GetComponent<Animation>().Play("circle_B_up");

                BCount1 = 0;
            }
            else if (BCount2 > 10)
            {
                BCount2 = 2;
            }
        }

        if (circle_Y.GetComponent<PressRigidbody>().pressDown &&
                YCount1 == 0)
        {
            YCount1++;
            if (YCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_Y.GetComponent<Rigidbody>().isKinematic = true;

                circle_Y.GetComponent<Animation>().Play("circle_Y_down");

                YCount2 = 0;
            }
            else if (YCount1 > 10)
            {
                YCount1 = 2;
            }
        }
        else if (!circle_Y.GetComponent<PressRigidbody>().pressDown &&
                    YCount2 == 0)
        {
            YCount2++;
            if (YCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_Y.GetComponent<Rigidbody>().isKinematic = false;

                circle_Y.GetComponent<Animation>().Play("circle_Y_up");

                YCount1 = 0;
            }
            else if (YCount2 > 10)
            {
                YCount2 = 2;
            }
        }

        // circle_R, not circleN_R, is the R that the sequence check reads.
        if (circle_R.GetComponent<PressRigidbody>().pressDown &&
                RCount1 == 0)
        {
            RCount1++;
            if (RCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_R.GetComponent<Rigidbody>().isKinematic = true;

                circle_R.GetComponent<Animation>().Play("circle_R_down");

                RCount2 = 0;
            }
            else if (RCount1 > 10)
            {
                RCount1 = 2;
            }
        }
        else if (!circle_R.GetComponent<PressRigidbody>().pressDown &&
                    RCount2 == 0)
        {
            RCount2++;
            if (RCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_R.GetComponent<Rigidbody>().isKinematic = false;

                circle_R.GetComponent<Animation>().Play("circle_R_up");

                RCount1 = 0;
            }
            else if (RCount2 > 10)
            {
                RCount2 = 2;
            }
        }

        if (circle_T.GetComponent<PressRigidbody>().pressDown &&
                TCount1 == 0)
        {
            TCount1++;
            if (TCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_T.GetComponent<Rigidbody>().isKinematic = true;

                circle_T.GetComponent<Animation>().Play("circle_T_down");

                TCount2 = 0;
            }
            else if (TCount1 > 10)
            {
                TCount1 = 2;
            }
        }
        else if (!circle_T.GetComponent<PressRigidbody>().pressDown &&
                    TCount2 == 0)
        {
            TCount2++;
            if (TCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_T.GetComponent<Rigidbody>().isKinematic = false;

                circle_T.GetComponent<Animation>().Play("circle_T_up");

                TCount1 = 0;
            }
            else if (TCount2 > 10)
            {
                TCount2 = 2;
            }
        }

        // circle_W is the fourth button of the sequence. Pressing it while passR is false triggers
        // a reset.
        if (circle_W.GetComponent<PressRigidbody>().pressDown &&
                WCount1 == 0)
        {
            WCount1++;
            if (WCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_W.GetComponent<Rigidbody>().isKinematic = true;

                circle_W.GetComponent<Animation>().Play("circle_W_down");

                WCount2 = 0;
            }
            else if (WCount1 > 10)
            {
                WCount1 = 2;
            }
        }
        else if (!circle_W.GetComponent<PressRigidbody>().pressDown &&
                    WCount2 == 0)
        {
            WCount2++;
            if (WCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_W.GetComponent<Rigidbody>().isKinematic = false;

                circle_W.GetComponent<Animation>().Play("circle_W_up");

                WCount1 = 0;
            }
            else if (WCount2 > 10)
            {
                WCount2 = 2;
            }
        }

        // circle_E is the second button of the sequence. Pressing it before passF is set triggers
        // a reset.
        if (circle_E.GetComponent<PressRigidbody>().pressDown &&
                ECount1 == 0)
        {
            ECount1++;
            if (ECount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_E.GetComponent<Rigidbody>().isKinematic = true;

                circle_E.GetComponent<Animation>().Play("circle_E_down");

                ECount2 = 0;
            }
            else if (ECount1 > 10)
            {
                ECount1 = 2;
            }
        }
        else if (!circle_E.GetComponent<PressRigidbody>().pressDown &&
                    ECount2 == 0)
        {
            ECount2++;
            if (ECount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_E.GetComponent<Rigidbody>().isKinematic = false;

                circle_E.GetComponent<Animation>().Play("circle_E_up");

                ECount1 = 0;
            }
            else if (ECount2 > 10)
            {
                ECount2 = 2;
            }
        }

        // circleN_R uses the lowercase rCount fields, which keep its latch apart from circle_R's
        // RCount pair.
        if (circleN_R.GetComponent<PressRigidbody>().pressDown &&
                rCount1 == 0)
        {
            rCount1++;
            if (rCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circleN_R.GetComponent<Rigidbody>().isKinematic = true;

                circleN_R.GetComponent<Animation>().Play("circleN_R_down");

                rCount2 = 0;
            }
            else if (rCount1 > 10)
            {
                rCount1 = 2;
            }
        }
        else if (!circleN_R.GetComponent<PressRigidbody>().pressDown &&
                    rCount2 == 0)
        {
            rCount2++;
            if (rCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circleN_R.GetComponent<Rigidbody>().isKinematic = false;

                circleN_R.GetComponent<Animation>().Play("circleN_R_up");

                rCount1 = 0;
            }
            else if (rCount2 > 10)
            {
                rCount2 = 2;
            }
        }

        if (circle_D.GetComponent<PressRigidbody>().pressDown &&
                DCount1 == 0)
        {
            DCount1++;
            if (DCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_D.GetComponent<Rigidbody>().isKinematic = true;

                circle_D.GetComponent<Animation>().Play("circle_D_down");

                DCount2 = 0;
            }
            else if (DCount1 > 10)
            {
                DCount1 = 2;
            }
        }
        else if (!circle_D.GetComponent<PressRigidbody>().pressDown &&
                    DCount2 == 0)
        {
            DCount2++;
            if (DCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_D.GetComponent<Rigidbody>().isKinematic = false;

                circle_D.GetComponent<Animation>().Play("circle_D_up");

                DCount1 = 0;
            }
            else if (DCount2 > 10)
            {
                DCount2 = 2;
            }
        }

        if (circle_K.GetComponent<PressRigidbody>().pressDown &&
                KCount1 == 0)
        {
            KCount1++;
            if (KCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_K.GetComponent<Rigidbody>().isKinematic = true;

                circle_K.GetComponent<Animation>().Play("circle_K_down");

                KCount2 = 0;
            }
            else if (KCount1 > 10)
            {
                KCount1 = 2;
            }
        }
        else if (!circle_K.GetComponent<PressRigidbody>().pressDown &&
                    KCount2 == 0)
        {
            KCount2++;
            if (KCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_K.GetComponent<Rigidbody>().isKinematic = false;

                circle_K.GetComponent<Animation>().Play("circle_K_up");

                KCount1 = 0;
            }
            else if (KCount2 > 10)
            {
                KCount2 = 2;
            }
        }

        if (circle_A.GetComponent<PressRigidbody>().pressDown &&
                ACount1 == 0)
        {
            ACount1++;
            if (ACount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_A.GetComponent<Rigidbody>().isKinematic = true;

                circle_A.GetComponent<Animation>().Play("circle_A_down");

                ACount2 = 0;
            }
            else if (ACount1 > 10)
            {
                ACount1 = 2;
            }
        }
        else if (!circle_A.GetComponent<PressRigidbody>().pressDown &&
                    ACount2 == 0)
        {
            ACount2++;
            if (ACount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_A.GetComponent<Rigidbody>().isKinematic = false;

                circle_A.GetComponent<Animation>().Play("circle_A_up");

                ACount1 = 0;
            }
            else if (ACount2 > 10)
            {
                ACount2 = 2;
            }
        }

        // circleN_S likewise has the lowercase sCount pair, separate from circle_S's SCount pair.
        if (circleN_S.GetComponent<PressRigidbody>().pressDown &&
                sCount1 == 0)
        {
            sCount1++;
            if (sCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circleN_S.GetComponent<Rigidbody>().isKinematic = true;

                circleN_S.GetComponent<Animation>().Play("circleN_S_down");

                sCount2 = 0;
            }
            else if (sCount1 > 10)
            {
                sCount1 = 2;
            }
        }
        else if (!circleN_S.GetComponent<PressRigidbody>().pressDown &&
                    sCount2 == 0)
        {
            sCount2++;
            if (sCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circleN_S.GetComponent<Rigidbody>().isKinematic = false;

                circleN_S.GetComponent<Animation>().Play("circleN_S_up");

                sCount1 = 0;
            }
            else if (sCount2 > 10)
            {
                sCount2 = 2;
            }
        }

        if (circle_H.GetComponent<PressRigidbody>().pressDown &&
                HCount1 == 0)
        {
            HCount1++;
            if (HCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_H.GetComponent<Rigidbody>().isKinematic = true;

                circle_H.GetComponent<Animation>().Play("circle_H_down");

                HCount2 = 0;
            }
            else if (HCount1 > 10)
            {
                HCount1 = 2;
            }
        }
        else if (!circle_H.GetComponent<PressRigidbody>().pressDown &&
                    HCount2 == 0)
        {
            HCount2++;
            if (HCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_H.GetComponent<Rigidbody>().isKinematic = false;

                circle_H.GetComponent<Animation>().Play("circle_H_up");

                HCount1 = 0;
            }
            else if (HCount2 > 10)
            {
                HCount2 = 2;
            }
        }

        if (circle_M.GetComponent<PressRigidbody>().pressDown &&
                MCount1 == 0)
        {
            MCount1++;
            if (MCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_M.GetComponent<Rigidbody>().isKinematic = true;

                circle_M.GetComponent<Animation>().Play("circle_M_down");

                MCount2 = 0;
            }
            else if (MCount1 > 10)
            {
                MCount1 = 2;
            }
        }
        else if (!circle_M.GetComponent<PressRigidbody>().pressDown &&
                    MCount2 == 0)
        {
            MCount2++;
            if (MCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_M.GetComponent<Rigidbody>().isKinematic = false;

                circle_M.GetComponent<Animation>().Play("circle_M_up");

                MCount1 = 0;
            }
            else if (MCount2 > 10)
            {
                MCount2 = 2;
            }
        }

        // circle_X is the last button of the sequence. Pressing it any time before passW is set
        // releases every button.
        if (circle_X.GetComponent<PressRigidbody>().pressDown &&
                XCount1 == 0)
        {
            XCount1++;
            if (XCount1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));

                circle_X.GetComponent<Rigidbody>().isKinematic = true;

                circle_X.GetComponent<Animation>().Play("circle_X_down");

                XCount2 = 0;
            }
            else if (XCount1 > 10)
            {
                XCount1 = 2;
            }
        }
        else if (!circle_X.GetComponent<PressRigidbody>().pressDown &&
                    XCount2 == 0)
        {
            XCount2++;
            if (XCount2 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));

                circle_X.GetComponent<Rigidbody>().isKinematic = false;

                circle_X.GetComponent<Animation>().Play("circle_X_up");

                XCount1 = 0;
            }
            else if (XCount2 > 10)
            {
                XCount2 = 2;
            }
        }

        // Before any progress, pressing E, R, W or X releases all buttons. Example: pressing E
        // first calls ResetBtns, which clears E's pressDown. On the next call, E's release latch
        // plays its up clip.
        if (!passF && !passE && !passR && !passW && !OKPass)
        {
            if (circle_E.GetComponent<PressRigidbody>().pressDown ||
                    circle_R.GetComponent<PressRigidbody>().pressDown ||
                    circle_W.GetComponent<PressRigidbody>().pressDown ||
                    circle_X.GetComponent<PressRigidbody>().pressDown)
            {
                ResetBtns();

                totalCounter = 0;
            }
        }

        // F counts only if none of the later four is down in the same frame.
        if (!passF && !passE && !passR && !passW && !OKPass &&
                circle_F.GetComponent<PressRigidbody>().pressDown &&

                !circle_E.GetComponent<PressRigidbody>().pressDown &&
                !circle_R.GetComponent<PressRigidbody>().pressDown &&
                !circle_W.GetComponent<PressRigidbody>().pressDown &&
                !circle_X.GetComponent<PressRigidbody>().pressDown)
        {
            passF = true;
        }

        // After F, pressing R, W or X too early resets everything, including F's progress.
        if (passF && !passE && !passR && !passW && !OKPass)
        {
            if (circle_R.GetComponent<PressRigidbody>().pressDown ||
                    circle_W.GetComponent<PressRigidbody>().pressDown ||
                    circle_X.GetComponent<PressRigidbody>().pressDown)
            {
                ResetBtns();

                totalCounter = 0;
            }
        }

        // E is accepted only while F still reads pressed.
        if (passF && !passE && !passR && !passW && !OKPass &&
                circle_F.GetComponent<PressRigidbody>().pressDown &&
                circle_E.GetComponent<PressRigidbody>().pressDown &&

                !circle_R.GetComponent<PressRigidbody>().pressDown &&
                !circle_W.GetComponent<PressRigidbody>().pressDown &&
                !circle_X.GetComponent<PressRigidbody>().pressDown)
        {
            passE = true;
        }

        if (passF && passE && !passR && !passW && !OKPass)
        {
            if (circle_W.GetComponent<PressRigidbody>().pressDown ||
                    circle_X.GetComponent<PressRigidbody>().pressDown)
            {
                ResetBtns();

                totalCounter = 0;
            }
        }

        // The trailing passE term repeats the first condition and does not change the result.
        if (passF && passE && !passR && !passW && !OKPass &&
                circle_F.GetComponent<PressRigidbody>().pressDown &&
                circle_E.GetComponent<PressRigidbody>().pressDown &&
                circle_R.GetComponent<PressRigidbody>().pressDown &&

                !circle_W.GetComponent<PressRigidbody>().pressDown &&
                !circle_X.GetComponent<PressRigidbody>().pressDown &&
                passE)
        {
            passR = true;
        }

        // After F, E and R, the only wrong press left is X.
        if (passF && passE && passR && !passW && !OKPass &&
                circle_X.GetComponent<PressRigidbody>().pressDown)
        {
            ResetBtns();

            totalCounter = 0;
        }

        if (passF && passE && passR && !passW && !OKPass &&
                circle_F.GetComponent<PressRigidbody>().pressDown &&
                circle_E.GetComponent<PressRigidbody>().pressDown &&
                circle_R.GetComponent<PressRigidbody>().pressDown &&
                circle_W.GetComponent<PressRigidbody>().pressDown &&

                !circle_X.GetComponent<PressRigidbody>().pressDown &&
                passR)
        {
            passW = true;
        }

        // All five must read pressed in the same frame. OKPass is never cleared, so the sequence
        // is solved for good.
        if (passF && passE && passR && passW && !OKPass &&
                circle_F.GetComponent<PressRigidbody>().pressDown &&
                circle_E.GetComponent<PressRigidbody>().pressDown &&
                circle_R.GetComponent<PressRigidbody>().pressDown &&
                circle_W.GetComponent<PressRigidbody>().pressDown &&
                circle_X.GetComponent<PressRigidbody>().pressDown &&
                passW)
        {
            OKPass = true;
        }

        // Latched so the solve sound and the save happen once. Update stops calling this method
        // once Data.pillar_AlphaSolved is true.
        if (OKPass &&
                AlphaSolvedCounter1 == 0)
        {
            AlphaSolvedCounter1++;
            if (AlphaSolvedCounter1 == 1)
            {
                Data.pillar_AlphaSolved = true;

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
            else if (AlphaSolvedCounter1 > 10)
            {
                AlphaSolvedCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Runs once after the sequence is solved during play. It moves the camera to
    /// alphaSolved_OtherView, removes the separator and the four button points, and opens the cover
    /// 1.5 seconds later with a sound.
    /// </summary>
    private void action_AlphaSolved()
    {
        if (Data.pillar_AlphaSolved &&
                AlphaSolvedCounter2 == 0)
        {
            AlphaSolvedCounter2++;
            if (AlphaSolvedCounter2 == 1)
            {
                smoothOrbitCam.moveToCloserPoint(alphaSolved_OtherView);

                separateCollider.gameObject.SetActive(false);

                CloserPoint2.SetActive(false);
                CloserPoint3.SetActive(false);
                CloserPoint4.SetActive(false);
                CloserPoint5.SetActive(false);
                // From here on, key2 can be clicked only while CloserPoint6's collider is off.
                CloserPoint6.GetComponent<Collider>().enabled = true;

                StartCoroutine(waitSecondToOpenTopCover(1.5f));
            }
            else if (AlphaSolvedCounter2 > 10)
            {
                AlphaSolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Key2 counts as taken when its GrabIt_Rigidbody reports hasBeenTaken. The flag is saved right
    /// away.
    /// </summary>
    private void detact_Key2TakenOrNot()
    {
        if (key2.GetComponent<GrabIt_Rigidbody>().hasBeenTaken &&
                Key2TakenCounter1 == 0)
        {
            Key2TakenCounter1++;
            if (Key2TakenCounter1 == 1)
            {
                Data.pillar_Key2Taken = true;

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
            else if (Key2TakenCounter1 > 10)
            {
                Key2TakenCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Hides key2 and removes its point. After 3 seconds the camera returns to its first layer, and
    /// if the coin is also taken, the cover closes and key1_pop pops. Timeline: 3 s, then 1.2 s to
    /// close, then 1.2 s to pop, so key1_pop becomes clickable 5.4 seconds after this runs.
    /// </summary>
    private void action_Key2Taken()
    {
        if (Data.pillar_Key2Taken &&
                Key2TakenCounter2 == 0)
        {
            Key2TakenCounter2++;
            if (Key2TakenCounter2 == 1)
            {
                key2.GetComponent<Collider>().enabled = key2.GetComponent<Renderer>().enabled = false;

                CloserPoint6.SetActive(false);

                StartCoroutine(waitSecondToBackToFirstLayer(3f));
            }
            else if (Key2TakenCounter2 > 10)
            {
                Key2TakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Uses the same drag-then-release scheme as the keyhole. The gear sound plays once per drag,
    /// starting when any of the three rollers is pressed. The counter returns to 0 only when none
    /// of them is pressed. The solve check needs the counter at 0, so a solution is scored on the
    /// frame after all rollers are let go.
    /// </summary>
    private void detact_BaguaSolvedOrNot()
    {
        if ((centerRoller.GetComponent<DragRigidbody>().pressing ||
                innerRoller.GetComponent<DragRigidbody>().pressing ||
                outerRoller.GetComponent<DragRigidbody>().pressing) &&
                BaguaSolvedCounter1 == 0)
        {
            BaguaSolvedCounter1++;
            if (BaguaSolvedCounter1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("gearUp"));
            }
        }
        else if (!centerRoller.GetComponent<DragRigidbody>().pressing &&
                    !innerRoller.GetComponent<DragRigidbody>().pressing &&
                    !outerRoller.GetComponent<DragRigidbody>().pressing)
        {
            BaguaSolvedCounter1 = 0;
        }

        // All three lockers must read 1 at the same time. Their starting values come from
        // checkIf_Behavior_IsReady.
        if (centerRoller.GetComponent<RotateLikeLocker>().curValue == 1 &&
                innerRoller.GetComponent<RotateLikeLocker>().curValue == 1 &&
                outerRoller.GetComponent<RotateLikeLocker>().curValue == 1 &&
                BaguaSolvedCounter1 == 0)
        {
            BaguaSolvedCounter1++;
            if (BaguaSolvedCounter1 == 1)
            {
                Data.pillar_BaguaSolved = true;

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
            else if (BaguaSolvedCounter1 > 10)
            {
                BaguaSolvedCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Returns the camera to its first layer, then flips the board open 1.2 seconds later with a
    /// sound, which exposes the coin.
    /// </summary>
    private void action_BaguaSolved()
    {
        if (Data.pillar_BaguaSolved &&
                BaguaSolvedCounter2 == 0)
        {
            BaguaSolvedCounter2++;
            if (BaguaSolvedCounter2 == 1)
            {
                smoothOrbitCam.backToFirstLayer();

                StartCoroutine(waitSecondToFlipBaguaBoard(1.2f));
            }
            else if (BaguaSolvedCounter2 > 10)
            {
                BaguaSolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Same scheme as key2: GrabIt_Rigidbody.hasBeenTaken on the coin sets the flag, plays the grab
    /// sound and saves.
    /// </summary>
    private void detact_CoinTakenOrNot()
    {
        if (coin.GetComponent<GrabIt_Rigidbody>().hasBeenTaken &&
                CoinTakenCounter1 == 0)
        {
            CoinTakenCounter1++;
            if (CoinTakenCounter1 == 1)
            {
                Data.pillar_CoinTaken = true;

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
            else if (CoinTakenCounter1 > 10)
            {
                CoinTakenCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Hides the coin and removes CloserPoint7. This uses the same 3-second return and the same
    /// conditional close-and-pop chain as action_Key2Taken.
    /// </summary>
    private void action_CoinTaken()
    {
        if (Data.pillar_CoinTaken &&
                CoinTakenCounter2 == 0)
        {
            CoinTakenCounter2++;
            if (CoinTakenCounter2 == 1)
            {
                coin.GetComponent<Collider>().enabled = coin.GetComponent<Renderer>().enabled = false;

                CloserPoint7.SetActive(false);

                StartCoroutine(waitSecondToBackToFirstLayer(3f));
            }
            else if (CoinTakenCounter2 > 10)
            {
                CoinTakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Watches the popped key. Taking it sets the last flag of the pillar and saves.
    /// </summary>
    private void detact_Key1TakenOrNot()
    {
        if (key1_pop.GetComponent<GrabIt_Rigidbody>().hasBeenTaken &&
                Key1TakenCounter1 == 0)
        {
            Key1TakenCounter1++;
            if (Key1TakenCounter1 == 1)
            {
                Data.pillar_Key1Taken = true;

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
            else if (Key1TakenCounter1 > 10)
            {
                Key1TakenCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Hides key1_pop, then 3.2 seconds later hands the view to the Pisces box camera so its cover
    /// can be seen opening.
    /// </summary>
    private void action_Key1Taken()
    {
        if (Data.pillar_Key1Taken &&
                Key1TakenCounter2 == 0)
        {
            Key1TakenCounter2++;
            if (Key1TakenCounter2 == 1)
            {
                key1_pop.GetComponent<Collider>().enabled = key1_pop.GetComponent<Renderer>().enabled = false;

                StartCoroutine(waitSecondForObserveCamera_PiscexBox(3.2f));
            }
            else if (Key1TakenCounter2 > 10)
            {
                Key1TakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Releases every pressed button and clears passF, passE, passR and passW. OKPass is left
    /// alone; every caller runs only while it is false. The up clips are not played here. On the
    /// next call, each button's release latch sees pressDown false and plays its own up clip and
    /// sound.
    /// </summary>
    private void ResetBtns()
    {
        totalCounter++;
        if (totalCounter == 1)
        {
            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("buttonUp"));

            passF = passE = passR = passW = false;
            // Each pressed button gets pressDown cleared through setPressDown(false) and is
            // returned to physics. Buttons that are not pressed are left alone.
            if (circle_L.GetComponent<PressRigidbody>().pressDown)
            {
                circle_L.GetComponent<PressRigidbody>().setPressDown(false);
                circle_L.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_O.GetComponent<PressRigidbody>().pressDown)
            {
                circle_O.GetComponent<PressRigidbody>().setPressDown(false);
                circle_O.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_C.GetComponent<PressRigidbody>().pressDown)
            {
                circle_C.GetComponent<PressRigidbody>().setPressDown(false);
                circle_C.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_F.GetComponent<PressRigidbody>().pressDown)
            {
                circle_F.GetComponent<PressRigidbody>().setPressDown(false);
                circle_F.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_S.GetComponent<PressRigidbody>().pressDown)
            {
                circle_S.GetComponent<PressRigidbody>().setPressDown(false);
                circle_S.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_J.GetComponent<PressRigidbody>().pressDown)
            {
                circle_J.GetComponent<PressRigidbody>().setPressDown(false);
                circle_J.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_B.GetComponent<PressRigidbody>().pressDown)
            {
                circle_B.GetComponent<PressRigidbody>().setPressDown(false);
                circle_B.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_Y.GetComponent<PressRigidbody>().pressDown)
            {
                circle_Y.GetComponent<PressRigidbody>().setPressDown(false);
                circle_Y.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_R.GetComponent<PressRigidbody>().pressDown)
            {
                circle_R.GetComponent<PressRigidbody>().setPressDown(false);
                circle_R.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_T.GetComponent<PressRigidbody>().pressDown)
            {
                circle_T.GetComponent<PressRigidbody>().setPressDown(false);
                circle_T.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_W.GetComponent<PressRigidbody>().pressDown)
            {
                circle_W.GetComponent<PressRigidbody>().setPressDown(false);
                circle_W.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_E.GetComponent<PressRigidbody>().pressDown)
            {
                circle_E.GetComponent<PressRigidbody>().setPressDown(false);
                circle_E.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circleN_R.GetComponent<PressRigidbody>().pressDown)
            {
                circleN_R.GetComponent<PressRigidbody>().setPressDown(false);
                circleN_R.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_D.GetComponent<PressRigidbody>().pressDown)
            {
                circle_D.GetComponent<PressRigidbody>().setPressDown(false);
                circle_D.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_K.GetComponent<PressRigidbody>().pressDown)
            {
                circle_K.GetComponent<PressRigidbody>().setPressDown(false);
                circle_K.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_A.GetComponent<PressRigidbody>().pressDown)
            {
                circle_A.GetComponent<PressRigidbody>().setPressDown(false);
                circle_A.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circleN_S.GetComponent<PressRigidbody>().pressDown)
            {
                circleN_S.GetComponent<PressRigidbody>().setPressDown(false);
                circleN_S.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_H.GetComponent<PressRigidbody>().pressDown)
            {
                circle_H.GetComponent<PressRigidbody>().setPressDown(false);
                circle_H.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_M.GetComponent<PressRigidbody>().pressDown)
            {
                circle_M.GetComponent<PressRigidbody>().setPressDown(false);
                circle_M.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (circle_X.GetComponent<PressRigidbody>().pressDown)
            {
                circle_X.GetComponent<PressRigidbody>().setPressDown(false);
                circle_X.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        else if (totalCounter > 10)
        {
            totalCounter = 2;
        }
    }

    /// <summary>
    /// Like the other waitSecond coroutines that test activate, it checks the field once, when
    /// started. If it is false, nothing happens at all. Once past the check, becoming inactive
    /// during the wait does not cancel the step.
    /// </summary>
    private System.Collections.IEnumerator waitSecondToOpenTopCover(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSpin"));

            topCover.GetComponent<Animation>().Play("topCover_Open");
        }
    }

    /// <summary>
    /// Closes the cover, then chains waitSecondToPopKey1. That chained coroutine checks activate
    /// again when it starts, 1.2 seconds later.
    /// </summary>
    private System.Collections.IEnumerator waitSecondToCloseTopCover(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSpin"));

            topCover.GetComponent<Animation>().Play("topCover_Close");

            StartCoroutine(waitSecondToPopKey1(1.2f));
        }
    }

    /// <summary>
    /// Shared tail of the key2 and coin actions. It reads ableToCloseTopCover after the wait, so
    /// the close runs only when the second of the two items was taken.
    /// </summary>
    private System.Collections.IEnumerator waitSecondToBackToFirstLayer(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            smoothOrbitCam.backToFirstLayer();

            if (ableToCloseTopCover)
            {
                StartCoroutine(waitSecondToCloseTopCover(1.2f));
            }
        }
    }

    /// <summary>
    /// Enables key1_pop's collider and reactivates CloserPoint1, so the popped key can now be
    /// grabbed. The pop clip and the half-drawer sound play with it.
    /// </summary>
    private System.Collections.IEnumerator waitSecondToPopKey1(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            key1_pop.GetComponent<Collider>().enabled = true;
            CloserPoint1.SetActive(true);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("drawerOpen_half"));

            key1_pop.GetComponent<Animation>().Play("key1_Pop");
        }
    }

    /// <summary>
    /// Delayed flip of the bagua board, which follows the camera's return in action_BaguaSolved.
    /// </summary>
    private System.Collections.IEnumerator waitSecondToFlipBaguaBoard(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));

            baguaBoard.GetComponent<Animation>().Play("bagua_Open");
        }
    }

    /// <summary>
    /// Raises all twenty circles and only then sets startToDetect. This keeps the sequence check
    /// from reading buttons while they are still down.
    /// </summary>
    private System.Collections.IEnumerator waitSecondToPopALL(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSlideOpen"));

            circle_L.GetComponent<Animation>().Play("circle_L_up");
            circle_O.GetComponent<Animation>().Play("circle_O_up");
            circle_C.GetComponent<Animation>().Play("circle_C_up");
            circle_F.GetComponent<Animation>().Play("circle_F_up");
            circle_S.GetComponent<Animation>().Play("circle_S_up");
            circle_J.GetComponent<Animation>().Play("circle_J_up");
            circle_B.GetComponent<Animation>().Play("circle_B_up");
            circle_Y.GetComponent<Animation>().Play("circle_Y_up");
            circle_R.GetComponent<Animation>().Play("circle_R_up");
            circle_T.GetComponent<Animation>().Play("circle_T_up");
            circle_W.GetComponent<Animation>().Play("circle_W_up");
            circle_E.GetComponent<Animation>().Play("circle_E_up");
            circleN_R.GetComponent<Animation>().Play("circleN_R_up");
            circle_D.GetComponent<Animation>().Play("circle_D_up");
            circle_K.GetComponent<Animation>().Play("circle_K_up");
            circle_A.GetComponent<Animation>().Play("circle_A_up");
            circleN_S.GetComponent<Animation>().Play("circleN_S_up");
            circle_H.GetComponent<Animation>().Play("circle_H_up");
            circle_M.GetComponent<Animation>().Play("circle_M_up");
            circle_X.GetComponent<Animation>().Play("circle_X_up");

            startToDetect = true;
        }
    }

    /// <summary>
    /// Unlike the other waitSecond coroutines, this one has no activate check. Timeline: the
    /// observe camera turns on at 3.2 s, the Pisces cover opens at 3.7 s, and control returns to
    /// the orbit camera at 5.7 s. While the observe camera is on, the orbit camera's audio and
    /// activation are switched off, so Update's stage logic pauses.
    /// </summary>
    private System.Collections.IEnumerator waitSecondForObserveCamera_PiscexBox(float second)
    {
        yield return new WaitForSeconds(second);

        smoothOrbitCam.setAudioEnable(false);
        smoothOrbitCam.setActivate(false);

        observeCamera_PiscesBox.GetComponent<AudioListener>().enabled =
            observeCamera_PiscesBox.GetComponent<Camera>().enabled = true;

        StartCoroutine(waitSecondToOpenUpperCase(0.5f));
    }

    /// <summary>
    /// Finds the Pisces box in the scene and opens its cover, then schedules the return to the
    /// orbit camera 2 seconds later.
    /// </summary>
    private System.Collections.IEnumerator waitSecondToOpenUpperCase(float second)
    {
        yield return new WaitForSeconds(second);

        PiscesBoxBehavior piscexBox =
            FindObjectOfType<PiscesBoxBehavior>();

        piscexBox.openTopCover();

        StartCoroutine(waitSecondToGoBackLastCameraSystem(2f));
    }

    /// <summary>
    /// Reverses waitSecondForObserveCamera_PiscexBox. It turns the observe camera and its listener
    /// off before re-enabling the orbit camera's audio and activation.
    /// </summary>
    private System.Collections.IEnumerator waitSecondToGoBackLastCameraSystem(float second)
    {
        yield return new WaitForSeconds(second);

        observeCamera_PiscesBox.GetComponent<AudioListener>().enabled =
            observeCamera_PiscesBox.GetComponent<Camera>().enabled = false;

        smoothOrbitCam.setAudioEnable(true);
        smoothOrbitCam.setActivate(true);
    }
}
