/*
 * Orbits its object from one-finger drags, with no gating by camera paths. The touch overrides set
 * touching and time single-finger touches. LateUpdate turns each drag into yaw and pitch velocity,
 * integrates it, wraps and clamps pitch, applies the rotation, and damps the velocity so motion
 * coasts to a stop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[AddComponentMenu("Camera-Control/SmoothOrbitCam")]


public class NewSwiperRotation6 : TouchLogicV2 
{
	public bool ableToSwipe = true;
	EventSystem eventSystem;
	Camera cam;
	AudioListener audioListener;
	Ray ray;
	RaycastHit hit;
	public float touchDuration;
	Touch touch;

	public float MinRotX = 0;
	public float MaxRotX = 0;
	public float MinRotY = 0;
	public float MaxRotY = 0;

	public float MinRotX_Mouse = 0;
	public float MaxRotX_Mouse = 0;
	public float MinRotY_Mouse = 0;
	public float MaxRotY_Mouse = 0;

	public bool attachingSwiperCamToOrbitCam;
	public bool camParentAt_StartPoint;
	public bool camParentAt_EndPoint;

	public float xSpeed = 5.0f;
	public float ySpeed = 5.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 40f;
	public float xMinLimit = 0;
	public float xMaxLimit;
	
	public float smoothTime = 10.0f;

	float velocityX;
	float velocityY;
	
	public float rotationYAxis;
	public float rotationXAxis;

	Quaternion rotation;

	public bool uiBlocking = false;

	Vector3 angles;

	MovementScript4 movementScript4;
	LevelProject levelProject;

	private int ableToSwipeCounter;
	private int activateCounter;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		cam = gameObject.GetComponentInChildren<Camera>();
		audioListener = gameObject.GetComponentInChildren<AudioListener>();
	}

	// Update is called once per frame
	override public void Update () 
	{
		// Keeps TouchLogicV2's per-frame logic running; this class adds nothing of its own here.
		base.Update ();
    }

	void LateUpdate () 
	{
        // There is no activate flag or path check here; only a single touch, touching and
        // uiBlocking gate the drag.
        if (Input.touchCount == 1 && touching && !uiBlocking) {
            // Same scaling as in NewSwiperRotation5: pixels times speed times the frame-to-touch
            // time ratio times 0.01, with 0.001 guarding against a zero touch delta.
            velocityX += xSpeed * -Input.GetTouch(0).deltaPosition.x * (Time.deltaTime / (Input.GetTouch(0).deltaTime + 0.001f)) * 0.01f;
            velocityY += ySpeed * -Input.GetTouch(0).deltaPosition.y * (Time.deltaTime / (Input.GetTouch(0).deltaTime + 0.001f)) * 0.01f;
 		}

		rotationYAxis += velocityX;
		rotationXAxis -= velocityY;

		// Pitch above 180 is made negative so it can be clamped against signed limits; for
		// example, 350 becomes -10 and stays inside -20..40.
		if (rotationXAxis > 180 && rotationXAxis < 360) {
			rotationXAxis = rotationXAxis - 360;
		}

		if (yMinLimit != 0 || yMaxLimit != 0) {
			rotationXAxis = Mathf.Clamp (rotationXAxis, yMinLimit, yMaxLimit);
		} 

		// Limit pairs of two zeros skip clamping, so with the defaults yaw is unclamped.
		if (xMinLimit != 0 || xMaxLimit != 0) {
			rotationYAxis = Mathf.Clamp (rotationYAxis, xMinLimit, xMaxLimit);
		} 

		Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);
		this.rotation = rotation;
		transform.rotation = this.rotation;

		velocityX = Mathf.Lerp (velocityX, 0, Time.deltaTime * smoothTime);
		velocityY = Mathf.Lerp (velocityY, 0, Time.deltaTime * smoothTime);
	}

	#region 4 Functions
	public override void OnMouseBegan()
	{
		pressingClick = true;
	}
	public override void OnMouseStayed()
	{

	}
	public override void OnMouseMoved()
	{

	}
	public override void OnMouseEnded()
	{
		pressingClick = false;
	}
	public override void OnNoTouches()
	{
		touchDuration = 0.0f;
	}
	#endregion

	#region TouchLogic
	public override void OnTouchBeganAnywhere()
	{
		touching = true;
	}
	public override void OnTouchStayedAnywhere () {
		// The null check lets touch timing run when no MovementScript4 is assigned.
		if (Input.touchCount == 1 && attachingSwiperCamToOrbitCam == false && (movementScript4 == null || movementScript4.curCamPathIsPlaying == false)) {
			touchDuration += Time.deltaTime;
			touch = Input.GetTouch (0);
		} 
	}
	public override void OnTouchMovedAnywhere()
	{
	}
	public override void OnTouchEndedAnywhere()
	{
		touching = false;
	}
	#endregion
	[Header("Mouse")]
	private bool pressingClick;
	[Header("Touch")]
	public bool touching;
}
