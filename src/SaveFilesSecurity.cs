 /*
  * Saves and restores the puzzle progress kept in the static Data class as a binary file, and
  * toggles a pause overlay from a platform-specific key. Save fills a fresh SaveManager through
  * SaveData and writes it with BinaryFormatter. Load reads a SaveManager back through SaveBinder,
  * copies it into Data with LoadData, then writes the same object back over the file it came from.
  * Delete removes a slot file, and both Delete and Erase reset Data through EraseData. The static
  * path field is overwritten by each named overload and by the parameterless Load and Save before
  * use. Awake runs the parameterless Load only while Data.curFileName is empty.
  */
 using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The instance part only does Awake setup and per-frame pause input. All persistence is static and
/// works on Data, so Save, Load, Delete and Erase can be called without an instance in the scene.
/// The public progress fields below carry the same names as Data flags and show in the inspector.
/// The file format is set by the nested SaveManager, not by these fields.
/// </summary>
public class SaveFilesSecurity : MonoBehaviour
{
    /// <summary>
    /// Holds the last file path built by a load, a save or a named delete. It is static and shared,
    /// so each later call replaces it. Delete() without a name builds its path inline and leaves
    /// this field as it was. Example: Save("2") stores persistentDataPath, then the fixed suffix,
    /// then 2, then the .ppap extension.
    /// </summary>
    private static string path;

    /// <summary>
    /// Five inspector string slots. The tool bar that goes to disk is Data.toolBarBag, an ArrayList
    /// that SaveData copies out and LoadData copies back; these strings take no part in that.
    /// </summary>
    public string toolBag0;
    public string toolBag1;
    public string toolBag2;
    public string toolBag3;
    public string toolBag4;

    [Header("--------Menu--------")]
    public string curScene;
    /// <summary>
    /// Counterpart of Data.curFileName. The saved value is read from Data, and Awake's auto-load
    /// tests Data's copy, not this one.
    /// </summary>
    public string curFileName;
    /// <summary>
    /// Counterpart of Data.sceneInFile, the scene name stored in the file. EraseData resets Data's
    /// copy to Level0.
    /// </summary>
    public string sceneInFile;
    /// <summary>
    /// The progress flags below mirror Data flags of the same name. Update's pause check and the
    /// save methods use the Data copies. For example, Data.ModernKidsRoomAnimationFinished must be
    /// true before the pause key has any effect.
    /// </summary>
    [Header("--------Level0 Start--------")]
    public bool ModernKidsRoomAnimationFinished = false;
    //-----discs
    public bool poundingMachine_TopDiscSolved = false;
    public bool poundingMachine_RollersSolved = false;
    public bool poundingMachine_KeyB1Taken = false;
    public bool poundingMachine_KeyB1Found = false;
    public bool poundingMachine_KeyB1Solved = false;

    /// <summary>
    /// The headers run Level0, Level2, Level3, Level1, Level4, and SaveManager lists its groups in
    /// another order. BinaryFormatter records members by field name, so declaration order in either
    /// class does not change how a file maps back onto fields.
    /// </summary>
    [Header("--------Level2 Start--------")]
    public bool tableSkull_SkullTaken = false;

    public bool skullTomb_skullFound = false;
    public bool skullTomb_TombCoreSolved = false;


    public bool hourGlass_FlipBody = false;
    public bool hourGlass_CirclesSolved = false;
    public bool hourGlass_Roller1Solved = false;
    public bool hourGlass_Roller2Solved = false;
    public bool hourGlass_PointerTaken = false;
    public bool hourGlass_KeyDTaken = false;

    public bool balance_PointerFound = false;
    public bool balance_BalanceSolved = false;
    public bool balance_BtnSolved = false;
    public bool balance_PendulumTaken = false;
    public bool balance_KeyBTaken = false;

    public bool pyramid_PendulumFound = false;
    public bool pyramid_hookSolved = false;
    public bool pyramid_HorusEyeSolved = false;
    public bool pyramid_FourRollersSolved = false;
    public bool pyramid_LittleTriangleSolved = false;
    public bool pyramid_HidingKeyCDoorButtonPressed = false;
    public bool pyramid_KeyCTaken = false;

    public bool mirror_HourMinuteSolved = false;
    public bool mirror_KeyFound = false;
    public bool mirror_KeySolved = false;
    public bool mirror_PizzaSolved = false;
    public bool mirror_StickTaken = false;
    public bool mirror_StickFound = false;
    public bool mirror_PictureTurned = false;
    public bool mirror_BadgeTaken = false;
    public bool mirror_KeyATaken = false;

    public bool woodBox_BadgeFound = false;
    public bool woodBox_CoinSolved = false;
    public bool woodBox_KeyAFound = false;
    public bool woodBox_ChessSolved = false;
    public bool woodBox_KeyCFound = false;
    public bool woodBox_FilterTaken = false;

    public bool strangeBox_FilterFound = false;
    public bool strangeBox_RollersSolved = false;
    public bool strangeBox_TopDrawerSolved = false;
    public bool strangeBox_KeyBFound = false;
    public bool strangeBox_KeyBSolved = false;
    public bool strangeBox_MazSolved = false;
    public bool strangeBox_KeyDFound = false;
    public bool strangeBox_KeyDSolved = false;
    public bool strangeBox_BottomDrawerSolved = false;

    public bool digit4_RollersSolved = false;
    public bool digit4_EyeBallTaken = false;

    public bool stonePyramid_EyeBallSolved = false;
    public bool stonePyramid_JewelrySolved = false;
    public bool stonePyramid_SliderSolved = false;
    public bool stonePyramid_JiugonggeSolved = false;
    public bool stonePyramid_MirrorKeyTaken = false;

    /// <summary>
    /// A flag added here needs four more entries to round-trip: a SaveManager field, a copy in
    /// SaveData, a copy in LoadData and a reset in EraseData. Without the reset, its value in Data
    /// survives Delete and Erase.
    /// </summary>
    [Header("--------Level3 Start--------")]
    //左右滑块盒------
    public bool piscesBox_LeftSliderTaken = false;

    public bool piscesBox_TopRollerSolved = false;
    public bool piscesBox_LeftSliderFound = false;
    public bool piscesBox_RightSliderFound = false;
    public bool piscesBox_LeftSliderSolved = false;
    public bool piscesBox_RightSliderSolved = false;
    public bool piscesBox_BothSlidersSolved = false;
    /// <summary>
    /// These four have no explicit initializer. As bool fields they still start false, the same as
    /// the neighbours marked "= false".
    /// </summary>
    public bool piscesBox_Key1Taken;
    public bool piscesBox_CoinFound;
    public bool piscesBox_Key1Found;
    public bool piscesBox_Key1Solved;
    public bool piscesBox_HandlersSolved = false;
    public bool piscesBox_ScrollTaken = false;

    public bool pillar_Key1Found = false;

    public bool pillar_Key1Solved = false;
    public bool pillar_AlphaSolved = false;
    public bool pillar_Key2Taken = false;
    public bool pillar_BaguaSolved = false;
    public bool pillar_CoinTaken = false;
    public bool pillar_Key1Taken = false;

    //------书架
    public bool shelf_StickSolved = false;

    public bool shelf_Digit4Solved = false;
    /// <summary>
    /// Spelled the same as the SaveManager field. The Data flag it corresponds to is
    /// shelf_Key2Found, and that is the name the copy methods use.
    /// </summary>
    public bool shelf_KeYFound = false;
    public bool shelf_KeYSolved = false;

    public bool shelf_TwoRollerSolved = false;
    public bool shelf_DrillerKeyFound = false;
    public bool shelf_ThreeRollerSolved = false;
    public bool shelf_ConvexLensFound = false;
    public bool shelf_Circle5Solved = false;

    public bool shelf_SunKeyFound = false;
    public bool shelf_Key4Found = false;
    public bool shelf_Key4Solved = false;

    public bool shelf_StampSolved = false;

    public bool shelf_CompassFound = false;

    //------显微盒
    public bool microscope_DrillerKeyTaken = false;

    public bool microscope_LensFound = false;

    public bool microscope_NumbersSolved = false;
    public bool microscope_RollersSolved = false;

    //------圆桌
    public bool kitchenTable_BigFrame2Taken = false;

    public bool pictureFrame_BigFrame2Found = false;
    public bool pictureFrame_Key3Taken = false;

    public bool wing_DiamondTaken = false;

    public bool roundTable_Drawer3Solved = false;
    public bool roundTable_SliderRightTaken = false;

    public bool roundTable_Key3Found = false;
    public bool roundTable_Key3Solved = false;
    public bool roundTable_SunnyKeyFound = false;
    public bool roundTable_JiugonggeSolved = false;
    public bool roundTable_WingsTaken = false;
    public bool roundTable_Key4Taken = false;
    public bool roundTable_XKeyFound = false;
    public bool roundTable_AddNumSolved = false;

    //-----文件
    public bool paper_paperPass = false;

    public bool sunnyKey_ButtonPressed = false;

    //------机器
    public bool lastMechanism_CompassFound = false;

    public bool lastMechanism_DiamondFound = false;
    public bool lastMechanism_XBottomTaken = false;
    public bool lastMechanism_XTopTaken = false;
    public bool lastMechanism_XBottomFound = false;
    public bool lastMechanism_XTopFound = false;
    public bool lastMechanism_XKeyTaken = false;

    [Header("--------Level1 Start--------")]
    public bool phono_switchOn = false;

    /// <summary>
    /// Its Data counterpart is phono_rollersSolved, not phono_rollersPassed. SaveData and LoadData
    /// bridge the two names.
    /// </summary>
    public bool phono_rollersPassed = false;
    public bool phono_buttonPressed = false;
    public bool phono_batteryTaken = false;
    public bool phono_magicTableStarterTaken = false;
    public bool phono_handlerFound = false;
    public bool phono_speakerFound = false;
    public bool phono_level1Solved = false;

    public bool starBox_treasureFound = false;
    public bool starBox_topDiscSolved = false;
    public bool starBox_doorASolved = false;
    public bool starBox_doorBSolved = false;
    public bool starBox_doorCSolved = false;
    public bool starBox_doorDSolved = false;
    public bool starBox_gearCenterHasBeenTaken = false;

    //------逆向钟
    public bool pocketWatch_treasureTaken = false;

    /// <summary>
    /// The treasure flag just above is stored under pocketWatch_treasureTaken but lives in Data as
    /// pocketWatch_treasureHasBeenTaken.
    /// </summary>
    public bool pocketWatch_gearCenterFound = false;
    public bool pocketWatch_rollerSolved = false;

    //------布谷鸟钟
    public bool cuckooClock_clockFaceFound = false;

    public bool cuckooClock_birdDoorSolved = false;

    public bool magicTable_magicTableStarterFound = false;

    public bool magicTable_keyBodyFound = false;
    public bool magicTable_keyBodyTaken = false;
    public bool magicTable_keyBodySolved = false;
    public bool magicTable_knobFound = false;
    public bool magicTable_knobSolved = false;
    public bool magicTable_DoorA_R_Solved = false;
    public bool magicTable_DoorA_L_Solved = false;
    public bool magicTable_DoorB_R_Solved = false;
    public bool magicTable_DoorB_L_Solved = false;
    public bool magicTable_DoorC_R_Solved = false;
    public bool magicTable_DoorC_L_Solved = false;
    public bool magicTable_TableSolved = false;
    public bool keyBody_passed = false;
    //老虎机------
    public bool slotMachine_batteryFound;
    public bool slotMachine_coin1Down;
    public bool slotMachine_coin2Down;
    public bool slotMachine_coin3Down;
    public bool slotMachine_drawerOpen;
    public bool slotMachine_actientPhoneHandleTaken;
    public bool acientPhone_Handler2Found = false;
    public bool acientPhone_Handler2Spun = false;

