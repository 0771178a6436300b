/*
 * Sets up and updates the shared static state in Data for one level scene. Awake resets the
 * per-level collections and fills Data's lookup tables (toolbar frames, UI images, sprites, camera
 * systems, cameras) from inspector references, each keyed by the object's name. Update runs every
 * frame and does four things: it copies screen metrics and status flags into this component and
 * into Data, and polls each camera system's activation into Data.WhichCameraSysIsActive. It also
 * works out the toolbar-drag and touch-block flags and redraws the five toolbar frames from
 * Data.toolBarBag. Finally it records the active camera system and its camera. The fixed key
 * strings in Update only resolve if the inspector objects carry exactly those names.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Scene-level component that owns the registration of this level's UI, sprites and cameras in
/// Data, then keeps the mirrored fields below in step with Data every frame.
/// </summary>
public class LevelProject3 : MonoBehaviour
{

    /// <summary>
    /// Mirror of Data.isFading, overwritten each Update, so setting it in the inspector has no
    /// lasting effect.
    /// </summary>
    public bool isFading;
    /// <summary>
    /// Mirror of Data.cannotTouch, which is true while a toolbar frame is pressed or
    /// Data.transiting is set.
    /// </summary>
    public bool cannotTouch;

    /// <summary>
    /// Copied from Data.gameProjectState each frame.
    /// </summary>
    public Data.GameProjectState gameProjectState;
    public Data.CameraSystemState cameraSystemState;
    /// <summary>
    /// Set only when Data.CameraSystemsAreReady is true and some camera system other than objView
    /// reports itself active; otherwise it keeps its last value.
    /// </summary>
    public GameObject activateCamSys;
    public Camera activateCamera;
   
    /// <summary>
    /// Screen size in pixels, copied each frame, with aspectRatio as width divided by height, e.g.
    /// 1920 / 1080 ≈ 1.78.
    /// </summary>
    public float screenWidth;
    public float screenHeight;
    public float aspectRatio;

    [Header("ToolBar Frames")]
    public Image frame1, frame1A, frame2, frame2A, frame3, frame3A, frame4, frame4A, frame5, frame5A; // Frames in ToolBar to place object.
    public Image displayObtainObject, displayObjectDescription, backToNormal; // Image(GameObject) to fade in screen.
    public Text textObjectDescription;
    public Image screenFadeInObject, screenFadeInWhite, screenFadeInBlack;

    [Header("Sprites")]
    public Sprite empty_Sprite;
    /// <summary>
    /// Each sprite is registered in Data.sprites under its asset name, so all names must differ or
    /// Hashtable.Add throws ArgumentException in Awake.
    /// </summary>
    public Sprite key1_Sprite, key2_Sprite, key3_Sprite, key4_Sprite, sliderLeft_Sprite, sliderRight_Sprite, scroll2_Sprite, coin_Sprite, xKey_Sprite, xTop_Sprite, xBottom_Sprite, lens_Sprite, sunnyKey_Sprite, sunnyKey2_Sprite, compass_Sprite, drillerKey_Sprite, bigFrame2_Sprite, wing_Sprite, diamond_Sprite, description_Sprite;

    public GameObject ExDynamicObjects;

    [Header("CameraSystems & Cameras")]
    public GameObject CameraSystem_objView; public Camera cam_objView;
    public GameObject CameraSystem_smallRoom; public Camera cam_smallRoom;
    public GameObject CameraSystem_roundTable; public Camera cam_roundTable;
    public GameObject CameraSystem_piscesBox; public Camera cam_piscesBox;
    public GameObject CameraSystem_microscope; public Camera cam_microscope;
    public GameObject CameraSystem_kichenTable; public Camera cam_kichenTable;
    public GameObject CameraSystem_shelf; public Camera cam_shelf;
    public GameObject CameraSystem_pillar; public Camera cam_pillar;
    public GameObject CameraSystem_pictureFrame; public Camera cam_pictureFrame;
    public GameObject CameraSystem_lastMechanism; public Camera cam_lastMechanism;

    // Additional script or variables
    private Image frameTemp;
    /// <summary>
    /// Holds frame1..frame5 in order, so index i shows Data.toolBarBag[i].
    /// </summary>
    private ArrayList frames;

    [Header("Others")]
    public bool draggingUI;
    public bool phonoIsReady;
    public bool rollerPassed;

    public bool cube_meshRendererEnable;

    /// <summary>
    /// Scratch reference reused while polling camera systems in Update.
    /// </summary>
    private GameObject tempCamSys;
    private GameObject paper;

    /// <summary>
    /// Rebuilds Data's tables for this scene. Every Hashtable.Add throws on a duplicate key, so two
    /// registered objects sharing a name stop Awake at that line and leave later tables unbuilt.
    /// </summary>
    private void Awake()
    {
        // Cleared here, so Update does not pick an active camera system until this flag is set
        // true again.
        Data.CameraSystemsAreReady = false;
        // Cleared rather than recreated, so the bag must already exist; Clear on a null reference
        // throws NullReferenceException.
        Data.toolBarBag.Clear();
        Data.removeableObjects = new Hashtable();
        Data.removeableObjects.Clear();

        Data.screenFadeInWhite = this.screenFadeInWhite;
        Data.screenFadeInBlack = this.screenFadeInBlack;

        // One bool slot per toolbar frame; Update writes indices 0 to 4, so exactly five entries
        // are needed.
        Data.toolBar5Frames_MouseDown = new ArrayList();
        Data.toolBar5Frames_MouseDown.Clear();
        Data.toolBar5Frames_MouseDown.Add(false);
        Data.toolBar5Frames_MouseDown.Add(false);
        Data.toolBar5Frames_MouseDown.Add(false);
        Data.toolBar5Frames_MouseDown.Add(false);
        Data.toolBar5Frames_MouseDown.Add(false);

        frames = new ArrayList();
        frames.Clear();
        frames.Add(this.frame1);
        frames.Add(this.frame2);
        frames.Add(this.frame3);
        frames.Add(this.frame4);
        frames.Add(this.frame5);

        Data.frameA = new Hashtable();
        Data.frameA.Clear();
        Data.frameA.Add(this.frame1A.name, this.frame1A);
        Data.frameA.Add(this.frame2A.name, this.frame2A);
        Data.frameA.Add(this.frame3A.name, this.frame3A);
        Data.frameA.Add(this.frame4A.name, this.frame4A);
        Data.frameA.Add(this.frame5A.name, this.frame5A);

        Data.Images = new Hashtable();
        Data.Images.Clear();
        Data.Images.Add(this.displayObtainObject.name, this.displayObtainObject);
        Data.Images.Add(this.displayObjectDescription.name, this.displayObjectDescription);
        // A Text is stored next to Images in the same untyped table, so readers must cast each
        // entry to its own type.
        Data.Images.Add(this.textObjectDescription.name, this.textObjectDescription);
        Data.Images.Add(this.backToNormal.name, this.backToNormal);

        // Created empty; nothing is added to it here.
        Data.MenuImages = new Hashtable();
        Data.MenuImages.Clear();

        Data.sprites = new Hashtable();
        Data.sprites.Clear();
        Data.sprites.Add(this.empty_Sprite.name, this.empty_Sprite);
        Data.sprites.Add(this.key1_Sprite.name, this.key1_Sprite);
        Data.sprites.Add(this.key2_Sprite.name, this.key2_Sprite);
        Data.sprites.Add(this.key3_Sprite.name, this.key3_Sprite);
        Data.sprites.Add(this.key4_Sprite.name, this.key4_Sprite);
        Data.sprites.Add(this.sliderLeft_Sprite.name, this.sliderLeft_Sprite);
        Data.sprites.Add(this.sliderRight_Sprite.name, this.sliderRight_Sprite);
        Data.sprites.Add(this.scroll2_Sprite.name, this.scroll2_Sprite);
        Data.sprites.Add(this.coin_Sprite.name, this.coin_Sprite);
        Data.sprites.Add(this.xKey_Sprite.name, this.xKey_Sprite);
        Data.sprites.Add(this.xTop_Sprite.name, this.xTop_Sprite);
        Data.sprites.Add(this.xBottom_Sprite.name, this.xBottom_Sprite);
        Data.sprites.Add(this.lens_Sprite.name, this.lens_Sprite);
        Data.sprites.Add(this.sunnyKey_Sprite.name, this.sunnyKey_Sprite);
        Data.sprites.Add(this.sunnyKey2_Sprite.name, this.sunnyKey2_Sprite);
        Data.sprites.Add(this.compass_Sprite.name, this.compass_Sprite);
        Data.sprites.Add(this.drillerKey_Sprite.name, this.drillerKey_Sprite);
        Data.sprites.Add(this.bigFrame2_Sprite.name, this.bigFrame2_Sprite);
        Data.sprites.Add(this.wing_Sprite.name, this.wing_Sprite);
        Data.sprites.Add(this.diamond_Sprite.name, this.diamond_Sprite);
        Data.sprites.Add(this.description_Sprite.name, this.description_Sprite);

        Data.CameraSystems = new Hashtable();
        Data.CameraSystems.Clear();
        // Keys are transform names, which equal the GameObject names; Update looks systems up by
        // strings like "CameraSystem-shelf".
        Data.CameraSystems.Add(this.CameraSystem_objView.transform.name, CameraSystem_objView);
        Data.CameraSystems.Add(this.CameraSystem_smallRoom.transform.name, CameraSystem_smallRoom);
        Data.CameraSystems.Add(this.CameraSystem_roundTable.transform.name, CameraSystem_roundTable);
        Data.CameraSystems.Add(this.CameraSystem_piscesBox.transform.name, CameraSystem_piscesBox);
        Data.CameraSystems.Add(this.CameraSystem_microscope.transform.name, CameraSystem_microscope);
        Data.CameraSystems.Add(this.CameraSystem_kichenTable.transform.name, CameraSystem_kichenTable);
        Data.CameraSystems.Add(this.CameraSystem_shelf.transform.name, CameraSystem_shelf);
        Data.CameraSystems.Add(CameraSystem_pillar.transform.name, CameraSystem_pillar);
        Data.CameraSystems.Add(CameraSystem_pictureFrame.transform.name, CameraSystem_pictureFrame);
        Data.CameraSystems.Add(CameraSystem_lastMechanism.transform.name, CameraSystem_lastMechanism);

        Data.Cameras = new Hashtable();
        Data.Cameras.Clear();
        Data.Cameras.Add(this.cam_objView.name, cam_objView);
        Data.Cameras.Add(this.cam_smallRoom.name, cam_smallRoom);
        Data.Cameras.Add(this.cam_roundTable.name, cam_roundTable);
        Data.Cameras.Add(this.cam_piscesBox.name, cam_piscesBox);
        Data.Cameras.Add(this.cam_microscope.name, cam_microscope);
        Data.Cameras.Add(this.cam_kichenTable.name, cam_kichenTable);
        Data.Cameras.Add(this.cam_shelf.name, cam_shelf);
        Data.Cameras.Add(this.cam_pillar.name, cam_pillar);
        Data.Cameras.Add(this.cam_pictureFrame.name, cam_pictureFrame);
        Data.Cameras.Add(this.cam_lastMechanism.name, cam_lastMechanism);

        Data.ExDynamicObjects = ExDynamicObjects;

        // Gets one false entry per registered camera system, so every key that Update later
        // assigns already exists.
        Data.WhichCameraSysIsActive = new Hashtable();
        Data.WhichCameraSysIsActive.Clear();
        foreach (DictionaryEntry cam in Data.CameraSystems)
        {
            Data.WhichCameraSysIsActive.Add((string)cam.Key, false);
        }



        // FindObjectOfType returns null when no PaperBehavior exists in the scene, and paper is
        // then left null for the check below.
        paper = GameObject.FindObjectOfType<PaperBehavior>()?.gameObject;
        // Recreated on each load and holds the paper object only when one was found.
        Data.GameObjectInSmallRoom = new ArrayList();
        Data.GameObjectInSmallRoom.Clear();
        if (paper != null)
        {
            Data.GameObjectInSmallRoom.Add(paper);
        }
    }

    /// <summary>
    /// Derives per-frame state in a fixed order: camera activation is polled before the active
    /// camera is chosen at the end, so the choice uses this frame's values.
    /// </summary>
    private void Update()
    {
        gameProjectState = Data.gameProjectState;
        // Chained assignment stores the int pixel counts as floats in both places, so the ratio
        // below is a float division.
        screenWidth = Data.screenWidth = Screen.width;
        screenHeight = Data.screenHeight = Screen.height;
        aspectRatio = Data.ratio = screenWidth / screenHeight;
        draggingUI = Data.draggingUI;
        isFading = Data.isFading;
        phonoIsReady = Data.CameraSystemsAreReady;

        // A missing key makes the indexer return null and the GetComponent call throw, so this
        // name must exist. objView uses SmoothOrbitCam_ObjView, the other systems use
        // SmoothOrbitCam.
        tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-objView"];
        Data.WhichCameraSysIsActive["CameraSystem-objView"] = tempCamSys.GetComponent<SmoothOrbitCam_ObjView>().isActivate();

        if (Data.CameraSystems.Count > 1) // Others have finished executing Awake().
        {
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-roundTable"];
            Data.WhichCameraSysIsActive["CameraSystem-roundTable"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-piscesBox"];
            Data.WhichCameraSysIsActive["CameraSystem-piscesBox"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-microscope"];
            Data.WhichCameraSysIsActive["CameraSystem-microscope"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-kichenTable"];
            Data.WhichCameraSysIsActive["CameraSystem-kichenTable"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-shelf"];
            Data.WhichCameraSysIsActive["CameraSystem-shelf"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-pillar"];
            Data.WhichCameraSysIsActive["CameraSystem-pillar"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-pictureFrame"];
            Data.WhichCameraSysIsActive["CameraSystem-pictureFrame"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-lastMechanism"];
            Data.WhichCameraSysIsActive["CameraSystem-lastMechanism"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-smallRoom"];
            Data.WhichCameraSysIsActive["CameraSystem-smallRoom"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
        }

        // Check if a frame has been dragged.
        Data.toolBar5Frames_MouseDown[0] = frame1A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[1] = frame2A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[2] = frame3A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[3] = frame4A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[4] = frame5A.GetComponent<DragUI>().mouseDownInSecondLayer;

        // The flag is false only when all five frames are unpressed; e.g. a press on frame 3 alone
        // sets slot 2 true and the flag true.
        if (((bool)Data.toolBar5Frames_MouseDown[0] == false) && ((bool)Data.toolBar5Frames_MouseDown[1] == false)
            && ((bool)Data.toolBar5Frames_MouseDown[2] == false) && ((bool)Data.toolBar5Frames_MouseDown[3] == false) && ((bool)Data.toolBar5Frames_MouseDown[4] == false))
        {
            Data.toolBarMouseDown = false;
        }
        else
        {
            Data.toolBarMouseDown = true;
        }

        // The two branches cover every combination of the two flags, so cannotTouch is set on
        // every frame.
        if (Data.toolBarMouseDown == true || Data.transiting == true)
        {
            cannotTouch = Data.cannotTouch = true;
        }
        else if (Data.toolBarMouseDown == false && Data.transiting == false)
        {
            cannotTouch = Data.cannotTouch = false;
        }

        // Fills the first Count frames with the bag's item names and the rest with "empty"; e.g. a
        // bag of 2 fills frames 1 and 2 and empties 3 to 5. The bag may hold at most five entries,
        // since frames has only five.
        if ((ArrayList)Data.toolBarBag != null)
        {
            for (int i = 0; i < Data.toolBarBag.Count; i++)
            {
                this.frameTemp = (Image)frames[i];
                frameTemp.GetComponent<ObjectsInToolBar>().setFrameObject((string)Data.toolBarBag[i]);
            }
            for (int j = Data.toolBarBag.Count; j < 5; j++)
            {
                this.frameTemp = (Image)frames[j];
                frameTemp.GetComponent<ObjectsInToolBar>().setFrameObject("empty");
            }
        }

        // If several systems are active at once, the last one in the Hashtable's enumeration wins,
        // and that order is not defined. objView is never chosen here.
        if (Data.CameraSystemsAreReady == true)
        {
            foreach (DictionaryEntry camSys in Data.WhichCameraSysIsActive)
            {
                if ((bool)camSys.Value == true && !camSys.Key.Equals("CameraSystem-objView"))
                {
                    activateCamSys = Data.activateCamSys = (GameObject)Data.CameraSystems[(string)camSys.Key];
                    // Example: "CameraSystem-shelf" gives "Camera-shelf", which is looked up in
                    // Data.Cameras.
                    activateCamera = Data.activateCamera = (Camera)Data.Cameras[buildCameraName(Data.activateCamSys.transform.name)];
                }
            }
        }
    }

    /// <summary>
    /// Substring starts at the hyphen, so the hyphen is kept: "CameraSystem-pillar" becomes
    /// "Camera-pillar". A name with no hyphen gives IndexOf -1, and Substring(-1) throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private string buildCameraName(string name)
    {
        int index = name.IndexOf("-");
        return "Camera" + name.Substring(index);
    }
}
