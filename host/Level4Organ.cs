// The host's Level4 church organ: keyA3's lock, the four games behind their doors, the main
// spinner and the way into the small room, as ChurchOrganBehavior's Awake looks them up.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The organ's closer points and the place of each before the organ.</summary>
		static readonly (string name, Vector3 at)[] OrganPoints =
		{
			("CloserPoint1", new Vector3(-4, 2, 0)), ("CloserPoint2", new Vector3(-4, -2, 0)), ("CloserPoint3", new Vector3(4, 2, 0)),
			("CloserPoint4", new Vector3(4, -2, 0)), ("CloserPoint5", new Vector3(0, -4, 0)), ("CloserPoint6", new Vector3(0, 2, 0)),
			("CloserPoint7", new Vector3(0, -1, 0)),
		};

		/// <summary>The organ's number rollers (RotateLikeLocker), each behind the closer point that shows it.</summary>
		static readonly (string name, Vector3 at)[] OrganRollers =
		{
			("middleRoller", new Vector3(-4.4f, -2, 1)), ("outerRoller", new Vector3(-3.6f, -2, 1)),
			("leftRoller1", new Vector3(3.1f, 2, 1)), ("leftRoller2", new Vector3(3.7f, 2, 1)), ("leftRoller3", new Vector3(4.3f, 2, 1)), ("leftRoller4", new Vector3(4.9f, 2, 1)),
			("spinner", new Vector3(4, -2, 1)),
			("rightRoller1", new Vector3(-0.9f, -4, 1)), ("rightRoller2", new Vector3(-0.3f, -4, 1)), ("rightRoller3", new Vector3(0.3f, -4, 1)), ("rightRoller4", new Vector3(0.9f, -4, 1)),
		};

		/// <summary>The church organ: keyA3 put in and turned (CloserPoint1), the gear pair
		/// (CloserPoint2), the left rollers (CloserPoint3), the spinner (CloserPoint4), the right
		/// rollers (CloserPoint5), the main spinner (CloserPoint6); CloserPoint7 leads into the small room.</summary>
		static void ChurchOrgan(SmoothOrbitCam system, SmoothOrbitCam smallRoom, Transform mazRoom)
		{
			var organ = Machine<ChurchOrganBehavior>("churchOrgan", system);
			GameObject root = organ.gameObject;
			Vector3 at = system.targetObject.transform.position;
			organ.smoothOrbit_smallRoom = smallRoom;
			organ.mazRoom = mazRoom;
			foreach (var p in OrganPoints) Set(organ, p.name, L4Closer(system, p.name, p.at));
			foreach (string view in new[] { "keyA3Solved_OtherView", "game1Solved_OtherView", "game2Solved_OtherView", "game3Solved_OtherView", "game4Solved_OtherView" })
				Set(organ, view, View(system, view, at, Vector3.zero, 10f, Vector3.zero));
			organ.observeCamera_finalDoor = L4Observer("observeCamera_finalDoor");
			L4Child(root, "Bloom02");
			foreach (string door in new[] { "leftTopDoor", "leftBottomDoor", "rightTopDoor", "rightBottomDoor", "mainDoor" })
				Clips(L4Child(root, door), door + "_Open", door + "_Close");
			Clips(L4Child(root, "finalLeftDoor"), "finalLeftDoor_Open");
			Clips(L4Child(root, "finalRightDoor"), "finalRightDoor_Open");
			GameObject key = L4Target(L4Child(root, "keyA3", new Vector3(-4, 2, 1)));
			key.AddComponent<MeshRenderer>();
			key.transform.localEulerAngles = new Vector3(0, 90, 0);
			L4Turn(key, system, "z", 90f);
			key.GetComponent<Rigidbody>().isKinematic = true;
			// The key and the main spinner, like the rollers, are set on their side so that a drag up or down turns them.
			foreach (var r in OrganRollers) L4Roller(L4Child(root, r.name, r.at), system);
			GameObject main = L4Child(root, "middleSpinner", new Vector3(0, 2, 1));
			main.transform.localEulerAngles = new Vector3(0, 90, 0);
			L4Turn(main, system, "z", 90f);
		}
	}
}
