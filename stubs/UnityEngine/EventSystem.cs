// Stand-in for the Unity engine: the UI event system (namespace UnityEngine.EventSystems). Each
// frame it finds the UI graphic under each pointer (touches, else the mouse), and sends
// OnPointerDown to the first handler from that object up, and OnPointerUp to it on release.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public int pointerId;
		public Vector2 position;
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class EventSystem : UIBehaviour
	{
		static readonly Dictionary<int, GameObject> pressed = new Dictionary<int, GameObject>();
		public static EventSystem current { get; set; }

		void OnEnable() { current = this; }

		public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

		/// <summary>Whether the mouse (-1) or that finger is over a UI graphic that catches rays.</summary>
		public bool IsPointerOverGameObject(int pointerId)
		{
			Vector2? position = Position(pointerId);
			return position.HasValue && Hit(position.Value) != null;
		}

		static Vector2? Position(int pointerId)
		{
			if (pointerId < 0) return (Vector2)Input.mousePosition;
			for (int i = 0; i < Input.touchCount; i++)
				if (Input.GetTouch(i).fingerId == pointerId) return Input.GetTouch(i).position;
			return null;
		}

		/// <summary>The front graphic under the point: the last drawn, i.e. last in hierarchy order.</summary>
		public static GameObject Hit(Vector2 point)
		{
			UI.Graphic front = null;
			foreach (GameObject root in Player.AllGameObjects().Where(g => g.transform.parent == null))
				foreach (UI.Graphic g in root.GetComponentsInChildren<UI.Graphic>())
					if (g.enabled && g.raycastTarget && g.transform is RectTransform rt && rt.screenRect.Contains(point)) front = g;
			return front == null ? null : front.gameObject;
		}

		static T Handler<T>(GameObject go) where T : class
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.GetComponents<Component>())
					if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) return handler;
			return null;
		}

		internal static void Reset() { current = null; pressed.Clear(); UI.InputField.Reset(); }

		internal static void Process()
		{
			if (current == null || !current.isActiveAndEnabled) return;
			if (Input.touchCount > 0)
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					Touch t = Input.GetTouch(i);
					Pointer(t.fingerId, t.position, t.phase == TouchPhase.Began, t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
				}
			}
			else Pointer(-1, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));
		}

		static void Pointer(int id, Vector2 position, bool down, bool up)
		{
			var data = new PointerEventData { pointerId = id, position = position };
			if (down)
			{
				GameObject hit = Hit(position);
				IPointerDownHandler h = hit == null ? null : Handler<IPointerDownHandler>(hit);
				if (hit != null) pressed[id] = h != null ? ((Component)h).gameObject : hit;
				try { h?.OnPointerDown(data); } catch (System.Exception e) { Player.Report(e); }
			}
			if (up && pressed.TryGetValue(id, out GameObject target))
			{
				pressed.Remove(id);
				try { if (target != null && target.activeInHierarchy) Handler<IPointerUpHandler>(target)?.OnPointerUp(data); }
				catch (System.Exception e) { Player.Report(e); }
			}
		}
	}
}
