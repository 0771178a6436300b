/*
 * Runs a staged puzzle on a balance rig. The stages are finding a pointer, balancing the beam with
 * weights, entering a button combination and taking a pendulum, and a key can be taken at any
 * time. Awake finds the rig's parts by child name, Start restores progress held in the shared Data
 * class, and Update polls the stages every frame once the orbit camera is active and the camera
 * systems are ready. Each stage pairs a detect method, which sets its Data flag and saves, with an
 * action method that starts its animations once. Coroutines chain the timed door, dial and camera
 * moves, and timerForSeconds turns the beam while a weight is added or removed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
 
/// <summary>
/// Most int counters here act as one-shot latches. A block runs only while its counter is 0, raises
/// it to 1 and acts, so later frames skip it until another step sets the counter back to 0. The
/// checks for values above 10 fold a counter back to 2, which is still nonzero and still blocks.
/// </summary>
public class BalanceBehavior : MonoBehaviour {
    /// <summary>
    /// Copied each frame from smoothOrbitCam.isActivate(). Update and every coroutine read it, and
    /// a coroutine started while it is false ends at once without acting.
    /// </summary>
    private bool activate;
    private Transform topDoor;
    private Transform sideDoor;
    private Transform frontDoor;
    private Transform weights;
    private Transform dial;
    private Transform dial_face;
    private Transform mainBalance;
    private Transform left_disc;
    private Transform right_disc;
    private Transform pendulum;
    private Transform keyB;
 
    /// <summary>
    /// Legacy Animation components found in Awake; every clip name played on them, such as
    /// topDoor_Open or btnA_PDown, must exist on the matching component.
    /// </summary>
    private Animation anim_topDoor;
    private Animation anim_sideDoor;
    private Animation anim_frontDoor;
 
    private Animation anim_weights;
    private Animation anim_dial;
    private Animation anim_btnA;
    private Animation anim_btnB;
    private Animation anim_btnC;
    private Animation anim_btnD;
    private Animation anim_btnE;
    private Animation anim_btnF;
    private Animation anim_btnG;
    private Animation anim_btnH;
    private Animation anim_btnI;
    private Animation anim_btnJ;
    private Animation anim_btnK;
    private Animation anim_btnL;
 
    public SmoothOrbitCam smoothOrbitCam;
    public Camera _camera;
    public GameObject closerPoint1;
    public GameObject closerPoint2;
    public GameObject closerPoint3;
    public GameObject closerPoint4;
    public GameObject closerPoint5;
    public GameObject balanceSolved_OtherView;
    public GameObject btnSolved_OtherView;
    
    /// <summary>
    /// Raised from 0 to 1 on the first frame the camera systems report ready, and it stays at 1
    /// because the increment only happens from 0.
    /// </summary>
    private int CameraSystemReadyCounter = 0;
    /// <summary>
    /// Each stage has two latches: the ...1 counter makes its detect method set the flag and save
    /// once, and the ...2 counter makes its action method start the animations once.
    /// </summary>
    private int pointerFoundCounter1 = 0;
    private int pointerFoundCounter2 = 0;
    private int balanceSolvedCounter1 = 0;
    private int balanceSolvedCounter2 = 0;
    private int dialSolvedCounter1 = 0;
    private int dialSolvedCounter2 = 0;
    private int btnSolvedCounter1 = 0;
    private int btnSolvedCounter2 = 0;
    private int pendulumTakenCounter1 = 0;
    private int pendulumTakenCounter2 = 0;
    private int KeyBTakenCounter1 = 0;
    private int KeyBTakenCounter2 = 0;
 
    /// <summary>
    /// The pointer is hidden in Awake and shown once its stage is found; during the balance stage
    /// its Z angle follows the beam tilt.
    /// </summary>
    private Transform pointer;
    /// <summary>
    /// A child of right_disc that serves as the drop target; its collider is on only while a weight
    /// is being dragged, so the drag raycast can tell when the cursor is over the disc.
    /// </summary>
    private Transform wgtCollider;

    private Transform btnA;
    private Transform btnB;
    private Transform btnC;
    private Transform btnD;
    private Transform btnE;
    private Transform btnF;
    private Transform btnG;
    private Transform btnH;
    private Transform btnI;
    private Transform btnJ;
    private Transform btnK;
    private Transform btnL;
    
    /// <summary>
    /// Eleven weights in three classes: A (two), B (four) and C (five). The class letter in each
    /// name picks the drag-image scale and the base run time of the beam.
    /// </summary>
    private Transform wgt_A_1;
    private Transform wgt_A_2;
    private Transform wgt_B_3;
    private Transform wgt_B_4;
    private Transform wgt_B_5;
    private Transform wgt_B_6;
    private Transform wgt_C_7;
    private Transform wgt_C_8;
    private Transform wgt_C_9;
    private Transform wgt_C_10;
    private Transform wgt_C_11;
 
    /// <summary>
    /// Set only by the set* methods, which Start calls with restored progress. Update skips a
    /// stage's action method while its flag is true, so a stage restored from a save is not
    /// animated again.
    /// </summary>
    private bool _setPointerFound;
    private bool _setBalanceSolved;
    private bool _setDialSolved;
    private bool _setBtnSolved;
    private bool _setPendulumTaken;
    private bool _setKeyBTaken;
 
    /// <summary>
    /// Count1 latches the pressed reaction of each toggle button and Count2 its released reaction,
    /// and each clears the other. Count2 starts at 2, so no release sound or animation plays before
    /// the button has been pressed once. The reset buttons E, F, G, J and K have only Count1.
    /// </summary>
    private int btnACount1 = 0;
    private int btnACount2 = 2;
    private int btnBCount1 = 0;
    private int btnBCount2 = 2;
    private int btnCCount1 = 0;
    private int btnCCount2 = 2;
    private int btnDCount1 = 0;
    private int btnDCount2 = 2;
    private int btnECount1 = 0;
    private int btnFCount1 = 0;
    private int btnGCount1 = 0;
    private int btnHCount1 = 0;
    private int btnHCount2 = 2;
    private int btnICount1 = 0;
    private int btnICount2 = 2;
    private int btnJCount1 = 0;
    private int btnKCount1 = 0;
    private int btnLCount1 = 0;
    private int btnLCount2 = 2;
 
    /// <summary>
    /// playOnceCounter latches the take sound and playOnceCounter2 the put sound, and each clears
    /// the other so the two alternate. playOnceCounter2 starts at 2, so no put sound plays on the
    /// first frame, when nothing has been taken. hasBeenTouchedCounter blocks a second removal from
    /// the disc until a coroutine clears it 0.5 s later.
    /// </summary>
    private int playOnceCounter = 0;
    private int playOnceCounter2 = 2;
    private int hasBeenTouchedCounter = 0;
 
    /// <summary>
    /// Parallel by index: 0 and 1 are the A weights, 2 to 5 the B weights and 6 to 10 the C
    /// weights. Each frame of the balance stage, a weight that is not being dragged is put back at
    /// the pose with its index.
    /// </summary>
    private Transform[] bottomWGT = new Transform[11];
    private Vector3[] bottomPoses = new Vector3[11];
    private Vector3 A1Pos = new Vector3(0.07999986f,0.2138001f,0.04800007f);
    private Vector3 A2Pos = new Vector3(0.07999987f,0.2138001f,-0.04699993f);
    private Vector3 B3Pos = new Vector3(-0.01009505f,0.1837999f,0.09569719f);
    private Vector3 B4Pos = new Vector3(-0.01620067f,0.1837999f,0.03630033f);
    private Vector3 B5Pos = new Vector3(-0.02499808f,0.1837999f,-0.02450117f);
    private Vector3 B6Pos = new Vector3(-0.02980036f,0.1837999f,-0.0860998f);
    private Vector3 C7Pos = new Vector3(-0.08030122f,0.1688001f,0.07250065f);
    private Vector3 C8Pos = new Vector3(-0.08029904f,0.1688001f,0.03979945f);
    private Vector3 C9Pos = new Vector3(-0.08030007f,0.1688001f,0.002300054f);
    private Vector3 C10Pos = new Vector3(-0.0802994f,0.1688001f,-0.03760034f);
    private Vector3 C11Pos = new Vector3(-0.08030122f,0.1688001f,-0.07789934f);
    /// <summary>
    /// Local rest positions of the eleven weights, in bottomWGT order; Awake copies them into
    /// bottomPoses.
    /// </summary>
    private Vector3 _A1Pos = new Vector3(-0.00300725f,0.004869325f,0.242615f);
    private Vector3 _A2Pos = new Vector3(-0.00300725f,0.004869325f,0.1474733f);
    private Vector3 _B3Pos = new Vector3(-0.00300725f,-0.02590755f,0.06700737f);
    private Vector3 _B4Pos = new Vector3(-0.00300725f,-0.02590755f,0.01928037f);
    private Vector3 _B5Pos = new Vector3(-0.00300725f,-0.02590755f,-0.03181741f);
    private Vector3 _B6Pos = new Vector3(-0.00300725f,-0.02590755f,-0.08223639f);
    private Vector3 _C7Pos = new Vector3(-0.003007235f,-0.04042494f,-0.1220594f);
    private Vector3 _C8Pos = new Vector3(-0.003f,-0.04042494f,-0.1587f);
    private Vector3 _C9Pos = new Vector3(-0.003f,-0.04042494f,-0.1981f);
    private Vector3 _C10Pos = new Vector3(-0.003f,-0.04042494f,-0.2345f);
    private Vector3 _C11Pos = new Vector3(-0.003f,-0.04042494f,-0.2697f);
 
    /// <summary>
    /// seconds is the elapsed time of the current beam run, rounded to 0.1 s, and it keeps its last
    /// value after the run ends. weight is the run length in seconds that detact_BalanceSolvedOrNot
    /// hands to timerForSeconds.
    /// </summary>
    public float seconds = 0;
    public float weight = 0;
    /// <summary>
    /// The beam tilt as 0 to 100: a Z angle of 260 gives 0, 270 gives 50 and 280 gives 100. It
    /// drives both disc heights and the pointer angle.
    /// </summary>
    private float percentage = 0;
    private float passTime = 0;
    /// <summary>
    /// Pick the direction the beam turns this frame; timerForSeconds sets them for a run and clears
    /// both when the run ends.
    /// </summary>
    private bool forward = false, backward = false;
    /// <summary>
    /// True while any bottom weight reports that it is being dragged; it chooses between the drag
    /// branch and the release branch below.
    /// </summary>
    private bool oneWGTisPressing = false;
    /// <summary>
    /// True when the run comes from adding a weight to the right disc (the beam turns forward) and
    /// false when it comes from removing one (the beam turns back).
    /// </summary>
    private bool heavy = false;
    public RawImage wgtImage;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// The weight being dragged this frame; it is hidden while the drag image stands in for it and
    /// shown again on release.
    /// </summary>
    private Transform clickedWGT;
    /// <summary>
    /// Holds the dragged weight while the mouse ray hits wgtCollider and null when the ray hits
    /// anything else; it is read on release to decide whether the drop lands on the disc.
    /// </summary>
    private Transform which_WGT_IsOnRightDisc;
    private float startTime;
    private float startTimeCounter = 0;
    private float startTimeCounter2 = 0;
    /// <summary>
    /// startYourEngine latches a run once switchOn has been seen. switchOn is raised when a weight
    /// is added or removed and lowered 0.5 s later by a coroutine, so the run outlives it.
    /// processing stays true for the whole run and locks every weight collider.
    /// </summary>
    private bool startYourEngine = false;
    private bool switchOn = false;
    private bool processing = false;
 
    /// <summary>
    /// Seconds added to each weight class's base run time. Awake sets it to 2, replacing any
    /// Inspector value, so A runs 2.5+2 = 4.5 s, B runs 1.2+2 = 3.2 s and C runs 0.5+2 = 2.5 s.
    /// </summary>
    public float factor = 2;
    [HideInInspector] public AudioSource _audio;
 
    private void Awake()
    {
        // The AudioSource must sit on this same GameObject; every sound in this class plays
        // through it with PlayOneShot.
        _audio = GetComponent<AudioSource>();
        // Each of the eleven slots must be filled by a matching child below, since
        // detact_BalanceSolvedOrNot reads all of them every frame.
        bottomWGT = new Transform[11];
        // The order here must match the bottomWGT indices assigned in the weights case.
        bottomPoses[0] = _A1Pos;
        bottomPoses[1] = _A2Pos;
        bottomPoses[2] = _B3Pos;
        bottomPoses[3] = _B4Pos;
        bottomPoses[4] = _B5Pos;
        bottomPoses[5] = _B6Pos;
        bottomPoses[6] = _C7Pos;
        bottomPoses[7] = _C8Pos;
        bottomPoses[8] = _C9Pos;
        bottomPoses[9] = _C10Pos;
        bottomPoses[10] = _C11Pos;
 
        foreach (Transform child in transform) {                 //balance 
            // Children are matched by exact name and others are ignored. Start and the per-frame
            // methods use these fields without null checks, so each named child is expected to
            // exist.
            switch (child.name) {
                case "pointer":
                    pointer = child;
                    // Hidden until its stage is found; setPointerFound or action_PointerFound
                    // shows it again.
                    pointer.GetComponent<Renderer>().enabled = false;
                    break;
                case "topDoor":
                    topDoor = child;
                    anim_topDoor = topDoor.GetComponent<Animation>();
                    break;
                case "btns":
                    foreach (Transform btn in child) {   //Btns
                        switch (btn.name) {
                            case "btnA":
                                btnA = btn;
                                anim_btnA = btnA.GetComponent<Animation>();
                                break;
                            case "btnB":
                                btnB = btn;
                                anim_btnB = btnB.GetComponent<Animation>();
                                break;
                            case "btnC":
                                btnC = btn;
                                anim_btnC = btnC.GetComponent<Animation>();
                                break;
                            case "btnD":
                                btnD = btn;
                                anim_btnD = btnD.GetComponent<Animation>();
                                break;
                            case "btnE":
                                btnE = btn;
                                anim_btnE = btnE.GetComponent<Animation>();
                                break;
                            case "btnF":
                                btnF = btn;
                                anim_btnF = btnF.GetComponent<Animation>();
                                break;
                            case "btnG":
                                btnG = btn;
                                anim_btnG = btnG.GetComponent<Animation>();
                                break;
                            case "btnH":
                                btnH = btn;
                                anim_btnH = btnH.GetComponent<Animation>();
                                break;
                            case "btnI":
                                btnI = btn;
                                anim_btnI = btnI.GetComponent<Animation>();
                                break;
                            case "btnJ":
                                btnJ = btn;
                                anim_btnJ = btnJ.GetComponent<Animation>();
                                break;
                            case "btnK":
                                btnK = btn;
                                anim_btnK = btnK.GetComponent<Animation>();
                                break;
                            case "btnL":
                                btnL = btn;
                                anim_btnL = btnL.GetComponent<Animation>();
                                break;
                            default: break;
                        }
                    }
                    break;
                case "sideDoor":
                    sideDoor = child;
                    anim_sideDoor = sideDoor.GetComponent<Animation>();
                    break;
                case "frontDoor":
                    frontDoor = child;
                    anim_frontDoor = frontDoor.GetComponent<Animation>();
                    break;
                case "weights":
                    weights = child;
                    anim_weights = weights.GetComponent<Animation>();
                    // Each weight goes into bottomWGT at the index of its rest pose in
                    // bottomPoses.
                    foreach (Transform wgt in weights) {        //weights
                        switch (wgt.name) {
                            case "wgt_A_1":
                                wgt_A_1 = wgt;
                                bottomWGT[0] = wgt_A_1;
                                break;
                            case "wgt_A_2":
                                wgt_A_2 = wgt;
                                bottomWGT[1] = wgt_A_2;
                                break;
                            case "wgt_B_3":
                                wgt_B_3 = wgt;
                                bottomWGT[2] = wgt_B_3;
                                break;
                            case "wgt_B_4":
                                wgt_B_4 = wgt;
                                bottomWGT[3] = wgt_B_4;
                                break;
                            case "wgt_B_5":
                                wgt_B_5 = wgt;
                                bottomWGT[4] = wgt_B_5;
                                break;
                            case "wgt_B_6":
                                wgt_B_6 = wgt;
                                bottomWGT[5] = wgt_B_6;
                                break;
                            case "wgt_C_7":
                                wgt_C_7 = wgt;
                                bottomWGT[6] = wgt_C_7;
                                break;
                            case "wgt_C_8":
                                wgt_C_8 = wgt;
                                bottomWGT[7] = wgt_C_8;
                                break;
                            case "wgt_C_9":
                                wgt_C_9 = wgt;
                                bottomWGT[8] = wgt_C_9;
                                break;
                            case "wgt_C_10":
                                wgt_C_10 = wgt;
                                bottomWGT[9] = wgt_C_10;
                                break;
                            case "wgt_C_11":
                                wgt_C_11 = wgt;
                                bottomWGT[10] = wgt_C_11;
                                break;
                            default: break;
                        }
                    }
                    break;
                case "dial":
                    dial = child;
                    anim_dial = dial.GetComponent<Animation>();
                    // dial_face is the part that is dragged; only its DragRigidbody pressing flag
                    // is read, to play the turning sound.
                    foreach (Transform dial_childs in dial) {
                        if (dial_childs.name.Equals("dial_face")) {
                            dial_face = dial_childs;
                        }
                    }
                    break;
                case "mainBalance":
                    mainBalance = child;
                    break;
                case "left_disc":
                    left_disc = child;
                    break;
                case "right_disc":
                    right_disc = child;
                    // Among right_disc's children, wgtCollider is the drop target and static is
                    // left alone. Every other child is a copy of a weight, with the same name,
                    // which is shown while that weight sits on the disc. Awake hides and disables
                    // every copy, so the disc starts empty.
                    foreach (Transform right_disc_childs in right_disc) {
                        if (right_disc_childs.name.Equals("wgtCollider")) {
                            wgtCollider = right_disc_childs;
                            wgtCollider.GetComponent<Collider>().enabled = false;
                        }
                        if (!right_disc_childs.name.Equals("wgtCollider") && !right_disc_childs.name.Equals("static")) {
                            right_disc_childs.GetComponent<Collider>().enabled = right_disc_childs.GetComponent<Renderer>().enabled = false;
                        }
                    }
                    break;
                case "pendulum":
                    pendulum = child;
                    break;
                case "keyB":
                    keyB = child;
                    break;
                default: break;
            }
        }
 
        factor = 2;
    }
 
    private void Start()
    {
        // Registers the pendulum and the key in Data.removeableObjects under their object names,
        // using the fields Awake has already filled.
        Data.removeableObjects.Add(pendulum.transform.name,pendulum);
        Data.removeableObjects.Add(keyB.transform.name, keyB);
        // Both start inactive: the pointer stage activates closerPoint5 and the balance stage
        // activates closerPoint2.
        closerPoint2.SetActive(false);
        closerPoint5.SetActive(false);

        // Replays saved progress in stage order. Each set* method goes straight to the stage's end
        // state and sets its _set flag, so Update will not run that stage's timed action again.
        setPointerFound(Data.balance_PointerFound);
        setBalanceSolved(Data.balance_BalanceSolved);
        setBtnSolved(Data.balance_BtnSolved);
        setPendulumTaken(Data.balance_PendulumTaken);
        setKeyBTaken(Data.balance_KeyBTaken);
    }
 
    private void Update()
    {
        // Refreshed before anything else, because the stage checks below and every coroutine
        // started this frame read it.
        activate = smoothOrbitCam.isActivate();
        checkIf_Behavior_IsReady();
        // A stage's detect method runs only after the previous stage's Data flag is true. After
        // detect sets the stage's own flag, the else branch calls the action method on the next
        // frame, unless the stage was restored in Start. Key B has no prerequisite.
        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo) {
            check_CloserPoint_ColliderEnableOrNot();
            if (!Data.balance_PointerFound && Data.hourGlass_PointerTaken) {
                detact_PointerFoundOrNot();
            }else if (Data.balance_PointerFound && Data.hourGlass_PointerTaken && !_setPointerFound) {
                action_PointerFound();
            }
            if (!Data.balance_BalanceSolved && Data.balance_PointerFound) {
                detact_BalanceSolvedOrNot();
            } else if (Data.balance_BalanceSolved && Data.balance_PointerFound&& !_setBalanceSolved) {
                action_BalanceSolved();
            }
            if (!Data.balance_BtnSolved && Data.balance_BalanceSolved) {
                detact_BtnSolvedOrNot();
            } else if (Data.balance_BtnSolved && Data.balance_BalanceSolved && !_setBtnSolved) {
                action_BtnSolved();
            }
            if (!Data.balance_PendulumTaken && Data.balance_BtnSolved) {
                detact_PendulumTakenOrNot();
            }else if(Data.balance_PendulumTaken && Data.balance_BtnSolved && !_setPendulumTaken) {
                action_PendulumTaken();
            }
            if (!Data.balance_KeyBTaken) {
                detact_KeyBTakenOrNot();
            } else if (Data.balance_KeyBTaken && !_setKeyBTaken) {
                action_KeyBTaken();
            }
        }
    }
    /// <summary>
    /// End state of the pointer stage: the pointer is visible and clickable, closerPoint1 is off,
    /// closerPoint5 is on, the top door is open and the weights are raised.
    /// </summary>
    private void setPointerFound(bool pointerFound) {
        if (pointerFound) {
            pointer.GetComponent<Collider>().enabled = pointer.GetComponent<Renderer>().enabled = true;
            closerPoint1.SetActive(false);
            closerPoint5.SetActive(true);
            anim_topDoor.Play("topDoor_Open");
            anim_weights.Play("weights_Up");
            _setPointerFound = true;
        }
    }
    /// <summary>
    /// End state of the balance stage. Every weight copy on the right disc is shown with its
    /// collider off. The beam is fixed at Z 270, which is percentage 50, so the pointer is set to
    /// 180 - 1.8 × 50 = 90 and the disc heights are written directly.
    /// </summary>
    private void setBalanceSolved(bool balanceSolved) {
        if (balanceSolved) {
            foreach (Transform right_disc_childs in right_disc) {
                if (!right_disc_childs.name.Equals("wgtCollider") && !right_disc_childs.name.Equals("static")) {
                    right_disc_childs.GetComponent<Collider>().enabled = false;
                    right_disc_childs.GetComponent<Renderer>().enabled = true;
                }
            }
            mainBalance.localEulerAngles = new Vector3(mainBalance.localEulerAngles.x, mainBalance.localEulerAngles.y, 270);
            pointer.localEulerAngles = new Vector3(pointer.localEulerAngles.x, pointer.localEulerAngles.y, 90);
            left_disc.localPosition = new Vector3(left_disc.localPosition.x, 0.2878f, left_disc.localPosition.z);
            right_disc.localPosition = new Vector3(right_disc.localPosition.x, 0.1915f, right_disc.localPosition.z);
            anim_dial.Play("dial_Up");
            closerPoint2.SetActive(true);
            anim_weights.Play("weights_Down");
            anim_frontDoor.Play("frontDoor_Open");
            anim_topDoor.Play("topDoor_Close");
            _setBalanceSolved = true;
        }
    }
    /// <summary>
    /// End state of the button stage: every button collider is off, the dial is lowered, the front
    /// door is closed, the side door is open and the pendulum can be grabbed.
    /// </summary>
    private void setBtnSolved(bool btnSolved) {
        if (btnSolved) {
            btnA.GetComponent<Collider>().enabled =
            btnL.GetComponent<Collider>().enabled =
            btnK.GetComponent<Collider>().enabled =
            btnJ.GetComponent<Collider>().enabled =
            btnI.GetComponent<Collider>().enabled =
            btnH.GetComponent<Collider>().enabled =
            btnG.GetComponent<Collider>().enabled =
            btnF.GetComponent<Collider>().enabled =
            btnE.GetComponent<Collider>().enabled =
            btnD.GetComponent<Collider>().enabled =
            btnC.GetComponent<Collider>().enabled =
            btnB.GetComponent<Collider>().enabled = false;
            anim_dial.Play("dial_Down");
            closerPoint2.GetComponent<Collider>().enabled = false;
            anim_frontDoor.Play("frontDoor_Close");
            anim_sideDoor.Play("sideDoor_Open");
            pendulum.GetComponent<Collider>().enabled = true;
            _setBtnSolved = true;
        }
    }
    /// <summary>
    /// End state of the pendulum stage: the side door is closed and the pendulum is hidden and no
    /// longer clickable.
    /// </summary>
    private void setPendulumTaken(bool pendulumTaken) {
        if (pendulumTaken) {
            anim_sideDoor.Play("sideDoor_Close");
            pendulum.GetComponent<Renderer>().enabled = pendulum.GetComponent<Collider>().enabled = false;
            _setPendulumTaken = true;
        }
    }
    private void setKeyBTaken(bool keyBTaken)
    {
        if (keyBTaken)
        {
            keyB.GetComponent<Renderer>().enabled = keyB.GetComponent<Collider>().enabled = false;
            _setKeyBTaken = true;
        }
    }
    //Action
    private void checkIf_Behavior_IsReady() {
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
            CameraSystemReadyCounter++;
            if (CameraSystemReadyCounter > 10) { CameraSystemReadyCounter = 2; }
 
        }
    }
    /// <summary>
    /// Each frame, every interactive part gets the inverse of its closer point's collider state, so
    /// a part can be clicked only while that closer point's collider is off. Each block stops once
    /// its stage is done, leaving the colliders as that stage's action set them.
    /// </summary>
    private void check_CloserPoint_ColliderEnableOrNot() {
        if (closerPoint1 != null && !Data.balance_PointerFound) {
            pointer.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
        }
        if (closerPoint2 != null && !Data.balance_BtnSolved) {
            dial_face.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
        }
        // All twelve buttons share one state, taken from closerPoint3.
        if (closerPoint3 != null && !Data.balance_BtnSolved) {
            btnA.GetComponent<Collider>().enabled =
            btnL.GetComponent<Collider>().enabled =
            btnK.GetComponent<Collider>().enabled =
            btnJ.GetComponent<Collider>().enabled =
            btnI.GetComponent<Collider>().enabled =
            btnH.GetComponent<Collider>().enabled =
            btnG.GetComponent<Collider>().enabled =
            btnF.GetComponent<Collider>().enabled =
            btnE.GetComponent<Collider>().enabled =
            btnD.GetComponent<Collider>().enabled =
            btnC.GetComponent<Collider>().enabled =
            btnB.GetComponent<Collider>().enabled = !closerPoint3.GetComponent<Collider>().enabled;
        }
        if (closerPoint4 != null && !Data.balance_KeyBTaken)
        {
            keyB.GetComponent<Collider>().enabled = !closerPoint4.GetComponent<Collider>().enabled;
        }
        if (closerPoint5 != null && !Data.balance_BalanceSolved) {
            // Outside a run, bottom weights follow closerPoint5 and disc copies are refreshed.
            // During a run (processing), the else branch turns off every weight and copy collider,
            // so nothing can be moved while the beam turns.
            if (!processing) {
                wgt_A_1.GetComponent<Collider>().enabled =
                wgt_C_11.GetComponent<Collider>().enabled =
                wgt_C_10.GetComponent<Collider>().enabled =
                wgt_C_9.GetComponent<Collider>().enabled =
                wgt_C_8.GetComponent<Collider>().enabled =
                wgt_C_7.GetComponent<Collider>().enabled =
                wgt_B_6.GetComponent<Collider>().enabled =
                wgt_B_5.GetComponent<Collider>().enabled =
                wgt_B_4.GetComponent<Collider>().enabled =
                wgt_B_3.GetComponent<Collider>().enabled =
                wgt_A_2.GetComponent<Collider>().enabled = !closerPoint5.GetComponent<Collider>().enabled;
                foreach (Transform right_disc_childs in right_disc) {
                    if (!right_disc_childs.name.Equals("wgtCollider") && !right_disc_childs.name.Equals("static")) {
                        // A disc copy can be clicked only while it is visible and closerPoint5's
                        // collider is off.
                        right_disc_childs.GetComponent<Collider>().enabled = right_disc_childs.GetComponent<Renderer>().enabled && !closerPoint5.GetComponent<Collider>().enabled;
                        // A weight already on the disc has its bottom twin's collider turned off
                        // here, after the bulk assignment above, so the same weight cannot be
                        // dragged onto the disc twice.
                        if (right_disc_childs.GetComponent<Renderer>().enabled) {
                            foreach (Transform weights_childs in weights) {
                                if (weights_childs.name.Equals(right_disc_childs.name)) {
                                    weights_childs.GetComponent<Collider>().enabled = false;
                                }
                            }
                        }
                    }
                }
            }else if (processing) {
                wgt_A_1.GetComponent<Collider>().enabled =
                wgt_C_11.GetComponent<Collider>().enabled =
                wgt_C_10.GetComponent<Collider>().enabled =
                wgt_C_9.GetComponent<Collider>().enabled =
                wgt_C_8.GetComponent<Collider>().enabled =
                wgt_C_7.GetComponent<Collider>().enabled =
                wgt_B_6.GetComponent<Collider>().enabled =
                wgt_B_5.GetComponent<Collider>().enabled =
                wgt_B_4.GetComponent<Collider>().enabled =
                wgt_B_3.GetComponent<Collider>().enabled =
                wgt_A_2.GetComponent<Collider>().enabled = false;
                foreach (Transform right_disc_childs in right_disc) {
                    if (!right_disc_childs.name.Equals("wgtCollider") && !right_disc_childs.name.Equals("static")) {
                        right_disc_childs.GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Detects the pointer through CheckWasHit.targetWasHit. It sets the Data flag, plays the
    /// impact sound and saves, once.
    /// </summary>
    private void detact_PointerFoundOrNot() {
        if (pointer.GetComponent<CheckWasHit>().targetWasHit && pointerFoundCounter1 == 0) {
            pointerFoundCounter1++;
            if (pointerFoundCounter1 == 1) {
                Data.balance_PointerFound = true;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("metalImpact"));
                // An empty curFileName uses the Save overload with no argument; any other value
                // saves under that name. Every detect method repeats this choice.
                if (Data.curFileName.Equals(string.Empty)) {
                    SaveFilesSecurity.Save();
                } else if (!Data.curFileName.Equals(string.Empty)) {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            } else if (pointerFoundCounter1 > 10) {
                pointerFoundCounter1 = 2;
            }
        }
    }
 

    /// <summary>
    /// Shows the pointer, swaps closerPoint1 for closerPoint5 and sends the camera back to its
    /// first layer. The top door opens 1 s later, and the weights rise 1.2 s after that through a
    /// chained coroutine.
    /// </summary>
    private void action_PointerFound() {
        if (Data.balance_PointerFound && pointerFoundCounter2 == 0) {
            pointerFoundCounter2++;
            if (pointerFoundCounter2 == 1) {
                pointer.GetComponent<Collider>().enabled = pointer.GetComponent<Renderer>().enabled = true;
                closerPoint1.SetActive(false);
                closerPoint5.SetActive(true);
                smoothOrbitCam.backToFirstLayer();
                StartCoroutine(waitSecondToOpenTopDoor(1f));
            } else if (pointerFoundCounter2 > 10) {
                pointerFoundCounter2 = 2;
            }
        }
    }
 
    /// <summary>
    /// Runs every frame of the balance stage. It handles dragging, dropping a weight on the right
    /// disc and taking one off, then turns the beam, places the discs and pointer from the tilt,
    /// advances the run timer and checks for a level beam.
    /// </summary>
    private void detact_BalanceSolvedOrNot() {
        for (int i = 0; i < bottomWGT.Length; i++) {
            // A weight that is not being dragged is put back at its rest pose every frame, so
            // letting go anywhere except over the disc returns it. The dragged weight is hidden
            // instead.
            if (!bottomWGT[i].GetComponent<TouchDrag_Rigidbody>().pressing) {             //balance detect
                bottomWGT[i].localPosition = bottomPoses[i];
            }else {
                clickedWGT = bottomWGT[i];
                clickedWGT.GetComponent<Renderer>().enabled = false;
            }
        }
        // Checks the same eleven pressing flags the loop above just read, to know whether any drag
        // is in progress.
        if (!bottomWGT[0].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[1].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[2].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[3].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[4].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[5].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[6].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[7].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[8].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[9].GetComponent<TouchDrag_Rigidbody>().pressing &&
            !bottomWGT[10].GetComponent<TouchDrag_Rigidbody>().pressing) {
            oneWGTisPressing = false;
            // The put sound plays once per release, and playOnceCounter is cleared so the next
            // drag can play the take sound.
            playOnceCounter2++;
            if (playOnceCounter2 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("putBalanceWeight"));
                playOnceCounter = 0;
            } else if (playOnceCounter2 > 10) {
                playOnceCounter2 = 2;
            }
            // Shows the dropped weight again at its rest pose. If the drop lands on the disc, the
            // block below hides it again within the same frame.
            if (clickedWGT != null) {
                clickedWGT.GetComponent<Renderer>().enabled = true;
            }
            clickedWGT = null;
        }else {
            oneWGTisPressing = true;
            playOnceCounter++;
            if (playOnceCounter == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("takeBalanceWeight"));
                playOnceCounter2 = 0;
            } else if (playOnceCounter > 10) {
                playOnceCounter = 2;
            }
           
        }
        // When smoothOrbitCam reports UI blocking during a drag, the drag is cancelled by clearing
        // pressing, and the weight goes back to rest next frame.
        if (clickedWGT != null && smoothOrbitCam.uiBlocking) {
            clickedWGT.GetComponent<TouchDrag_Rigidbody>().pressing = false;
        }
 
        // During a drag, the drop target is enabled and the drag image follows the mouse in place
        // of the hidden weight.
        if (oneWGTisPressing) {
            wgtCollider.GetComponent<Collider>().enabled = true;
            wgtImage.GetComponent<RawImage>().enabled = true;
 
            // The image scale shows the class: A at 2, B at 1 and C at 0.5. Every weight name
            // holds exactly one of these letters.
            if (clickedWGT.name.Contains("A")) wgtImage.GetComponent<RawImage>().rectTransform.localScale = new Vector3(2, 2, 1);
            else if (clickedWGT.name.Contains("B")) wgtImage.GetComponent<RawImage>().rectTransform.localScale = new Vector3(1, 1, 1);
            else if (clickedWGT.name.Contains("C")) wgtImage.GetComponent<RawImage>().rectTransform.localScale = new Vector3(0.5f, 0.5f, 1);
            
 
            ray = _camera.ScreenPointToRay(Input.mousePosition);
            wgtImage.transform.position = Input.mousePosition;
            // A ray from the camera through the mouse marks a drop only when it hits wgtCollider.
            // When the ray hits nothing, the previous value stays.
            if (Physics.Raycast(ray, out hit)) {
                if (hit.transform.name.Equals("wgtCollider")) {
                    which_WGT_IsOnRightDisc = clickedWGT;
                } else if (!hit.transform.name.Equals("wgtCollider")) {
                    which_WGT_IsOnRightDisc = null;
                }
                Debug.DrawLine(ray.origin, hit.point, Color.red);
            }
        }else if (!oneWGTisPressing) {
            // On release over the disc, the copy with the dragged weight's name is shown, the
            // bottom weight is hidden and a forward run starts. For example, dropping wgt_B_4 sets
            // weight to 1.2 + 2 = 3.2, so the beam turns forward for 3.2 s.
            if (which_WGT_IsOnRightDisc != null) {
                foreach (Transform right_disc_childs in right_disc) {
                    if (!right_disc_childs.name.Equals("wgtCollider") && !right_disc_childs.name.Equals("static")) {
                        if (right_disc_childs.name.Equals(which_WGT_IsOnRightDisc.name)) {
                            which_WGT_IsOnRightDisc.GetComponent<Renderer>().enabled
                                = which_WGT_IsOnRightDisc.GetComponent<Collider>().enabled = false;
                            if (which_WGT_IsOnRightDisc.name.Contains("A")) {
                                switchOn = true;
                                heavy = true;
                                weight = 2.5f + factor;
                                StartCoroutine(waitSecondToSwitchOn(0.5f));
                            }
                            if (which_WGT_IsOnRightDisc.name.Contains("B")) {
                                switchOn = true;
                                heavy = true;
                                weight = 1.2f + factor;
                                StartCoroutine(waitSecondToSwitchOn(0.5f));
                            }
                            if (which_WGT_IsOnRightDisc.name.Contains("C")) {
                                switchOn = true;
                                heavy = true;
                                weight = 0.5f + factor;
                                StartCoroutine(waitSecondToSwitchOn(0.5f));
                            }
                            right_disc_childs.GetComponent<Collider>().enabled 
                                = right_disc_childs.GetComponent<Renderer>().enabled = true;
                        }
                    }
                }
                // Cleared so that one drop starts only one run.
                which_WGT_IsOnRightDisc = null;
            } 
            wgtCollider.GetComponent<Collider>().enabled = false;
            wgtImage.GetComponent<RawImage>().enabled = false;
            // Touching a visible disc copy (Touch_Rigidbody.hasBeenTouched) takes that weight off.
            // The copy is hidden, its bottom twin is shown and clickable again, and a backward run
            // of the same length starts, so the beam turns back by the amount that weight added.
            foreach (Transform right_disc_childs in right_disc) {
                if (!right_disc_childs.name.Equals("wgtCollider") && !right_disc_childs.name.Equals("static")) {
                    if (right_disc_childs.GetComponent<Touch_Rigidbody>().hasBeenTouched) {
                        hasBeenTouchedCounter++;
                        if (hasBeenTouchedCounter == 1) {
                            _audio.volume = 0.5f;
                            _audio.PlayOneShot(Sfx.getSound("takeBalanceWeight"));
                            _audio.PlayOneShot(Sfx.getSound("putBalanceWeight"));
                            right_disc_childs.GetComponent<Collider>().enabled = right_disc_childs.GetComponent<Renderer>().enabled = false;
                            if (right_disc_childs.name.Contains("A")) {
                                switchOn = true;
                                heavy = false;
                                weight = 2.5f + factor;
                                StartCoroutine(waitSecondToSwitchOn(0.5f));
                            }
                            if (right_disc_childs.name.Contains("B")) {
                                switchOn = true;
                                heavy = false;
                                weight = 1.2f + factor;
                                StartCoroutine(waitSecondToSwitchOn(0.5f));
                            }
                            if (right_disc_childs.name.Contains("C")) {
                                switchOn = true;
                                heavy = false;
                                weight = 0.5f + factor;
                                StartCoroutine(waitSecondToSwitchOn(0.5f));
                            }
                            foreach (Transform weights_childs in weights) {
                                if (weights_childs.name.Equals(right_disc_childs.name)) {
                                    weights_childs.GetComponent<Collider>().enabled = weights_childs.GetComponent<Renderer>().enabled = true;
                                }
                            }
                            // The removal latch holds until this coroutine clears it 0.5 s later,
                            // so one touch does not start a run on several frames.
                            StartCoroutine(waitSecondToResetHasBeenTouchedCounter(0.5f));
                        } else if (hasBeenTouchedCounter > 10) {
                            hasBeenTouchedCounter = 2;
                        }
                    }
                }
            }
        }
 
        //rotate
        if (mainBalance.localEulerAngles.z <= 280f && forward) {
            mainBalance.localEulerAngles = new Vector3(mainBalance.localEulerAngles.x, mainBalance.localEulerAngles.y, mainBalance.localEulerAngles.z + 0.01f);
        }
        if (mainBalance.localEulerAngles.z >= 260f && backward){
            mainBalance.localEulerAngles = new Vector3(mainBalance.localEulerAngles.x, mainBalance.localEulerAngles.y, mainBalance.localEulerAngles.z - 0.01f);
        }
        // Example: Z = 265 gives percentage 25. The left disc goes to 0.001185 × 25 + 0.2246 ≈
        // 0.2542, the right disc to 0.001123 × 75 + 0.128 ≈ 0.2122, and the pointer to 180 - 45 =
        // 135 degrees.
        percentage = (mainBalance.localEulerAngles.z - 260) / 0.2f;
 
        left_disc.localPosition = new Vector3(left_disc.localPosition.x, (0.001185f * percentage) + 0.2246f, left_disc.localPosition.z);
        right_disc.localPosition = new Vector3(right_disc.localPosition.x, (0.001123f * (100 - percentage)) + 0.128f, right_disc.localPosition.z);
        pointer.localEulerAngles = new Vector3(pointer.localEulerAngles.x, pointer.localEulerAngles.y, 180f - (1.8f * percentage));
        // The field values are passed each frame; the run started by switchOn continues after
        // switchOn drops.
        timerForSeconds(switchOn, heavy, weight);
        // Solved only when the beam stops strictly between 269.7 and 270.3 degrees and no run is
        // active, so a run that ends within 0.3 degrees of level completes the stage.
        if (mainBalance.localEulerAngles.z > 269.7f) {
            if (mainBalance.localEulerAngles.z < 270.3f) {
                if (!processing && balanceSolvedCounter1 == 0) {
                    balanceSolvedCounter1++;
                    if (balanceSolvedCounter1 == 1) {
                        Data.balance_BalanceSolved = true;
                        if (Data.curFileName.Equals(string.Empty))
                        {
                            SaveFilesSecurity.Save();
                        }
                        else if (!Data.curFileName.Equals(string.Empty))
                        {
                            SaveFilesSecurity.Save(Data.curFileName);
                        }
                    }
                    else if (balanceSolvedCounter1 > 10)
                    {
                        balanceSolvedCounter1 = 2;
                    }
                }
            }
        }
    }
 
    /// <summary>
    /// Locks the disc copies and every bottom weight, then moves the camera to
    /// balanceSolved_OtherView. One second later the dial rises, the weights lower and the front
    /// door opens, and the top door closes 1.2 s after that.
    /// </summary>
    private void action_BalanceSolved() {
        if (Data.balance_BalanceSolved && balanceSolvedCounter2 == 0) {
            balanceSolvedCounter2++;
            if (balanceSolvedCounter2 == 1) {
                foreach (Transform right_disc_childs in right_disc) {
                    if (!right_disc_childs.name.Equals("wgtCollider") && !right_disc_childs.name.Equals("static")) {
                        right_disc_childs.GetComponent<Collider>().enabled = false;
                    }
                }
                wgt_A_1.GetComponent<Collider>().enabled =
                wgt_C_11.GetComponent<Collider>().enabled =
                wgt_C_10.GetComponent<Collider>().enabled =
                wgt_C_9.GetComponent<Collider>().enabled =
                wgt_C_8.GetComponent<Collider>().enabled =
                wgt_C_7.GetComponent<Collider>().enabled =
                wgt_B_6.GetComponent<Collider>().enabled =
                wgt_B_5.GetComponent<Collider>().enabled =
                wgt_B_4.GetComponent<Collider>().enabled =
                wgt_B_3.GetComponent<Collider>().enabled =
                wgt_A_2.GetComponent<Collider>().enabled = false;
 
                smoothOrbitCam.moveToCloserPoint(balanceSolved_OtherView);
                StartCoroutine(waitSecondToAnimationOpen(1f));
            } else if (balanceSolvedCounter2 > 10) {
                balanceSolvedCounter2 = 2;
            }
        }
    }
 
    /// <summary>
    /// For each toggle button, the edge from up to down plays the push sound and down animation
    /// once, and the edge from down to up plays the release sound and up animation once; the two
    /// latches arm each other.
    /// </summary>
    private void detact_BtnSolvedOrNot() {
        if (btnA.GetComponent<PressRigidbody>().pressDown && btnACount1 == 0) {
            btnACount1++;
            if (btnACount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnA.Play("btnA_PDown");
                btnACount2 = 0;
            } else if (btnACount1 > 10) {
                btnACount1 = 2;
            }
        } else if (!btnA.GetComponent<PressRigidbody>().pressDown && btnACount2 == 0) {
            btnACount2++;
            if (btnACount2 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));
                anim_btnA.Play("btnA_PUp");
                btnACount1 = 0;
            } else if (btnACount2 > 10) {
                btnACount2 = 2;
            }
        }
        if (btnB.GetComponent<PressRigidbody>().pressDown && btnBCount1 == 0) {
            btnBCount1++;
            if (btnBCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnB.Play("btnB_PDown");
                btnBCount2 = 0;
            } else if (btnBCount1 > 10) {
                btnBCount1 = 2;
            }
        } else if (!btnB.GetComponent<PressRigidbody>().pressDown && btnBCount2 == 0) {
            btnBCount2++;
            if (btnBCount2 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));
                anim_btnB.Play("btnB_PUp");
                btnBCount1 = 0;
            } else if (btnBCount2 > 10) {
                btnBCount2 = 2;
            }
        }
        if (btnC.GetComponent<PressRigidbody>().pressDown && btnCCount1 == 0) {
            btnCCount1++;
            if (btnCCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnC.Play("btnC_PDown");
                btnCCount2 = 0;
            } else if (btnCCount1 > 10) {
                btnCCount1 = 2;
            }
        } else if (!btnC.GetComponent<PressRigidbody>().pressDown && btnCCount2 == 0) {
            btnCCount2++;
            if (btnCCount2 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));
                anim_btnC.Play("btnC_PUp");
                btnCCount1 = 0;
            } else if (btnCCount2 > 10) {
                btnCCount2 = 2;
            }
        }
        if (btnD.GetComponent<PressRigidbody>().pressDown && btnDCount1 == 0) {
            btnDCount1++;
            if (btnDCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnD.Play("btnD_PDown");
                btnDCount2 = 0;
            } else if (btnDCount1 > 10) {
                btnDCount1 = 2;
            }
        } else if (!btnD.GetComponent<PressRigidbody>().pressDown && btnDCount2 == 0) {
            btnDCount2++;
            if (btnDCount2 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));
                anim_btnD.Play("btnD_PUp");
                btnDCount1 = 0;
            } else if (btnDCount2 > 10) {
                btnDCount2 = 2;
            }
        }
        // Reset buttons release every toggle through checkOtherBtns, clear their own pressDown and
        // set their own latch straight back to 0, so they react to every new press.
        if (btnE.GetComponent<PressRigidbody>().pressDown && btnECount1 == 0) {
            btnECount1++;
            if (btnECount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnE.Play("btnE_Reset");
                checkOtherBtns();
                btnE.GetComponent<PressRigidbody>().setPressDown(false);
                btnECount1 = 0;
            } else if (btnECount1 > 10) {
                btnECount1 = 2;
            }
        }
        if (btnF.GetComponent<PressRigidbody>().pressDown && btnFCount1 == 0) {
            btnFCount1++;
            if (btnFCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnF.Play("btnF_Reset");
                checkOtherBtns();
                btnF.GetComponent<PressRigidbody>().setPressDown(false);
                btnFCount1 = 0;
            } else if (btnFCount1 > 10) {
                btnFCount1 = 2;
            }
        }
        if (btnG.GetComponent<PressRigidbody>().pressDown && btnGCount1 == 0) {
            btnGCount1++;
            if (btnGCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnG.Play("btnG_Reset");
                checkOtherBtns();
                btnG.GetComponent<PressRigidbody>().setPressDown(false);
                btnGCount1 = 0;
            } else if (btnGCount1 > 10) {
                btnGCount1 = 2;
            }
        }
        if (btnH.GetComponent<PressRigidbody>().pressDown && btnHCount1 == 0) {
            btnHCount1++;
            if (btnHCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnH.Play("btnH_PDown");
                btnHCount2 = 0;
            } else if (btnHCount1 > 10) {
                btnHCount1 = 2;
            }
        } else if (!btnH.GetComponent<PressRigidbody>().pressDown && btnHCount2 == 0) {
            btnHCount2++;
            if (btnHCount2 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));
                anim_btnH.Play("btnH_PUp");
                btnHCount1 = 0;
            } else if (btnHCount2 > 10) {
                btnHCount2 = 2;
            }
        }
        if (btnI.GetComponent<PressRigidbody>().pressDown && btnICount1 == 0) {
            btnICount1++;
            if (btnICount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnI.Play("btnI_PDown");
                btnICount2 = 0;
            } else if (btnICount1 > 10) {
                btnICount1 = 2;
            }
        } else if (!btnI.GetComponent<PressRigidbody>().pressDown && btnICount2 == 0) {
            btnICount2++;
            if (btnICount2 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));
                anim_btnI.Play("btnI_PUp");
                btnICount1 = 0;
            } else if (btnICount2 > 10) {
                btnICount2 = 2;
            }
        }
        if (btnJ.GetComponent<PressRigidbody>().pressDown && btnJCount1 == 0) {
            btnJCount1++;
            if (btnJCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnJ.Play("btnJ_Reset");
                checkOtherBtns();
                btnJ.GetComponent<PressRigidbody>().setPressDown(false);
                btnJCount1 = 0;
            } else if (btnJCount1 > 10) {
                btnJCount1 = 2;
            }
        }
        if (btnK.GetComponent<PressRigidbody>().pressDown && btnKCount1 == 0) {
            btnKCount1++;
            if (btnKCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnK.Play("btnK_Reset");
                checkOtherBtns();
                btnK.GetComponent<PressRigidbody>().setPressDown(false);
                btnKCount1 = 0;
            } else if (btnKCount1 > 10) {
                btnKCount1 = 2;
            }
        }
        if (btnL.GetComponent<PressRigidbody>().pressDown && btnLCount1 == 0) {
            btnLCount1++;
            if (btnLCount1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonPush"));
                anim_btnL.Play("btnL_PDown");
                btnLCount2 = 0;
            } else if (btnLCount1 > 10) {
                btnLCount1 = 2;
            }
        } else if (!btnL.GetComponent<PressRigidbody>().pressDown && btnLCount2 == 0) {
            btnLCount2++;
            if (btnLCount2 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("buttonUp"));
                anim_btnL.Play("btnL_PUp");
                btnLCount1 = 0;
            } else if (btnLCount2 > 10) {
                btnLCount2 = 2;
            }
        }
        // The dial sound shares btnSolvedCounter1 with the solved check below. While the dial is
        // held, the counter is 1 and the solved check is skipped; once it is let go, the counter
        // is back at 0 every frame.
        if (dial_face.GetComponent<DragRigidbody>().pressing && btnSolvedCounter1 == 0) {
            btnSolvedCounter1++;
            if (btnSolvedCounter1 == 1) {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("metalDiscTurn"));
            }
        }else if (!dial_face.GetComponent<DragRigidbody>().pressing ) {
            btnSolvedCounter1 = 0;
        }
 
 
 
        if (btnA.GetComponent<PressRigidbody>().pressDown &&
            btnB.GetComponent<PressRigidbody>().pressDown &&
            btnC.GetComponent<PressRigidbody>().pressDown &&
            btnD.GetComponent<PressRigidbody>().pressDown &&
            btnH.GetComponent<PressRigidbody>().pressDown &&
            btnI.GetComponent<PressRigidbody>().pressDown &&
            btnL.GetComponent<PressRigidbody>().pressDown &&
            btnSolvedCounter1 == 0) {
            btnSolvedCounter1++;
            if (btnSolvedCounter1 == 1) {
                Data.balance_BtnSolved = true;
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            } else if (btnSolvedCounter1 > 10) {
                btnSolvedCounter1 = 2;
            }
        }
    }
 
    /// <summary>
    /// Turns off every button collider, lowers the dial and closes the front door. After 1.2 s the
    /// camera moves to btnSolved_OtherView, and 1 s after that the side door opens and the pendulum
    /// can be grabbed.
    /// </summary>
    private void action_BtnSolved() {
        if (Data.balance_BtnSolved && btnSolvedCounter2 == 0) {
            btnSolvedCounter2++;
            if (btnSolvedCounter2 == 1) {
                btnA.GetComponent<Collider>().enabled =
                btnL.GetComponent<Collider>().enabled =
                btnK.GetComponent<Collider>().enabled =
                btnJ.GetComponent<Collider>().enabled =
                btnI.GetComponent<Collider>().enabled =
                btnH.GetComponent<Collider>().enabled =
                btnG.GetComponent<Collider>().enabled =
                btnF.GetComponent<Collider>().enabled =
                btnE.GetComponent<Collider>().enabled =
                btnD.GetComponent<Collider>().enabled =
                btnC.GetComponent<Collider>().enabled =
                btnB.GetComponent<Collider>().enabled = false;
                anim_dial.Play("dial_Down");
                closerPoint2.GetComponent<Collider>().enabled = false;
                anim_frontDoor.Play("frontDoor_Close");
                _audio.PlayOneShot(Sfx.getSound("metalDoorOpen"));
                _audio.PlayOneShot(Sfx.getSound("metalStickUp"));
                StartCoroutine(waitSecondToAnimationClose(1.2f));
            } else if (btnSolvedCounter2 > 10) {
                btnSolvedCounter2 = 2;
            }
        }
    }
 
    /// <summary>
    /// Detects the pendulum through GrabIt_Rigidbody.hasBeenTaken. It sets the flag, plays the grab
    /// sound at volume 0.3 and saves, once.
    /// </summary>
    private void detact_PendulumTakenOrNot() {
        if (pendulum.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && pendulumTakenCounter1 == 0) {
            pendulumTakenCounter1++;
            if (pendulumTakenCounter1 == 1) {
                Data.balance_PendulumTaken = true;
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
            } else if (pendulumTakenCounter1 > 10) {
                pendulumTakenCounter1 = 2;
            }
        }
    }
    /// <summary>
    /// Hides the pendulum at once and closes the side door 3 s later.
    /// </summary>
    private void action_PendulumTaken() {
        if (Data.balance_PendulumTaken && pendulumTakenCounter2 == 0) {
            pendulumTakenCounter2++;
            if (pendulumTakenCounter2 == 1) {
                pendulum.GetComponent<Renderer>().enabled = pendulum.GetComponent<Collider>().enabled = false;
                StartCoroutine(waitSecondToCloseSideDoor(3f));
            } else if (pendulumTakenCounter2 > 10) {
                pendulumTakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Same flow as the pendulum, without a stage prerequisite; Update calls it on every active
    /// frame until the key is taken.
    /// </summary>
    private void detact_KeyBTakenOrNot() {
        if (keyB.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && KeyBTakenCounter1 == 0) {
            KeyBTakenCounter1++;
            if (KeyBTakenCounter1 == 1) {
                Data.balance_KeyBTaken = true;
                _audio.volume = 0.3f;
                _audio.PlayOneShot(Sfx.getSound("grabItSound"));
                if (Data.curFileName.Equals(string.Empty)) {
                    SaveFilesSecurity.Save();
                } else if (!Data.curFileName.Equals(string.Empty)) {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            } else if (KeyBTakenCounter1 > 10) {
                KeyBTakenCounter1 = 2;
            }
        }
    }
    /// <summary>
    /// Hides the key and turns off its collider; this does not start a coroutine.
    /// </summary>
    private void action_KeyBTaken() {
        if (Data.balance_KeyBTaken && KeyBTakenCounter2 == 0) {
            KeyBTakenCounter2++;
            if (KeyBTakenCounter2 == 1) {
                keyB.GetComponent<Renderer>().enabled = keyB.GetComponent<Collider>().enabled = false;
            } else if (KeyBTakenCounter2 > 10) {
                KeyBTakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Releases only the seven toggle buttons and plays their up animations. Each released toggle
    /// had its Count2 latch cleared when it was pressed, so on the next pass detact_BtnSolvedOrNot
    /// also takes its release branch and plays the up sound.
    /// </summary>
    void checkOtherBtns() {
        if (btnA.GetComponent<PressRigidbody>().pressDown) {
            btnA.GetComponent<PressRigidbody>().setPressDown(false);
            anim_btnA.Play("btnA_PUp");
        }
        if (btnB.GetComponent<PressRigidbody>().pressDown) {
            btnB.GetComponent<PressRigidbody>().setPressDown(false);
            anim_btnB.Play("btnB_PUp");
        }
        if (btnC.GetComponent<PressRigidbody>().pressDown) {
            btnC.GetComponent<PressRigidbody>().setPressDown(false);
            anim_btnC.Play("btnC_PUp");
        }
        if (btnD.GetComponent<PressRigidbody>().pressDown) {
            btnD.GetComponent<PressRigidbody>().setPressDown(false);
            anim_btnD.Play("btnD_PUp");
        }
        if (btnH.GetComponent<PressRigidbody>().pressDown) {
            btnH.GetComponent<PressRigidbody>().setPressDown(false);
            anim_btnH.Play("btnH_PUp");
        }
        if (btnI.GetComponent<PressRigidbody>().pressDown) {
            btnI.GetComponent<PressRigidbody>().setPressDown(false);
            anim_btnI.Play("btnI_PUp");
        }
        if (btnL.GetComponent<PressRigidbody>().pressDown) {
            btnL.GetComponent<PressRigidbody>().setPressDown(false);
            anim_btnL.Play("btnL_PUp");
        }
    }
 
    /// <summary>
    /// Runs the beam for a fixed time. "go" is latched on its first frame, and startTime is taken
    /// on the first frame of the run. Heavy drives the beam forward and light drives it backward.
    /// The run stops when the elapsed time, rounded to 0.1 s, reaches howLong. For example, after
    /// 3.24 s the value rounds to 3.2, which ends a B weight's run.
    /// </summary>
    private void timerForSeconds(bool go, bool heavy, float howLong) {
        // go is latched into startYourEngine only on the first frame it is true. startTimeCounter
        // returns to 0 when go falls, so the next add or removal can start a new run.
        if (go) {
            startTimeCounter++;
            if (startTimeCounter == 1) {
                startYourEngine = go;
            }else if (startTimeCounter > 10) { startTimeCounter = 2; }
        }else { startTimeCounter = 0; }
        // startTime is taken on the first frame of a run and held until the run ends, when
        // startYourEngine falls and the counter resets.
        if (startYourEngine) {
            startTimeCounter2++;
            if (startTimeCounter2 == 1) {
                startTime = Time.time;
            } else if (startTimeCounter2 > 10) { startTimeCounter2 = 2; }
        }else { startTimeCounter2 = 0; }
        if (startYourEngine) {
            // Adding a weight turns the beam forward (Z rises) and removing one turns it back.
            if (heavy) {
                forward = true;
                backward = false;
            } else {
                forward = false;
                backward = true;
            }
            processing = true;
            float t = Time.time - startTime;
            // The modulo keeps seconds below 60; every run length here is at most 4.5 s.
            seconds = t % 60;
            seconds = Mathf.Round(seconds * 10) / 10;
        }
        // Between runs, seconds keeps its last value, which is at least the last howLong, so this
        // block runs every idle frame and keeps processing and both directions cleared.
        if (seconds >= howLong) {
            processing = false;
            forward = false;
            backward = false;
            startYourEngine = false;
        }
    }
 
    #region Coroutines
    /// <summary>
    /// After the delay, plays the slide sound, opens the top door and chains the weights rising 1.2
    /// s later.
    /// </summary>
    IEnumerator waitSecondToOpenTopDoor(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            _audio.volume = 1f;
            _audio.PlayOneShot(Sfx.getSound("balanceSlide"));
            anim_topDoor.Play("topDoor_Open");
            StartCoroutine(waitSecondToUpWeights(1.2f));
        }
    }
 
    /// <summary>
    /// After the delay, plays the slide, door and stick sounds, raises the dial, activates
    /// closerPoint2, lowers the weights, opens the front door and chains the top door closing.
    /// </summary>
    IEnumerator waitSecondToAnimationOpen(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            _audio.volume = 1f;
            _audio.PlayOneShot(Sfx.getSound("balanceSlide_backward"));
            _audio.PlayOneShot(Sfx.getSound("metalDoorOpen"));
            _audio.PlayOneShot(Sfx.getSound("metalStickUp"));
            anim_dial.Play("dial_Up");
            closerPoint2.SetActive(true);
            anim_weights.Play("weights_Down");
            anim_frontDoor.Play("frontDoor_Open");
            StartCoroutine(waitSecondToCloseTopDoor(1.2f));
        }
    }
 
    /// <summary>
    /// After the delay, moves the camera to btnSolved_OtherView and chains the side door opening 1
    /// s later.
    /// </summary>
    IEnumerator waitSecondToAnimationClose(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            
            smoothOrbitCam.moveToCloserPoint(btnSolved_OtherView);
            StartCoroutine(waitSecondToOpenSideDoor(1f));
        }
    }
 
    IEnumerator waitSecondToCloseTopDoor(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            anim_topDoor.Play("topDoor_Close");
        }
    }
 
    IEnumerator waitSecondToUpWeights(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            anim_weights.Play("weights_Up");
        }
    }
 
    /// <summary>
    /// Opens the side door with its sound and enables the pendulum collider, so grabbing becomes
    /// possible only after the door has started to open.
    /// </summary>
    IEnumerator waitSecondToOpenSideDoor(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            _audio.volume = 1f;
            _audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
            anim_sideDoor.Play("sideDoor_Open");
            pendulum.GetComponent<Collider>().enabled = true;
        }
    }
 
    /// <summary>
    /// Closes the side door with its sound, 3 s after the pendulum is taken.
    /// </summary>
    IEnumerator waitSecondToCloseSideDoor(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
            anim_sideDoor.Play("sideDoor_Close");
        }
    }
 
    /// <summary>
    /// Clears the removal latch so another weight can be taken off the disc.
    /// </summary>
    IEnumerator waitSecondToResetHasBeenTouchedCounter(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            hasBeenTouchedCounter = 0;

        }
    }
    /// <summary>
    /// Lowers switchOn after the delay. By then timerForSeconds has latched the run, and lowering
    /// it lets the next add or removal start a new one.
    /// </summary>
    IEnumerator waitSecondToSwitchOn(float second) {
        if (activate) {
            yield return new WaitForSeconds(second);
            switchOn = false;
        }
    }
    #endregion Coroutines
 
}
