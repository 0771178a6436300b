/*
 * Runs a three-roller lock puzzle that opens an upper box and reveals a grabbable eye ball, and
 * manages leaving this close-up view for the pyramid camera. Awake finds the child objects by
 * name, Start restores progress from the shared static Data flags, and Update does its work only
 * on frames when the orbit camera is active and Data.CameraSystemsAreReady is set. Solving the
 * rollers or taking the eye ball sets a Data flag and saves; a later frame then plays the visible
 * result. Most steps run once by checking that a counter is 0 and incrementing it, so they stay
 * blocked until something resets that counter to 0.
 */
using UnityEngine;

public class Digit4Behavior : MonoBehaviour
{
    [HideInInspector]
    public AudioSource _audio;
    
    /// <summary>
    /// Copied from smoothOrbitCam.isActivate() at the start of each Update, so this camera's state
    /// decides whether the puzzle logic runs.
    /// </summary>
    private bool activate;
    private bool leaving;
    private Animation anim_upperBox;
    public SmoothOrbitCam smoothOrbitCam;
    public GameObject leave_OtherView;
    public GameObject CloserPoint1;
    public GameObject CloserPoint2;
    public GameObject CloserPoint3;
    public GameObject CloserPoint4;

    private Transform eyeBall;

    private Transform upperBox;

    private Transform roller1;
    private Transform roller2;
    private Transform roller3;

    [HideInInspector]
    public int activateCount = 0;

    private int CameraSystemReadyCounter = 0;

    /// <summary>
    /// Set to 1 while any roller is being dragged and reset to 0 once none is. It both plays the
    /// gear sound once per drag and keeps the solved check from firing mid-drag.
    /// </summary>
    private int RollersSolvedCounter1 = 0;
    private int RollersSolvedCounter2 = 0;
    private int EyeBallTakenCounter1 = 0;
    private int EyeBallTakenCounter2 = 0;

    /// <summary>
    /// Set by Start's restore paths so that the action_ methods do not replay sounds and animations
    /// for progress that was already saved.
    /// </summary>
    private bool _setRollersSolved = false;
    private bool _setEyeBallTaken = false;
    public GameObject near_OtherView;
    int leavingCounter = 0;

