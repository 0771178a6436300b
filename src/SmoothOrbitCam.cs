using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// The orbit camera of a camera system ("CameraSystem-xxx"). This object is the rig: every
/// LateUpdate it turns to rotation and sits distance behind targetObject, and its child
/// targetPanCam holds the pan. Views are objects carrying a SmoothOrbitViewchanger2 or
/// SmoothOrbitViewchangerDyna, which pose the rig while useable is false; otherView1 is the
/// first-layer view. While active, a one-finger drag orbits within the limits (degrees around the
/// view's own angles), two fingers zoom up to distanceMax, and a tap casts a ray from the camera:
/// its hit is hitObject, and a double tap on a "CloserPoint..." sends the camera there. Pinching
/// to zoom out goes back a layer: from a closer point to otherView1, and from otherView1 back
/// along the camera path that brought the player here.
/// </summary>
public class SmoothOrbitCam : MonoBehaviour
{
	public bool activate = false;

	public GameObject otherView1;
	public GameObject targetCloserPoint1;
	// The object whose collider starts the camera path to this system.
	public GameObject colliderForCameraPath;

	public Data.CameraSystemState cameraSystemState = Data.CameraSystemState.firstLayer;
	public GameObject clickedTargetCloserPoint;
	public GameObject hitObject;

	// preventFirstGo turns true when the move to otherView1 that the system makes by itself has
	// ended; puzzles wait for it before they read input.
	public bool preventFirstGo = false;
	public bool transiting = false;

	//orbit rig, written by the view changers
	public GameObject targetObject;
	public GameObject targetPanCam;
	public float distance = 10f;
	public float distanceMax = 100f;
	public Quaternion rotation = Quaternion.identity;
	[HideInInspector]
	public Quaternion originalRotation;
	public bool limitToXAxis = false;
	public bool limitToYAxis = false;
	public bool useable = true;
	public Vector2 tempPanPosition;
	public float xMinLimit = -180f;
	public float xMaxLimit = 180f;
	public float yMinLimit = -45f;
	public float yMaxLimit = 45f;

	const float distanceMin = 1f;
	const float tapSlop = 10f;
	const float tapTime = 0.5f;
	const float originDuration = 0.8f;
	// A pinch that ends below this share of the span it started with zooms out.
	const float pinchOut = 0.8f;

	Camera cam;
	AudioListener listener;
	Vector3 originPoint;

	// x turns about the up axis (horizontal drags), y about the right axis (vertical drags).
	float x, y, baseX, baseY;
	// The distance the last view change posed.
	float viewDistance;

	int onlyOnce = 0;
	GameObject currentView;
	IEnumerator viewChange;
	bool wasTransiting;

	bool pressing, overUI, onPart, isTap, pinching;
	Vector2 lastPosition;
	float pressTime, moved, lastSpan, firstSpan;
	int tapCount;

	/// <summary>
	/// Whether a finger (or, with no touches, the mouse) is over a UI graphic.
	/// </summary>
	public bool uiBlocking
	{
		get { return pointerOverUI(); }
	}

	// Shared with SmoothOrbitCam_ObjView.
	public static bool pointerOverUI()
	{
		EventSystem events = EventSystem.current;
		if (events == null)
			return false;
		if (Input.touchCount == 0)
			return events.IsPointerOverGameObject(-1);
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (events.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
				return true;
		}
		return false;
	}

	void Awake()
	{
		cam = GetComponentInChildren<Camera>(true);
		listener = GetComponentInChildren<AudioListener>(true);
		if (targetPanCam == null && cam != null)
			targetPanCam = cam.gameObject;
		if (targetObject != null)
			originPoint = targetObject.transform.position;
		rotation = transform.rotation;
		viewDistance = distance;
		ResetValues();
		// The camera and its listener are on only while the system is in use.
		setCamera_AudioEnable(activate);
	}

