/*
 * Runs a chain of seven puzzle steps on a projector model: a coin, a top dial, a film slider, the
 * film, three rollers, a plate moved along a grid, and a screwdriver. Awake finds the parts by
 * child name and puts the model in its unlit state. Start registers removable items, builds the
 * plate grid and replays saved progress through the set* methods. Each frame, while the orbit
 * camera is active and Data.CameraSystemsAreReady is true, Update syncs part colliders with the
 * closer-point colliders. It then runs each step's detact_* method until its Data.projector_* flag
 * turns true, and after that its action_* method. Later steps wait on earlier ones through
 * filmLoaded, boardReady and those flags, and each newly solved step saves through
 * SaveFilesSecurity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProjectorBehavior : MonoBehaviour
{

    /// <summary>
    /// Copied from smoothOrbitCam.isActivate() at the top of each Update. The wait coroutines read
    /// it once before their delay, so turning it off later does not stop a coroutine that is
    /// already waiting.
    /// </summary>
    private bool activate;

    /// <summary>
    /// Camera controller that this script both reads (activation, preventFirstGo, the clicked
    /// closer point) and drives (moveToCloserPoint, backToFirstLayer).
    /// </summary>
    public SmoothOrbitCam smoothOrbitCam;

    /// <summary>
    /// Filled from this GameObject in Awake. The volume is set right before each PlayOneShot, so it
    /// holds whatever the last played sound asked for: 0.3, 0.5 or 1.0.
    /// </summary>
    [HideInInspector]
    public AudioSource _audio;

    /// <summary>
    /// Camera stops whose Collider.enabled state check_CloserPoint_ColliderEnableOrNot reads: while
    /// a stop's collider is off, the parts it governs are made clickable, and while it is on they
    /// are not. Start turns off the colliders of stops 4 to 7. Stop 1 is deactivated when the coin
    /// is found, and stop 4 when the film is loaded.
    /// </summary>
    public GameObject CloserPoint1;//coin
    public GameObject CloserPoint2;//topCap
    public GameObject CloserPoint3;//filmSlider
    public GameObject CloserPoint4;//film
    public GameObject CloserPoint5;//rollers
    public GameObject CloserPoint6;//plate
    public GameObject CloserPoint7;//screwDriver

    /// <summary>
    /// Views handed to smoothOrbitCam.moveToCloserPoint when the top cap, rollers and plate steps
    /// are solved during play. Restored saves skip these camera moves.
    /// </summary>
    public GameObject topCapSolved_OtherView;
    public GameObject rollersSolved_OtherView;
    public GameObject metalSolved_OtherView;
    public GameObject screwDriverTaken_OtherView;

    /// <summary>
    /// Latch for checkIf_Behavior_IsReady: it goes from 0 to 1 on the first frame
    /// Data.CameraSystemsAreReady is true, so the dials are scrambled once.
    /// </summary>
    private int CameraSystemReadyCounter;
    /// <summary>
    /// Counts frames in detact_FilmFoundOrNot's no-target branch. The stop swap runs when it
    /// reaches 1, and wrapping from above 10 back to 2 keeps it from reaching 1 again, because
    /// nothing sets it to 0.
    /// </summary>
    private int specCounter;

    /// <summary>
    /// Set by the set* methods when saved progress is replayed at Start. While a flag is false and
    /// its step is solved, Update keeps calling the matching action_* method every frame, and that
    /// method's own Counter2 keeps it to one run.
    /// </summary>
    private bool _setCoinFound, _setTopCapSolved, _setFilmSliderSolved, _setFilmFound, _setRollersSolved, _setMetalSliderSolved, _setScrewDriverTaken;
    /// <summary>
    /// Goes to 1 the first time filmLoaded and boardReady are both true, so the projection setup in
    /// Update runs a single time. Nothing sets it back to 0.
    /// </summary>
    private int projectCounter;
    /// <summary>
    /// Latch so the film slider's drag is stopped once when it reaches the left end. It is set back
    /// to 0 as soon as the slider moves right again.
    /// </summary>
    private int stopDraggingCounter;

    /// <summary>
    /// In the steps with a press sound, Counter1 is shared by that sound and the solve check.
    /// Pressing sets it to 1 until release sets it back to 0, so a solve is recorded only on a
    /// frame when the part is not held. Counter2 latches the matching action_* method to one run.
    /// </summary>
    private int CoinFoundCounter1, CoinFoundCounter2;
    private int TopCapSolvedCounter1, TopCapSolvedCounter2;
    private int FilmSliderSolvedCounter1, FilmSliderSolvedCounter2;
    private int FilmFoundCounter1, FilmFoundCounter2;
    private int RollersSolvedCounter1, RollersSolvedCounter2;
    private int MetalSliderSolvedCounter1, MetalSliderSolvedCounter2;
    private int ScrewDriverTakenCounter1, ScrewDriverTakenCounter2;







    /// <summary>
    /// Parts found by child name in Awake. A name that is not present leaves its field null, and
    /// later GetComponent calls on it throw.
    /// </summary>
    Transform group1;
    Transform innerRoller;
    Transform middleRoller;
    Transform outerRoller;
    Transform spotlight;
    Transform pointlight;
    Transform filmHolderSlider;
    Transform filmHolder;
    Transform film;
    Transform film2;
    Transform gameCover;
    Transform screwDriverCover;
    Transform screwDriver;
    Transform coin2;
    Transform coinHolderCover;
    Transform spinnerTop;
    Transform plate;
    Transform trigger;



    /// <summary>
    /// Paired latches. clickedNull lets Update stop the dial and roller drags once when no closer
    /// point is targeted. clickedNotNull re-arms that stop when CloserPoint2 or CloserPoint5 is
    /// targeted again by setting clickedNull back to 0.
    /// </summary>
    private int clickedNull;
    private int clickedNotNull;

    /// <summary>
    /// Width of the film slider's clamp range in detact_FilmSliderSolvedOrNot: 0.07306392 -
    /// (-0.0752) = 0.14826392.
    /// </summary>
    private float sliderDistance = 0.14826392f;
    /// <summary>
    /// Slider position as a percentage measured from the right end: 0 at x = 0.07306392 and -100 at
    /// x = -0.0752.
    /// </summary>
    private float percentage;


    /// <summary>
    /// True while the film slider sits at its right end and the film has been found. It is
    /// recomputed each frame until the film slider step is solved, then left true.
    /// setFilmSliderSolved sets it directly for saves.
    /// </summary>
    public bool filmLoaded;
    /// <summary>
    /// Set when group1 has risen: after a delay by waitSecondToBoardReady, or at once by
    /// setTopCapSolved.
    /// </summary>
    public bool boardReady;
    /// <summary>
    /// Set by the projection setup in Update. It lets check_CloserPoint_ColliderEnableOrNot start
    /// toggling the roller colliders.
    /// </summary>
    public bool twoCondition;

    /// <summary>
    /// Chooses which stop governs the film slider collider: CloserPoint3 before the swap in
    /// detact_FilmFoundOrNot, CloserPoint4 after it.
    /// </summary>
    public bool closerPoint4ShowUp;
    /// <summary>
    /// Set only when the film slider is solved during play, so the light sound at projection plays
    /// then and not when a save restores the step.
    /// </summary>
    public bool lightHasUp;


    /// <summary>
    /// Current clamp box for the plate, rewritten by detectPoints and detectLines as the plate
    /// reaches grid points and lines. The initial values are correctX[0] for both x limits and
    /// correctY[4]..correctY[0] for y, so the plate starts confined to the short vertical line
    /// under point 0. Because the fields are public, values stored in the scene can replace these
    /// initializers.
    /// </summary>
    [Header("plate Panel")]
    public float xMAX = 0.008306842f;
    public float xMIN = 0.008306842f;

    public float yMAX = 0.618062f;
    public float yMIN = 0.6f;

    /// <summary>
    /// Local z the plate is forced to on every clamp and snap.
    /// </summary>
    public float zFix = -0.5539001f;

    /// <summary>
    /// Snapshot of the plate's clamped position, taken in detact_MetalSliderSolvedOrNot just before
    /// detectPoints and detectLines read it.
    /// </summary>
    private float randomValueX;
    private float randomValueY;

    /// <summary>
    /// Half-width of the snap window: a coordinate strictly within 0.0015 of a grid value counts as
    /// on it.
    /// </summary>
    private float range2 = 0.0015f;

    /// <summary>
    /// Plate grid filled in Start. Index 0 sits above index 4 at the same x. Indexes 1 to 7 lie on
    /// the row y = 0.6 with x rising from -0.1426 to 0.15725.
    /// </summary>
    private float[] correctX;

    private float[] correctY;

    /// <summary>
    /// Scratch vector used to build the clamped plate position.
    /// </summary>
    private Vector3 clampedpos;


    /// <summary>
    /// Looks through the direct children, and one level deeper under group1 and filmHolder. It
    /// fills the part fields and puts the projector in its unlit state: both lights off, film
    /// hidden, and rollers hidden and not clickable. Children with other names are ignored.
    /// </summary>
    void Awake()
    {
        _audio = GetComponent<AudioSource>();


        foreach (Transform t in transform)
        {






            #region spotlight, pointlight, coinHolderCover, coin2, filmHolderSlider, filmHolder, gameCover
            switch (t.name)
            {


                #region spotlight
                case "spotlight":

                    spotlight = t;
                    spotlight.gameObject.GetComponent<Light>().enabled = false;

                    break;
                #endregion

                #region pointlight
                case "pointlight":

                    pointlight = t;
                    pointlight.gameObject.GetComponent<Light>().enabled = false;

                    break;

                #endregion

                #region coinHolderCover
                case "coinHolderCover":

                    coinHolderCover = t;
                    break;
                #endregion

                #region coin2
                case "coin2":

                    coin2 = t;
                    break;
                #endregion

                #region filmHolderSlider
                case "filmHolderSlider":

                    filmHolderSlider = t;
                    break;
                #endregion

                #region filmHolder
                case "filmHolder":

                    filmHolder = t;

                    // The film is looked up only among filmHolder's children and starts hidden
                    // until action_FilmFound or setFilmFound shows it.
                    foreach (Transform h in filmHolder)
                    {


                        if (h.name.Equals("film"))
                        {

                            film = h;
                            film.gameObject.GetComponent<Renderer>().enabled = false;


                            // Each child of film is hidden. If film has several children, film2
                            // ends up holding the last one visited.
                            foreach (Transform k in film)
                            {


                                film2 = k;
                                film2.gameObject.GetComponent<Renderer>().enabled = false;


                            }

                        }


                    }
                    break;
                #endregion


                #region spinnerTop
                case "spinnerTop":

                    spinnerTop = t;
                    break;
                #endregion

                #region group1
                case "group1":

                    group1 = t;
                    foreach(Transform p in group1)
                    {
                        switch (p.name)
                        {


                            #region trigger
                            case "trigger":

                                trigger = p;
                                break;
                            #endregion


                            #region plate
                            case "plate":

                                plate = p;
                                break;
                            #endregion


                            #region innerRoller
                            case "innerRoller":

                                innerRoller = p;

                                // openIt is declared here and reused by the following cases, since
                                // all sections of one switch share a single scope.
                                bool openIt = false;

                                innerRoller.gameObject.GetComponent<Renderer>().enabled = openIt;

                                innerRoller.gameObject.GetComponent<Collider>().enabled = openIt;

                                break;
                            #endregion


                            #region middleRoller
                            case "middleRoller":

                                middleRoller = p;

                                openIt = false;

                                middleRoller.gameObject.GetComponent<Renderer>().enabled = openIt;

                                middleRoller.gameObject.GetComponent<Collider>().enabled = openIt;

                                break;
                            #endregion


                            #region outerRoller
                            case "outerRoller":

                                outerRoller = p;

                                openIt = false;

                                outerRoller.gameObject.GetComponent<Renderer>().enabled = openIt;

                                outerRoller.gameObject.GetComponent<Collider>().enabled = openIt;

                                break;
                            #endregion


                            #region gameCover
                            case "gameCover":

                                gameCover = p;
                                break;
                            #endregion



                            #region screwDriver
                            case "screwDriver":

                                screwDriver = p;

                                break;
                            #endregion


                            #region screwDriverCover
                            case "screwDriverCover":

                                screwDriverCover = p;

                                break;
                            #endregion

                        }
                    }
                    break;
                #endregion

            }

            #endregion

        }

    }

    /// <summary>
    /// Runs after Awake has filled the part fields, which the registration and set* calls below
    /// rely on.
    /// </summary>
    void Start()
    {
        // Registers the take-away items under fixed keys in the shared Data.removeableObjects.
        Data.removeableObjects.Add("coin2", coin2);
        Data.removeableObjects.Add("film", film);
        Data.removeableObjects.Add("screwDriver", screwDriver);

        //--------------------------------------------------------------------------------
        correctX = new float[8];
        // Eight plate grid points; see correctX and correctY. The same values set the starting
        // clamp box fields.
        correctY = new float[8];
        correctX[0] = 0.008306842f; correctY[0] = 0.618062f;
        correctX[1] = -0.1426f; correctY[1] = 0.6f;
        correctX[2] = -0.0827f; correctY[2] = 0.6f;
        correctX[3] = -0.02284f; correctY[3] = 0.6f;
        correctX[4] = 0.008306842f; correctY[4] = 0.6f;
        correctX[5] = 0.0406f; correctY[5] = 0.6f;
        correctX[6] = 0.10264f; correctY[6] = 0.6f;
        correctX[7] = 0.15725f; correctY[7] = 0.6f;
        //--------------------------------------------------------------------------------

        CloserPoint4.GetComponent<Collider>().enabled = false;
        CloserPoint5.GetComponent<Collider>().enabled = false;
        CloserPoint6.GetComponent<Collider>().enabled = false;
        CloserPoint7.GetComponent<Collider>().enabled = false;


        // Replays saved progress in step order. setTopCapSolved sets boardReady and
        // setFilmSliderSolved sets filmLoaded, so a save past both steps triggers the projection
        // setup on the first Update. Each set* that runs sets its _set* flag, so Update skips the
        // live action_* with its camera moves and delays.
        setCoinFound(Data.projector_CoinFound);
        setTopCapSolved(Data.projector_TopCapSolved);
        setFilmSliderSolved(Data.projector_FilmSliderSolved);
        setFilmFound(Data.projector_FilmFound);
        setRollersSolved(Data.projector_RollersSolved);
        setMetalSliderSolved(Data.projector_MetalSliderSolved);
        setScrewDriverTaken(Data.projector_ScrewDriverTaken);


    }//Start close

    /// <summary>
    /// Steps run in a fixed order each frame, so a flag set by one detact_* is already seen by the
    /// later steps' conditions in the same frame.
    /// </summary>
    void Update()
    {

        activate = smoothOrbitCam.isActivate();
        // Called before the activation check, so the dials get their starting values as soon as
        // the camera systems are ready, even while this object's camera is inactive.
        checkIf_Behavior_IsReady();

        // Step logic runs only while the orbit camera is active, the camera systems are ready and
        // smoothOrbitCam.preventFirstGo is true. The projection setup further down lies outside
        // this block.
        if (activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
        {


            // Runs before the steps so that parts are clickable or not according to this frame's
            // stop colliders.
            check_CloserPoint_ColliderEnableOrNot();


            //--------------------------------------------------------------------------------

            #region #1 Coin Found
            if (!Data.projector_CoinFound)
            {

                // Each step has the same shape: detact_* watches for the solve while the Data flag
                // is false. Once the flag is true, action_* is called every frame until _set* is
                // true, which only a save replay does.
                detact_CoinFoundOrNot();

            }
            else if (Data.projector_CoinFound && !_setCoinFound)
            {
                action_CoinFound();
            }

            #endregion

            //--------------------------------------------------------------------------------

            #region #2 Top Cap Solved

            if (!Data.projector_TopCapSolved)
            {

                detact_TopCapSolvedOrNot();

            }
            else if (Data.projector_TopCapSolved && !_setTopCapSolved)
            {
                action_TopCapSolved();
            }

            #endregion

            //--------------------------------------------------------------------------------

            #region #3 Film Slider Solved
            if (!Data.projector_FilmSliderSolved)
            {

                detact_FilmSliderSolvedOrNot();

            }
            else if (Data.projector_FilmSliderSolved && !_setFilmSliderSolved)
            {
                action_FilmSliderSolved();
            }

            #endregion

            //--------------------------------------------------------------------------------

            #region #4 Film Found
            if (!Data.projector_FilmFound)
            {

                detact_FilmFoundOrNot();

            }
            else if (Data.projector_FilmFound && !_setFilmFound)
            {
                action_FilmFound();
            }

            #endregion

            //--------------------------------------------------------------------------------

            #region #5 Rollers Solved
            if (!Data.projector_RollersSolved && filmLoaded && boardReady)
            {

                // The roller step is checked only after both the film is loaded and the board is
                // ready, that is, after steps 1 to 4.
                detact_RollersSolvedOrNot();

            }
            else if (Data.projector_RollersSolved && filmLoaded && boardReady && !_setRollersSolved)
            {
                action_RollersSolved();
            }

            #endregion

            //--------------------------------------------------------------------------------

            #region #6 Metal Slider Solved
            if (!Data.projector_MetalSliderSolved && Data.projector_RollersSolved)
            {

                // The plate step waits for the rollers, and the screwdriver step below waits for
                // the plate.
                detact_MetalSliderSolvedOrNot();

            }
            else if (Data.projector_MetalSliderSolved && Data.projector_RollersSolved && !_setMetalSliderSolved)
            {
                action_MetalSliderSolved();
            }

            #endregion

            //--------------------------------------------------------------------------------

            #region #7 Get Screw Driver
            if (!Data.projector_ScrewDriverTaken && Data.projector_MetalSliderSolved)
            {

                detact_ScrewDriverTakenOrNot();

            }
            else if (Data.projector_ScrewDriverTaken && Data.projector_MetalSliderSolved && !_setScrewDriverTaken)
            {
                action_ScrewDriverTaken();
            }

            #endregion

            //--------------------------------------------------------------------------------
            if (smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0)
            {

                clickedNull++;
                if (clickedNull == 1)
                {


                    // Stops any drag left on the top dial and the three rollers.
                    spinnerTop.GetComponent<DragRigidbody>().stopDragging();

                    innerRoller.GetComponent<DragRigidbody>().stopDragging();
                    middleRoller.GetComponent<DragRigidbody>().stopDragging();
                    outerRoller.GetComponent<DragRigidbody>().stopDragging();

                    clickedNotNull = 0;

                }
                else if (clickedNull > 10)
                {
                    clickedNull = 2;
                }

            }
            else if (smoothOrbitCam.clickedTargetCloserPoint != null)
            {

                // Only these two stops re-arm the drag stop, matching the dial and the rollers
                // released above.
                if (smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2") || smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint5"))
                {
                    if (clickedNotNull == 0)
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

        }//activate close

        //--------------------------------------------------------------------------------
        //------------------------------- run project ------------------------------------
        if (filmLoaded && boardReady && projectCounter == 0)
        {
            projectCounter++;
            if (projectCounter == 1)
            {

                twoCondition = true;
                // The light sound plays only if the film slider was solved during play; see
                // lightHasUp.
                if (lightHasUp) {
                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("fluorescentLight"));
                }

                spotlight.gameObject.GetComponent<Light>().enabled = true;
                pointlight.gameObject.GetComponent<Light>().enabled = true;
                //-----------------------------------------------------

                //---outer

                bool openIt = true;
                outerRoller.gameObject.GetComponent<Renderer>().enabled = openIt;
                // The rollers are shown. Their colliders turn on only if the rollers are unsolved;
                // after this, check_CloserPoint_ColliderEnableOrNot toggles them because
                // twoCondition is now true.
                outerRoller.gameObject.GetComponent<Collider>().enabled = openIt && !Data.projector_RollersSolved;

                //---middle
                middleRoller.gameObject.GetComponent<Renderer>().enabled = openIt;
                middleRoller.gameObject.GetComponent<Collider>().enabled = openIt && !Data.projector_RollersSolved;



                //--------------------------------------------------------
                innerRoller.gameObject.GetComponent<Renderer>().enabled = openIt;
                innerRoller.gameObject.GetComponent<Collider>().enabled = openIt && !Data.projector_RollersSolved;


                openIt = true;
                // Makes stops 5 to 7 clickable. The plate and screwdriver stops still act only
                // once their earlier steps are solved.
                CloserPoint7.GetComponent<Collider>().enabled = openIt;
                CloserPoint6.GetComponent<Collider>().enabled = openIt;
                CloserPoint5.GetComponent<Collider>().enabled = openIt;

            }//projectCounter close
            else if (projectCounter > 10)
            {
                projectCounter = 2;
            }
        }

        //--------------------------------------------------------------------------------

    }//Update close


    #region setCoinFound()
    /// <summary>
    /// Puts the coin step in its finished state without sound or camera moves: coin gone, cover not
    /// clickable, stop 1 deactivated. A false argument changes nothing, and the same holds for each
    /// set* method below.
    /// </summary>
    void setCoinFound(bool CoinFound)
    {
        if (CoinFound)
        {
            
            coin2.gameObject.SetActive(false); coinHolderCover.GetComponent<Collider>().enabled = false;
            CloserPoint1.SetActive(false);
            _setCoinFound = true;
        }
    }
    #endregion

    #region setTopCapSolved()
    /// <summary>
    /// Turns the dial to 1, the value detact_TopCapSolvedOrNot treats as solved. It raises group1
    /// at once and sets boardReady without the delays of the live path.
    /// </summary>
    void setTopCapSolved(bool TopCapSolved)
    {
        if (TopCapSolved)
        {
            spinnerTop.GetComponent<RotateLikeLocker>().setValue("spinnerTop", 1);
            spinnerTop.GetComponent<Collider>().enabled = false;
            group1.GetComponent<Animation>().Play("group1_GoUp");
            boardReady = true;
            _setTopCapSolved = true;
        }
    }
    #endregion

    #region setFilmSliderSolved()
    /// <summary>
    /// Marks the film as loaded without moving the slider. lightHasUp stays false, so the
    /// projection starts without the light sound.
    /// </summary>
    void setFilmSliderSolved(bool FilmSliderSolved)
    {
        if (FilmSliderSolved)
        {
            filmLoaded = true;
            _setFilmSliderSolved = true;
        }
    }
    #endregion

    #region setFilmFound()
    /// <summary>
    /// Shows the film and its child, as action_FilmFound does.
    /// </summary>
    void setFilmFound(bool FilmFound)
    {
        if (FilmFound)
        {
            film.GetComponent<Renderer>().enabled = film2.GetComponent<Renderer>().enabled = true;
            _setFilmFound = true;
        }
    }
    #endregion

    #region setRollersSolved()
    /// <summary>
    /// Gives all three rollers the same value 1, which is the equality detact_RollersSolvedOrNot
    /// looks for. It then locks the rollers, opens gameCover at once and makes the plate clickable.
    /// </summary>
    void setRollersSolved(bool RollersSolved)
    {
        if (RollersSolved)
        {
            innerRoller.GetComponent<RotateLikeLocker>().setValue("innerRoller", 1);
            middleRoller.GetComponent<RotateLikeLocker>().setValue("middleRoller", 1);
            outerRoller.GetComponent<RotateLikeLocker>().setValue("outerRoller", 1);


            bool closeIt = false;
            outerRoller.GetComponent<Collider>().enabled = closeIt;
            middleRoller.GetComponent<Collider>().enabled = closeIt;
            innerRoller.GetComponent<Collider>().enabled = closeIt;
            //-----------------------------------

            gameCover.GetComponent<Animation>().Play("gameCover_Open");
            plate.GetComponent<Collider>().enabled = true;


            _setRollersSolved = true;

        }
    }
    #endregion

    #region setMetalSliderSolved()
    /// <summary>
    /// Freezes the plate and swaps the covers at once: gameCover closes and screwDriverCover opens.
    /// </summary>
    void setMetalSliderSolved(bool MetalSliderSolved)
    {
        if (MetalSliderSolved)
        {

            plate.GetComponent<Collider>().enabled = false;
            plate.GetComponent<Rigidbody>().isKinematic = true;
            gameCover.GetComponent<Animation>().Play("gameCover_Close");
            screwDriverCover.GetComponent<Animation>().Play("screwDriverCover_Open");

            _setMetalSliderSolved = true;
        }
    }
    #endregion

    #region setScrewDriverTaken()
    /// <summary>
    /// Hides the screwdriver and makes it unclickable, then closes its cover.
    /// </summary>
    void setScrewDriverTaken(bool ScrewDriverTaken)
    {
        if(ScrewDriverTaken)
        {

            screwDriver.GetComponent<Collider>().enabled = screwDriver.GetComponent<Renderer>().enabled = false;
            screwDriverCover.GetComponent<Animation>().Play("screwDriverCover_Close");

            _setScrewDriverTaken = true;
        }
    }
    #endregion

    /***************************************************************************************************/
    /***************************************************************************************************/

    #region checkIf_Behavior_IsReady()
    void checkIf_Behavior_IsReady()
    {

        // Once the camera systems are ready, puts unsolved dials at their starting values.
        // spinnerTop gets 7, which is not the 1 counted as solved. The rollers get 2, 6 and 10,
        // which differ, while the roller check needs equal values. Solved dials keep the values
        // their set* method gave them.
        if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0)
        {
            CameraSystemReadyCounter++;
            if (CameraSystemReadyCounter == 1)
            {

                if (!Data.projector_TopCapSolved)
                {
                    spinnerTop.GetComponent<RotateLikeLocker>().setValue("spinnerTop", 7);
                }
                if (!Data.projector_RollersSolved)
                {
                    innerRoller.GetComponent<RotateLikeLocker>().setValue("innerRoller", 2);
                    middleRoller.GetComponent<RotateLikeLocker>().setValue("middleRoller", 6);
                    outerRoller.GetComponent<RotateLikeLocker>().setValue("outerRoller", 10);
                }


            }
            else if (CameraSystemReadyCounter > 10)
            {
                CameraSystemReadyCounter = 2;
            }
        }

    }
    #endregion

    #region check_CloserPoint_ColliderEnableOrNot()
    /// <summary>
    /// For each unsolved step, gives the step's parts the opposite of their stop's
    /// Collider.enabled. Because it runs every frame, it overrides other collider changes on those
    /// parts while the step is open. A null stop skips its step.
    /// </summary>
    void check_CloserPoint_ColliderEnableOrNot()
    {

        Collider collider;
        bool openIt;

        if (CloserPoint1 != null && !Data.projector_CoinFound)
        {

            // The coin and its cover become clickable together.
            openIt = !CloserPoint1.GetComponent<Collider>().enabled;
            coin2.GetComponent<Collider>().enabled = coinHolderCover.GetComponent<Collider>().enabled = openIt;
        }

        if (CloserPoint2 != null && !Data.projector_TopCapSolved)
        {

            openIt = !CloserPoint2.GetComponent<Collider>().enabled;
            spinnerTop.GetComponent<Collider>().enabled = openIt;
        }

        // Before the swap to CloserPoint4, CloserPoint3 governs the slider.
        if (CloserPoint3 != null && !closerPoint4ShowUp && !Data.projector_FilmSliderSolved)
        {

            openIt = !CloserPoint3.GetComponent<Collider>().enabled;
            filmHolderSlider.GetComponent<Collider>().enabled = openIt;
        }

        // After the swap, CloserPoint4 governs both the slider and the film.
        if (CloserPoint4 != null && closerPoint4ShowUp && !Data.projector_FilmFound)
        {

            collider = film.GetComponent<Collider>();
            openIt = !CloserPoint4.GetComponent<Collider>().enabled;
            filmHolderSlider.GetComponent<Collider>().enabled = collider.enabled = openIt;
        }

        // Applies only once twoCondition is set, so the rollers stay unclickable until the
        // projection setup has run.
        if (CloserPoint5 != null && !Data.projector_RollersSolved && twoCondition)
        {


            openIt = !CloserPoint5.GetComponent<Collider>().enabled;
            outerRoller.GetComponent<Collider>().enabled = openIt;
            middleRoller.GetComponent<Collider>().enabled = openIt;
            innerRoller.GetComponent<Collider>().enabled = openIt;

        }

        if (CloserPoint6 != null && !Data.projector_MetalSliderSolved && Data.projector_RollersSolved)
        {

            // The plate is clickable while stop 6's collider is off, and kinematic while it is on,
            // so it moves under physics only while it is clickable.
            openIt = !CloserPoint6.GetComponent<Collider>().enabled;
            plate.GetComponent<Collider>().enabled = openIt;
            openIt = CloserPoint6.GetComponent<Collider>().enabled;
            plate.GetComponent<Rigidbody>().isKinematic = openIt;

        }

        if (CloserPoint7 != null && !Data.projector_ScrewDriverTaken && Data.projector_MetalSliderSolved)
        {

            // The screwdriver follows the same rule with stop 7.
            openIt = !CloserPoint7.GetComponent<Collider>().enabled;
            screwDriver.GetComponent<Collider>().enabled = openIt;
            openIt = CloserPoint7.GetComponent<Collider>().enabled;
            screwDriver.GetComponent<Rigidbody>().isKinematic = openIt;

        }
    }
    #endregion

    #region #1 CoinFound()

    /// <summary>
    /// Plays a drawer sound once per press on the coin cover, and records the coin as found when
    /// coin2 reports hasBeenTaken.
    /// </summary>
    void detact_CoinFoundOrNot()
    {
        if (coinHolderCover.GetComponent<DragRigidbody>().pressing && CoinFoundCounter1 == 0)
        {
            CoinFoundCounter1++;
            if (CoinFoundCounter1 == 1)
            {
                _audio.volume = 1.0f;
                _audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));
            }
        }
        else if (!coinHolderCover.GetComponent<DragRigidbody>().pressing)
        {
            CoinFoundCounter1 = 0;
        }

        // The Counter1 check means a take is recorded on a frame when the cover is not being
        // pressed.
        if(coin2.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && CoinFoundCounter1 == 0)
        {
            CoinFoundCounter1++;
            if(CoinFoundCounter1 == 1)
            {
                Data.projector_CoinFound = true;
                _audio.volume = 0.3f;
                _audio.PlayOneShot(Sfx.getSound("grabItSound"));
                // An empty current file name calls the parameterless Save; otherwise the name is
                // passed. Every save in this script makes the same choice.
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if(CoinFoundCounter1 > 10)
            {
                CoinFoundCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Acts once after the coin is found. It hides the coin, locks the cover, deactivates stop 1
    /// and returns the camera to its first layer after 3.5 seconds.
    /// </summary>
    void action_CoinFound()
    {
        if (Data.projector_CoinFound && CoinFoundCounter2 == 0)
        {
            CoinFoundCounter2++;
            if (CoinFoundCounter2 == 1)
            {
                coin2.gameObject.SetActive(false); coinHolderCover.GetComponent<Collider>().enabled = false;
                CloserPoint1.SetActive(false);

                
                        // The coroutine does nothing if activate is false at this moment.
                        StartCoroutine(waitSecondToBackToFirstLayer(3.5f));

            }
            else if(CoinFoundCounter2 > 10)
            {
                CoinFoundCounter2 = 2;
            }
        }
    }

    #endregion

    #region #2 TopCap()

    /// <summary>
    /// Plays a turn sound once per press on the dial, and records the step as solved when the
    /// dial's curValue reaches 1 on a frame when it is not held.
    /// </summary>
    void detact_TopCapSolvedOrNot()
    {
        if (spinnerTop.GetComponent<DragRigidbody>().pressing && TopCapSolvedCounter1 == 0)
        {
            TopCapSolvedCounter1++;
            if (TopCapSolvedCounter1 == 1)
            {

                _audio.volume = 1.0f;
                _audio.PlayOneShot(Sfx.getSound("metalDiscTurn"));
                
            }
        }
        else if (!spinnerTop.GetComponent<DragRigidbody>().pressing)
        {
            TopCapSolvedCounter1 = 0;
        }


        
        // curValue 1 is the solved position. checkIf_Behavior_IsReady starts the dial at 7.
        if (spinnerTop.GetComponent<RotateLikeLocker>().curValue == 1 && TopCapSolvedCounter1 == 0)
        {
            TopCapSolvedCounter1++;
            if (TopCapSolvedCounter1 == 1)
            {
                Data.projector_TopCapSolved = true;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound5"));
                if (Data.curFileName.Equals(string.Empty)) {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty)) {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (TopCapSolvedCounter1 > 10){
                TopCapSolvedCounter1 = 2;
            }

        }//close

    }//detact close

    //action Top Cap Solved
    void action_TopCapSolved()
    {

        // Acts once after the dial is solved. It locks the dial, moves the camera to the top cap
        // view and starts the chain that raises group1 after 1.5 s and sets boardReady 1 s later,
        // about 2.5 s after this call.
        if (Data.projector_TopCapSolved && TopCapSolvedCounter2 == 0)
        {
            TopCapSolvedCounter2++;
            if (TopCapSolvedCounter2 == 1)
            {


                spinnerTop.GetComponent<Collider>().enabled = false;
                smoothOrbitCam.moveToCloserPoint(topCapSolved_OtherView);
                StartCoroutine(waitSecondToGroup1GoUp(1.5f));

            }
            else if (TopCapSolvedCounter2 > 10)
            {
                TopCapSolvedCounter2 = 2;
            }

        }//close


    }//action close

    #endregion

    #region #3 FilmFound()

    /// <summary>
    /// Runs while the film is not found. It decides when the film is clickable from the slider's
    /// TranslateStartEnd.percent, swaps the slider's governing stop from CloserPoint3 to
    /// CloserPoint4, and records the film as found when CheckWasHit reports a hit.
    /// </summary>
    void detact_FilmFoundOrNot()
    {


        // While CloserPoint3 is targeted, the film is clickable below 42.6 percent and not above
        // it. Exactly 42.6 leaves the collider unchanged.
        if (smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3"))
        {
            if (filmHolderSlider.GetComponent<TranslateStartEnd>().percent < 42.6f)
            {
               film.GetComponent<Collider>().enabled = true;
            }
            else if (filmHolderSlider.GetComponent<TranslateStartEnd>().percent > 42.6f)
            {
                film.GetComponent<Collider>().enabled = false;
            }
        }
        else if (smoothOrbitCam.clickedTargetCloserPoint == null && filmHolderSlider.GetComponent<TranslateStartEnd>().percent < 42.6f)
        {
            // With no target and the slider below 42.6 percent, the swap runs on the first such
            // frame: CloserPoint3 is turned off and CloserPoint4 on.
            specCounter++;
            if (specCounter == 1)
            {

                closerPoint4ShowUp = true;
                CloserPoint3.GetComponent<Collider>().enabled = false;
                CloserPoint4.GetComponent<Collider>().enabled = true;

            }
            else if (specCounter > 10)
            {
                specCounter = 2;
            }

        }
        else if (smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint4"))
        {
            // Keeps CloserPoint3 off while CloserPoint4 is targeted.
            CloserPoint3.GetComponent<Collider>().enabled = false;
        }


            // Drawer sound once per slider press. It shares FilmFoundCounter1 with the hit check
            // below, so a hit counts only on a frame when the slider is not pressed.
            if (filmHolderSlider.GetComponent<DragRigidbody>().pressing && FilmFoundCounter1 == 0)
        {
            FilmFoundCounter1++;
            if (FilmFoundCounter1 == 1)
            {
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));
            }
        }
        else if (!filmHolderSlider.GetComponent<DragRigidbody>().pressing)
        {
            FilmFoundCounter1 = 0;
        }



        // The film's CheckWasHit.targetWasHit marks the film as found.
        if (film.GetComponent<CheckWasHit>().targetWasHit && FilmFoundCounter1 == 0)
        {
            FilmFoundCounter1++;
            if (FilmFoundCounter1 == 1)
            {
                Data.projector_FilmFound = true;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("putPoker"));
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (FilmFoundCounter1 > 10)
            {
                FilmFoundCounter1 = 2;
            }
        }

    }

    /// <summary>
    /// Acts once after the film is found and shows the film and its child.
    /// </summary>
    void action_FilmFound()
    {
        if (Data.projector_FilmFound && FilmFoundCounter2 == 0)
        {
            FilmFoundCounter2++;
            if (FilmFoundCounter2 == 1)
            {

                film.GetComponent<Renderer>().enabled = film2.GetComponent<Renderer>().enabled = true;

            }
            else if (FilmFoundCounter2 > 10)
            {
                FilmFoundCounter2 = 2;
            }
        }
    }

    #endregion

    #region #4 FilmSliderSolved()

    /// <summary>
    /// Runs while the film slider step is unsolved. It clamps the slider's x, moves filmHolder with
    /// it, sets filmLoaded when the slider is at its right end with the film found, and records the
    /// step when filmLoaded holds on a frame when the slider is not pressed.
    /// </summary>
    void detact_FilmSliderSolvedOrNot()
    {
        // Keeps the slider between x = -0.0752 and x = 0.07306392.
        filmHolderSlider.localPosition = new Vector3(Mathf.Clamp(filmHolderSlider.localPosition.x, -0.0752f, 0.07306392f), filmHolderSlider.localPosition.y, filmHolderSlider.localPosition.z);
        // Example: at the midpoint x = -0.00106804, (-0.00106804 - 0.07306392) / 0.14826392 * 100
        // = -50.
        percentage = ((filmHolderSlider.localPosition.x - 0.07306392f) / sliderDistance) * 100f;
        // The holder tracks the slider: percentage 0 puts it at x = -0.0115, -50 at -0.1249, and
        // -100 at -0.2383.
        filmHolder.localPosition = new Vector3((0.002268f * percentage) - 0.0115f, filmHolder.localPosition.y, filmHolder.localPosition.z);

        // The threshold 0.07306 sits just under the clamp maximum, so a slider resting at the end
        // counts. The slider is then frozen and CloserPoint4 is deactivated. Without the film,
        // filmLoaded stays false even at the end.
        if (filmHolderSlider.localPosition.x >= 0.07306f && Data.projector_FilmFound)
        {

            filmLoaded = true;
            filmHolderSlider.GetComponent<Rigidbody>().isKinematic = true;
            CloserPoint4.SetActive(false);
        }
        else
        {

            filmLoaded = false;
        }

        // Stops the drag once when the slider rests at the clamped left end, and re-arms as soon
        // as it moves right.
        if (filmHolderSlider.localPosition.x == -0.0752f && stopDraggingCounter == 0)
        {
            stopDraggingCounter++;
            if (stopDraggingCounter == 1)
            {

                filmHolderSlider.GetComponent<DragRigidbody>().stopDragging();

            }
            else if (stopDraggingCounter > 10)
            {
                stopDraggingCounter = 2;
            }

        }
        else if (filmHolderSlider.localPosition.x > -0.0752f)
        {
            stopDraggingCounter = 0;
        }


        // Drawer sound once per press, sharing FilmSliderSolvedCounter1 with the solve check
        // below.
        if (filmHolderSlider.GetComponent<DragRigidbody>().pressing && FilmSliderSolvedCounter1 == 0)
        {
            FilmSliderSolvedCounter1++;
            if (FilmSliderSolvedCounter1 == 1)
            {
                _audio.volume = 1.0f;
                _audio.PlayOneShot(Sfx.getSound("drawerOpen_One"));
            }
        }
        else if (!filmHolderSlider.GetComponent<DragRigidbody>().pressing)
        {
            FilmSliderSolvedCounter1 = 0;
        }


        // Records the step and sets lightHasUp. Once the Data flag is true, Update stops calling
        // this method, so filmLoaded stays true from here on.
        if (filmLoaded && FilmSliderSolvedCounter1 == 0)
        {
            FilmSliderSolvedCounter1++;
            if (FilmSliderSolvedCounter1 == 1)
            {
                Data.projector_FilmSliderSolved = true;
                lightHasUp = true;
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound"));
                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (FilmSliderSolvedCounter1 > 10)
            {
                FilmSliderSolvedCounter1 = 2;
            }
        }

    }

    void action_FilmSliderSolved()
    {
        if (Data.projector_FilmSliderSolved && FilmSliderSolvedCounter2 == 0)
        {
            FilmSliderSolvedCounter2++;
            if (FilmSliderSolvedCounter2 == 1)
            {

            }
            else if (FilmSliderSolvedCounter2 > 10) {
                FilmSliderSolvedCounter2 = 2;
            }
        }
    }

    #endregion

    #region #5 RollersSolved()

    /// <summary>
    /// Plays a gear sound once while any roller is pressed, and records the rollers as solved when
    /// all three have the same curValue on a frame when none is pressed.
    /// </summary>
    void detact_RollersSolvedOrNot()
    {
        if (innerRoller.GetComponent<DragRigidbody>().pressing || middleRoller.GetComponent<DragRigidbody>().pressing || outerRoller.GetComponent<DragRigidbody>().pressing)
        {
            if (RollersSolvedCounter1 == 0)
            {
                RollersSolvedCounter1++;
                if (RollersSolvedCounter1 == 1)
                {

                    _audio.volume = 0.5f;
                    _audio.PlayOneShot(Sfx.getSound("gearUp"));

                }
            }
        }
        else if (!innerRoller.GetComponent<DragRigidbody>().pressing && !middleRoller.GetComponent<DragRigidbody>().pressing && !outerRoller.GetComponent<DragRigidbody>().pressing)
        {
            RollersSolvedCounter1 = 0;
        }

        // The starting values 2, 6 and 10 from checkIf_Behavior_IsReady fail both comparisons.
        bool condition1 = innerRoller.GetComponent<RotateLikeLocker>().curValue == middleRoller.GetComponent<RotateLikeLocker>().curValue;
        bool condition2 = middleRoller.GetComponent<RotateLikeLocker>().curValue == outerRoller.GetComponent<RotateLikeLocker>().curValue;


        if (condition1 && condition2 && RollersSolvedCounter1 == 0)
        {
            RollersSolvedCounter1++;
            if (RollersSolvedCounter1 == 1)
            {

                Data.projector_RollersSolved = true;

                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound3"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (RollersSolvedCounter1 > 10)
            {
                RollersSolvedCounter1 = 2;
            }
        }
    }


    /// <summary>
    /// Acts once after the rollers are solved. It locks the rollers, moves the camera, frees the
    /// plate's physics, and after 1.5 s opens gameCover and shows the plate.
    /// </summary>
    void action_RollersSolved()
    {
        if (Data.projector_RollersSolved && RollersSolvedCounter2 == 0)
        {
            RollersSolvedCounter2++;
            if (RollersSolvedCounter2 == 1)
            {
                bool closeIt = false;
                outerRoller.GetComponent<Collider>().enabled = closeIt;
                middleRoller.GetComponent<Collider>().enabled = closeIt;
                innerRoller.GetComponent<Collider>().enabled = closeIt;
                //-----------------------------------


                smoothOrbitCam.moveToCloserPoint(rollersSolved_OtherView);


                plate.GetComponent<Rigidbody>().isKinematic = false;

                StartCoroutine(waitSecondToOpenGameCover(1.5f));

            }
            else if (RollersSolvedCounter2 > 10)
            {
                RollersSolvedCounter2 = 2;
            }
        }
    }

    #endregion

    #region #6 MetalSliderSolved()

    /// <summary>
    /// Keeps the plate on the grid each frame by clamping it to the current box, snapping it to a
    /// point or line, and narrowing or widening the box. It records the step when trigger's
    /// TriggerBehavior2 reports triggered.
    /// </summary>
    void detact_MetalSliderSolvedOrNot()
    {
        // Clamps the plate to the box that the previous frame's snap left, so it cannot leave the
        // current point or line.
        clampedpos = plate.localPosition;
        clampedpos.x = Mathf.Clamp(plate.localPosition.x, xMIN, xMAX);
        clampedpos.y = Mathf.Clamp(plate.localPosition.y, yMIN, yMAX);
        clampedpos.z = zFix;
        plate.localPosition = clampedpos;

        // detectPoints and detectLines read this snapshot, not the plate, so a snap made by
        // detectPoints does not change what detectLines tests in the same frame.
        randomValueX = plate.localPosition.x;
        randomValueY = plate.localPosition.y;

        // Points are tested before lines. detectLines still runs after a point snap and may apply
        // its own constraints.
        detectPoints();
        detectLines();

        if (trigger.GetComponent<TriggerBehavior2>().triggered && MetalSliderSolvedCounter1 == 0)
        {
            MetalSliderSolvedCounter1++;
            if (MetalSliderSolvedCounter1 == 1)
            {
                Data.projector_MetalSliderSolved = true;
                // Silences the plate's own AudioSource before the solve sound.
                plate.GetComponent<AudioSource>().Stop();
                _audio.volume = 0.5f;
                _audio.PlayOneShot(Sfx.getSound("correctSound3"));

                if (Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save();
                }
                else if (!Data.curFileName.Equals(string.Empty))
                {
                    SaveFilesSecurity.Save(Data.curFileName);
                }
            }
            else if (MetalSliderSolvedCounter1 > 10)
            {
                MetalSliderSolvedCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Acts once after the plate step. It hides and freezes the plate, moves the camera, and after
    /// 1.5 s swaps the covers.
    /// </summary>
    void action_MetalSliderSolved()
    {
        if (Data.projector_MetalSliderSolved && MetalSliderSolvedCounter2 == 0)
        {
            MetalSliderSolvedCounter2++;
            if (MetalSliderSolvedCounter2 == 1)
            {
                plate.GetComponent<Renderer>().enabled = false;

                plate.GetComponent<Rigidbody>().isKinematic = true;

                smoothOrbitCam.moveToCloserPoint(metalSolved_OtherView);
                StartCoroutine(waitSecondToOpenScrewDriverCover(1.5f));


            }
            else if (MetalSliderSolvedCounter2 > 10)
            {
                MetalSliderSolvedCounter2 = 2;
            }
        }
    }
    #endregion

    #region #7 ScrewDriverTaken()

    /// <summary>
    /// Records the screwdriver as taken the first frame GrabIt_Rigidbody reports hasBeenTaken.
    /// ScrewDriverTakenCounter1 is never set back to 0, so this runs once.
    /// </summary>
    void detact_ScrewDriverTakenOrNot()
    {
        if(screwDriver.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && ScrewDriverTakenCounter1 == 0)
        {
            ScrewDriverTakenCounter1++;
            if(ScrewDriverTakenCounter1 == 1)
            {

                Data.projector_ScrewDriverTaken = true;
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
            else if(ScrewDriverTakenCounter1 > 10)
            {
                ScrewDriverTakenCounter1 = 2;
            }
        }
    }

    /// <summary>
    /// Acts once after the screwdriver is taken. It hides it and closes its cover after 3 s.
    /// </summary>
    void action_ScrewDriverTaken()
    {
        if(Data.projector_ScrewDriverTaken && ScrewDriverTakenCounter2 == 0)
        {
            ScrewDriverTakenCounter2++;
            if(ScrewDriverTakenCounter2 == 1)
            {
                screwDriver.GetComponent<Collider>().enabled = screwDriver.GetComponent<Renderer>().enabled = false;
                StartCoroutine(waitSecondToCloseScrewDriverCover(3.0f));
            }
            else if(ScrewDriverTakenCounter2 > 10)
            {
                ScrewDriverTakenCounter2 = 2;
            }
        }
    }

    #endregion

    /***************************************************************************************************/
    /***************************************************************************************************/

    System.Collections.IEnumerator waitSecondToGroup1GoUp(float second)
    {
        // The delayed steps run only if activate was true when the coroutine started. Here group1
        // rises with a sound, and boardReady is set one step later.
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodSlideOpen"));

            group1.GetComponent<Animation>().Play("group1_GoUp");

            StartCoroutine(waitSecondToBoardReady(1.0f));
        }
    }

    /// <summary>
    /// Has no activate check. Setting boardReady lets the projection setup in Update run once
    /// filmLoaded is also true.
    /// </summary>
    System.Collections.IEnumerator waitSecondToBoardReady(float second)
    {
        yield return new WaitForSeconds(second);

        boardReady = true;
    }


    /// <summary>
    /// After the delay, opens gameCover with a sound and makes the plate visible and clickable.
    /// </summary>
    System.Collections.IEnumerator waitSecondToOpenGameCover(float second)
    {
        if (activate)
        {

            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
            gameCover.GetComponent<Animation>().Play("gameCover_Open");
            plate.GetComponent<Collider>().enabled = plate.GetComponent<Renderer>().enabled = true;

        }
    }


    /// <summary>
    /// Plays two sounds at once, closes gameCover over the plate and opens the screwdriver cover.
    /// </summary>
    System.Collections.IEnumerator waitSecondToOpenScrewDriverCover(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("smallPlateOpen"));
            _audio.PlayOneShot(Sfx.getSound("woodGrind"));
            gameCover.GetComponent<Animation>().Play("gameCover_Close");
            screwDriverCover.GetComponent<Animation>().Play("screwDriverCover_Open");
        }
    }

    /// <summary>
    /// After the delay, closes the screwdriver cover with a sound.
    /// </summary>
    System.Collections.IEnumerator waitSecondToCloseScrewDriverCover(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            _audio.volume = 0.5f;
            _audio.PlayOneShot(Sfx.getSound("woodGrind"));
            screwDriverCover.GetComponent<Animation>().Play("screwDriverCover_Close");
        }
    }
    


    /// <summary>
    /// After the delay, tells the camera to return to its first layer.
    /// </summary>
    System.Collections.IEnumerator waitSecondToBackToFirstLayer(float second)
    {
        if (activate)
        {
            yield return new WaitForSeconds(second);

            smoothOrbitCam.backToFirstLayer();
        }
    }

    /***************************************************************************************************/
    /***************************************************************************************************/

    public void detectPoints()
    {
        // Point 0, the top of the vertical line above point 4: the plate snaps there and may move
        // only along y, between correctY[4] and correctY[0]. Each point test needs both
        // coordinates strictly within range2 of the point. Example: (0.0415, 0.6008) is 0.0009 and
        // 0.0008 from point 5, so it snaps to (0.0406, 0.6).
        if ((randomValueY > (correctY[0] - range2)) && (randomValueY < (correctY[0] + range2)) && (randomValueX > (correctX[0] - range2)) && (randomValueX < (correctX[0] + range2)))
        {
            plate.localPosition = new Vector3(correctX[0], correctY[0], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[0];
            xMAX = correctX[0];
            yMIN = correctY[4];
            yMAX = correctY[0];
            return;
        }

        // Points 1 to 7 are junctions. Only rotation and z are frozen, and the box opens to the
        // whole row in x and down to y = 0.573, so the plate can leave in any direction the lines
        // allow.
        if ((randomValueY > (correctY[1] - range2)) && (randomValueY < (correctY[1] + range2)) && (randomValueX > (correctX[1] - range2)) && (randomValueX < (correctX[1] + range2)))
        {
            plate.localPosition = new Vector3(correctX[1], correctY[1], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[1];
            xMAX = correctX[7];
            yMIN = 0.573f;
            yMAX = correctY[1];
            return;
        }
        else if ((randomValueY > (correctY[2] - range2)) && (randomValueY < (correctY[2] + range2)) && (randomValueX > (correctX[2] - range2)) && (randomValueX < (correctX[2] + range2)))
        {
            plate.localPosition = new Vector3(correctX[2], correctY[2], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[1];
            xMAX = correctX[7];
            yMIN = 0.573f;
            yMAX = correctY[2];
            return;
        }
        else if ((randomValueY > (correctY[3] - range2)) && (randomValueY < (correctY[3] + range2)) && (randomValueX > (correctX[3] - range2)) && (randomValueX < (correctX[3] + range2)))
        {
            plate.localPosition = new Vector3(correctX[3], correctY[3], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[1];
            xMAX = correctX[7];
            yMIN = 0.573f;
            yMAX = correctY[3];
            return;
        }
        else if ((randomValueY > (correctY[4] - range2)) && (randomValueY < (correctY[4] + range2)) && (randomValueX > (correctX[4] - range2)) && (randomValueX < (correctX[4] + range2)))
        {
            // At point 4 the box reaches up to point 0 instead of down to 0.573.
            plate.localPosition = new Vector3(correctX[4], correctY[4], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[1];
            xMAX = correctX[7];
            yMIN = correctY[4];
            yMAX = correctY[0];
            return;
        }
        else if ((randomValueY > (correctY[5] - range2)) && (randomValueY < (correctY[5] + range2)) && (randomValueX > (correctX[5] - range2)) && (randomValueX < (correctX[5] + range2)))
        {
            plate.localPosition = new Vector3(correctX[5], correctY[5], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[1];
            xMAX = correctX[7];
            yMIN = 0.573f;
            yMAX = correctY[5];
            return;
        }
        else if ((randomValueY > (correctY[6] - range2)) && (randomValueY < (correctY[6] + range2)) && (randomValueX > (correctX[6] - range2)) && (randomValueX < (correctX[6] + range2)))
        {
            plate.localPosition = new Vector3(correctX[6], correctY[6], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[1];
            xMAX = correctX[7];
            yMIN = 0.573f;
            yMAX = correctY[6];
            return;
        }
        else if ((randomValueY > (correctY[7] - range2)) && (randomValueY < (correctY[7] + range2)) && (randomValueX > (correctX[7] - range2)) && (randomValueX < (correctX[7] + range2)))
        {
            plate.localPosition = new Vector3(correctX[7], correctY[7], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[1];
            xMAX = correctX[7];
            yMIN = 0.573f;
            yMAX = correctY[7];
            return;
        }
    }


    /// <summary>
    /// Between points, locks the plate onto the line it is on and narrows the box to that line's
    /// two ends. Reaching an end brings it into a point's window, where detectPoints widens the box
    /// again. Coordinates inside a point's window are excluded here.
    /// </summary>
    public void detectLines()
    {

        // Vertical line from point 4 up to point 0: x is fixed at correctX[4] and y may range from
        // 0.6 to 0.618062.
        if ((randomValueY > (correctY[4] + range2)) && (randomValueY < (correctY[0] - range2)) && (randomValueX > (correctX[4] - range2)) && (randomValueX < (correctX[4] + range2)))
        {
            plate.localPosition = new Vector3(correctX[4], plate.localPosition.y, zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            yMIN = correctY[4];
            yMAX = correctY[0];
            return;
        }

        // Row segments between neighbouring points on y = 0.6. y is frozen, and x may move between
        // the segment's two points. Example: x = -0.01, y = 0.6005 lies between points 3 and 4, so
        // x is limited to -0.02284..0.008306842.
        if ((randomValueX < (correctX[2] - range2)) && (randomValueX > (correctX[1] + range2)) && (randomValueY > (correctY[4] - range2)) && (randomValueY < (correctY[4] + range2)))
        {
            plate.localPosition = new Vector3(plate.localPosition.x, correctY[4], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[1];
            xMAX = correctX[2];
            return;
        }

        if ((randomValueX < (correctX[3] - range2)) && (randomValueX > (correctX[2] + range2)) && (randomValueY > (correctY[4] - range2)) && (randomValueY < (correctY[4] + range2)))
        {
            plate.localPosition = new Vector3(plate.localPosition.x, correctY[4], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[2];
            xMAX = correctX[3];
            return;
        }

        if ((randomValueX < (correctX[4] - range2)) && (randomValueX > (correctX[3] + range2)) && (randomValueY > (correctY[4] - range2)) && (randomValueY < (correctY[4] + range2)))
        {
            plate.localPosition = new Vector3(plate.localPosition.x, correctY[4], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[3];
            xMAX = correctX[4];
            return;
        }

        if ((randomValueX < (correctX[5] - range2)) && (randomValueX > (correctX[4] + range2)) && (randomValueY > (correctY[4] - range2)) && (randomValueY < (correctY[4] + range2)))
        {
            plate.localPosition = new Vector3(plate.localPosition.x, correctY[4], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[4];
            xMAX = correctX[5];
            return;
        }

        if ((randomValueX < (correctX[6] - range2)) && (randomValueX > (correctX[5] + range2)) && (randomValueY > (correctY[4] - range2)) && (randomValueY < (correctY[4] + range2)))
        {
            plate.localPosition = new Vector3(plate.localPosition.x, correctY[4], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[5];
            xMAX = correctX[6];
            return;
        }

        if ((randomValueX < (correctX[7] - range2)) && (randomValueX > (correctX[6] + range2)) && (randomValueY > (correctY[4] - range2)) && (randomValueY < (correctY[4] + range2)))
        {
            plate.localPosition = new Vector3(plate.localPosition.x, correctY[4], zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            xMIN = correctX[6];
            xMAX = correctX[7];
            return;
        }



        // Lines hanging below points 1, 2, 3, 5, 6 and 7, from y = 0.573 up to the row: x is fixed
        // at the point's x, and y may range from 0.573 to 0.6.
        if ((randomValueY > 0.573f) && (randomValueY < (correctY[1] - range2)) && (randomValueX > (correctX[1] - range2)) && (randomValueX < (correctX[1] + range2)))
        {
            plate.localPosition = new Vector3(correctX[1], plate.localPosition.y, zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            yMIN = 0.573f;
            yMAX = correctY[4];
            return;
        }

        if ((randomValueY > 0.573f) && (randomValueY < (correctY[2] - range2)) && (randomValueX > (correctX[2] - range2)) && (randomValueX < (correctX[2] + range2)))
        {
            plate.localPosition = new Vector3(correctX[2], plate.localPosition.y, zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            yMIN = 0.573f;
            yMAX = correctY[4];
            return;
        }

        if ((randomValueY > 0.573f) && (randomValueY < (correctY[3] - range2)) && (randomValueX > (correctX[3] - range2)) && (randomValueX < (correctX[3] + range2)))
        {
            plate.localPosition = new Vector3(correctX[3], plate.localPosition.y, zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            yMIN = 0.573f;
            yMAX = correctY[4];
            return;
        }

        if ((randomValueY > 0.573f) && (randomValueY < (correctY[5] - range2)) && (randomValueX > (correctX[5] - range2)) && (randomValueX < (correctX[5] + range2)))
        {
            plate.localPosition = new Vector3(correctX[5], plate.localPosition.y, zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            yMIN = 0.573f;
            yMAX = correctY[4];
            return;
        }

        if ((randomValueY > 0.573f) && (randomValueY < (correctY[6] - range2)) && (randomValueX > (correctX[6] - range2)) && (randomValueX < (correctX[6] + range2)))
        {
            plate.localPosition = new Vector3(correctX[6], plate.localPosition.y, zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            yMIN = 0.573f;
            yMAX = correctY[4];
            return;
        }

        if ((randomValueY > 0.573f) && (randomValueY < (correctY[7] - range2)) && (randomValueX > (correctX[7] - range2)) && (randomValueX < (correctX[7] + range2)))
        {
            plate.localPosition = new Vector3(correctX[7], plate.localPosition.y, zFix);
            plate.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            yMIN = 0.573f;
            yMAX = correctY[4];
            return;
        }
    }



}
