/*
 * Runs the phone puzzle: a hidden handle child appears once the player hits it, the player then
 * spins it, and a ringing and final-door sequence plays. Awake finds the children and Start
 * replays progress already held in Data. Update runs the detect and action steps only while the
 * orbit camera is active and the camera systems are ready. Progress lives in shared Data flags
 * that are saved as each one is set, while local counters and the _set flags keep each one-time
 * action from running twice. After the spin, three seconds pass before the observe camera shows
 * the door opening, and three more before control returns to the orbit camera.
 */
using UnityEngine;
using System;
using System.Collections;

public class AcientPhoneBehavior : MonoBehaviour {
    //We are using animaiton class, because assigned animations are legacy animation.
    Animation anim;

    private bool activate;
    public SmoothOrbitCam smoothOrbitCam;

    public Camera observeCamera_phono;

    //This will be used when handler2 found and we need to switch to different view and back on the acient phono.
    public GameObject closerPoint1;

    //These will be used when handler2 needs to be solved and we need to switch to different view then back to acient phone.
    public GameObject handler2_Solved_OtherView;

    int CameraSystemReadyCounter = 0;

    //We will use these two transforms, because these acient phone uses animatons instead of doors, so we should get transform.
    Transform handler2;
    Transform finalDoor;

    bool _setHandler2Found = false;
    bool _setHandler2Spun = false;

    /// <summary>
    /// Each counter starts at 0 and is raised on the first frame its step fires, so the guarded
    /// block runs once; only handler2SpunCounter1 is ever reset, when the drag is released.
    /// </summary>
    int handler2FoundCounter1 = 0;
    int handler2FoundCounter2 = 0;

    int handler2SpunCounter1 = 0;
    int handler2SpunCounter2 = 0;

