using UnityEngine;

/// <summary>
/// Base of the swiper rigs. Update sorts this frame's input into the touch and mouse callbacks,
/// which the subclasses override. A subclass Update must call base.Update() first.
/// </summary>
public class TouchLogicV2 : MonoBehaviour
{
	/// <summary>
	/// True from the frame the left mouse button goes down on the mouse path until it goes up.
	/// </summary>
	public bool mouseBegin = false;

	// A touch was seen since the current press began; the mouse of that press is the device's
	// copy of the touch and is left out.
	bool touchInPress = false;
	Vector3 lastMousePosition;

	/// <summary>
	/// Calls OnNoTouches when no finger is down, else one callback a touch by its phase. The mouse
	/// callbacks run only on frames with no touch during a press that had no touch.
	/// </summary>
	public virtual void Update()
	{
		int count = Input.touchCount;

		if (count == 0)
		{
			OnNoTouches();
		}
		else
		{
			touchInPress = true;
			for (int i = 0; i < count; i++)
			{
				switch (Input.GetTouch(i).phase)
				{
				case TouchPhase.Began:
					OnTouchBeganAnywhere();
					break;
				case TouchPhase.Stationary:
					OnTouchStayedAnywhere();
					break;
				case TouchPhase.Moved:
					OnTouchMovedAnywhere();
					break;
				case TouchPhase.Ended:
					OnTouchEndedAnywhere();
					break;
				}
			}
		}

		if (touchInPress)
		{
			// A mouse press cut by a touch ends here, so mouseBegin does not stay set.
			if (mouseBegin)
			{
				mouseBegin = false;
				OnMouseEnded();
			}
			if (count == 0 && !Input.GetMouseButton(0))
			{
				touchInPress = false;
			}
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			mouseBegin = true;
			lastMousePosition = Input.mousePosition;
			OnMouseBegan();
		}
		else if (mouseBegin && Input.GetMouseButton(0))
		{
			if (Input.mousePosition != lastMousePosition)
			{
				lastMousePosition = Input.mousePosition;
				OnMouseMoved();
			}
			else
			{
				OnMouseStayed();
			}
		}
		if (mouseBegin && !Input.GetMouseButton(0))
		{
			mouseBegin = false;
			OnMouseEnded();
		}
	}

	public virtual void OnNoTouches() { }
	public virtual void OnTouchBeganAnywhere() { }
	public virtual void OnTouchStayedAnywhere() { }
	public virtual void OnTouchMovedAnywhere() { }
	public virtual void OnTouchEndedAnywhere() { }

	public virtual void OnMouseBegan() { }
	public virtual void OnMouseStayed() { }
	public virtual void OnMouseMoved() { }
	public virtual void OnMouseEnded() { }
}
