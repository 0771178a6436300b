/*
 * Runs a two-dial lock on an object seen through an object-view orbit camera. On the first frame
 * the camera systems are ready, the left and right dials are set to 4 and 2. While the camera is
 * active, each frame plays a gear sound on each new press and compares the dials to their targets,
 * left 2 and right 4. The passed result is recomputed every frame from both dial flags and copied
 * into Data.keyBody_passed, so turning either dial off its target clears it again.
 */
using UnityEngine;

public class KeyBodyBehavior : MonoBehaviour
{
    Transform rightSide;
    Transform leftSide;

    /// <summary>
    /// Copied from the orbit camera each frame; the checks run only while it is true.
    /// </summary>
    bool activate;

    public SmoothOrbitCam_ObjView smoothOrbitCam;

    /// <summary>
    /// Latches: CameraSystemReadyCounter runs the dial setup once, and counter1 and counter2 make
    /// each press play its gear sound once.
    /// </summary>
    int CameraSystemReadyCounter;
    int counter1;
    int counter2;

    /// <summary>
    /// Rewritten every active frame from the dials, so values set in the inspector do not persist.
    /// </summary>
    public bool keyBody_leftSideSolved;
    public bool keyBody_rightSideSolved;
    public bool passed;

    [HideInInspector]
    public AudioSource _audio;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();

        foreach (Transform item in transform)
        {
            switch (item.name)
            {
                case "rightSide":

                    rightSide = item;

                    break;
                case "leftSide":

                    leftSide = item;

                    break;
            }
        }
    }

    void Start() { }

    void Update()
    {
        activate = smoothOrbitCam.isActivate();

        checkIf_KeyBody_IsReady();

        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            detact_LeftSideSolvedOrNot();

            detact_RightSideSolvedOrNot();

            detactPassed();
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    private void checkIf_KeyBody_IsReady()
    {
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;

            if (CameraSystemReadyCounter == 1)
            {
                // The start values are the reverse of the targets checked below, so the lock
                // starts unsolved.
                leftSide.GetComponent<RotateLikeLocker>().setValue(leftSide.name, 4);

                rightSide.GetComponent<RotateLikeLocker>().setValue(rightSide.name, 2);
            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }
    }

    private void detact_LeftSideSolvedOrNot()
    {
        // Plays once per press; releasing the left dial resets the latch.
        if (leftSide.GetComponent<DragRigidbody>().pressing && counter1 == 0)
        {
            counter1++;

            if (counter1 == 1)
            {
                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("gearUp3"));
            }
        }
        else if (!leftSide.GetComponent<DragRigidbody>().pressing)
        {
            counter1 = 0;
        }

        // Unlike the horse stages, solving is not latched: the flag follows the dial's current
        // value every frame.
        if (leftSide.GetComponent<RotateLikeLocker>().curValue == 2)
        {
            keyBody_leftSideSolved = true;
        }
        else
        {
            keyBody_leftSideSolved = false;
        }
    }

    private void detact_RightSideSolvedOrNot()
    {
        if (rightSide.GetComponent<DragRigidbody>().pressing && counter2 == 0)
        {
            counter2++;

            if (counter2 == 1)
            {
                _audio.volume = 0.5f;

                _audio.PlayOneShot(Sfx.getSound("gearUp3"));
            }
        }
        else if (!rightSide.GetComponent<DragRigidbody>().pressing)
        {
            counter2 = 0;
        }

        if (rightSide.GetComponent<RotateLikeLocker>().curValue == 4)
        {
            keyBody_rightSideSolved = true;
        }
        else
        {
            keyBody_rightSideSolved = false;
        }
    }

    private void detactPassed()
    {
        if (keyBody_leftSideSolved && keyBody_rightSideSolved)
        {
            // Sets the shared flag and the public field together, so both always hold the same
            // result.
            Data.keyBody_passed = passed = true;
        }
        else
        {
            Data.keyBody_passed = passed = false;
        }
    }
}
