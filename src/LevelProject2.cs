/*
 * Sets up a shared static Data store for one level's scene and keeps it updated. Awake clears
 * Data's lookup tables and rebuilds them from the images, sprites, camera systems and cameras
 * wired in the inspector, keyed by object names. It also lists two small-room objects found in the
 * scene. Each Update copies shared flags and the screen size into public fields, and writes each
 * camera system's activation into Data.WhichCameraSysIsActive. It then derives the toolbar and
 * touch-lock flags, fills the five toolbar slots from Data.toolBarBag, and picks the active camera
 * system and its camera. Awake must run before Update, because Update indexes the tables that
 * Awake builds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelProject2 : MonoBehaviour {

    /// <summary>
    /// These mirror Data flags and are overwritten every Update, so editing them in the inspector
    /// does not change Data.
    /// </summary>
    public bool                 cameraSystemsAreReady, isFading, 
                                cannotTouch;

    public Data.GameProjectState gameProjectState;
    public Data.CameraSystemState cameraSystemState;

    /// <summary>
    /// The active camera system and its camera as Update last chose them, kept equal to
    /// Data.activateCamSys and Data.activateCamera.
    /// </summary>
    public GameObject           activateCamSys;
    
    public Camera               activateCamera;

    /// <summary>
    /// Copied from Screen each frame. aspectRatio is width over height in float, so 1920 by 1080
    /// gives about 1.778.
    /// </summary>
    public float                screenWidth, screenHeight, aspectRatio;

    [Header("ToolBar Frames")]

    public Image                frame1, frame1A, frame2, frame2A, frame3, frame3A,
                                frame4, frame4A, frame5, frame5A, 
                                displayObtainObject,
				                displayObjectDescription;
    public Text                 textObjectDescription;
    public Image                backToNormal, 
                                screenFadeInObject,
                                screenFadeInWhite,
								screenFadeInBlack;
    [Header("Sprites")]

    public Sprite               empty_Sprite,
                                skull_Sprite, pointer_Sprite, pendulum_Sprite, mirrorKey_Sprite, mirrorStick_Sprite,
                                badge_Sprite, keyA_Sprite, keyB_Sprite, keyC_Sprite, keyD_Sprite, 
                                filter_Sprite, eyeBall_Sprite;
    public Sprite               description_Sprite;

    public GameObject           ExDynamicObjects;

    [Header("CameraSystems & Cameras")]

    public GameObject           CameraSystem_objView;
    public Camera               cam_objView;

    public GameObject           CameraSystem_table;
    public Camera               cam_table;

    public GameObject           CameraSystem_tomb;
    public Camera               cam_tomb;

    public GameObject           CameraSystem_hourGlass;
    public Camera               cam_hourGlass;

    public GameObject           CameraSystem_balance;
    public Camera               cam_balance;

    public GameObject           CameraSystem_pyramid;
    public Camera               cam_pyramid;

    public GameObject           CameraSystem_mirror;
    public Camera               cam_mirror;

    public GameObject           CameraSystem_woodBox;
    public Camera               cam_woodBox;

    public GameObject           CameraSystem_strangeBox;
    public Camera               cam_strangeBox;

    public GameObject           CameraSystem_smallRoom;
    public Camera               cam_smallRoom;

	/// <summary>
	/// Scratch reference to the toolbar slot that Update is filling.
	/// </summary>
	private Image				frameTemp;

	/// <summary>
	/// The five base toolbar slot images in slot order, so index i shows item i of Data.toolBarBag.
	/// </summary>
	private ArrayList			frames;

	[Header("Others")]

	public bool                 draggingUI;
	public bool 				phonoIsReady;
	public bool					rollerPassed, cube_meshRendererEnable;

	/// <summary>
	/// tempCamSys is scratch for the camera system being polled; digit4 and stonePyramid hold the
	/// scene objects found in Awake, or null.
	/// </summary>
	GameObject					tempCamSys,
								digit4, stonePyramid;
	
	void Awake() {
        // Update only picks an active camera system while this flag is true, so it starts false.
        Data.CameraSystemsAreReady = false;

		// Starts the level with an empty toolbar bag, so Update first shows every slot as empty.
		Data.toolBarBag.Clear ();

		Data.removeableObjects = new Hashtable ();
		Data.removeableObjects.Clear ();

		Data.screenFadeInWhite = screenFadeInWhite;
		Data.screenFadeInBlack = screenFadeInBlack;

		// One pressed flag per toolbar slot; all five entries must exist before Update writes
		// indices 0 to 4.
		Data.toolBar5Frames_MouseDown = new ArrayList ();
		Data.toolBar5Frames_MouseDown.Clear ();
		Data.toolBar5Frames_MouseDown.Add (false);
		Data.toolBar5Frames_MouseDown.Add (false);
		Data.toolBar5Frames_MouseDown.Add (false);
		Data.toolBar5Frames_MouseDown.Add (false);
		Data.toolBar5Frames_MouseDown.Add (false);

        frames = new ArrayList();
        frames.Clear();
        frames.Add(frame1);
        frames.Add(frame2);
        frames.Add(frame3);
        frames.Add(frame4);
        frames.Add(frame5);

        // Keyed by each image's name, so Hashtable.Add throws if two names are equal; the same
        // holds for every table below.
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
        
        Data.sprites = new Hashtable();
        Data.sprites.Clear();
        Data.sprites.Add(empty_Sprite.name, empty_Sprite);
        Data.sprites.Add(skull_Sprite.name, skull_Sprite);
        Data.sprites.Add(pointer_Sprite.name, pointer_Sprite);
        Data.sprites.Add(pendulum_Sprite.name, pendulum_Sprite);
        Data.sprites.Add(mirrorKey_Sprite.name, mirrorKey_Sprite);
        Data.sprites.Add(mirrorStick_Sprite.name, mirrorStick_Sprite);
        Data.sprites.Add(badge_Sprite.name, badge_Sprite);
        Data.sprites.Add(keyA_Sprite.name, keyA_Sprite);
        Data.sprites.Add(keyB_Sprite.name, keyB_Sprite);
        Data.sprites.Add(keyC_Sprite.name, keyC_Sprite);
        Data.sprites.Add(keyD_Sprite.name, keyD_Sprite);
        Data.sprites.Add(filter_Sprite.name, filter_Sprite);
        Data.sprites.Add(eyeBall_Sprite.name, eyeBall_Sprite);
		Data.sprites.Add(description_Sprite.name, description_Sprite);

        // Keys are the GameObject names, which Update later looks up as literal strings such as
        // CameraSystem-table, so renaming a camera system in the scene breaks those lookups.
        Data.CameraSystems = new Hashtable();
        Data.CameraSystems.Clear();
        Data.CameraSystems.Add(CameraSystem_objView.transform.name, CameraSystem_objView);
        Data.CameraSystems.Add(CameraSystem_table.transform.name, CameraSystem_table);
        Data.CameraSystems.Add(CameraSystem_tomb.transform.name, CameraSystem_tomb);
        Data.CameraSystems.Add(CameraSystem_hourGlass.transform.name, CameraSystem_hourGlass);
        Data.CameraSystems.Add(CameraSystem_balance.transform.name, CameraSystem_balance);
        Data.CameraSystems.Add(CameraSystem_pyramid.transform.name, CameraSystem_pyramid);
        Data.CameraSystems.Add(CameraSystem_mirror.transform.name, CameraSystem_mirror);
        Data.CameraSystems.Add(CameraSystem_woodBox.transform.name, CameraSystem_woodBox);
        Data.CameraSystems.Add(CameraSystem_strangeBox.transform.name, CameraSystem_strangeBox);
        Data.CameraSystems.Add(CameraSystem_smallRoom.transform.name, CameraSystem_smallRoom);

        // Each camera's name must be Camera followed by the hyphen part of its system's name, as
        // buildCameraName derives it.
        Data.Cameras = new Hashtable();
        Data.Cameras.Clear();
        Data.Cameras.Add(cam_objView.name, cam_objView);
        Data.Cameras.Add(cam_table.name, cam_table);
        Data.Cameras.Add(cam_tomb.name, cam_tomb);
        Data.Cameras.Add(cam_hourGlass.name, cam_hourGlass);
        Data.Cameras.Add(cam_balance.name, cam_balance);
        Data.Cameras.Add(cam_pyramid.name, cam_pyramid);
        Data.Cameras.Add(cam_mirror.name, cam_mirror);
        Data.Cameras.Add(cam_woodBox.name, cam_woodBox);
        Data.Cameras.Add(cam_strangeBox.name, cam_strangeBox);
        Data.Cameras.Add(cam_smallRoom.name, cam_smallRoom);

        Data.ExDynamicObjects = ExDynamicObjects;

        // Every registered camera system starts inactive; Update overwrites these values each
        // frame.
        Data.WhichCameraSysIsActive = new Hashtable();
        Data.WhichCameraSysIsActive.Clear();
        foreach (DictionaryEntry entry in Data.CameraSystems)
            Data.WhichCameraSysIsActive.Add((string)entry.Key, false);

        // Either object may be absent from the scene; only the ones found join the small-room
        // list.
        Digit4Behavior digit4Behavior = FindObjectOfType<Digit4Behavior>();
        digit4 = digit4Behavior != null ? digit4Behavior.gameObject : null;
        StonePyramidBehavior stonePyramidBehavior = FindObjectOfType<StonePyramidBehavior>();
        stonePyramid = stonePyramidBehavior != null ? stonePyramidBehavior.gameObject : null;

		Data.GameObjectInSmallRoom = new ArrayList ();
		Data.GameObjectInSmallRoom.Clear ();
		if (digit4 != null)
			Data.GameObjectInSmallRoom.Add (digit4);
		if (stonePyramid != null)
			Data.GameObjectInSmallRoom.Add (stonePyramid);

	}

	void Update () {

        gameProjectState = Data.gameProjectState;
        screenWidth = Data.screenWidth = Screen.width;
        screenHeight = Data.screenHeight = Screen.height;
        aspectRatio = Data.ratio = screenWidth / screenHeight;

        draggingUI = Data.draggingUI;

        cameraSystemsAreReady = Data.CameraSystemsAreReady;
        isFading = Data.isFading;
        phonoIsReady = Data.CameraSystemsAreReady;

        // The objView system carries SmoothOrbitCam_ObjView rather than SmoothOrbitCam. A missing
        // key yields null, and GetComponent then throws.
        tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-objView"];
        Data.WhichCameraSysIsActive["CameraSystem-objView"] = tempCamSys.GetComponent<SmoothOrbitCam_ObjView>().isActivate();

        // The other nine systems are polled only when more than one system is registered.
        if (Data.CameraSystems.Count > 1)
        {
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-table"];
            Data.WhichCameraSysIsActive["CameraSystem-table"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-tomb"];
            Data.WhichCameraSysIsActive["CameraSystem-tomb"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-hourGlass"];
            Data.WhichCameraSysIsActive["CameraSystem-hourGlass"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-balance"];
            Data.WhichCameraSysIsActive["CameraSystem-balance"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-pyramid"];
            Data.WhichCameraSysIsActive["CameraSystem-pyramid"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-mirror"];
            Data.WhichCameraSysIsActive["CameraSystem-mirror"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-woodBox"];
            Data.WhichCameraSysIsActive["CameraSystem-woodBox"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-strangeBox"];
            Data.WhichCameraSysIsActive["CameraSystem-strangeBox"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
            tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-smallRoom"];
            Data.WhichCameraSysIsActive["CameraSystem-smallRoom"] = tempCamSys.GetComponent<SmoothOrbitCam>().isActivate();
        }
        
        // Index order matches frame1A to frame5A, one flag per slot.
        Data.toolBar5Frames_MouseDown[0] = frame1A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[1] = frame2A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[2] = frame3A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[3] = frame4A.GetComponent<DragUI>().mouseDownInSecondLayer;
        Data.toolBar5Frames_MouseDown[4] = frame5A.GetComponent<DragUI>().mouseDownInSecondLayer;

		// Any pressed slot makes the whole toolbar count as pressed.
		if (!(bool)Data.toolBar5Frames_MouseDown [0] && !(bool)Data.toolBar5Frames_MouseDown [1] &&
			!(bool)Data.toolBar5Frames_MouseDown [2] && !(bool)Data.toolBar5Frames_MouseDown [3] &&
			!(bool)Data.toolBar5Frames_MouseDown [4]) {
			
			Data.toolBarMouseDown = false;
		}
		else {
			Data.toolBarMouseDown = true;
		}

		// Touch is locked while a toolbar slot is held or a transition runs. The second branch
		// covers every other case, so the flag is rewritten every frame.
		if (Data.toolBarMouseDown || Data.transiting) {
			cannotTouch = Data.cannotTouch = true;
		} else if (!Data.toolBarMouseDown && !Data.transiting) {
			cannotTouch = Data.cannotTouch = false;
		}

		// Example: with two items in the bag, slots 0 and 1 show those item names and slots 2 to 4
		// show empty. The bag must hold at most five items, because frames has only five entries
		// and a larger index throws.
		if (Data.toolBarBag != null) {
			for (int i = 0; i < Data.toolBarBag.Count; i++) {
				frameTemp = (Image)frames [i];
				frameTemp.GetComponent<ObjectsInToolBar> ().setFrameObject ((string)Data.toolBarBag [i]);

			}

			for (int i = Data.toolBarBag.Count; i < 5; i++) {
				frameTemp = (Image)frames [i];
				frameTemp.GetComponent<ObjectsInToolBar> ().setFrameObject ("empty");
			}
		}

		// Hashtable enumeration order is not defined. If several non-objView systems are active at
		// once, whichever is enumerated last wins. If none is active, the previous choice stays.
		if (Data.CameraSystemsAreReady) {
			foreach (DictionaryEntry entry in Data.WhichCameraSysIsActive) {
				if ((bool)entry.Value && !entry.Key.Equals ("CameraSystem-objView")) {
					activateCamSys = Data.activateCamSys = 
					(GameObject)Data.CameraSystems [(string)entry.Key];
					// For CameraSystem-table this looks up Camera-table in Data.Cameras.
					activateCamera = Data.activateCamera = (Camera)Data.Cameras [buildCameraName (Data.activateCamSys.transform.name)];
				}
			}
		}
	}

    /// <summary>
    /// A coroutine, so it runs only when started with StartCoroutine. WaitForSeconds counts scaled
    /// time, so with a time scale of zero the wait does not end.
    /// </summary>
    public IEnumerator waitSecondEnable(float second)
    {
        yield return new WaitForSeconds(second);
        // Expects Data.CameraSystems to hold a CameraSystem-phono entry when the wait ends; an
        // absent key yields null and the calls below throw.
        tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-phono"];
        tempCamSys.GetComponent<SmoothOrbitCam>().setActivate(true);
        tempCamSys.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(true);
    }

    /// <summary>
    /// Replaces everything before the first hyphen with Camera and keeps the hyphen, so
    /// CameraSystem-mirror gives Camera-mirror.
    /// </summary>
    string buildCameraName(string name)
    {
        // With no hyphen IndexOf returns -1 and Substring throws, so every system name passed here
        // needs one.
        int position = name.IndexOf("-");
        return ("Camera" + name.Substring(position));
    }

}
