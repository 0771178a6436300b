/*
 * Runs the pocket watch puzzle in three stages: taking the treasure, fitting the center gear once
 * the star box has given it up, and turning four pipes until each RotateLikeLocker reads 1, which
 * needs the gear in place first. Awake caches the parts by name, and Start replays progress
 * already stored in Data through the set methods. Update runs the stages only while this object's
 * orbit camera is active and camera systems are ready. Each stage pairs a detect method, which
 * sets the Data flag, plays a sound and saves, with an action method that shows the result on a
 * later frame. Solving the pipes starts a chain of coroutines that closes the cover, shows the
 * star box camera for a moment and hands control back.
 */
using UnityEngine;
using System.Collections;

public class PocketWatchBehavior : MonoBehaviour
{
    Animation anim;

    /// <summary>
    /// Copy of smoothOrbitCam.isActivate(), refreshed at the top of each Update. Each coroutine
    /// reads it once, before it waits.
    /// </summary>
    bool activate;

    Transform topCover;

    /// <summary>
    /// Found inside topCover, not directly under this object. Its renderer stays hidden until the
    /// gear center is found.
    /// </summary>
    Transform gear_Center;

    Transform separateCollider;

    /// <summary>
    /// The pipes start with their colliders off. check_CloserPoint_ColliderEnabledOrNot turns them
    /// on only while closerPoint2's own collider is off.
    /// </summary>
    Transform pPipe1;
    Transform pPipe2;
    Transform pPipe3;
    Transform pPipe4;

    Transform treasure;

    public Transform phono;

    public SmoothOrbitCam smoothOrbitCam;

    public GameObject closerPoint1, closerPoint2, closerPoint3, gearTopOpen_OtherView;

    [HideInInspector] public AudioSource _audio;

    public Camera observeCamera_starBox;

    /// <summary>
    /// One-shot latches. Each counter is only incremented while it is 0, so the block it guards
    /// runs once. Of all these counters, only rollerCounter1 is ever set back to 0 in this class.
    /// </summary>
    int treasureCounter1, treasureCounter2, CameraSystemReadyCounter;

    int gearCounter1, gearCounter2, rollerCounter1, rollerCounter2;

    /// <summary>
    /// Set only by the set methods in Start, when loaded progress already shows a stage as done.
    /// Update then skips the matching action method, with its camera moves and coroutines.
    /// </summary>
    bool _setTreasureTaken, _setGearCenterFound, _setRollersSolved;

    /// <summary>
    /// Alternating latches. clickedNull fires when the clicked closer point becomes null and
    /// re-arms clickedNotNull. Choosing CloserPoint2 fires clickedNotNull and re-arms clickedNull.
    /// </summary>
    int clickedNull, clickedNotNull;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();

        anim = GetComponent<Animation>();

        // Only direct children are matched, except gear_Center, which is looked for one level down
        // inside topCover. Children with other names are ignored, and a part that is not found
        // leaves its field null.
        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "treasure":
                    treasure = child;
                    break;

                case "topCover":
                    topCover = child;

                    foreach (Transform ttChild in topCover)
                    {
                        if (ttChild.name.Equals("gear_Center"))
                        {
                            gear_Center = ttChild;

                            gear_Center.GetComponent<MeshRenderer>().enabled = false;
                        }
                    }

                    break;

                case "separateCollider":
                    separateCollider = child;
                    break;

                case "pPipe1":
                    pPipe1 = child;

                    pPipe1.GetComponent<Collider>().enabled = false;

                    break;

                case "pPipe2":
                    pPipe2 = child;

                    pPipe2.GetComponent<Collider>().enabled = false;

                    break;

                case "pPipe3":
                    pPipe3 = child;

                    pPipe3.GetComponent<Collider>().enabled = false;

                    break;

                case "pPipe4":
                    pPipe4 = child;

                    pPipe4.GetComponent<Collider>().enabled = false;

