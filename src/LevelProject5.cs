/*
 * Sets up a level's shared state with two camera systems besides objView, and keeps it in step
 * each frame. Awake empties the tool bar bag and rebuilds the static Data tables for frames,
 * images, sprites, camera systems and cameras, all marked inactive. Start, which Unity runs after
 * every Awake in the scene, enables the pounding machine's camera-path collider only when
 * Data.ModernKidsRoomAnimationFinished is set. Update polls which system is active, derives
 * Data.toolBarMouseDown and Data.cannotTouch, redraws the five frames from the bag, and records
 * the active non-objView system and camera once Data.CameraSystemsAreReady.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelProject5 : MonoBehaviour {

    //For Debug
    public bool isFading;
    public bool cannotTouch;
    public Data.GameProjectState gameProjectState;
    public Data.CameraSystemState cameraSystemState;
    public GameObject activateCamSys;
    public Camera activateCamera;
    public float screenWidth;
    public float screenHeight;
    public float aspectRatio;

    [Header("ToolBar Frames")]
    public Image frame1;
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
    public Sprite keyB1_Sprite;

    public GameObject ExDynamicObjects;

    [Header("CameraSystems & Cameras")]
    public GameObject CameraSystem_objView;
    public Camera cam_objView;
    public GameObject CameraSystem_poundingMachine;
    public Camera cam_poundingMachine;
    public GameObject CameraSystem_table;
    public Camera cam_table;

    private Image frameTemp;
    private ArrayList frames;

    [Header("Others")]
    public bool draggingUI;
    public bool phonoIsReady;
    public bool rollerPassed;
    public bool cube_meshRendererEnable;

    GameObject tempCamSys;

    void Awake() {
        // Until other code sets this true, Update skips the active-camera lookup and
        // Data.activateCamSys keeps its earlier value.
        Data.CameraSystemsAreReady = false;

        // Emptied on every load of this level, so all five frames start as "empty".
        Data.toolBarBag.Clear();
        Data.removeableObjects = new Hashtable();
        Data.removeableObjects.Clear();
        Data.screenFadeInWhite = screenFadeInWhite;
        Data.screenFadeInBlack = screenFadeInBlack;

        // One false per frame; Update assigns indexes 0 to 4, which must already exist in the
        // ArrayList.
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

        // Keys are object names and Hashtable.Add throws on a duplicate, so the five partner
        // frames need distinct names.
        Data.frameA = new Hashtable();
        Data.frameA.Clear();
        Data.frameA.Add(frame1A.name, frame1A);
        Data.frameA.Add(frame2A.name, frame2A);
        Data.frameA.Add(frame3A.name, frame3A);
        Data.frameA.Add(frame4A.name, frame4A);
        Data.frameA.Add(frame5A.name, frame5A);

        Data.Images = new Hashtable();
        Data.Images.Clear();
        Data.Images.Add(displayObtainObject.name, displayObtainObject);
        Data.Images.Add(displayObjectDescription.name, displayObjectDescription);
        Data.Images.Add(textObjectDescription.name, textObjectDescription);
        Data.Images.Add(backToNormal.name, backToNormal);

        Data.MenuImages = new Hashtable();
        Data.MenuImages.Clear();

        // Only two sprites are registered here; any bag name other than these two maps to null and
        // leaves its frame blank.
        Data.sprites = new Hashtable();
        Data.sprites.Clear();
        Data.sprites.Add(empty_Sprite.name, empty_Sprite);
        Data.sprites.Add(keyB1_Sprite.name, keyB1_Sprite);

        // Keys are object names and must match the literals Update reads, "CameraSystem-objView",
        // "CameraSystem-poundingMachine" and "CameraSystem-table".
        Data.CameraSystems = new Hashtable();
        Data.CameraSystems.Clear();
        Data.CameraSystems.Add(CameraSystem_objView.transform.name, CameraSystem_objView);
        Data.CameraSystems.Add(CameraSystem_poundingMachine.transform.name, CameraSystem_poundingMachine);
        Data.CameraSystems.Add(CameraSystem_table.transform.name, CameraSystem_table);

        Data.Cameras = new Hashtable();
        Data.Cameras.Clear();
        // Names must equal buildCameraName of the system name, e.g. "Camera-table" for
        // "CameraSystem-table".
        Data.Cameras.Add(cam_objView.name, cam_objView);
        Data.Cameras.Add(cam_poundingMachine.name, cam_poundingMachine);
        Data.Cameras.Add(cam_table.name, cam_table);

        Data.ExDynamicObjects = ExDynamicObjects;

        Data.WhichCameraSysIsActive = new Hashtable();
        Data.WhichCameraSysIsActive.Clear();
        foreach (DictionaryEntry cameraSys in Data.CameraSystems) {
            Data.WhichCameraSysIsActive.Add((string)cameraSys.Key, false);
        }

        // Stays empty in this level, since nothing is added here.
        Data.GameObjectInSmallRoom = new ArrayList();
        Data.GameObjectInSmallRoom.Clear();

    }

    private void Start() {
        if (Data.ModernKidsRoomAnimationFinished) {
            // Both branches disable the table's collider; the flag only decides whether the
            // pounding machine's collider is on.
            CameraSystem_table.GetComponent<SmoothOrbitCam>().colliderForCameraPath.gameObject.SetActive(false);
            CameraSystem_poundingMachine.GetComponent<SmoothOrbitCam>().colliderForCameraPath.gameObject.SetActive(true);
        } else {
            CameraSystem_table.GetComponent<SmoothOrbitCam>().colliderForCameraPath.gameObject.SetActive(false);
            CameraSystem_poundingMachine.GetComponent<SmoothOrbitCam>().colliderForCameraPath.gameObject.SetActive(false);
        }
    }

    void Update() {
        //For Debug
        gameProjectState = Data.gameProjectState;

        screenWidth = Data.screenWidth = Screen.width;
        screenHeight = Data.screenHeight = Screen.height;
        aspectRatio = Data.ratio = screenWidth / screenHeight;

        draggingUI = Data.draggingUI;
        isFading = Data.isFading;
        phonoIsReady = Data.CameraSystemsAreReady;

        //whichCamIsActive
        tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-objView"];
        Data.WhichCameraSysIsActive["CameraSystem-objView"] = tempCamSys.GetComponent<SmoothOrbitCam_ObjView>().isActivate();
        // Skips the other two systems when only objView is registered; otherwise both keys must be
        // present or GetComponent is called on null.
        if (Data.CameraSystems.Count > 1) {
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-poundingMachine"];
            Data.WhichCameraSysIsActive["CameraSystem-poundingMachine"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-table"];
            Data.WhichCameraSysIsActive["CameraSystem-table"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
        }


        // Update toolBarMouseDown & cannotTouch flags
        Data.toolBar5Frames_MouseDown[0] = frame1A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[1] = frame2A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[2] = frame3A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[3] = frame4A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[4] = frame5A.GetComponent<DragUI>().mouseDownInSecondLayer;

        // True when any of the five partner frames reports a mouse-down in its second layer.
        if ((bool)Data.toolBar5Frames_MouseDown[0] || (bool)Data.toolBar5Frames_MouseDown[1] ||
            (bool)Data.toolBar5Frames_MouseDown[2] || (bool)Data.toolBar5Frames_MouseDown[3] ||
            (bool)Data.toolBar5Frames_MouseDown[4]) {
            Data.toolBarMouseDown = true;
        } else {
            Data.toolBarMouseDown = false;
        }

        // Touch is blocked during a tool bar press or a transition; the else-if is the exact
        // complement, so one branch always runs.
        if (Data.toolBarMouseDown || Data.transiting) {
            cannotTouch = Data.cannotTouch = true;
        } else if (!Data.toolBarMouseDown && !Data.transiting) {
            cannotTouch = Data.cannotTouch = false;
        }

        // Set bags
        if (Data.toolBarBag != null) {
            // The bag must hold at most five names, since frames has five entries.
            for (int i = 0; i < Data.toolBarBag.Count; i++) {
                frameTemp = (Image)frames[i];
                frameTemp.GetComponent<ObjectsInToolBar>().setFrameObject((string)Data.toolBarBag[i]);
            }
            // Blanks the frames past the bag's end, e.g. a bag of one name fills frame 0 and sets
            // frames 1 to 4 to "empty".
            for (int i = Data.toolBarBag.Count; i < 5; i++) {
                frameTemp = (Image)frames[i];
                frameTemp.GetComponent<ObjectsInToolBar>().setFrameObject("empty");
            }
        }

        if (Data.CameraSystemsAreReady) {
            // Hashtable order is unspecified, so if both non-objView systems report active, the
            // last one enumerated wins. With none active, the previous values are kept.
            foreach (DictionaryEntry i in Data.WhichCameraSysIsActive) {
                if ((bool)i.Value && !i.Key.Equals("CameraSystem-objView")) {
                    activateCamSys = Data.activateCamSys = (GameObject)Data.CameraSystems[(string)i.Key];
                    activateCamera = Data.activateCamera = (Camera)Data.Cameras[buildCameraName(Data.activateCamSys.transform.name)];
                }
            }
        }
    }

    /// <summary>
    /// Keeps the text from the first hyphen on, e.g. "CameraSystem-table" becomes "Camera-table"; a
    /// name without a hyphen makes Substring(-1) throw.
    /// </summary>
    string buildCameraName(string name) {
        int index = name.IndexOf("-");
        return "Camera" + name.Substring(index);
    }
}
