/*
 * Static store for game-wide state. It holds profile slot names, the current profile and scene,
 * camera and UI references, lookup tables, and a long run of boolean progress flags. Static fields
 * belong to the type, not to any scene object, so their values persist across scene loads until
 * some code assigns new ones. Btn_SelectProfile reads and writes the profile slots, curFileName
 * and sceneInFile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// A static class cannot be instantiated; every script reaches the same single set of fields
/// through Data.
/// </summary>
public static class Data {
	
	/// <summary>
	/// Object references here start null and hold nothing until some script assigns them.
	/// </summary>
	public static GameObject ExDynamicObjects;
	
	//screen fader
	public static Image screenFadeInWhite;
	/// <summary>
	/// Null until assigned, so any code that uses them must run after that assignment.
	/// </summary>
	public static Image screenFadeInBlack;

	//saved data for profiles
	public static string file1 = "New Profile";
	/// <summary>
	/// "New Profile" is the empty-slot marker Btn_SelectProfile compares against. A name it stores
	/// is upper-cased, alphanumeric and at most 14 characters.
	/// </summary>
	public static string file2 = "New Profile";
	public static string file3 = "New Profile";

	//current profile name and current scene
	public static string curFileName = string.Empty;
	/// <summary>
	/// Btn_SelectProfile sets curFileName to a new slot's name and sets sceneInFile to "Level0" for
	/// that new profile.
	/// </summary>
	public static string curScene = string.Empty;
	public static string sceneInFile = string.Empty;

	//levels game objects
	public static GameObject LevelManager;
	
	/// <summary>
	/// Current camera system and camera; the prevActivate pair below keeps an earlier pair. All
	/// start null.
	/// </summary>
	public static GameObject activateCamSys = null;
	public static Camera activateCamera = null;
	
	//cameras
	public static GameObject swiperCamera;
	public static GameObject prevActivateCamSys = null;
	public static Camera prevActivateCamera = null;
	public static GameObject currentCamSys = null;
	
	/// <summary>
	/// All of these flags start false.
	/// </summary>
	public static bool cannotTouch = false;
	public static bool transiting = false;
	
	/// <summary>
	/// These start at 0; float division by them before they are set yields infinity or NaN instead
	/// of throwing.
	/// </summary>
	public static float screenWidth = 0f;
	public static float screenHeight = 0f;
	public static float ratio = 0f;
	public static bool draggingUI = false;
	public static bool isFading = false;
	
	/// <summary>
	/// Of the collections here, only toolBarBag and sceneValue are created up front. The rest are
	/// null until assigned, so readers need a null check or must run after setup.
	/// </summary>
	public static ArrayList toolBar5Frames_MouseDown = null;
	public static bool toolBarMouseDown = false;
	public static bool gamePaused = false;
	
	public static bool attachingSwiperCameraToOrbitCam = false;
	
	/// <summary>
	/// ArrayList stores elements as object, so each read needs a cast to the real type.
	/// </summary>
	public static ArrayList toolBarBag = new ArrayList();
	
	public static ArrayList Pillars = null;
	public static ArrayList KeyAs = null;
	
	/// <summary>
	/// Hashtable keys and values are object-typed; indexing a missing key returns null rather than
	/// throwing.
	/// </summary>
	public static Hashtable sceneValue = new Hashtable();
	public static bool stopTouching = false;
	public static Hashtable removeableObjects = null;
	
	//camera path
	public static Hashtable CameraPaths = null;
	public static bool curCamPathIsPlaying = false;
	/// <summary>
	/// Starts at none; its type is the GameProjectState enum declared at the end of this class.
	/// </summary>
	public static GameProjectState gameProjectState = GameProjectState.none;
	public static CameraPathAnimator curCameraPath = null;
	
	//camera system
	public static Hashtable CameraSystems = null;
	
	/// <summary>
	/// Starts false and is not changed anywhere in this class.
	/// </summary>
	public static bool CameraSystemsAreReady = false;
	public static Hashtable Cameras = null;
	public static Hashtable Images = null;
	public static Hashtable MenuImages = null;
	public static Hashtable sprites = null;
	public static Hashtable frameA = null;
	
	//which camera sys is current active in current scene
	public static Hashtable WhichCameraSysIsActive = null;

	//single room
	public static ArrayList GameObjectInSmallRoom = null;
	
	//showing hidden stair
	public static bool readyToGo = false;
	
	//sound for animation drone quiter
	public static bool startDroneSoundForAnimation = false;
	public static bool droneSoundQuiter = false;
	
	public static bool music2FadeOut = false;
	public static bool startMusic3 = false;
	
	//sceens show up when level 5 is started
	public static bool showingChapter = false;	
	
	//retract hand
	public static bool pinching = false;
	
	/// <summary>
	/// Progress flags, each named with an object prefix and a step. All start false, and nothing in
	/// this class sets them back, so a new run needs explicit assignments.
	/// </summary>
	public static bool ModernKidsRoomAnimationFinished = false;
	public static bool poundingMachine_TopDiscSolved = false;
	public static bool poundingMachine_RollersSolved = false;
	public static bool poundingMachine_KeyB1Taken = false;
	public static bool poundingMachine_KeyB1Found = false;
	public static bool poundingMachine_KeyB1Solved = false;
	public static bool starBox_treasureFound = false;
	public static bool starBox_topDiscSolved = false;
	public static bool starBox_doorASolved = false;
	public static bool starBox_doorBSolved = false;
	public static bool starBox_doorCSolved = false;
	public static bool starBox_doorDSolved = false;
	public static bool starBox_gearCenterHasBeenTaken = false;
	public static bool phono_rollersSolved = false;
	public static bool phono_buttonPressed = false;
	public static bool phono_switchOn = false;
	public static bool phono_batteryTaken = false;
	public static bool phono_magicTableStarterTaken = false;
	public static bool phono_handlerFound = false;
	public static bool phono_speakerFound = false;
	public static bool phono_level1Solved = false;
	public static bool pocketWatch_treasureHasBeenTaken = false;
	public static bool pocketWatch_gearCenterFound = false;
	public static bool pocketWatch_rollerSolved = false;
	public static bool cuckooClock_clockFaceFound = false;
	public static bool cuckooClock_birdDoorSolved = false;
	public static bool magicTable_magicTableStarterFound = false;
	public static bool magicTable_keyBodyTaken = false;
	public static bool magicTable_keyBodyFound = false;
	public static bool magicTable_keyBodySolved = false;
	public static bool magicTable_knobFound = false;
	public static bool magicTable_knobSolved = false;
	public static bool magicTable_DoorA_R_Solved = false;
	public static bool magicTable_DoorA_L_Solved = false;
	public static bool magicTable_DoorB_R_Solved = false;
	public static bool magicTable_DoorB_L_Solved = false;
	public static bool magicTable_DoorC_R_Solved = false;
	public static bool magicTable_DoorC_L_Solved = false;
	public static bool magicTable_TableSolved = false;
	public static bool keyBody_passed = false;
	public static bool slotMachine_batteryFound = false;
	public static bool slotMachine_coin1Down = false;
	public static bool slotMachine_coin2Down = false;
	public static bool slotMachine_coin3Down = false;
	public static bool slotMachine_drawerOpen = false;
	public static bool slotMachine_actientPhoneHandleTaken = false;
	public static bool acientPhone_Handler2Found = false;
	public static bool acientPhone_Handler2Spun = false;
	public static bool crab_LeftFingerSolved = false;
	public static bool crab_LeftArmSolved = false;
	public static bool crab_RightFingerSolved = false;
	public static bool crab_RightArmSolved = false;
	public static bool crab_CoverOpened = false;
	public static bool crab_ClockFaceTaken = false;
	public static bool horse_sliderSolved = false;
	public static bool horse_tailSolved = false;
	public static bool horse_rollerSolved = false;
	public static bool horse_scrollTaken = false;
	public static bool shark_tailSolved = false;
	public static bool shark_noseSolved = false;
	public static bool shark_phonoHandlerTaken = false;
	public static bool giraffe_NeckSliderSolved = false;
	public static bool giraffe_HeadSolved = false;
	public static bool giraffe_BodySliderSolved = false;
	public static bool giraffe_PhonoSpeakerTaken = false;
	public static bool giraffe_MagicTableKnobTaken = false;
	public static bool tableSkull_SkullTaken = false;
	public static bool skullTomb_skullFound = false;
	public static bool skullTomb_TombCoreSolved = false;
	public static bool hourGlass_FlipBody = false;
	public static bool hourGlass_CirclesSolved = false;
	public static bool hourGlass_Roller1Solved = false;
	public static bool hourGlass_Roller2Solved = false;
	public static bool hourGlass_PointerTaken = false;
	public static bool hourGlass_KeyDTaken = false;
	public static bool balance_PointerFound = false;
	public static bool balance_BalanceSolved = false;
	public static bool balance_BtnSolved = false;
	public static bool balance_PendulumTaken = false;
	public static bool balance_KeyBTaken = false;
	public static bool pyramid_PendulumFound = false;
	public static bool pyramid_hookSolved = false;
	public static bool pyramid_HorusEyeSolved = false;
	public static bool pyramid_FourRollersSolved = false;
	public static bool pyramid_LittleTriangleSolved = false;
	public static bool pyramid_HidingKeyCDoorButtonPressed = false;
	public static bool pyramid_KeyCTaken = false;
	public static bool mirror_HourMinuteSolved = false;
	public static bool mirror_KeyFound = false;
	public static bool mirror_KeySolved = false;
	public static bool mirror_PizzaSolved = false;
	public static bool mirror_StickTaken = false;
	public static bool mirror_StickFound = false;
	public static bool mirror_PictureTurned = false;
	public static bool mirror_BadgeTaken = false;
	public static bool mirror_KeyATaken = false;
	public static bool woodBox_BadgeFound = false;
	public static bool woodBox_CoinSolved = false;
	public static bool woodBox_KeyAFound = false;
	public static bool woodBox_ChessSolved = false;
	public static bool woodBox_KeyCFound = false;
	public static bool woodBox_FilterTaken = false;
	public static bool strangeBox_FilterFound = false;
	public static bool strangeBox_RollersSolved = false;
	public static bool strangeBox_TopDrawerSolved = false;
	public static bool strangeBox_KeyBFound = false;
	public static bool strangeBox_KeyBSolved = false;
	public static bool strangeBox_MazSolved = false;
	public static bool strangeBox_KeyDFound = false;
	public static bool strangeBox_KeyDSolved = false;
	public static bool strangeBox_BottomDrawerSolved = false;
	public static bool digit4_RollersSolved = false;
	public static bool digit4_EyeBallTaken = false;
	public static bool stonePyramid_EyeBallSolved = false;
	public static bool stonePyramid_JewelrySolved = false;
	public static bool stonePyramid_SliderSolved = false;
	public static bool stonePyramid_JiugonggeSolved = false;
	public static bool stonePyramid_MirrorKeyTaken = false;
	public static bool piscesBox_LeftSliderTaken = false;
	public static bool piscesBox_TopRollerSolved = false;
	public static bool piscesBox_LeftSliderFound = false;
	public static bool piscesBox_RightSliderFound = false;
	public static bool piscesBox_LeftSliderSolved = false;
	public static bool piscesBox_RightSliderSolved = false;
	public static bool piscesBox_BothSlidersSolved = false;
	public static bool piscesBox_Key1Taken = false;
	public static bool piscesBox_CoinFound = false;
	public static bool piscesBox_Key1Found = false;
	public static bool piscesBox_Key1Solved = false;
	public static bool piscesBox_HandlersSolved = false;
	public static bool piscesBox_ScrollTaken = false;
	public static bool pillar_Key1Found = false;
	public static bool pillar_Key1Solved = false;
	public static bool pillar_AlphaSolved = false;
	public static bool pillar_Key2Taken = false;
	public static bool pillar_BaguaSolved = false;
	public static bool pillar_CoinTaken = false;
	public static bool pillar_Key1Taken = false;
	public static bool shelf_StickSolved = false;
	public static bool shelf_Digit4Solved = false;
	public static bool shelf_Key2Found = false;
	public static bool shelf_Key2Solved = false;
	public static bool shelf_TwoRollerSolved = false;
	public static bool shelf_DrillerKeyFound = false;
	public static bool shelf_ThreeRollerSolved = false;
	public static bool shelf_ConvexLensFound = false;
	public static bool shelf_Circle5Solved = false;
	public static bool shelf_SunKeyFound = false;
	public static bool shelf_Key4Found = false;
	public static bool shelf_Key4Solved = false;
	public static bool shelf_StampSolved = false;
	public static bool shelf_CompassFound = false;
	public static bool microscope_DrillerKeyTaken = false;
	public static bool microscope_LensFound = false;
	public static bool microscope_NumbersSolved = false;
	public static bool microscope_RollersSolved = false;
	public static bool kitchenTable_BigFrame2Taken = false;
	public static bool pictureFrame_BigFrame2Found = false;
	public static bool pictureFrame_Key3Taken = false;
	public static bool wing_DiamondTaken = false;
	public static bool roundTable_Drawer3Solved = false;
	public static bool roundTable_SliderRightTaken = false;
	public static bool roundTable_Key3Found = false;
	public static bool roundTable_Key3Solved = false;
	public static bool roundTable_SunnyKeyFound = false;
	public static bool roundTable_JiugonggeSolved = false;
	public static bool roundTable_WingsTaken = false;
	public static bool roundTable_Key4Taken = false;
	public static bool roundTable_XKeyFound = false;
	public static bool roundTable_AddNumSolved = false;
	public static bool lastMechanism_CompassFound = false;
	public static bool lastMechanism_DiamondFound = false;
	public static bool lastMechanism_XBottomTaken = false;
	public static bool lastMechanism_XTopTaken = false;
	public static bool lastMechanism_XBottomFound = false;
	public static bool lastMechanism_XTopFound = false;
	public static bool lastMechanism_XKeyTaken = false;
	public static bool paper_paperPass = false;
	public static bool sunnyKey_ButtonPressed = false;
	public static bool rollingMachine_FrontPanelSolved = false;
	public static bool rollingMachine_RightPanelSolved = false;
	public static bool rollingMachine_LeftPanelSolved = false;
	public static bool rollingMachine_BottomSolved = false;
	public static bool rollingMachine_KeyA1Taken = false;
	public static bool radioMachine_RadioStickFound = false;
	public static bool radioMachine_KeyA1Found = false;
	public static bool radioMachine_PokerSolved = false;
	public static bool radioMachine_WindMillStickTaken = false;
	public static bool radioMachine_ScrewsSolved = false;
	public static bool radioMachine_Spinner9Solved = false;
	public static bool radioMachine_NumGameSolved = false;
	public static bool windMill_RadioStickTaken = false;
	public static bool windMill_StickFound = false;
	public static bool windMill_StickSolved = false;
	public static bool windMill_NumGameSolved = false;
	public static bool windMill_CoinFound = false;
	public static bool windMill_FilmTaken = false;
	public static bool projector_CoinFound = false;
	public static bool projector_TopCapSolved = false;
	public static bool projector_FilmSliderSolved = false;
	public static bool projector_FilmFound = false;
	public static bool projector_RollersSolved = false;
	public static bool projector_MetalSliderSolved = false;
	public static bool projector_ScrewDriverTaken = false;
	public static bool book_CubeHorseTaken = false;
	public static bool book_GameSolved = false;
	public static bool sphere_CircleSolved = false;
	public static bool sphere_SliderSolved = false;
	public static bool sphere_KeyA2Taken = false;
	public static bool sphere_KeyA2Found = false;
	public static bool sphere_KeyA2Solved = false;
	public static bool sphere_KeyA3Taken = false;
	public static bool churchOrgan_KeyA3Found = false;
	public static bool churchOrgan_KeyA3Solved = false;
	public static bool churchOrgan_Game1Solved = false;
	public static bool churchOrgan_Game2Solved = false;
	public static bool churchOrgan_Game3Solved = false;
	public static bool churchOrgan_Game4Solved = false;
	public static bool churchOrgan_MainRollerSolved = false;
	public static bool churchOrgan_MazSolved = false;
	public static bool mazRoomSolved_MazRoomSolved = false;
	
	/// <summary>
	/// Nested inside Data, so code outside this class refers to it as Data.CameraSystemState.
	/// </summary>
	public enum CameraSystemState { none, firstLayer, secondLayer, thirdLayer }
	/// <summary>
	/// Three states, with none as the starting value of gameProjectState.
	/// </summary>
	public enum GameProjectState { none, cameraPath, cameraSystem }
}