	void Update()
	{
		// Runs after every Start, so the view changers have read their poses. setOnlyOnce2Zero
		// re-arms it.
		if (onlyOnce == 0)
		{
			onlyOnce = 1;
			changeView(otherView1);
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

		// Data.transiting follows this system's view changes.
		if (transiting)
			Data.transiting = true;
		else if (wasTransiting)
			Data.transiting = false;
		wasTransiting = transiting;
	}

	public bool isActivate()
	{
		return activate;
	}

	public void setActivate(bool TorF)
	{
		activate = TorF;
		if (!TorF)
		{
			pressing = false;
			if (pinching)
				pinching = Data.pinching = false;
		}
	}

	public void setCamera_AudioEnable(bool TorF)
	{
		if (cam != null)
			cam.enabled = TorF;
		setAudioEnable(TorF);
	}

	public void setAudioEnable(bool TorF)
	{
		if (listener != null)
			listener.enabled = TorF;
	}

	/// <summary>
	/// Flies to a view object: its view changer poses the rig and the pivot moves to it. The
	/// state is secondLayer unless the view is otherView1.
	/// </summary>
	public void moveToCloserPoint(GameObject view)
	{
		if (view == null)
			return;
		cameraSystemState = view == otherView1 ? Data.CameraSystemState.firstLayer : Data.CameraSystemState.secondLayer;
		changeView(view);
	}

	/// <summary>
	/// Leaves the tapped closer point (its collider turns back on) and flies to otherView1.
	/// </summary>
	public void backToFirstLayer()
	{
		releaseCloserPoint();
		cameraSystemState = Data.CameraSystemState.firstLayer;
		changeView(otherView1);
	}

	/// <summary>
	/// Moves the pivot back to where it was at load; the rotation and distance stay those of the
	/// current view. A later move to a view takes the pivot there again.
	/// </summary>
	public void backToOriginPoint()
	{
		if (targetObject != null)
			startViewChange(currentView, moveToOrigin());
	}

	/// <summary>
	/// Back to otherView1 in the first layer after the given seconds, for the next arrival.
	/// </summary>
	public void resetDefaultViewPosition(float second)
	{
		StartCoroutine(waitSecondToResetView(second));
	}

	/// <summary>
	/// Re-arms the move to otherView1 that the system makes by itself; preventFirstGo is false
	/// until that move has ended.
	/// </summary>
	public void setOnlyOnce2Zero()
	{
		onlyOnce = 0;
		preventFirstGo = false;
	}

	/// <summary>
	/// Takes the orbit angles from rotation and applies tempPanPosition; the view changers call it
	/// before and after they pose the rig. The limits that follow are taken around these angles.
	/// </summary>
	public void ResetValues()
	{
		Vector3 angles = rotation.eulerAngles;
		x = baseX = angles.y;
		y = baseY = angles.x;
		if (targetPanCam != null)
			targetPanCam.transform.localPosition = new Vector3(tempPanPosition.x, tempPanPosition.y, 0f);
	}

	void handleInput()
	{
		Vector2 position;
		bool down, held, up;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			position = touch.position;
			down = touch.phase == TouchPhase.Began;
			up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			held = !up;
		}
		else
		{
			position = Input.mousePosition;
			down = Input.GetMouseButtonDown(0);
			up = Input.GetMouseButtonUp(0);
			held = Input.GetMouseButton(0);
		}

		if (Input.touchCount >= 2)
		{
			zoom(Input.GetTouch(0).position, Input.GetTouch(1).position);
			isTap = false;
			lastPosition = position;
			return;
		}
		if (pinching)
		{
			pinching = Data.pinching = false;
			if (lastSpan < firstSpan * pinchOut)
				zoomOut();
		}

		if (down)
		{
			tapCount = Input.touchCount > 0 ? Input.GetTouch(0).tapCount : 1;
			pressing = true;
			isTap = true;
			moved = 0f;
			pressTime = Time.time;
			lastPosition = position;
			overUI = uiBlocking || Data.draggingUI;
			onPart = pressOnPart(cam, position);
		}
		if (!pressing)
			return;

		if (held)
		{
			Vector2 delta = position - lastPosition;
			moved += delta.magnitude;
			if (moved > tapSlop)
				isTap = false;
			if (!overUI && !onPart && useable && !transiting && !Data.curCamPathIsPlaying)
				orbit(delta);
		}
		lastPosition = position;

		if (up)
		{
			pressing = false;
			if (isTap && !overUI && Time.time - pressTime <= tapTime)
				tap(position);
		}
	}

