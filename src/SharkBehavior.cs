/*
 * Runs the shark puzzle and the camera's entry into and exit from it. The shark's object switches
 * itself off when camera systems first become ready. On the first active frame after that, the
 * orbit camera moves to near_OtherView. outOfTheRoom arms the exit: the camera moves to
 * leave_OtherView and waits for that view change to end. Then the screen fades to white, this
 * camera and object are disabled, and control returns to the magic table's camera. The puzzle is a
 * chain of tail, nose and handler stages, each with a detect method that sets the Data flag and
 * saves, and an action method that shows the result; set methods replay saved progress in Start.
 */
using UnityEngine;

public class SharkBehavior : MonoBehaviour
{
    Animation anim;

    bool activate;

    bool _setTailSolved, _setNoseSolved, _setPhonoHandlerTaken;

    Transform tail;

    Transform nose;

    Transform handler;

    public GameObject CloserPoint3;

    [HideInInspector] public AudioSource _audio;

    int CameraSystemReadyCounter;

    /// <summary>
    /// Counts active frames. A count of 1, on the first active frame, triggers the entry move, and
    /// from 11 the count wraps back to 2, so the move does not repeat unless the count is set to 0
    /// again.
    /// </summary>
    [HideInInspector] public int activateCount;

    public SmoothOrbitCam smoothOrbitCam;

    public GameObject near_OtherView, leave_OtherView;

    int tailCounter1, tailCounter2;

    int noseCounter1, noseCounter2;

    int phonoHandlerCounter1, phonoHandlerCounter2;

    /// <summary>
    /// True from the start of the exit move until the exit finishes.
    /// </summary>
    bool leaving;

    /// <summary>
    /// Counts frames in which the leave view reports that it has ended. The exit fires on the
    /// second such frame.
    /// </summary>
    int leavingCounter;
    /// <summary>
    /// Both start at 2, so the exit steps stay idle. outOfTheRoom sets enableCount to 0 to begin
    /// the exit, and the leave-view check later sets hasLeftCount to 0 for the final step.
    /// </summary>
    [HideInInspector] public int hasLeftCount = 2;
    [HideInInspector] public int enableCount = 2;

