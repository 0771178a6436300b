using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// The close-up viewer of a toolbar item ("CameraSystem-objView"). Like SmoothOrbitCam, this
/// object is the rig around targetObject, posed by SmoothOrbitViewchanger3 views while useable is
/// false. It goes to defaultView by itself once at load (which makes the level's camera systems
/// ready) and again on setDefaultView. While active, a one-finger drag turns the view within the
/// limits (degrees around the view's own angles); a press on an Interactive part does not.
/// </summary>
public class SmoothOrbitCam_ObjView : MonoBehaviour
{
	public bool activate = false;

	// The SmoothOrbitViewchanger3 object the viewer starts at and returns to.
	public GameObject defaultView;

	public bool preventFirstGo = false;

	//orbit rig, written by the view changers
	public GameObject targetObject;
	public GameObject targetPanCam;
	public float distance = 10f;
	public Quaternion rotation = Quaternion.identity;
	[HideInInspector]
	public Quaternion originalRotation;
	public bool limitToXAxis = false;
	public bool limitToYAxis = false;
	public bool useable = true;
	public Vector2 tempPanPosition;
	public float xMinLimit = -180f;
	public float xMaxLimit = 180f;
	public float yMinLimit = -80f;
	public float yMaxLimit = 80f;

	Camera cam;
	Light[] lights;

	// x turns about the up axis (horizontal drags), y about the right axis (vertical drags).
	float x, y, baseX, baseY;

	int onlyOnce = 0;
	bool pressing, turning;
	Vector2 lastPosition;

	/// <summary>
	/// Whether a finger (or, with no touches, the mouse) is over a UI graphic.
	/// </summary>
	public bool uiBlocking
	{
		get { return SmoothOrbitCam.pointerOverUI(); }
	}

	void Awake()
	{
		cam = GetComponentInChildren<Camera>(true);
		lights = GetComponentsInChildren<Light>(true);
		if (targetPanCam == null && cam != null)
			targetPanCam = cam.gameObject;
		rotation = transform.rotation;
		ResetValues();
		// The camera and its light are on only while an item is viewed.
		setCameraAndLightEnable(activate);
	}

	void Update()
	{
		// Runs after every Start, so SmoothOrbitViewchanger3 has found this viewer.
		if (onlyOnce == 0)
		{
			onlyOnce = 1;
			setDefaultView();
			StartCoroutine(waitFirstView());
		}

		if (activate)
			handleInput();
	}

	void LateUpdate()
	{
		if (useable)
			rotation = Quaternion.Euler(y, x, 0f);
		transform.rotation = rotation;
		if (targetObject != null)
			transform.position = targetObject.transform.position + rotation * new Vector3(0f, 0f, -distance);
	}

	public bool isActivate()
	{
		return activate;
	}

	public void setActivation(bool TorF)
	{
		activate = TorF;
		pressing = false;
	}

	public void setCameraAndLightEnable(bool TorF)
	{
		if (cam != null)
			cam.enabled = TorF;
		foreach (Light light in lights)
			light.enabled = TorF;
	}

	/// <summary>
	/// Eases back to defaultView through its SmoothOrbitViewchanger3.
	/// </summary>
	public void setDefaultView()
	{
		if (defaultView != null && defaultView.GetComponent<SmoothOrbitViewchanger3>() != null)
			defaultView.GetComponent<SmoothOrbitViewchanger3>().MoveToOtherView();
	}

	/// <summary>
	/// Takes the orbit angles from rotation and applies tempPanPosition; the view changer calls it
	/// before and after it poses the rig. The limits that follow are taken around these angles.
	/// </summary>
	public void ResetValues()
	{
		Vector3 angles = rotation.eulerAngles;
		x = baseX = angles.y;
		y = baseY = angles.x;
		if (targetPanCam != null)
			targetPanCam.transform.localPosition = new Vector3(tempPanPosition.x, tempPanPosition.y, 0f);
	}

	// The view changer holds useable false until its move has ended.
	IEnumerator waitFirstView()
	{
		while (!useable)
			yield return null;
		preventFirstGo = true;
	}

	void handleInput()
	{
		Vector2 position;
		bool down, held;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			position = touch.position;
			down = touch.phase == TouchPhase.Began;
			held = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
		}
		else
		{
			position = Input.mousePosition;
			down = Input.GetMouseButtonDown(0);
			held = Input.GetMouseButton(0);
		}

		if (down)
		{
			pressing = true;
			lastPosition = position;
			turning = !uiBlocking && !Data.draggingUI && !SmoothOrbitCam.pressOnPart(cam, position);
		}
		if (!pressing)
			return;
		if (!held || Input.touchCount >= 2)
		{
			pressing = false;
			return;
		}

		if (turning && useable)
		{
			// Half a turn for a drag across the whole screen.
			float degreesPerPixel = 180f / Screen.width;
			Vector2 delta = position - lastPosition;
			if (!limitToYAxis)
				x = SmoothOrbitCam.clampAngle(x + delta.x * degreesPerPixel, baseX, xMinLimit, xMaxLimit);
			if (!limitToXAxis)
				y = SmoothOrbitCam.clampAngle(y - delta.y * degreesPerPixel, baseY, yMinLimit, yMaxLimit);
		}
		lastPosition = position;
	}
}
