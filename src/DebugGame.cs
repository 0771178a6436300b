/*
 * Mirrors the game's shared static Data state into public fields of one component, so the values
 * can be watched in the Unity Inspector while the game runs. Awake stores this object as
 * Data.LevelManager and rebuilds the Data.sceneValue table, which maps scene names to numbers.
 * Start runs after every Awake in the scene; it loads the save data, writes the current scene into
 * Data.sceneInFile and saves again. Update then copies the toolbar bag and the progress flags from
 * Data into the fields on each frame. The copy runs one way only, from Data into this component,
 * and never back.
 */
using UnityEngine;

/// <summary>
/// Changing a flag or scene field here has no effect on the game, because Update overwrites each of
/// these fields from Data on the next frame; the toolbar slots follow their own count-based rule.
/// </summary>
public class DebugGame : MonoBehaviour
{
    /// <summary>
    /// Slots 0 to 4 show the first five entries of Data.toolBarBag, with slot k matching index k.
    /// Update writes slot k only when the bag's count equals k + 1, and sets it to null only when
    /// the count equals k. At any other count the slot keeps whatever it held before.
    /// </summary>
    public string toolBag0;
    public string toolBag1;
    public string toolBag2;
    public string toolBag3;
    public string toolBag4;

    /// <summary>
    /// Menu group: the current scene name and save file name, both copied from Data on every frame.
    /// </summary>
    [Header("--------Menu--------")]
    public string curScene;
    public string curFileName;

    /// <summary>
    /// The level headers run in the order Level0, Level2, Level3, Level1, Level4. That is the same
    /// order in which Awake numbers those scenes, from 2 to 6.
    /// </summary>
    [Header("--------Level0 Start--------")]
    public bool ModernKidsRoomAnimationFinished;

    public bool poundingMachine_TopDiscSolved;
    public bool poundingMachine_RollersSolved;
    public bool poundingMachine_KeyB1Taken;
    public bool poundingMachine_KeyB1Found;
    public bool poundingMachine_KeyB1Solved;



    [Header("--------Level2 Start--------")]
    public bool tableSkull_SkullTaken;
    public bool skullTomb_skullFound;
    public bool skullTomb_TombCoreSolved;
    public bool hourGlass_FlipBody;
    public bool hourGlass_CirclesSolved;
    public bool hourGlass_Roller1Solved;
    public bool hourGlass_Roller2Solved;
    public bool hourGlass_PointerTaken;
    public bool hourGlass_KeyDTaken;
    public bool balance_PointerFound;
    public bool balance_BalanceSolved;
    public bool balance_BtnSolved;
    public bool balance_PendulumTaken;
    public bool balance_KeyBTaken;
    public bool pyramid_PendulumFound;
    public bool pyramid_hookSolved;
    public bool pyramid_HorusEyeSolved;
    public bool pyramid_FourRollersSolved;
    public bool pyramid_LittleTriangleSolved;
    public bool pyramid_HidingKeyCDoorButtonPressed;
    public bool pyramid_KeyCTaken;
    public bool mirror_HourMinuteSolved;
    public bool mirror_KeyFound;
    public bool mirror_KeySolved;
    public bool mirror_PizzaSolved;
    public bool mirror_StickTaken;
    public bool mirror_StickFound;
    public bool mirror_PictureTurned;
    public bool mirror_BadgeTaken;
    public bool mirror_KeyATaken;
    public bool woodBox_BadgeFound;
    public bool woodBox_CoinSolved;
    public bool woodBox_KeyAFound;
    public bool woodBox_ChessSolved;
    public bool woodBox_KeyCFound;
    public bool woodBox_FilterTaken;
    public bool strangeBox_FilterFound;
    public bool strangeBox_RollersSolved;
    public bool strangeBox_TopDrawerSolved;
    public bool strangeBox_KeyBFound;
    public bool strangeBox_KeyBSolved;
    public bool strangeBox_MazSolved;
    public bool strangeBox_KeyDFound;
    public bool strangeBox_KeyDSolved;
    public bool strangeBox_BottomDrawerSolved;
    public bool digit4_RollersSolved;
    public bool digit4_EyeBallTaken;
    public bool stonePyramid_EyeBallSolved;
    public bool stonePyramid_JewelrySolved;
    public bool stonePyramid_SliderSolved;
    public bool stonePyramid_JiugonggeSolved;
    public bool stonePyramid_MirrorKeyTaken;

