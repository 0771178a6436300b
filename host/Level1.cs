// The host's Level1 scene: LevelProject, MovementScript, the NewSwiperRotation rig with its
// CargoDrone1Behavior, the fourteen camera paths, the nine camera systems and their machines.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>What Level1's machines are built on: each camera system by its suffix, and the
		/// spot (the system's pivot) where its machine stands.</summary>
		internal sealed class Level1Rig
		{
			public LevelScene level;
			public readonly Dictionary<string, SmoothOrbitCam> systems = new Dictionary<string, SmoothOrbitCam>();
			public readonly Dictionary<string, GameObject> spots = new Dictionary<string, GameObject>();
			public MovementScript movement;
			public CargoDrone1Behavior drone;
		}

		/// <summary>The camera systems that LevelProject registers, with the spot of their machine.
		/// The machines stand far behind the swiper's views, in a row.</summary>
		static readonly string[] Level1Systems = { "starBox", "cuckooClock", "pocketWatch", "magicTable", "phono", "slotMachine", "acientPhone", "smallRoom" };

		static readonly Vector3 Hub = new Vector3(0, 2, 0), SlotHub = new Vector3(60, 2, 0);

		/// <summary>The colliders tagged "touchable" that a double tap in the swiper's view sends along
		/// the path of the same name (or name + "2" once the pocket watch is solved).</summary>
		static readonly (string name, Vector3 at)[] Level1Touchables =
		{
			("starBox", new Vector3(-12, 6, 20)), ("cuckooClock", new Vector3(-6, 6, 20)), ("pocketWatch", new Vector3(0, 6, 20)),
			("magicTable", new Vector3(6, 6, 20)), ("phono", new Vector3(12, 6, 20)), ("acientPhone", new Vector3(-9, -2, 20)),
			("finalDoorCollider", new Vector3(9, -2, 20)), ("slotMachine", SlotHub + new Vector3(0, 0, 20)),
		};

		/// <summary>The paths in MovementScript's slots 1..14: name, start pose, end pose, camera system
		/// (null: the path ends at a 360 view). Slots 1 and 3-6 are the ones before the pocket watch
		/// is solved; 2 and 7-14 after.</summary>
		static readonly (string name, string start, Vector3 from, string end, Vector3 to, string system)[] Level1Paths =
		{
			("entrance", "startPoint", new Vector3(0, 2, -20), "hub_360View", Hub, null),
			("entrance2", "startPoint2", new Vector3(0, 2, -20), "hub2_360View", Hub, null),
			("starBox", "starBox_360View", Hub, null, default, "starBox"),
			("cuckooClock", "cuckooClock_360View", Hub, null, default, "cuckooClock"),
			("pocketWatch", "pocketWatch_360View", Hub, null, default, "pocketWatch"),
			("magicTable", "magicTable_360View", Hub, null, default, "magicTable"),
			("pocketWatch2", "pocketWatch2_360View", Hub, null, default, "pocketWatch"),
			("slotMachine_360", "gate_360View", Hub, "slotMachine_360View", SlotHub, null),
			("finish_360", "finish_360View", Hub, "finish_End", new Vector3(0, 2, 40), null),
			("cuckooClock2", "cuckooClock2_360View", Hub, null, default, "cuckooClock"),
			("magicTable2", "magicTable2_360View", Hub, null, default, "magicTable"),
			("phono2", "phono2_360View", Hub, null, default, "phono"),
			("slotMachine2", "slotMachine2_360View", SlotHub, null, default, "slotMachine"),
			("acientPhone2", "acientPhone2_360View", Hub, null, default, "acientPhone"),
		};

		static partial void Level1(LevelScene level)
		{
			var rig = new Level1Rig { level = level };
			Hud hud = level.hud;

			// the camera systems, their machines' spots far behind the views
			for (int i = 0; i < Level1Systems.Length; i++)
			{
				string x = Level1Systems[i];
				SmoothOrbitCam system = CameraSystem(x, new Vector3(-105 + 30 * i, 0, -60), Vector3.zero);
				rig.systems[x] = system;
				rig.spots[x] = system.targetObject;
			}

			// the swiper rig, its drone and the drone's chapter title
			Transform start = Point("swiperStart", new Vector3(0, 2, -20), Vector3.zero);
			NewSwiperRotation swiper = SwiperRig<NewSwiperRotation>(start, level.manager);
			GameObject droneObject = swiper.transform.GetChild(0).gameObject;
			rig.drone = Add<CargoDrone1Behavior>(droneObject);
			rig.drone.levelManager = level.manager;
			rig.drone.swiperCameraForParent = swiper.gameObject;
			rig.drone.swiperCam = swiper.GetComponentInChildren<Camera>();
			Text chapter = Label("Chapter", hud.canvas, 640, 500, "Chapter 3", false);
			chapter.raycastTarget = false;
			rig.drone.chapter = chapter.gameObject;
			GameObject finishCamera = Go("observeCamera_finish");
			finishCamera.transform.position = new Vector3(0, 5, 30);
			rig.drone.observeCamera_finish = finishCamera.AddComponent<Camera>();
			rig.drone.observeCamera_finish.enabled = false;
			hud.fadeOut.droneSound = swiper.transform.GetChild(1).gameObject;

			// the paths and the colliders that start them
			rig.movement = Add<MovementScript>(level.manager);
			rig.movement.activate = true;
			rig.movement.cameraParentForSwiper = swiper.gameObject;
			rig.movement.dummyCamera = Go("dummyCamera");
			var paths = new CameraPathAnimator[Level1Paths.Length];
			for (int i = 0; i < paths.Length; i++)
			{
				var p = Level1Paths[i];
				SmoothOrbitCam system = p.system == null ? null : rig.systems[p.system];
				Transform end = system == null ? Point(p.end, p.to, Vector3.zero)
					: Point(p.name + "_OtherView1", system.targetObject.transform.position - system.distance * Vector3.forward, Vector3.zero);
				paths[i] = Path(p.name, Point(p.start, p.from, Vector3.zero), end, system, Vector3.zero);
				paths[i].pathSpeed = 40f;
				typeof(MovementScript).GetField("cameraPath" + (i + 1)).SetValue(rig.movement, paths[i]);
			}
			paths[8].cameraPath.AddEvent(0.5f, droneObject, "OnChangeCameraFinish");
			paths[8].cameraPath.AddEvent(0.9f, droneObject, "OnChangeScene");
			foreach (var t in Level1Touchables) Touchable(t.name, t.at, null);
			// the phono's gate, in and out of the slot machine's room
			Touchable("gate_In", new Vector3(3, -2, 20), rig.spots["phono"].transform);
			Touchable("gate_Out", SlotHub + new Vector3(6, 0, 20), rig.spots["phono"].transform);

			// the level manager's wiring
			var project = Add<LevelProject>(level.manager);
			project.frame1 = hud.frames[0]; project.frame2 = hud.frames[1]; project.frame3 = hud.frames[2]; project.frame4 = hud.frames[3]; project.frame5 = hud.frames[4];
			project.frame1A = hud.framesA[0]; project.frame2A = hud.framesA[1]; project.frame3A = hud.framesA[2]; project.frame4A = hud.framesA[3]; project.frame5A = hud.framesA[4];
			project.displayObtainObject = hud.displayObtainObject;
			project.displayObjectDescription = hud.displayObjectDescription;
			project.textObjectDescription = hud.textObjectDescription;
			project.backToNormal = hud.backToNormal;
			project.screenFadeInObject = hud.screenFadeInObject;
			project.screenFadeInWhite = hud.screenFadeInWhite;
			project.screenFadeInBlack = hud.screenFadeInBlack;
			project.ExDynamicObjects = level.exDynamicObjects;
			project.CameraSystem_objView = level.objView.gameObject;
			project.cam_objView = level.objView.GetComponentInChildren<Camera>();
			foreach (string x in Level1Systems)
			{
				typeof(LevelProject).GetField("CameraSystem_" + x).SetValue(project, rig.systems[x].gameObject);
				typeof(LevelProject).GetField("cam_" + x).SetValue(project, rig.systems[x].GetComponentInChildren<Camera>());
			}

			Level1Machines(rig);
			Level1Machines2(rig);
		}

		/// <summary>A collider tagged "touchable" for the swiper's double tap.</summary>
		static GameObject Touchable(string name, Vector3 at, Transform parent)
		{
			GameObject go = Go(name, parent);
			go.transform.position = at;
			go.tag = "touchable";
			go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			return go;
		}

		/// <summary>The machines of the magic table, its close-up KeyBody, and the small room.</summary>
		static void Level1Machines(Level1Rig rig)
		{
			foreach (string animal in new[] { "crab", "giraffe", "horse", "shark" })
			{
				GameObject go = Go(animal, rig.spots["smallRoom"].transform);
				switch (animal)
				{
					case "crab": Add<CrabBehavior>(go).smoothOrbitCam = rig.systems["smallRoom"]; break;
					case "giraffe": Add<GiraffeBehavior>(go).smoothOrbitCam = rig.systems["smallRoom"]; break;
					case "horse": Add<HorseBehavior>(go).smoothOrbitCam = rig.systems["smallRoom"]; break;
					case "shark": Add<SharkBehavior>(go).smoothOrbitCam = rig.systems["smallRoom"]; break;
				}
			}
		}

		/// <summary>The other machines of Level1 (star box, cuckoo clock, pocket watch, phono, slot
		/// machine, ancient phone), on their spots in rig.spots; given by host/Level1b.cs.</summary>
		static partial void Level1Machines2(Level1Rig rig);
	}
}
