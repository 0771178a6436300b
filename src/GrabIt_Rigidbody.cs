/*
 * Lets the player pick up a clicked item. When a press lands on an Interactive-layer object while
 * the chosen orbit camera accepts input, it hides the item or its group's parts and records the
 * item's name in the shared Data.toolBarBag once. It then fades in an obtained-item image, a
 * description box and a description text. Start resolves the camera, renderer, collider and the
 * three UI elements from shared Data tables, and OnMouseDown forwards the press to
 * HandleInputBegin. HandleInputBegin splits into a regular orbit-camera path and an object-view
 * path, and Interpolate turns an object name into the description text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//This class is meant to be placed directly on the object you want to interact with. It requires a rigidbody.
[RequireComponent(typeof(Rigidbody))]
public class GrabIt_Rigidbody : MonoBehaviour
{
    //Use only for diamond part of Wing
    public bool wingDiamondOnly = false;//是否只拿取鑽石的類型

    //Use only for obj grouped
    public bool isItGrouped = false;//是否是一個群組
    //Use only for obj under grouped
    public bool isItUnderGrouped = false;//是否是一個群組下的子物件
    /// <summary>
    /// Set true on a pickup; nothing in this class sets it back to false.
    /// </summary>
    public bool hasBeenTaken = false;//是否此物件是否已經被拿取過

    /// <summary>
    /// Must equal a key in Data.CameraSystems; it is looked up only when more than one camera
    /// system is registered.
    /// </summary>
    public string whichCameraSystem;//此物件屬於哪一個相機系統(必須跟此相機系統物件名稱位置相同)

    /// <summary>
    /// Stays null when Data.CameraSystems holds one or no entry, and then HandleInputBegin does
    /// nothing, because both of its branches require it to be non-null.
    /// </summary>
    private GameObject cameraSystem;//此相機系統
    private Camera cam;             //此相機系統中的相機

    /// <summary>
    /// For objects under a group these come from the first child rather than from this transform;
    /// see Start.
    /// </summary>
    private MeshRenderer meshRenderer;//物件的影像管理器
    private Collider _collider;       //物件的碰撞體

    private GameObject tempCamSys;//暫時使用的相機系統
    private Image displayObtainObject;//顯示拿取到物件的影像
    private Image displayObjectDescription;//顯示物件描述框的影像
    private Text textObjectDescription;//顯示物件描述文字的影像
    private string showText;//顯示的物件名稱

    public float force = 600;       //施予物件力道
    public float damping = 6;       //施予物件阻力

    /// <summary>
    /// Must run before any press is handled, since HandleInputBegin uses cam, meshRenderer,
    /// _collider and the three UI references filled here.
    /// </summary>
    void Start()
    {
        //如果相機系統大於1個，使用 whichCameraSystem 提供的名稱做辨認
        if (Data.CameraSystems.Count > 1) {
            cameraSystem = (GameObject)Data.CameraSystems[whichCameraSystem];
            // Takes the first Camera found under the camera system; every pickup ray is cast from
            // it.
            cam = cameraSystem.GetComponentInChildren<Camera>();
        }

        //根據 isItUnderGrouped，取得 meshRenderer 和 collider
        if (!isItUnderGrouped)
        {
            meshRenderer = transform.GetComponent<MeshRenderer>();
            _collider = transform.gameObject.GetComponent<Collider>();
        }
        else {
            // An object under a group takes its renderer and collider from its first child, so it
            // needs at least one child.
            meshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();
            _collider = transform.GetChild(0).gameObject.GetComponent<Collider>();
        }
        // The three UI elements are fetched by fixed keys from Data.Images and cast, so those
        // entries must be registered before this Start runs.
        displayObtainObject = (Image)Data.Images["displayObtainObject"];       //顯示物件
        displayObjectDescription = (Image)Data.Images["displayObjectDescription"];     //顯示物件描述框
        textObjectDescription = (Text)Data.Images["textObjectDescription"];     //顯示物件描述文字
    }

    /// <summary>
    /// Unity sends this when the mouse is pressed over this object's collider; the press position
    /// is passed on in screen pixels.
    /// </summary>
    void OnMouseDown()
    {
        HandleInputBegin(Input.mousePosition);
    }

    void OnMouseUp()
    { 
    }

    void OnMouseDrag()
    {
    }

    /// <summary>
    /// The regular path acts only when the orbit camera is active, is not blocked by UI, is not
    /// transiting and is in its second layer, and when no UI drag or fade is in progress. The
    /// raycast result is checked only for its layer, so the hit object can differ from this
    /// component's own object. Hidden parts and bag entries are taken from the hit, while the
    /// ungrouped path hides this component's own renderer and collider.
    /// </summary>
    public void HandleInputBegin(Vector3 screenPosition)
    {
        //如果相機系統不是  CameraSystem-objView 時執行
        if (cameraSystem != null && !cameraSystem.name.Equals("CameraSystem-objView")) {
            //相機系統正常執行時
            if (cameraSystem != null && !cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking
                && !cameraSystem.GetComponent<SmoothOrbitCam>().transiting && cameraSystem.GetComponent<SmoothOrbitCam>().activate
                && !Data.draggingUI && !Data.isFading && cameraSystem.GetComponent<SmoothOrbitCam>().cameraSystemState == Data.CameraSystemState.secondLayer)
            {

                //計算物件射線的位置
                Ray ray = cam.ScreenPointToRay(screenPosition);

                //如果射線打在物件上，並且物件碰撞體可被碰觸
                RaycastHit hit;
                // Physics.Raycast reports the nearest collider along the ray, so any
                // non-Interactive object in front of the item prevents the pickup.
                if ((Physics.Raycast(ray, out hit)) && hit.transform.gameObject.layer == LayerMask.NameToLayer("Interactive") && !Data.isFading)
                {
                    if (isItGrouped) {
                        //顯示群組物件，並且將子物件消失
                        if (!isItUnderGrouped)
                        {
                            // Hides every direct child of the hit object, and also switches off a
                            // child's collider when it has one; each child must carry a
                            // MeshRenderer. The group object itself stays visible.
                            foreach (Transform schild in hit.transform.transform)
                            {
                                if (schild.GetComponent<Collider>() != null)
                                {
                                    // This local shadows the _collider field, so the field is left
                                    // untouched here.
                                    Collider _collider = schild.GetComponent<Collider>();
                                    schild.GetComponent<MeshRenderer>().enabled = _collider.enabled = false;
                                }
                                else if (schild.GetComponent<Collider>() == null)
                                {
                                    schild.GetComponent<MeshRenderer>().enabled = false;
                                }
                            }
                            //將此物件註記為已拿取
                            hasBeenTaken = true;
                        }
                        //顯示群組下的f子物件，
                        else {
                            //將此物件註記為已拿取
                            hit.transform.GetComponent<Collider>().enabled = false;
                            hasBeenTaken = true;

                            //將子物件消失
                            foreach (Transform schild in hit.transform.transform)
                            {
                                // Walks two levels down: only the grandchildren of the hit object
                                // lose their renderers. The hit object's collider was switched off
                                // just above, so later rays no longer hit it.
                                foreach (Transform cchild in schild)
                                {
                                    cchild.GetComponent<MeshRenderer>().enabled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        //將此物件消失
                        meshRenderer.enabled = _collider.enabled = false;

                        //將此物件註記為已拿取
                        hasBeenTaken = true;
                    }

                    //判斷此物件是否是單獨的物件
                    if (isItUnderGrouped)
                    {
                        // For an object under a group, each direct child of the hit object becomes
                        // its own bag entry, and the UI is shown once per new name. The image uses
                        // the child's name while the description text uses the hit object's name.
                        // Example: hit "box" with children "coin" and "key1" and an empty bag adds
                        // both names, and the fade-in calls run twice, the last with "key1" and
                        // with the text "box".
                        foreach (Transform cchild in hit.transform.transform)
                        {
                            //如果物品並未被拿取過，將此物件放入到 Data.toolBarBag 中
                            if (!Data.toolBarBag.Contains(cchild.transform.name))
                            {
                                //並將此物件註記為已拿取
                                Data.toolBarBag.Add(cchild.transform.name);
                                hasBeenTaken = true;

                                //顯示拿取到此物件的影像
                                displayObtainObject.gameObject.SetActive(true);
                                // ObjectsInDisplay receives the raw object name, not the display
                                // text from Interpolate.
                                displayObtainObject.GetComponent<ObjectsInDisplay>().FadeInImage(cchild.transform.name);
                                displayObjectDescription.gameObject.SetActive(true);
                                displayObjectDescription.GetComponent<DescriptionInDisplay>().FadeInImage();
                                textObjectDescription.gameObject.SetActive(true);
                                // Interpolate maps the name to player-facing text; for example,
                                // "coin2" becomes "A gold color coin".
                                textObjectDescription.GetComponent<TextDescriptionInDisplay>().FadeInText(Interpolate(hit.transform.name));
                            }
                        }
                    }
                    else
                    {
                        //如果物品並未被拿取過，將此物件放入到 Data.toolBarBag 中
                        if (!Data.toolBarBag.Contains(hit.transform.name))
                        {
                            //並將此物件註記為已拿取
                            Data.toolBarBag.Add(hit.transform.name);
                            hasBeenTaken = true;

                            //顯示拿取到此物件的影像
                            displayObtainObject.gameObject.SetActive(true);
                            // A name already in the bag skips this block, so a second object with
                            // the same name shows no UI, though it was still hidden above.
                            displayObtainObject.GetComponent<ObjectsInDisplay>().FadeInImage(hit.transform.name);
                            displayObjectDescription.gameObject.SetActive(true);
                            displayObjectDescription.GetComponent<DescriptionInDisplay>().FadeInImage();
                            textObjectDescription.gameObject.SetActive(true);
                            textObjectDescription.GetComponent<TextDescriptionInDisplay>().FadeInText(Interpolate(hit.transform.name));
                        }
                    }
                }
            }
        }//如果相機系統是  CameraSystem-objView 時執行
        else {
            // Reached when cameraSystem is null or is the object-view system. It reads
            // SmoothOrbitCam_ObjView instead of SmoothOrbitCam and checks neither transiting nor
            // the camera's layer state.
            if (cameraSystem != null && !cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().uiBlocking &&
                cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().activate && !Data.draggingUI && !Data.isFading)
            {
                // Calculate the object's position in the world.
                Ray ray = cam.ScreenPointToRay(screenPosition);

                // Check if the ray is hitting the object (only raycast on the interactive layer)
                RaycastHit hit;
                if ((Physics.Raycast(ray, out hit)) && hit.transform.gameObject.layer == LayerMask.NameToLayer("Interactive") && !Data.isFading)
                {
                    //使用 wingDiamondOnly 提供的資訊，如果是只拿取鑽石，
                    if (wingDiamondOnly)
                    {
                        // With wingDiamondOnly set, only a hit named "diamond" has an effect: it
                        // hides this component's own renderer and collider, and it adds nothing to
                        // the bag or the UI.
                        if (hit.transform.name.Equals("diamond"))
                        {
                            //將此物件消失
                            meshRenderer.enabled = _collider.enabled = false;

                            //將此物件註記為已拿取
                            hasBeenTaken = true;
                        }
                        //否則，如果是挑取群組物件
                    }
                    else {
                        // From here the object-view path repeats the regular path, except that an
                        // object under a group does not set hasBeenTaken while hiding.
                        if (isItGrouped)
                        {
                            //顯示群組物件，並且將子物件消失，如果被拿取的物件是不可顯示的物件
                            if (!isItUnderGrouped)
                            {
                                foreach (Transform schild in hit.transform.transform)
                                {
                                    if (schild.GetComponent<Collider>() != null)
                                    {
                                        Collider _collider = schild.GetComponent<Collider>();
                                        schild.GetComponent<MeshRenderer>().enabled = _collider.enabled = false;
                                    }
                                    else if (schild.GetComponent<Collider>() == null)
                                    {
                                        schild.GetComponent<MeshRenderer>().enabled = false;
                                    }
                                }
                                //將此物件註記為已拿取
                                hasBeenTaken = true;
                            }
                            //顯示群組下的f子物件，
                            else
                            {
                                //先將此物件的碰撞體關閉
                                hit.transform.GetComponent<Collider>().enabled = false;

                                //將子物件消失
                                foreach (Transform schild in hit.transform.transform)
                                {
                                    // Same two-level walk as in the regular path: only the
                                    // grandchildren of the hit object lose their renderers.
                                    foreach (Transform cchild in schild)
                                    {
                                        cchild.GetComponent<MeshRenderer>().enabled = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            //將此物件消失
                            meshRenderer.enabled = _collider.enabled = false;

                            //將此物件註記為已拿取
                            hasBeenTaken = true;
                        }

                        //如果是不可顯示的物件
                        if (isItUnderGrouped)
                        {
                            // Adds each new direct child name of the hit object to the bag, as the
                            // regular path does.
                            foreach (Transform cchild in hit.transform.transform)
                            {
                                //如果物品並未被拿取過，將此物件放入到 Data.toolBarBag 中
                                if (!Data.toolBarBag.Contains(cchild.transform.name))
                                {
                                    //並將此物件註記為已拿取
                                    Data.toolBarBag.Add(cchild.transform.name);
                                    hasBeenTaken = true;

                                    //顯示拿取到此物件的影像
                                    displayObtainObject.gameObject.SetActive(true);
                                    displayObtainObject.GetComponent<ObjectsInDisplay>().FadeInImage(cchild.transform.name);
                                    displayObjectDescription.gameObject.SetActive(true);
                                    displayObjectDescription.GetComponent<DescriptionInDisplay>().FadeInImage();
                                    textObjectDescription.gameObject.SetActive(true);
                                    textObjectDescription.GetComponent<TextDescriptionInDisplay>().FadeInText(Interpolate(hit.transform.name));
                                }
                            }
                        }
                        else
                        {
                            //如果物品並未被拿取過，將此物件放入到 Data.toolBarBag 中
                            if (!Data.toolBarBag.Contains(hit.transform.name))
                            {
                                //並將此物件註記為已拿取
                                Data.toolBarBag.Add(hit.transform.name);
                                hasBeenTaken = true;

                                //顯示拿取到此物件的影像
                                displayObtainObject.gameObject.SetActive(true);
                                displayObtainObject.GetComponent<ObjectsInDisplay>().FadeInImage(hit.transform.name);
                                displayObjectDescription.gameObject.SetActive(true);
                                displayObjectDescription.GetComponent<DescriptionInDisplay>().FadeInImage();
                                textObjectDescription.gameObject.SetActive(true);
                                textObjectDescription.GetComponent<TextDescriptionInDisplay>().FadeInText(Interpolate(hit.transform.name));
                            }
                        }
                    }
                }
            }
        }
    }

    //使用設定的檔名，顯示物件的真實名稱，主要負責描述框中的場景物件描述
	private string Interpolate( string name)
	{
		// Exact, case-sensitive match on the object name. Several names share one text; for
		// example, keyA, keyB, keyC and keyD all give "A rusty key". Any unlisted name falls
		// through to the default case and is shown unchanged, so "lamp" stays "lamp".
		switch(name)
		{
		case "badge":
			showText = "A bronze badge";
			break;
		case "battery_collider":
			showText = "A diamond form glass";
			break;
		case "bigFrame2":
			showText = "A piece of broken frame";
			break;
		case "clock_face":
			showText = "A clock face";
			break;
		case "coin":
			showText = "A silver coin";
			break;
		case "coin2":
			showText = "A gold color coin";
			break;
		case "compass":
			showText = "A strange compass";
			break;
		case "cubeHorse":
			showText = "A piece of metal with holes";
			break;
		case "cuckooClock":
			showText = "A clock face";
			break;
		case "diamond":
			showText = "A small diamond";
			break;
		case "drillerKey":
			showText = "A piece of hexagon metal";
			break;
		case "eyeBall":
			showText = "A strange eye ball";
			break;
		case "film":
			showText = "A slideshow";
			break;
		case "filter":
			showText = "A filter glass";
			break;
		case "gear_Center":
			showText = "A metal gear";
			break;
		case "handler":
			showText = "A wooden handler";
			break;
		case "handler2":
			showText = "A metal handler";
			break;
		case "key1":
			showText = "A strange key";
			break;
		case "key2":
			showText = "A strange metal key";
			break;
		case "key3":
			showText = "A metal key";
			break;
		case "key4":
			showText = "A strange shape key";
			break;
		case "keyA":
			showText = "A rusty key";
			break;
		case "keyA1":
			showText = "A piece of plastic with holes";
			break;
		case "keyA2":
			showText = "A strange shape key";
			break;
		case "keyA3":
			showText = "A wooden key";
			break;
		case "keyB":
			showText = "A rusty key";
			break;
		case "keyB1":
			showText = "A strange metal key";
			break;
		case "KeyBody":
			showText = "A two-sides key";
			break;
		case "keyC":
			showText = "A rusty key";
			break;
		case "keyD":
			showText = "A rusty key";
			break;
		case "knob":
			showText = "A strange metal knob";
			break;
		case "lens":
			showText = "A piece of glass";
			break;
		case "magicTable_Starter":
			showText = "A wierd metal piece";
			break;
		case "mirrorKey":
			showText = "A rusty green key";
			break;
		case "mirrorStick":
			showText = "A rusty stick";
			break;
		case "pendulum":
			showText = "A pendulum";
			break;
		case "pointer":
			showText = "A metal pointer";
			break;
		case "radioStick":
			showText = "A metal Stick";
			break;
		case "screwDriver":
			showText = "A screwdriver";
			break;
		case "scroll":
			showText = "A scroll";
			break;
		case "scroll2":
			showText = "A scroll";
			break;
		case "skull":
			showText = "A skull";
			break;
		case "sliderLeft":
			showText = "A piece of metal";
			break;
		case "sliderRight":
			showText = "A piece of metal";
			break;
		case "speaker":
			showText = "A part of speaker";
			break;
		case "sunnyKey":
			showText = "A strange metal piece";
			break;
		case "sunnyKey2":
			showText = "A strange metal piece";
			break;
		case "treasure":
			showText = "A piece of glass";
			break;
		case "windMillStick":
			showText = "A stick";
			break;
		case "wing":
			showText = "White wings";
			break;
		case "xBottom":
			showText = "A metal piece";
			break;
		case "xKey":
			showText = "A X-shaped key";
			break;
		case "xTop":
			showText = "A metal piece";
			break;
		default:
			// A newly added pickable object needs its own case above to get descriptive text;
			// otherwise its object name is shown as the description.
			showText = name;
			break;
		}
		// The result passes through the showText field, so that field always holds the text of the
		// latest call.
		return showText;
	}
}