    [Header("--------Level3 Start--------")]

    public bool piscesBox_LeftSliderTaken;
    public bool piscesBox_TopRollerSolved;
    public bool piscesBox_LeftSliderFound;
    public bool piscesBox_RightSliderFound;
    public bool piscesBox_LeftSliderSolved;
    public bool piscesBox_RightSliderSolved;
    public bool piscesBox_BothSlidersSolved;
    public bool piscesBox_Key1Taken;
    public bool piscesBox_CoinFound;
    public bool piscesBox_Key1Found;
    public bool piscesBox_Key1Solved;
    public bool piscesBox_HandlersSolved;
    public bool piscesBox_ScrollTaken;






    public bool pillar_Key1Found;
    public bool pillar_Key1Solved;
    public bool pillar_AlphaSolved;
    public bool pillar_Key2Taken;
    public bool pillar_BaguaSolved;
    public bool pillar_CoinTaken;
    public bool pillar_Key1Taken;








    public bool shelf_StickSolved;
    public bool shelf_Digit4Solved;
    public bool shelf_KeYFound;
    public bool shelf_KeYSolved;
    public bool shelf_TwoRollerSolved;
    public bool shelf_DrillerKeyFound;
    public bool shelf_ThreeRollerSolved;
    public bool shelf_ConvexLensFound;
    public bool shelf_Circle5Solved;
    public bool shelf_SunKeyFound;
    public bool shelf_Key4Found;
    public bool shelf_Key4Solved;
    public bool shelf_StampSolved;
    public bool shelf_CompassFound;
    public bool microscope_DrillerKeyTaken;
    public bool microscope_LensFound;
    public bool microscope_NumbersSolved;
    public bool microscope_RollersSolved;
    public bool kitchenTable_BigFrame2Taken;
    public bool pictureFrame_BigFrame2Found;
    public bool pictureFrame_Key3Taken;
    public bool wing_DiamondTaken;
    public bool roundTable_Drawer3Solved;
    public bool roundTable_SliderRightTaken;
    public bool roundTable_Key3Found;
    public bool roundTable_Key3Solved;
    public bool roundTable_SunnyKeyFound;
    public bool roundTable_JiugonggeSolved;
    public bool roundTable_WingsTaken;
    public bool roundTable_Key4Taken;
    public bool roundTable_XKeyFound;
    public bool roundTable_AddNumSolved;
    public bool paper_paperPass;
    public bool sunnyKey_ButtonPressed;
    public bool lastMechanism_CompassFound;
    public bool lastMechanism_DiamondFound;
    public bool lastMechanism_XBottomTaken;
    public bool lastMechanism_XTopTaken;
    public bool lastMechanism_XBottomFound;
    public bool lastMechanism_XTopFound;
    public bool lastMechanism_XKeyTaken;

    /// <summary>
    /// Level1 group. It also holds the starBox flags, which Update copies right after the Level0
    /// pounding machine flags rather than with the rest of this group.
    /// </summary>
    [Header("--------Level1 Start--------")]
    public bool phono_switchOn;
    public bool phono_rollersPassed;
    public bool phono_buttonPressed;
    public bool phono_batteryTaken;
    public bool phono_magicTableStarterTaken;
    public bool phono_handlerFound;
    public bool phono_speakerFound;
    public bool phono_level1Solved;

    public bool starBox_treasureFound;
    public bool starBox_topDiscSolved;
    public bool starBox_doorASolved;
    public bool starBox_doorBSolved;
    public bool starBox_doorCSolved;
    public bool starBox_doorDSolved;
    public bool starBox_gearCenterHasBeenTaken;

    public bool pocketWatch_treasureTaken;
    public bool pocketWatch_gearCenterFound;
    public bool pocketWatch_rollerSolved;

    public bool cuckooClock_clockFaceFound;
    public bool cuckooClock_birdDoorSolved;

    public bool magicTable_magicTableStarterFound;
    public bool magicTable_keyBodyFound;
    public bool magicTable_keyBodyTaken;
    public bool magicTable_keyBodySolved;
    public bool magicTable_knobFound;
    public bool magicTable_knobSolved;
    public bool magicTable_DoorA_R_Solved;
    public bool magicTable_DoorA_L_Solved;
    public bool magicTable_DoorB_R_Solved;
    public bool magicTable_DoorB_L_Solved;
    public bool magicTable_DoorC_R_Solved;
    public bool magicTable_DoorC_L_Solved;
    public bool magicTable_TableSolved;
    public bool keyBody_passed;