                    break;
            }
        }
    }

	void Start()
    {
        // Registers the treasure in Data.removeableObjects, keyed by its own name.
        Data.removeableObjects.Add(treasure.transform.name, treasure);

        // Replays saved progress without sounds, saves or camera moves. Each set method does
        // nothing when its flag is false.
        setTreasureTaken(Data.pocketWatch_treasureHasBeenTaken);

        setGearCenterFound(Data.pocketWatch_gearCenterFound);

        setRollersSolved(Data.pocketWatch_rollerSolved);
    }

	void Update()
    {
        activate = smoothOrbitCam.isActivate();

        // This runs even while the camera is inactive, so the pipes get their starting values as
        // soon as camera systems become ready.
        checkIf_PocketWatch_IsReady();

        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            check_CloserPoint_ColliderEnabledOrNot();

            // The treasure stage has no prerequisite. Once detect sets the flag, the else branch
            // runs the action on the next frame. A stage loaded as done has _setTreasureTaken true
            // and skips it.
            if (!Data.pocketWatch_treasureHasBeenTaken)
            {
                detact_TreasureHasBeenTakenOrNot();
            }
            else
            {
                if (!_setTreasureTaken)
                {
                    action_TreasureHasBeenTaken();
                }
            }

            // The gear stage waits until the star box reports its gear center as taken.
            if (!Data.pocketWatch_gearCenterFound)
            {
                if (Data.starBox_gearCenterHasBeenTaken)
                {
                    detact_GearCenterHasBeenFoundOrNot();
                }
            }
            else
            {
                if (Data.pocketWatch_gearCenterFound && Data.starBox_gearCenterHasBeenTaken)
                {
                    if (!_setGearCenterFound)
                    {
                        action_GearCenterFound();
                    }
                }
            }

            // The pipe stage waits for the gear center.
            if (!Data.pocketWatch_rollerSolved)
            {
                if (Data.pocketWatch_gearCenterFound)
                {
                    detact_RollersSolvedOrNot();
                }
            }
            else
            {
                if (Data.pocketWatch_rollerSolved && Data.pocketWatch_gearCenterFound)
                {
                    if (!_setRollersSolved)
                    {
                        action_RollersSolved();
                    }
                }
            }

            // When the camera leaves every closer point, any pipe still being dragged is released
            // once so it drops. The latch re-arms only after CloserPoint2 is chosen again.
            if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0)
            {
                clickedNull++;

                if (clickedNull == 1)
                {
                    //small rollers drop.
                    pPipe1.GetComponent<DragRigidbody>().stopDragging();
                    pPipe2.GetComponent<DragRigidbody>().stopDragging();
                    pPipe3.GetComponent<DragRigidbody>().stopDragging();
                    pPipe4.GetComponent<DragRigidbody>().stopDragging();

                    clickedNotNull = 0;
                }
                else if (clickedNull > 10)
                {
                    clickedNull = 2;
                }
            }
            else if (smoothOrbitCam.clickedTargetCloserPoint != null &&
                     smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2") &&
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
    /// Loaded-state form of action_TreasureHasBeenTaken. It hides the treasure and closerPoint3 at
    /// once and sets _setTreasureTaken, so Update never repeats the work.
    /// </summary>
    void setTreasureTaken(bool treasureTaken)
    {
        if (treasureTaken)
        {
            treasure.GetComponent<Collider>().enabled = false;

            treasure.GetComponent<MeshRenderer>().enabled = false;

            closerPoint3.SetActive(false);

            _setTreasureTaken = true;
        }
    }

    /// <summary>
    /// Puts the watch straight into the gear-fitted state. The gear shows but can't be clicked, the
    /// separating collider is off, and closerPoint1 is hidden. topCover is snapped to a z angle of
    /// 204 degrees, where action_GearCenterFound plays upperCover_Open instead.
    /// </summary>
    void setGearCenterFound(bool gearFound)
    {
        if (gearFound)
        {
            gear_Center.GetComponent<Collider>().enabled = false;

            gear_Center.GetComponent<MeshRenderer>().enabled = true;

            separateCollider.GetComponent<Collider>().enabled = false;

            closerPoint1.SetActive(false);
            topCover.localEulerAngles = new Vector3(0, 0, 204f);

            _setGearCenterFound = true;
        }
    }

    /// <summary>
    /// Start calls this after setGearCenterFound. For a fully solved save, closerPoint1 comes back
    /// on and upperCover_Close plays from the snapped pose. The pipes are locked and the separating
    /// collider is restored.
    /// </summary>
    void setRollersSolved(bool rollersSolved)
    {
        if (rollersSolved)
        {
            pPipe4.GetComponent<Collider>().enabled =
            pPipe3.GetComponent<Collider>().enabled =
            pPipe2.GetComponent<Collider>().enabled =
            pPipe1.GetComponent<Collider>().enabled = false;

            separateCollider.GetComponent<Collider>().enabled = true;

            closerPoint1.SetActive(true);
            anim.Play("upperCover_Close");

            _setRollersSolved = true;
        }
    }

    /// <summary>
    /// Fires once, when camera systems first become ready, and seeds each pipe's RotateLikeLocker
    /// with its name and a starting value. detact_RollersSolvedOrNot accepts the puzzle only when
    /// all four read 1.
    /// </summary>
    void checkIf_PocketWatch_IsReady()
    {
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;

            if (CameraSystemReadyCounter == 1)
            {
                pPipe1.GetComponent<RotateLikeLocker>().setValue(pPipe1.name, 5);

                pPipe2.GetComponent<RotateLikeLocker>().setValue(pPipe2.name, 10);

                pPipe3.GetComponent<RotateLikeLocker>().setValue(pPipe3.name, 14);

                pPipe4.GetComponent<RotateLikeLocker>().setValue(pPipe4.name, 7);
            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }
    }

    /// <summary>
    /// Inner parts are clickable only while the matching closer point's own collider is off:
    /// gear_Center mirrors closerPoint1 and the pipes mirror closerPoint2. Each half stops once its
    /// stage is solved, so it no longer overwrites the collider states that the solved stage sets.
    /// </summary>
    void check_CloserPoint_ColliderEnabledOrNot()
    {
        if (closerPoint1 != null && !Data.pocketWatch_gearCenterFound)
        {
            gear_Center.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
        }

        if (closerPoint2 != null && !Data.pocketWatch_rollerSolved)
        {
            pPipe4.GetComponent<Collider>().enabled =
            pPipe3.GetComponent<Collider>().enabled =
            pPipe2.GetComponent<Collider>().enabled =
            pPipe1.GetComponent<Collider>().enabled = !closerPoint2.GetComponent<Collider>().enabled;
        }
    }

    #region " From this part, Treasure. "

    /// <summary>
    /// The first frame the treasure's GrabIt_Rigidbody flag reads true, this marks the stage done
    /// in Data, plays the grab sound and saves. It uses the default save when Data.curFileName is
    /// empty and the named file otherwise.
    /// </summary>
    void detact_TreasureHasBeenTakenOrNot()
    {
        if (treasure.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && treasureCounter1 == 0)
        {
            treasureCounter1++;

            if (treasureCounter1 == 1)
            {
                Data.pocketWatch_treasureHasBeenTaken = true;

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
            else if (treasureCounter1 > 10)
            {
                treasureCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Runs once, for a treasure taken during play: hides it and deactivates closerPoint3.
    /// </summary>
    void action_TreasureHasBeenTaken()
    {
        if (Data.pocketWatch_treasureHasBeenTaken && treasureCounter2 == 0)
        {
            treasureCounter2++;

            if (treasureCounter2 == 1)
            {
                treasure.GetComponent<Collider>().enabled = false;

                treasure.GetComponent<MeshRenderer>().enabled = false;

                closerPoint3.SetActive(false);
            }
            else if (treasureCounter2 > 10)
            {
                treasureCounter2 = 2;
            }
        }
    }

    #endregion

    #region " From this part, GearCenter. "

    /// <summary>
    /// The gear counts as found the first frame its CheckWasHit reports a hit. The method then
    /// plays the metal sound and saves in the same way as the treasure stage.
    /// </summary>
    void detact_GearCenterHasBeenFoundOrNot()
    {
        if (gear_Center.GetComponent<CheckWasHit>().targetWasHit && gearCounter1 == 0)
        {
            gearCounter1++;

            if (gearCounter1 == 1)
            {
                Data.pocketWatch_gearCenterFound = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("putMetal2"));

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
            else if (gearCounter1 > 10)
            {
                gearCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Runs once, after the gear is found during play. It locks and shows the gear, drops the
    /// separating collider and hides the camera's first closer point. It then moves the camera to
    /// gearTopOpen_OtherView and opens the cover two seconds later.
    /// </summary>
    void action_GearCenterFound()
    {
        if (Data.pocketWatch_gearCenterFound && gearCounter2 == 0)
        {
            gearCounter2++;

            if (gearCounter2 == 1)
            {
                gear_Center.GetComponent<Collider>().enabled = false;
                gear_Center.GetComponent<MeshRenderer>().enabled = true;

                separateCollider.GetComponent<Collider>().enabled = false;

                smoothOrbitCam.targetCloserPoint1.gameObject.SetActive(false);

                smoothOrbitCam.moveToCloserPoint(gearTopOpen_OtherView);

                StartCoroutine(waitSecondToOpenUpper(2f));
            }
            else if (gearCounter2 > 10)
            {
                gearCounter2 = 2;
            }
        }
    }

    #endregion

    #region " From this part, rollerSolved. "

    /// <summary>
    /// rollerCounter1 does two jobs. While any pipe is pressed, it latches to 1 after a single
    /// chain sound, and it returns to 0 once all pipes are released. The solve check needs it at 0,
    /// so a solution is only accepted while no pipe is held. Example: three pipes read 1 and the
    /// player drags the fourth to 1. The counter stays at 1 during the drag, drops to 0 on the
    /// frame of release, and in that same call the check passes and the stage is saved.
    /// </summary>
    void detact_RollersSolvedOrNot()
    {
        if (pPipe1.GetComponent<DragRigidbody>().pressing ||
           pPipe2.GetComponent<DragRigidbody>().pressing ||
           pPipe3.GetComponent<DragRigidbody>().pressing ||
           pPipe4.GetComponent<DragRigidbody>().pressing)
        {
            if (rollerCounter1 == 0)
            {
                rollerCounter1++;

                if (rollerCounter1 == 1)
                {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("metalChain"));
                }
            }
        }

        if (!pPipe1.GetComponent<DragRigidbody>().pressing &&
            !pPipe2.GetComponent<DragRigidbody>().pressing &&
            !pPipe3.GetComponent<DragRigidbody>().pressing &&
            !pPipe4.GetComponent<DragRigidbody>().pressing)
        {
            rollerCounter1 = 0;
        }

        if (pPipe1.GetComponent<RotateLikeLocker>().curValue == 1 &&
            pPipe2.GetComponent<RotateLikeLocker>().curValue == 1 &&
            pPipe3.GetComponent<RotateLikeLocker>().curValue == 1 &&
            pPipe4.GetComponent<RotateLikeLocker>().curValue == 1 && 
            rollerCounter1 == 0)
        {
            rollerCounter1++;

            if (rollerCounter1 == 1)
            {
                Data.pocketWatch_rollerSolved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound2"));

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
            else if (rollerCounter1 > 10)
            {
                rollerCounter1 = 2;
            }
        }
    }
    
    /// <summary>
    /// Runs once, after the pipes are solved during play. It locks the pipes and switches the
    /// MovementScript camera paths if that script is active. It then reveals the phono, returns the
    /// camera to its first layer and closes the cover two seconds later.
    /// </summary>
    void action_RollersSolved()
    {
        if (Data.pocketWatch_rollerSolved && rollerCounter2 == 0)
        {
            rollerCounter2++;

            if (rollerCounter2 == 1)
            {
                pPipe4.GetComponent<Collider>().enabled =
                pPipe3.GetComponent<Collider>().enabled =
                pPipe2.GetComponent<Collider>().enabled =
                pPipe1.GetComponent<Collider>().enabled = false;

                MovementScript curMS = FindObjectOfType<MovementScript>();

                if (curMS.activate)
                {
                    curMS.change2CameraPaths();
                }

                // Turns on front_door and enables the mesh of every phono child except the gates,
                // speaker, handler, front_door and separating colliders. Every child not in that
                // list needs a MeshRenderer.
                foreach (Transform child in phono)
                {
                    if (child.name.Equals("front_door"))
                    {
                        child.gameObject.SetActive(true);
                    }

                    if (!child.name.Equals("gate") &&
                        !child.name.Equals("gate_In") &&
                        !child.name.Equals("gate_Out") &&
                        !child.name.Equals("separateCollider") &&
                        !child.name.Equals("separateColliderSpeaker") &&
                        !child.name.Equals("separateCollider_SideDoor") &&
                        !child.name.Equals("front_door") &&
                        !child.name.Equals("speaker") &&
                        !child.name.Equals("handler"))
                    {
                        child.GetComponent<MeshRenderer>().enabled = true;
                    }
                }

                separateCollider.GetComponent<Collider>().enabled = true;

                smoothOrbitCam.targetCloserPoint1.gameObject.SetActive(true);

                smoothOrbitCam.backToFirstLayer();

                StartCoroutine(waitSecondToCloseUpper(2f));
            }
            else if (rollerCounter2 > 10)
            {
                rollerCounter2 = 2;
            }
        }
    }

    #endregion

    /// <summary>
    /// activate is read once, before the wait. The cover therefore still opens if the camera is
    /// switched away during the two seconds, and nothing happens if the camera was already inactive
    /// at the start.
    /// </summary>
    IEnumerator waitSecondToOpenUpper(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("pocketOpen"));
            anim.Play("upperCover_Open");
        }
    }

    /// <summary>
    /// Closes the cover and chains to the star box view two seconds later.
    /// </summary>
    IEnumerator waitSecondToCloseUpper(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("pocketClose"));
            anim.Play("upperCover_Close");
            StartCoroutine(waitSecondForObserveCamera(2f));
        }
    }

    /// <summary>
    /// Hands sound and view over to the star box's observe camera and tells StarBoxBehavior that
    /// the watch is solved. The return to this camera is scheduled three seconds later.
    /// </summary>
    IEnumerator waitSecondForObserveCamera(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            smoothOrbitCam.setAudioEnable(false);
            smoothOrbitCam.setActivate(false);

            observeCamera_starBox.GetComponent<AudioListener>().enabled = true;
            observeCamera_starBox.GetComponent<Camera>().enabled = true;

            StarBoxBehavior curSB = FindObjectOfType<StarBoxBehavior>();

            curSB.action_pocketWatchSolved();

            StartCoroutine(waitSecondToGoBackLastCameraSystem(3f));
        }
    }

    /// <summary>
    /// Started in the same frame as the hand-off, before Update refreshes activate, so its check
    /// still sees the earlier value. After the wait, it turns the observe camera off and restores
    /// this orbit camera's audio and control.
    /// </summary>
    IEnumerator waitSecondToGoBackLastCameraSystem(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            observeCamera_starBox.GetComponent<AudioListener>().enabled = false;
            observeCamera_starBox.GetComponent<Camera>().enabled = false;

            smoothOrbitCam.setAudioEnable(true);
            smoothOrbitCam.setActivate(true);
        }
    }
}
