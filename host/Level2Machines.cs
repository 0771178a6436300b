// The host's Level2 machines: each one's graph (the children its Awake looks up, their colliders and parts, its clips, closer points and fields), placed at its orbit system's pivot.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The items Level2 hands round, shown close up by the item viewer.</summary>
		static readonly string[] Level2Items = { "skull", "pointer", "pendulum", "mirrorKey", "mirrorStick", "badge", "keyA", "keyB", "keyC", "keyD", "filter", "eyeBall" };

		static partial void Level2Machines(LevelScene level, Dictionary<string, SmoothOrbitCam> systems, Dictionary<string, GameObject> doors)
		{
			foreach (string item in Level2Items) Go(item, level.exDynamicObjects.transform);
			TableSkull(systems["table"]);
			SkullTomb(systems["tomb"], doors);
		}

		// ------------------------------------------------------------ building blocks

		/// <summary>The machine's root at its system's pivot, with its audio source and behaviour,
		/// the behaviour's smoothOrbitCam set to the system.</summary>
		static T Machine<T>(string name, SmoothOrbitCam orbit) where T : MonoBehaviour
		{
			GameObject root = Go(name);
			root.transform.position = orbit.targetObject.transform.position;
			Add<AudioSource>(root).playOnAwake = false;
			T machine = Add<T>(root);
			Set(machine, "smoothOrbitCam", orbit);
			return machine;
		}

		/// <summary>A child with a box collider (world size `size` at unit scale) and a renderer; a
		/// part the orbit camera leaves to the puzzle is on the "Interactive" layer.</summary>
		static GameObject Part(string name, Transform parent, Vector3 local, float size, bool interactive = false, string tag = null)
		{
			GameObject go = Go(name, parent);
			go.transform.localPosition = local;
			go.AddComponent<BoxCollider>().size = Vector3.one * size;
			go.AddComponent<MeshRenderer>();
			if (interactive) go.layer = LayerMask.NameToLayer("Interactive");
			if (tag != null) go.tag = tag;
			return go;
		}

		/// <summary>A child with only a renderer.</summary>
		static GameObject Mesh(string name, Transform parent)
		{
			GameObject go = Go(name, parent);
			go.AddComponent<MeshRenderer>();
			return go;
		}

		/// <summary>A legacy Animation holding blank clips of the given names.</summary>
		static Animation Clips(GameObject go, params string[] names)
		{
			Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
			foreach (string n in names) anim.AddClip(new AnimationClip { name = n, length = ClipLength }, n);
			return anim;
		}

		/// <summary>A view of the system looking at `at` from straight ahead (or from `eulers`), with a
		/// collider to double tap when it is a closer point.</summary>
		static GameObject Closer(SmoothOrbitCam orbit, string name, Vector3 at, float distance, float size, Vector3? eulers = null)
		{
			return View(orbit, name, at, eulers ?? Vector3.zero, distance, size > 0 ? Vector3.one * size : Vector3.zero);
		}

		/// <summary>A camera that shows a door opening, off until the machine turns it on.</summary>
		static Camera ObserveCamera(string name, Vector3 at)
		{
			GameObject go = Go(name);
			go.transform.position = at;
			var cam = go.AddComponent<Camera>();
			cam.enabled = false;
			go.AddComponent<AudioListener>().enabled = false;
			return cam;
		}

		// ------------------------------------------------------------ machines

		/// <summary>The table: its skull (a grabbed group under "skull_collider") behind CloserPoint1.</summary>
		static void TableSkull(SmoothOrbitCam orbit)
		{
			var table = Machine<TableSkullBehavior>("TableSkull", orbit);
			Vector3 at = orbit.targetObject.transform.position;
			GameObject holder = Part("skull_collider", table.transform, Vector3.zero, 1f, true);
			holder.AddComponent<Rigidbody>();
			var grab = Add<GrabIt_Rigidbody>(holder);
			grab.isItGrouped = grab.isItUnderGrouped = true;
			grab.whichCameraSystem = orbit.name;
			Transform skull = Mesh("skull", holder.transform).transform;
			Mesh("skull_Up", skull);
			Mesh("skull_Down", skull);
			table.closerPoint1 = Closer(orbit, "CloserPoint1", at, 4f, 2.5f);
		}

		/// <summary>The tomb's stone grid: slot i of SkullTombBehavior is at numbers-local
		/// abovePosition[i]; the board is ten times larger across (a local 0.01 is 0.1 in the world) and
		/// thin in depth, so the lift a press gives a stone (a local z of 1) stays under the finger.</summary>
		static readonly Vector3 TombBoardScale = new Vector3(10f, 10f, 0.1f);

		/// <summary>The tomb: the special floor with the skull's place (CloserPoint1), the fourteen
		/// number stones under "numbers" (CloserPoint2), door1 in the first room, and the door camera.</summary>
		static void SkullTomb(SmoothOrbitCam orbit, Dictionary<string, GameObject> doors)
		{
			var tomb = Machine<SkullTombBehavior>("SkullTomb", orbit);
			Vector3 at = orbit.targetObject.transform.position;
			Clips(tomb.gameObject, "tombGoUp");
			GameObject floor = Go("floorSpecial", tomb.transform);
			floor.transform.localPosition = new Vector3(-3, 0, 0);
			Clips(floor, "skullGoDown");
			tomb.floorSpecial = floor.transform;
			GameObject skull = Part("skull", floor.transform, Vector3.zero, 1f, false, "hitable");
			skull.GetComponent<Collider>().enabled = false;
			skull.AddComponent<CheckWasHit>();
			Mesh("skull_Up", skull.transform);
			Clips(Mesh("skull_Down", skull.transform), "skullLaugh");

			GameObject numbers = Go("numbers", tomb.transform);
			numbers.transform.localPosition = new Vector3(2, -1, 0);
			numbers.transform.localScale = TombBoardScale;
			foreach (string n in new[] { "n17", "n18", "n19", "n20", "n21", "n23", "n26", "n27", "n28", "n29", "n30", "n31", "n32", "n33" })
			{
				GameObject stone = Part(n, numbers.transform, Vector3.zero, 0.04f, true);
				stone.GetComponent<BoxCollider>().size = new Vector3(0.04f, 0.04f, 4f);
				stone.GetComponent<Collider>().enabled = false;
				stone.AddComponent<Rigidbody>();
				Add<TouchDrag_Rigidbody>(stone).whichCameraSystem = orbit.name;
			}

			tomb._camera = orbit.GetComponentInChildren<Camera>();
			tomb.door1 = Go("door1").transform;
			Clips(tomb.door1.gameObject, "door1_Open");
			tomb.door2_In = doors["Door2_In"].transform;
			tomb.door2_Out = doors["Door2_Out"].transform;
			tomb.CloserPoint1 = Closer(orbit, "CloserPoint1", at + new Vector3(-3, 0, 0), 4f, 2.5f);
			tomb.CloserPoint2 = Closer(orbit, "CloserPoint2", at + new Vector3(2, 1.5f, 0), 6f, 5f);
			tomb.skullFound_OtherView = Closer(orbit, "skullFound_OtherView", at + new Vector3(-3, 0, 0), 6f, 0f);
			tomb.observeCamera_door1 = ObserveCamera("observeCamera_door1", Vector3.zero);
		}
	}
}