    [HideInInspector]
    public AudioSource _audio;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();
        anim = GetComponent<Animation>();
        // Only direct children are searched, by exact name; a missing child leaves its field null,
        // and the first later use of it throws.
        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "finalDoor":
                    finalDoor = child;
                    break;
                case "handler2":
                    handler2 = child;
                    // The handle stays invisible until it is found.
                    handler2.GetComponent<MeshRenderer>().enabled = false;
                    break;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Restores progress already in Data, so a reloaded game goes straight to the found or
        // solved look with no sounds and no saves.
        setHandler2Found(Data.acientPhone_Handler2Found);
        setHandler2Spun(Data.acientPhone_Handler2Spun);
    }

    // Update is called once per frame
    void Update()
    {
        activate = smoothOrbitCam.isActivate();

        checkIf_AcientPhone_IsReady();

        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            check_CloserPoint_ColliderEnabledOrNot();
            // Found is detected only after the handle was taken at the slot machine; on a later
            // frame, with the flag set, the else branch shows the handle unless Start already did
            // and set _setHandler2Found.
            if (!Data.acientPhone_Handler2Found && Data.slotMachine_actientPhoneHandleTaken)
            {
                detact_Handler2FoundOrNot();
            }
            else if (Data.acientPhone_Handler2Found && Data.slotMachine_actientPhoneHandleTaken && !_setHandler2Found)
            {
                action_Handler2Found();
            }

            // The spin can only be checked once the handle is found; the else branch runs the live
            // solved sequence unless Start already restored it.
            if (!Data.acientPhone_Handler2Spun && Data.acientPhone_Handler2Found)
            {
                detact_Handler2SpunOrNot();
            }
            else if (Data.acientPhone_Handler2Spun && Data.acientPhone_Handler2Found && !_setHandler2Spun)
            {
                action_Handler2Spun();
            }
        }
    }

    void setHandler2Found(bool handler2Found)
    {
        if (handler2Found)
        {
            // Clearing isKinematic lets physics move the handle once it is shown.
            handler2.GetComponent<Rigidbody>().isKinematic = false;
            handler2.GetComponent<MeshRenderer>().enabled = true;
            _setHandler2Found = true;
        }
    }

    void setHandler2Spun(bool handler2Spun)
    {
        if (handler2Spun)
        {
            handler2.GetComponent<Collider>().enabled = false;
            // Sets z to 180 for the spun pose and keeps x and y.
            handler2.localEulerAngles = new Vector3(handler2.localEulerAngles.x, handler2.localEulerAngles.y, 180);
            closerPoint1.SetActive(false);
            anim.Play("ringing");
            // The clip speed is not changed here, unlike the half speed used in the live sequence.
            finalDoor.GetComponent<Animation>().Play("finalDoor_Open");
            _setHandler2Spun = true;
        }
    }

    void checkIf_AcientPhone_IsReady()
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

    void check_CloserPoint_ColliderEnabledOrNot()
    {
        if (!Data.acientPhone_Handler2Found)
        {
            // Before the handle is found its collider is the inverse of closerPoint1's, so at most
            // one of the two can be hit at a time.
            handler2.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
        }
    }

    void detact_Handler2FoundOrNot()
    {
        // The hit flag comes from CheckWasHit on the handle; the counter makes the flag, sound and
        // save happen once.
        if (handler2.GetComponent<CheckWasHit>().targetWasHit && handler2FoundCounter1 == 0)
        {
            handler2FoundCounter1++;
            if (handler2FoundCounter1 == 1)
            {
                Data.acientPhone_Handler2Found = true;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("cupPutDown"));
                // An empty current file name takes the no-argument Save; any other name is passed
                // through.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if(handler2FoundCounter1 > 10)
            {
                handler2FoundCounter1 = 2;
            }
        }
    }

    void action_Handler2Found()
    {
        if (Data.acientPhone_Handler2Found && handler2FoundCounter2 == 0)
        {
            handler2FoundCounter2++;
            if (handler2FoundCounter2 == 1)
            {
                handler2.GetComponent<Rigidbody>().isKinematic = false;
                handler2.GetComponent<MeshRenderer>().enabled = true;
            }
            else if(handler2FoundCounter2 > 10)
            {
                handler2FoundCounter2 = 2;
            }
        }
    }

    void detact_Handler2SpunOrNot()
    {
        // A new press plays the gear sound once and sets the counter to 1, which also blocks the
        // completion check below until release resets it to 0. So completion only registers on a
        // frame with no press: spin to percent 100, release, and on that frame the counter goes 1
        // to 0 to 1 and the solve runs.
        if (handler2.GetComponent<DragRigidbody>().pressing && handler2SpunCounter1 == 0)
        {
            handler2SpunCounter1++;
            if (handler2SpunCounter1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("gearUp"));
            }
        }
        else if (!handler2.GetComponent<DragRigidbody>().pressing)
        {
            handler2SpunCounter1 = 0;
        }

        // percent must equal exactly 100.
        if (handler2.GetComponent<RotateLikeSmooth>().percent == 100 && handler2SpunCounter1 == 0)
        {
            handler2SpunCounter1++;
            if (handler2SpunCounter1 == 1)
            {
                Data.acientPhone_Handler2Spun = true;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound2"));
                // Empties the toolbar bag before the save.
                Data.toolBarBag.Clear();
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if(handler2SpunCounter1 > 10)
            {
                handler2SpunCounter1 = 2;
            }
        }
    }

    void action_Handler2Spun()
    {
        if (Data.acientPhone_Handler2Spun && handler2SpunCounter2 == 0)
        {
            handler2SpunCounter2++;
            if (handler2SpunCounter2 == 1)
            {
                handler2.GetComponent<Collider>().enabled = false;
                closerPoint1.SetActive(false);
                // Moves the orbit camera to the solved view while the bell and ringing play.
                smoothOrbitCam.moveToCloserPoint(handler2_Solved_OtherView);
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("bellRing"));
                anim.Play("ringing");
                // If activate is false at this moment the coroutine ends at once, so the door
                // sequence does not run here.
                StartCoroutine(waitSecondForObserveCamera(3));
            }
            else if(handler2SpunCounter2 > 10)
            {
                handler2SpunCounter2 = 2;
            }
        }
    }

    IEnumerator waitSecondForObserveCamera(float second)
    {
        // activate is checked before the wait, not after it.
        if (activate)
        {
            yield return new WaitForSeconds(second);
            smoothOrbitCam.setAudioEnable(false);
            smoothOrbitCam.setActivate(false);
            observeCamera_phono.GetComponent<AudioListener>().enabled = true;
            observeCamera_phono.GetComponent<Camera>().enabled = true;
            _audio.volume = 1f;
            _audio.PlayOneShot(Sfx.getSound("bigDoorOpen"));
            // Halving the clip speed makes the opening take twice the clip length.
            finalDoor.GetComponent<Animation>()["finalDoor_Open"].speed = 0.5f;
            finalDoor.GetComponent<Animation>().Play("finalDoor_Open");
            // Returns to the orbit camera three seconds after the door starts opening.
            StartCoroutine(waitSecondToGoBackLastCameraSystem(3));
        }
    }

    IEnumerator waitSecondToGoBackLastCameraSystem(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            observeCamera_phono.GetComponent<AudioListener>().enabled = false;
            observeCamera_phono.GetComponent<Camera>().enabled = false;
            smoothOrbitCam.setAudioEnable(true);
            smoothOrbitCam.setActivate(true);
        }
    }
}