    public bool crab_LeftFingerSolved;
    public bool crab_LeftArmSolved;
    public bool crab_RightFingerSolved;
    public bool crab_RightArmSolved;
    public bool crab_CoverOpened = false;
    public bool crab_ClockFaceTaken = false;

    public bool horse_sliderSolved = false;
    public bool horse_tailSolved = false;
    public bool horse_rollerSolved = false;
    public bool horse_scrollTaken = false;

    public bool shark_tailSolved = false;
    public bool shark_noseSolved = false;
    public bool shark_phonoHandlerTaken = false;

    public bool giraffe_NeckSliderSolved = false;
    public bool giraffe_HeadSolved = false;
    public bool giraffe_BodySliderSolved = false;
    public bool giraffe_PhonoSpeakerTaken = false;
    public bool giraffe_MagicTableKnobTaken = false;

    /// <summary>
    /// In SaveData, LoadData and EraseData the Level4 group is handled last. Only the tool bar list
    /// follows it, copied or cleared as the final step of each method.
    /// </summary>
    [Header("--------Level4 Start--------")]
    public bool rollingMachine_FrontPanelSolved = false;

    public bool rollingMachine_RightPanelSolved = false;
    public bool rollingMachine_LeftPanelSolved = false;
    public bool rollingMachine_BottomSolved = false;
    public bool rollingMachine_KeyA1Taken = false;

    public bool radioMachine_RadioStickFound = false;
    public bool radioMachine_KeyA1Found = false;
    public bool radioMachine_PokerSolved = false;
    public bool radioMachine_WindMillStickTaken = false;
    public bool radioMachine_ScrewsSolved = false;
    public bool radioMachine_Spinner9Solved = false;
    public bool radioMachine_NumGameSolved = false;

    public bool windMill_RadioStickTaken = false;
    public bool windMill_StickFound = false;
    public bool windMill_StickSolved = false;
    public bool windMill_NumGameSolved = false;
    public bool windMill_CoinFound = false;
    public bool windMill_FilmTaken = false;

    public bool projector_CoinFound = false;
    public bool projector_TopCapSolved = false;
    public bool projector_FilmSliderSolved = false;
    public bool projector_FilmFound = false;
    public bool projector_RollersSolved = false;
    public bool projector_MetalSliderSolved = false;
    public bool projector_ScrewDriverTaken = false;

    public bool book_CubeHorseTaken = false;
    public bool book_GameSolved = false;

    public bool sphere_CircleSolved = false;
    public bool sphere_SliderSolved = false;
    public bool sphere_KeyA2Taken = false;
    public bool sphere_KeyA2Found = false;
    public bool sphere_KeyA2Solved = false;
    public bool sphere_KeyA3Taken = false;

    //------教堂风琴
    public bool churchOrgan_KeyA3Found = false;

    public bool churchOrgan_KeyA3Solved = false;
    public bool churchOrgan_Game1Solved = false;
    public bool churchOrgan_Game2Solved = false;
    public bool churchOrgan_Game3Solved = false;
    public bool churchOrgan_Game4Solved = false;
    public bool churchOrgan_MainRollerSolved = false;
    public bool churchOrgan_MazSolved = false;

    public bool mazRoomSolved_MazRoomSolved = false;

    [Header("--------Others--------")]
    public Image gamePaused;
    /// <summary>
    /// Hidden from the inspector and overwritten every frame in Update with Data.activateCamSys.
    /// Anything assigned here from elsewhere lasts only until the next frame.
    /// </summary>
    [HideInInspector] public GameObject activeCamSys;

