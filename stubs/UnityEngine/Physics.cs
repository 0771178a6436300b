// Stand-in for the Unity engine: colliders, rigidbodies, joints and Physics.Raycast. Colliders are
// hit by their world bounds. Bodies are not simulated but for one rule: a body held by a
// ConfigurableJoint turns about its one unfrozen axis, or slides along its unfrozen axes, toward the joint's anchor.
// Triggers send OnTriggerEnter/Exit when another collider's bounds enter or leave theirs, and a
// press on a collider sends OnMouseDown/Drag/Up to its scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		protected abstract Bounds localBounds { get; }

		/// <summary>The world box around the collider's local box.</summary>
		public virtual Bounds bounds
		{
			get
			{
				Bounds local = localBounds;
				var world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					world.Encapsulate(transform.TransformPoint(corner));
				}
				return world;
			}
		}
		internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		protected override Bounds localBounds { get { return new Bounds(center, size); } }
	}

	/// <summary>A ball: its world box is the same however it is turned.</summary>
	public sealed class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		protected override Bounds localBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * r * 2f);
			}
		}
	}

	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh = new Mesh();
		protected override Bounds localBounds { get { return sharedMesh.bounds; } }
	}

	/// <summary>A mesh is its bounds: nothing is drawn.</summary>
	public sealed class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public float angularDrag = 0.05f;
	}

	public enum JointDriveMode { None, Position, Velocity, PositionAndVelocity }
	public enum RotationDriveMode { XYAndZ, Slerp }

	public struct JointDrive
	{
		public JointDriveMode mode;
		public float positionSpring;
		public float positionDamper;
		public float maximumForce;
	}

	public sealed class ConfigurableJoint : Component
	{
		Rigidbody body;
		Vector3 grabbedLocalPoint;
		public bool configuredInWorldSpace;
		public JointDrive xDrive, yDrive, zDrive, slerpDrive;
		public RotationDriveMode rotationDriveMode;

		/// <summary>The held body; the point where it was taken is the joint's position then.</summary>
		public Rigidbody connectedBody
		{
			get { return body; }
			set
			{
				body = value;
				if (body != null) grabbedLocalPoint = body.transform.InverseTransformPoint(transform.position);
			}
		}

		/// <summary>Turns or slides the held body (along each unfrozen axis) so that its grabbed point
		/// comes toward the anchor.</summary>
		internal void Follow()
		{
			if (body == null || body.isKinematic) return;
			Transform t = body.transform;
			RigidbodyConstraints c = body.constraints;
			Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
			int[] freeRotation = Enumerable.Range(0, 3).Where(i => (c & (RigidbodyConstraints)(16 << i)) == 0).ToArray();
			int[] freePosition = Enumerable.Range(0, 3).Where(i => (c & (RigidbodyConstraints)(2 << i)) == 0).ToArray();
			Vector3 anchor = transform.position;
			if (freePosition.Length == 0 && freeRotation.Length == 1)
			{
				Vector3 axis = t.rotation * axes[freeRotation[0]];
				Vector3 u = Vector3.ProjectOnPlane(t.TransformPoint(grabbedLocalPoint) - t.position, axis);
				Vector3 v = Vector3.ProjectOnPlane(anchor - t.position, axis);
				if (u.sqrMagnitude < 1e-10f || v.sqrMagnitude < 1e-10f) return;
				float angle = Mathf.Atan2(Vector3.Dot(axis, Vector3.Cross(u, v)), Vector3.Dot(u, v)) * Mathf.Rad2Deg;
				Quaternion turn = Quaternion.AngleAxis(angle, axis);
				if (Vector3.Distance(turn * u, v.normalized * u.magnitude) > Vector3.Distance(Quaternion.AngleAxis(-angle, axis) * u, v.normalized * u.magnitude))
					turn = Quaternion.AngleAxis(-angle, axis);
				t.rotation = turn * t.rotation;
			}
			else if (freeRotation.Length == 0 && freePosition.Length >= 1)
			{
				Vector3 grabbed = t.TransformPoint(grabbedLocalPoint);
				Vector3 delta = t.parent == null ? anchor - grabbed : t.parent.InverseTransformPoint(anchor) - t.parent.InverseTransformPoint(grabbed);
				Vector3 p = t.localPosition;
				foreach (int i in freePosition)
					if (i == 0) p.x += delta.x; else if (i == 1) p.y += delta.y; else p.z += delta.z;
				t.localPosition = p;
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Interactive" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		/// <summary>The nearest enabled collider of an active object in front of the ray's origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Player.Live<Collider>())
			{
				if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				if (c.bounds.IntersectRay(ray, out float d) && d >= 0 && d <= best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hitInfo.collider != null;
		}

		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static GameObject mouseTarget;

		internal static void Reset() { touching.Clear(); mouseTarget = null; }

		internal static void Step()
		{
			foreach (ConfigurableJoint j in Player.Live<ConfigurableJoint>()) j.Follow();
			Collider[] colliders = Player.Live<Collider>().Where(c => c.enabled).ToArray();
			var now = new HashSet<Tuple<Collider, Collider>>();
			Collider[] triggers = colliders.Where(c => c.isTrigger).ToArray();
			// Each box once a frame.
			Dictionary<Collider, Bounds> boxes = triggers.Length == 0 ? null : colliders.ToDictionary(c => c, c => c.bounds);
			foreach (Collider trigger in triggers)
				foreach (Collider other in colliders)
					if (other.gameObject != trigger.gameObject && boxes[trigger].Intersects(boxes[other]))
						now.Add(Tuple.Create(trigger, other));
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) TriggerMessage(pair, "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live).ToArray()) TriggerMessage(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
			MouseEvents();
		}

		static void TriggerMessage(Tuple<Collider, Collider> pair, string message)
		{
			foreach (Component c in pair.Item1.gameObject.components.ToArray()) Player.Message(c, message, pair.Item2);
			foreach (Component c in pair.Item2.gameObject.components.ToArray()) Player.Message(c, message, pair.Item1);
		}

		/// <summary>OnMouseDown on the collider under the pointer through the front camera, then
		/// OnMouseDrag while held and OnMouseUp on release.</summary>
		static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0))
			{
				mouseTarget = null;
				foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
					if (Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) { mouseTarget = hit.collider.gameObject; break; }
				Send("OnMouseDown");
			}
			else if (Input.GetMouseButton(0)) Send("OnMouseDrag");
			else if (Input.GetMouseButtonUp(0)) { Send("OnMouseUp"); mouseTarget = null; }
		}

		static void Send(string message)
		{
			if (mouseTarget == null || !mouseTarget.activeInHierarchy) return;
			foreach (Component c in mouseTarget.components.ToArray())
				if (c is Behaviour b && b.enabled) Player.Message(c, message);
		}
	}
}
