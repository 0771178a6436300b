/*
 * Turns a toolbar slot image into a draggable inventory icon. Each frame, Update reads this slot's
 * item name and scene object from the shared Data.toolBarBag and Data.removeableObjects, then
 * ExecuteDragging runs the branch for the current level. While the pointer is held on the second
 * camera layer, the icon follows the mouse and a raycast tints it full or half opaque depending on
 * whether the hovered object matches the item. On release, a short press opens the object-view
 * camera for the item, and a drop on the matching object removes the item from the bag and saves.
 * OnPointerDown and OnPointerUp only set mouseDown and the drag anchors that this per-frame logic
 * reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	/// <summary>
	/// Slot index of this icon in Data.toolBarBag; Update uses it to pick which bag entry this icon
	/// shows.
	/// </summary>
	public int frameNum;
	public bool mouseDown;
	/// <summary>
	/// Copy of mouseDown that Update refreshes only while the sprite is not "empty", no fade is
	/// running and the camera system is on the second layer; otherwise it keeps its last value.
	/// </summary>
	public bool mouseDownInSecondLayer;
	/// <summary>
	/// Screen mouse position and icon position at pointer down; the drag offset is measured from
	/// these two anchors.
	/// </summary>
	private Vector3 startMousePos;
	private Vector3 startPos;
	/// <summary>
	/// Icon position captured in Start; the icon snaps back here after any drop, successful or not.
	/// </summary>
	private Vector3 saveOriginPos;
	private bool restrictX;
	private bool restrictY;
	private float fakeX;
	private float fakeY;
	private float myWidth;
	private float myHeight;
	private RectTransform rectTransform;
	/// <summary>
	/// Last state read from the active SmoothOrbitCam; it is not refreshed while the object-view
	/// system is active, so it then keeps its previous value.
	/// </summary>
	private Data.CameraSystemState curCamSystemState;
	private Image backToImage;
	public Transform target;
	/// <summary>
	/// Scene object currently under the dragged icon that counts as a valid target, or null; the
	/// drop logic at the end of ExecuteDragging acts on it.
	/// </summary>
	public Transform targetWasHit;
	private Vector3 diff;
	/// <summary>
	/// True while the icon is being dragged on the second layer; mirrored into the shared
	/// Data.draggingUI on every write.
	/// </summary>
	public bool dragging;
	/// <summary>
	/// Copied each frame from whichever camera system is active.
	/// </summary>
	public bool uiBlocking;
	private Ray ray;
	private RaycastHit hit;
	private Image image;
	/// <summary>
	/// Icon tints: fullColor marks a matching hover or a finished drop, halfColor a non-matching
	/// hover, zeroColor hides the icon while it rests.
	/// </summary>
	private Color fullColor;
	private Color halfColor;
	private Color zeroColor;
	/// <summary>
	/// Whether the most recent raycast during the drag found the matching object; it persists after
	/// release and decides between snap-back and drop.
	/// </summary>
	private bool correctHit;
	/// <summary>
	/// shortClick is true only for the frame a quick press opens the object view; pressTime
	/// accumulates held seconds and is reset to 0 once a release has been handled.
	/// </summary>
	public bool shortClick;
	public float pressTime;
	private GameObject camSys_objView;
	private MovementScript movementScript;
	private MovementScript2 movementScript2;
	private MovementScript3 movementScript3;
	private MovementScript4 movementScript4;
	private MovementScript5 movementScript5;
	/// <summary>
	/// Name of the item in this slot, taken from Data.toolBarBag; null when the slot is empty.
	/// </summary>
	public string whatsInside = string.Empty;
	private AudioSource _audio;
	/// <summary>
	/// playOnce is raised by the hover logic on a matching target, and playOnceCounter makes the
	/// "ding" play only once per hover (see the end of Update).
	/// </summary>
	public bool playOnce;
	public int playOnceCounter;

	void Start () {
		_audio = GetComponent<AudioSource> ();
		rectTransform = GetComponent<RectTransform> ();
		// Recorded before anything can move the icon, so it is the resting slot position.
		saveOriginPos = transform.position;
		fullColor = new Color (1, 1, 1, 1f);
		halfColor = new Color (1, 1, 1, .5f);
		zeroColor = new Color (1, 1, 1, 0);
		image = GetComponent<Image> ();
		// Starts invisible; only hovers and drops make the icon visible.
		image.color = zeroColor;
		// Shared lookups by key; the casts fail if the stored objects have other types.
		backToImage = (Image)Data.Images ["backToNormal"];
		camSys_objView = (GameObject)Data.CameraSystems ["CameraSystem-objView"];
		// Only the movement script for the current level is looked up; ExecuteDragging only
		// reaches the branch for that same level, so the other four fields can stay null.
		if(Data.curScene.Equals("Level1")){
			movementScript = FindObjectOfType<MovementScript> ();
		}else if(Data.curScene.Equals("Level2")){
			movementScript2 = FindObjectOfType<MovementScript2> ();
		}else if(Data.curScene.Equals("Level3")){
			movementScript3 = FindObjectOfType<MovementScript3> ();
		}else if(Data.curScene.Equals("Level4")){
			movementScript4 = FindObjectOfType<MovementScript4>();
		}else if(Data.curScene.Equals("Level0")){
			movementScript5 = FindObjectOfType<MovementScript5> ();
		}
	}
	/// <summary>
	/// Records the drag anchors. Presses are ignored during a fade or while the object-view camera
	/// is active, so mouseDown stays false then.
	/// </summary>
	public void OnPointerDown(PointerEventData ped){
		if (!Data.isFading) {
			if (!camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate ()) {
				mouseDown = true;
				startPos = transform.position;
				startMousePos = Input.mousePosition;
			}
		}
	}
	public void OnPointerDrag(PointerEventData ped){
	}
	/// <summary>
	/// Clears mouseDown unconditionally; the release handling happens on the next Update, not here.
	/// </summary>
	public void OnPointerUp(PointerEventData ped){
		mouseDown = false;
	}
	void Update(){
		// uiBlocking comes from a different component depending on whether the active system is
		// the object view or a regular orbit camera.
		if (Data.activateCamSys != null) {
			if (Data.activateCamSys.transform.name.Equals ("CameraSystem-objView")) {
				uiBlocking = Data.activateCamSys.GetComponent<SmoothOrbitCam_ObjView>().uiBlocking;
			} else {
				uiBlocking = Data.activateCamSys.GetComponent<SmoothOrbitCam>().uiBlocking;
			}
		}
		// Dragging is processed only while the object view is inactive and an active camera exists
		// for the raycast.
		if(!camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate() && Data.activateCamera != null)
			ExecuteDragging ();
		if (Data.activateCamSys != null) {
			if (!Data.activateCamSys.transform.name.Equals ("CameraSystem-objView")) {
				curCamSystemState = Data.activateCamSys.GetComponent<SmoothOrbitCam> ().cameraSystemState;
			}
		}
		// Maps this slot to a bag entry. Count minus frameNum equal to k selects index Count-k,
		// which is always index frameNum; for example, Count 4 and frameNum 1 give a difference of
		// 3 and read index 1. Differences above 5 match no branch and leave the previous item in
		// place.
		if (Data.toolBarBag != null) {
			if (Data.toolBarBag.Count != 0) {
				// The chosen item name is also the key into Data.removeableObjects for the scene
				// Transform that acts as the drop target.
				if ((Data.toolBarBag.Count - frameNum) == 1) {
					whatsInside = (string)Data.toolBarBag [Data.toolBarBag.Count - 1];
					target = (Transform)Data.removeableObjects [whatsInside];
				} else if ((Data.toolBarBag.Count - frameNum) == 2) {
					whatsInside = (string)Data.toolBarBag [Data.toolBarBag.Count - 2];
					target = (Transform)Data.removeableObjects [whatsInside];
				} else if ((Data.toolBarBag.Count - frameNum) == 3) {
					whatsInside = (string)Data.toolBarBag [Data.toolBarBag.Count - 3];
					target = (Transform)Data.removeableObjects [whatsInside];
				}else if ((Data.toolBarBag.Count - frameNum) == 4) {
					whatsInside = (string)Data.toolBarBag [Data.toolBarBag.Count - 4];
					target = (Transform)Data.removeableObjects [whatsInside];
				}else if ((Data.toolBarBag.Count - frameNum) == 5) {
					whatsInside = (string)Data.toolBarBag [Data.toolBarBag.Count - 5];
					target = (Transform)Data.removeableObjects [whatsInside];
				}
			}else if (Data.toolBarBag.Count == 0){
				whatsInside = null;
				target = null;
			}
			// Slots at or beyond the bag's end show nothing; for example, frameNum 3 with Count 3
			// gives 0 and clears target.
			if ((Data.toolBarBag.Count - frameNum) <= 0) {
				whatsInside = null;
				target = null;
			}
		}
		// Both branches copy mouseDown; together they refresh mouseDownInSecondLayer whenever the
		// icon holds an item, no fade runs and the second layer is active.
		if (mouseDown && !image.sprite.name.Equals ("empty") && !Data.isFading && curCamSystemState == Data.CameraSystemState.secondLayer) {
			mouseDownInSecondLayer = mouseDown;
		} else if (!mouseDown && !image.sprite.name.Equals ("empty") && !Data.isFading && curCamSystemState == Data.CameraSystemState.secondLayer){
			mouseDownInSecondLayer = mouseDown;
		}
		// Plays the ding once per hover. ExecuteDragging runs earlier in this Update and sets
		// playOnce each frame the target is hovered. First frame: the counter goes 0 to 1, the
		// sound plays and playOnce is cleared. The next frames see playOnce set again, so the
		// counter counts 2, 3 and so on without replaying. Only a frame where playOnce stays false
		// resets the counter to 0.
		if (playOnce) {
			playOnceCounter++;
			if (playOnceCounter == 1) {
				_audio.volume = .5f;
				_audio.PlayOneShot (Sfx.getSound ("ding"));
				playOnce = false;
			} else if (playOnceCounter > 10) {
				playOnceCounter = 2;
			}
		} else {
			playOnceCounter = 0;
		}
	}
	private void ExecuteDragging(){
		// The icon is enlarged three times while dragged on the second layer and restored when
		// not; on other layers its scale is left as is.
		if (dragging && curCamSystemState == Data.CameraSystemState.secondLayer) {
			rectTransform.localScale = new Vector3 (3, 3, 1);
		} else if (!dragging && curCamSystemState == Data.CameraSystemState.secondLayer) {
			rectTransform.localScale = new Vector3 (1, 1, 1);
		}
		// The Level0 to Level4 branches share one pattern: hold to drag and hover-test, release to
		// decide between a short click and a drag. Only Level1 to Level4 add special targets.
		if (Data.curScene.Equals ("Level0")) {
			// A press is ignored while the icon is empty, a fade runs, or the level's camera path
			// animation is playing.
			if (mouseDown && !image.sprite.name.Equals ("empty") && !Data.isFading && !movementScript5.curCamPathIsPlaying) {
				pressTime += Time.deltaTime;
				// Any mouse movement since pointer down, even one pixel, switches into dragging on
				// the second layer.
				diff = Input.mousePosition - startMousePos;
				if (diff != Vector3.zero && curCamSystemState == Data.CameraSystemState.secondLayer)	dragging = Data.draggingUI = true; // only true, when on secondLayer is something dragged
				if (curCamSystemState == Data.CameraSystemState.secondLayer) {
					// Icon follows the mouse by the same offset. For example, start (100,50) with
					// the mouse moved by (30,-10) gives (130,40).
					Vector3 endPos = startPos + diff;
					transform.position = endPos;
				}
				// Casts from the active camera through the mouse so the object under the dragged
				// icon can be tested.
				ray = Data.activateCamera.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.enabled) {
						// Only objects tagged "hitable" on the second layer can accept the item;
						// any other hit clears the match and dims the icon.
						if (hit.collider.tag.Equals ("hitable") && curCamSystemState == Data.CameraSystemState.secondLayer) {
							// An object without TargetIsChild is compared by its own name with the
							// target's name.
							if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) == null) {
								targetWasHit = hit.transform;
								// A name match lights the icon fully and arms the ding; a mismatch
								// also clears targetWasHit so a later release does not drop.
								if (hit.transform.name.Equals (target.transform.name)) {
									playOnce = true;
									image.color = fullColor;
									correctHit = true;
								} else {
									targetWasHit = null;
									playOnce = false;
									image.color = halfColor;
									correctHit = false;
								}
							} else if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) != null) {
								if ((hit.transform.gameObject.GetComponent<TargetIsChild> ().child.name.Equals (target.transform.name))) {
									targetWasHit = hit.transform.gameObject.GetComponent<TargetIsChild>().child;
									playOnce = true;
									image.color = fullColor;
									correctHit = true;
								} else {
									targetWasHit = null;
									playOnce = false;
									image.color = halfColor;
									correctHit = false;
								}
							}
						} else {
							targetWasHit = null;
							playOnce = false;
							image.color = halfColor;
							correctHit = false;
						}
					}
					// Editor-only debug line from the camera to the hit point.
					Debug.DrawLine (ray.origin, hit.point, Color.red);
				}
			} else if (!mouseDown && !image.sprite.name.Equals("empty") && !Data.isFading && !movementScript5.curCamPathIsPlaying) {
				diff = Vector3.zero;
				// diff is cleared just above, so this always ends dragging on release.
				if (diff == Vector3.zero)	dragging = Data.draggingUI = false;
				if (pressTime != 0) {
					// Held less than 0.2 seconds opens the object view for this item. For example,
					// a 0.1 second tap plays the click sound and switches cameras, while a 0.3
					// second hold goes to the branch below.
					if (pressTime > 0 && pressTime < .2f && !dragging) { // getting back to orginal object when ui has been pressed
						shortClick = true;
						_audio.volume = .5f;
						_audio.PlayOneShot (Sfx.getSound ("dragUIClick"));
						// The current camera is turned off, either the orbit camera system when
						// the swiper camera is attached to it or the swiper camera object itself,
						// and then the object-view camera and light are turned on.
						if (!camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate ()) {
							if (Data.attachingSwiperCameraToOrbitCam) {
								Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
								Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setActivate (false);
							} else {
								Data.swiperCamera.SetActive (false);
							}
							camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setCameraAndLightEnable (true);
							camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setActivation (true);
							backToImage.transform.gameObject.SetActive (true);
							// Tells the back button which item it returns from, and enables the
							// dynamic object whose name equals the target's name.
							backToImage.GetComponent<Btn_BackToNormal> ().target = target;
							Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
							pressTime = 0;
						} else if(camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate()){
							backToImage.GetComponent<Btn_BackToNormal> ().target = target;
							print (target.name);
							Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
							pressTime = 0;
						}
					}else if(pressTime >= .2f && !dragging){ // object will be dragged
						dragging = Data.draggingUI = true;
						pressTime = 0;
					}
				}
				// shortClick stays true only for the frame that handled the click.
				if (pressTime == 0) {
					shortClick = false;
				}
			}
		}
		// Level1 differs from Level0 in the KeyBody gate during hover and in the small-room camera
		// case on a short click.
		if (Data.curScene.Equals ("Level1")) {
			if (mouseDown && !image.sprite.name.Equals ("empty") && !Data.isFading && !movementScript.curCamPathIsPlaying) {
				pressTime += Time.deltaTime;
				diff = Input.mousePosition - startMousePos;
				if (diff != Vector3.zero && curCamSystemState == Data.CameraSystemState.secondLayer)	dragging = Data.draggingUI = true; // only true, when on secondLayer is something dragged
				if (curCamSystemState == Data.CameraSystemState.secondLayer) {
					Vector3 endPos = startPos + diff;
					transform.position = endPos;
				}
				ray = Data.activateCamera.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.enabled) {
						if (hit.collider.tag.Equals ("hitable") && curCamSystemState == Data.CameraSystemState.secondLayer) {
							if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) == null) {
								targetWasHit = hit.transform;
								// The KeyBody target only counts as matched once
								// Data.keyBody_passed is set; before that, hovering it dims the
								// icon and clears targetWasHit.
								if (target.name.Equals ("KeyBody")) {
									if (hit.transform.name.Equals (target.transform.name) && Data.keyBody_passed) {
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else if (hit.transform.name.Equals (target.transform.name) && !Data.keyBody_passed) {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								} else {
									if (hit.transform.name.Equals (target.transform.name)) {
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								}
							} else if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) != null) {
								if ((hit.transform.gameObject.GetComponent<TargetIsChild> ().child.name.Equals (target.transform.name))) {
									targetWasHit = hit.transform.gameObject.GetComponent<TargetIsChild>().child;
									playOnce = true;
									image.color = fullColor;
									correctHit = true;
								} else {
									targetWasHit = null;
									playOnce = false;
									image.color = halfColor;
									correctHit = false;
								}
							}
						} else {
							targetWasHit = null;
							playOnce = false;
							image.color = halfColor;
							correctHit = false;
						}
					}
					Debug.DrawLine (ray.origin, hit.point, Color.red);
				}
			} else if (!mouseDown && !image.sprite.name.Equals("empty") && !Data.isFading && !movementScript.curCamPathIsPlaying) {
				diff = Vector3.zero;
				if (diff == Vector3.zero)	dragging = Data.draggingUI = false;
				if (pressTime != 0) {
					if (pressTime > 0 && pressTime < .2f && !dragging) { // getting back to orginal object when ui has been pressed
						shortClick = true;
						_audio.volume = .5f;
						_audio.PlayOneShot (Sfx.getSound ("dragUIClick"));
						if (!camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate ()) {
							// With the small-room orbit system active, that system itself is
							// disabled before the object view opens, instead of the current system
							// or the swiper camera.
							if (Data.activateCamSys.transform.name.Equals ("CameraSystem-smallRoom")) {
								Data.activateCamSys.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
								Data.activateCamSys.GetComponent<SmoothOrbitCam> ().setActivate (false);
								camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setCameraAndLightEnable (true);
								camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setActivation (true);
								backToImage.transform.gameObject.SetActive (true);
								backToImage.GetComponent<Btn_BackToNormal> ().target = target;
								Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
								pressTime = 0;
							} else {
								if (Data.attachingSwiperCameraToOrbitCam) {
									Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
									Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setActivate (false);
								} else {
									Data.swiperCamera.SetActive (false);
								}
								camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setCameraAndLightEnable (true);
								camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setActivation (true);
								backToImage.transform.gameObject.SetActive (true);
								backToImage.GetComponent<Btn_BackToNormal> ().target = target;
								Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
								pressTime = 0;
							}
						} else if(camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate()){
							backToImage.GetComponent<Btn_BackToNormal> ().target = target;
							Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
							pressTime = 0;
						}
					}else if(pressTime >= .2f && !dragging){ // object has been dragged
						dragging = Data.draggingUI = true;
						pressTime = 0;
					}
				}
				if (pressTime == 0) {
					shortClick = false;
				}
			}
		}
		// Level2 repeats the Level1 logic, but uses MovementScript2 to check for a playing camera
		// path.
		if (Data.curScene.Equals ("Level2")) {
			if (mouseDown && !image.sprite.name.Equals ("empty") && !Data.isFading && !movementScript2.curCamPathIsPlaying) {
				pressTime += Time.deltaTime;
				diff = Input.mousePosition - startMousePos;
				if (diff != Vector3.zero && curCamSystemState == Data.CameraSystemState.secondLayer)	dragging = Data.draggingUI = true; // only true, when on secondLayer is something dragged
				if (curCamSystemState == Data.CameraSystemState.secondLayer) {
					Vector3 endPos = startPos + diff;
					transform.position = endPos;
				}
				ray = Data.activateCamera.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.enabled) {
						if (hit.collider.tag.Equals ("hitable") && curCamSystemState == Data.CameraSystemState.secondLayer) {
							if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) == null) {
								targetWasHit = hit.transform;
								if (target.name.Equals ("KeyBody")) {
									if (hit.transform.name.Equals (target.transform.name) && Data.keyBody_passed) {
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else if (hit.transform.name.Equals (target.transform.name) && !Data.keyBody_passed) {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								} else {
									if (hit.transform.name.Equals (target.transform.name)) {
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								}
							} else if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) != null) {
								if ((hit.transform.gameObject.GetComponent<TargetIsChild> ().child.name.Equals (target.transform.name))) {
									targetWasHit = hit.transform.gameObject.GetComponent<TargetIsChild>().child;
									playOnce = true;
									image.color = fullColor;
									correctHit = true;
								} else {
									targetWasHit = null;
									playOnce = false;
									image.color = halfColor;
									correctHit = false;
								}
							}
						} else {
							targetWasHit = null;
							playOnce = false;
							image.color = halfColor;
							correctHit = false;
						}
					}
					Debug.DrawLine (ray.origin, hit.point, Color.red);
				}
			} else if (!mouseDown && !image.sprite.name.Equals("empty") && !Data.isFading && !movementScript2.curCamPathIsPlaying) {
				diff = Vector3.zero;
				if (diff == Vector3.zero)	dragging = Data.draggingUI = false;
				if (pressTime != 0) {
					if (pressTime > 0 && pressTime < .2f && !dragging) {
						shortClick = true;
						_audio.volume = .5f;
						_audio.PlayOneShot (Sfx.getSound ("dragUIClick"));
						if (!camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate ()) {
							if (Data.activateCamSys.transform.name.Equals ("CameraSystem-smallRoom")) {
								Data.activateCamSys.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
								Data.activateCamSys.GetComponent<SmoothOrbitCam> ().setActivate (false);
								camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setCameraAndLightEnable (true);
								camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setActivation (true);
								backToImage.transform.gameObject.SetActive (true);
								backToImage.GetComponent<Btn_BackToNormal> ().target = target;
								Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
								pressTime = 0;
							} else {
								if (Data.attachingSwiperCameraToOrbitCam) {
									Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
									Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setActivate (false);
								} else {
									Data.swiperCamera.SetActive (false);
								}
								camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setCameraAndLightEnable (true);
								camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setActivation (true);
								backToImage.transform.gameObject.SetActive (true);
								backToImage.GetComponent<Btn_BackToNormal> ().target = target;
								Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
								pressTime = 0;
							}
						} else if(camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate()){
							backToImage.GetComponent<Btn_BackToNormal> ().target = target;
							Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
							pressTime = 0;
						}
					}else if(pressTime >= .2f && !dragging){ // object has to been dragged
						dragging = Data.draggingUI = true;
						pressTime = 0;
					}
				}
				if (pressTime == 0) {
					shortClick = false;
				}
			}
		}
		// Level3 matches Level0, except that on a short click it mutes the swiper camera's audio
		// before deactivating it.
		if (Data.curScene.Equals ("Level3")) {
			if (mouseDown && !image.sprite.name.Equals ("empty") && !Data.isFading && !movementScript3.curCamPathIsPlaying) {
				pressTime += Time.deltaTime;
				diff = Input.mousePosition - startMousePos;
				if (diff != Vector3.zero && curCamSystemState == Data.CameraSystemState.secondLayer)	dragging = Data.draggingUI = true; // only true, when on secondLayer is something dragged
				if (curCamSystemState == Data.CameraSystemState.secondLayer) {
					Vector3 endPos = startPos + diff;
					transform.position = endPos;
				}
				ray = Data.activateCamera.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.enabled) {
						if (hit.collider.tag.Equals ("hitable") && curCamSystemState == Data.CameraSystemState.secondLayer) {
							if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) == null) {
								targetWasHit = hit.transform;
								if (target.name.Equals ("KeyBody")) {
									if (hit.transform.name.Equals (target.transform.name) && Data.keyBody_passed) {
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else if (hit.transform.name.Equals (target.transform.name) && !Data.keyBody_passed) {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								} else {
									if (hit.transform.name.Equals (target.transform.name)) {
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								}
							} else if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) != null) {
								if ((hit.transform.gameObject.GetComponent<TargetIsChild> ().child.name.Equals (target.transform.name))) {
									targetWasHit = hit.transform.gameObject.GetComponent<TargetIsChild>().child;
									playOnce = true;
									image.color = fullColor;
									correctHit = true;
								} else {
									targetWasHit = null;
									playOnce = false;
									image.color = halfColor;
									correctHit = false;
								}
							}
						} else {
							targetWasHit = null;
							playOnce = false;
							image.color = halfColor;
							correctHit = false;
						}
					}
					Debug.DrawLine (ray.origin, hit.point, Color.red);
				}
			} else if (!mouseDown && !image.sprite.name.Equals("empty") && !Data.isFading && !movementScript3.curCamPathIsPlaying) {
				diff = Vector3.zero;
				if (diff == Vector3.zero)	dragging = Data.draggingUI = false;
				if (pressTime != 0) {
					if (pressTime > 0 && pressTime < .2f && !dragging) {
						shortClick = true;
						_audio.volume = .5f;
						_audio.PlayOneShot (Sfx.getSound ("dragUIClick"));
						if (!camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate ()) {
							if (Data.attachingSwiperCameraToOrbitCam) {
								Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
								Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setActivate (false);
							} else {
								// Inside the Level3 branch, only the Level3 case matches, so
								// NewSwiperRotation3 is the component used here.
								if(Data.curScene.Equals("Level0")){
									Data.swiperCamera.GetComponent<NewSwiperRotation5> ().setCameraAudioEnable (false);
								}else if(Data.curScene.Equals("Level2")){
									Data.swiperCamera.GetComponent<NewSwiperRotation2> ().setCameraAudioEnable (false);
								}else if(Data.curScene.Equals("Level3")){
									Data.swiperCamera.GetComponent<NewSwiperRotation3> ().setCameraAudioEnable (false);
								}else if(Data.curScene.Equals("Level1")){
									Data.swiperCamera.GetComponent<NewSwiperRotation> ().setCameraAudioEnable (false);
								}else if(Data.curScene.Equals("Level4")){
									Data.swiperCamera.GetComponent<NewSwiperRotation4> ().setCameraAudioEnable (false);
								}
								Data.swiperCamera.SetActive (false);
							}
							camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setCameraAndLightEnable (true);
							camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setActivation (true);
							backToImage.transform.gameObject.SetActive (true);
							backToImage.GetComponent<Btn_BackToNormal> ().target = target;
							Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
							pressTime = 0;
						} else if(camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate()){
							backToImage.GetComponent<Btn_BackToNormal> ().target = target;
							print (target.name);
							Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
							pressTime = 0;
						}
					}else if(pressTime >= .2f && !dragging){ // object has to been dragged
						dragging = Data.draggingUI = true;
						pressTime = 0;
					}
				}
				if (pressTime == 0) {
					shortClick = false;
				}
			}
		}
		// Level4 adds two grouped targets, cubeHorse and keyA2, whose hover toggles the visibility
		// of their child pieces.
		if (Data.curScene.Equals ("Level4")) {
			if (mouseDown && !image.sprite.name.Equals ("empty") && !Data.isFading && !movementScript4.curCamPathIsPlaying) {
				pressTime += Time.deltaTime;
				diff = Input.mousePosition - startMousePos;
				if (diff != Vector3.zero && curCamSystemState == Data.CameraSystemState.secondLayer)	dragging = Data.draggingUI = true; // only true, when on secondLayer is something dragged
				if (curCamSystemState == Data.CameraSystemState.secondLayer) {
					Vector3 endPos = startPos + diff;
					transform.position = endPos;
				}
				ray = Data.activateCamera.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					// While the horse cube is taken and the book puzzle is unsolved, every pillar
					// piece is hidden and made unclickable each frame before the hit test, so at
					// most the hovered pillar is re-shown below.
					if (Data.book_CubeHorseTaken && !Data.book_GameSolved) {
						foreach (Transform child in Data.Pillars) {
							foreach (Transform p in child) {
								p.GetComponent<Renderer> ().enabled = false;
								p.GetComponent<Collider> ().enabled = false;
							}
						}
					}
					if (hit.collider.enabled) {
						if (hit.collider.tag.Equals ("hitable") && curCamSystemState == Data.CameraSystemState.secondLayer) {
							if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) == null) {
								targetWasHit = hit.transform;
								if (target.name.Equals ("KeyBody")) {
									if (hit.transform.name.Equals (target.transform.name) && Data.keyBody_passed) {
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else if (hit.transform.name.Equals (target.transform.name) && !Data.keyBody_passed) {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								} else if (target.name.Equals ("cubeHorse")) {
									if (hit.transform.name.Equals (target.transform.name)) {
										foreach (Transform child in Data.Pillars) {
											// Compares object identity, not names, so only the
											// pillar actually hovered is shown.
											if (ReferenceEquals (child.gameObject, targetWasHit.gameObject)) {
												foreach (Transform p in child) {
													playOnce = true;
													p.GetComponent<Renderer> ().enabled = true;
													p.GetComponent<Collider> ().enabled = true;
												}
											} else {
												foreach (Transform p in child) {
													p.GetComponent<Renderer> ().enabled = false;
													p.GetComponent<Collider> ().enabled = false;
												}
											}
										}
										image.color = zeroColor;
										correctHit = true;
									} else {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								} else if (target.name.Equals ("keyA2")) {
									if (hit.transform.name.Equals (target.transform.name)) {
										foreach (Transform child in Data.KeyAs) {
											if (ReferenceEquals (child.gameObject, targetWasHit.gameObject)) {
												foreach (Transform p in child) {
													playOnce = true;
													p.GetComponent<Renderer> ().enabled = true;
													p.GetComponent<Collider> ().enabled = true;
												}
											} else {
												foreach (Transform p in child) {
													p.GetComponent<Renderer> ().enabled = false;
													p.GetComponent<Collider> ().enabled = false;
												}
											}
										}
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								} else {
									if (hit.transform.name.Equals (target.transform.name)) {
										playOnce = true;
										image.color = fullColor;
										correctHit = true;
									} else {
										targetWasHit = null;
										playOnce = false;
										image.color = halfColor;
										correctHit = false;
									}
								}
							} else if ((hit.transform.gameObject.GetComponent<TargetIsChild> ()) != null) {
								if ((hit.transform.gameObject.GetComponent<TargetIsChild> ().child.name.Equals (target.transform.name))) {
									targetWasHit = hit.transform.gameObject.GetComponent<TargetIsChild>().child;
									playOnce = true;
									image.color = fullColor;
									correctHit = true;
								} else {
									targetWasHit = null;
									playOnce = false;
									image.color = halfColor;
									correctHit = false;
								}
							}
						} else {
							targetWasHit = null;
							playOnce = false;
							image.color = halfColor;
							correctHit = false;
						}
					}
					Debug.DrawLine (ray.origin, hit.point, Color.red);
				}
			} else if (!mouseDown && !image.sprite.name.Equals("empty") && !Data.isFading && !movementScript4.curCamPathIsPlaying) {
				diff = Vector3.zero;
				if (diff == Vector3.zero)	dragging = Data.draggingUI = false;
				if (pressTime != 0) {
					if (pressTime > 0 && pressTime < .2f && !dragging) {
						shortClick = true;
						_audio.volume = .5f;
						_audio.PlayOneShot (Sfx.getSound ("dragUIClick"));
						if (!camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate ()) {
							if (Data.attachingSwiperCameraToOrbitCam) {
								Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setCamera_AudioEnable (false);
								Data.currentCamSys.GetComponent<SmoothOrbitCam> ().setActivate (false);
							} else {
								Data.swiperCamera.SetActive (false);
							}
							camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setCameraAndLightEnable (true);
							camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().setActivation (true);
							backToImage.transform.gameObject.SetActive (true);
							backToImage.GetComponent<Btn_BackToNormal> ().target = target;
							Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
							pressTime = 0;
						} else if(camSys_objView.GetComponent<SmoothOrbitCam_ObjView> ().isActivate()){
							backToImage.GetComponent<Btn_BackToNormal> ().target = target;
							print (target.name);
							Data.ExDynamicObjects.GetComponent<ExDynamicObjManager> ().setExDynamicObjectEnable(target.transform.name, true);
							pressTime = 0;
						}
					}else if(pressTime >= .2f && !dragging){ // object has to been dragged
						dragging = Data.draggingUI = true;
						pressTime = 0;
					}
				}
				if (pressTime == 0) {
					shortClick = false;
				}
			}
		}
		// Released without a valid match on the second layer: the icon returns to its slot and
		// hides. This repeats every idle frame.
		if (!mouseDown && !correctHit && !image.sprite.name.Equals("empty") && !Data.isFading && curCamSystemState == Data.CameraSystemState.secondLayer) {
			transform.position = saveOriginPos;
			image.color = zeroColor;
		}
		// Released over a matching target, whose name must also equal the icon's sprite name,
		// since the sprite name is the bag entry that gets removed.
		if (!mouseDown && correctHit && !image.sprite.name.Equals("empty") && !Data.isFading && curCamSystemState == Data.CameraSystemState.secondLayer) {
			// Targets with CheckWasHit are marked as hit and lose their collider, so they cannot
			// accept the item again, and the game is saved.
			if (targetWasHit != null && targetWasHit.GetComponent<CheckWasHit>() != null && targetWasHit.name.Equals(image.sprite.name)) {
				dragging = Data.draggingUI = false;
				transform.position = saveOriginPos;
				// Removing the entry shifts later bag items down, and the next Update reassigns
				// each slot from its new index.
				Data.toolBarBag.Remove (image.sprite.name);
				image.color = fullColor;
				targetWasHit.GetComponent<CheckWasHit> ().targetWasHit = true;
				targetWasHit.GetComponent<Collider> ().enabled = false;
				// Saves to the default file when no file name is set, otherwise to the current
				// file.
				if (Data.curFileName.Equals(string.Empty)) {
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} else if (targetWasHit != null && targetWasHit.GetComponent<CheckWasHit>() == null && targetWasHit.name.Equals(image.sprite.name)) {
				dragging = Data.draggingUI = false;
				transform.position = saveOriginPos;
				Data.toolBarBag.Remove (image.sprite.name);
				image.color = fullColor;
				targetWasHit.GetComponent<Renderer> ().enabled = true;
			}
		}
	}
	/// <summary>
	/// Must be started with StartCoroutine; it clears targetWasHit after the given number of
	/// seconds of scaled game time.
	/// </summary>
	public IEnumerator waitSecondToClearTargetWasHit(float second){
		yield return new WaitForSeconds (second);
		targetWasHit = null;
	}
}