    [HideInInspector]
    public int hasLeftCount = 2;
    [HideInInspector]
    public int enableCount = 2;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();
        foreach(Transform t in transform)
        {
            switch (t.name)
            {
                case "eyeBall":
                    eyeBall = t;
                    break;
                case "upperBox":
                    upperBox = t;
                    anim_upperBox = upperBox.GetComponent<Animation>();
                    foreach (Transform t1 in upperBox)
                    {
                        switch (t1.name)
                        {
                            case "roller1":
                                roller1 = t1;
                                break;
                            case "roller2":
                                roller2 = t1;
                                break;
                            case "roller3":
                                roller3 = t1;
                                break;
                        }
                    }
                    break;
            }
        }
    }

	// Use this for initialization
	void Start () {
        // Registers the eye ball under its object name in the shared removeableObjects collection.
        Data.removeableObjects.Add(eyeBall.name, eyeBall);
        // Restores saved state directly, without sound, before any Update runs.
        setRollersSolved(Data.digit4_RollersSolved);
        setEyeBallTaken(Data.digit4_EyeBallTaken);
    }

    // Update is called once per frame
    void Update () {
        activate = smoothOrbitCam.isActivate();

        // Runs before the activation check, so the object can deactivate itself on the first frame
        // that camera systems become ready.
        checkIf_Behavior_IsReady();

        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            check_CloserPoint_ColliderEnableOrNot();
            activateCount++;
            // Only the first active frame enters this block. After that the counter climbs to 11
            // and wraps back to 2, so it never returns to 1. For example, frames 1 to 11 give 1,
            // 2, …, 10, 11→2.
            if (activateCount == 1)
            {
                CloserPoint1.SetActive(true);
                CloserPoint2.SetActive(false);
                CloserPoint3.SetActive(false);
                CloserPoint4.SetActive(false);
                smoothOrbitCam.moveToCloserPoint(near_OtherView);
                smoothOrbitCam.cameraSystemState = Data.CameraSystemState.firstLayer;
                smoothOrbitCam.distanceMax = 70f;
            }
            else if (activateCount > 10)
                activateCount = 2;

            // enableCount is 0 only after outOfTheRoom. The move to the leave point is then held
            // back until no transition is running.
            if (Data.transiting == false && enableCount == 0)
            {
                enableCount++;
                if (enableCount == 1)
                {
                    //视角的移动缩放归位
                    smoothOrbitCam.moveToCloserPoint(leave_OtherView);
                    leaving = true;
                }
                else if (enableCount > 10)
                    enableCount = 2;
            }
            //视角移动到离开点
            if (leaving && leave_OtherView.GetComponent<SmoothOrbitViewchanger>().isEnd)
            {
                // leaving stays true, so this counts every frame on which the view changer reports
                // it has ended. hasLeftCount is set on the second such frame, one frame after the
                // move finishes.
                leavingCounter++;
                if (leavingCounter == 2)
                {
                    //离开otherView房间
                    hasLeftCount = 0;
                }
            }

            //离开otherView房间 and fadeout
            if (Data.transiting == false && hasLeftCount == 0)
            {
                hasLeftCount++;
                if (hasLeftCount == 1)
                {
                    leaving = false;
                    leavingCounter = 0;
                    Data.screenFadeInWhite.gameObject.SetActive(true);
                    Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);


                    smoothOrbitCam.setCamera_AudioEnable(false);
                    smoothOrbitCam.setActivate(false);
                    //这里面调用的相机系统一定要在camera的控制文件里的awake()方法里设置过,这样才能在camera控制时才能更新Data.cameraSystem
                    this.gameObject.SetActive(false);
                    PyramidBehavior pyramidBehavior = FindObjectOfType<PyramidBehavior>();
                    pyramidBehavior.smoothOrbitCam.setCamera_AudioEnable(true);
                    pyramidBehavior.smoothOrbitCam.setActivate(true);
                    pyramidBehavior.smoothOrbitCam.backToFirstLayer();
                }
                else if (hasLeftCount > 10)
                    hasLeftCount = 2;
            }


            // The rollers can only be detected as solved after the pyramid hook is solved. The
            // follow-up action then runs on a later frame.
            if (Data.digit4_RollersSolved == false && Data.pyramid_hookSolved == true)
            {
                detact_RollersSolvedOrNot();
            }
            else if (Data.digit4_RollersSolved == true)
            {
                if (Data.pyramid_hookSolved == true && _setRollersSolved == false)
                    action_RollersSolved();
            }


            // The eye ball can only be taken once the rollers are solved, which matches the box
            // opening in action_RollersSolved.
            if (Data.digit4_EyeBallTaken == false  && Data.digit4_RollersSolved == true)
            {
                detact_EyeBallTakenOrNot();
            }
            else if (Data.digit4_EyeBallTaken == true)
            {
                if(Data.digit4_RollersSolved == true && _setEyeBallTaken == false)
                    action_EyeBallTaken();
            }
        }
    }

    /// <summary>
    /// When solved, it snaps all three rollers to 1, turns off their colliders, opens the box and
    /// enables CloserPoint1. When not solved, it sets the starting values 5, 4 and 5.
    /// </summary>
    void setRollersSolved(bool RollersSolved)
    {
        if(RollersSolved == true)
        {
            roller1.GetComponent<RotateLikeLocker>().setValue(roller1.name, 1);
            roller2.GetComponent<RotateLikeLocker>().setValue(roller2.name, 1);
            roller3.GetComponent<RotateLikeLocker>().setValue(roller3.name, 1);
            bool b;
            // The chained assignment sets b to false and gives all three colliders that same
            // value.
            roller3.GetComponent<Collider>().enabled = b = false;
            roller2.GetComponent<Collider>().enabled = b;
            roller1.GetComponent<Collider>().enabled = b;
            anim_upperBox.Play("upperBox_Open");
            CloserPoint1.SetActive(true);
            _setRollersSolved = true;
        }
        else
        {
            roller1.GetComponent<RotateLikeLocker>().setValue(roller1.name, 5);
            roller2.GetComponent<RotateLikeLocker>().setValue(roller2.name, 4);
            roller3.GetComponent<RotateLikeLocker>().setValue(roller3.name, 5);
        }
    }

    void setEyeBallTaken(bool EyeBallTaken)
    {
        if(EyeBallTaken == true)
        {
            // The chained assignment disables the renderer first and then assigns that same false
            // value to the collider.
            eyeBall.GetComponent<Collider>().enabled = eyeBall.GetComponent<Renderer>().enabled = false;
            _setEyeBallTaken = true;
        }
    }

    /// <summary>
    /// Runs once, on the first frame that camera systems are ready. It resets unsolved rollers to
    /// their starting values and deactivates this object until the camera activates it again.
    /// </summary>
    void checkIf_Behavior_IsReady()
    {
        if(Data.CameraSystemsAreReady == true && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;
            if (CameraSystemReadyCounter == 1)
            {
                if (!Data.digit4_RollersSolved)
                {
                    roller1.GetComponent<RotateLikeLocker>().setValue(roller1.name, 5);
                    roller2.GetComponent<RotateLikeLocker>().setValue(roller2.name, 4);
                    roller3.GetComponent<RotateLikeLocker>().setValue(roller3.name, 5);
                }
                this.gameObject.SetActive(false);
            }
            else if (CameraSystemReadyCounter > 10)
                CameraSystemReadyCounter = 2;
        }
    }

    /// <summary>
    /// The eye ball can be clicked only while CloserPoint1's collider is off. This stops the two
    /// from competing for input until the eye ball is taken.
    /// </summary>
    void check_CloserPoint_ColliderEnableOrNot()
    {
        if (CloserPoint1 != null)
        {
            if (Data.digit4_EyeBallTaken == false)
                eyeBall.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
        }
    }

    void detact_RollersSolvedOrNot()
    {
        // Plays gearUp once when a drag on any roller begins. Releasing all three rollers clears
        // the counter for the next drag.
        if(roller1.GetComponent<DragRigidbody>().pressing ||
            roller2.GetComponent<DragRigidbody>().pressing ||
            roller3.GetComponent<DragRigidbody>().pressing)
        {
            if(RollersSolvedCounter1 == 0)
            {
                RollersSolvedCounter1++;
                if(RollersSolvedCounter1 == 1)
                {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("gearUp"));
                }
            }
        }
        else if (!roller1.GetComponent<DragRigidbody>().pressing &&
            !roller2.GetComponent<DragRigidbody>().pressing &&
            !roller3.GetComponent<DragRigidbody>().pressing)
        {
            RollersSolvedCounter1 = 0;
        }

        // Because the counter must be 0, a roller combination of 1, 1, 1 is accepted only once no
        // roller is being held. For example, if the last roller reaches 1 while still dragged, the
        // solution counts on the frame it is released.
        if (roller1.GetComponent<RotateLikeLocker>().curValue == 1 &&
            roller2.GetComponent<RotateLikeLocker>().curValue == 1 &&
            roller3.GetComponent<RotateLikeLocker>().curValue == 1 &&
            RollersSolvedCounter1 == 0)
        {
            RollersSolvedCounter1++;
            if(RollersSolvedCounter1 == 1)
            {
                // Saves to the default location when curFileName is empty and to the current file
                // otherwise. Every branch below reduces to that choice.
                Data.digit4_RollersSolved = true;
                if (Data.curFileName.Equals(string.Empty))
                {
                    if(Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save();
                    }
                    else if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (RollersSolvedCounter1 > 10)
                RollersSolvedCounter1 = 2;
        }
    }

    /// <summary>
    /// Plays the solved result on a later frame than detection. RollersSolvedCounter2 keeps it to
    /// one run, because this path never sets _setRollersSolved.
    /// </summary>
    void action_RollersSolved()
    {
        if (Data.digit4_RollersSolved == true)
        {
            if (RollersSolvedCounter2 == 0)
            {
                RollersSolvedCounter2++;
                if (RollersSolvedCounter2 == 1)
                {
                    roller1.GetComponent<RotateLikeLocker>().setValue(roller1.name, 1);
                    roller2.GetComponent<RotateLikeLocker>().setValue(roller2.name, 1);
                    roller3.GetComponent<RotateLikeLocker>().setValue(roller3.name, 1);
                    bool b;
                    roller3.GetComponent<Collider>().enabled = b = false;
                    roller2.GetComponent<Collider>().enabled = b;
                    roller1.GetComponent<Collider>().enabled = b;
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("metalSlide"));
                    anim_upperBox.Play("upperBox_Open");
                    CloserPoint1.SetActive(true);
                }
                else if (RollersSolvedCounter2 > 10)
                    RollersSolvedCounter2 = 2;
            }
        }
    }

    void detact_EyeBallTakenOrNot()
    {
        // This counter is never reset, so the flag, the sound and the save happen once per
        // lifetime of this component.
        if(eyeBall.GetComponent<GrabIt_Rigidbody>().hasBeenTaken == true)
        {
            if (EyeBallTakenCounter1 == 0)
            {
                EyeBallTakenCounter1++;
                if (EyeBallTakenCounter1 == 1)
                {
                    Data.digit4_EyeBallTaken = true;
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
                else if (EyeBallTakenCounter1 > 10)
                    EyeBallTakenCounter1 = 2;
            }
        }
    }

    void action_EyeBallTaken()
    {
        // Hides the eye ball once after it is taken live. Restored saves take the setEyeBallTaken
        // path instead.
        if(Data.digit4_EyeBallTaken == true)
        {
            if(EyeBallTakenCounter2 == 0)
            {
                EyeBallTakenCounter2++;
                if(EyeBallTakenCounter2 == 1)
                {
                    eyeBall.GetComponent<Collider>().enabled = eyeBall.GetComponent<Renderer>().enabled = false;
                }
                else if (EyeBallTakenCounter2 > 10)
                    EyeBallTakenCounter2 = 2;
            }
        }
    }
    /// <summary>
    /// 离开otherView房间时被调用
    /// </summary>
    public void outOfTheRoom()
    {
        // Moves the camera back to the near view, and the reset of enableCount lets the next
        // active, non-transiting Update frame start the move to leave_OtherView.
        smoothOrbitCam.moveToCloserPoint(near_OtherView);
        enableCount = 0;
    }
}
