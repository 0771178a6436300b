/*
 * Runs a timed path puzzle across twelve numbered platforms. Every 0.8-second phase it alternates
 * between the two platforms reachable from the current one, lighting one, showing its stair or
 * bridge and enabling only its trigger collider, so a touch during a phase moves the player there.
 * Awake collects the scene children into 1-based arrays with slot 0 left empty, Start builds the
 * nextA/nextB route table and the matching stair and bridge tables, and Update drives everything
 * while the orbit camera is active. A touch plays the departing ball's roll clip;
 * checkAnyBallAnimating then swaps the visible ball, and a coroutine turns blinking back on
 * through switchOn. Reaching platforms 2 to 12 in rising order, detours allowed, lights each
 * portal fire once, and after fire 12 the room is marked solved in Data; outOfTheRoom starts an
 * exit that ends by deactivating this object and handing the camera to the ChurchOrganBehavior.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;
using UnityEngine.SceneManagement;

public class MazRoomBehavior : MonoBehaviour
{
    /// <summary>
    /// Copied from smoothOrbitCam.isActivate() at the top of every Update. Both coroutines read it
    /// once, before their wait, so a coroutine started while it is false does nothing at all.
    /// </summary>
    private bool activate;
    private Animation anim_upperBox;

    /// <summary>
    /// Camera whose activation gates all of Update's puzzle logic; this class moves it between
    /// near_OtherView and leave_OtherView and switches it off at the hand-off.
    /// </summary>
    public SmoothOrbitCam smoothOrbitCam;
    /// <summary>
    /// View target for the exit move; its SmoothOrbitViewchanger.isEnd flag is what tells Update
    /// that the exit camera move has finished.
    /// </summary>
    public GameObject leave_OtherView;
    /// <summary>
    /// Parent of the objects named ball1 to ball12; Awake hides all of them except ball1 and
    /// records each one's starting local position.
    /// </summary>
    public GameObject BallsFromOut;
    /// <summary>
    /// Exit stage counter. Update sets it to 0 once the exit camera move has ended, and the next
    /// frame outside a transition raises it to 1 and runs the hand-off. Its starting value of 2
    /// keeps the hand-off idle until then.
    /// </summary>
    [HideInInspector]
    public int hasLeftCount = 2;
    /// <summary>
    /// Set to 0 by outOfTheRoom to request an exit; the next active frame outside a transition
    /// raises it to 1 and starts the camera move to leave_OtherView. The starting value of 2 means
    /// no exit is pending.
    /// </summary>
    [HideInInspector]
    public int enableCount = 2;
    /// <summary>
    /// True from the start of the exit camera move until the hand-off; only while it is set does
    /// Update watch leave_OtherView for the end of the move.
    /// </summary>
    private bool leaving;

    /// <summary>
    /// Trigger collider per platform, also stored at the same index in Colliders. The touch checks
    /// read these fields while blinking reads the array, so both refer to the same objects.
    /// </summary>
    private Transform Collider1;
    private Transform Collider2;
    private Transform Collider3;
    private Transform Collider4;
    private Transform Collider5;
    private Transform Collider6;
    private Transform Collider7;
    private Transform Collider8;
    private Transform Collider9;
    private Transform Collider10;
    private Transform Collider11;
    private Transform Collider12;

    private Transform ball;
    /// <summary>
    /// Ball per platform; only the ball on the current platform is rendered. These fields are
    /// filled in Awake, and all later code reaches the balls through Balls.
    /// </summary>
    private Transform ball1;
    private Transform ball2;
    private Transform ball3;
    private Transform ball4;
    private Transform ball5;
    private Transform ball6;
    private Transform ball7;
    private Transform ball8;
    private Transform ball9;
    private Transform ball10;
    private Transform ball11;
    private Transform ball12;

    /// <summary>
    /// Platform lights; intensity 3 marks a highlighted platform and intensity 1 an idle one, both
    /// with a white color.
    /// </summary>
    private Transform Light1;
    private Transform Light2;
    private Transform Light3;
    private Transform Light4;
    private Transform Light5;
    private Transform Light6;
    private Transform Light7;
    private Transform Light8;
    private Transform Light9;
    private Transform Light10;
    private Transform Light11;
    private Transform Light12;

    /// <summary>
    /// Path pieces between platforms, cached in Awake and placed into StairsBridges1 and
    /// StairsBridges2 in Start. Several rows reuse one piece, e.g. stair02 is route B of platform 2
    /// and route A of platform 3.
    /// </summary>
    private Transform stair01;
    private Transform stair02;
    private Transform stair03;
    private Transform stair04;
    private Transform stair05;
    private Transform stair06;
    private Transform stair07;
    private Transform stair08;
    private Transform stair09;

    /// <summary>
    /// Bridge pieces, shared the same way: bridge01 is route B of both platform 1 and platform 4,
    /// and bridge07 is route A of both 7 and 8.
    /// </summary>
    private Transform bridge01;
    private Transform bridge02;
    private Transform bridge03;
    private Transform bridge04;
    private Transform bridge05;
    private Transform bridge06;
    private Transform bridge07;
    private Transform bridge08;
    private Transform bridge09;

    /// <summary>
    /// Ball of the platform being left, whose roll clip is playing. Update passes it to
    /// checkAnyBallAnimating every frame, which only touches it while checking is true, so it may
    /// be null before the first move.
    /// </summary>
    private Transform runningBall;
    /// <summary>
    /// Platform number the running ball heads to. Together with the ball's name it forms the clip
    /// name, e.g. ball3 moving to platform 4 plays "ball3_4".
    /// </summary>
    private int dest;

    /// <summary>
    /// Active frames counted since the camera first activated this room; the entry setup runs on
    /// the frame it reads 1.
    /// </summary>
    [HideInInspector]
    public int activateCount;
    /// <summary>
    /// Guards the one-time hide in checkIf_Behavior_IsReady; once it is 1, that method leaves the
    /// object alone on every later frame.
    /// </summary>
    private int CameraSystemReadyCounter;

    /// <summary>
    /// Makes the switch from mazRoomPassed to the shared solved flag, and the congratulations
    /// sound, happen once.
    /// </summary>
    private int MazRoomSolvedCounter1;
    private int MazRoomSolvedCounter2;
    /// <summary>
    /// True only when Data already reported the room solved at Start; it keeps Update from calling
    /// action_MazRoomSolved in that case.
    /// </summary>
    private bool _setMazRoomSolved;

    /// <summary>
    /// View target the camera moves to on entry and again when outOfTheRoom is called.
    /// </summary>
    public GameObject near_OtherView;

    /// <summary>
    /// start and start1 are the two blink phases. They begin in phase A (start true, start1 false),
    /// and changeTimerAndTimer1 only ever swaps them, so exactly one is true at a time. Phase A
    /// offers route A of the current platform and phase B offers route B.
    /// </summary>
    private bool start = true;
    private bool start1;
    /// <summary>
    /// While true, detact_MazRoomSolvedOrNot advances the blink timers and clears resetAll. A touch
    /// sets it false, and the coroutines set it true after the entry delay or after a ball has
    /// finished rolling; it stays false after the final move or after leaving.
    /// </summary>
    private bool switchOn = true;
    /// <summary>
    /// Stops blinking while true. It is set on entry and on every touch, and cleared on the next
    /// frame where switchOn is true.
    /// </summary>
    private bool resetAll;
    /// <summary>
    /// True from the start of a roll until checkAnyBallAnimating sees the ball's clip stop.
    /// Clearing it makes that completion run once per move.
    /// </summary>
    private bool checking;
    /// <summary>
    /// Route the last move used out of the previous platform: true for its route A piece in
    /// StairsBridges1, false for its route B piece in StairsBridges2.
    /// </summary>
    private bool up;

    /// <summary>
    /// Seconds each blink phase lasts. At 0.8, a full A-then-B cycle takes about 1.6 seconds,
    /// counted only while switchOn is true.
    /// </summary>
    public float timeLimit = 0.8f;
    /// <summary>
    /// Counts the frames on which the exit view reports isEnd; the hand-off is armed on the second
    /// such frame.
    /// </summary>
    private int leavingCounter;
    /// <summary>
    /// Platform left by the last move. It is 0 before any move, and nextA[0] and nextB[0] are 0, so
    /// blinking receives the empty slot 0 as previous colliders and skips them.
    /// </summary>
    private int prevPlatform;
    /// <summary>
    /// Platform the visible ball stands on; it starts at 1 and is only ever set to values from 1 to
    /// 12.
    /// </summary>
    private int curPlatform = 1;
    /// <summary>
    /// Number of the last portal fire lit in order, starting at 1 for the starting platform.
    /// Reaching platform N lights fire N only when answer is N-1, so detours never advance it, and
    /// 12 means fires 2 to 12 are all lit.
    /// </summary>
    private int answer = 1;
    private int switchOnCounter;
    /// <summary>
    /// Per-collider touch counters. Each one resets to 0 on any frame its collider is not touched,
    /// so a move fires on the first frame of a touch and not on every frame the touch lasts.
    /// </summary>
    private int counter1, counter2, counter3, counter4, counter5, counter6, counter7,
        counter8, counter9, counter10, counter11, counter12;

    /// <summary>
    /// Elapsed seconds of phase A (timer) and phase B (timer1). Each timer is reset to 0 on frames
    /// its phase is not running while switchOn is true.
    /// </summary>
    private float timer, timer1;

    /// <summary>
    /// Route table indexed by platform: nextA[n] and nextB[n] are the two platforms reachable from
    /// n. Slot 0 maps to 0.
    /// </summary>
    private int[] nextA;
    private int[] nextB;

    /// <summary>
    /// Every per-platform array has 13 slots, so platform numbers 1 to 12 index them directly and
    /// slot 0 stays null.
    /// </summary>
    private Transform[] Lights;
    private Transform[] Colliders;
    /// <summary>
    /// Piece shown for route A (StairsBridges1) and route B (StairsBridges2) out of each platform,
    /// in the same rows as nextA and nextB.
    /// </summary>
    private Transform[] StairsBridges1;
    private Transform[] StairsBridges2;
    private Transform[] Balls;
    /// <summary>
    /// Starting local position of each ball, used to put a ball back in place after its roll clip
    /// has moved it.
    /// </summary>
    private Vector3[] BallsOriPos;
    /// <summary>
    /// Parts of portal fire N: inner and outer particle emitters, a light and a smoke emitter, all
    /// switched on when fire N is lit.
    /// </summary>
    private Transform[] Inners;
    private Transform[] Outers;
    private Transform[] LightSs;
    private Transform[] Smokess;

    /// <summary>
    /// Set by the coroutine after the move that lights fire 12; detact_MazRoomSolvedOrNot turns it
    /// into the shared solved flag.
    /// </summary>
    private bool mazRoomPassed;

    /// <summary>
    /// AudioSource on this object, used both for the room's looping sound and for the one-shot
    /// effects fetched from Sfx.
    /// </summary>
    [HideInInspector]
    public AudioSource _audio;

    /// <summary>
    /// Caches the room's objects by name into fields and 1-based arrays. Only children at the exact
    /// paths matched here are found; a missing or renamed child leaves its slot null.
    /// </summary>
    private void Awake()
    {
        _audio = GetComponent<AudioSource>();

        Lights = new Transform[13];
        Colliders = new Transform[13];
        Balls = new Transform[13];
        BallsOriPos = new Vector3[13];
        Inners = new Transform[13];
        Outers = new Transform[13];
        LightSs = new Transform[13];
        Smokess = new Transform[13];
        // Every ball's renderer is turned off first, and the ball1 case turns its own back on, so
        // only the ball on starting platform 1 is visible.
        foreach (Transform ball_ in BallsFromOut.transform)
        {
            ball_.GetComponent<Renderer>().enabled = false;
            switch (ball_.name)
            {
                case "ball1":
                    ball1 = ball_;
                    ball1.GetComponent<Renderer>().enabled = true;
                    Balls[1] = ball1;
                    // Stores the starting local position; checkAnyBallAnimating moves the ball
                    // back here after its roll clip ends.
                    BallsOriPos[1] = new Vector3(ball1.localPosition.x, ball1.localPosition.y, ball1.localPosition.z);
                    break;
                case "ball2":
                    ball2 = ball_;
                    Balls[2] = ball2;
                    BallsOriPos[2] = new Vector3(ball2.localPosition.x, ball2.localPosition.y, ball2.localPosition.z);
                    break;
                case "ball3":
                    ball3 = ball_;
                    Balls[3] = ball3;
                    BallsOriPos[3] = new Vector3(ball3.localPosition.x, ball3.localPosition.y, ball3.localPosition.z);
                    break;
                case "ball4":
                    ball4 = ball_;
                    Balls[4] = ball4;
                    BallsOriPos[4] = new Vector3(ball4.localPosition.x, ball4.localPosition.y, ball4.localPosition.z);
                    break;
                case "ball5":
                    ball5 = ball_;
                    Balls[5] = ball5;
                    BallsOriPos[5] = new Vector3(ball5.localPosition.x, ball5.localPosition.y, ball5.localPosition.z);
                    break;
                case "ball6":
                    ball6 = ball_;
                    Balls[6] = ball6;
                    BallsOriPos[6] = new Vector3(ball6.localPosition.x, ball6.localPosition.y, ball6.localPosition.z);
                    break;
                case "ball7":
                    ball7 = ball_;
                    Balls[7] = ball7;
                    BallsOriPos[7] = new Vector3(ball7.localPosition.x, ball7.localPosition.y, ball7.localPosition.z);
                    break;
                case "ball8":
                    ball8 = ball_;
                    Balls[8] = ball8;
                    BallsOriPos[8] = new Vector3(ball8.localPosition.x, ball8.localPosition.y, ball8.localPosition.z);
                    break;
                case "ball9":
                    ball9 = ball_;
                    Balls[9] = ball9;
                    BallsOriPos[9] = new Vector3(ball9.localPosition.x, ball9.localPosition.y, ball9.localPosition.z);
                    break;
                case "ball10":
                    ball10 = ball_;
                    Balls[10] = ball10;
                    BallsOriPos[10] = new Vector3(ball10.localPosition.x, ball10.localPosition.y, ball10.localPosition.z);
                    break;
                case "ball11":
                    ball11 = ball_;
                    Balls[11] = ball11;
                    BallsOriPos[11] = new Vector3(ball11.localPosition.x, ball11.localPosition.y, ball11.localPosition.z);
                    break;
                case "ball12":
                    ball12 = ball_;
                    Balls[12] = ball12;
                    BallsOriPos[12] = new Vector3(ball12.localPosition.x, ball12.localPosition.y, ball12.localPosition.z);
                    break;
            }
        }

        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                // Fire parts are matched two levels below each fireN object: fireN, then any
                // child, then the objects named InnerCore, OuterCore, Lightsource and Smoke.
                case "PortalFires":
                    foreach (Transform subChild in child)
                    {
                        switch (subChild.name)
                        {
                            case "fire1":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[1] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[1] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[1] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[1] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire2":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[2] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[2] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[2] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[2] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire3":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[3] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[3] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[3] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[3] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire4":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[4] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[4] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[4] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[4] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire5":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[5] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[5] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[5] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[5] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire6":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[6] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[6] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[6] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[6] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire7":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[7] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[7] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[7] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[7] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire8":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[8] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[8] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[8] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[8] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire9":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[9] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[9] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[9] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[9] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire10":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[10] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[10] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[10] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[10] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire11":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[11] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[11] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[11] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[11] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                            case "fire12":
                                foreach (Transform subsubChild in subChild)
                                {
                                    foreach (Transform subsubsubChild in subsubChild)
                                    {
                                        switch (subsubsubChild.name)
                                        {
                                            case "InnerCore":
                                                Inners[12] = subsubsubChild;
                                                break;
                                            case "OuterCore":
                                                Outers[12] = subsubsubChild;
                                                break;
                                            case "Lightsource":
                                                LightSs[12] = subsubsubChild;
                                                break;
                                            case "Smoke":
                                                Smokess[12] = subsubsubChild;
                                                break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;
                // Every platform collider starts disabled, so no platform can be touched until
                // blinking enables one.
                case "Colliders":
                    foreach (Transform subChild in child)
                    {
                        switch (subChild.name)
                        {
                            case "Collider1":
                                Collider1 = subChild;
                                Collider1.GetComponent<Collider>().enabled = false;
                                Colliders[1] = Collider1;
                                break;
                            case "Collider2":
                                Collider2 = subChild;
                                Collider2.GetComponent<Collider>().enabled = false;
                                Colliders[2] = Collider2;
                                break;
                            case "Collider3":
                                Collider3 = subChild;
                                Collider3.GetComponent<Collider>().enabled = false;
                                Colliders[3] = Collider3;
                                break;
                            case "Collider4":
                                Collider4 = subChild;
                                Collider4.GetComponent<Collider>().enabled = false;
                                Colliders[4] = Collider4;
                                break;
                            case "Collider5":
                                Collider5 = subChild;
                                Collider5.GetComponent<Collider>().enabled = false;
                                Colliders[5] = Collider5;
                                break;
                            case "Collider6":
                                Collider6 = subChild;
                                Collider6.GetComponent<Collider>().enabled = false;
                                Colliders[6] = Collider6;
                                break;
                            case "Collider7":
                                Collider7 = subChild;
                                Collider7.GetComponent<Collider>().enabled = false;
                                Colliders[7] = Collider7;
                                break;
                            case "Collider8":
                                Collider8 = subChild;
                                Collider8.GetComponent<Collider>().enabled = false;
                                Colliders[8] = Collider8;
                                break;
                            case "Collider9":
                                Collider9 = subChild;
                                Collider9.GetComponent<Collider>().enabled = false;
                                Colliders[9] = Collider9;
                                break;
                            case "Collider10":
                                Collider10 = subChild;
                                Collider10.GetComponent<Collider>().enabled = false;
                                Colliders[10] = Collider10;
                                break;
                            case "Collider11":
                                Collider11 = subChild;
                                Collider11.GetComponent<Collider>().enabled = false;
                                Colliders[11] = Collider11;
                                break;
                            case "Collider12":
                                Collider12 = subChild;
                                Collider12.GetComponent<Collider>().enabled = false;
                                Colliders[12] = Collider12;
                                break;
                        }
                    }
                    break;
                case "Lights":
                    foreach (Transform subChild in child)
                    {
                        switch (subChild.name)
                        {
                            case "Light1":
                                Light1 = subChild;

                                Lights[1] = Light1;
                                // Light1 starts bright because platform 1 is the starting
                                // platform; the other lights keep their scene settings until the
                                // first reset dims them.
                                Light1.GetComponent<Light>().intensity = 3;
                                Light1.GetComponent<Light>().color = hexToColor("FFFFFFFF");
                                break;
                            case "Light2":
                                Light2 = subChild;
                                Lights[2] = Light2;
                                break;
                            case "Light3":
                                Light3 = subChild;
                                Lights[3] = Light3;
                                break;
                            case "Light4":
                                Light4 = subChild;
                                Lights[4] = Light4;
                                break;
                            case "Light5":
                                Light5 = subChild;
                                Lights[5] = Light5;
                                break;
                            case "Light6":
                                Light6 = subChild;
                                Lights[6] = Light6;
                                break;
                            case "Light7":
                                Light7 = subChild;
                                Lights[7] = Light7;
                                break;
                            case "Light8":
                                Light8 = subChild;
                                Lights[8] = Light8;
                                break;
                            case "Light9":
                                Light9 = subChild;
                                Lights[9] = Light9;
                                break;
                            case "Light10":
                                Light10 = subChild;
                                Lights[10] = Light10;
                                break;
                            case "Light11":
                                Light11 = subChild;
                                Lights[11] = Light11;
                                break;
                            case "Light12":
                                Light12 = subChild;
                                Lights[12] = Light12;
                                break;
                        }
                    }
                    break;
                // Stairs and bridges are only cached here. Start places them into the route
                // tables, which needs every piece found first, and Awake runs before Start.
                case "Stairs":
                    foreach (Transform subChild in child)
                    {
                        switch (subChild.name)
                        {
                            case "stair01":
                                stair01 = subChild;
                                break;
                            case "stair02":
                                stair02 = subChild;
                                break;
                            case "stair03":
                                stair03 = subChild;
                                break;
                            case "stair04":
                                stair04 = subChild;
                                break;
                            case "stair05":
                                stair05 = subChild;
                                break;
                            case "stair06":
                                stair06 = subChild;
                                break;
                            case "stair07":
                                stair07 = subChild;
                                break;
                            case "stair08":
                                stair08 = subChild;
                                break;
                            case "stair09":
                                stair09 = subChild;
                                break;
                        }
                    }
                    break;
                case "Bridges":
                    foreach (Transform subChild in child)
                    {
                        switch (subChild.name)
                        {
                            case "bridge01":
                                bridge01 = subChild;
                                break;
                            case "bridge02":
                                bridge02 = subChild;
                                break;
                            case "bridge03":
                                bridge03 = subChild;
                                break;
                            case "bridge04":
                                bridge04 = subChild;
                                break;
                            case "bridge05":
                                bridge05 = subChild;
                                break;
                            case "bridge06":
                                bridge06 = subChild;
                                break;
                            case "bridge07":
                                bridge07 = subChild;
                                break;
                            case "bridge08":
                                bridge08 = subChild;
                                break;
                            case "bridge09":
                                bridge09 = subChild;
                                break;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Builds the route tables after Awake has cached the pieces, then records whether Data already
    /// counts the room as solved. Reading the tables: from platform 1, route A goes to 2 over
    /// stair01 and route B goes to 4 over bridge01.
    /// </summary>
    private void Start()
    {
        nextA = new int[13];
        nextB = new int[13];
        nextA[0] = 0;
        nextB[0] = 0;
        // The in-order path 1 to 12 exists in this table: it takes route A out of 1, 4, 6, 7, 9
        // and 10, and route B out of 2, 3, 5, 8 and 11.
        nextA[1] = 2;
        nextB[1] = 4;
        nextA[2] = 11;
        nextB[2] = 3;
        nextA[3] = 2;
        nextB[3] = 4;
        nextA[4] = 5;
        nextB[4] = 1;
        nextA[5] = 8;
        nextB[5] = 6;
        nextA[6] = 7;
        nextB[6] = 9;
        nextA[7] = 8;
        nextB[7] = 6;
        nextA[8] = 7;
        nextB[8] = 9;
        nextA[9] = 10;
        nextB[9] = 12;
        nextA[10] = 11;
        nextB[10] = 3;
        nextA[11] = 10;
        nextB[11] = 12;
        nextA[12] = 11;
        nextB[12] = 3;

        StairsBridges1 = new Transform[13];
        StairsBridges2 = new Transform[13];
        StairsBridges1[0] = null;
        StairsBridges2[0] = null;
        // Each row pairs with the same row of the route table: StairsBridges1[n] joins n to
        // nextA[n], and StairsBridges2[n] joins n to nextB[n]. A shared piece joins the same two
        // platforms from both sides, e.g. bridge04 is route A of 10 (to 11) and of 11 (to 10).
        StairsBridges1[1] = stair01;
        StairsBridges2[1] = bridge01;
        StairsBridges1[2] = bridge02;
        StairsBridges2[2] = stair02;
        StairsBridges1[3] = stair02;
        StairsBridges2[3] = bridge03;
        StairsBridges1[4] = stair03;
        StairsBridges2[4] = bridge01;
        StairsBridges1[5] = bridge08;
        StairsBridges2[5] = stair09;
        StairsBridges1[6] = stair07;
        StairsBridges2[6] = bridge06;
        StairsBridges1[7] = bridge07;
        StairsBridges2[7] = stair07;
        StairsBridges1[8] = bridge07;
        StairsBridges2[8] = stair08;
        StairsBridges1[9] = stair06;
        StairsBridges2[9] = bridge05;
        StairsBridges1[10] = bridge04;
        StairsBridges2[10] = stair05;
        StairsBridges1[11] = bridge04;
        StairsBridges2[11] = stair04;
        StairsBridges1[12] = stair04;
        StairsBridges2[12] = bridge09;

        // Raises _setMazRoomSolved when the room was solved before this object started; a false
        // value leaves the flag as it is.
        setMazRoomSolved(Data.mazRoomSolved_MazRoomSolved);
    }

    /// <summary>
    /// Runs the room each frame only while the camera is active, Data reports the camera systems
    /// ready, and the camera's preventFirstGo is set; in any other case only the ready check runs.
    /// </summary>
    private void Update()
    {
        activate = smoothOrbitCam.isActivate();

        // Runs before the activity test, so the room hides itself on the first frame the camera
        // systems are ready, whether or not it is active.
        checkIf_Behavior_IsReady();

        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {
            check_CloserPoint_ColliderEnableOrNot();

            // Counts active frames. The setup below runs when the count reaches 1, and folding
            // values above 10 back to 2 keeps counting without ever reaching 1 again, so only
            // another script setting activateCount back to 0 could rerun the entry.
            activateCount++;
            if (activateCount == 1)
            {
                _audio.volume = 1f;
                _audio.Play();
                // Entry: move the camera to the near view and clear all highlights. Blinking
                // restarts as soon as switchOn is true, and waitSecondToStartBlinking makes it
                // true after 1.5 seconds if it was not already.
                smoothOrbitCam.moveToCloserPoint(near_OtherView);
                resetAll = true;
                resetAllLightsStairsBridges();
                StartCoroutine(waitSecondToStartBlinking(1.5f));
                smoothOrbitCam.distanceMax = 70;
            }
            else if (activateCount > 10)
            {
                activateCount = 2;
            }

            // Exit request from outOfTheRoom: waits until Data no longer reports a transition,
            // then starts the camera move to leave_OtherView a single time.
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
            // The hand-off is armed on the second frame the exit view reports isEnd, not on the
            // first.
            if (leaving && leave_OtherView.GetComponent<SmoothOrbitViewchanger>().isEnd)
            {
                leavingCounter++;
                if (leavingCounter == 2)
                {
                    hasLeftCount = 0;
                }
            }
            // Hand-off, run once and outside transitions: stop the room audio, freeze blinking,
            // clear the exit state, show the white fade, switch this camera and this object off,
            // and give control back to the ChurchOrganBehavior camera at its first layer.
            if (!Data.transiting && hasLeftCount == 0)
            {
                hasLeftCount++;
                if(hasLeftCount == 1)
                {
                    _audio.volume = 1f;
                    _audio.Stop();
                    // With switchOn, leaving and leavingCounter cleared here, a later reactivation
                    // starts with blinking frozen and no exit in progress.
                    switchOn = false;
                    leaving = false;
                    leavingCounter = 0;
                    Data.screenFadeInWhite.gameObject.SetActive(true);
                    Data.screenFadeInWhite.GetComponent<ScreenFadeIn>().FadeOutImage(0.5f);
                    smoothOrbitCam.setCamera_AudioEnable(false);
                    smoothOrbitCam.setActivate(false);
                    // Deactivating the object stops its Update and, in Unity, its running
                    // coroutines; the rest of this block still runs for the current frame.
                    gameObject.SetActive(false);

                    // The camera hand-off needs a ChurchOrganBehavior in the scene;
                    // FindObjectOfType returns null when there is none.
                    ChurchOrganBehavior churchOrganBheavior = FindObjectOfType<ChurchOrganBehavior>();
                    churchOrganBheavior.smoothOrbitCam.setCamera_AudioEnable(true);
                    churchOrganBheavior.smoothOrbitCam.setActivate(true);
                    churchOrganBheavior.smoothOrbitCam.backToFirstLayer();
                }
                else if(hasLeftCount > 10)
                {
                    hasLeftCount = 2;
                }
            }

            // Puzzle input runs only until Data marks the room solved. After that,
            // action_MazRoomSolved takes over, unless the room was already solved at Start.
            if (!Data.mazRoomSolved_MazRoomSolved)
            {
                detact_MazRoomSolvedOrNot();
            }
            else if (Data.mazRoomSolved_MazRoomSolved && !_setMazRoomSolved)
            {
                action_MazRoomSolved();
            }

            // Called on every active frame with the current move's state; it does nothing while
            // checking is false.
            checkAnyBallAnimating(checking, runningBall, dest, up);
        }
    }

    private void setMazRoomSolved(bool MazRoomSolved)
    {
        if (MazRoomSolved)
        {
            _setMazRoomSolved = true;
        }
    }

    /// <summary>
    /// Hides the room on the first frame Data reports the camera systems ready.
    /// CameraSystemReadyCounter moves from 0 to 1 on that frame, so later frames and later
    /// activations skip the hide.
    /// </summary>
    private void checkIf_Behavior_IsReady()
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

    private void check_CloserPoint_ColliderEnableOrNot()
    {
    }

    /// <summary>
    /// One frame of puzzle input. It advances the blink phases, shows the current two options,
    /// checks every platform collider for a new touch, and finally turns a completed puzzle into
    /// the shared solved flag.
    /// </summary>
    private void detact_MazRoomSolvedOrNot()
    {
        // The phase swap is decided from the timers' values of the previous frame, before they
        // advance, so a phase ends on the first frame after its timer has reached timeLimit.
        changeTimerAndTimer1();

        if (switchOn)
        {
            resetAll = false;
            // The timers advance only while switchOn is true. While it is false they keep their
            // values, so after a move blinking picks up in the phase and time where it stopped.
            timerFunction(start);
            timerFunction1(start1);
            switchOnCounter = 0;
        }
        else
        {
            switchOnCounter++;
            if (switchOnCounter == 1)
            {

            }
            else if (switchOnCounter > 10)
            {
                switchOnCounter = 2;
            }
        }

        // Shows the two ways out of the current platform. At the start curPlatform is 1 and
        // prevPlatform is 0, so platforms 2 and 4 alternate with stair01 and bridge01, and the
        // previous-collider arguments are the empty slot 0.
        if (curPlatform < 13 && !resetAll)
        {
            blinking(Lights[nextA[curPlatform]],
                Lights[nextB[curPlatform]],
                StairsBridges1[curPlatform],
                StairsBridges2[curPlatform],
                Colliders[nextA[curPlatform]],
                Colliders[nextB[curPlatform]],
                Colliders[nextA[prevPlatform]],
                Colliders[nextB[prevPlatform]]);
        }

        // Every collider block below has the same shape. On the first frame of a touch it records
        // the move, disables the reached collider, freezes blinking and clears all highlights,
        // starts the ball of the platform being left rolling to the reached one, and begins
        // watching for the end of its clip. Platform 1 has no fire, so reaching it never changes
        // answer.
        if (Collider1.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter1++;
            if (counter1 == 1)
            {
                prevPlatform = curPlatform;
                curPlatform = 1;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                // The ball that rolls belongs to the platform just left; the ball of the reached
                // platform appears only after the clip ends.
                runningBall = Balls[prevPlatform];
                dest = 1;
                // up is false because the only route into 1 is route B of platform 4 (nextB[4] is
                // 1).
                up = false;
                animate(1, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter1 = 0;
        }

        if (Collider2.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter2++;
            if (counter2 == 1)
            {
                // Fire 2 lights only as the next fire in order, that is while answer is 1; later
                // visits to 2 move the ball but change nothing else.
                if (answer == 1)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[2].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[2].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[2].GetComponent<Light>().enabled = true;
                    Smokess[2].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 2;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 2;
                // up is true because 2 is reached only as route A, from 1 or from 3.
                up = true;
                animate(2, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter2 = 0;
        }

        if (Collider3.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter3++;
            if (counter3 == 1)
            {
                // Same ordering rule: answer must be 2, so fire 3 lights only after fire 2. A
                // detour such as 2, 11, 10, 3 still counts, because the visits to 11 and 10 leave
                // answer at 2.
                if (answer == 2)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[3].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[3].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[3].GetComponent<Light>().enabled = true;
                    Smokess[3].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 3;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 3;
                // 3 is reached only as route B, from 2, 10 or 12, so up is false.
                up = false;
                animate(3, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter3 = 0;
        }

        if (Collider4.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter4++;
            if (counter4 == 1)
            {
                if (answer == 3)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[4].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[4].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[4].GetComponent<Light>().enabled = true;
                    Smokess[4].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 4;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 4;
                // 4 is reached only as route B, from 1 or 3, so up is false.
                up = false;
                animate(4, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter4 = 0;
        }

        if (Collider5.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter5++;
            if (counter5 == 1)
            {
                if (answer == 4)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[5].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[5].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[5].GetComponent<Light>().enabled = true;
                    Smokess[5].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 5;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 5;
                // 5 is reached only as route A of platform 4, so up is true.
                up = true;
                animate(5, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter5 = 0;
        }

        if (Collider6.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter6++;
            if (counter6 == 1)
            {
                if (answer == 5)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[6].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[6].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[6].GetComponent<Light>().enabled = true;
                    Smokess[6].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 6;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 6;
                // 6 is reached only as route B, from 5 or 7, so up is false.
                up = false;
                animate(6, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter6 = 0;
        }

        if (Collider7.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter7++;
            if (counter7 == 1)
            {
                if (answer == 6)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[7].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[7].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[7].GetComponent<Light>().enabled = true;
                    Smokess[7].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 7;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 7;
                // 7 is reached only as route A, from 6 or 8, so up is true.
                up = true;
                animate(7, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter7 = 0;
        }

        if (Collider8.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter8++;
            if (counter8 == 1)
            {
                if (answer == 7)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[8].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[8].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[8].GetComponent<Light>().enabled = true;
                    Smokess[8].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 8;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 8;
                // 8 is reached only as route A, from 5 or 7, so up is true.
                up = true;
                animate(8, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter8 = 0;
        }

        if (Collider9.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter9++;
            if (counter9 == 1)
            {
                if (answer == 8)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[9].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[9].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[9].GetComponent<Light>().enabled = true;
                    Smokess[9].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 9;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 9;
                // 9 is reached only as route B, from 6 or 8, so up is false.
                up = false;
                animate(9, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter9 = 0;
        }

        if (Collider10.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter10++;
            if (counter10 == 1)
            {
                if (answer == 9)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[10].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[10].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[10].GetComponent<Light>().enabled = true;
                    Smokess[10].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 10;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 10;
                // 10 is reached only as route A, from 9 or 11, so up is true.
                up = true;
                animate(10, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter10 = 0;
        }

        if (Collider11.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter11++;
            if (counter11 == 1)
            {
                if (answer == 10)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[11].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[11].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[11].GetComponent<Light>().enabled = true;
                    Smokess[11].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 11;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 11;
                // 11 is reached only as route A, from 2, 10 or 12, so up is true.
                up = true;
                animate(11, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter11 = 0;
        }

        if (Collider12.GetComponent<Touch_Rigidbody>().hasBeenTouched)
        {
            counter12++;
            if (counter12 == 1)
            {
                // Lighting fire 12 raises answer to 12. The coroutine checks this after the roll,
                // then ends the puzzle instead of turning blinking back on.
                if (answer == 11)
                {
                    answer++;
                    _audio.volume = 1f;
                    _audio.PlayOneShot(Sfx.getSound("fireStartUp"));
                    Inners[12].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    Outers[12].GetComponent<EllipsoidParticleEmitter>().emit = true;
                    LightSs[12].GetComponent<Light>().enabled = true;
                    Smokess[12].GetComponent<EllipsoidParticleEmitter>().emit = true;
                }
                prevPlatform = curPlatform;
                curPlatform = 12;
                Colliders[curPlatform].GetComponent<Collider>().enabled = false;
                switchOn = false;
                resetAll = true;
                resetAllLightsStairsBridges();
                runningBall = Balls[prevPlatform];
                dest = 12;
                // 12 is reached only as route B, from 9 or 11, so up is false.
                up = false;
                animate(12, up, runningBall, dest);
                checking = true;
            }
        }
        else
        {
            counter12 = 0;
        }

        // Runs once, after the coroutine sets mazRoomPassed: it publishes the solved state through
        // Data, which moves Update to its solved branch on the next frame, and plays the
        // congratulations sound.
        if (mazRoomPassed && MazRoomSolvedCounter1 == 0)
        {
            MazRoomSolvedCounter1++;
            if (MazRoomSolvedCounter1 == 1)
            {
                Data.mazRoomSolved_MazRoomSolved = true;
                _audio.volume = 1f;
                _audio.PlayOneShot(Sfx.getSound("congratulations"));
            }
            else if (MazRoomSolvedCounter1 > 10)
            {
                MazRoomSolvedCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Raises MazRoomSolvedCounter2 from 0 to 1 the first time Data reports the room solved while
    /// _setMazRoomSolved is false.
    /// </summary>
    private void action_MazRoomSolved()
    {
        if (Data.mazRoomSolved_MazRoomSolved && MazRoomSolvedCounter2 == 0)
        {
            MazRoomSolvedCounter2++;
            if (MazRoomSolvedCounter2 == 1)
            {
                
            }
            else if (MazRoomSolvedCounter2 > 10)
            {
                MazRoomSolvedCounter2 = 2;
            }
        }
    }

    /// <summary>
    /// Exit entry point: moves the camera back to the near view and sets enableCount to 0. The next
    /// active frame outside a transition turns this into the move to leave_OtherView and, once that
    /// move ends, the hand-off.
    /// </summary>
    public void outOfTheRoom()
    {
        smoothOrbitCam.moveToCloserPoint(near_OtherView);
        enableCount = 0;
    }

    /// <summary>
    /// Parses RRGGBB or RRGGBBAA hex into a Color, with alpha 255 when only six digits are given;
    /// e.g. "#FF8000" gives r 255, g 128, b 0, a 255. Every "0x" and "#" is removed wherever it
    /// appears, a seven-digit string ignores its last digit, fewer than six digits make Substring
    /// throw, and non-hex digits make byte.Parse throw.
    /// </summary>
    public static Color hexToColor(string hex)
    {
        hex = hex.Replace("0x", string.Empty);
        hex = hex.Replace("#", string.Empty);
        byte a = 255;
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
        }
        // Color32 converts to Color by scaling each byte to the 0 to 1 range, so 255 becomes 1.0
        // and 128 about 0.502.
        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// Swaps phases when the running timer reaches timeLimit. Traced with 0.8: phase A runs while
    /// timer counts from 0 to 0.8; on the next frame start turns false and start1 true, timer is
    /// reset and timer1 counts up from 0; when timer1 reaches 0.8, the phases swap back.
    /// </summary>
    private void changeTimerAndTimer1()
    {
        if (timer < timeLimit && start)
        {
            start1 = false;
        }
        else if (timer >= timeLimit && start)
        {
            start = false;
            start1 = true;
        }

        if (timer1 < timeLimit && start1)
        {
            start = false;
        }
        else if (timer1 >= timeLimit && start1)
        {
            start1 = false;
            start = true;
        }
    }

    /// <summary>
    /// Advances timer by the frame time while phase A runs and zeroes it otherwise; the parameter
    /// shadows the start field, and the caller passes that field.
    /// </summary>
    private void timerFunction(bool start)
    {
        if (start)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer = 0;
        }
    }

    /// <summary>
    /// Same as timerFunction, for timer1 and phase B.
    /// </summary>
    private void timerFunction1(bool start1)
    {
        if (start1)
        {
            timer1 += Time.deltaTime;
        }
        else
        {
            timer1 = 0;
        }
    }

    /// <summary>
    /// Applies the current phase to the two options. Phase A lights route A at intensity 3, shows
    /// its piece and enables only colliderA, while route B is dimmed to 1, hidden and made
    /// untouchable; phase B does the reverse.
    /// </summary>
    private void blinking(Transform lightA, Transform lightB, Transform stairsBridges1, Transform stairsBridges2,
        Transform colliderA, Transform colliderB,
        Transform prevColliderA, Transform prevColliderB)
    {
        // The previous platform's option colliders are turned off first, and the current options
        // are set after. Example: moving from 1 to 2 passes 2 and 4 as previous options and 11 and
        // 3 as current ones, so Collider2 and Collider4 go off. A collider in both pairs ends in
        // its current-option state.
        if (prevColliderA != null)
        {
            prevColliderA.GetComponent<Collider>().enabled = false;
        }

        if (prevColliderB != null)
        {
            prevColliderB.GetComponent<Collider>().enabled = false;
        }

        // The colliders follow start alone, while route B's light and piece follow start1. Because
        // the two flags are complementary, phase B enables colliderB.
        if (start)
        {
            colliderA.GetComponent<Collider>().enabled = true;
            colliderB.GetComponent<Collider>().enabled = false;
        }
        else
        {
            colliderA.GetComponent<Collider>().enabled = false;
            colliderB.GetComponent<Collider>().enabled = true;
        }

        if (start)
        {
            lightA.GetComponent<Light>().intensity = 3;
            lightA.GetComponent<Light>().color = hexToColor("FFFFFFFF");
            stairsBridges1.gameObject.SetActive(true);
        }
        else
        {
            lightA.GetComponent<Light>().intensity = 1;
            lightA.GetComponent<Light>().color = hexToColor("FFFFFFFF");
            stairsBridges1.gameObject.SetActive(false);
        }

        if (start1)
        {
            lightB.GetComponent<Light>().intensity = 3;
            lightB.GetComponent<Light>().color = hexToColor("FFFFFFFF");
            stairsBridges2.gameObject.SetActive(true);
        }
        else
        {
            lightB.GetComponent<Light>().intensity = 1;
            lightB.GetComponent<Light>().color = hexToColor("FFFFFFFF");
            stairsBridges2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Dims every light to intensity 1 and hides every stair and bridge, skipping the null slot 0;
    /// a piece listed in several rows is simply hidden more than once.
    /// </summary>
    private void resetAllLightsStairsBridges()
    {
        foreach (Transform light in Lights)
        {
            if (light != null)
            {
                light.GetComponent<Light>().intensity = 1;
                light.GetComponent<Light>().color = hexToColor("FFFFFFFF");
            }
        }

        foreach (Transform stairs1 in StairsBridges1)
        {
            if (stairs1 != null)
            {
                stairs1.gameObject.SetActive(false);
            }
        }

        foreach (Transform stairs2 in StairsBridges2)
        {
            if (stairs2 != null)
            {
                stairs2.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the visible part of a move. It highlights the reached platform's light, shows the
    /// piece used on the previous platform's route, and plays the rolling sound at half volume with
    /// the ball's clip. Callers run it after updating prevPlatform and after the reset, so the
    /// reset does not hide what it shows.
    /// </summary>
    private void animate(int light, bool up, Transform ball, int dest)
    {
        Lights[light].GetComponent<Light>().intensity = 3;
        Lights[light].GetComponent<Light>().color = hexToColor("FFFFFFFF");

        if (up)
        {
            // Example: moving from 1 to 2 has up true and shows StairsBridges1[1], stair01; moving
            // from 1 to 4 has up false and shows StairsBridges2[1], bridge01.
            StairsBridges1[prevPlatform].gameObject.SetActive(true);
        }
        else
        {
            StairsBridges2[prevPlatform].gameObject.SetActive(true);
        }

        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("bigBallRolling"));
        // The ball's Animation component needs a clip with exactly this name, e.g. "ball1_2", so
        // there is one clip per starting ball and destination.
        ball.GetComponent<Animation>().Play(ball.name + "_" + dest);
    }

    /// <summary>
    /// Polled on every active frame. On the first frame the clip is no longer playing, it finishes
    /// the move: the rolled ball is hidden and put back, the ball of the reached platform appears,
    /// and the piece is hidden a second later.
    /// </summary>
    private void checkAnyBallAnimating(bool checking, Transform ball, int dest, bool up)
    {
        // The parameters are Update's copies of the fields; this.checking is cleared below, so the
        // completion runs once per move.
        if (checking && !ball.GetComponent<Animation>().IsPlaying(ball.name + "_" + dest))
        {
            ball.GetComponent<Renderer>().enabled = false;
            // BallsOriPos[prevPlatform] is this ball's own starting position, since the rolling
            // ball was taken from Balls[prevPlatform].
            ball.localPosition = BallsOriPos[prevPlatform];
            Balls[curPlatform].GetComponent<Renderer>().enabled = true;
            this.checking = false;
            StartCoroutine(waitSecondToDisableStairsBridges(1f, up));
        }
    }

    /// <summary>
    /// Ends a move a given number of seconds after the roll: hides the piece used, then either
    /// turns blinking back on or, once answer is 12, ends the puzzle. activate is read once before
    /// the wait, so nothing happens if the room is inactive when the coroutine starts.
    /// </summary>
    IEnumerator waitSecondToDisableStairsBridges(float second, bool up)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            if (up)
            {
                StairsBridges1[prevPlatform].gameObject.SetActive(false);
            }
            else
            {
                StairsBridges2[prevPlatform].gameObject.SetActive(false);
            }
            // answer 12 means the move just made lit fire 12. Blinking stays frozen, and the route
            // B piece out of the previous platform is shown again; for the in-order move from 11
            // to 12 that piece is stair04, which stays in view.
            if (answer != 12)
            {
                switchOn = true;
            }
            else
            {
                StairsBridges2[prevPlatform].gameObject.SetActive(true);
                mazRoomPassed = true;
            }
        }
    }

    /// <summary>
    /// Turns blinking back on after the entry delay, provided the room is active when the coroutine
    /// starts.
    /// </summary>
    IEnumerator waitSecondToStartBlinking(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);
            switchOn = true;
        }
    }
}