    public bool slotMachine_batteryFound;
    public bool slotMachine_coin1Down;
    public bool slotMachine_coin2Down;
    public bool slotMachine_coin3Down;
    public bool slotMachine_drawerOpen;
    public bool slotMachine_actientPhoneHandleTaken;

    public bool acientPhone_Handler2Found;
    public bool acientPhone_Handler2Spun;
    public bool crab_LeftFingerSolved;
    public bool crab_LeftArmSolved;
    public bool crab_RightFingerSolved;
    public bool crab_RightArmSolved;
    public bool crab_CoverOpened;
    public bool crab_ClockFaceTaken;
    public bool horse_sliderSolved;
    public bool horse_tailSolved;
    public bool horse_rollerSolved;
    public bool horse_scrollTaken;
    public bool shark_tailSolved;
    public bool shark_noseSolved;
    public bool shark_phonoHandlerTaken;

    public bool giraffe_NeckSliderSolved;
    public bool giraffe_HeadSolved;
    public bool giraffe_BodySliderSolved;
    public bool giraffe_PhonoSpeakerTaken;
    public bool giraffe_MagicTableKnobTaken;

    /// <summary>
    /// Level4 group. Its flags are the last ones Update copies, ending with
    /// mazRoomSolved_MazRoomSolved.
    /// </summary>
    [Header("--------Level4 Start--------")]

    public bool rollingMachine_FrontPanelSolved;
    public bool rollingMachine_RightPanelSolved;
    public bool rollingMachine_LeftPanelSolved;
    public bool rollingMachine_BottomSolved;
    public bool rollingMachine_KeyA1Taken;

    public bool radioMachine_RadioStickFound;
    public bool radioMachine_KeyA1Found;
    public bool radioMachine_PokerSolved;
    public bool radioMachine_WindMillStickTaken;
    public bool radioMachine_ScrewsSolved;
    public bool radioMachine_Spinner9Solved;
    public bool radioMachine_NumGameSolved;

    public bool windMill_RadioStickTaken;
    public bool windMill_StickFound;
    public bool windMill_StickSolved;
    public bool windMill_NumGameSolved;
    public bool windMill_CoinFound;
    public bool windMill_FilmTaken;

    public bool projector_CoinFound;
    public bool projector_TopCapSolved;
    public bool projector_FilmSliderSolved;
    public bool projector_FilmFound;
    public bool projector_RollersSolved;
    public bool projector_MetalSliderSolved;
    public bool projector_ScrewDriverTaken;

    public bool book_CubeHorseTaken;
    public bool book_GameSolved;

    public bool sphere_CircleSolved;
    public bool sphere_SliderSolved;
    public bool sphere_KeyA2Taken;
    public bool sphere_KeyA2Found;
    public bool sphere_KeyA2Solved;
    public bool sphere_KeyA3Taken;

    public bool churchOrgan_KeyA3Found;
    public bool churchOrgan_KeyA3Solved;
    public bool churchOrgan_Game1Solved;
    public bool churchOrgan_Game2Solved;
    public bool churchOrgan_Game3Solved;
    public bool churchOrgan_Game4Solved;
    public bool churchOrgan_MainRollerSolved;
    public bool churchOrgan_MazSolved;
    public bool mazRoomSolved_MazRoomSolved;



    /// <summary>
    /// Unity runs every Awake in a scene before any Start. Other scripts' Start methods, including
    /// the one below, can therefore already read Data.LevelManager and the filled Data.sceneValue.
    /// </summary>
    void Awake()
    {
        // Data is reached through its type name, so this is static state that lives past the
        // scene. If several DebugGame instances wake, the reference left here comes from whichever
        // Awake ran last.
        Data.LevelManager = this.gameObject;
        // Clearing first lets Awake run again, for example when a scene holding this component
        // loads a second time. Without it, Add would meet keys already in the table, and the
        // standard keyed collections reject those with an exception.
        Data.sceneValue.Clear();
        // Each scene name maps to a fixed number from 0 to 12. Lookups by name must use these
        // exact strings, with the same case.
        Data.sceneValue.Add("splashScreen", 0);
        Data.sceneValue.Add("menu_SelectProfile", 1);
        Data.sceneValue.Add("Level0", 2);
        Data.sceneValue.Add("Level2", 3);
        Data.sceneValue.Add("Level3", 4);
        // The numbers do not follow the level names. Level1 maps to 5, while Level2 maps to 3 and
        // Level3 maps to 4.
        Data.sceneValue.Add("Level1", 5);
        Data.sceneValue.Add("Level4", 6);
        Data.sceneValue.Add("menu_Main", 7);
        Data.sceneValue.Add("menu_ChangeProfile", 8);
        Data.sceneValue.Add("menu_AreYouSure", 9);
        Data.sceneValue.Add("menu_Options", 10);
        Data.sceneValue.Add("menu_ResetGame", 11);
        Data.sceneValue.Add("ending", 12);
    }