    /// <summary>
    /// Awake runs before Start, so the load below has already run by the time this component's
    /// Start is called.
    /// </summary>
    void Awake()
    {
        // Asks Unity for up to 300 frames per second. The effective rate can still be lower,
        // because vSync settings and platform limits take precedence over targetFrameRate.
        Application.targetFrameRate = 300;
        // Chained assignment: the active scene's name goes into Data.curScene first, and the same
        // string then into this component's curScene.
        curScene = Data.curScene = SceneManager.GetActiveScene().name;
        // The unnamed slot is loaded only when Data.curFileName equals string.Empty; any other
        // value leaves Data untouched here. Calling Equals on the field requires it to be
        // non-null.
        if (Data.curFileName.Equals(string.Empty))
        {
            // If the unnamed file does not exist, Load returns at once, so a first launch keeps
            // Data's starting values.
            Load();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed each frame so the inspector shows the camera system that Data currently treats
        // as active.
        activeCamSys = Data.activateCamSys;

        // Only Android reacts to the Escape key, which Unity reports for the device's back button.
        // The block below repeats the same logic for the Windows editor with Keypad1.
        if (Application.platform == RuntimePlatform.Android)
        {
            // The conditions are tested left to right and stop at the first false one, so the null
            // test on Data.activateCamSys runs before GetComponent<SmoothOrbitCam>() is called on
            // it. Pause toggles only when all of these hold: no camera path is playing, the orbit
            // camera is not transiting, the opening animation flag is set, no chapter is showing,
            // and the camera systems report ready. A press at any other moment is dropped, not
            // queued, because GetKeyDown is true only in the frame of the press.
            if (Input.GetKeyDown(KeyCode.Escape) && !Data.curCamPathIsPlaying && Data.activateCamSys != null &&
                !Data.activateCamSys.GetComponent<SmoothOrbitCam>().transiting &&
                Data.ModernKidsRoomAnimationFinished &&
                !Data.showingChapter && Data.CameraSystemsAreReady)
            {
                // Flips the shared flag in Data, so accepted presses alternate between paused and
                // running.
                Data.gamePaused = !Data.gamePaused;
                if (Data.gamePaused)
                {
                    // A time scale of 0 stops deltaTime-based motion and physics steps. Update
                    // itself keeps running, which is why this method can still see the key press
                    // that unpauses.
                    Time.timeScale = 0;
                }
                else
                {
                    // Restores normal speed by setting exactly 1, not whatever scale was in effect
                    // before the pause.
                    Time.timeScale = 1;
                }

                // The overlay's active state follows the flag directly, so on this path the
                // overlay stays in step with Time.timeScale.
                gamePaused.gameObject.SetActive(Data.gamePaused);
            }
        }

        // Application.platform is WindowsEditor only inside the Unity editor on Windows. A Windows
        // standalone player matches neither this branch nor the Android one.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Same gate as the Android branch, with Keypad1 in place of Escape. A condition
            // changed in one list and not the other makes editor behaviour differ from the device.
            if (Input.GetKeyDown(KeyCode.Keypad1) && !Data.curCamPathIsPlaying && Data.activateCamSys != null &&
                !Data.activateCamSys.GetComponent<SmoothOrbitCam>().transiting &&
                Data.ModernKidsRoomAnimationFinished &&
                !Data.showingChapter && Data.CameraSystemsAreReady)
            {
                Data.gamePaused = !Data.gamePaused;
                if (Data.gamePaused)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                }

                gamePaused.gameObject.SetActive(Data.gamePaused);
            }
        }
    }

    /// <summary>
    /// Reads the unnamed slot in a fixed order: deserialize through SaveBinder, copy into Data with
    /// LoadData, then write the same object back over the file. If the binder rejects a type, the
    /// SerializationException leaves Load before LoadData runs. Data then keeps its earlier values
    /// and the exception reaches the caller, which on startup is Awake.
    /// </summary>
    public static void Load()
    {
        // Built by plain string concatenation. Save() builds the identical string, which is what
        // lets Load() find the file Save() wrote.
        path = Application.persistentDataPath + "_MakeBigMoney_save.ppap";
        // A missing file is not an error: the method returns without touching Data or the file
        // system.
        if (File.Exists(path))
        {
            BinaryFormatter bin = new BinaryFormatter(); //二进制格式
            // With the binder set before Deserialize, each type name in the stream is resolved
            // through SaveBinder.BindToType. Only SaveManager and the listed core types can then
            // be created.
            bin.Binder = new SaveBinder();
            // File.Open with FileMode.Open opens for both reading and writing, which the
            // write-back below needs. It throws if the file vanished after the Exists check.
            FileStream file = File.Open(path, FileMode.Open);
            // The cast requires the root object to be a SaveManager. Any other root type the
            // binder lets through fails here with an InvalidCastException, before LoadData.
            SaveManager saver = (SaveManager) bin.Deserialize(file);
            // Copies the snapshot into Data. toolBarBag arrives as the freshly deserialized
            // ArrayList and replaces the list object Data held before.
            LoadData(saver);
            // Rewinds to the start so the serialization below overwrites the file in place instead
            // of appending after the bytes just read.
            file.Position = 0;
            // Writes the just-loaded SaveManager back with the same formatter. The file then holds
            // exactly what BinaryFormatter produces for that object as it stands after loading.
            bin.Serialize(file, saver);
            // Truncates the file at the end of what was just written. Example: if the file held
            // 5000 bytes and the rewrite ends at position 4800, SetLength(4800) drops the last 200
            // leftover bytes. If the rewrite is longer, the stream has already grown and this
            // leaves it unchanged.
            file.SetLength(file.Position);
            // Close flushes the written bytes and releases the handle, so a later Save can
            // recreate the file.
            file.Close();
        }
    }

    /// <summary>
    /// Same flow as Load() for a named slot; the name goes between the fixed suffix and .ppap.
    /// Example: Load("3") opens the path ending in save3.ppap. An empty fileName builds exactly the
    /// unnamed slot's path, so Load("") reads the same file as Load().
    /// </summary>
    public static void Load(string fileName)
    {
        // path is assigned before the existence check, so it records the latest request even when
        // no file is found.
        path = Application.persistentDataPath + "_MakeBigMoney_save" + fileName + ".ppap";
        if (File.Exists(path))
        {
            BinaryFormatter bin = new BinaryFormatter(); //二进制格式
            bin.Binder = new SaveBinder();
            // One read-write stream is used for the whole exchange: deserialize, LoadData and the
            // rewrite all run on the same open handle.
            FileStream file = File.Open(path, FileMode.Open);
            SaveManager saver = (SaveManager) bin.Deserialize(file);
            LoadData(saver);
            file.Position = 0;
            // As in Load(), the snapshot is written back over its own file, and SetLength on the
            // following line cuts off any leftover tail.
            bin.Serialize(file, saver);
            file.SetLength(file.Position);
            file.Close();
        }
    }

    /// <summary>
    /// Writes the current Data to the unnamed slot. File.Create opens a new or emptied file,
    /// SaveData fills a fresh SaveManager, and BinaryFormatter writes it. No binder is set here;
    /// SaveBinder.BindToType only runs when reading. So element types in Data.toolBarBag are not
    /// checked on save, yet Load accepts only primitives, strings, ArrayList and object[].
    /// </summary>
    public static void Save()
    {
        path = Application.persistentDataPath + "_MakeBigMoney_save.ppap";
        BinaryFormatter bin = new BinaryFormatter();
        // File.Create gives a zero-length file whether or not one existed, so the slot holds only
        // the snapshot written next.
        FileStream file = File.Create(path);
        SaveManager saver = new SaveManager();
        // SaveData copies values out of Data into this new object. toolBarBag is shared by
        // reference, so the list is written in whatever state it has when Serialize runs on the
        // next line.
        SaveData(saver);
        bin.Serialize(file, saver);
        file.Close();
    }

    /// <summary>
    /// Named-slot twin of Save(). The stored curFileName is taken from Data.curFileName, not from
    /// fileName, so the slot a file is written to and the name recorded inside it are set
    /// independently. Save("") writes the same file as Save().
    /// </summary>
    public static void Save(string fileName)
    {
        path = Application.persistentDataPath + "_MakeBigMoney_save" + fileName + ".ppap";
        BinaryFormatter bin = new BinaryFormatter();
        FileStream file = File.Create(path);
        SaveManager saver = new SaveManager();
        SaveData(saver);
        bin.Serialize(file, saver);
        file.Close();
    }

    /// <summary>
    /// Removes the unnamed slot if it exists, then resets Data through Erase, whether or not there
    /// was a file. Its path is built inline, so the static path field keeps its previous value.
    /// </summary>
    public static void Delete()
    {
        if (File.Exists(Application.persistentDataPath + "_MakeBigMoney_save.ppap"))
        {
            File.Delete(Application.persistentDataPath + "_MakeBigMoney_save.ppap");
        }

        // Erase runs after the delete so Data matches the now-missing slot. Erase alone resets
        // Data but leaves every file in place.
        Erase();
    }

    /// <summary>
    /// Sets path and removes that slot's file if present. It then resets all of Data, not only
    /// state tied to this slot. Data.curFileName keeps its value, because EraseData does not assign
    /// it.
    /// </summary>
    public static void Delete(string fileName)
    {
        path = Application.persistentDataPath + "_MakeBigMoney_save" + fileName + ".ppap";
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        // Runs even when the named file was missing, so Delete with an unknown name still resets
        // Data.
        Erase();
    }

    /// <summary>
    /// Resets in-memory Data only. No file is written or removed, so a later Load of any slot
    /// brings that slot's saved state back.
    /// </summary>
    public static void Erase()
    {
        // The public entry point for a reset without file access; EraseData itself stays private
        // next to SaveData and LoadData.
        EraseData();
    }

    /// <summary>
    /// An allow-list binder. It maps each type name met during deserialization to a Type, or throws
    /// to stop the whole Deserialize call. The assemblyName argument is never read, so a name is
    /// matched the same way whichever assembly the stream claims.
    /// </summary>
    private sealed class SaveBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // For this nested class, typeof(SaveManager).FullName is
            // SaveFilesSecurity+SaveManager, the name BinaryFormatter records for it. Renaming or
            // moving either class changes that string, so files written before the change no
            // longer pass this test.
            if (typeName == typeof(SaveManager).FullName)
            {
                // The type is returned directly because the lookup below searches only the core
                // library and would not find this class.
                return typeof(SaveManager);
            }

            // Looks the name up only in the assembly that defines System.Object. A type from any
            // other assembly gives null here and falls through to the exception. Example:
            // System.Int32 resolves and is primitive, so it passes; System.DateTime resolves but
            // is neither primitive nor listed, so it is rejected.
            System.Type type = typeof(object).Assembly.GetType(typeName);
            // ArrayList is allowed for SaveManager.toolBarBag, and object[] because ArrayList
            // serializes its items as an object array. The items themselves must then be
            // primitives or strings; a tool bar holding any other type is written by Save but
            // fails to load.
            if (type != null && (type.IsPrimitive || type == typeof(string) || type == typeof(ArrayList) ||
                                 type == typeof(object[])))
            {
                return type;
            }

            // Thrown from inside Deserialize, so Load stops before LoadData and Data keeps its
            // values. The message includes the rejected type name.
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    /// <summary>
    /// The snapshot class that BinaryFormatter writes and reads. [Serializable] is required for the
    /// formatter to accept it, and its field names are the member names stored in the file.
    /// </summary>
    [System.Serializable]
    private class SaveManager
    {
        /// <summary>
        /// Strings pass SaveBinder, and a null string is stored and restored as null.
        /// </summary>
        public string curFileName;
        public string sceneInFile;
        /// <summary>
        /// Initializers here do not decide saved values. A deserialized object takes its values
        /// from the stream, and in Save, SaveData assigns the fields from Data before the object is
        /// written.
        /// </summary>
        public bool ModernKidsRoomAnimationFinished = false;


        public bool poundingMachine_TopDiscSolved = false;
        public bool poundingMachine_RollersSolved = false;
        public bool poundingMachine_KeyB1Taken = false;
        public bool poundingMachine_KeyB1Found = false;
        public bool poundingMachine_KeyB1Solved = false;

        public bool phono_switchOn = false;
        /// <summary>
        /// Stored as phono_rollersPassed, but SaveData fills it from Data.phono_rollersSolved and
        /// LoadData writes it back there. Renaming this field changes the member name recorded in
        /// the file, so existing saves would no longer line up with it.
        /// </summary>
        public bool phono_rollersPassed = false;
        public bool phono_buttonPressed = false;
        public bool phono_batteryTaken = false;
        public bool phono_magicTableStarterTaken = false;
        public bool phono_handlerFound = false;
        public bool phono_speakerFound = false;
        public bool phono_level1Solved = false;

        public bool starBox_treasureFound = false;
        public bool starBox_topDiscSolved = false;
        public bool starBox_doorASolved = false;
        public bool starBox_doorBSolved = false;
        public bool starBox_doorCSolved = false;
        public bool starBox_doorDSolved = false;
        public bool starBox_gearCenterHasBeenTaken = false;

        /// <summary>
        /// Stored as pocketWatch_treasureTaken; both copy methods pair it with
        /// Data.pocketWatch_treasureHasBeenTaken.
        /// </summary>
        public bool pocketWatch_treasureTaken = false;
        public bool pocketWatch_gearCenterFound = false;
        public bool pocketWatch_rollerSolved = false;

        public bool cuckooClock_clockFaceFound = false;
        public bool cuckooClock_birdDoorSolved = false;

        public bool magicTable_magicTableStarterFound = false;
        public bool magicTable_keyBodyFound = false;
        public bool magicTable_keyBodyTaken = false;
        public bool magicTable_keyBodySolved = false;
        public bool magicTable_knobFound = false;
        public bool magicTable_knobSolved = false;
        public bool magicTable_DoorA_R_Solved = false;
        public bool magicTable_DoorA_L_Solved = false;
        public bool magicTable_DoorB_R_Solved = false;
        public bool magicTable_DoorB_L_Solved = false;
        public bool magicTable_DoorC_R_Solved = false;
        public bool magicTable_DoorC_L_Solved = false;
        public bool magicTable_TableSolved = false;
        public bool keyBody_passed = false;

        /// <summary>
        /// This run of flags has no initializer. For bool fields that changes nothing, since
        /// SaveData assigns them before a save and the stream sets them on load.
        /// </summary>
        public bool slotMachine_batteryFound;
        public bool slotMachine_coin1Down;
        public bool slotMachine_coin2Down;
        public bool slotMachine_coin3Down;
        public bool slotMachine_drawerOpen;
        public bool slotMachine_actientPhoneHandleTaken;
        public bool acientPhone_Handler2Found = false;
        public bool acientPhone_Handler2Spun = false;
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

        public bool tableSkull_SkullTaken = false;

        public bool skullTomb_skullFound = false;
        public bool skullTomb_TombCoreSolved = false;

        public bool hourGlass_FlipBody = false;
        public bool hourGlass_CirclesSolved = false;
        public bool hourGlass_Roller1Solved = false;
        public bool hourGlass_Roller2Solved = false;
        public bool hourGlass_PointerTaken = false;
        public bool hourGlass_KeyDTaken = false;

        public bool balance_PointerFound = false;
        public bool balance_BalanceSolved = false;
        public bool balance_BtnSolved = false;
        public bool balance_PendulumTaken = false;
        public bool balance_KeyBTaken = false;

        public bool pyramid_PendulumFound = false;
        public bool pyramid_hookSolved = false;
        public bool pyramid_HorusEyeSolved = false;
        public bool pyramid_FourRollersSolved = false;
        public bool pyramid_LittleTriangleSolved = false;
        public bool pyramid_HidingKeyCDoorButtonPressed = false;
        public bool pyramid_KeyCTaken = false;

        public bool mirror_HourMinuteSolved = false;
        public bool mirror_KeyFound = false;
        public bool mirror_KeySolved = false;
        public bool mirror_PizzaSolved = false;
        public bool mirror_StickTaken = false;
        public bool mirror_StickFound = false;
        public bool mirror_PictureTurned = false;
        public bool mirror_BadgeTaken = false;
        public bool mirror_KeyATaken = false;

        public bool woodBox_BadgeFound = false;
        public bool woodBox_CoinSolved = false;
        public bool woodBox_KeyAFound = false;
        public bool woodBox_ChessSolved = false;
        public bool woodBox_KeyCFound = false;
        public bool woodBox_FilterTaken = false;

        public bool strangeBox_FilterFound = false;
        public bool strangeBox_RollersSolved = false;
        public bool strangeBox_TopDrawerSolved = false;
        public bool strangeBox_KeyBFound = false;
        public bool strangeBox_KeyBSolved = false;
        public bool strangeBox_MazSolved = false;
        public bool strangeBox_KeyDFound = false;
        public bool strangeBox_KeyDSolved = false;
        public bool strangeBox_BottomDrawerSolved = false;

        public bool digit4_RollersSolved = false;
        public bool digit4_EyeBallTaken = false;

        public bool stonePyramid_EyeBallSolved = false;
        public bool stonePyramid_JewelrySolved = false;
        public bool stonePyramid_SliderSolved = false;
        public bool stonePyramid_JiugonggeSolved = false;
        public bool stonePyramid_MirrorKeyTaken = false;

        public bool piscesBox_LeftSliderTaken = false;

        public bool piscesBox_TopRollerSolved = false;
        public bool piscesBox_LeftSliderFound = false;
        public bool piscesBox_RightSliderFound = false;
        public bool piscesBox_LeftSliderSolved = false;
        public bool piscesBox_RightSliderSolved = false;
        public bool piscesBox_BothSlidersSolved = false;
        public bool piscesBox_Key1Taken;
        public bool piscesBox_CoinFound;
        public bool piscesBox_Key1Found;
        public bool piscesBox_Key1Solved;
        public bool piscesBox_HandlersSolved = false;
        public bool piscesBox_ScrollTaken = false;

        public bool pillar_Key1Found = false;

        public bool pillar_Key1Solved = false;
        public bool pillar_AlphaSolved = false;
        public bool pillar_Key2Taken = false;
        public bool pillar_BaguaSolved = false;
        public bool pillar_CoinTaken = false;
        public bool pillar_Key1Taken = false;

        public bool shelf_StickSolved = false;

        public bool shelf_Digit4Solved = false;
        /// <summary>
        /// The KeY spelling is part of the stored member names. Both fields map to
        /// Data.shelf_Key2Found and Data.shelf_Key2Solved.
        /// </summary>
        public bool shelf_KeYFound = false;
        public bool shelf_KeYSolved = false;

        public bool shelf_TwoRollerSolved = false;
        public bool shelf_DrillerKeyFound = false;
        public bool shelf_ThreeRollerSolved = false;
        public bool shelf_ConvexLensFound = false;
        public bool shelf_Circle5Solved = false;

        public bool shelf_SunKeyFound = false;
        public bool shelf_Key4Found = false;
        public bool shelf_Key4Solved = false;

        public bool shelf_StampSolved = false;

        public bool shelf_CompassFound = false;

        public bool microscope_DrillerKeyTaken = false;

        public bool microscope_LensFound = false;

        public bool microscope_NumbersSolved = false;
        public bool microscope_RollersSolved = false;

        public bool kitchenTable_BigFrame2Taken = false;

        public bool pictureFrame_BigFrame2Found = false;
        public bool pictureFrame_Key3Taken = false;

        public bool wing_DiamondTaken = false;

        public bool roundTable_Drawer3Solved = false;
        public bool roundTable_SliderRightTaken = false;

        public bool roundTable_Key3Found = false;
        public bool roundTable_Key3Solved = false;
        public bool roundTable_SunnyKeyFound = false;
        public bool roundTable_JiugonggeSolved = false;
        public bool roundTable_WingsTaken = false;
        public bool roundTable_Key4Taken = false;
        public bool roundTable_XKeyFound = false;
        public bool roundTable_AddNumSolved = false;

        public bool lastMechanism_CompassFound = false;

        public bool lastMechanism_DiamondFound = false;
        public bool lastMechanism_XBottomTaken = false;
        public bool lastMechanism_XTopTaken = false;
        public bool lastMechanism_XBottomFound = false;
        public bool lastMechanism_XTopFound = false;
        public bool lastMechanism_XKeyTaken = false;

        public bool paper_paperPass = false;

        public bool sunnyKey_ButtonPressed = false;

        public bool rollingMachine_FrontPanelSolved = false;

        public bool rollingMachine_RightPanelSolved = false;
        public bool rollingMachine_LeftPanelSolved = false;
        public bool rollingMachine_BottomSolved = false;
        public bool rollingMachine_KeyA1Taken = false;

        public bool radioMachine_RadioStickFound = false;
        public bool radioMachine_KeyA1Found = false;
        public bool radioMachine_PokerSolved = false;
        public bool radioMachine_WindMillStickTaken = false;
        public bool radioMachine_ScrewsSolved = false;
        public bool radioMachine_Spinner9Solved = false;
        public bool radioMachine_NumGameSolved = false;

        public bool windMill_RadioStickTaken = false;
        public bool windMill_StickFound = false;
        public bool windMill_StickSolved = false;
        public bool windMill_NumGameSolved = false;
        public bool windMill_CoinFound = false;
        public bool windMill_FilmTaken = false;

        public bool projector_CoinFound = false;
        public bool projector_TopCapSolved = false;
        public bool projector_FilmSliderSolved = false;
        public bool projector_FilmFound = false;
        public bool projector_RollersSolved = false;
        public bool projector_MetalSliderSolved = false;
        public bool projector_ScrewDriverTaken = false;

        public bool book_CubeHorseTaken = false;
        public bool book_GameSolved = false;

        public bool sphere_CircleSolved = false;
        public bool sphere_SliderSolved = false;
        public bool sphere_KeyA2Taken = false;
        public bool sphere_KeyA2Found = false;
        public bool sphere_KeyA2Solved = false;
        public bool sphere_KeyA3Taken = false;

        public bool churchOrgan_KeyA3Found = false;

        public bool churchOrgan_KeyA3Solved = false;
        public bool churchOrgan_Game1Solved = false;
        public bool churchOrgan_Game2Solved = false;
        public bool churchOrgan_Game3Solved = false;
        public bool churchOrgan_Game4Solved = false;
        public bool churchOrgan_MainRollerSolved = false;
        public bool churchOrgan_MazSolved = false;

        public bool mazRoomSolved_MazRoomSolved = false;

        /// <summary>
        /// An untyped list, so SaveBinder's checks decide what it may contain on load: primitives
        /// and strings only. It is the one reference-type progress value here. Save shares Data's
        /// list, and Load replaces Data's list with the deserialized one.
        /// </summary>
        public ArrayList toolBarBag;
    }

    /// <summary>
    /// Copies Data into the snapshot field by field, with no checks or conversions. A few fields
    /// carry different names on the two sides; those are noted where they occur. Each line here
    /// pairs with the reverse line in LoadData, and a flag copied here but not there is written to
    /// disk yet never restored.
    /// </summary>
    private static void SaveData(SaveManager saver)
    {
        // curFileName comes from Data, not from Save's fileName argument. A named save records
        // whatever Data.curFileName holds at that moment.
        saver.curFileName = Data.curFileName;
        saver.sceneInFile = Data.sceneInFile;
        // Update's pause check reads Data.ModernKidsRoomAnimationFinished, so storing it decides
        // whether pause is available right after this file is loaded.
        saver.ModernKidsRoomAnimationFinished = Data.ModernKidsRoomAnimationFinished;

        //--level0--start
        //-----discs
        saver.poundingMachine_TopDiscSolved = Data.poundingMachine_TopDiscSolved;
        saver.poundingMachine_RollersSolved = Data.poundingMachine_RollersSolved;
        saver.poundingMachine_KeyB1Taken = Data.poundingMachine_KeyB1Taken;
        saver.poundingMachine_KeyB1Found = Data.poundingMachine_KeyB1Found;
        saver.poundingMachine_KeyB1Solved = Data.poundingMachine_KeyB1Solved;


        saver.phono_switchOn = Data.phono_switchOn;
        // Bridges the stored name phono_rollersPassed and Data.phono_rollersSolved.
        saver.phono_rollersPassed = Data.phono_rollersSolved;
        saver.phono_batteryTaken = Data.phono_batteryTaken;
        // Each line is an independent assignment, so order within this method has no effect. When
        // checking for a missing flag, match by name: this group copies batteryTaken before
        // buttonPressed, the reverse of SaveManager's order.
        saver.phono_buttonPressed = Data.phono_buttonPressed;
        saver.phono_magicTableStarterTaken = Data.phono_magicTableStarterTaken;
        saver.phono_handlerFound = Data.phono_handlerFound;
        saver.phono_speakerFound = Data.phono_speakerFound;
        saver.phono_level1Solved = Data.phono_level1Solved;

        saver.starBox_treasureFound = Data.starBox_treasureFound;
        saver.starBox_topDiscSolved = Data.starBox_topDiscSolved;
        saver.starBox_doorASolved = Data.starBox_doorASolved;
        saver.starBox_doorBSolved = Data.starBox_doorBSolved;
        saver.starBox_doorCSolved = Data.starBox_doorCSolved;
        saver.starBox_doorDSolved = Data.starBox_doorDSolved;
        saver.starBox_gearCenterHasBeenTaken = Data.starBox_gearCenterHasBeenTaken;

        //------逆向钟
        saver.pocketWatch_treasureTaken = Data.pocketWatch_treasureHasBeenTaken;
        saver.pocketWatch_gearCenterFound = Data.pocketWatch_gearCenterFound;
        saver.pocketWatch_rollerSolved = Data.pocketWatch_rollerSolved;

        //------布谷鸟钟
        saver.cuckooClock_clockFaceFound = Data.cuckooClock_clockFaceFound;
        saver.cuckooClock_birdDoorSolved = Data.cuckooClock_birdDoorSolved;

        saver.magicTable_magicTableStarterFound = Data.magicTable_magicTableStarterFound;
        saver.magicTable_keyBodyFound = Data.magicTable_keyBodyFound;
        saver.magicTable_keyBodyTaken = Data.magicTable_keyBodyTaken;
        saver.magicTable_keyBodySolved = Data.magicTable_keyBodySolved;
        saver.magicTable_knobFound = Data.magicTable_knobFound;
        saver.magicTable_knobSolved = Data.magicTable_knobSolved;
        saver.magicTable_DoorA_R_Solved = Data.magicTable_DoorA_R_Solved;
        saver.magicTable_DoorA_L_Solved = Data.magicTable_DoorA_L_Solved;
        saver.magicTable_DoorB_R_Solved = Data.magicTable_DoorB_R_Solved;
        saver.magicTable_DoorB_L_Solved = Data.magicTable_DoorB_L_Solved;
        saver.magicTable_DoorC_R_Solved = Data.magicTable_DoorC_R_Solved;
        saver.magicTable_DoorC_L_Solved = Data.magicTable_DoorC_L_Solved;
        saver.magicTable_TableSolved = Data.magicTable_TableSolved;
        saver.keyBody_passed = Data.keyBody_passed;
        //老虎机------
        saver.slotMachine_batteryFound = Data.slotMachine_batteryFound;
        saver.slotMachine_coin1Down = Data.slotMachine_coin1Down;
        saver.slotMachine_coin2Down = Data.slotMachine_coin2Down;
        saver.slotMachine_coin3Down = Data.slotMachine_coin3Down;
        saver.slotMachine_drawerOpen = Data.slotMachine_drawerOpen;
        saver.slotMachine_actientPhoneHandleTaken = Data.slotMachine_actientPhoneHandleTaken;
        saver.acientPhone_Handler2Found = Data.acientPhone_Handler2Found;
        saver.acientPhone_Handler2Spun = Data.acientPhone_Handler2Spun;
        saver.crab_LeftFingerSolved = Data.crab_LeftFingerSolved;
        saver.crab_LeftArmSolved = Data.crab_LeftArmSolved;
        saver.crab_RightFingerSolved = Data.crab_RightFingerSolved;
        saver.crab_RightArmSolved = Data.crab_RightArmSolved;
        saver.crab_CoverOpened = Data.crab_CoverOpened;
        saver.crab_ClockFaceTaken = Data.crab_ClockFaceTaken;
        saver.horse_sliderSolved = Data.horse_sliderSolved;
        saver.horse_tailSolved = Data.horse_tailSolved;
        saver.horse_rollerSolved = Data.horse_rollerSolved;
        saver.horse_scrollTaken = Data.horse_scrollTaken;
        saver.shark_tailSolved = Data.shark_tailSolved;
        saver.shark_noseSolved = Data.shark_noseSolved;
        saver.shark_phonoHandlerTaken = Data.shark_phonoHandlerTaken;
        saver.giraffe_NeckSliderSolved = Data.giraffe_NeckSliderSolved;
        saver.giraffe_HeadSolved = Data.giraffe_HeadSolved;
        saver.giraffe_BodySliderSolved = Data.giraffe_BodySliderSolved;
        saver.giraffe_PhonoSpeakerTaken = Data.giraffe_PhonoSpeakerTaken;
        saver.giraffe_MagicTableKnobTaken = Data.giraffe_MagicTableKnobTaken;
        // tableSkull_SkullTaken opens the Level2 group directly after the Level1 animal flags, in
        // the same order LoadData and EraseData use.
        saver.tableSkull_SkullTaken = Data.tableSkull_SkullTaken;

        saver.skullTomb_skullFound = Data.skullTomb_skullFound;
        saver.skullTomb_TombCoreSolved = Data.skullTomb_TombCoreSolved;

        saver.hourGlass_FlipBody = Data.hourGlass_FlipBody;
        saver.hourGlass_CirclesSolved = Data.hourGlass_CirclesSolved;
        saver.hourGlass_Roller1Solved = Data.hourGlass_Roller1Solved;
        saver.hourGlass_Roller2Solved = Data.hourGlass_Roller2Solved;
        saver.hourGlass_PointerTaken = Data.hourGlass_PointerTaken;
        saver.hourGlass_KeyDTaken = Data.hourGlass_KeyDTaken;

        saver.balance_PointerFound = Data.balance_PointerFound;
        saver.balance_BalanceSolved = Data.balance_BalanceSolved;
        saver.balance_BtnSolved = Data.balance_BtnSolved;
        saver.balance_PendulumTaken = Data.balance_PendulumTaken;
        saver.balance_KeyBTaken = Data.balance_KeyBTaken;

        saver.pyramid_PendulumFound = Data.pyramid_PendulumFound;
        saver.pyramid_hookSolved = Data.pyramid_hookSolved;
        saver.pyramid_HorusEyeSolved = Data.pyramid_HorusEyeSolved;
        saver.pyramid_FourRollersSolved = Data.pyramid_FourRollersSolved;
        saver.pyramid_LittleTriangleSolved = Data.pyramid_LittleTriangleSolved;
        saver.pyramid_HidingKeyCDoorButtonPressed = Data.pyramid_HidingKeyCDoorButtonPressed;
        saver.pyramid_KeyCTaken = Data.pyramid_KeyCTaken;

        saver.mirror_HourMinuteSolved = Data.mirror_HourMinuteSolved;
        saver.mirror_KeyFound = Data.mirror_KeyFound;
        saver.mirror_KeySolved = Data.mirror_KeySolved;
        saver.mirror_PizzaSolved = Data.mirror_PizzaSolved;
        saver.mirror_StickTaken = Data.mirror_StickTaken;
        saver.mirror_StickFound = Data.mirror_StickFound;
        saver.mirror_PictureTurned = Data.mirror_PictureTurned;
        saver.mirror_BadgeTaken = Data.mirror_BadgeTaken;
        saver.mirror_KeyATaken = Data.mirror_KeyATaken;

        saver.woodBox_BadgeFound = Data.woodBox_BadgeFound;
        saver.woodBox_CoinSolved = Data.woodBox_CoinSolved;
        saver.woodBox_KeyAFound = Data.woodBox_KeyAFound;
        saver.woodBox_ChessSolved = Data.woodBox_ChessSolved;
        saver.woodBox_KeyCFound = Data.woodBox_KeyCFound;
        saver.woodBox_FilterTaken = Data.woodBox_FilterTaken;

        saver.strangeBox_FilterFound = Data.strangeBox_FilterFound;
        saver.strangeBox_RollersSolved = Data.strangeBox_RollersSolved;
        saver.strangeBox_TopDrawerSolved = Data.strangeBox_TopDrawerSolved;
        saver.strangeBox_KeyBFound = Data.strangeBox_KeyBFound;
        saver.strangeBox_KeyBSolved = Data.strangeBox_KeyBSolved;
        saver.strangeBox_MazSolved = Data.strangeBox_MazSolved;
        saver.strangeBox_KeyDFound = Data.strangeBox_KeyDFound;
        saver.strangeBox_KeyDSolved = Data.strangeBox_KeyDSolved;
        saver.strangeBox_BottomDrawerSolved = Data.strangeBox_BottomDrawerSolved;

        saver.digit4_RollersSolved = Data.digit4_RollersSolved;
        saver.digit4_EyeBallTaken = Data.digit4_EyeBallTaken;

        saver.stonePyramid_EyeBallSolved = Data.stonePyramid_EyeBallSolved;
        saver.stonePyramid_JewelrySolved = Data.stonePyramid_JewelrySolved;
        saver.stonePyramid_SliderSolved = Data.stonePyramid_SliderSolved;
        saver.stonePyramid_JiugonggeSolved = Data.stonePyramid_JiugonggeSolved;
        saver.stonePyramid_MirrorKeyTaken = Data.stonePyramid_MirrorKeyTaken;

        //--level3--------
        //-----Pisces
        saver.piscesBox_LeftSliderTaken = Data.piscesBox_LeftSliderTaken;

        saver.piscesBox_TopRollerSolved = Data.piscesBox_TopRollerSolved;
        saver.piscesBox_LeftSliderFound = Data.piscesBox_LeftSliderFound;
        saver.piscesBox_RightSliderFound = Data.piscesBox_RightSliderFound;
        saver.piscesBox_LeftSliderSolved = Data.piscesBox_LeftSliderSolved;
        saver.piscesBox_RightSliderSolved = Data.piscesBox_RightSliderSolved;
        saver.piscesBox_BothSlidersSolved = Data.piscesBox_BothSlidersSolved;
        saver.piscesBox_Key1Taken = Data.piscesBox_Key1Taken;
        saver.piscesBox_CoinFound = Data.piscesBox_CoinFound;
        saver.piscesBox_Key1Found = Data.piscesBox_Key1Found;
        saver.piscesBox_Key1Solved = Data.piscesBox_Key1Solved;
        saver.piscesBox_HandlersSolved = Data.piscesBox_HandlersSolved;
        saver.piscesBox_ScrollTaken = Data.piscesBox_ScrollTaken;

        saver.pillar_Key1Found = Data.pillar_Key1Found;

        saver.pillar_Key1Solved = Data.pillar_Key1Solved;
        saver.pillar_AlphaSolved = Data.pillar_AlphaSolved;
        saver.pillar_Key2Taken = Data.pillar_Key2Taken;
        saver.pillar_BaguaSolved = Data.pillar_BaguaSolved;
        saver.pillar_CoinTaken = Data.pillar_CoinTaken;
        saver.pillar_Key1Taken = Data.pillar_Key1Taken;

        //------书架
        saver.shelf_StickSolved = Data.shelf_StickSolved;

        saver.shelf_Digit4Solved = Data.shelf_Digit4Solved;
        // Data uses Key2 where the snapshot keeps the KeY spelling. These two lines and their pair
        // in LoadData must stay matched.
        saver.shelf_KeYFound = Data.shelf_Key2Found;
        saver.shelf_KeYSolved = Data.shelf_Key2Solved;

        saver.shelf_TwoRollerSolved = Data.shelf_TwoRollerSolved;
        saver.shelf_DrillerKeyFound = Data.shelf_DrillerKeyFound;
        saver.shelf_ThreeRollerSolved = Data.shelf_ThreeRollerSolved;
        saver.shelf_ConvexLensFound = Data.shelf_ConvexLensFound;
        saver.shelf_Circle5Solved = Data.shelf_Circle5Solved;

        saver.shelf_SunKeyFound = Data.shelf_SunKeyFound;
        saver.shelf_Key4Found = Data.shelf_Key4Found;
        saver.shelf_Key4Solved = Data.shelf_Key4Solved;

        saver.shelf_StampSolved = Data.shelf_StampSolved;

        saver.shelf_CompassFound = Data.shelf_CompassFound;

        //------显微盒
        saver.microscope_DrillerKeyTaken = Data.microscope_DrillerKeyTaken;

        saver.microscope_LensFound = Data.microscope_LensFound;

        saver.microscope_NumbersSolved = Data.microscope_NumbersSolved;
        saver.microscope_RollersSolved = Data.microscope_RollersSolved;

        //------圆桌
        saver.kitchenTable_BigFrame2Taken = Data.kitchenTable_BigFrame2Taken;

        saver.pictureFrame_BigFrame2Found = Data.pictureFrame_BigFrame2Found;
        saver.pictureFrame_Key3Taken = Data.pictureFrame_Key3Taken;

        saver.wing_DiamondTaken = Data.wing_DiamondTaken;

        saver.roundTable_Drawer3Solved = Data.roundTable_Drawer3Solved;
        saver.roundTable_SliderRightTaken = Data.roundTable_SliderRightTaken;

        saver.roundTable_Key3Found = Data.roundTable_Key3Found;
        saver.roundTable_Key3Solved = Data.roundTable_Key3Solved;
        saver.roundTable_SunnyKeyFound = Data.roundTable_SunnyKeyFound;
        saver.roundTable_JiugonggeSolved = Data.roundTable_JiugonggeSolved;
        saver.roundTable_WingsTaken = Data.roundTable_WingsTaken;
        saver.roundTable_Key4Taken = Data.roundTable_Key4Taken;
        saver.roundTable_XKeyFound = Data.roundTable_XKeyFound;
        saver.roundTable_AddNumSolved = Data.roundTable_AddNumSolved;

        //------机器
        saver.lastMechanism_CompassFound = Data.lastMechanism_CompassFound;

        saver.lastMechanism_DiamondFound = Data.lastMechanism_DiamondFound;
        saver.lastMechanism_XBottomTaken = Data.lastMechanism_XBottomTaken;
        saver.lastMechanism_XTopTaken = Data.lastMechanism_XTopTaken;
        saver.lastMechanism_XBottomFound = Data.lastMechanism_XBottomFound;
        saver.lastMechanism_XTopFound = Data.lastMechanism_XTopFound;
        saver.lastMechanism_XKeyTaken = Data.lastMechanism_XKeyTaken;
        //-----文件
        saver.paper_paperPass = Data.paper_paperPass;

        saver.sunnyKey_ButtonPressed = Data.sunnyKey_ButtonPressed;

        //--level4--start
        saver.rollingMachine_FrontPanelSolved = Data.rollingMachine_FrontPanelSolved;

        saver.rollingMachine_RightPanelSolved = Data.rollingMachine_RightPanelSolved;
        saver.rollingMachine_LeftPanelSolved = Data.rollingMachine_LeftPanelSolved;
        saver.rollingMachine_BottomSolved = Data.rollingMachine_BottomSolved;
        saver.rollingMachine_KeyA1Taken = Data.rollingMachine_KeyA1Taken;

        saver.radioMachine_RadioStickFound = Data.radioMachine_RadioStickFound;
        saver.radioMachine_KeyA1Found = Data.radioMachine_KeyA1Found;
        saver.radioMachine_PokerSolved = Data.radioMachine_PokerSolved;
        saver.radioMachine_WindMillStickTaken = Data.radioMachine_WindMillStickTaken;
        saver.radioMachine_ScrewsSolved = Data.radioMachine_ScrewsSolved;
        saver.radioMachine_Spinner9Solved = Data.radioMachine_Spinner9Solved;
        saver.radioMachine_NumGameSolved = Data.radioMachine_NumGameSolved;

        saver.windMill_RadioStickTaken = Data.windMill_RadioStickTaken;
        saver.windMill_StickFound = Data.windMill_StickFound;
        saver.windMill_StickSolved = Data.windMill_StickSolved;
        saver.windMill_NumGameSolved = Data.windMill_NumGameSolved;
        saver.windMill_CoinFound = Data.windMill_CoinFound;
        saver.windMill_FilmTaken = Data.windMill_FilmTaken;

        saver.projector_CoinFound = Data.projector_CoinFound;
        saver.projector_TopCapSolved = Data.projector_TopCapSolved;
        saver.projector_FilmSliderSolved = Data.projector_FilmSliderSolved;
        saver.projector_FilmFound = Data.projector_FilmFound;
        saver.projector_RollersSolved = Data.projector_RollersSolved;
        saver.projector_MetalSliderSolved = Data.projector_MetalSliderSolved;
        saver.projector_ScrewDriverTaken = Data.projector_ScrewDriverTaken;

        saver.book_CubeHorseTaken = Data.book_CubeHorseTaken;
        saver.book_GameSolved = Data.book_GameSolved;

        saver.sphere_CircleSolved = Data.sphere_CircleSolved;
        saver.sphere_SliderSolved = Data.sphere_SliderSolved;
        saver.sphere_KeyA2Taken = Data.sphere_KeyA2Taken;
        saver.sphere_KeyA2Found = Data.sphere_KeyA2Found;
        saver.sphere_KeyA2Solved = Data.sphere_KeyA2Solved;
        saver.sphere_KeyA3Taken = Data.sphere_KeyA3Taken;


        saver.churchOrgan_KeyA3Found = Data.churchOrgan_KeyA3Found;

        saver.churchOrgan_KeyA3Solved = Data.churchOrgan_KeyA3Solved;
        saver.churchOrgan_Game1Solved = Data.churchOrgan_Game1Solved;
        saver.churchOrgan_Game2Solved = Data.churchOrgan_Game2Solved;
        saver.churchOrgan_Game3Solved = Data.churchOrgan_Game3Solved;
        saver.churchOrgan_Game4Solved = Data.churchOrgan_Game4Solved;
        saver.churchOrgan_MainRollerSolved = Data.churchOrgan_MainRollerSolved;
        saver.churchOrgan_MazSolved = Data.churchOrgan_MazSolved;


        saver.mazRoomSolved_MazRoomSolved = Data.mazRoomSolved_MazRoomSolved;

        // Assigns the list reference, not a copy. Serialize runs right after SaveData returns, so
        // the file captures the list as it is then. If Data.toolBarBag is null, null is stored,
        // and LoadData later puts null back into Data.
        saver.toolBarBag = Data.toolBarBag;
    }

    /// <summary>
    /// The reverse of SaveData: overwrites Data from a deserialized snapshot. It runs only after
    /// Deserialize and the cast have succeeded, so a file the binder rejects never reaches these
    /// assignments.
    /// </summary>
    private static void LoadData(SaveManager saver)
    {
        // Restores the curFileName stored in the file, which can differ from the fileName passed
        // to Load(fileName). If the stored value is the empty string, the next Awake of a
        // SaveFilesSecurity runs Load() again.
        Data.curFileName = saver.curFileName;
        // sceneInFile is restored into Data, but this class does not load any scene from it.
        Data.sceneInFile = saver.sceneInFile;

        // A stored true lets Update accept the pause key straight after loading. A stored false
        // blocks the key until Data's flag is set to true again.
        Data.ModernKidsRoomAnimationFinished = saver.ModernKidsRoomAnimationFinished;

        //--level0--start
        //-----discs
        Data.poundingMachine_TopDiscSolved = saver.poundingMachine_TopDiscSolved;
        Data.poundingMachine_RollersSolved = saver.poundingMachine_RollersSolved;
        Data.poundingMachine_KeyB1Taken = saver.poundingMachine_KeyB1Taken;
        Data.poundingMachine_KeyB1Found = saver.poundingMachine_KeyB1Found;
        Data.poundingMachine_KeyB1Solved = saver.poundingMachine_KeyB1Solved;
        Data.phono_switchOn = saver.phono_switchOn;
        // Reverse bridge: the snapshot's phono_rollersPassed goes into Data.phono_rollersSolved.
        Data.phono_rollersSolved = saver.phono_rollersPassed;
        Data.phono_batteryTaken = saver.phono_batteryTaken;
        Data.phono_buttonPressed = saver.phono_buttonPressed;
        Data.phono_magicTableStarterTaken = saver.phono_magicTableStarterTaken;
        Data.phono_handlerFound = saver.phono_handlerFound;
        Data.phono_speakerFound = saver.phono_speakerFound;
        Data.phono_level1Solved = saver.phono_level1Solved;

        Data.starBox_treasureFound = saver.starBox_treasureFound;
        Data.starBox_topDiscSolved = saver.starBox_topDiscSolved;
        Data.starBox_doorASolved = saver.starBox_doorASolved;
        Data.starBox_doorBSolved = saver.starBox_doorBSolved;
        Data.starBox_doorCSolved = saver.starBox_doorCSolved;
        Data.starBox_doorDSolved = saver.starBox_doorDSolved;
        Data.starBox_gearCenterHasBeenTaken = saver.starBox_gearCenterHasBeenTaken;

        //------逆向钟
        Data.pocketWatch_treasureHasBeenTaken = saver.pocketWatch_treasureTaken;
        Data.pocketWatch_gearCenterFound = saver.pocketWatch_gearCenterFound;
        Data.pocketWatch_rollerSolved = saver.pocketWatch_rollerSolved;

        //------布谷鸟钟
        Data.cuckooClock_clockFaceFound = saver.cuckooClock_clockFaceFound;
        Data.cuckooClock_birdDoorSolved = saver.cuckooClock_birdDoorSolved;

        Data.magicTable_magicTableStarterFound = saver.magicTable_magicTableStarterFound;
        Data.magicTable_keyBodyFound = saver.magicTable_keyBodyFound;
        Data.magicTable_keyBodyTaken = saver.magicTable_keyBodyTaken;
        Data.magicTable_keyBodySolved = saver.magicTable_keyBodySolved;
        Data.magicTable_knobFound = saver.magicTable_knobFound;
        Data.magicTable_knobSolved = saver.magicTable_knobSolved;
        Data.magicTable_DoorA_R_Solved = saver.magicTable_DoorA_R_Solved;
        Data.magicTable_DoorA_L_Solved = saver.magicTable_DoorA_L_Solved;
        Data.magicTable_DoorB_R_Solved = saver.magicTable_DoorB_R_Solved;
        Data.magicTable_DoorB_L_Solved = saver.magicTable_DoorB_L_Solved;
        Data.magicTable_DoorC_R_Solved = saver.magicTable_DoorC_R_Solved;
        Data.magicTable_DoorC_L_Solved = saver.magicTable_DoorC_L_Solved;
        Data.magicTable_TableSolved = saver.magicTable_TableSolved;
        Data.keyBody_passed = saver.keyBody_passed;
        //老虎机------
        Data.slotMachine_batteryFound = saver.slotMachine_batteryFound;
        Data.slotMachine_coin1Down = saver.slotMachine_coin1Down;
        Data.slotMachine_coin2Down = saver.slotMachine_coin2Down;
        Data.slotMachine_coin3Down = saver.slotMachine_coin3Down;
        Data.slotMachine_drawerOpen = saver.slotMachine_drawerOpen;
        Data.slotMachine_actientPhoneHandleTaken = saver.slotMachine_actientPhoneHandleTaken;
        Data.acientPhone_Handler2Found = saver.acientPhone_Handler2Found;
        Data.acientPhone_Handler2Spun = saver.acientPhone_Handler2Spun;
        Data.crab_LeftFingerSolved = saver.crab_LeftFingerSolved;
        Data.crab_LeftArmSolved = saver.crab_LeftArmSolved;
        Data.crab_RightFingerSolved = saver.crab_RightFingerSolved;
        Data.crab_RightArmSolved = saver.crab_RightArmSolved;
        Data.crab_CoverOpened = saver.crab_CoverOpened;
        Data.crab_ClockFaceTaken = saver.crab_ClockFaceTaken;
        Data.horse_sliderSolved = saver.horse_sliderSolved;
        Data.horse_tailSolved = saver.horse_tailSolved;
        Data.horse_rollerSolved = saver.horse_rollerSolved;
        Data.horse_scrollTaken = saver.horse_scrollTaken;
        Data.shark_tailSolved = saver.shark_tailSolved;
        Data.shark_noseSolved = saver.shark_noseSolved;
        Data.shark_phonoHandlerTaken = saver.shark_phonoHandlerTaken;
        Data.giraffe_NeckSliderSolved = saver.giraffe_NeckSliderSolved;
        Data.giraffe_HeadSolved = saver.giraffe_HeadSolved;
        Data.giraffe_BodySliderSolved = saver.giraffe_BodySliderSolved;
        Data.giraffe_PhonoSpeakerTaken = saver.giraffe_PhonoSpeakerTaken;
        Data.giraffe_MagicTableKnobTaken = saver.giraffe_MagicTableKnobTaken;

        Data.tableSkull_SkullTaken = saver.tableSkull_SkullTaken;

        Data.skullTomb_skullFound = saver.skullTomb_skullFound;
        Data.skullTomb_TombCoreSolved = saver.skullTomb_TombCoreSolved;

        Data.hourGlass_FlipBody = saver.hourGlass_FlipBody;
        Data.hourGlass_CirclesSolved = saver.hourGlass_CirclesSolved;
        Data.hourGlass_Roller1Solved = saver.hourGlass_Roller1Solved;
        Data.hourGlass_Roller2Solved = saver.hourGlass_Roller2Solved;
        Data.hourGlass_PointerTaken = saver.hourGlass_PointerTaken;
        Data.hourGlass_KeyDTaken = saver.hourGlass_KeyDTaken;

        Data.balance_PointerFound = saver.balance_PointerFound;
        Data.balance_BalanceSolved = saver.balance_BalanceSolved;
        Data.balance_BtnSolved = saver.balance_BtnSolved;
        Data.balance_PendulumTaken = saver.balance_PendulumTaken;
        Data.balance_KeyBTaken = saver.balance_KeyBTaken;

        Data.pyramid_PendulumFound = saver.pyramid_PendulumFound;
        Data.pyramid_hookSolved = saver.pyramid_hookSolved;
        Data.pyramid_HorusEyeSolved = saver.pyramid_HorusEyeSolved;
        Data.pyramid_FourRollersSolved = saver.pyramid_FourRollersSolved;
        Data.pyramid_LittleTriangleSolved = saver.pyramid_LittleTriangleSolved;
        Data.pyramid_HidingKeyCDoorButtonPressed = saver.pyramid_HidingKeyCDoorButtonPressed;
        Data.pyramid_KeyCTaken = saver.pyramid_KeyCTaken;

        Data.mirror_HourMinuteSolved = saver.mirror_HourMinuteSolved;
        Data.mirror_KeyFound = saver.mirror_KeyFound;
        Data.mirror_KeySolved = saver.mirror_KeySolved;
        Data.mirror_PizzaSolved = saver.mirror_PizzaSolved;
        Data.mirror_StickTaken = saver.mirror_StickTaken;
        Data.mirror_StickFound = saver.mirror_StickFound;
        Data.mirror_PictureTurned = saver.mirror_PictureTurned;
        Data.mirror_BadgeTaken = saver.mirror_BadgeTaken;
        Data.mirror_KeyATaken = saver.mirror_KeyATaken;

        Data.woodBox_BadgeFound = saver.woodBox_BadgeFound;
        Data.woodBox_CoinSolved = saver.woodBox_CoinSolved;
        Data.woodBox_KeyAFound = saver.woodBox_KeyAFound;
        Data.woodBox_ChessSolved = saver.woodBox_ChessSolved;
        Data.woodBox_KeyCFound = saver.woodBox_KeyCFound;
        Data.woodBox_FilterTaken = saver.woodBox_FilterTaken;

        Data.strangeBox_FilterFound = saver.strangeBox_FilterFound;
        Data.strangeBox_RollersSolved = saver.strangeBox_RollersSolved;
        Data.strangeBox_TopDrawerSolved = saver.strangeBox_TopDrawerSolved;
        Data.strangeBox_KeyBFound = saver.strangeBox_KeyBFound;
        Data.strangeBox_KeyBSolved = saver.strangeBox_KeyBSolved;
        Data.strangeBox_MazSolved = saver.strangeBox_MazSolved;
        Data.strangeBox_KeyDFound = saver.strangeBox_KeyDFound;
        Data.strangeBox_KeyDSolved = saver.strangeBox_KeyDSolved;
        Data.strangeBox_BottomDrawerSolved = saver.strangeBox_BottomDrawerSolved;

        Data.digit4_RollersSolved = saver.digit4_RollersSolved;
        Data.digit4_EyeBallTaken = saver.digit4_EyeBallTaken;

        Data.stonePyramid_EyeBallSolved = saver.stonePyramid_EyeBallSolved;
        Data.stonePyramid_JewelrySolved = saver.stonePyramid_JewelrySolved;
        Data.stonePyramid_SliderSolved = saver.stonePyramid_SliderSolved;
        Data.stonePyramid_JiugonggeSolved = saver.stonePyramid_JiugonggeSolved;
        Data.stonePyramid_MirrorKeyTaken = saver.stonePyramid_MirrorKeyTaken;
        //--level3--------
        //-----Pisces
        Data.piscesBox_LeftSliderTaken = saver.piscesBox_LeftSliderTaken;

        Data.piscesBox_TopRollerSolved = saver.piscesBox_TopRollerSolved;
        Data.piscesBox_LeftSliderFound = saver.piscesBox_LeftSliderFound;
        Data.piscesBox_RightSliderFound = saver.piscesBox_RightSliderFound;
        Data.piscesBox_LeftSliderSolved = saver.piscesBox_LeftSliderSolved;
        Data.piscesBox_RightSliderSolved = saver.piscesBox_RightSliderSolved;
        Data.piscesBox_BothSlidersSolved = saver.piscesBox_BothSlidersSolved;
        Data.piscesBox_Key1Taken = saver.piscesBox_Key1Taken;
        Data.piscesBox_CoinFound = saver.piscesBox_CoinFound;
        Data.piscesBox_Key1Found = saver.piscesBox_Key1Found;
        Data.piscesBox_Key1Solved = saver.piscesBox_Key1Solved;
        Data.piscesBox_HandlersSolved = saver.piscesBox_HandlersSolved;
        Data.piscesBox_ScrollTaken = saver.piscesBox_ScrollTaken;

        Data.pillar_Key1Found = saver.pillar_Key1Found;

        Data.pillar_Key1Solved = saver.pillar_Key1Solved;
        Data.pillar_AlphaSolved = saver.pillar_AlphaSolved;
        Data.pillar_Key2Taken = saver.pillar_Key2Taken;
        Data.pillar_BaguaSolved = saver.pillar_BaguaSolved;
        Data.pillar_CoinTaken = saver.pillar_CoinTaken;
        Data.pillar_Key1Taken = saver.pillar_Key1Taken;

        //------书架
        Data.shelf_StickSolved = saver.shelf_StickSolved;

        Data.shelf_Digit4Solved = saver.shelf_Digit4Solved;
        // Reverse of the KeY/Key2 pairing in SaveData; both shelf lines depend on that mapping.
        Data.shelf_Key2Found = saver.shelf_KeYFound;
        Data.shelf_Key2Solved = saver.shelf_KeYSolved;

        Data.shelf_TwoRollerSolved = saver.shelf_TwoRollerSolved;
        Data.shelf_DrillerKeyFound = saver.shelf_DrillerKeyFound;
        Data.shelf_ThreeRollerSolved = saver.shelf_ThreeRollerSolved;
        Data.shelf_ConvexLensFound = saver.shelf_ConvexLensFound;
        Data.shelf_Circle5Solved = saver.shelf_Circle5Solved;

        Data.shelf_SunKeyFound = saver.shelf_SunKeyFound;
        Data.shelf_Key4Found = saver.shelf_Key4Found;
        Data.shelf_Key4Solved = saver.shelf_Key4Solved;

        Data.shelf_StampSolved = saver.shelf_StampSolved;

        Data.shelf_CompassFound = saver.shelf_CompassFound;

        //------显微盒
        Data.microscope_DrillerKeyTaken = saver.microscope_DrillerKeyTaken;

        Data.microscope_LensFound = saver.microscope_LensFound;

        Data.microscope_NumbersSolved = saver.microscope_NumbersSolved;
        Data.microscope_RollersSolved = saver.microscope_RollersSolved;

        //------圆桌
        Data.kitchenTable_BigFrame2Taken = saver.kitchenTable_BigFrame2Taken;

        Data.pictureFrame_BigFrame2Found = saver.pictureFrame_BigFrame2Found;
        Data.pictureFrame_Key3Taken = saver.pictureFrame_Key3Taken;

        Data.wing_DiamondTaken = saver.wing_DiamondTaken;

        Data.roundTable_Drawer3Solved = saver.roundTable_Drawer3Solved;
        Data.roundTable_SliderRightTaken = saver.roundTable_SliderRightTaken;

        Data.roundTable_Key3Found = saver.roundTable_Key3Found;
        Data.roundTable_Key3Solved = saver.roundTable_Key3Solved;
        Data.roundTable_SunnyKeyFound = saver.roundTable_SunnyKeyFound;
        Data.roundTable_JiugonggeSolved = saver.roundTable_JiugonggeSolved;
        Data.roundTable_WingsTaken = saver.roundTable_WingsTaken;
        Data.roundTable_Key4Taken = saver.roundTable_Key4Taken;
        Data.roundTable_XKeyFound = saver.roundTable_XKeyFound;
        Data.roundTable_AddNumSolved = saver.roundTable_AddNumSolved;
        //------机器
        Data.lastMechanism_CompassFound = saver.lastMechanism_CompassFound;

        Data.lastMechanism_DiamondFound = saver.lastMechanism_DiamondFound;
        Data.lastMechanism_XBottomTaken = saver.lastMechanism_XBottomTaken;
        Data.lastMechanism_XTopTaken = saver.lastMechanism_XTopTaken;
        Data.lastMechanism_XBottomFound = saver.lastMechanism_XBottomFound;
        Data.lastMechanism_XTopFound = saver.lastMechanism_XTopFound;
        Data.lastMechanism_XKeyTaken = saver.lastMechanism_XKeyTaken;
        //-----文件
        Data.paper_paperPass = saver.paper_paperPass;

        Data.sunnyKey_ButtonPressed = saver.sunnyKey_ButtonPressed;

        //--level4--start
        Data.rollingMachine_FrontPanelSolved = saver.rollingMachine_FrontPanelSolved;

        Data.rollingMachine_RightPanelSolved = saver.rollingMachine_RightPanelSolved;
        Data.rollingMachine_LeftPanelSolved = saver.rollingMachine_LeftPanelSolved;
        Data.rollingMachine_BottomSolved = saver.rollingMachine_BottomSolved;
        Data.rollingMachine_KeyA1Taken = saver.rollingMachine_KeyA1Taken;

        Data.radioMachine_RadioStickFound = saver.radioMachine_RadioStickFound;
        Data.radioMachine_KeyA1Found = saver.radioMachine_KeyA1Found;
        Data.radioMachine_PokerSolved = saver.radioMachine_PokerSolved;
        Data.radioMachine_WindMillStickTaken = saver.radioMachine_WindMillStickTaken;
        Data.radioMachine_ScrewsSolved = saver.radioMachine_ScrewsSolved;
        Data.radioMachine_Spinner9Solved = saver.radioMachine_Spinner9Solved;
        Data.radioMachine_NumGameSolved = saver.radioMachine_NumGameSolved;

        Data.windMill_RadioStickTaken = saver.windMill_RadioStickTaken;
        Data.windMill_StickFound = saver.windMill_StickFound;
        Data.windMill_StickSolved = saver.windMill_StickSolved;
        Data.windMill_NumGameSolved = saver.windMill_NumGameSolved;
        Data.windMill_CoinFound = saver.windMill_CoinFound;
        Data.windMill_FilmTaken = saver.windMill_FilmTaken;

        Data.projector_CoinFound = saver.projector_CoinFound;
        Data.projector_TopCapSolved = saver.projector_TopCapSolved;
        Data.projector_FilmSliderSolved = saver.projector_FilmSliderSolved;
        Data.projector_FilmFound = saver.projector_FilmFound;
        Data.projector_RollersSolved = saver.projector_RollersSolved;
        Data.projector_MetalSliderSolved = saver.projector_MetalSliderSolved;
        Data.projector_ScrewDriverTaken = saver.projector_ScrewDriverTaken;

        Data.book_CubeHorseTaken = saver.book_CubeHorseTaken;
        Data.book_GameSolved = saver.book_GameSolved;

        Data.sphere_CircleSolved = saver.sphere_CircleSolved;
        Data.sphere_SliderSolved = saver.sphere_SliderSolved;
        Data.sphere_KeyA2Taken = saver.sphere_KeyA2Taken;
        Data.sphere_KeyA2Found = saver.sphere_KeyA2Found;
        Data.sphere_KeyA2Solved = saver.sphere_KeyA2Solved;
        Data.sphere_KeyA3Taken = saver.sphere_KeyA3Taken;


        Data.churchOrgan_KeyA3Found = saver.churchOrgan_KeyA3Found;

        Data.churchOrgan_KeyA3Solved = saver.churchOrgan_KeyA3Solved;
        Data.churchOrgan_Game1Solved = saver.churchOrgan_Game1Solved;
        Data.churchOrgan_Game2Solved = saver.churchOrgan_Game2Solved;
        Data.churchOrgan_Game3Solved = saver.churchOrgan_Game3Solved;
        Data.churchOrgan_Game4Solved = saver.churchOrgan_Game4Solved;
        Data.churchOrgan_MainRollerSolved = saver.churchOrgan_MainRollerSolved;
        Data.churchOrgan_MazSolved = saver.churchOrgan_MazSolved;

        Data.mazRoomSolved_MazRoomSolved = saver.mazRoomSolved_MazRoomSolved;

        // Replaces Data's list with the deserialized ArrayList. Any reference held to the previous
        // list no longer follows Data's tool bar. A snapshot that stored null puts null here.
        Data.toolBarBag = saver.toolBarBag;
    }

    /// <summary>
    /// Puts Data back to its start values: scene name Level0, intro flags cleared, progress flags
    /// set to false and the tool bar emptied. Data.curFileName and the pause and camera fields are
    /// not assigned here, so an erase keeps the current slot name.
    /// </summary>
    private static void EraseData()
    {
        // Level0 is the scene name recorded for a fresh start; a Save right after Erase writes it
        // as sceneInFile.
        Data.sceneInFile = "Level0";

        Data.ModernKidsRoomAnimationFinished = false;
        // startDroneSoundForAnimation is reset here but has no SaveManager field, so it is never
        // written to or read from a file.
        Data.startDroneSoundForAnimation = false;

        //--level0--start
        //-----discs
        Data.poundingMachine_TopDiscSolved = false;
        Data.poundingMachine_RollersSolved = false;
        Data.poundingMachine_KeyB1Taken = false;
        Data.poundingMachine_KeyB1Found = false;
        Data.poundingMachine_KeyB1Solved = false;
        Data.phono_switchOn = false;
        // The reset targets Data's own name phono_rollersSolved, the same field LoadData writes
        // into.
        Data.phono_rollersSolved = false;
        Data.phono_batteryTaken = false;
        Data.phono_buttonPressed = false;
        Data.phono_magicTableStarterTaken = false;
        Data.phono_handlerFound = false;
        Data.phono_speakerFound = false;
        Data.phono_level1Solved = false;

        Data.starBox_treasureFound = false;
        Data.starBox_topDiscSolved = false;
        Data.starBox_doorASolved = false;
        Data.starBox_doorBSolved = false;
        Data.starBox_doorCSolved = false;
        Data.starBox_doorDSolved = false;
        Data.starBox_gearCenterHasBeenTaken = false;

        //------逆向钟
        Data.pocketWatch_treasureHasBeenTaken = false;
        Data.pocketWatch_gearCenterFound = false;
        Data.pocketWatch_rollerSolved = false;

        //------布谷鸟钟
        Data.cuckooClock_clockFaceFound = false;
        Data.cuckooClock_birdDoorSolved = false;

        Data.magicTable_magicTableStarterFound = false;
        Data.magicTable_keyBodyFound = false;
        Data.magicTable_keyBodyTaken = false;
        Data.magicTable_keyBodySolved = false;
        Data.magicTable_knobFound = false;
        Data.magicTable_knobSolved = false;
        Data.magicTable_DoorA_R_Solved = false;
        Data.magicTable_DoorA_L_Solved = false;
        Data.magicTable_DoorB_R_Solved = false;
        Data.magicTable_DoorB_L_Solved = false;
        Data.magicTable_DoorC_R_Solved = false;
        Data.magicTable_DoorC_L_Solved = false;
        Data.magicTable_TableSolved = false;
        Data.keyBody_passed = false;
        //老虎机------
        Data.slotMachine_batteryFound = false;
        Data.slotMachine_coin1Down = false;
        Data.slotMachine_coin2Down = false;
        Data.slotMachine_coin3Down = false;
        Data.slotMachine_drawerOpen = false;
        Data.slotMachine_actientPhoneHandleTaken = false;
        Data.acientPhone_Handler2Found = false;
        Data.acientPhone_Handler2Spun = false;
        Data.crab_LeftFingerSolved = false;
        Data.crab_LeftArmSolved = false;
        Data.crab_RightFingerSolved = false;
        Data.crab_RightArmSolved = false;
        Data.crab_CoverOpened = false;
        Data.crab_ClockFaceTaken = false;
        Data.horse_sliderSolved = false;
        Data.horse_tailSolved = false;
        Data.horse_rollerSolved = false;
        Data.horse_scrollTaken = false;
        Data.shark_tailSolved = false;
        Data.shark_noseSolved = false;
        Data.shark_phonoHandlerTaken = false;
        Data.giraffe_NeckSliderSolved = false;
        Data.giraffe_HeadSolved = false;
        Data.giraffe_BodySliderSolved = false;
        Data.giraffe_PhonoSpeakerTaken = false;
        Data.giraffe_MagicTableKnobTaken = false;
        Data.tableSkull_SkullTaken = false;

        Data.skullTomb_skullFound = false;
        Data.skullTomb_TombCoreSolved = false;

        Data.hourGlass_FlipBody = false;
        Data.hourGlass_CirclesSolved = false;
        Data.hourGlass_Roller1Solved = false;
        Data.hourGlass_Roller2Solved = false;
        Data.hourGlass_PointerTaken = false;
        Data.hourGlass_KeyDTaken = false;

        Data.balance_PointerFound = false;
        Data.balance_BalanceSolved = false;
        Data.balance_BtnSolved = false;
        Data.balance_PendulumTaken = false;
        Data.balance_KeyBTaken = false;

        Data.pyramid_PendulumFound = false;
        Data.pyramid_hookSolved = false;
        Data.pyramid_HorusEyeSolved = false;
        Data.pyramid_FourRollersSolved = false;
        Data.pyramid_LittleTriangleSolved = false;
        Data.pyramid_HidingKeyCDoorButtonPressed = false;
        Data.pyramid_KeyCTaken = false;

        Data.mirror_HourMinuteSolved = false;
        Data.mirror_KeyFound = false;
        Data.mirror_KeySolved = false;
        Data.mirror_PizzaSolved = false;
        Data.mirror_StickTaken = false;
        Data.mirror_StickFound = false;
        Data.mirror_PictureTurned = false;
        Data.mirror_BadgeTaken = false;
        Data.mirror_KeyATaken = false;

        Data.woodBox_BadgeFound = false;
        Data.woodBox_CoinSolved = false;
        Data.woodBox_KeyAFound = false;
        Data.woodBox_ChessSolved = false;
        Data.woodBox_KeyCFound = false;
        Data.woodBox_FilterTaken = false;

        Data.strangeBox_FilterFound = false;
        Data.strangeBox_RollersSolved = false;
        Data.strangeBox_TopDrawerSolved = false;
        Data.strangeBox_KeyBFound = false;
        Data.strangeBox_KeyBSolved = false;
        Data.strangeBox_MazSolved = false;
        Data.strangeBox_KeyDFound = false;
        Data.strangeBox_KeyDSolved = false;
        Data.strangeBox_BottomDrawerSolved = false;

        Data.digit4_RollersSolved = false;
        Data.digit4_EyeBallTaken = false;

        Data.stonePyramid_EyeBallSolved = false;
        Data.stonePyramid_JewelrySolved = false;
        Data.stonePyramid_SliderSolved = false;
        Data.stonePyramid_JiugonggeSolved = false;
        Data.stonePyramid_MirrorKeyTaken = false;

        //--level3--------
        //-----Pisces
        Data.piscesBox_LeftSliderTaken = false;

        // A flag set to false here is stored the same way as one for a puzzle never touched. A
        // file saved right after Erase therefore loads back as a fresh start for these flags.
        Data.piscesBox_TopRollerSolved = false;
        Data.piscesBox_LeftSliderFound = false;
        Data.piscesBox_RightSliderFound = false;
        Data.piscesBox_LeftSliderSolved = false;
        Data.piscesBox_RightSliderSolved = false;
        Data.piscesBox_BothSlidersSolved = false;
        Data.piscesBox_Key1Taken = false;
        Data.piscesBox_CoinFound = false;
        Data.piscesBox_Key1Found = false;
        Data.piscesBox_Key1Solved = false;
        Data.piscesBox_HandlersSolved = false;
        Data.piscesBox_ScrollTaken = false;

        Data.pillar_Key1Found = false;

        Data.pillar_Key1Solved = false;
        Data.pillar_AlphaSolved = false;
        Data.pillar_Key2Taken = false;
        Data.pillar_BaguaSolved = false;
        Data.pillar_CoinTaken = false;
        Data.pillar_Key1Taken = false;

        //------书架
        Data.shelf_StickSolved = false;

        Data.shelf_Digit4Solved = false;
        Data.shelf_Key2Found = false;
        Data.shelf_Key2Solved = false;

        Data.shelf_TwoRollerSolved = false;
        Data.shelf_DrillerKeyFound = false;
        Data.shelf_ThreeRollerSolved = false;
        Data.shelf_ConvexLensFound = false;
        Data.shelf_Circle5Solved = false;

        Data.shelf_SunKeyFound = false;
        Data.shelf_Key4Found = false;
        Data.shelf_Key4Solved = false;

        Data.shelf_StampSolved = false;

        Data.shelf_CompassFound = false;

        //------显微盒
        Data.microscope_DrillerKeyTaken = false;

        Data.microscope_LensFound = false;

        Data.microscope_NumbersSolved = false;
        Data.microscope_RollersSolved = false;

        //------圆桌
        Data.kitchenTable_BigFrame2Taken = false;

        Data.pictureFrame_BigFrame2Found = false;
        Data.pictureFrame_Key3Taken = false;

        Data.wing_DiamondTaken = false;

        Data.roundTable_Drawer3Solved = false;
        Data.roundTable_SliderRightTaken = false;

        Data.roundTable_Key3Found = false;
        Data.roundTable_Key3Solved = false;
        Data.roundTable_SunnyKeyFound = false;
        Data.roundTable_JiugonggeSolved = false;
        Data.roundTable_WingsTaken = false;
        Data.roundTable_Key4Taken = false;
        Data.roundTable_XKeyFound = false;
        Data.roundTable_AddNumSolved = false;

        //------机器
        Data.lastMechanism_CompassFound = false;

        Data.lastMechanism_DiamondFound = false;
        Data.lastMechanism_XBottomTaken = false;
        Data.lastMechanism_XTopTaken = false;
        Data.lastMechanism_XBottomFound = false;
        Data.lastMechanism_XTopFound = false;
        Data.lastMechanism_XKeyTaken = false;
        //-----文件
        Data.paper_paperPass = false;

        Data.sunnyKey_ButtonPressed = false;

        //--level4--start
        Data.rollingMachine_FrontPanelSolved = false;

        Data.rollingMachine_RightPanelSolved = false;
        Data.rollingMachine_LeftPanelSolved = false;
        Data.rollingMachine_BottomSolved = false;
        Data.rollingMachine_KeyA1Taken = false;

        Data.radioMachine_RadioStickFound = false;
        Data.radioMachine_KeyA1Found = false;
        Data.radioMachine_PokerSolved = false;
        Data.radioMachine_WindMillStickTaken = false;
        Data.radioMachine_ScrewsSolved = false;
        Data.radioMachine_Spinner9Solved = false;
        Data.radioMachine_NumGameSolved = false;

        Data.windMill_RadioStickTaken = false;
        Data.windMill_StickFound = false;
        Data.windMill_StickSolved = false;
        Data.windMill_NumGameSolved = false;
        Data.windMill_CoinFound = false;
        Data.windMill_FilmTaken = false;

        Data.projector_CoinFound = false;
        Data.projector_TopCapSolved = false;
        Data.projector_FilmSliderSolved = false;
        Data.projector_FilmFound = false;
        Data.projector_RollersSolved = false;
        Data.projector_MetalSliderSolved = false;
        Data.projector_ScrewDriverTaken = false;

        Data.book_CubeHorseTaken = false;
        Data.book_GameSolved = false;

        Data.sphere_CircleSolved = false;
        Data.sphere_SliderSolved = false;
        Data.sphere_KeyA2Taken = false;
        Data.sphere_KeyA2Found = false;
        Data.sphere_KeyA2Solved = false;
        Data.sphere_KeyA3Taken = false;


        Data.churchOrgan_KeyA3Found = false;

        Data.churchOrgan_KeyA3Solved = false;
        Data.churchOrgan_Game1Solved = false;
        Data.churchOrgan_Game2Solved = false;
        Data.churchOrgan_Game3Solved = false;
        Data.churchOrgan_Game4Solved = false;
        Data.churchOrgan_MainRollerSolved = false;
        Data.churchOrgan_MazSolved = false;

        Data.mazRoomSolved_MazRoomSolved = false;

        // Clear empties the existing list object in place rather than assigning a new one. Every
        // holder of that same reference sees it empty too, including the SaveManager it was shared
        // with in SaveData. Data.toolBarBag must be non-null here; on null, Clear throws a
        // NullReferenceException.
        Data.toolBarBag.Clear();
    }
}
