/*
 * Runs a step-by-step tutorial overlay that shows one hint at a time and advances when the player
 * does what the hint asks. Update checks the trigger for the current step, raises step, and starts
 * a coroutine that hides the panel and later shows the hint for the new step. The shared counter
 * lets each trigger fire only once. waitSecondToAppear sets counter back to 0 when the new hint
 * shows, so no step can advance before its hint is on screen. When
 * Data.ModernKidsRoomAnimationFinished is set, the panel and its texts are destroyed instead.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class TutorBGBehavior : MonoBehaviour
{
    public SmoothOrbitCam smoothOrbitCam;

    public bool activate;

    public GameObject colliderForPoundingMachine;
    public GameObject colliderForTable;

    public GameObject t_Title;
    public GameObject t_Bar;
    public GameObject t_Content;
    GameObject t_Background;

    NewSwiperRotation5 swiperCam;
    PoundMachineBehavior poundingMachineScript;

    /// <summary>
    /// step runs from 0 to 14; 14 has no hint, so the panel stays hidden after the last action.
    /// </summary>
    public int step = 0;
    public int counter;

    void Start()
    {
        // Destroy takes effect after this frame, so the lines below still run once.
        if (Data.ModernKidsRoomAnimationFinished)
        {
            Destroy(t_Title);
            Destroy(t_Bar);
            Destroy(t_Content);
            Destroy(this.gameObject);
        }

        t_Background = this.gameObject;
        swiperCam = FindObjectOfType<NewSwiperRotation5>();
        t_Content.GetComponent<Text>().text = "Swipe the screen to look around";

        poundingMachineScript = FindObjectOfType<PoundMachineBehavior>();
    }

    void Update()
    {
        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            // Any swipe or touch completes steps 0 and 2.
            if (swiperCam.activate && (swiperCam.mouseBegin || swiperCam.touching))
            {
                if (step == 0)
                {
                    counter++;
                    if (counter == 1)
                    {
                        ++step;
                        StartCoroutine(waitSecondToDisappear(1.5f, 2f));
                    }
                    else if (counter > 10)
                    {
                        counter = 2;
                    }
                }

                // At step 2 counter stays above 1 until the pinch hint is shown and resets it, so
                // a swipe during the delay does not skip ahead.
                if (step == 2)
                {
                    counter++;
                    if (counter == 1)
                    {
                        ++step;
                        StartCoroutine(waitSecondToAppear(0.5f));
                    }
                    else if (counter > 10)
                    {
                        counter = 2;
                    }
                }
            }

            // Tapping the table at step 1 sets step 2 and hides the panel after 1 s; 2 s later the
            // step 2 hint shows and the table collider is swapped for the machine one.
            if (swiperCam.activate && swiperCam.clickedCollider.Equals("table") && step == 1)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToDisappear(1f, 2f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            // Also needs the machine collider active, which the step 2 hint turns on.
            if (swiperCam.activate && swiperCam.clickedCollider.Equals("poundingMachine") && colliderForPoundingMachine.activeInHierarchy && step == 3)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToDisappear(0.5f, 2f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            if (smoothOrbitCam.activate && smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint1") && step == 4)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToDisappear(0.5f, 2f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            // Puzzle results come from Data flags, and their hint appears after 3 s without hiding
            // the panel first.
            if (smoothOrbitCam.activate && Data.poundingMachine_TopDiscSolved && step == 5)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToAppear(3f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            if (smoothOrbitCam.activate && smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2") && step == 6)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToDisappear(0.5f, 2f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            if (smoothOrbitCam.activate && Data.poundingMachine_RollersSolved && step == 7)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToAppear(3f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            if (smoothOrbitCam.activate && smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3") && step == 8)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToDisappear(0.2f, 1f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            // Resetting counter at once keeps the next block able to fire this same frame; each
            // pass of this block queues a hide of the key hint.
            if (smoothOrbitCam.activate && Data.poundingMachine_KeyB1Taken && step == 9)
            {
                counter++;
                if (counter == 1)
                {
                    counter = 0;
                    StartCoroutine(waitSecondToDisappearOnly(0.5f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            // Advances only once no closer point is selected, then shows the key hole hint.
            if (smoothOrbitCam.activate && (Data.poundingMachine_KeyB1Taken && smoothOrbitCam.clickedTargetCloserPoint == null && step == 9))
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToAppear(0.5f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            if (smoothOrbitCam.activate && smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint4") && step == 10)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToDisappear(0.5f, 1f));
                }
                else if(counter > 10)
                {
                    counter = 2;
                }
            }

            if (smoothOrbitCam.activate && Data.poundingMachine_KeyB1Found && step == 11)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToDisappear(0.1f, 1f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            // Unlike the other steps, this one needs the orbit camera inactive and the pounding
            // machine reporting camHasBack.
            if (!smoothOrbitCam.activate && poundingMachineScript.camHasBack && Data.poundingMachine_KeyB1Solved && step == 12)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToAppear(0.2f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }

            // Last step: tapping DoorFinal_Out sets step 14 and hides the panel for good.
            if (swiperCam.activate && swiperCam.clickedCollider.Equals("DoorFinal_Out") && step == 13)
            {
                counter++;
                if (counter == 1)
                {
                    ++step;
                    StartCoroutine(waitSecondToDisappearOnly(0.2f));
                }
                else if (counter > 10)
                {
                    counter = 2;
                }
            }
        }
    }

    /// <summary>
    /// The chained assignment gives the title, bar and content texts and the background image the
    /// same enabled state.
    /// </summary>
    void SetImageEnable(bool TorF)
    {
        Image imageMain = t_Background.GetComponent<Image>();
        t_Content.GetComponent<Text>().enabled = t_Bar.GetComponent<Text>().enabled = t_Title.GetComponent<Text>().enabled = imageMain.enabled = TorF;
    }

    void SetImageEnable(bool TorF, string content)
    {
        // Changes the content text, then toggles the panel like the overload above.
        t_Content.GetComponent<Text>().text = content;

        Image imageMain = t_Background.GetComponent<Image>();
        t_Content.GetComponent<Text>().enabled = t_Bar.GetComponent<Text>().enabled = t_Title.GetComponent<Text>().enabled = imageMain.enabled = TorF;
    }
    
    /// <summary>
    /// Hides the panel, then shows the current step's hint second2 later. If activate is false when
    /// it starts, nothing happens and counter is never reset, so the tutorial stops advancing.
    /// </summary>
    IEnumerator waitSecondToDisappear(float second, float second2)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            SetImageEnable(false);
            StartCoroutine(waitSecondToAppear(second2));
        }
    }

    IEnumerator waitSecondToAppear(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            // step is read when the wait ends, not when the coroutine started.
            switch (step)
            {
                case 1:
                    SetImageEnable(true, "Double Tap on the table to get closer");
                    counter = 0;
                    colliderForTable.SetActive(true);
                    break;
                case 2:
                    SetImageEnable(true, "Seems nothing found... Pinch to zoom out");
                    // Swaps colliders so the table can no longer be tapped and the machine can.
                    colliderForTable.SetActive(false);
                    colliderForPoundingMachine.SetActive(true);
                    counter = 0;
                    // Hints whose next action needs no tap hide themselves after 6 s; the step
                    // still waits for its own trigger.
                    StartCoroutine(waitSecondToDisappearOnly(6f));
                    break;
                case 3:
                    SetImageEnable(true, "Double tap on the strange machine to get closer");
                    counter = 0;
                    break;
                case 4:
                    SetImageEnable(true, "Double tap on the top of the machine");
                    counter = 0;
                    break;
                case 5:
                    SetImageEnable(true, "Spin these discs to match cube");
                    counter = 0;
                    StartCoroutine(waitSecondToDisappearOnly(6f));
                    break;
                case 6:
                    SetImageEnable(true, "Good Job! Now double tap on the locker to get closer");
                    counter = 0;
                    break;
                case 7:
                    SetImageEnable(true, "Answer is on the machine. Pinch to zoom out");
                    counter = 0;
                    StartCoroutine(waitSecondToDisappearOnly(6f));
                    break;
                case 8:
                    SetImageEnable(true, "Great Job! Now double tap on the key to get closer");
                    counter = 0;
                    break;
                case 9:
                    SetImageEnable(true, "Touch the key to obtain the property");
                    counter = 0;
                    break;
                case 10:
                    SetImageEnable(true, "Double tap the key hole to get closer");
                    counter = 0;
                    break;
                case 11:
                    SetImageEnable(true, "Drag the key and put it in the hole");
                    counter = 0;
                    break;
                case 12:
                    SetImageEnable(true, "Spin the key to unlock the door");
                    counter = 0;
                    StartCoroutine(waitSecondToDisappearOnly(6f));
                    break;
                case 13:
                    SetImageEnable(true, "Terrific! Now turn around and double tap the aisle to escape!");
                    counter = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Shows a given message after a delay and hides it second2 later, without changing step or
    /// counter.
    /// </summary>
    IEnumerator waitSecondToAppearOnly(float second, string message, float second2)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            SetImageEnable(true, message);
            StartCoroutine(waitSecondToDisappearOnly(second2));
        }
    }

    /// <summary>
    /// Hides the panel without a new hint, so counter and step are left as they are.
    /// </summary>
    IEnumerator waitSecondToDisappearOnly(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            SetImageEnable(false);
        }
    }
}
