// The host's Level1 machines of the second half: the star box, cuckoo clock, pocket watch, phono,
// slot machine and ancient phone, each built on its spot from a parts table, with its closer points,
// the views its stages fly to, its observe cameras and its inspector fields.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>Parts of the kinds Machine (host/Level1.cs) builds, and these: "stops N" (a dial of
		/// N stops that turns about the world's x axis, so that a drag of 50 pixels up or down from
		/// its closer point turns it one stop up or down), "crank" (a drop target that then turns
		/// about the x axis, half a turn to its end), "press" (a button that toggles), "touch" (a
		/// button touched once), "group" (an item to take whose children go into the bag).</summary>
		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] StarBoxParts =
		{
			("starBox", null, default, "", new[] { "upperGroup_Open" }),
			("group1", "", Vector3.zero, "", null),
			("treasure", "group1", new Vector3(-4, 1.5f, -0.6f), "target", null), ("top_disc", "group1", new Vector3(-4, 1.5f, 0), "stops 15", null),
			("roller1_upper", "group1", new Vector3(-0.6f, 1.5f, 0), "stops 10", null), ("roller1_bottom", "group1", new Vector3(0.6f, 1.5f, 0), "stops 10", null),
			("roller2_upper", "group1", new Vector3(3.4f, 1.5f, 0), "stops 10", null), ("roller2_bottom", "group1", new Vector3(4.6f, 1.5f, 0), "stops 10", null),
			("roller3_upper", "group1", new Vector3(-4.6f, -1.5f, 0), "stops 10", null), ("roller3_bottom", "group1", new Vector3(-3.4f, -1.5f, 0), "stops 10", null),
			("roller4_upper", "group1", new Vector3(-0.6f, -1.5f, 0), "stops 10", null), ("roller4_bottom", "group1", new Vector3(0.6f, -1.5f, 0), "stops 10", null),
			("gear_Center", "group1", new Vector3(4, -1.5f, 0), "grab", new[] { "gearComesOut" }),
			("Balls", "group1", new Vector3(0, 3, 0), "", null),
			("ball1", "group1/Balls", Vector3.zero, "", new[] { "ball1_flip", "ball1_flipBack" }), ("ball2", "group1/Balls", Vector3.zero, "", new[] { "ball2_flip", "ball2_flipBack" }),
			("ball3", "group1/Balls", Vector3.zero, "", new[] { "ball3_flip", "ball3_flipBack" }), ("ball4", "group1/Balls", Vector3.zero, "", new[] { "ball4_flip", "ball4_flipBack" }),
			("ball5", "group1/Balls", Vector3.zero, "", new[] { "ball5_flip", "ball5_flipBack" }),
			("nDoorA", "group1", Vector3.zero, "", new[] { "nDoorA_Open", "nDoorA_Close" }), ("nDoorB", "group1", Vector3.zero, "", new[] { "nDoorB_Open", "nDoorB_Close" }),
			("nDoorC", "group1", Vector3.zero, "", new[] { "nDoorC_Open", "nDoorC_Close" }), ("nDoorD", "group1", Vector3.zero, "", new[] { "nDoorD_Open", "nDoorD_Close" }),
		};

		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] CuckooClockParts =
		{
			("cuckooClock", null, default, "", new[] { "Take 001" }),
			("BloomOrange", "", Vector3.zero, "", null),
			("clock_face", "", new Vector3(0, 1.5f, 0), "target", null), ("hour", "clock_face", Vector3.zero, "mesh", null), ("minutes", "clock_face", Vector3.zero, "mesh", null),
			("leftDoor", "", new Vector3(-1, -1.5f, 0.5f), "", new[] { "cuckoo_Left_Open", "cuckoo_Left_Close" }),
			("rightDoor", "", new Vector3(1, -1.5f, 0.5f), "", new[] { "cuckoo_Right_Open", "cuckoo_Right_Close" }),
		};

		/// <summary>
		/// gear_Center is a child of topCover and is looked up as "topCover/gear_Center"; the four
		/// pipes are 15-stop dials, each 1.4 apart across the machine.
		/// </summary>
		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] PocketWatchParts =
		{
			("pocketWatch", null, default, "", new[] { "upperCover_Open", "upperCover_Close" }),
			("treasure", "", new Vector3(4, 1.5f, 0), "grab", null),
			("topCover", "", new Vector3(-4, 1.5f, 0), "", null), ("gear_Center", "topCover", Vector3.zero, "target", null),
			("separateCollider", "", new Vector3(0, -3.5f, 0.5f), "box", null),
			("pPipe1", "", new Vector3(-2.1f, -1.5f, 0), "stops 15", null), ("pPipe2", "", new Vector3(-0.7f, -1.5f, 0), "stops 15", null),
			("pPipe3", "", new Vector3(0.7f, -1.5f, 0), "stops 15", null), ("pPipe4", "", new Vector3(2.1f, -1.5f, 0), "stops 15", null),
		};

		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] PhonoParts =
		{
			("phono", null, default, "", new[] { "frontDoor_Open", "frontDoor_Close", "sideDoor_Open", "sideDoor_Close", "btn_Pressed", "spinning_single", "backPart_Open" }),
			("gate", "", new Vector3(0, 3, 0), "", new[] { "gate_Open" }),
			("magicTable_Starter", "", new Vector3(-4.6f, 1.5f, 0), "grab", null), ("separateCollider_SideDoor", "", new Vector3(-4.6f, 1.5f, -0.5f), "box", null),
			("button", "", new Vector3(-3.4f, 1.5f, 0), "touch", null),
			("roller_1", "", new Vector3(-1.8f, -1.2f, 0), "stops 10", null), ("roller_2", "", new Vector3(-0.6f, -1.2f, 0), "stops 10", null),
			("roller_3", "", new Vector3(0.6f, -1.2f, 0), "stops 10", null), ("roller_4", "", new Vector3(1.8f, -1.2f, 0), "stops 10", null),
			("front_door", "", Vector3.zero, "", null),
			("battery_collider", "front_door", new Vector3(-1, -2.6f, 0), "group", null), ("battery", "front_door/battery_collider", Vector3.zero, "", null),
			("cell", "front_door/battery_collider/battery", Vector3.zero, "mesh", null),
			("switch", "front_door", new Vector3(0.2f, -2.6f, 0), "", null), ("switch", "front_door/switch", Vector3.zero, "smooth", null),
			("speaker", "", new Vector3(4, 1.5f, 0), "target", null),
			("handler", "", new Vector3(4, -1.5f, 0), "target", null),
		};

		/// <summary>
		/// The slot machine's root row has no clips. The two "battery" rows are keyed "battery" and
		/// "battery/battery", and the cell under them is keyed "battery/battery/cell".
		/// </summary>
		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] SlotMachineParts =
		{
			("slotMachine", null, default, "", null),
			("numbers", "", new Vector3(0, 3.5f, 0.5f), "", null),
			("0", "numbers", Vector3.zero, "mesh", null), ("1", "numbers", Vector3.zero, "mesh", null), ("2", "numbers", Vector3.zero, "mesh", null),
			("3", "numbers", Vector3.zero, "mesh", null), ("4", "numbers", Vector3.zero, "mesh", null), ("5", "numbers", Vector3.zero, "mesh", null),
			("6", "numbers", Vector3.zero, "mesh", null), ("7", "numbers", Vector3.zero, "mesh", null), ("8", "numbers", Vector3.zero, "mesh", null),
			("9", "numbers", Vector3.zero, "mesh", null), ("bk", "numbers", Vector3.zero, "mesh", null),
			("battery", "", new Vector3(-4, 1.5f, 0), "target", null), ("battery", "battery", Vector3.zero, "", null), ("cell", "battery/battery", Vector3.zero, "mesh", null),
			("batteryCase_Left", "", new Vector3(-4.5f, 1.5f, 0.5f), "", new[] { "batteryCaseLeft_Open", "batteryCaseLeft_Close" }),
			("batteryCase_Right", "", new Vector3(-3.5f, 1.5f, 0.5f), "", new[] { "batteryCaseRight_Open", "batteryCaseRight_Close" }),
			("coin1", "", new Vector3(-1, 3.5f, 0.5f), "", new[] { "coin1_SlideDown", "coin1_SlideUp" }),
			("coin2", "", new Vector3(-2, 3.5f, 0.5f), "", new[] { "coin2_SlideDown", "coin2_SlideUp" }),
			("coin3", "", new Vector3(-3, 3.5f, 0.5f), "", new[] { "coin3_SlideDown", "coin3_SlideUp" }),
			("rollerBig", "", new Vector3(1.2f, 1, 0), "stops 10", new[] { "rollerBig_Spin" }), ("rollerA_Top", "", new Vector3(2.2f, 1, 0), "stops 10", new[] { "rollerA_Top" }),
			("rollerA_Top1", "", new Vector3(3.2f, 1, 0), "stops 10", new[] { "rollerA_Top1" }), ("rollerA_Top2", "", new Vector3(4.2f, 1, 0), "stops 10", new[] { "rollerA_Top2" }),
			("btn8", "", new Vector3(1.2f, 2.2f, 0), "press", new[] { "btn8_Down", "btn8_Up" }), ("btn4", "", new Vector3(2.2f, 2.2f, 0), "press", new[] { "btn4_Down", "btn4_Up" }),
			("btn2", "", new Vector3(3.2f, 2.2f, 0), "press", new[] { "btn2_Down", "btn2_Up" }), ("btn1", "", new Vector3(4.2f, 2.2f, 0), "press", new[] { "btn1_Down", "btn1_Up" }),
			("handle", "", new Vector3(3, -0.2f, 0), "smooth", null),
			("drawer", "", new Vector3(0, -2.5f, 0), "", new[] { "drawer_Open", "drawer_Close" }), ("handler2", "drawer", Vector3.zero, "grab", null),
			("separateCollider", "", new Vector3(0, -3.5f, 0.5f), "box", null),
		};

		/// <summary>
		/// The phone's only dial is handler2, a crank at the root's centre; its closer point in
		/// Level1OtherMachineViews is also at the centre.
		/// </summary>
		static readonly (string name, string parent, Vector3 at, string kind, string[] clips)[] AcientPhoneParts =
		{
			("acientPhone", null, default, "", new[] { "ringing" }),
			("finalDoor", "", new Vector3(0, 3, 0.5f), "", new[] { "finalDoor_Open" }),
			("handler2", "", Vector3.zero, "crank", null),
		};

		/// <summary>Each machine's views: machine, name (a "CloserPointN" fills the field closerPointN),
		/// place (local, the part it looks at), whether it is a closer point to double tap.</summary>
		static readonly (string machine, string name, Vector3 at, bool closer)[] Level1OtherMachineViews =
		{
			("starBox", "CloserPoint1", new Vector3(-4, 1.5f, 0), true), ("starBox", "CloserPoint2", new Vector3(0, 1.5f, 0), true),
			("starBox", "CloserPoint3", new Vector3(4, 1.5f, 0), true), ("starBox", "CloserPoint4", new Vector3(-4, -1.5f, 0), true),
			("starBox", "CloserPoint5", new Vector3(0, -1.5f, 0), true), ("starBox", "CloserPoint6", new Vector3(4, -1.5f, 0), true),
			("starBox", "treasureFound_OtherView", new Vector3(-4, 1.5f, 0), false), ("starBox", "topDiscSolved_OtherView", new Vector3(-4, 1.5f, 0), false),
			("starBox", "doorASolved_OtherView", new Vector3(4, 1.5f, 0), false), ("starBox", "doorBSolved_OtherView", new Vector3(-4, -1.5f, 0), false),
			("starBox", "doorCSolved_OtherView", new Vector3(0, -1.5f, 0), false), ("starBox", "doorDSolved_OtherView", new Vector3(4, -1.5f, 0), false),
			("cuckooClock", "CloserPoint1", new Vector3(0, 1.5f, 0), true), ("cuckooClock", "CloserPoint3", new Vector3(0, -1.5f, 0), true),
			("cuckooClock", "clockFaceFound_OtherView", Vector3.zero, false),
			("pocketWatch", "CloserPoint1", new Vector3(-4, 1.5f, 0), true), ("pocketWatch", "CloserPoint2", new Vector3(0, -1.5f, 0), true),
			("pocketWatch", "CloserPoint3", new Vector3(4, 1.5f, 0), true), ("pocketWatch", "gearTopOpen_OtherView", new Vector3(-4, 1.5f, 0), false),
			("phono", "CloserPoint1", new Vector3(0, -1.2f, 0), true), ("phono", "CloserPoint2", new Vector3(-4, 1.5f, 0), true),
			("phono", "CloserPoint3", new Vector3(4, 1.5f, 0), true), ("phono", "CloserPoint4", new Vector3(4, -1.5f, 0), true),
			("phono", "rollersSolved_OtherView", new Vector3(0, -1.2f, 0), false),
			("slotMachine", "CloserPoint1", new Vector3(-4, 1.5f, 0), true), ("slotMachine", "CloserPoint2", new Vector3(0, -2.5f, 0), true),
			("slotMachine", "CloserPoint3", new Vector3(3, 1, 0), true),
			("acientPhone", "CloserPoint1", Vector3.zero, true), ("acientPhone", "handler2_Solved_OtherView", new Vector3(0, 1.5f, 0), false),
		};

		/// <summary>The cameras that show another machine for a while: field, machine, place looked
		/// at (from 10 in front).</summary>
		static readonly (string field, string machine, string looksAt)[] Level1OtherMachineObserveCameras =
		{
			("observeCamera_starBox", "pocketWatch", "starBox"), ("observeCamera_magicTable", "phono", "magicTable"),
			("ObserveCamera_gate", "phono", "phono"), ("observeCamera_phono", "acientPhone", "acientPhone"),
		};

		/// <summary>
		/// Builds all six machines, then wires their behaviours to orbit systems, view holders,
		/// views, observe cameras and each other. Behaviour fields are filled by name through Set,
		/// so a renamed field or view stops being filled.
		/// </summary>
		static partial void Level1OtherMachines(Level1Rig rig)
		{
			// Maps each machine's name to its root object, for the behaviours and holders built
			// below.
			var made = new Dictionary<string, GameObject>();
			// The first row of each table must be the machine's root, with a null parent. Its name
			// is the key into rig.spots and rig.systems.
			foreach (var parts in new[] { StarBoxParts, CuckooClockParts, PocketWatchParts, PhonoParts, SlotMachineParts, AcientPhoneParts })
			{
				string x = parts[0].name;
				// Builds the machine under its spot and returns its objects keyed by path, with
				// the root under "".
				Dictionary<string, GameObject> machine = Machine(parts, rig.spots[x].transform, x);
				// The key is the name alone for a part directly under the root, or parent + "/" +
				// name otherwise. The root row (null parent) is skipped, so FitPart never touches
				// the root.
				foreach (var p in parts) if (p.parent != null) FitPart(machine[p.parent == "" ? p.name : p.parent + "/" + p.name], p.kind, x);
				made[x] = machine[""];
			}
			MonoBehaviour[] behaviours =
			{
				Add<StarBoxBehavior>(made["starBox"]), Add<CuckooClockBehavior>(made["cuckooClock"]), Add<PocketWatchBehavior>(made["pocketWatch"]),
				Add<PhonoBehavior>(made["phono"]), Add<SlotMachineBehavior>(made["slotMachine"]), Add<AcientPhoneBehavior>(made["acientPhone"]),
			};
			foreach (MonoBehaviour b in behaviours) Set(b, "smoothOrbitCam", rig.systems[b.name]);

			// the star box's closer points and views hang under CloserPoints_starBox, which the
			// pocket watch's end puts away; the phono's under CloserPoints, as each of the phono's
			// own children is a part with a renderer
			var holders = new Dictionary<string, Transform>();
			// Each tuple gives the machine, the holder's name (also the behaviour field it fills)
			// and the behaviour's index in behaviours.
			foreach (var h in new[] { ("starBox", "CloserPoints_starBox", 0), ("phono", "CloserPoints", 3) })
			{
				// The holder is made a sibling of the machine's root rather than its child.
				holders[h.Item1] = Go(h.Item2, made[h.Item1].transform.parent).transform;
				// Placed on the root so that the views' local places under the holder match places
				// under the root.
				holders[h.Item1].position = made[h.Item1].transform.position;
				Set(behaviours[h.Item3], h.Item2, holders[h.Item1].gameObject);
			}
			foreach (var v in Level1OtherMachineViews)
			{
				// Views of the other four machines go directly under their root.
				Transform under = holders.ContainsKey(v.machine) ? holders[v.machine] : made[v.machine].transform;
				Set(System.Array.Find(behaviours, b => b.name == v.machine), v.name.Replace("CloserPoint", "closerPoint"), Closer(rig.systems[v.machine], v.name, under, v.at, v.closer));
			}
			foreach (var c in Level1OtherMachineObserveCameras)
			{
				// The object's name is also the name of the field it fills.
				GameObject camera = Go(c.field);
				// The camera keeps its default rotation, looking along +z, so placing it 10 units
				// back in z faces the spot. For example, a spot at (0, 0, 50) puts the camera at
				// (0, 0, 40).
				camera.transform.position = rig.spots[c.looksAt].transform.position - 10 * Vector3.forward;
				// Created off, so it neither renders nor adds a second active listener at start.
				camera.AddComponent<Camera>().enabled = false;
				camera.AddComponent<AudioListener>().enabled = false;
				// The field is set on the behaviour named in the row's second entry, not on the
				// machine being looked at. For example, observeCamera_starBox goes to the pocket
				// watch.
				Set(System.Array.Find(behaviours, b => b.name == c.machine), c.field, camera.GetComponent<Camera>());
			}

			var clock = (CuckooClockBehavior)behaviours[1];
			clock.smoothOrbit_smallRoom = rig.systems["smallRoom"];
			// FindObjectOfType returns null when no GiraffeBehavior exists, and then .transform
			// throws, so the giraffe must already be in the scene.
			clock.giraffe = Object.FindObjectOfType<GiraffeBehavior>().transform;
			var watch = (PocketWatchBehavior)behaviours[2];
			watch.phono = made["phono"].transform;
			// Must stay after the views loop, which is what fills watch.closerPoint1.
			rig.systems["pocketWatch"].targetCloserPoint1 = watch.closerPoint1;
			// the gate's colliders that the swiper takes in and out of the slot machine's room are
			// the phono's children
			foreach (string gate in new[] { "gate_In", "gate_Out" })
				rig.spots["phono"].transform.Find(gate).SetParent(made["phono"].transform, true);
		}

		/// <summary>Adds to a part what its kind (beyond those Machine makes) needs.</summary>
		static void FitPart(GameObject go, string kind, string system)
		{
			// "stops 15" splits into {"stops", "15"}; an empty kind gives {""}.
			string[] k = kind.Split(' ');
			// Every other kind ("", "target", "grab", "mesh", "box", "smooth") returns here
			// unchanged, so "grab" parts get nothing from this method; only "group" reaches the
			// grab branch below.
			if (k[0] != "stops" && k[0] != "crank" && k[0] != "press" && k[0] != "touch" && k[0] != "group") return;
			// A "group" part gets no renderer here, only its collider, body and grab.
			if (k[0] != "group") go.AddComponent<MeshRenderer>();
			go.layer = LayerMask.NameToLayer("Interactive");
			if (k[0] == "stops" || k[0] == "crank")
			{
				// turned a quarter about y, its own z axis is the world's x: a drag up or down turns it
				go.transform.localRotation = Quaternion.Euler(0, 90, 0);
				// A crank uses 8 only to size its collider through DialRadius.
				int stops = k[0] == "stops" ? int.Parse(k[1]) : 8;
				// 360 / stops is integer division: 15 stops give 24 degrees, 10 give 36, and a
				// crank's 8 give 45.
				go.AddComponent<SphereCollider>().radius = DialRadius(360 / stops);
				// Position and rotation about x and y are frozen, which leaves turning about z as
				// the only motion the constraints allow.
				go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				var drag = Add<DragRigidbody>(go);
				// The names are built from the machine's name, for example "CameraSystem-starBox"
				// and "Camera-starBox".
				drag.whichCameraSystem = "CameraSystem-" + system;
				drag.whichCamera = "Camera-" + system;
				if (k[0] == "stops")
				{
					var dial = Add<RotateLikeLocker>(go);
					dial.rotateXYZ = "z";
					// The locker gets the stop count itself, not the degrees per stop.
					dial.angles = stops;
				}
				else
				{
					var crank = Add<RotateLikeSmooth>(go);
					crank.rotateXYZ = "z";
					// Stops the crank at 180 degrees, which is half a turn.
					crank.setRotZMax = 180;
					// Kinematic, unlike a stops dial, whose body stays dynamic.
					go.GetComponent<Rigidbody>().isKinematic = true;
					// The "hitable" tag together with CheckWasHit makes the crank the drop target
					// the table's summary describes.
					go.tag = "hitable";
					Add<CheckWasHit>(go);
				}
				// Returning here keeps dials and cranks off the box-collider path below.
				return;
			}
			// Buttons and groups share one 0.5 × 0.5 × 0.4 box.
			go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.4f);
			go.AddComponent<Rigidbody>().isKinematic = true;
			// Only "press", "touch" and "group" reach this point, so the final else handles
			// "group" alone.
			if (k[0] == "press") Add<PressRigidbody>(go).whichCameraSystem = "CameraSystem-" + system;
			else if (k[0] == "touch") Add<Touch_Rigidbody>(go).whichCameraSystem = "CameraSystem-" + system;
			else
			{
				var grab = Add<GrabIt_Rigidbody>(go);
				grab.whichCameraSystem = "CameraSystem-" + system;
				// Both flags are set so the grabbed part's children go into the bag with it.
				grab.isItGrouped = grab.isItUnderGrouped = true;
			}
		}

		/// <summary>The radius of a dial seen from its closer point (4 in front of its centre, the
		/// screen 720 pixels high for a 60-degree view) that a 50-pixel drag turns by one stop.</summary>
		static float DialRadius(float stopDegrees)
		{
			// tan 30° ≈ 0.577 is the tangent of half the 60-degree view.
			float tanHalfView = Mathf.Tan(30 * Mathf.Deg2Rad);
			// A 50-pixel drag is 50 · 2 · 4 · tan30° / 720 ≈ 0.32 units at depth 4. At the
			// sphere's front, r nearer the camera, that shrinks to 0.32 · (4 − r) / 4. Solving
			// tan(stop) = 0.32 · (4 − r) / (4r) for r gives this formula. For 36 degrees: 115.5 /
			// (360 · 0.7265 + 28.9) ≈ 0.40; for 24 degrees, about 0.61.
			return 50 * tanHalfView * 4 / (360 * Mathf.Tan(stopDegrees * Mathf.Deg2Rad) + 50 * tanHalfView);
		}
	}
}
