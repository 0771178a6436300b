// The host's Level4 machines: each one's named children with their parts, clips, closer points
// and views, as its Awake looks them up, put in front of its camera system.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The child at the slash-separated path under the root, made when missing.</summary>
		static GameObject L4Child(GameObject root, string path, Vector3 local = default(Vector3))
		{
			Transform t = root.transform;
			foreach (string name in path.Split('/'))
			{
				Transform next = t.Find(name);
				t = next != null ? next : Go(name, t).transform;
			}
			if (local != default(Vector3)) t.localPosition = local;
			return t.gameObject;
		}

		/// <summary>A part that takes touches: a box collider on the "Interactive" layer.</summary>
		static GameObject L4Hit(GameObject go, float size = 1f)
		{
			go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
			go.layer = LayerMask.NameToLayer("Interactive");
			return go;
		}

		/// <summary>A legacy Animation holding blank clips of these names.</summary>
		static Animation L4Clips(GameObject go, params string[] names)
		{
			var animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
			foreach (string name in names) animation.AddClip(new AnimationClip { length = ClipLength }, name);
			return animation;
		}

		/// <summary>A machine's root at its system's pivot, with its AudioSource.</summary>
		static T L4Machine<T>(string name, SmoothOrbitCam system) where T : MonoBehaviour
		{
			GameObject root = Go(name);
			root.transform.position = system.targetObject.transform.position;
			Add<AudioSource>(root).playOnAwake = false;
			T machine = Add<T>(root);
			Set(machine, "smoothOrbitCam", system);
			return machine;
		}

		static partial void Level4Machines(LevelScene level, Dictionary<string, SmoothOrbitCam> systems)
		{
			MazRoom(systems["smallRoom"]);
		}

		/// <summary>The organ's small room: twelve platforms in a 4 x 3 grid before the camera, each
		/// with its collider, light, fire and ball, and the ball's roll clips for every route.</summary>
		static void MazRoom(SmoothOrbitCam system)
		{
			var room = L4Machine<MazRoomBehavior>("mazRoom", system);
			GameObject root = room.gameObject;
			Vector3 at = system.targetObject.transform.position;
			room.near_OtherView = View(system, "near_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			room.leave_OtherView = View(system, "leave_OtherView", at, Vector3.zero, 12f, Vector3.zero);
			room.BallsFromOut = Go("BallsFromOut", root.transform);
			int[,] routes = { { 1, 2 }, { 1, 4 }, { 2, 11 }, { 2, 3 }, { 3, 2 }, { 3, 4 }, { 4, 5 }, { 4, 1 }, { 5, 8 }, { 5, 6 }, { 6, 7 }, { 6, 9 },
				{ 7, 8 }, { 7, 6 }, { 8, 7 }, { 8, 9 }, { 9, 10 }, { 9, 12 }, { 10, 11 }, { 10, 3 }, { 11, 10 }, { 11, 12 }, { 12, 11 }, { 12, 3 } };
			for (int i = 1; i <= 12; i++)
			{
				var place = new Vector3(-4.5f + 3f * ((i - 1) % 4), 3f - 3f * ((i - 1) / 4), 5f);
				GameObject ball = L4Child(room.BallsFromOut, "ball" + i, place);
				ball.AddComponent<MeshRenderer>();
				var clips = new List<string>();
				for (int r = 0; r < routes.GetLength(0); r++) if (routes[r, 0] == i) clips.Add("ball" + i + "_" + routes[r, 1]);
				L4Clips(ball, clips.ToArray());
				GameObject collider = L4Hit(L4Child(root, "Colliders/Collider" + i, place), 2f);
				collider.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(collider);
				touch.repeatTouch = true;
				touch.whichCameraSystem = system.name;
				L4Child(root, "Lights/Light" + i).AddComponent<Light>();
				foreach (string core in new[] { "InnerCore", "OuterCore", "Smoke" })
					L4Child(root, "PortalFires/fire" + i + "/fire/" + core).AddComponent<EllipsoidParticleEmitter>();
				L4Child(root, "PortalFires/fire" + i + "/fire/Lightsource").AddComponent<Light>().enabled = false;
			}
			for (int i = 1; i <= 9; i++)
			{
				L4Child(root, "Stairs/stair0" + i).AddComponent<MeshRenderer>();
				L4Child(root, "Bridges/bridge0" + i).AddComponent<MeshRenderer>();
			}
		}
	}
}
