// The host's Level4 scene: LevelProject4, MovementScript4 and the NewSwiperRotation4 rig, three
// stations joined by doors, the camera paths to the machines, their camera systems, the drone
// with its exit to the ending, and the machines (Level4Machines.cs).
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>Level4's stations: where the rig rests, and the yaw it looks along on arrival
		/// (the intro path's end, and NewSwiperRotation4's last preset of each door path).</summary>
		static readonly (string name, Vector3 at, float yaw)[] Level4Stations =
		{
			("station1_360View", new Vector3(0, 0, 0), 0f),
			("station2_360View", new Vector3(100, 0, 0), 296.2786f),
			("station3_360View", new Vector3(200, 0, 0), 231.0863f),
		};

		/// <summary>Level4's orbit systems: the station whose view shows the path collider (-1:
		/// none, the small room is entered from the church organ), the collider's sideways place
		/// there, and where the machine stands.</summary>
		static readonly (string name, int station, float side, Vector3 at)[] Level4Systems =
		{
			("rollingMachine", 0, -9f, new Vector3(-100, 0, 100)),
			("radioMachine", 0, -3f, new Vector3(-50, 0, 100)),
			("windMill", 0, 3f, new Vector3(0, 0, 100)),
			("projector", 0, 9f, new Vector3(50, 0, 100)),
			("book", 1, -6f, new Vector3(100, 0, 100)),
			("sphere", 1, 6f, new Vector3(150, 0, 100)),
			("churchOrgan", 2, -6f, new Vector3(200, 0, 100)),
			("smallRoom", -1, 0f, new Vector3(250, 0, 100)),
		};

		/// <summary>The doors: the collider's name, its station and sideways place (above the
		/// machines' colliders, which sit below the eye line).</summary>
		static readonly (string name, int station, float side)[] Level4Doors =
		{
			("Door1_In", 0, 0f), ("Door1_Out", 1, 0f), ("Door2_In", 1, 8f), ("Door2_Out", 2, 0f), ("DoorFinal_Out", 2, 8f),
		};

		/// <summary>A place 15 units ahead of a station along its arrival yaw, shifted sideways.</summary>
		static Vector3 Level4Ahead(int station, float side, float up = 0f)
		{
			var s = Level4Stations[station];
			Quaternion q = Quaternion.Euler(0, s.yaw, 0);
			return s.at + q * new Vector3(side, up, 15f);
		}

		static partial void Level4(LevelScene level)
		{
			GameObject manager = level.manager;
			var project = Add<LevelProject4>(manager);
			var movement = Add<MovementScript4>(manager);
			movement.activate = true;
			movement.dummyCamera = Go("dummyCamera");

			Hud hud = level.hud;
			WireLevelProject(project, level);

			// Stations and the rig, which starts at "startPoint" and flies the intro path to station 1.
			var stations = new Dictionary<string, Transform>();
			foreach (var s in Level4Stations) stations[s.name] = Point(s.name, s.at, new Vector3(0, s.yaw, 0));
			Transform start = Point("startPoint", new Vector3(0, 0, -20), Vector3.zero);
			var swiper = SwiperRig<NewSwiperRotation4>(start, manager);
			movement.cameraParentForSwiper = swiper.gameObject;
			GameObject drone = swiper.transform.GetChild(0).gameObject;
			var cargo = Add<CargoDrone4Behavior>(drone);
			cargo.swiperCameraForParent = swiper.gameObject;
			cargo.swiperCam = swiper.GetComponentInChildren<Camera>();
			cargo.chapter = Go("Chapter4", hud.canvas, false);
			cargo.observeCamera_finish = Go("observeCamera_finish").AddComponent<Camera>();
			cargo.observeCamera_finish.enabled = false;
			hud.fadeOut.droneSound = swiper.transform.GetChild(1).gameObject;

			var paths = new List<CameraPathAnimator>();
			paths.Add(Path("intro", start, stations["station1_360View"], null, Vector3.zero));

			// The machines' camera systems and the paths from their station to each.
			var systems = new Dictionary<string, SmoothOrbitCam>();
			foreach (var m in Level4Systems)
			{
				SmoothOrbitCam system = CameraSystem(m.name, m.at, Vector3.zero);
				systems[m.name] = system;
				Set(project, "CameraSystem_" + m.name, system.gameObject);
				Set(project, "cam_" + m.name, system.GetComponentInChildren<Camera>());
				if (m.station < 0) continue;
				Transform end = Point(m.name + "_OtherView1", m.at - new Vector3(0, 0, 10), Vector3.zero);
				var path = Path(m.name, stations[Level4Stations[m.station].name], end, system, Level4Ahead(m.station, m.side, -4f));
				system.colliderForCameraPath = path.gameObject;
				paths.Add(path);
			}

			// The doors: two-point paths between the stations (the swiper's presets turn the view),
			// and the way out, whose end calls the drone's camera cut and scene change.
			paths.Add(Path("station2_360", stations["station1_360View"], stations["station2_360View"], null, Vector3.zero));
			paths.Add(Path("station3_360", stations["station2_360View"], stations["station3_360View"], null, Vector3.zero));
			Transform finish = Point("finish360View", Level4Stations[2].at + new Vector3(0, 0, -30), Vector3.zero);
			CameraPathAnimator exit = Path("finish_360", stations["station3_360View"], finish, null, Vector3.zero);
			exit.AddEvent(0.9f, drone, "OnChangeCameraFinish");
			exit.AddEvent(1f, drone, "OnChangeScene");
			paths.Add(exit);
			foreach (var d in Level4Doors)
			{
				GameObject door = Go(d.name);
				door.transform.position = Level4Ahead(d.station, d.side, 4f);
				door.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
				door.tag = "touchable";
			}
			for (int i = 0; i < paths.Count; i++)
			{
				paths[i].pathSpeed = 50f;
				Set(movement, "cameraPath" + (i + 1), paths[i]);
			}

			Level4Machines(level, systems);
		}

		static partial void Level4Machines(LevelScene level, Dictionary<string, SmoothOrbitCam> systems);
	}
}
