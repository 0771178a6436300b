// The Level3 scene: LevelProject3 and MovementScript3 on the level manager, the swiper rig with
// NewSwiperRotation3 and CargoDrone3Behavior, four 360° stations joined by the door paths, one
// camera path and orbit camera system per machine, and the machines (Level3Machines.cs).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>A station: its view point's name, place and angle on arrival.</summary>
		sealed class Station3 { public string point; public Vector3 at, eulers; }

		static readonly Station3[] stations3 =
		{
			new Station3 { point = "360View1", at = new Vector3(0, 1.5f, 0), eulers = new Vector3(7.7561f, 252.0802f, 0) },
			new Station3 { point = "360View2", at = new Vector3(0, 1.5f, 40), eulers = new Vector3(11.54209f, 255.6124f, 0) },
			new Station3 { point = "360View3", at = new Vector3(-40, 1.5f, 40), eulers = new Vector3(3.352821f, 250.465f, 0) },
			new Station3 { point = "360View4", at = new Vector3(40, 1.5f, 40), eulers = new Vector3(3.352821f, 250.465f, 0) },
		};

		/// <summary>Machine systems by station; the collider's slot in the station's view.</summary>
		static readonly (string system, int station, Vector3 slot)[] machines3 =
		{
			("kichenTable", 0, new Vector3(-4, 0, 12)), ("pictureFrame", 0, new Vector3(4, 0, 12)),
			// The pillar stands where the view looks on coming back from station 4 (the game turns
			// the view there to 33.8°), so there is something to start a swipe on.
			("microscope", 1, new Vector3(-4, 0, 12)), ("pillar", 1, new Vector3(8, 0, -9)),
			("piscesBox", 2, new Vector3(-4, 0, 12)), ("shelf", 2, new Vector3(4, 0, 12)),
			("roundTable", 3, new Vector3(-4, 0, 12)), ("lastMechanism", 3, new Vector3(4, 0, 12)),
		};

		/// <summary>The doors between stations: collider name, its station and slot.</summary>
		static readonly (string door, int station, Vector3 slot)[] doors3 =
		{
			("Door1_In", 0, new Vector3(0, 3, 14)),
			("Door1_Out", 1, new Vector3(0, 3, 14)), ("Door2_In", 1, new Vector3(-7, 3, 14)), ("Door3_In", 1, new Vector3(7, 3, 14)),
			("Door2_Out", 2, new Vector3(0, 3, 14)),
			("Door3_Out", 3, new Vector3(0, 3, 14)), ("DoorFinal_Out", 3, new Vector3(0, 6, 14)),
		};

		static Vector3 InView(Station3 s, Vector3 slot)
		{
			return s.at + Quaternion.Euler(0, s.eulers.y, 0) * slot;
		}

		/// <summary>The Level3 machines' camera systems, by suffix, for the machines to use.</summary>
		static readonly Dictionary<string, SmoothOrbitCam> systems3 = new Dictionary<string, SmoothOrbitCam>();

		static partial void Level3(LevelScene level)
		{
			systems3.Clear();
			var project = Add<LevelProject3>(level.manager);
			var move = Add<MovementScript3>(level.manager);
			move.activate = true;
			move.dummyCamera = Go("dummyCamera");

			// The swiper rig starts at the intro's start and flies to station 1 once ready.
			Transform start = Point("startPoint", new Vector3(0, 1.5f, -20), stations3[0].eulers);
			NewSwiperRotation3 swiper = SwiperRig<NewSwiperRotation3>(start, level.manager);
			GameObject rig = swiper.gameObject;
			move.cameraParentForSwiper = rig;
			GameObject drone = rig.transform.GetChild(0).gameObject;
			var cargo = Add<CargoDrone3Behavior>(drone);
			cargo.swiperCameraForParent = rig;
			cargo.levelManager = level.manager;
			cargo.swiperCam = rig.GetComponentInChildren<Camera>();
			cargo.chapter = Label("chapter", level.hud.canvas, 640, 500, "Chapter 3", false).gameObject;
			cargo.observeCamera_finish = ObserveCamera("observeCamera_finish", new Vector3(40, 10, 100), new Vector3(20, 180, 0));
			level.hud.fadeOut.droneSound = rig.transform.GetChild(1).gameObject;

			var paths = new List<CameraPathAnimator>();
			Transform[] views = new Transform[stations3.Length];
			for (int i = 0; i < stations3.Length; i++) views[i] = Point(stations3[i].point, stations3[i].at, stations3[i].eulers);
			paths.Add(Path3("cameraPath1", start, views[0], null, Vector3.zero));
			paths.Add(Path3("station2_360", views[0], views[1], null, Vector3.zero));
			paths.Add(Path3("station3_360", views[1], views[2], null, Vector3.zero));
			paths.Add(Path3("station4_360", views[1], views[3], null, Vector3.zero));
			// The exit: the drone's path out of station 4, which switches to the finish camera and
			// then changes the scene on the way (the package's path events).
			CameraPathAnimator finish = Path3("finish_360", Point("360View4-finish", stations3[3].at, stations3[3].eulers),
				Point("finishPoint", new Vector3(40, 1.5f, 90), new Vector3(0, 0, 0)), null, Vector3.zero);
			finish.AddEvent(0.5f, drone, "OnChangeCameraFinish");
			finish.AddEvent(1f, drone, "OnChangeScene");
			paths.Add(finish);
			foreach (var d in doors3)
			{
				GameObject door = Go(d.door);
				door.tag = "touchable";
				door.transform.position = InView(stations3[d.station], d.slot);
				door.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			}

			// Each machine: its orbit system below its station (each station's at its own depth, so
			// no camera looks through one machine at another), and the path there from the station.
			var cams = new Dictionary<string, SmoothOrbitCam>();
			for (int i = 0; i < machines3.Length; i++)
			{
				var m = machines3[i];
				Station3 s = stations3[m.station];
				Vector3 at = s.at + new Vector3(i % 2 == 0 ? -20 : 20, -30 - 40 * m.station, 20);
				SmoothOrbitCam orbit = CameraSystem(m.system, at, Vector3.zero, 4f);
				Transform end = Point("OtherView1-" + m.system, at + new Vector3(0, 0, -4f), Vector3.zero);
				CameraPathAnimator path = Path3("path-" + m.system, Point(s.point + "-" + m.system, s.at, s.eulers), end, orbit, InView(s, m.slot));
				paths.Add(path);
				cams[m.system] = orbit;
			}
			// The small room: the paper seen through the microscope, entered from that machine.
			cams["smallRoom"] = CameraSystem("smallRoom", new Vector3(0, -200, 0), new Vector3(0, 0, 0), 200f);
			foreach (var c in cams) systems3[c.Key] = c.Value;

			for (int i = 0; i < paths.Count; i++)
				Set(move, "cameraPath" + (i + 1), paths[i]);

			project.ExDynamicObjects = level.exDynamicObjects;
			Wire3(project, level, cams);
			Level3Machines(level);
		}

		/// <summary>LevelProject3's inspector: the HUD and the systems with their cameras.</summary>
		static void Wire3(LevelProject3 project, LevelScene level, Dictionary<string, SmoothOrbitCam> cams)
		{
			Hud hud = level.hud;
			WireLevelProject(project, level);
			foreach (var c in cams)
			{
				Set(project, "CameraSystem_" + c.Key, c.Value.gameObject);
				Set(project, "cam_" + c.Key, c.Value.GetComponentInChildren<Camera>(true));
			}
		}

		/// <summary>A camera path with its rig's speed, so a trip takes a second or two.</summary>
		static CameraPathAnimator Path3(string name, Transform start, Transform end, SmoothOrbitCam system, Vector3 trigger)
		{
			CameraPathAnimator path = Path(name, start, end, system, trigger);
			path.pathSpeed = 40f;
			return path;
		}

		/// <summary>A camera that films a scripted moment; off until a script turns it on.</summary>
		static Camera ObserveCamera(string name, Vector3 at, Vector3 eulers)
		{
			GameObject go = Go(name);
			go.transform.position = at;
			go.transform.rotation = Quaternion.Euler(eulers);
			var camera = go.AddComponent<Camera>();
			camera.enabled = false;
			go.AddComponent<AudioListener>().enabled = false;
			return camera;
		}

		static partial void Level3Machines(LevelScene level);
	}
}
