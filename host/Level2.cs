// The host's Level2 scene: LevelProject2 and MovementScript2 on the level manager, the swiper rig with its drone, three rooms joined by doors, the camera paths to the machines' orbit systems, and the machines.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>Where the swiper rests in each room, and the way it faces on arrival (the angles
		/// NewSwiperRotation2 gives the room paths' ends).</summary>
		static readonly Vector3[] Room2Spots = { new Vector3(0, 0, 0), new Vector3(0, 0, 100), new Vector3(0, 0, 200) };
		static readonly Vector3[] Room2Facing = { Vector3.zero, new Vector3(6.9f, 42.7502f, 0f), new Vector3(7.199901136f, 58.34893f, 0f) };

		/// <summary>The orbit systems: name, room whose view shows the collider that starts its path
		/// (-1: no path leads there; the small room is entered from the pyramid, whose puzzle is not
		/// in the code), that collider's place across the view, and the collider's name when it is
		/// not the system's own.</summary>
		static readonly (string name, int room, float across, string door)[] Level2Systems =
		{
			("table", 0, -8, null), ("tomb", 0, -3, "Door1_In"),
			("hourGlass", 1, -10, null), ("balance", 1, -6, null), ("pyramid", 1, -2, null), ("smallRoom", -1, 0, null), ("mirror", 1, 6, null),
			("woodBox", 2, -6, null), ("strangeBox", 2, -2, null),
		};

		/// <summary>The doors between the rooms: collider, room it is seen from, place across the
		/// view, on from the start.</summary>
		static readonly (string name, int room, float across, bool on)[] Level2Doors =
		{
			("Door2_In", 0, 8, false), ("Door2_Out", 1, 10, false), ("Door3_In", 1, -14, false),
			("Door3_Out", 2, 6, false), ("DoorFinal_Out", 2, 10, false),
		};

		/// <summary>A point in a room's arrival view: `across` to the side, 20 ahead.</summary>
		static Vector3 InRoom2(int room, float across)
		{
			return Room2Spots[room] + Quaternion.Euler(Room2Facing[room]) * new Vector3(across, 0, 20);
		}

		/// <summary>Where a machine stands: below the rooms, apart from each other.</summary>
		static Vector3 Machine2At(int index) { return new Vector3(-240 + 60 * index, -100, 0); }

		static partial void Level2(LevelScene level)
		{
			Hud hud = level.hud;
			var project = Add<LevelProject2>(level.manager);
			WireLevelProject(project, level);

			var move = Add<MovementScript2>(level.manager);
			move.activate = true;
			move.dummyCamera = Go("dummyCamera");

			Transform start = Point("startPoint", Room2Spots[0], Room2Facing[0]);
			var swiper = SwiperRig<NewSwiperRotation2>(start, level.manager);
			move.cameraParentForSwiper = swiper.gameObject;
			Camera swiperCamera = swiper.GetComponentInChildren<Camera>();
			hud.fadeOut.droneSound = swiper.transform.GetChild(1).gameObject;

			var drone = Add<CargoDrone2Behavior>(swiper.transform.GetChild(0).gameObject);
			drone.levelManager = level.manager;
			drone.swiperCameraForParent = swiper.gameObject;
			drone.swiperCam = swiperCamera;
			Text chapter = Label("chapter2", hud.canvas, 640, 500, "Chapter 2", false);
			chapter.raycastTarget = false;
			drone.chapter = chapter.gameObject;
			GameObject finishCamera = Go("observeCamera_finish");
			finishCamera.AddComponent<Camera>().enabled = false;
			drone.observeCamera_finish = finishCamera.GetComponent<Camera>();

			var paths = new List<CameraPathAnimator>();
			var systems = new Dictionary<string, SmoothOrbitCam>();
			for (int i = 0; i < Level2Systems.Length; i++)
			{
				var s = Level2Systems[i];
				SmoothOrbitCam orbit = CameraSystem(s.name, Machine2At(i), new Vector3(20, 0, 0), 15f);
				systems[s.name] = orbit;
				Set(project, "CameraSystem_" + s.name, orbit.gameObject);
				Set(project, "cam_" + s.name, orbit.GetComponentInChildren<Camera>());
				if (s.room < 0) continue;
				Transform from = Point(s.room == 0 ? "startPoint-" + s.name : "room" + (s.room + 1) + "_360View-" + s.name, Room2Spots[s.room], Room2Facing[s.room]);
				CameraPathAnimator path = Path(s.name, from, orbit.otherView1.transform, orbit, Vector3.zero);
				Touchable(s.door ?? s.name, InRoom2(s.room, s.across), true);
				paths.Add(path);
			}
			// The room paths end at a 360° view (no orbit system); the final one leaves the level.
			paths.Add(Path("room2_360", Point("startPoint-room2", Room2Spots[0], Room2Facing[0]), Point("room2_360View", Room2Spots[1], Room2Facing[1]), null, Vector3.zero));
			paths.Add(Path("room3_360", Point("room2_360View-room3", Room2Spots[1], Room2Facing[1]), Point("room3_360View", Room2Spots[2], Room2Facing[2]), null, Vector3.zero));
			CameraPathAnimator finish = Path("finish_360", Point("room3_360View-finish", Room2Spots[2], Room2Facing[2]), Point("finish_360View", Room2Spots[2] + new Vector3(0, 0, 60), Room2Facing[2]), null, Vector3.zero);
			// The drone's events on the way out: the finish camera takes over, then the scene changes.
			finish.AddEvent(0.3f, drone.gameObject, "OnChangeCameraFinish");
			finish.AddEvent(0.9f, drone.gameObject, "OnChangeScene");
			paths.Add(finish);
			var doors = new Dictionary<string, GameObject>();
			foreach (var d in Level2Doors) doors[d.name] = Touchable(d.name, InRoom2(d.room, d.across), d.on);
			for (int i = 0; i < paths.Count; i++)
			{
				paths[i].pathSpeed = 60f;
				Set(move, "cameraPath" + (i + 1), paths[i]);
			}

			Add<PyramidBehavior>(Go("Pyramid")).smoothOrbitCam = systems["pyramid"];
			Level2Machines(level, systems, doors);
		}

		/// <summary>A collider the swiper's double tap flies from (its path has the same name, or
		/// NewSwiperRotation2 maps it to one).</summary>
		static GameObject Touchable(string name, Vector3 at, bool on)
		{
			GameObject go = Go(name);
			go.tag = "touchable";
			go.transform.position = at;
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 2, 2);
			box.enabled = on;
			return go;
		}

		static partial void Level2Machines(LevelScene level, Dictionary<string, SmoothOrbitCam> systems, Dictionary<string, GameObject> doors);
	}
}