    /// <summary>
    /// The nose and handler colliders start off, so neither part can be touched before the stage
    /// before it is solved.
    /// </summary>
    void Awake()
    {
        _audio = GetComponent<AudioSource>();

        anim = GetComponent<Animation>();

        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "tail":
                    tail = child;
                    break;
                case "nose":
                    nose = child;
                    nose.GetComponent<Collider>().enabled = false;
                    break;
                case "handler":
                    handler = child;
                    handler.GetComponent<Collider>().enabled = false;
                    break;
            }
        }
    }

	void Start()
    {
        // Hidden first. setNoseSolved may then show it and setPhonoHandlerTaken hide it again, so
        // these calls must keep this order.
        CloserPoint3.SetActive(false);

        setTailSolved(Data.shark_tailSolved);
        setNoseSolved(Data.shark_noseSolved);
        setPhonoHandlerTaken(Data.shark_phonoHandlerTaken);
	}
	
	void Update()
    {
        activate = smoothOrbitCam.isActivate();

        checkIf_Shark_IsReady();

        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            check_CloserPoint_ColliderEnableOrNot();

            activateCount++;

            if (activateCount == 1)
            {
                // Entry setup: brings the camera near, puts it in the first layer and caps its
                // zoom distance at 70.
                smoothOrbitCam.moveToCloserPoint(near_OtherView);
                smoothOrbitCam.cameraSystemState = Data.CameraSystemState.firstLayer;
                smoothOrbitCam.distanceMax = 70f;
            }
            else if (activateCount > 10)
            {
                activateCount = 2;
            }

            // The exit starts only when no transition is running.
            if (!Data.transiting && enableCount == 0)
            {
                enableCount++;

                if (enableCount == 1)
                {
                    smoothOrbitCam.moveToCloserPoint(leave_OtherView);
                    leaving = true;
                }
                else if (enableCount > 10)
                {
                    enableCount = 2;
                }
            }

            // Example: after outOfTheRoom, the first frame isEnd reads true sets leavingCounter to
            // 1 and the next sets it to 2, which arms the final step. The counter keeps rising
            // until that step resets it.
            if (leaving && leave_OtherView.GetComponent<SmoothOrbitViewchanger>().isEnd)
            {
                leavingCounter++;

                if (leavingCounter == 2)
                {
                    hasLeftCount = 0;
                }
            }

            // Final step of the exit, which also waits for any transition to finish. Deactivating
            // this object stops its later Updates, and the magic table's camera takes over.
            if (!Data.transiting && hasLeftCount == 0)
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

                    gameObject.SetActive(false);

                    MagicTableBehavior curMB = FindObjectOfType<MagicTableBehavior>();

                    curMB.smoothOrbitCam.setCamera_AudioEnable(true);
                    curMB.smoothOrbitCam.setActivate(true);

                    curMB.smoothOrbitCam.backToFirstLayer();
                }
                else if (hasLeftCount > 10)
                {
                    hasLeftCount = 2;
                }
            }
        }

        // The stage checks sit outside the activation guard, so they run every frame the object is
        // active. The tail stage also waits for Data.magicTable_DoorC_R_Solved.
        if (!Data.shark_tailSolved && Data.magicTable_DoorC_R_Solved)
        {
            detact_TailSolvedOrNot();
        }
        else
        {
            if (Data.shark_tailSolved && Data.magicTable_DoorC_R_Solved && !_setTailSolved)
            {
                action_TailSolved();
            }
        }

        // Each later stage requires the stage before it.
        if (!Data.shark_noseSolved && Data.shark_tailSolved)
        {
            detact_NoseSolvedOrNot();
        }
        else
        {
            if (Data.shark_noseSolved && Data.shark_tailSolved && !_setNoseSolved)
            {
                action_NoseSolved();
            }
        }

        if (!Data.shark_phonoHandlerTaken && Data.shark_noseSolved)
        {
            detact_PhonoHandlerTakenOrNot();
        }
        else
        {
            if (Data.shark_phonoHandlerTaken && Data.shark_noseSolved && !_setPhonoHandlerTaken)
            {
                action_PhonoHandlerTaken();
            }
        }
	}

    /// <summary>
    /// Loaded-state tail: locks the tail and sets its z rotation to 90 degrees, then unlocks the
    /// nose and plays nose_Out.
    /// </summary>
    void setTailSolved(bool tailSolved)
    {
        if (tailSolved)
        {
            tail.GetComponent<Collider>().enabled = false;
            tail.localEulerAngles = new Vector3(tail.localEulerAngles.x, tail.localEulerAngles.y, 90f);

            nose.GetComponent<Collider>().enabled = true;
            anim.Play("nose_Out");

            _setTailSolved = true;
        }
    }

    /// <summary>
    /// Loaded-state nose: shows CloserPoint3, moves the lock from the nose to the handler, sets the
    /// nose's final local z position and rotation, and plays backDoor_Open.
    /// </summary>
    void setNoseSolved(bool noseSolved)
    {
        if (noseSolved)
        {
            CloserPoint3.SetActive(true);

            nose.GetComponent<Collider>().enabled = false;
            handler.GetComponent<Collider>().enabled = true;
            nose.localPosition = new Vector3(nose.localPosition.x, nose.localPosition.y, 1.914865f);
            nose.localEulerAngles = new Vector3(nose.localEulerAngles.x, nose.localEulerAngles.y, 90f);
            anim.Play("backDoor_Open");

            _setNoseSolved = true;
        }
    }

    /// <summary>
    /// Loaded-state handler: hides CloserPoint3 and the handler's collider and mesh.
    /// </summary>
    void setPhonoHandlerTaken(bool phonoHandlerTaken)
    {
        if (phonoHandlerTaken)
        {
            CloserPoint3.SetActive(false);

            handler.GetComponent<Collider>().enabled = false;
            handler.GetComponent<MeshRenderer>().enabled = false;

            _setPhonoHandlerTaken = true;
        }
    }

    /// <summary>
    /// Deactivates the shark the first time camera systems are ready. The counter then stays at 1,
    /// so reactivating the object does not switch it off again.
    /// </summary>
    void checkIf_Shark_IsReady()
    {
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

    /// <summary>
    /// The handler is clickable only while CloserPoint3's own collider is off, and only until the
    /// handler is taken.
    /// </summary>
    void check_CloserPoint_ColliderEnableOrNot()
    {
        if (CloserPoint3 != null && !Data.shark_phonoHandlerTaken)
        {
            handler.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
        }
    }
    
    #region " From this part, tailSolved. "

    /// <summary>
    /// tailCounter1 latches to 1 after a single slide sound while the tail is held, and returns to
    /// 0 on release. The solve check needs 0, so reaching 100 percent is accepted on the first
    /// frame the tail isn't held. The stage is then saved, using the named file when
    /// Data.curFileName is set.
    /// </summary>
    void detact_TailSolvedOrNot()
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

        if (tail.GetComponent<RotateLikeSmooth>().percent == 100 && tailCounter1 == 0)
        {
            tailCounter1++;

            if (tailCounter1 == 1)
            {
                Data.shark_tailSolved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("stoneSlide3"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else
                {
                    if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
            }
            else if (tailCounter1 > 10)
            {
                tailCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Runs once, for a tail solved during play: locks the tail, unlocks the nose and plays
    /// nose_Out.
    /// </summary>
    void action_TailSolved()
    {
        if (Data.shark_tailSolved && tailCounter2 == 0)
        {
            tailCounter2++;

            if (tailCounter2 == 1)
            {
                tail.GetComponent<Collider>().enabled = false;

                nose.GetComponent<Collider>().enabled = true;
                anim.Play("nose_Out");
            }
            else if (tailCounter2 > 10)
            {
                tailCounter2 = 2;
            }
        }
    }

    #endregion

    #region " From this part, noseSolved. "

    /// <summary>
    /// Uses the same press-and-release latch as the tail, reading the nose's RotateLikeSmooth
    /// percent and playing the wood slide sound on success.
    /// </summary>
    void detact_NoseSolvedOrNot()
    {
        if (nose.GetComponent<DragRigidbody>().pressing && noseCounter1 == 0)
        {
            noseCounter1++;

            if (noseCounter1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("stoneSlide4"));
            }
        }
        else if (!nose.GetComponent<DragRigidbody>().pressing)
        {
            noseCounter1 = 0;
        }

        if (nose.GetComponent<RotateLikeSmooth>().percent == 100 && noseCounter1 == 0)
        {
            noseCounter1++;

            if (noseCounter1 == 1)
            {
                Data.shark_noseSolved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("woodSlide3"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else
                {
                    if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
            }
            else if (noseCounter1 > 10)
            {
                noseCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Runs once, for a nose solved during play. It shows CloserPoint3, moves the lock from the
    /// nose to the handler and plays backDoor_Open.
    /// </summary>
    void action_NoseSolved()
    {
        if (Data.shark_noseSolved && noseCounter2 == 0)
        {
            noseCounter2++;

            if (noseCounter2 == 1)
            {
                CloserPoint3.SetActive(true);

                nose.GetComponent<Collider>().enabled = false;
                handler.GetComponent<Collider>().enabled = true;
                anim.Play("backDoor_Open");
            }
            else if (noseCounter2 > 10)
            {
                noseCounter2 = 2;
            }
        }
    }

    #endregion

    #region " From this part, phonoHandlerTaken. "
    
    /// <summary>
    /// The handler counts as taken the first frame its GrabIt_Rigidbody flag is true. The stage is
    /// then saved like the others.
    /// </summary>
    void detact_PhonoHandlerTakenOrNot()
    {
        if (handler.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && phonoHandlerCounter1 == 0)
        {
            phonoHandlerCounter1++;

            if (phonoHandlerCounter1 == 1)
            {
                Data.shark_phonoHandlerTaken = true;

                _audio.volume = 0.3f;
                _audio.PlayOneShot(Sfx.getSound("grabItSound"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else
                {
                    if (!Data.curFileName.Equals(string.Empty))
                    {
                        SaveFilesSecurity.Save(Data.curFileName);
                    }
                }
            }
            else if (phonoHandlerCounter1 > 10)
            {
                phonoHandlerCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Runs once, for a handler taken during play: hides CloserPoint3 and the handler.
    /// </summary>
    void action_PhonoHandlerTaken()
    {
        if (Data.shark_phonoHandlerTaken && phonoHandlerCounter2 == 0)
        {
            phonoHandlerCounter2++;

            if (phonoHandlerCounter2 == 1)
            {
                CloserPoint3.SetActive(false);

                handler.GetComponent<Collider>().enabled = false;
                handler.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (phonoHandlerCounter2 > 10)
            {
                phonoHandlerCounter2 = 2;
            }
        }
    }

    #endregion

    /// <summary>
    /// Starts the exit. It moves the camera back to near_OtherView and zeroes enableCount, so the
    /// next active Update with no transition running moves the camera to leave_OtherView.
    /// </summary>
    public void outOfTheRoom()
    {
        smoothOrbitCam.moveToCloserPoint(near_OtherView);
        enableCount = 0;
    }
}