	void orbit(Vector2 delta)
	{
		// Half a turn for a drag across the whole screen.
		float degreesPerPixel = 180f / Screen.width;
		if (!limitToYAxis)
			x = clampAngle(x + delta.x * degreesPerPixel, baseX, xMinLimit, xMaxLimit);
		if (!limitToXAxis)
			y = clampAngle(y - delta.y * degreesPerPixel, baseY, yMinLimit, yMaxLimit);
	}

	public static float clampAngle(float angle, float baseAngle, float min, float max)
	{
		if (max - min >= 360f)
			return angle;
		return baseAngle + Mathf.Clamp(Mathf.DeltaAngle(baseAngle, angle), min, max);
	}

	void zoom(Vector2 p0, Vector2 p1)
	{
		float span = (p0 - p1).magnitude;
		if (pinching && span > 0f && useable && !transiting)
			distance = Mathf.Clamp(distance * lastSpan / span, distanceMin, distanceMax);
		if (!pinching)
			firstSpan = span;
		pinching = Data.pinching = true;
		lastSpan = span;
	}

	public static bool pressOnPart(Camera cam, Vector2 position)
	{
		RaycastHit hit;
		return cam != null && Physics.Raycast(cam.ScreenPointToRay(position), out hit)
			&& hit.collider.gameObject.layer == LayerMask.NameToLayer("Interactive");
	}

	/// <summary>
	/// A tap while no view change runs: the hit becomes hitObject, and a double tap on a
	/// "CloserPoint..." flies there.
	/// </summary>
	void tap(Vector2 position)
	{
		if (cam == null || transiting || !useable || Data.isFading || Data.draggingUI)
			return;
		RaycastHit hit;
		if (Physics.Raycast(cam.ScreenPointToRay(position), out hit))
		{
			hitObject = hit.collider.gameObject;
			if (tapCount >= 2 && hitObject.name.StartsWith("CloserPoint") && isMyView(hitObject))
				goToCloserPoint(hitObject);
		}
	}

	/// <summary>
	/// Back a layer: from a closer point to otherView1; from otherView1, when the swiper's camera
	/// path brought the player to this system, the level's path mover plays that path back as
	/// leaving the end (its cameraPlay), so that the swiper takes the view again past 97 %; in a
	/// small room the model there leaves it.
	/// </summary>
	void zoomOut()
	{
		if (transiting || !useable || Data.isFading)
			return;
		if (cameraSystemState == Data.CameraSystemState.secondLayer)
			backToFirstLayer();
		else if (Data.attachingSwiperCameraToOrbitCam && Data.currentCamSys == gameObject && !Data.curCamPathIsPlaying && Data.LevelManager != null)
		{
			// The rig takes its view's pose again (the orbit and zoom undone): the mover tests the
			// path's arrival at its end, the first-layer pose, where this system must sit. The
			// collider that brought the player here (turned off on the way) takes taps again.
			x = baseX;
			y = baseY;
			distance = viewDistance;
			if (colliderForCameraPath != null)
				setColliderEnabled(colliderForCameraPath, true);
			// cameraPlay (not camPlay) marks the reversed trip as leaving, so the mover hands the
			// camera and audio back to the swiper near the path's start.
			Data.LevelManager.SendMessage("cameraPlay");
		}
		else if (Data.GameObjectInSmallRoom != null)
			// In a small room, the model shown there takes the player out (outOfTheRoom).
			foreach (GameObject model in Data.GameObjectInSmallRoom)
				if (model.activeInHierarchy)
					model.SendMessage("outOfTheRoom");
	}

