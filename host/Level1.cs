// The host's Level1 scene: LevelProject, MovementScript, the NewSwiperRotation rig with its
// CargoDrone1Behavior, the fourteen camera paths, the nine camera systems and their machines.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>What Level1's machines are built on: each camera system by its suffix, the spot
		/// where its machine stands (where the system's pivot starts; the phono's spot already holds
		/// the gate's colliders gate_In and gate_Out), the path mover and the drone.</summary>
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
		/// the path of the same name (or name + "2" once the pocket watch is solved). The ancient
		/// phone and the final door are on the hub's left, which the view faces on the way back
		/// through the gate (NewSwiperRotation's gate-out angles).</summary>
		static readonly (string name, Vector3 at)[] Level1Touchables =
		{
			("starBox", new Vector3(-12, 6, 20)), ("cuckooClock", new Vector3(-6, 6, 20)), ("pocketWatch", new Vector3(0, 6, 20)),
			("magicTable", new Vector3(6, 6, 20)), ("phono", new Vector3(12, 6, 20)), ("acientPhone", new Vector3(-20, 2, -6)),
			("finalDoorCollider", new Vector3(-20, 2, 6)), ("slotMachine", SlotHub + new Vector3(0, 0, 20)),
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
				rig.spots[x] = Go(x + "Spot");
				rig.spots[x].transform.position = system.targetObject.transform.position;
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
			paths[8].AddEvent(0.5f, droneObject, "OnChangeCameraFinish");
			paths[8].AddEvent(0.9f, droneObject, "OnChangeScene");
			foreach (var t in Level1Touchables)
			{
				GameObject touchable = Touchable(t.name, t.at, null);
				if (rig.systems.ContainsKey(t.name)) rig.systems[t.name].colliderForCameraPath = touchable;
			}
			// the phono's gate, in and out of the slot machine's room
			Touchable("gate_In", new Vector3(3, -2, 20), rig.spots["phono"].transform);
			Touchable("gate_Out", SlotHub + new Vector3(6, 0, 20), rig.spots["phono"].transform);

			// the level manager's wiring
			var project = Add<LevelProject>(level.manager);
			WireLevelProject(project, level);
			foreach (string x in Level1Systems)
			{
				typeof(LevelProject).GetField("CameraSystem_" + x).SetValue(project, rig.systems[x].gameObject);
				typeof(LevelProject).GetField("cam_" + x).SetValue(project, rig.systems[x].GetComponentInChildren<Camera>());
			}

			// the items' sprites are named after the items
			project.cuckooClock_Sprite = new Sprite { name = "clock_face" };
			project.gear_Sprite = new Sprite { name = "gear_Center" };
			project.magicTableStarter_Sprite = new Sprite { name = "magicTable_Starter" };

			Level1Machines(rig);
			Level1OtherMachines(rig);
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

		/// <summary>The parts of a machine: name, parent ("" is the machine), place (local), kind, and
		/// the clips of its Animation. Kinds: "dial N" (a lock roller of N stops turning about y),
		/// "smooth" (a handle turning up to 90 degrees about y), "grab" (an item to take), "target" (a
		/// drop target tagged hitable), "knob" (a target that turns), "card" (a card slid on the table
		/// top), "box" (a plain collider); a turning part ending in "kinematic" is locked until its
		/// machine unlocks it,
		/// "mesh" (a renderer), "" (an empty).</summary>
		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] MagicTableParts =
		{
			("", null, default, "", new[] { "door1A_Open", "door1A_Close", "door2A_Open", "door2A_Close", "door3A_Open", "door3A_Close", "knob_Out", "knob_In", "upperCover" }),
			("BloomBlue_A", "", new Vector3(6, 0, 0.5f), "", null), ("BloomBlue_B", "", new Vector3(-6, -3, 0.5f), "", null), ("BloomBlue_C", "", new Vector3(-2, -3, 0.5f), "", null),
			("magicTable_Starter", "", new Vector3(-6, 3, 0), "target", null),
			("Cover19", "magicTable_Starter", Vector3.zero, "", new[] { "Cover19_Open", "Cover19_Close" }), ("Cover19_mesh", "magicTable_Starter/Cover19", Vector3.zero, "mesh", null),
			("roller_Left", "", new Vector3(-2, 3.8f, 0), "dial 8", null), ("roller_Middle", "", new Vector3(-2, 3, 0), "dial 8", null), ("roller_Right", "", new Vector3(-2, 2.2f, 0), "dial 8", null),
			("polySurface17", "", new Vector3(2, 2.2f, 0), "box", null),
			("polySurface18", "", new Vector3(2, 3, 0), "", new[] { "drawer_Open", "drawer_Close" }),
			("KeyBody", "polySurface18", Vector3.zero, "grab", null), ("KeyBody_mesh", "polySurface18/KeyBody", Vector3.zero, "mesh", null),
			("roller_Left1", "", new Vector3(6, 3.8f, 0), "dial 8", null), ("roller_Middle1", "", new Vector3(6, 3, 0), "dial 8", null), ("roller_Right1", "", new Vector3(6, 2.2f, 0), "dial 8", null),
			("KeyBody", "", new Vector3(-6, 0, 0.5f), "target", null),
			("keyBody2", "KeyBody", new Vector3(0, 0, -0.8f), "smooth kinematic", null), ("keyBody2_mesh", "KeyBody/keyBody2", Vector3.zero, "mesh", null),
			("knob", "", new Vector3(-2, 0, 0), "knob kinematic", null), ("sliderA", "", new Vector3(-3, 0, 0), "", null), ("sliderB", "", new Vector3(-1, 0, 0), "", null),
			("roller_Left2", "", new Vector3(2, 0.8f, 0), "dial 8", null), ("roller_Middle2", "", new Vector3(2, 0, 0), "dial 8", null), ("roller_Right2", "", new Vector3(2, -0.8f, 0), "dial 8", null),
			("doorA_L", "", new Vector3(6, 0, 0), "", new[] { "doorA_L_Open", "doorA_L_Close" }),
			("doorB_L", "", new Vector3(-6, -3, 0), "", new[] { "doorB_L_Open", "doorB_L_Close" }),
			("doorC_L", "", new Vector3(-2, -3, 0), "", new[] { "doorC_L_Open", "doorC_L_Close" }),
			("pokers", "", new Vector3(2, -3, 0), "", null),
			("poker1", "pokers", new Vector3(0, 0, 0), "card", null), ("poker3", "pokers", new Vector3(0, 0, 0), "card", null), ("poker4", "pokers", new Vector3(0, 0, 0), "card", null),
			("poker6", "pokers", new Vector3(0, 0, 0), "card", null), ("poker7", "pokers", new Vector3(0, 0, 0), "card", null), ("poker9", "pokers", new Vector3(0, 0, 0), "card", null),
			("polySurface24", "", Vector3.zero, "mesh", null), ("polySurface2", "", Vector3.zero, "mesh", null), ("polySurface25", "", Vector3.zero, "mesh", null), ("polySurface26", "", Vector3.zero, "mesh", null),
		};

		/// <summary>The magic table's views (closer points 1..12 with a collider in front of their
		/// parts, and the views its stages fly to): name, place (local), collider. The cards' views
		/// (placed on the cards, z 1) look down on them, as the cards slide on the table top (x, z).</summary>
		static readonly (string name, Vector3 at, bool closer)[] MagicTableViews =
		{
			("CloserPoint1", new Vector3(-6, 3, 0), true), ("CloserPoint2", new Vector3(-2, 3, 0), true), ("CloserPoint3", new Vector3(2, 3, 0), true),
			("CloserPoint4", new Vector3(6, 3, 0), true), ("CloserPoint5", new Vector3(-6, 0, 0), true), ("CloserPoint6", new Vector3(-2, 0, 0), true),
			("CloserPoint7", new Vector3(2, 0, 0), true), ("CloserPoint8", new Vector3(6, 0, 0), true), ("CloserPoint9", new Vector3(-6, -3, 0), true),
			("CloserPoint10", new Vector3(-2, -3, 0), true), ("CloserPoint11", new Vector3(2, -3, 1), true), ("CloserPoint12", new Vector3(2, 3, 0), true),
			("starterFound_OtherView", new Vector3(-2, 3, 0), false), ("doorA_R_Solved_OtherView", new Vector3(6, 0, 0), false),
			("doorB_R_Solved_OtherView", new Vector3(-6, -3, 0), false), ("doorC_R_Solved_OtherView", new Vector3(-2, -3, 0), false),
			("knobSolved_OtherView", new Vector3(6, 3, 0), false), ("keyBodySolved_OtherView", new Vector3(2, -3, 1), false), ("tableSolved_OtherView", new Vector3(2, 0, 0), false),
		};

		/// <summary>The small room's four models, each with its parts and its own views (children of
		/// the model, so that they are there only while it is).</summary>
		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] SmallRoomParts =
		{
			("crab", null, default, "", new[] { "upperCover_Open" }),
			("crabLeftArm", "", new Vector3(-1.5f, 0, 0), "smooth", new[] { "leftArm" }), ("leftFinger", "crabLeftArm", new Vector3(0, 1.2f, 0), "smooth", null),
			("crabRightArm", "", new Vector3(1.5f, 0, 0), "smooth", new[] { "rightArm" }), ("rightFinger", "crabRightArm", new Vector3(0, 1.2f, 0), "smooth", null),
			("clock_face", "", new Vector3(0, -1.2f, 0), "grab", null), ("hour", "clock_face", Vector3.zero, "mesh", null), ("minutes", "clock_face", Vector3.zero, "mesh", null),
			("horse", null, default, "", new[] { "tail_Out", "legDoor_Open", "legDoor_Close", "horseFront_Open" }),
			("generalHandler", "", new Vector3(-1.5f, 0, 0), "smooth", null), ("tail", "", new Vector3(1.5f, 0, 0), "smooth", null),
			("roller", "", new Vector3(0, 1.2f, 0), "dial 12", null), ("horse_front", "", new Vector3(0, -1.2f, 0.5f), "", null), ("scroll", "horse_front", new Vector3(0, 0, -0.5f), "grab", null),
			("shark", null, default, "", new[] { "nose_Out", "backDoor_Open" }),
			("tail", "", new Vector3(-1.5f, 0, 0), "smooth", null), ("nose", "", new Vector3(1.5f, 0, 0), "smooth", null), ("handler", "", new Vector3(0, -1.2f, 0), "grab", null),
			("giraffe", null, default, "", new[] { "neckDoor_Open", "backDoor_Open" }),
			("generalHandler3", "", new Vector3(-1.5f, 0, 0), "smooth", null), ("head", "", new Vector3(0, 1.2f, 0), "smooth kinematic", new[] { "head_Out" }),
			("generalHandler2", "", new Vector3(1.5f, 0, 0), "smooth", null), ("polySurface4", "", new Vector3(0, 0, 0.5f), "", null),
			("speaker", "", new Vector3(-0.6f, -1.2f, 0), "grab", null), ("knob", "", new Vector3(0.6f, -1.2f, 0), "grab", null),
		};

		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] KeyBodyParts =
		{
			("KeyBody", null, default, "", null), ("leftSide", "", new Vector3(0, 0.5f, 0), "dial 6", null), ("rightSide", "", new Vector3(0, -0.5f, 0), "dial 6", null),
		};

		/// <summary>The small room's views: model, field, object name (a closer point's begins with
		/// "CloserPoint", as the orbit camera flies only to those), place (local), collider.</summary>
		static readonly (string model, string field, string name, Vector3 at, bool closer)[] SmallRoomViews =
		{
			("crab", "CloserPoint1", "CloserPoint1", new Vector3(0, -1.2f, 0), true),
			("horse", "CloserPoint2", "CloserPoint2", new Vector3(0, -1.2f, 0), true),
			("shark", "CloserPoint3", "CloserPoint3", new Vector3(0, -1.2f, 0), true),
			("giraffe", "neckCloserPoint", "CloserPoint_neck", new Vector3(0, 1.2f, 0), true), ("giraffe", "neck_OtherView", "neck_OtherView", new Vector3(1.5f, 0, 0), false),
			("giraffe", "bodyCloserPoint", "CloserPoint_body", new Vector3(1.5f, 0, 0), true), ("giraffe", "body_OtherView", "body_OtherView", new Vector3(0, -1.2f, 0), false),
			("giraffe", "CloserPoint4", "CloserPoint4", new Vector3(0, -1.2f, 0), true),
		};

		/// <summary>The magic table, its close-up KeyBody, and the small room's crab, horse, shark and
		/// giraffe.</summary>
		static void Level1Machines(Level1Rig rig)
		{
			SmoothOrbitCam table = rig.systems["magicTable"], room = rig.systems["smallRoom"];
			LevelScene level = rig.level;
			GameObject magicTable = Machine(MagicTableParts, rig.spots["magicTable"].transform, "magicTable")[""];
			var behaviour = Add<MagicTableBehavior>(magicTable);
			behaviour.smoothOrbitCam = table;
			behaviour.smoothOrbit_smallRoom = room;
			foreach (var v in MagicTableViews)
				Set(behaviour, v.name.Replace("CloserPoint", "closerPoint"), Closer(table, v.name, magicTable.transform, v.at, v.closer, v.at.z > 0 ? new Vector3(90, 0, 0) : Vector3.zero));

			var models = new Dictionary<string, GameObject>();
			int first = 0;
			for (int i = 1; i <= SmallRoomParts.Length; i++)
				if (i == SmallRoomParts.Length || SmallRoomParts[i].parent == null)
				{
					var parts = new (string, string, Vector3, string, string[])[i - first];
					System.Array.Copy(SmallRoomParts, first, parts, 0, parts.Length);
					models[SmallRoomParts[first].name] = Machine(parts, rig.spots["smallRoom"].transform, "smallRoom")[""];
					first = i;
				}
			MonoBehaviour[] animals =
			{
				Add<CrabBehavior>(models["crab"]), Add<HorseBehavior>(models["horse"]), Add<SharkBehavior>(models["shark"]), Add<GiraffeBehavior>(models["giraffe"]),
			};
			foreach (MonoBehaviour animal in animals)
			{
				Set(animal, "smoothOrbitCam", room);
				Set(animal, "near_OtherView", Closer(room, "near_OtherView", animal.transform, new Vector3(0, 0, -2), false));
				Set(animal, "leave_OtherView", Closer(room, "leave_OtherView", animal.transform, new Vector3(0, 0, 6), false));
			}
			foreach (var v in SmallRoomViews)
				Set(System.Array.Find(animals, a => a.gameObject == models[v.model]), v.field, Closer(room, v.name, models[v.model].transform, v.at, v.closer));
			// the key's close-up: its two dials, turned in the item viewer
			GameObject keyBody = Machine(KeyBodyParts, level.exDynamicObjects.transform, "objView")[""];
			keyBody.transform.SetParent(level.exDynamicObjects.transform, true);
			Add<KeyBodyBehavior>(keyBody).smoothOrbitCam = level.objView;
			behaviour.crab = models["crab"].transform;
			behaviour.horse = models["horse"].transform;
			behaviour.shark = models["shark"].transform;
		}

		/// <summary>A machine at the spot from its parts table; the parts by their path ("" is the
		/// machine itself, "a/b" the child b of a).</summary>
		static Dictionary<string, GameObject> Machine((string name, string parent, Vector3 at, string kind, string[] clips)[] parts, Transform spot, string system)
		{
			var made = new Dictionary<string, GameObject>();
			foreach (var p in parts)
			{
				GameObject go;
				if (p.parent == null)
				{
					go = Go(p.name);
					go.transform.position = spot.position;
					Add<AudioSource>(go).playOnAwake = false;
					made[""] = go;
				}
				else
				{
					go = Go(p.name, made[p.parent].transform);
					go.transform.localPosition = p.at;
					made[p.parent == "" ? p.name : p.parent + "/" + p.name] = go;
				}
				if (p.clips != null)
				{
					var anim = Add<Animation>(go);
					foreach (string clip in p.clips) anim.AddClip(new AnimationClip { length = ClipLength }, clip);
				}
				string[] kind = p.kind.Split(' ');
				switch (kind[0])
				{
					case "mesh": go.AddComponent<MeshRenderer>(); break;
					case "box": go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f); break;
					case "target":
						go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.4f);
						go.AddComponent<MeshRenderer>();
						go.tag = "hitable";
						Add<CheckWasHit>(go);
						break;
					case "grab":
						go.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.4f);
						go.AddComponent<MeshRenderer>();
						go.AddComponent<Rigidbody>().isKinematic = true;
						go.layer = LayerMask.NameToLayer("Interactive");
						Add<GrabIt_Rigidbody>(go).whichCameraSystem = "CameraSystem-" + system;
						break;
					case "card":
						go.AddComponent<BoxCollider>().size = new Vector3(0.12f, 0.02f, 0.18f);
						go.AddComponent<Rigidbody>();
						go.layer = LayerMask.NameToLayer("Interactive");
						Set(Add<TouchDrag_Rigidbody>(go), "whichCameraSystem", "CameraSystem-" + system);
						break;
					case "dial":
					case "smooth":
					case "knob":
						go.AddComponent<SphereCollider>().radius = 0.35f;
						go.AddComponent<MeshRenderer>();
						var body = go.AddComponent<Rigidbody>();
						body.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
						body.isKinematic = kind[kind.Length - 1] == "kinematic";
						go.layer = LayerMask.NameToLayer("Interactive");
						var drag = Add<DragRigidbody>(go);
						drag.whichCameraSystem = "CameraSystem-" + system;
						drag.whichCamera = "Camera-" + system;
						if (kind[0] == "dial")
						{
							var dial = Add<RotateLikeLocker>(go);
							dial.rotateXYZ = "y";
							dial.angles = int.Parse(kind[1]);
						}
						else Add<RotateLikeSmooth>(go).rotateXYZ = "y";
						if (kind[0] == "knob")
						{
							go.tag = "hitable";
							Add<CheckWasHit>(go);
						}
						break;
				}
			}
			return made;
		}

		/// <summary>A view of an orbit system in front of a machine's part (local place), child of the
		/// machine: a closer point with a collider to double tap, or a view its stages fly to.</summary>
		static GameObject Closer(SmoothOrbitCam system, string name, Transform machine, Vector3 at, bool closer, Vector3 eulers = default)
		{
			GameObject view = View(system, name, machine.TransformPoint(at + new Vector3(0, 0, -1)), eulers, 3f, closer ? new Vector3(2.6f, 1.6f, 0.2f) : Vector3.zero);
			view.transform.SetParent(machine, true);
			return view;
		}

		/// <summary>The other machines of Level1 (star box, cuckoo clock, pocket watch, phono, slot
		/// machine, ancient phone), on their spots in rig.spots; given by host/Level1OtherMachines.cs.</summary>
		static partial void Level1OtherMachines(Level1Rig rig);
	}
}
