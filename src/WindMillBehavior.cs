/*
 * Runs a windmill puzzle whose progress is a set of flags on Data: take the radio stick, place the
 * windmill stick, turn it, set four rollers, insert a coin, take the film. Awake finds child parts
 * by name; Start replays saved flags through the set* methods, so a loaded game shows finished
 * steps without sounds or delays. While the orbit camera is active and ready, Update polls the
 * steps: a detect method sets a flag and saves, then on a later frame the action method animates
 * it. The stick step needs a radio-machine flag; each later step needs the one before.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WindMillBehavior : MonoBehaviour
{
    /// <summary>
    /// Copy of smoothOrbitCam.isActivate() taken each frame; the delayed coroutines read it before
    /// they wait.
    /// </summary>
    private bool activate;
    public SmoothOrbitCam smoothOrbitCam;
    public GameObject CloserPoint1, CloserPoint2, CloserPoint3, CloserPoint4;

    [HideInInspector]
    public AudioSource _audio;


    public GameObject numSolved_OtherView;

    /// <summary>
    /// Latched to 1 by checkIf_Behavior_IsReady on the first frame Data.CameraSystemsAreReady is
    /// true.
    /// </summary>
    private int CameraSystemReadyCounter;

    /// <summary>
    /// True once setRadioStickTaken restored this step at load, which keeps Update from running
    /// action_RadioStickTaken again; the other _set* flags do the same for their steps.
    /// </summary>
    private bool _setRadioStickTaken;

    private bool _setStickFound;

    private bool _setStickSolved;

    private bool _setNumGameSolved;

    private bool _setCoinFound;

    private bool _setFilmTaken;

    /// <summary>
    /// Each step has two counters: the ...Counter1 one latches the detect method so it flags, plays
    /// a sound and saves once, and the ...Counter2 one latches the action method so its animations
    /// start once. At 0 a counter is armed, at 1 it has fired.
    /// </summary>
    private int RadioStickTakenCounter1;

    private int RadioStickTakenCounter2;

    private int StickFoundCounter1;

    private int StickFoundCounter2;

    private int StickSolvedCounter1;

    private int StickSolvedCounter2;

    private int NumGameSolvedCounter1;

    private int NumGameSolvedCounter2;

    private int CoinFoundCounter1;

    private int CoinFoundCounter2;

    private int FilmTakenCounter1;

    private int FilmTakenCounter2;

    /// <summary>
    /// Assigned by child name in Awake; a name missing among the children leaves its field null.
    /// </summary>
    private Transform windMillStick, coin2, film, film2, gameCover1, gameCover2, radioStick, spinnerCover, windMillFans, roller1, roller2, roller3, roller4, pillarCover;

    /// <summary>
    /// Set by action_StickSolved; while true, Update ramps the fan animation speed towards 0.3.
    /// </summary>
    private bool speedUp;

    /// <summary>
    /// clickedNull and clickedNotNull take turns, so the rollers' dragging is stopped once each
    /// time no closer point is selected, and rearmed when CloserPoint2 is selected.
    /// </summary>
    private int clickedNull;

    private int clickedNotNull;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();

        // Only direct children are matched; grandchildren are visited only under film.
        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "windMillStick":
                    windMillStick = child;
                    // The stick and the coin stay hidden until their Found steps show them.
                    windMillStick.
                    GetComponent<Renderer>().enabled = false;
                    break;
                case "coin2":
                    coin2 = child;
                    coin2.GetComponent<Renderer>().enabled = false;
                    break;
                case "film":
                    film = child;
                    // film2 ends up as film's last child, or stays null if film has none.
                    foreach(Transform grandChild in film)
                    {
                            film2 = grandChild;
                    }
                    break;
                case "gameCover1":
                    gameCover1 = child;                    
                    break;
                case "gameCover2":
                    gameCover2 = child;
                    break;
                case "pillarCover":
                    pillarCover = child;
                    break;
                case "radioStick":
                    radioStick = child;
                    break;
                case "spinnerCover":
                    spinnerCover = child;
                    break;
                case "windMillFans":
                    windMillFans = child;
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
                case "roller4":
                    roller4 = child;
                    break;
                default:
                    break;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        Data.removeableObjects.Add("radioStick", radioStick);
        // CloserPoint2 and CloserPoint3 start unclickable; the StickSolved methods enable
        // CloserPoint2 and the NumGameSolved methods enable CloserPoint3.
        CloserPoint2.GetComponent<Collider>().enabled = CloserPoint3.GetComponent<Collider>().enabled = false;

        // Each call applies its step's finished state only if the saved flag is true; a false flag
        // leaves the scene as it is.
        setRadioStickTaken(Data.windMill_RadioStickTaken);
        setStickFound(Data.windMill_StickFound);
        setStickSolved(Data.windMill_StickSolved);
        setNumGameSolved(Data.windMill_NumGameSolved);
        setCoinFound(Data.windMill_CoinFound);
        setFilmTaken(Data.windMill_FilmTaken);
        // Overrides any inspector value; detact_StickSolvedOrNot uses it to slide gameCover2 in
        // step with the stick's turn.
        distance = -0.796f;
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed first each frame, so coroutines started later in this frame see the current
        // activation.
        activate = smoothOrbitCam.isActivate();

        checkIf_Behavior_IsReady();

        // All three must hold; otherwise no step is polled, the rollers aren't released and the
        // fans don't ramp.
        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            check_CloserPoint_ColliderEnableOrNot();

            // Every step has this shape: while its flag is false, poll the detect method; once
            // true and not restored at load, run the action method, whose own counter lets it fire
            // only once.
            if (!Data.windMill_RadioStickTaken)
            {
                detact_RadioStickTakenOrNot();
            }
            else if (Data.windMill_RadioStickTaken && !_setRadioStickTaken)
            {
                action_RadioStickTaken();
            }

            if (!Data.windMill_StickFound)
            {
                // The stick can only be placed after the radio machine has marked it taken.
                if(Data.radioMachine_WindMillStickTaken)
                {
                    detact_StickFoundOrNot();
                }
            }
            else if (Data.windMill_StickFound && Data.radioMachine_WindMillStickTaken && !_setStickFound)
            {
                action_StickFound();
            }

            if (!Data.windMill_StickSolved)
            {
                if(Data.windMill_StickFound)
                {
                    detact_StickSolvedOrNot();
                }
            }
            else if (Data.windMill_StickSolved && Data.windMill_StickFound && !_setStickSolved)
            {
                action_StickSolved();
            }
            
            if(!Data.windMill_NumGameSolved)
            {
                if(Data.windMill_StickSolved)
                {
                    detact_NumGameSolvedOrNot();
                }
            }
            else if (Data.windMill_NumGameSolved && Data.windMill_StickSolved && !_setNumGameSolved)
            {
                action_NumGameSolved();
            }

            if(!Data.windMill_CoinFound)
            {
                if(Data.windMill_NumGameSolved)
                {
                    detact_CoinFoundOrNot();
                }
            }
            else if(Data.windMill_CoinFound && Data.windMill_NumGameSolved && !_setCoinFound)
            {
                action_CoinFound();
            }

            if(!Data.windMill_FilmTaken)
            {
                if(Data.windMill_CoinFound)
                {
                    detact_FilmTakenOrNot();
                }
            }
            else if(Data.windMill_FilmTaken && Data.windMill_CoinFound && !_setFilmTaken)
            {
                action_FilmTaken();
            }

            // Adds 0.0005 per frame while below 0.3; from 0 that takes about 600 frames, stopping
            // at the first value not below 0.3.
            if (speedUp)
            {
                if (speed < 0.3f)
                    speed += 0.0005f;

                windMillFans.GetComponent<Animation>()["windMillFans_Spins"].speed = speed;
            }

            // On the first frame with no closer point selected, dragging is stopped on all four
            // rollers.
            if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0)
            {
                clickedNull++;

                if (clickedNull == 1)
                {
                    roller1.GetComponent<DragRigidbody>().stopDragging();
                    roller2.GetComponent<DragRigidbody>().stopDragging();
                    roller3.GetComponent<DragRigidbody>().stopDragging();
                    roller4.GetComponent<DragRigidbody>().stopDragging();
                    clickedNotNull = 0;
                }
                else if (clickedNull > 10)
                {
                    clickedNull = 2;
                }
            }
            else if (smoothOrbitCam.clickedTargetCloserPoint != null && (smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2")) && clickedNotNull == 0)
            {
                // Selecting CloserPoint2 rearms the roller release above by clearing clickedNull.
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
    /// Load-time counterpart of action_RadioStickTaken; besides hiding the stick, it also sets the
    /// pillar cover's y angle to 90.
    /// </summary>
    private void setRadioStickTaken(bool RadioStickTaken)
    {
        if (RadioStickTaken)
        {
            pillarCover.localEulerAngles = new Vector3(pillarCover.localEulerAngles.x, 90, pillarCover.localEulerAngles.z);

            radioStick.GetComponent<Collider>().enabled = radioStick.GetComponent<Renderer>().enabled = false;

            _setRadioStickTaken = true;
        }
    }

    /// <summary>
    /// Shows the placed stick and lets physics move it by clearing isKinematic.
    /// </summary>
    private void setStickFound(bool StickFound)
    {
        if (StickFound)
        {
            windMillStick.GetComponent<Renderer>().enabled = true;
            
            windMillStick.GetComponent<Rigidbody>().isKinematic = false;

            _setStickFound = true;
        }
    }

    /// <summary>
    /// Load-time counterpart of action_StickSolved; it also fixes the stick at 32 degrees on x and
    /// gameCover2 at z -1.306, the z the turn in detact_StickSolvedOrNot reaches at 100 percent,
    /// and starts the fans straight at speed 0.3 with no ramp.
    /// </summary>
    private void setStickSolved(bool StickSolved)
    {
        if(StickSolved)
        {
            CloserPoint1.SetActive(false);

            CloserPoint2.GetComponent<Collider>().enabled = true;

            windMillStick.GetComponent<Collider>().enabled = false;

            windMillStick.localEulerAngles = new Vector3(32, windMillStick.localEulerAngles.y, windMillStick.localEulerAngles.z);

            gameCover2.localPosition = new Vector3(gameCover2.localPosition.x, gameCover2.localPosition.y, -1.306f);

            windMillFans.GetComponent<Animation>().wrapMode = WrapMode.Loop;

            windMillFans.GetComponent<Animation>()["windMillFans_Spins"].speed = 0.3f;

            windMillFans.GetComponent<Animation>().Play("windMillFans_Spins");
            _setStickSolved = true;
        }
    }

    /// <summary>
    /// Opens gameCover1 and closes gameCover2 at once, where the live action first moves the camera
    /// and waits 1.5 seconds.
    /// </summary>
    private void setNumGameSolved(bool NumGameSolved)
    {
        if(NumGameSolved)
        {
            CloserPoint2.SetActive(false);

            CloserPoint3.GetComponent<Collider>().enabled = true;

            gameCover1.GetComponent<Animation>().Play("gameCover1_Open");

            gameCover2.GetComponent<Animation>().Play("gameCover2_Close");

            _setNumGameSolved = true;
        }
    }

    /// <summary>
    /// Shows and plays the coin insert and opens the spinner cover with no 1.5 second delay.
    /// </summary>
    private void setCoinFound(bool CoinFound)
    {
        if(CoinFound)
        {
            coin2.GetComponent<Renderer>().enabled = true;

            coin2.GetComponent<Animation>().Play("coin_Insert");
            spinnerCover.GetComponent<Animation>().Play("spinnerCover_Open");

            _setCoinFound = true;
        }
    }

    /// <summary>
    /// Plays both closing animations at once; the live path spaces them 3 seconds and then 1 more
    /// second apart.
    /// </summary>
    private void setFilmTaken(bool FilmTaken)
    {
        if(FilmTaken)
        {
            film.gameObject.SetActive(false);

            spinnerCover.GetComponent<Animation>().Play("spinnerCover_Close");

            gameCover1.GetComponent<Animation>().Play("gameCover1_Close");

            _setFilmTaken = true;
        }
    }

    private void checkIf_Behavior_IsReady()
    {
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;

            if (CameraSystemReadyCounter == 1)
            {
            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }
    }

    /// <summary>
    /// Makes each part clickable only while its closer point's collider is disabled: the stick with
    /// CloserPoint1, the rollers with CloserPoint2, the coin with CloserPoint3, and the radio stick
    /// and pillar cover with CloserPoint4. Each check stops once its step is done.
    /// </summary>
    private void check_CloserPoint_ColliderEnableOrNot()
    {
        if (CloserPoint1 != null && !Data.windMill_StickFound)
        {
            windMillStick.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
        }

        if (CloserPoint2 != null && !Data.windMill_NumGameSolved)
        {
            // Exact float equality: the rollers follow CloserPoint2 only when the stick reports
            // exactly 100 percent, and are unclickable otherwise.
            if (windMillStick.GetComponent<RotateLikeSmooth>().percent == 100.0f)
            {
                roller4.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled = roller2.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
            }
            else
            {
                roller4.GetComponent<Collider>().enabled = roller3.GetComponent<Collider>().enabled = roller2.GetComponent<Collider>().enabled = roller1.GetComponent<Collider>().enabled = false;
            }
        }

        // The coin is handled only after the number game; before that its collider keeps whatever
        // state it has.
        if(CloserPoint3 != null && !Data.windMill_CoinFound && Data.windMill_NumGameSolved)
        {
            coin2.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
        }

        if (CloserPoint4 != null && !Data.windMill_RadioStickTaken)
        {
            radioStick.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;

            // Once the pillar cover has turned fully (percent 100), its collider is switched off
            // so it stops taking clicks.
            if(pillarCover.GetComponent<RotateLikeSmooth>().percent != 100.0f)
            {
                pillarCover.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
            }
            else if(pillarCover.GetComponent<RotateLikeSmooth>().percent == 100.0f)
            {
                pillarCover.GetComponent<Collider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// RadioStickTakenCounter1 serves two checks: pressing the pillar cover sets it to 1 and plays
    /// the roller sound, and releasing resets it to 0. The take check needs 0, so a grab only
    /// counts on a frame when the pillar cover isn't pressed.
    /// </summary>
    private void detact_RadioStickTakenOrNot()
    {
        if (pillarCover.GetComponent<DragRigidbody>().pressing && RadioStickTakenCounter1 == 0)
        {
            RadioStickTakenCounter1++;
            if (RadioStickTakenCounter1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("woodRoller"));
            }
        }
        else if (!pillarCover.GetComponent<DragRigidbody>().pressing)
        {
            RadioStickTakenCounter1 = 0;
        }

        // Taking the stick flags the step, plays the grab sound and saves at once;
        // action_RadioStickTaken hides the stick on a later frame.
        if (radioStick.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && RadioStickTakenCounter1 == 0)
        {
            RadioStickTakenCounter1++;

            if (RadioStickTakenCounter1 == 1)
            {
                Data.windMill_RadioStickTaken = true;
                _audio.volume = 0.3f;
                _audio.PlayOneShot(Sfx.getSound("grabItSound"));

                // With an empty curFileName the parameterless Save is used; otherwise the game is
                // saved under the current file name.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (RadioStickTakenCounter1 > 10)
            {
                RadioStickTakenCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Runs once the flag is set and hides and disables the radio stick.
    /// </summary>
    private void action_RadioStickTaken()
    {
        if (Data.windMill_RadioStickTaken && RadioStickTakenCounter2 == 0)
        {
            RadioStickTakenCounter2++;

            if (RadioStickTakenCounter2 == 1)
            {
                radioStick.GetComponent<Collider>().enabled = radioStick.GetComponent<Renderer>().enabled = false;
            }
            else if (RadioStickTakenCounter2 > 10)
            {
                RadioStickTakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Fires once when CheckWasHit reports the stick hit its target: flags the step, plays a sound
    /// and saves.
    /// </summary>
    private void detact_StickFoundOrNot()
    {
        if (windMillStick.GetComponent<CheckWasHit>().targetWasHit && StickFoundCounter1 == 0)
        {
            StickFoundCounter1++;

            if (StickFoundCounter1 == 1)
            {
                Data.windMill_StickFound = true;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("cupPutDown"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (StickFoundCounter1 > 10)
            {
                StickFoundCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Same effect as setStickFound, applied once the flag is set.
    /// </summary>
    private void action_StickFound()
    {
        if (Data.windMill_StickFound && StickFoundCounter2 == 0)
        {
            StickFoundCounter2++;

            if (StickFoundCounter2 == 1)
            {
                windMillStick.GetComponent<Renderer>().enabled = true;

                windMillStick.GetComponent<Rigidbody>().isKinematic = false;
            }
            else if (StickFoundCounter2 > 10)
            {
                StickFoundCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// The press sound latch works as in detact_RadioStickTakenOrNot, so completion is only
    /// recognised on a frame when the stick isn't pressed.
    /// </summary>
    private void detact_StickSolvedOrNot()
    {
        if (windMillStick.GetComponent<DragRigidbody>().pressing && StickSolvedCounter1 == 0)
        {
            StickSolvedCounter1++;
            if (StickSolvedCounter1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("metalChain"));
            }
        }
        else if (!windMillStick.GetComponent<DragRigidbody>().pressing)
        {
            StickSolvedCounter1 = 0;
        }

        // gameCover2's z follows the stick's turn as distance / 100 * percent - 0.51; with
        // distance -0.796, percent 0 gives -0.51, 50 gives -0.908 and 100 gives -1.306.
        gameCover2.localPosition = new Vector3(gameCover2.localPosition.x, gameCover2.localPosition.y, ((distance) / 100 * windMillStick.GetComponent<RotateLikeSmooth>().percent) - 0.51f);

        // Requires exactly 100 percent, checked after the cover has moved this frame.
        if (windMillStick.GetComponent<RotateLikeSmooth>().percent == 100.0f && StickSolvedCounter1 == 0)
        {
            StickSolvedCounter1++;

            if (StickSolvedCounter1 == 1)
            {
                Data.windMill_StickSolved = true;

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
            else if (StickSolvedCounter1 > 10)
            {
                StickSolvedCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Live counterpart of setStickSolved: it retires CloserPoint1, enables CloserPoint2, and
    /// starts the fans looping with speedUp on, so Update ramps their speed from the current value
    /// of speed.
    /// </summary>
    private void action_StickSolved()
    {
        if (Data.windMill_StickSolved && StickSolvedCounter2 == 0)
        {
            StickSolvedCounter2++;

            if (StickSolvedCounter2 == 1)
            {
                CloserPoint1.SetActive(false);

                CloserPoint2.GetComponent<Collider>().enabled = true;

                windMillStick.GetComponent<Collider>().enabled = false;

                windMillFans.GetComponent<Animation>().wrapMode = WrapMode.Loop;

                speedUp = true;
                _audio.volume = 1.0f;
                _audio.PlayOneShot(Sfx.getSound("windMillTurnOn"));
                windMillFans.GetComponent<Animation>().Play("windMillFans_Spins");
            }
            else if (StickSolvedCounter2 > 10)
            {
                StickSolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Current fan animation speed, raised by Update while speedUp is true.
    /// </summary>
    public float speed;

    /// <summary>
    /// z travel of gameCover2 over the stick's full turn; Start sets it to -0.796.
    /// </summary>
    public float distance;

    /// <summary>
    /// One press sound per grab of any roller. The counter resets only when no roller is pressed,
    /// and the combination check needs it at 0, so a solution is recognised only once the player
    /// lets go.
    /// </summary>
    private void detact_NumGameSolvedOrNot()
    {
        if (roller1.GetComponent<DragRigidbody>().pressing || roller2.GetComponent<DragRigidbody>().pressing || roller3.GetComponent<DragRigidbody>().pressing || roller4.GetComponent<DragRigidbody>().pressing)
        {
            if (NumGameSolvedCounter1 == 0)
            {
                NumGameSolvedCounter1++;
                if (NumGameSolvedCounter1 == 1)
                {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("rollerSound2"));
                }
            }
        }
        if (!(roller1.GetComponent<DragRigidbody>().pressing || roller2.GetComponent<DragRigidbody>().pressing || roller3.GetComponent<DragRigidbody>().pressing || roller4.GetComponent<DragRigidbody>().pressing))
        {
            NumGameSolvedCounter1 = 0;
        }


        // All four RotateLockers must show the fixed combination at the same time.
        if (roller1.GetComponent<RotateLikeLocker>().curValue == 9 && roller2.GetComponent<RotateLikeLocker>().curValue == 8 && roller3.GetComponent<RotateLikeLocker>().curValue == 10 && roller4.GetComponent<RotateLikeLocker>().curValue == 5 && NumGameSolvedCounter1 == 0)
        {
            NumGameSolvedCounter1++;

            if (NumGameSolvedCounter1 == 1)
            {
                Data.windMill_NumGameSolved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound5"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (NumGameSolvedCounter1 > 10)
            {
                NumGameSolvedCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Retires CloserPoint2, enables CloserPoint3, moves the camera to numSolved_OtherView, then
    /// opens the covers 1.5 seconds later.
    /// </summary>
    private void action_NumGameSolved()
    {
        if (Data.windMill_NumGameSolved && NumGameSolvedCounter2 == 0)
        {
            NumGameSolvedCounter2++;

            if (NumGameSolvedCounter2 == 1)
            {
                CloserPoint2.SetActive(false);

                CloserPoint3.GetComponent<Collider>().enabled = true;
                
                smoothOrbitCam.moveToCloserPoint(numSolved_OtherView);

                StartCoroutine(waitSecondToOpenGameCover(1.5f));
            }
            else if (NumGameSolvedCounter2 > 10)
            {
                NumGameSolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Fires once when the coin's CheckWasHit reports a hit: flags the step, plays the insert sound
    /// and saves.
    /// </summary>
    private void detact_CoinFoundOrNot()
    {
        if (coin2.GetComponent<CheckWasHit>().targetWasHit && CoinFoundCounter1 == 0)
        {
            CoinFoundCounter1++;

            if (CoinFoundCounter1 == 1)
            {
                Data.windMill_CoinFound = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("coinInsert"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (CoinFoundCounter1 > 10)
            {
                CoinFoundCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Shows and animates the coin, then opens the spinner cover 1.5 seconds later.
    /// </summary>
    private void action_CoinFound()
    {
        if (Data.windMill_CoinFound && CoinFoundCounter2 == 0)
        {
            CoinFoundCounter2++;

            if (CoinFoundCounter2 == 1)
            {
                coin2.GetComponent<Renderer>().enabled = true;
                coin2.GetComponent<Animation>().Play("coin_Insert");

                StartCoroutine(waitSecondToSpinnerCover(1.5f));
            }
            else if (CoinFoundCounter2 > 10)
            {
                CoinFoundCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Fires once when GrabIt_Rigidbody reports the film taken.
    /// </summary>
    private void detact_FilmTakenOrNot()
    {
        if (film.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && FilmTakenCounter1 == 0)
        {
            FilmTakenCounter1++;

            if (FilmTakenCounter1 == 1)
            {
                Data.windMill_FilmTaken = true;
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
            else if (FilmTakenCounter1 > 10)
            {
                FilmTakenCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Hides the film, then closes the spinner cover after 3 seconds and gameCover1 one second
    /// after that, 4 seconds in all.
    /// </summary>
    private void action_FilmTaken()
    {
        if (Data.windMill_FilmTaken && FilmTakenCounter2 == 0)
        {
            FilmTakenCounter2++;

            if (FilmTakenCounter2 == 1)
            {
                film.gameObject.SetActive(false);

                StartCoroutine(waitSecondToCloseSpinnerCover(3.0f));
            }
            else if (FilmTakenCounter2 > 10)
            {
                FilmTakenCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// activate is read once, before the wait, and not after it; when started from an action method
    /// inside Update it is already true, so the wait always begins.
    /// </summary>
    private IEnumerator waitSecondToOpenGameCover(float second)
    {
        if (activate)
        {

            yield return new WaitForSeconds(second);
            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSlide3"));
            _audio.PlayOneShot(Sfx.getSound("woodSlide"));

            gameCover1.GetComponent<Animation>().Play("gameCover1_Open");
            
            gameCover2.GetComponent<Animation>().Play("gameCover2_Close");
        }
    }

    private IEnumerator waitSecondToSpinnerCover(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            _audio.volume = 1.0f;
            _audio.PlayOneShot(Sfx.getSound("metalDoorOpen2"));
            spinnerCover.GetComponent<Animation>().Play("spinnerCover_Open");
        }
    }

    private IEnumerator waitSecondToCloseSpinnerCover(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            _audio.volume = 1.0f;
            _audio.PlayOneShot(Sfx.getSound("metalDoorOpen2"));

            spinnerCover.GetComponent<Animation>().Play("spinnerCover_Close");

            // This chained coroutine reads activate after the 3 second wait, so gameCover1 only
            // closes if the camera is still active then.
            StartCoroutine(waitSecondToCloseGameCover1(1.0f));
        }
    }

    private IEnumerator waitSecondToCloseGameCover1(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSlide3"));
            gameCover1.GetComponent<Animation>().Play("gameCover1_Close");
        }
    }
}