    /// <summary>
    /// Both branches do the same three steps in the same order: load, assign the scene, save. They
    /// differ only in whether the unnamed or the named overloads of SaveFilesSecurity.Load and Save
    /// are called.
    /// </summary>
    void Start()
    {
        // The branch is chosen by comparing Data.curFileName with the empty string. Any other
        // name, whatever its content, goes to the named overloads.
        if (Data.curFileName.Equals(""))
        {
            SaveFilesSecurity.Load();
            // sceneInFile is set after the load and before the save, so whatever the load left in
            // it is replaced by Data.curScene before anything is written.
            Data.sceneInFile = Data.curScene;
            SaveFilesSecurity.Save();
        }
        else if (!Data.curFileName.Equals(""))
        {
            // With a file name, the same Data.curFileName is passed to both Load and Save, so the
            // read and the write use the same named file.
            SaveFilesSecurity.Load(Data.curFileName);
            Data.sceneInFile = Data.curScene;
            SaveFilesSecurity.Save(Data.curFileName);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The null check guards every read of the bag in this block. When the bag is null the five
        // slots keep their last values, and the flag copies further down still run.
        if (Data.toolBarBag != null)
        {
            // Worked example for a bag growing 0, 1, 2. At count 1, toolBag0 takes index 0 and
            // toolBag1 is cleared. At count 2, toolBag1 takes index 1 and toolBag2 is cleared,
            // while toolBag0 keeps the value from the earlier frame.
            if (Data.toolBarBag.Count == 1)
            {
                // The cast needs the element to be a string or null. Any other stored type throws
                // InvalidCastException here and ends this frame's Update.
                toolBag0 = (string)Data.toolBarBag[0];
            }
            else if (Data.toolBarBag.Count == 0)
            {
                // An empty bag clears only toolBag0. Each higher slot is cleared only on a frame
                // where the count equals that slot's own index.
                toolBag0 = null;
            }

            // This check is separate from the one above, not an else branch. So at count 1 the
            // same frame both writes toolBag0 and clears toolBag1.
            if (Data.toolBarBag.Count == 2)
            {
                toolBag1 = (string)Data.toolBarBag[1];
            }
            else if (Data.toolBarBag.Count == 1)
            {
                toolBag1 = null;
            }
            // Example for count 3: toolBag2 takes index 2 and toolBag3 is cleared. toolBag0,
            // toolBag1 and toolBag4 are left as they were.
            if (Data.toolBarBag.Count == 3)
            {
                toolBag2 = (string)Data.toolBarBag[2];
            }
            else if (Data.toolBarBag.Count == 2)
            {
                toolBag2 = null;
            }
            if (Data.toolBarBag.Count == 4)
            {
                toolBag3 = (string)Data.toolBarBag[3];
            }
            else if (Data.toolBarBag.Count == 3)
            {
                toolBag3 = null;
            }
            // Counts above 5 match none of these checks, so no slot changes. Entries from index 5
            // on are never shown in these fields.
            if (Data.toolBarBag.Count == 5)
            {
                toolBag4 = (string)Data.toolBarBag[4];
            }
            else if (Data.toolBarBag.Count == 4)
            {
                toolBag4 = null;
            }
        }

        // From here each field is overwritten from its Data counterpart on every frame. A value
        // typed into the Inspector during play therefore lasts only until the next Update.
        curScene = Data.curScene;
        curFileName = Data.curFileName;

        // Each copy is a plain assignment with no change check. A flag that Data sets back to
        // false is also false here on the next frame.
        ModernKidsRoomAnimationFinished = Data.ModernKidsRoomAnimationFinished;

        poundingMachine_TopDiscSolved = Data.poundingMachine_TopDiscSolved;
        poundingMachine_RollersSolved = Data.poundingMachine_RollersSolved;
        poundingMachine_KeyB1Taken = Data.poundingMachine_KeyB1Taken;
        poundingMachine_KeyB1Found = Data.poundingMachine_KeyB1Found;
        poundingMachine_KeyB1Solved = Data.poundingMachine_KeyB1Solved;

        starBox_treasureFound = Data.starBox_treasureFound;
        starBox_topDiscSolved = Data.starBox_topDiscSolved;
        starBox_doorASolved = Data.starBox_doorASolved;
        starBox_doorBSolved = Data.starBox_doorBSolved;
        starBox_doorCSolved = Data.starBox_doorCSolved;
        starBox_doorDSolved = Data.starBox_doorDSolved;
        starBox_gearCenterHasBeenTaken = Data.starBox_gearCenterHasBeenTaken;

        phono_switchOn = Data.phono_switchOn;
        // The names differ here: phono_rollersPassed takes its value from
        // Data.phono_rollersSolved. A search for rollersPassed in Data finds no source.
        phono_rollersPassed = Data.phono_rollersSolved;
        phono_buttonPressed = Data.phono_buttonPressed;
        phono_batteryTaken = Data.phono_batteryTaken;
        phono_magicTableStarterTaken = Data.phono_magicTableStarterTaken;
        phono_handlerFound = Data.phono_handlerFound;
        phono_speakerFound = Data.phono_speakerFound;
        phono_level1Solved = Data.phono_level1Solved;



        // The names differ here: pocketWatch_treasureTaken reads
        // Data.pocketWatch_treasureHasBeenTaken.
        pocketWatch_treasureTaken = Data.pocketWatch_treasureHasBeenTaken;
        pocketWatch_gearCenterFound = Data.pocketWatch_gearCenterFound;
        pocketWatch_rollerSolved = Data.pocketWatch_rollerSolved;
        cuckooClock_clockFaceFound = Data.cuckooClock_clockFaceFound;
        cuckooClock_birdDoorSolved = Data.cuckooClock_birdDoorSolved;

        magicTable_magicTableStarterFound = Data.magicTable_magicTableStarterFound;
        magicTable_keyBodyFound = Data.magicTable_keyBodyFound;
        magicTable_keyBodyTaken = Data.magicTable_keyBodyTaken;
        magicTable_keyBodySolved = Data.magicTable_keyBodySolved;
        magicTable_knobFound = Data.magicTable_knobFound;
        magicTable_knobSolved = Data.magicTable_knobSolved;
        magicTable_DoorA_R_Solved = Data.magicTable_DoorA_R_Solved;
        magicTable_DoorA_L_Solved = Data.magicTable_DoorA_L_Solved;
        magicTable_DoorB_R_Solved = Data.magicTable_DoorB_R_Solved;
        magicTable_DoorB_L_Solved = Data.magicTable_DoorB_L_Solved;
        magicTable_DoorC_R_Solved = Data.magicTable_DoorC_R_Solved;
        magicTable_DoorC_L_Solved = Data.magicTable_DoorC_L_Solved;
        magicTable_TableSolved = Data.magicTable_TableSolved;
        keyBody_passed = Data.keyBody_passed;

        slotMachine_batteryFound = Data.slotMachine_batteryFound;
        slotMachine_coin1Down = Data.slotMachine_coin1Down;
        slotMachine_coin2Down = Data.slotMachine_coin2Down;
        slotMachine_coin3Down = Data.slotMachine_coin3Down;
        slotMachine_drawerOpen = Data.slotMachine_drawerOpen;
        slotMachine_actientPhoneHandleTaken = Data.slotMachine_actientPhoneHandleTaken;
        acientPhone_Handler2Found = Data.acientPhone_Handler2Found;
        acientPhone_Handler2Spun = Data.acientPhone_Handler2Spun;
        crab_LeftFingerSolved = Data.crab_LeftFingerSolved;
        crab_LeftArmSolved = Data.crab_LeftArmSolved;
        crab_RightFingerSolved = Data.crab_RightFingerSolved;
        crab_RightArmSolved = Data.crab_RightArmSolved;
        crab_CoverOpened = Data.crab_CoverOpened;
        crab_ClockFaceTaken = Data.crab_ClockFaceTaken;
        horse_sliderSolved = Data.horse_sliderSolved;
        horse_tailSolved = Data.horse_tailSolved;
        horse_rollerSolved = Data.horse_rollerSolved;
        horse_scrollTaken = Data.horse_scrollTaken;
        shark_tailSolved = Data.shark_tailSolved;
        shark_noseSolved = Data.shark_noseSolved;
        shark_phonoHandlerTaken = Data.shark_phonoHandlerTaken;
        giraffe_NeckSliderSolved = Data.giraffe_NeckSliderSolved;
        giraffe_HeadSolved = Data.giraffe_HeadSolved;
        giraffe_BodySliderSolved = Data.giraffe_BodySliderSolved;
        giraffe_PhonoSpeakerTaken = Data.giraffe_PhonoSpeakerTaken;
        giraffe_MagicTableKnobTaken = Data.giraffe_MagicTableKnobTaken;

        // The Level2 copies come after the Level1 group. The copy order in Update does not match
        // the order of the headers on the fields.
        tableSkull_SkullTaken = Data.tableSkull_SkullTaken;
        skullTomb_skullFound = Data.skullTomb_skullFound;
        skullTomb_TombCoreSolved = Data.skullTomb_TombCoreSolved;

        hourGlass_FlipBody = Data.hourGlass_FlipBody;
        hourGlass_CirclesSolved = Data.hourGlass_CirclesSolved;
        hourGlass_Roller1Solved = Data.hourGlass_Roller1Solved;
        hourGlass_Roller2Solved = Data.hourGlass_Roller2Solved;
        hourGlass_PointerTaken = Data.hourGlass_PointerTaken;
        hourGlass_KeyDTaken = Data.hourGlass_KeyDTaken;

        balance_PointerFound = Data.balance_PointerFound;
        balance_BalanceSolved = Data.balance_BalanceSolved;
        balance_BtnSolved = Data.balance_BtnSolved;
        balance_PendulumTaken = Data.balance_PendulumTaken;
        balance_KeyBTaken = Data.balance_KeyBTaken;

        pyramid_PendulumFound = Data.pyramid_PendulumFound;
        pyramid_hookSolved = Data.pyramid_hookSolved;
        pyramid_HorusEyeSolved = Data.pyramid_HorusEyeSolved;
        pyramid_FourRollersSolved = Data.pyramid_FourRollersSolved;
        pyramid_LittleTriangleSolved = Data.pyramid_LittleTriangleSolved;
        pyramid_HidingKeyCDoorButtonPressed = Data.pyramid_HidingKeyCDoorButtonPressed;
        pyramid_KeyCTaken = Data.pyramid_KeyCTaken;

        mirror_HourMinuteSolved = Data.mirror_HourMinuteSolved;
        mirror_KeyFound = Data.mirror_KeyFound;
        mirror_KeySolved = Data.mirror_KeySolved;
        mirror_PizzaSolved = Data.mirror_PizzaSolved;
        mirror_StickTaken = Data.mirror_StickTaken;
        mirror_StickFound = Data.mirror_StickFound;
        mirror_PictureTurned = Data.mirror_PictureTurned;
        mirror_BadgeTaken = Data.mirror_BadgeTaken;
        mirror_KeyATaken = Data.mirror_KeyATaken;

        woodBox_BadgeFound = Data.woodBox_BadgeFound;
        woodBox_CoinSolved = Data.woodBox_CoinSolved;
        woodBox_KeyAFound = Data.woodBox_KeyAFound;
        woodBox_ChessSolved = Data.woodBox_ChessSolved;
        woodBox_KeyCFound = Data.woodBox_KeyCFound;
        woodBox_FilterTaken = Data.woodBox_FilterTaken;

        strangeBox_FilterFound = Data.strangeBox_FilterFound;
        strangeBox_RollersSolved = Data.strangeBox_RollersSolved;
        strangeBox_TopDrawerSolved = Data.strangeBox_TopDrawerSolved;
        strangeBox_KeyBFound = Data.strangeBox_KeyBFound;
        strangeBox_KeyBSolved = Data.strangeBox_KeyBSolved;
        strangeBox_MazSolved = Data.strangeBox_MazSolved;
        strangeBox_KeyDFound = Data.strangeBox_KeyDFound;
        strangeBox_KeyDSolved = Data.strangeBox_KeyDSolved;
        strangeBox_BottomDrawerSolved = Data.strangeBox_BottomDrawerSolved;

        digit4_RollersSolved = Data.digit4_RollersSolved;
        digit4_EyeBallTaken = Data.digit4_EyeBallTaken;

        stonePyramid_EyeBallSolved = Data.stonePyramid_EyeBallSolved;
        stonePyramid_JewelrySolved = Data.stonePyramid_JewelrySolved;
        stonePyramid_SliderSolved = Data.stonePyramid_SliderSolved;
        stonePyramid_JiugonggeSolved = Data.stonePyramid_JiugonggeSolved;
        stonePyramid_MirrorKeyTaken = Data.stonePyramid_MirrorKeyTaken;




        piscesBox_LeftSliderTaken = Data.piscesBox_LeftSliderTaken;
        piscesBox_TopRollerSolved = Data.piscesBox_TopRollerSolved;
        piscesBox_LeftSliderFound = Data.piscesBox_LeftSliderFound;
        piscesBox_RightSliderFound = Data.piscesBox_RightSliderFound;
        piscesBox_LeftSliderSolved = Data.piscesBox_LeftSliderSolved;
        piscesBox_RightSliderSolved = Data.piscesBox_RightSliderSolved;
        piscesBox_BothSlidersSolved = Data.piscesBox_BothSlidersSolved;
        piscesBox_Key1Taken = Data.piscesBox_Key1Taken;
        piscesBox_CoinFound = Data.piscesBox_CoinFound;
        piscesBox_Key1Found = Data.piscesBox_Key1Found;
        piscesBox_Key1Solved = Data.piscesBox_Key1Solved;
        piscesBox_HandlersSolved = Data.piscesBox_HandlersSolved;
        piscesBox_ScrollTaken = Data.piscesBox_ScrollTaken;

        pillar_Key1Found = Data.pillar_Key1Found;
        pillar_Key1Solved = Data.pillar_Key1Solved;
        pillar_AlphaSolved = Data.pillar_AlphaSolved;
        pillar_Key2Taken = Data.pillar_Key2Taken;
        pillar_BaguaSolved = Data.pillar_BaguaSolved;
        pillar_CoinTaken = Data.pillar_CoinTaken;
        pillar_Key1Taken = Data.pillar_Key1Taken;





        shelf_StickSolved = Data.shelf_StickSolved;
        shelf_Digit4Solved = Data.shelf_Digit4Solved;
        // Despite the KeY spelling, shelf_KeYFound and shelf_KeYSolved take their values from
        // Data.shelf_Key2Found and Data.shelf_Key2Solved.
        shelf_KeYFound = Data.shelf_Key2Found;
        shelf_KeYSolved = Data.shelf_Key2Solved;
        shelf_TwoRollerSolved = Data.shelf_TwoRollerSolved;
        shelf_DrillerKeyFound = Data.shelf_DrillerKeyFound;
        shelf_ThreeRollerSolved = Data.shelf_ThreeRollerSolved;
        shelf_ConvexLensFound = Data.shelf_ConvexLensFound;
        shelf_Circle5Solved = Data.shelf_Circle5Solved;
        shelf_SunKeyFound = Data.shelf_SunKeyFound;
        shelf_Key4Found = Data.shelf_Key4Found;
        shelf_Key4Solved = Data.shelf_Key4Solved;
        shelf_StampSolved = Data.shelf_StampSolved;
        shelf_CompassFound = Data.shelf_CompassFound;
        microscope_DrillerKeyTaken = Data.microscope_DrillerKeyTaken;
        microscope_LensFound = Data.microscope_LensFound;
        microscope_NumbersSolved = Data.microscope_NumbersSolved;
        microscope_RollersSolved = Data.microscope_RollersSolved;
        kitchenTable_BigFrame2Taken = Data.kitchenTable_BigFrame2Taken;
        pictureFrame_BigFrame2Found = Data.pictureFrame_BigFrame2Found;
        pictureFrame_Key3Taken = Data.pictureFrame_Key3Taken;
        wing_DiamondTaken = Data.wing_DiamondTaken;
        roundTable_Drawer3Solved = Data.roundTable_Drawer3Solved;
        roundTable_SliderRightTaken = Data.roundTable_SliderRightTaken;
        roundTable_Key3Found = Data.roundTable_Key3Found;
        roundTable_Key3Solved = Data.roundTable_Key3Solved;
        roundTable_SunnyKeyFound = Data.roundTable_SunnyKeyFound;
        roundTable_JiugonggeSolved = Data.roundTable_JiugonggeSolved;
        roundTable_WingsTaken = Data.roundTable_WingsTaken;
        roundTable_Key4Taken = Data.roundTable_Key4Taken;
        roundTable_XKeyFound = Data.roundTable_XKeyFound;
        roundTable_AddNumSolved = Data.roundTable_AddNumSolved;

        lastMechanism_CompassFound = Data.lastMechanism_CompassFound;
        lastMechanism_DiamondFound = Data.lastMechanism_DiamondFound;
        lastMechanism_XBottomTaken = Data.lastMechanism_XBottomTaken;
        lastMechanism_XTopTaken = Data.lastMechanism_XTopTaken;
        lastMechanism_XBottomFound = Data.lastMechanism_XBottomFound;
        lastMechanism_XTopFound = Data.lastMechanism_XTopFound;
        lastMechanism_XKeyTaken = Data.lastMechanism_XKeyTaken;
        paper_paperPass = Data.paper_paperPass;
        sunnyKey_ButtonPressed = Data.sunnyKey_ButtonPressed;


        // The Level4 copies come last. Like the others, they run on every frame whether or not
        // anything in Data changed.
        rollingMachine_FrontPanelSolved = Data.rollingMachine_FrontPanelSolved;
        rollingMachine_RightPanelSolved = Data.rollingMachine_RightPanelSolved;
        rollingMachine_LeftPanelSolved = Data.rollingMachine_LeftPanelSolved;
        rollingMachine_BottomSolved = Data.rollingMachine_BottomSolved;
        rollingMachine_KeyA1Taken = Data.rollingMachine_KeyA1Taken;

        radioMachine_RadioStickFound = Data.radioMachine_RadioStickFound;
        radioMachine_KeyA1Found = Data.radioMachine_KeyA1Found;
        radioMachine_PokerSolved = Data.radioMachine_PokerSolved;
        radioMachine_WindMillStickTaken = Data.radioMachine_WindMillStickTaken;
        radioMachine_ScrewsSolved = Data.radioMachine_ScrewsSolved;
        radioMachine_Spinner9Solved = Data.radioMachine_Spinner9Solved;
        radioMachine_NumGameSolved = Data.radioMachine_NumGameSolved;

        windMill_RadioStickTaken = Data.windMill_RadioStickTaken;
        windMill_StickFound = Data.windMill_StickFound;
        windMill_StickSolved = Data.windMill_StickSolved;
        windMill_NumGameSolved = Data.windMill_NumGameSolved;
        windMill_CoinFound = Data.windMill_CoinFound;
        windMill_FilmTaken = Data.windMill_FilmTaken;

        projector_CoinFound = Data.projector_CoinFound;
        projector_TopCapSolved = Data.projector_TopCapSolved;
        projector_FilmSliderSolved = Data.projector_FilmSliderSolved;
        projector_FilmFound = Data.projector_FilmFound;
        projector_RollersSolved = Data.projector_RollersSolved;
        projector_MetalSliderSolved = Data.projector_MetalSliderSolved;
        projector_ScrewDriverTaken = Data.projector_ScrewDriverTaken;

        book_CubeHorseTaken = Data.book_CubeHorseTaken;
        book_GameSolved = Data.book_GameSolved;

        sphere_CircleSolved = Data.sphere_CircleSolved;
        sphere_SliderSolved = Data.sphere_SliderSolved;
        sphere_KeyA2Taken = Data.sphere_KeyA2Taken;
        sphere_KeyA2Found = Data.sphere_KeyA2Found;
        sphere_KeyA2Solved = Data.sphere_KeyA2Solved;
        sphere_KeyA3Taken = Data.sphere_KeyA3Taken;

        churchOrgan_KeyA3Found = Data.churchOrgan_KeyA3Found;
        churchOrgan_KeyA3Solved = Data.churchOrgan_KeyA3Solved;
        churchOrgan_Game1Solved = Data.churchOrgan_Game1Solved;
        churchOrgan_Game2Solved = Data.churchOrgan_Game2Solved;
        churchOrgan_Game3Solved = Data.churchOrgan_Game3Solved;
        churchOrgan_Game4Solved = Data.churchOrgan_Game4Solved;
        churchOrgan_MainRollerSolved = Data.churchOrgan_MainRollerSolved;
        churchOrgan_MazSolved = Data.churchOrgan_MazSolved;
        // This is the last copy. A Data flag shows in the Inspector only once it has both a public
        // field above and an assignment in this method.
        mazRoomSolved_MazRoomSolved = Data.mazRoomSolved_MazRoomSolved;
    }
}
