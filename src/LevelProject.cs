/*
 * Connects the inspector-assigned toolbar images, item sprites and camera rigs to the static Data
 * store that the rest of the game reads. Awake resets Data's shared tables and fills them, keying
 * each object by its name, so the fixed strings used later in Update must match those names. Each
 * frame, Update copies screen and state flags into Data. It also records which rigs report
 * themselves active, merges the five toolbar press states into one toolBarMouseDown and
 * cannotTouch flag, and redraws the toolbar from toolBarBag. Once CameraSystemsAreReady is set, it
 * stores the active rig other than objView and that rig's camera; waitSecondEnable switches on the
 * phono rig after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LevelProject : MonoBehaviour
{
    /// <summary>
    /// Inspector-visible copies of values that Update reads back from Data each frame; writing to
    /// them has no effect on Data.
    /// </summary>
    public bool isFading;
    public bool cannotTouch;
    public Data.GameProjectState gameProjectState;
    public Data.CameraSystemState cameraSystemState;

    /// <summary>
    /// Set only by Update, and only after CameraSystemsAreReady becomes true, so both stay
    /// unassigned until then.
    /// </summary>
    public GameObject activateCamSys;
    public Camera activateCamera;
    public float screenWidth;
    public float screenHeight;
    public float aspectRatio;

    //These public variables can actually use in Update function.
    [Header("ToolBar Frames")]
    public Image frame1;
    /// <summary>
    /// The "A" frames carry the DragUI component whose press state Update reads, and their names
    /// become keys in Data.frameA, so the five names must differ or Hashtable.Add throws in Awake.
    /// </summary>
    public Image frame1A;
    public Image frame2;
    public Image frame2A;
    public Image frame3;
    public Image frame3A;
    public Image frame4;
    public Image frame4A;
    public Image frame5;
    public Image frame5A;
    public Image displayObtainObject;
    public Image displayObjectDescription;
    public Text textObjectDescription;
    public Image backToNormal;
    public Image screenFadeInObject;
    public Image screenFadeInWhite;
    public Image screenFadeInBlack;

    [Header("Sprites")]
    public Sprite empty_Sprite;
    public Sprite cuckooClock_Sprite;
    public Sprite gear_Sprite;
    public Sprite battery_Sprite; //electirc5volt
    public Sprite treasure_Sprite;
    public Sprite speaker_Sprite;
    public Sprite magicTableStarter_Sprite;

    public Sprite KeyBody_Sprite;
    public Sprite handler2_Sprite;
    public Sprite scroll_Sprite;
    public Sprite handler_Sprite;
    public Sprite knob_Sprite;
    public Sprite description_Sprite;

    public GameObject ExDynamicObjects;

    [Header("CameraSystems & Cameras")]
    //ex:objView
    public GameObject CameraSystem_objView;
    public Camera cam_objView;

    //ex:inStarBox
    public GameObject CameraSystem_starBox;
    public Camera cam_starBox;

    //ex:Lv2_cuckooClock
    public GameObject CameraSystem_cuckooClock;
    public Camera cam_cuckooClock;

    //ex:pocketWatch
    public GameObject CameraSystem_pocketWatch;
    public Camera cam_pocketWatch;

    //ex:magicTable
    public GameObject CameraSystem_magicTable;
    public Camera cam_magicTable;

    //ex:phono
    public GameObject CameraSystem_phono;
    public Camera cam_phono;

    //ex:slotMachine
    public GameObject CameraSystem_slotMachine;
    public Camera cam_slotMachine;

    //ex:acientPhone
    public GameObject CameraSystem_acientPhone;
    public Camera cam_acientPhone;

    //ex:inSmallRoom
    public GameObject CameraSystem_smallRoom;
    public Camera cam_smallRoom;

    /// <summary>
    /// frames holds frame1 to frame5 in order, and Update puts toolBarBag entry i into frames[i],
    /// so the list order is the slot order.
    /// </summary>
    private Image frameTemp;
    private ArrayList frames;

    [Header("Others")]
    public bool draggingUI;
    public bool phonoIsReady;
    public bool rollerPassed;
    public bool cube_meshRendererEnable; 
    /// <summary>
    /// Scratch reference reused by Update and waitSecondEnable for each rig lookup.
    /// </summary>
    private GameObject tempCamSys;

    private GameObject crab;
    private GameObject giraffe;
    private GameObject horse;
    private GameObject shark;

    private void Awake()
    {
        // Until something sets this flag again, Update skips its search for the active camera rig.
        Data.CameraSystemsAreReady = false;
        // Clear is called without a null check, so Data.toolBarBag must already exist when the
        // scene loads.
        Data.toolBarBag.Clear();
        Data.removeableObjects = new Hashtable();
        Data.removeableObjects.Clear();

        //ScreenFadeIn
        Data.screenFadeInWhite = this.screenFadeInWhite;
        Data.screenFadeInBlack = this.screenFadeInBlack;

        //ObjectsInToolBar
        Data.toolBar5Frames_MouseDown = new ArrayList();
        Data.toolBar5Frames_MouseDown.Clear();
        Data.toolBar5Frames_MouseDown.Add(false);
        Data.toolBar5Frames_MouseDown.Add(false);
        Data.toolBar5Frames_MouseDown.Add(false);
        Data.toolBar5Frames_MouseDown.Add(false);
        Data.toolBar5Frames_MouseDown.Add(false);


        frames = new ArrayList();
        frames.Clear();
        frames.Add(frame1);
        frames.Add(frame2);
        frames.Add(frame3);
        frames.Add(frame4);
        frames.Add(frame5);

        Data.frameA = new Hashtable();
        Data.frameA.Clear();
        Data.frameA.Add(frame1A.name, frame1A);
        Data.frameA.Add(frame2A.name, frame2A);
        Data.frameA.Add(frame3A.name, frame3A);
        Data.frameA.Add(frame4A.name, frame4A);
        Data.frameA.Add(frame5A.name, frame5A);

        Data.Images = new Hashtable();
        Data.Images.Clear();
        // The Text component goes into the same table as the Images because Hashtable values are
        // plain objects; readers must cast to the right type.
        Data.Images.Add(displayObtainObject.name, displayObtainObject);
        Data.Images.Add(displayObjectDescription.name, displayObjectDescription);
        Data.Images.Add(textObjectDescription.name, textObjectDescription);
        Data.Images.Add(backToNormal.name, backToNormal);


        // MenuImages is only reset here; nothing in this class adds to it.
        Data.MenuImages = new Hashtable();
        Data.MenuImages.Clear();


        Data.sprites = new Hashtable();
        Data.sprites.Clear();
        Data.sprites.Add(empty_Sprite.name, empty_Sprite);
        Data.sprites.Add(cuckooClock_Sprite.name, cuckooClock_Sprite);
        Data.sprites.Add(gear_Sprite.name, gear_Sprite);
        Data.sprites.Add(battery_Sprite.name, battery_Sprite);
        Data.sprites.Add(treasure_Sprite.name, treasure_Sprite);
        Data.sprites.Add(speaker_Sprite.name, speaker_Sprite);
        Data.sprites.Add(magicTableStarter_Sprite.name, magicTableStarter_Sprite);
        Data.sprites.Add(KeyBody_Sprite.name, KeyBody_Sprite);
        Data.sprites.Add(handler2_Sprite.name, handler2_Sprite);
        Data.sprites.Add(scroll_Sprite.name, scroll_Sprite);
        Data.sprites.Add(handler_Sprite.name, handler_Sprite);
        Data.sprites.Add(knob_Sprite.name, knob_Sprite);
        Data.sprites.Add(description_Sprite.name, description_Sprite);


        // Rigs are keyed by transform name, and Update looks them up with fixed strings such as
        // "CameraSystem-starBox", so the scene objects must carry exactly those names or the cast
        // yields null and GetComponent throws.
        Data.CameraSystems = new Hashtable();
        Data.CameraSystems.Clear();
        Data.CameraSystems.Add(CameraSystem_objView.transform.name, CameraSystem_objView);
        Data.CameraSystems.Add(CameraSystem_starBox.transform.name, CameraSystem_starBox);
        Data.CameraSystems.Add(CameraSystem_cuckooClock.transform.name, CameraSystem_cuckooClock);
        Data.CameraSystems.Add(CameraSystem_pocketWatch.transform.name, CameraSystem_pocketWatch);
        Data.CameraSystems.Add(CameraSystem_magicTable.transform.name, CameraSystem_magicTable);
        Data.CameraSystems.Add(CameraSystem_phono.transform.name, CameraSystem_phono);
        Data.CameraSystems.Add(CameraSystem_slotMachine.transform.name, CameraSystem_slotMachine);
        Data.CameraSystems.Add(CameraSystem_acientPhone.transform.name, CameraSystem_acientPhone);
        Data.CameraSystems.Add(CameraSystem_smallRoom.transform.name, CameraSystem_smallRoom);

        // Cameras are keyed by their own names, which buildCameraName must reproduce from the rig
        // name, e.g. "Camera-phono".
        Data.Cameras = new Hashtable();
        Data.Cameras.Clear();
        Data.Cameras.Add(cam_objView.name, cam_objView);
        Data.Cameras.Add(cam_starBox.name, cam_starBox);
        Data.Cameras.Add(cam_cuckooClock.name, cam_cuckooClock);
        Data.Cameras.Add(cam_pocketWatch.name, cam_pocketWatch);
        Data.Cameras.Add(cam_magicTable.name, cam_magicTable);
        Data.Cameras.Add(cam_phono.name, cam_phono);
        Data.Cameras.Add(cam_slotMachine.name, cam_slotMachine);
        Data.Cameras.Add(cam_acientPhone.name, cam_acientPhone);
        Data.Cameras.Add(cam_smallRoom.name, cam_smallRoom);

        Data.ExDynamicObjects = this.ExDynamicObjects;


        // Starts every registered rig as inactive, under the same keys as CameraSystems.
        Data.WhichCameraSysIsActive = new Hashtable();
        Data.WhichCameraSysIsActive.Clear();
        foreach (DictionaryEntry camSys in Data.CameraSystems)
        {
            Data.WhichCameraSysIsActive.Add((string)camSys.Key, false);
        }

        // An animal missing from the scene is left null for the checks below.
        crab = FindObjectOfType<CrabBehavior>()?.gameObject;
        giraffe = FindObjectOfType<GiraffeBehavior>()?.gameObject;
        horse = FindObjectOfType<HorseBehavior>()?.gameObject;
        shark = FindObjectOfType<SharkBehavior>()?.gameObject;

        // Animals are added in the order giraffe, crab, horse, shark, and absent ones are skipped,
        // so the list holds between zero and four objects.
        Data.GameObjectInSmallRoom = new ArrayList();
        Data.GameObjectInSmallRoom.Clear();
        if (giraffe != null)
        {
            Data.GameObjectInSmallRoom.Add(giraffe);
        }
        if (crab != null)
        {
            Data.GameObjectInSmallRoom.Add(crab);
        }
        if (horse != null)
        {
            Data.GameObjectInSmallRoom.Add(horse);
        }
        if (shark != null)
        {
            Data.GameObjectInSmallRoom.Add(shark);
        }
        
    }

    void Update()
    {

        this.gameProjectState = Data.gameProjectState;

        screenWidth = Data.screenWidth = Screen.width;
        screenHeight = Data.screenHeight = Screen.height;
        // Both operands are floats, so the division keeps its fraction: a 1920 by 1080 screen
        // gives about 1.778.
        aspectRatio = Data.ratio = screenWidth / screenHeight;

        this.draggingUI = Data.draggingUI;
        this.isFading = Data.isFading;

        this.phonoIsReady = Data.CameraSystemsAreReady;

        // The objView rig is read through SmoothOrbitCam_ObjView, while every other rig below uses
        // SmoothOrbitCam.
        tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-objView"];
        Data.WhichCameraSysIsActive["CameraSystem-objView"] = tempCamSys.GetComponent<SmoothOrbitCam_ObjView>().isActivate();

        // Awake registers nine rigs, so this guard passes whenever all of them are present and the
        // remaining eight flags are refreshed.
        if (Data.CameraSystems.Count > 1)
        {
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-starBox"];
            Data.WhichCameraSysIsActive["CameraSystem-starBox"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-cuckooClock"];
            Data.WhichCameraSysIsActive["CameraSystem-cuckooClock"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-pocketWatch"];
            Data.WhichCameraSysIsActive["CameraSystem-pocketWatch"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-magicTable"];
            Data.WhichCameraSysIsActive["CameraSystem-magicTable"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-phono"];
            Data.WhichCameraSysIsActive["CameraSystem-phono"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-slotMachine"];
            Data.WhichCameraSysIsActive["CameraSystem-slotMachine"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-acientPhone"];
            Data.WhichCameraSysIsActive["CameraSystem-acientPhone"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-smallRoom"];
            Data.WhichCameraSysIsActive["CameraSystem-smallRoom"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
        }


        // The press state comes from the "A" frames, not from the frames that show the items.
        Data.toolBar5Frames_MouseDown[0] = this.frame1A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[1] = this.frame2A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[2] = this.frame3A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[3] = this.frame4A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[4] = this.frame5A.GetComponent<DragUI>().mouseDownInSecondLayer;
        // One pressed frame is enough to mark the whole toolbar as pressed.
        if ((bool)Data.toolBar5Frames_MouseDown[0] == false && (bool)Data.toolBar5Frames_MouseDown[1] == false &&
            (bool)Data.toolBar5Frames_MouseDown[2] == false && (bool)Data.toolBar5Frames_MouseDown[3] == false &&
            (bool)Data.toolBar5Frames_MouseDown[4] == false)
        {
            Data.toolBarMouseDown = false;
        }
        else
        {
            Data.toolBarMouseDown = true;
        }

        // The else-if condition is the exact opposite of the if, so exactly one branch runs and
        // cannotTouch is rewritten every frame.
        if(Data.toolBarMouseDown || Data.transiting)
        {
            this.cannotTouch = Data.cannotTouch = true;
        }
        else if (!Data.toolBarMouseDown && !Data.transiting)
        {
            this.cannotTouch = Data.cannotTouch = false;
        }

        if (Data.toolBarBag != null)
        {
            // The bag must hold at most five names, since index i is used directly on the
            // five-entry frames list.
            for (int i = 0; i < Data.toolBarBag.Count; i++)
            {
                frameTemp = (Image)frames[i];
                frameTemp.GetComponent<ObjectsInToolBar>().setFrameObject((string)Data.toolBarBag[i]);
            }
            // Slots past the bag's end show the "empty" item; for example, two bag entries fill
            // slots 0 and 1 and clear slots 2 to 4.
            for (int i = Data.toolBarBag.Count; i < 5; i++)
            {
                frameTemp = (Image)frames[i];
                frameTemp.GetComponent<ObjectsInToolBar>().setFrameObject("empty");
            }
        }


        if (Data.CameraSystemsAreReady)
        {
            //More than one camera system can't be active at the same time but objView.
            foreach (DictionaryEntry camSys in Data.WhichCameraSysIsActive)
            {
                if ((bool)camSys.Value && !camSys.Key.Equals("CameraSystem-objView"))
                {
                    this.activateCamSys = Data.activateCamSys = (GameObject)Data.CameraSystems[(string)camSys.Key];
                    // The camera is found by turning the rig name into its camera key, so the rig
                    // and camera names must share the same suffix after the first hyphen.
                    this.activateCamera = Data.activateCamera = (Camera)Data.Cameras[buildCameraName(Data.activateCamSys.transform.name)];
                }
            }
        }
    }

    /// <summary>
    /// Runs as a coroutine started with StartCoroutine; after the given number of seconds (scaled
    /// game time), it activates the phono rig and enables its audio.
    /// </summary>
    public IEnumerator waitSecondEnable(float second)
    {
        yield return new WaitForSeconds(second);
        tempCamSys = (GameObject)Data.CameraSystems[("CameraSystem-phono")];
        tempCamSys.GetComponent<SmoothOrbitCam>().setActivate(true);
        tempCamSys.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(true);
    }

    /// <summary>
    /// Keeps everything from the first hyphen onward and puts "Camera" before it:
    /// "CameraSystem-phono" has its hyphen at index 12, so the result is "Camera-phono". A name
    /// with no hyphen gives -1, and Substring then throws ArgumentOutOfRangeException.
    /// </summary>
    private string buildCameraName(string name)
    {
        int j = name.IndexOf("-");
        return "Camera" + name.Substring(j);
    }


}//End of the class
