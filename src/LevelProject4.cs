/*
 * Sets up a level's shared state and keeps it in step each frame. Awake resets the tool bar bag
 * and rebuilds the static Data tables: tool bar partner frames, display images, sprites, camera
 * systems and cameras, each keyed by object name, with every camera system marked inactive. Update
 * then copies screen size and Data flags into the inspector fields. It also polls each camera
 * system's orbit component for activity, merges the five frame mouse-down flags into
 * Data.toolBarMouseDown, and derives Data.cannotTouch. It pushes the bag into the five frames and,
 * once Data.CameraSystemsAreReady, records the active non-objView system and its camera in Data.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelProject4 : MonoBehaviour {

    //For Debug
    public bool isFading;
    /// <summary>
    /// Overwritten from Data.cannotTouch every frame, so setting it in the inspector has no lasting
    /// effect; the same holds for the other debug mirrors above and below.
    /// </summary>
    public bool cannotTouch;
    public Data.GameProjectState gameProjectState;
    public Data.CameraSystemState cameraSystemState;
    public GameObject activateCamSys;
    public Camera activateCamera;
    public float screenWidth;
    public float screenHeight;
    /// <summary>
    /// Float division of the two screen sizes, e.g. 1920 by 1080 gives about 1.78.
    /// </summary>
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
    public Sprite keyA1_Sprite;
    public Sprite radioStick_Sprite;
    public Sprite windMillStick_Sprite;
    public Sprite coin2_Sprite;
    public Sprite film_Sprite;
    public Sprite screwDriver_Sprite;
    public Sprite cubeHorse_Sprite;
    public Sprite keyA2_Sprite;
    public Sprite keyA3_Sprite;

    public GameObject ExDynamicObjects;

    [Header("CameraSystems & Cameras")]
    public GameObject CameraSystem_objView;
    public Camera cam_objView;
    public GameObject CameraSystem_smallRoom;
    public Camera cam_smallRoom;
    public GameObject CameraSystem_rollingMachine;
    public Camera cam_rollingMachine;
    public GameObject CameraSystem_radioMachine;
    public Camera cam_radioMachine;
    public GameObject CameraSystem_windMill;
    public Camera cam_windMill;
    public GameObject CameraSystem_projector;
    public Camera cam_projector;
    public GameObject CameraSystem_book;
    public Camera cam_book;
    public GameObject CameraSystem_sphere;
    public Camera cam_sphere;
    public GameObject CameraSystem_churchOrgan;
    public Camera cam_churchOrgan;

    private Image frameTemp;
    /// <summary>
    /// Holds frame1 to frame5 in that order, so bag slot i is drawn in frames[i].
    /// </summary>
    private ArrayList frames;

    [Header("Others")]
    public bool draggingUI;
    public bool phonoIsReady;
    public bool rollerPassed;
    public bool cube_meshRendererEnable;

    GameObject tempCamSys;
    GameObject mazRoom;

    void Awake() {
        Data.CameraSystemsAreReady = false;

        // The bag is emptied each time this level loads, so the first Update shows five "empty"
        // frames.
        Data.toolBarBag.Clear();
        Data.removeableObjects = new Hashtable();
        Data.removeableObjects.Clear();
        Data.screenFadeInWhite = screenFadeInWhite;
        Data.screenFadeInBlack = screenFadeInBlack;

        // One false per tool bar frame; Update writes these by index 0 to 4, and an ArrayList
        // index setter throws when the index is past Count, so all five entries must exist first.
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

        // Hashtable.Add throws on a duplicate key, so the five partner frames need distinct names;
        // ObjectsInToolBar finds its partner by its own name plus "A".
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
        // A Text, not an Image, is stored here too, so readers of Data.Images must cast each entry
        // by its key.
        Data.Images.Add(textObjectDescription.name, textObjectDescription);
        Data.Images.Add(backToNormal.name, backToNormal);

        Data.MenuImages = new Hashtable();
        Data.MenuImages.Clear();

        // Keyed by sprite asset name; frames with no item are set to "empty", so empty_Sprite must
        // carry that name. A missing key returns null and leaves a frame with no sprite.
        Data.sprites = new Hashtable();
        Data.sprites.Clear();
        Data.sprites.Add(empty_Sprite.name, empty_Sprite);
        Data.sprites.Add(keyA1_Sprite.name, keyA1_Sprite);
        Data.sprites.Add(radioStick_Sprite.name, radioStick_Sprite);
        Data.sprites.Add(windMillStick_Sprite.name, windMillStick_Sprite);
        Data.sprites.Add(coin2_Sprite.name, coin2_Sprite);
        Data.sprites.Add(film_Sprite.name, film_Sprite);
        Data.sprites.Add(screwDriver_Sprite.name, screwDriver_Sprite);
        Data.sprites.Add(cubeHorse_Sprite.name, cubeHorse_Sprite);
        Data.sprites.Add(keyA2_Sprite.name, keyA2_Sprite);
        Data.sprites.Add(keyA3_Sprite.name, keyA3_Sprite);

        // Keyed by GameObject name; Update reads these by literal names such as
        // "CameraSystem-windMill". A name that does not match yields null, and the GetComponent
        // call on it then throws NullReferenceException.
        Data.CameraSystems = new Hashtable();
        Data.CameraSystems.Clear();
        Data.CameraSystems.Add(CameraSystem_objView.transform.name, CameraSystem_objView);
        Data.CameraSystems.Add(CameraSystem_smallRoom.transform.name, CameraSystem_smallRoom);
        Data.CameraSystems.Add(CameraSystem_rollingMachine.transform.name, CameraSystem_rollingMachine);
        Data.CameraSystems.Add(CameraSystem_radioMachine.transform.name, CameraSystem_radioMachine);
        Data.CameraSystems.Add(CameraSystem_windMill.transform.name, CameraSystem_windMill);
        Data.CameraSystems.Add(CameraSystem_projector.transform.name, CameraSystem_projector);
        Data.CameraSystems.Add(CameraSystem_book.transform.name, CameraSystem_book);
        Data.CameraSystems.Add(CameraSystem_sphere.transform.name, CameraSystem_sphere);
        Data.CameraSystems.Add(CameraSystem_churchOrgan.transform.name, CameraSystem_churchOrgan);

        // Camera names must equal buildCameraName applied to their system's name, e.g.
        // "CameraSystem-windMill" needs a camera named "Camera-windMill".
        Data.Cameras = new Hashtable();
        Data.Cameras.Clear();
        Data.Cameras.Add(cam_objView.name, cam_objView);
        Data.Cameras.Add(cam_smallRoom.name, cam_smallRoom);
        Data.Cameras.Add(cam_rollingMachine.name, cam_rollingMachine);
        Data.Cameras.Add(cam_radioMachine.name, cam_radioMachine);
        Data.Cameras.Add(cam_windMill.name, cam_windMill);
        Data.Cameras.Add(cam_projector.name, cam_projector);
        Data.Cameras.Add(cam_book.name, cam_book);
        Data.Cameras.Add(cam_sphere.name, cam_sphere);
        Data.Cameras.Add(cam_churchOrgan.name, cam_churchOrgan);

        Data.ExDynamicObjects = ExDynamicObjects;

        Data.WhichCameraSysIsActive = new Hashtable();
        Data.WhichCameraSysIsActive.Clear();
        // Every registered system starts as inactive; Update overwrites each entry with the live
        // isActivate result.
        foreach (DictionaryEntry cameraSys in Data.CameraSystems) {
            Data.WhichCameraSysIsActive.Add((string)cameraSys.Key, false);
        }

        // FindObjectOfType returns null when no MazRoomBehavior exists, and mazRoom is then left
        // null for the check below.
        MazRoomBehavior mazRoomBehavior = FindObjectOfType<MazRoomBehavior>();
        mazRoom = mazRoomBehavior != null ? mazRoomBehavior.gameObject : null;
        // Holds only the MazRoomBehavior object when one was found, otherwise it stays empty.
        Data.GameObjectInSmallRoom = new ArrayList();
        Data.GameObjectInSmallRoom.Clear();
        if(mazRoom != null) {
            Data.GameObjectInSmallRoom.Add(mazRoom);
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
        // The objView system is polled through SmoothOrbitCam_ObjView, while the others use
        // SmoothOrbitCam.
        Data.WhichCameraSysIsActive["CameraSystem-objView"] = tempCamSys.GetComponent<SmoothOrbitCam_ObjView>().isActivate();
        // Skips polling the other systems when the table holds only objView; the eight keys below
        // must all be present otherwise.
        if (Data.CameraSystems.Count > 1) {
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-rollingMachine"];
            Data.WhichCameraSysIsActive["CameraSystem-rollingMachine"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-radioMachine"];
            Data.WhichCameraSysIsActive["CameraSystem-radioMachine"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-windMill"];
            Data.WhichCameraSysIsActive["CameraSystem-windMill"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-projector"];
            Data.WhichCameraSysIsActive["CameraSystem-projector"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-book"];
            Data.WhichCameraSysIsActive["CameraSystem-book"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-sphere"];
            Data.WhichCameraSysIsActive["CameraSystem-sphere"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-churchOrgan"];
            Data.WhichCameraSysIsActive["CameraSystem-churchOrgan"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();

            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-smallRoom"];
            Data.WhichCameraSysIsActive["CameraSystem-smallRoom"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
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

        // Touch is blocked while a frame is pressed or a transition runs; the else-if is the exact
        // complement, so one branch runs every frame.
        if (Data.toolBarMouseDown || Data.transiting) {
            cannotTouch = Data.cannotTouch = true;
        } else if (!Data.toolBarMouseDown && !Data.transiting) {
            cannotTouch = Data.cannotTouch = false;
        }

        // Set bags
        if (Data.toolBarBag != null) {
            // The bag must hold at most five names, since a sixth would index past frames and
            // throw.
            for (int i = 0; i < Data.toolBarBag.Count; i++) {
                frameTemp = (Image)frames[i];
                frameTemp.GetComponent<ObjectsInToolBar>().setFrameObject((string)Data.toolBarBag[i]);
            }
            // Fills the unused frames with "empty", e.g. a bag of two names sets frames 0 and 1
            // and blanks frames 2 to 4, so removed items disappear on the next frame.
            for (int i = Data.toolBarBag.Count; i < 5; i++) {
                frameTemp = (Image)frames[i];
                frameTemp.GetComponent<ObjectsInToolBar>().setFrameObject("empty");
            }
        }

        if (Data.CameraSystemsAreReady) {
            // Hashtable order is unspecified, so if several non-objView systems report active,
            // whichever is enumerated last wins. If none is active, the previous activateCamSys
            // and activateCamera are kept.
            foreach (DictionaryEntry i in Data.WhichCameraSysIsActive) {
                if ((bool)i.Value && !i.Key.Equals("CameraSystem-objView")) {
                    activateCamSys = Data.activateCamSys = (GameObject)Data.CameraSystems[(string)i.Key];
                    activateCamera = Data.activateCamera = (Camera)Data.Cameras[buildCameraName(Data.activateCamSys.transform.name)];
                }
            }
        }
    }

    /// <summary>
    /// Keeps the text from the first hyphen on, e.g. "CameraSystem-book" becomes "Camera-book".
    /// With no hyphen, IndexOf gives -1 and Substring throws ArgumentOutOfRangeException.
    /// </summary>
    string buildCameraName(string name) {
        int index = name.IndexOf("-");
        return "Camera" + name.Substring(index);
    }
}
