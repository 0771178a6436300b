/*
 * Plays a fixed sequence of intro animations, one GameObject at a time, taken from the front of
 * animObjects. Once Data.CameraSystemsAreReady turns true, Update starts a coroutine that plays
 * "Door_Open" on the first entry after two seconds. Each clip's AnimationEnd event then calls
 * EndAnimation, which drops that entry and starts the next one by matching its name. Along the way
 * it switches cameras, swaps the original cargo drone for CargoDroneSelf2, and finally hands
 * control to CameraJumpBehavior.TransferToOld. If the sequence already finished in saved data,
 * Start destroys the manager at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class AnimationManager : MonoBehaviour {

    /// <summary>
    /// Shared instance that AnimationEnd calls into; it is assigned in Start.
    /// </summary>
    public static AnimationManager instance = null;

    [SerializeField]
    private List<GameObject> animObjects = new List<GameObject>();

    public SmoothOrbitCam smoothOrbitCam;

    private Transform CargoDroneSelf;
    public Transform CargoDroneSelf2;

    public Camera CameraLookDoor;
    public Camera CameraLookDrone;
    public Camera CameraJump;

    public GameObject Shooter;

    /// <summary>
    /// Latch so the door coroutine starts only on the first frame the camera systems report ready.
    /// </summary>
    private int CameraSystemReadyCounter = 0;

    /// <summary>
    /// While speedUp is true, Update raises the current clip's playback speed toward 1. Only the
    /// CameraLookDoor step turns it on, and the CargoDroneSelf step turns it off.
    /// </summary>
    private bool speedUp = false;
    private float speed = 0.0f;

    private void Awake() {

        // Looks only at direct children for the one named "CargoDroneSelf". That object is
        // destroyed later, when the CameraLookDrone step begins.
        foreach (Transform t in transform)
        {
            switch (t.name)
            {
                case "CargoDroneSelf":
                    CargoDroneSelf = t;
                    break;
            }
        }

    }

    // Use this for initialization
    void Start () {

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // On a replay the whole sequence is skipped: the old scene camera is re-enabled and this
        // object is removed.
        if (Data.ModernKidsRoomAnimationFinished)
        {
            CameraJump.GetComponent<CameraJumpBehavior>().oldSceneCam.enabled = true;
            Destroy(gameObject);
        }

    }
	
	// Update is called once per frame
	void Update () {

        checkIf_Behavior_IsReady();

        if (Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            if (speedUp)
            {
                // Speed climbs by 0.005 per frame, so from 0 it needs about 200 frames to reach
                // full speed.
                if (speed < 1.0f)
                {
                    speed += 0.005f;
                }

                animObjects[0].GetComponent<Animation>()[animObjects[0].GetComponent<AnimationEnd>().animationName].speed = speed;
            }
        }

	}

    public void ForCargoDroneOnly() {

        Shooter.GetComponent<MultiShooter>().switchOn = true;

    }

    public void EndAnimation() {

        // Needs at least one entry, because animObjects[0] throws on an empty list. The name of
        // the finished entry decides which camera is turned off before the entry is removed.
        if (animObjects[0].name.Equals("CargoDroneSelf"))
        {
            CameraLookDoor.enabled = false;

            gameObject.GetComponent<AudioSource>().PlayOneShot(Sfx.getSound("whoosh_short"));
        }

        if (animObjects[0].name.Equals("CameraLookDrone"))
        {
            CameraLookDrone.enabled = false;
        }

        animObjects.RemoveAt(0);
        StartNextAnimation();

    }

    private void StartNextAnimation() {

        if (animObjects.Count > 0)
        {

            if (animObjects[0].name.Equals("CameraLookDoor"))
            {
                speedUp = true;
                animObjects[0].GetComponent<Animation>().Play(animObjects[0].GetComponent<AnimationEnd>().animationName);
            }

            if (animObjects[0].name.Equals("CargoDroneSelf"))
            {
                speedUp = false;
                animObjects[0].GetComponent<Animation>().Play(animObjects[0].GetComponent<AnimationEnd>().animationName);
            }

            if (animObjects[0].name.Equals("CameraLookDrone"))
            {
                animObjects[0].GetComponent<Animation>().Play(animObjects[0].GetComponent<AnimationEnd>().animationName);

                Data.screenFadeInWhite.gameObject.SetActive(true);

                CameraLookDrone.enabled = true;
                CargoDroneSelf2.gameObject.SetActive(true);

                Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);

                // The original drone is removed in the same step that shows CargoDroneSelf2,
                // hidden by the white fade.
                Destroy(CargoDroneSelf.gameObject);
            }

            if (animObjects[0].name.Equals("CameraJump"))
            {
                animObjects[0].GetComponent<Camera>().enabled = true;

                CargoDroneSelf2.gameObject.SetActive(false);

                animObjects[0].GetComponent<CameraJumpBehavior>().TransferToOld();
            }

        }

    }

    private void checkIf_Behavior_IsReady() {

        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;

            if (CameraSystemReadyCounter == 1)
            {
                StartCoroutine(waitSecondToStartAnimation(2.0f));
            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }

    }

    IEnumerator waitSecondToStartAnimation(float second) {

        yield return new WaitForSeconds(second);

        animObjects[0].GetComponent<Animation>().Play("Door_Open");

    }

}