	// The tapped closer point's collider is off while the camera is there, so the parts behind it
	// take the taps.
	void goToCloserPoint(GameObject closerPoint)
	{
		if (clickedTargetCloserPoint != closerPoint)
			releaseCloserPoint();
		clickedTargetCloserPoint = closerPoint;
		setColliderEnabled(closerPoint, false);
		moveToCloserPoint(closerPoint);
	}

	void releaseCloserPoint()
	{
		if (clickedTargetCloserPoint != null)
			setColliderEnabled(clickedTargetCloserPoint, true);
		clickedTargetCloserPoint = null;
	}

	// A closer point of another system seen from here is not flown to.
	bool isMyView(GameObject view)
	{
		SmoothOrbitViewchanger2 changer = view.GetComponent<SmoothOrbitViewchanger2>();
		SmoothOrbitViewchangerDyna dyna = view.GetComponent<SmoothOrbitViewchangerDyna>();
		return (changer != null && changer.smoothOrbitCam == this) || (dyna != null && dyna.smoothOrbitCam == this);
	}

	static void setColliderEnabled(GameObject go, bool TorF)
	{
		Collider collider = go.GetComponent<Collider>();
		if (collider != null)
			collider.enabled = TorF;
	}

	/// <summary>
	/// Starts the view changers on the view (only active ones can run), and the pivot move of one
	/// of them.
	/// </summary>
	void changeView(GameObject view)
	{
		IEnumerator pivotMove = null;
		if (view != null)
		{
			SmoothOrbitViewchangerDyna dyna = view.GetComponent<SmoothOrbitViewchangerDyna>();
			SmoothOrbitViewchanger2 changer = view.GetComponent<SmoothOrbitViewchanger2>();
			if (dyna != null && dyna.isActiveAndEnabled)
			{
				dyna.setBackToOtherViewsFalse();
				dyna.MoveToOtherView();
				pivotMove = dyna.Transition();
			}
			if (changer != null && changer.isActiveAndEnabled)
			{
				changer.MoveToOtherView();
				pivotMove = changer.Transition();
			}
		}
		startViewChange(view, pivotMove);
	}

	void startViewChange(GameObject view, IEnumerator pivotMove)
	{
		if (viewChange != null)
			StopCoroutine(viewChange);
		setEnd(currentView, false);
		setEnd(view, false);
		currentView = view;
		viewChange = runViewChange(view, pivotMove);
		StartCoroutine(viewChange);
	}

	/// <summary>
	/// The change lasts until the pivot has arrived and the changers have handed the rig back
	/// (useable, and a Dyna's backToOtherView); then the camera sits at the view.
	/// </summary>
	IEnumerator runViewChange(GameObject view, IEnumerator pivotMove)
	{
		transiting = true;
		SmoothOrbitViewchangerDyna dyna = view == null ? null : view.GetComponent<SmoothOrbitViewchangerDyna>();
		bool waitDyna = dyna != null && dyna.isActiveAndEnabled;
		if (pivotMove != null)
			yield return pivotMove;
		while (!useable || (waitDyna && !dyna.backToOtherView))
			yield return null;
		transiting = false;
		viewDistance = distance;
		preventFirstGo = true;
		setEnd(view, true);
		viewChange = null;
	}

	IEnumerator moveToOrigin()
	{
		Vector3 startingPos = targetObject.transform.position;
		float t = 0f;
		while (t < 1f)
		{
			t += Time.deltaTime / originDuration;
			targetObject.transform.position = Vector3.Lerp(startingPos, originPoint, t);
			yield return null;
		}
	}

	IEnumerator waitSecondToResetView(float second)
	{
		yield return new WaitForSeconds(second);
		backToFirstLayer();
	}

	static void setEnd(GameObject view, bool TorF)
	{
		if (view == null)
			return;
		SmoothOrbitViewchanger viewchanger = view.GetComponent<SmoothOrbitViewchanger>();
		if (viewchanger != null)
			viewchanger.isEnd = TorF;
	}
}
