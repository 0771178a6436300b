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
			if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
			go.layer = LayerMask.NameToLayer("Interactive");
			return go;
		}

		/// <summary>A part the finger moves: DragRigidbody on a body whose constraints leave one
		/// axis free (the joint turns or slides it), seen through the system's camera.</summary>
		static DragRigidbody L4Drag(GameObject go, SmoothOrbitCam system, RigidbodyConstraints constraints, float size = 1f)
		{
			L4Hit(go, size);
			go.AddComponent<Rigidbody>().constraints = constraints;
			var drag = Add<DragRigidbody>(go);
			drag.whichCameraSystem = system.name;
			drag.whichCamera = system.GetComponentInChildren<Camera>().name;
			drag.dragContinuously = true;
			return drag;
		}

		/// <summary>An item to take into the toolbar: shown, hit, held by GrabIt_Rigidbody.</summary>
		static GrabIt_Rigidbody L4Grab(GameObject go, SmoothOrbitCam system)
		{
			L4Hit(go);
			go.AddComponent<MeshRenderer>();
			go.AddComponent<Rigidbody>();
			var grab = Add<GrabIt_Rigidbody>(go);
			grab.whichCameraSystem = system.name;
			return grab;
		}

		/// <summary>A place an item is dropped on from the toolbar: tagged "hitable", with CheckWasHit.</summary>
		static GameObject L4Target(GameObject go, bool check = true, float size = 1f)
		{
			L4Hit(go, size);
			go.tag = "hitable";
			if (check) Add<CheckWasHit>(go);
			return go;
		}

		/// <summary>A camera that shows a machine's effect elsewhere, off until the machine turns it on.</summary>
		static Camera L4Observer(string name)
		{
			GameObject go = Go(name);
			go.AddComponent<AudioListener>().enabled = false;
			var camera = go.AddComponent<Camera>();
			camera.enabled = false;
			return camera;
		}

		/// <summary>A closer point of the machine: a view with a collider, at a place relative to the machine.</summary>
		static GameObject L4Closer(SmoothOrbitCam system, string name, Vector3 local, float distance = 4f)
		{
			return View(system, name, system.targetObject.transform.position + local, Vector3.zero, distance, new Vector3(1.5f, 1.5f, 0.2f));
		}

		/// <summary>A machine built at a tenth of its size (its code places parts in small local
		/// units) and scaled up ten times.</summary>
		static T L4Scaled<T>(string name, SmoothOrbitCam system) where T : MonoBehaviour
		{
			T machine = Machine<T>(name, system);
			machine.transform.localScale = Vector3.one * 10f;
			return machine;
		}

		static partial void Level4Machines(LevelScene level, Dictionary<string, SmoothOrbitCam> systems)
		{
			Transform mazRoom = MazRoom(systems["smallRoom"]);
			Book(systems["book"]);
			Sphere(systems["sphere"]);
			WindMill(systems["windMill"]);
			RollingMachine(systems["rollingMachine"]);
			RadioMachine(systems["radioMachine"]);
			Projector(systems["projector"]);
			ChurchOrgan(systems["churchOrgan"], systems["smallRoom"], mazRoom);
		}

		/// <summary>The projector, at a tenth of its size scaled up ten times: the coin drawer
		/// (CloserPoint1), the top cap (CloserPoint2), the film slider and film (CloserPoint3, then
		/// CloserPoint4), the three rollers (CloserPoint5), the plate's track up to its trigger
		/// (CloserPoint6) and the screwdriver (CloserPoint7), these last in the group that rises.</summary>
		static void Projector(SmoothOrbitCam system)
		{
			var projector = L4Scaled<ProjectorBehavior>("projector", system);
			GameObject root = projector.gameObject;
			Vector3 at = system.targetObject.transform.position;
			projector.CloserPoint1 = L4Closer(system, "CloserPoint1", new Vector3(-5, 2, 0));
			projector.CloserPoint2 = L4Closer(system, "CloserPoint2", new Vector3(0, 4, 0));
			projector.CloserPoint3 = L4Closer(system, "CloserPoint3", new Vector3(0, 1, 0));
			projector.CloserPoint4 = L4Closer(system, "CloserPoint4", new Vector3(-2.4f, 1, 0));
			projector.CloserPoint5 = L4Closer(system, "CloserPoint5", new Vector3(-5, -3, 0));
			projector.CloserPoint6 = L4Closer(system, "CloserPoint6", new Vector3(0, 0, -1.5f));
			projector.CloserPoint7 = L4Closer(system, "CloserPoint7", new Vector3(5, -4, 0));
			projector.topCapSolved_OtherView = View(system, "topCapSolved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			projector.rollersSolved_OtherView = View(system, "rollersSolved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			projector.metalSolved_OtherView = View(system, "metalSolved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			projector.screwDriverTaken_OtherView = View(system, "screwDriverTaken_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			L4Child(root, "spotlight").AddComponent<Light>();
			L4Child(root, "pointlight").AddComponent<Light>();
			L4Turn(L4Child(root, "coinHolderCover", new Vector3(-0.56f, 0.2f, 0.05f)), system, "y", 90f, 0.05f);
			GameObject coin = L4Child(root, "coin2", new Vector3(-0.46f, 0.2f, 0.05f));
			L4Grab(coin, system);
			coin.transform.localScale = Vector3.one * 0.06f;
			// The film slider runs along x from -0.0752 (out) to 0.0731 (home); its code moves the
			// film holder with it, from -0.2383 to -0.0115.
			GameObject slider = L4Child(root, "filmHolderSlider", new Vector3(-0.0752f, 0.1f, 0.05f));
			L4Drag(slider, system, RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ, 0.04f);
			var slide = Add<TranslateStartEnd>(slider);
			slide.translateXYZ = "x";
			slide.setAxisMin = 0f;
			slide.setAxisMax = 0.14826392f;
			L4Child(root, "filmHolder", new Vector3(-0.2383f, 0.1f, 0.05f));
			GameObject film = L4Shown(L4Target(L4Child(root, "filmHolder/film"), true, 0.05f));
			L4Shown(L4Child(film, "filmStrip"));
			L4Roller(L4Child(root, "spinnerTop", new Vector3(0, 0.4f, 0.05f)), system, 8, 0.05f);
			// The group holds the track at its own height: its parts are placed against that.
			GameObject group = L4Child(root, "group1", new Vector3(0, -0.6f, 0.5f));
			Clips(group, "group1_GoUp");
			string[] rollers = { "innerRoller", "middleRoller", "outerRoller" };
			for (int i = 0; i < 3; i++) L4Shown(L4Roller(L4Child(group, rollers[i], new Vector3(-0.54f + 0.08f * i, 0.3f, -0.45f)), system, 10, 0.05f).gameObject);
			// The plate moves on the track at z -0.5539, facing the camera.
			GameObject plate = L4Shown(L4Child(group, "plate", new Vector3(0.008306842f, 0.618062f, -0.5539001f)));
			L4Drag(plate, system, RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ, 0.01f);
			// locked until the rollers are solved
			plate.GetComponent<Rigidbody>().isKinematic = true;
			Add<AudioSource>(plate).playOnAwake = false;
			GameObject trigger = L4Child(group, "trigger", new Vector3(0.15725f, 0.573f, -0.5539001f));
			var box = trigger.AddComponent<BoxCollider>();
			box.size = Vector3.one * 0.006f;
			box.isTrigger = true;
			Add<TriggerBehavior2>(trigger);
			Clips(L4Child(group, "gameCover"), "gameCover_Open", "gameCover_Close");
			Clips(L4Child(group, "screwDriverCover"), "screwDriverCover_Open", "screwDriverCover_Close");
			GameObject driver = L4Child(group, "screwDriver", new Vector3(0.5f, 0.2f, -0.45f));
			L4Grab(driver, system);
			driver.transform.localScale = Vector3.one * 0.06f;
		}

		/// <summary>A part with a renderer and the named clips.</summary>
		static GameObject L4Shown(GameObject go, params string[] clips)
		{
			go.AddComponent<MeshRenderer>();
			if (clips.Length > 0) Clips(go, clips);
			return go;
		}

		/// <summary>The radio machine, at a tenth of its size scaled up ten times: the windmill's
		/// radio stick goes in and slides (CloserPoint1) to free the keyA1 slot (CloserPoint2); the
		/// twelve poker blocks (CloserPoint3) open the windmill stick's cover (CloserPoint6); the
		/// projector's screwdriver takes out four screws (CloserPoint4), freeing the eight spinning
		/// dials (CloserPoint7), then the number rollers (CloserPoint5) open the book wall.</summary>
		static void RadioMachine(SmoothOrbitCam system)
		{
			var radio = L4Scaled<RadioMachineBehavior>("radioMachine", system);
			RadioParts(radio.gameObject, system);
			Vector3 at = system.targetObject.transform.position;
			radio.CloserPoint1 = L4Closer(system, "CloserPoint1", new Vector3(0, 2, 0));
			radio.CloserPoint2 = L4Closer(system, "CloserPoint2", new Vector3(4, 2, 0));
			radio.CloserPoint3 = L4Closer(system, "CloserPoint3", new Vector3(0, -2, 0));
			radio.CloserPoint4 = L4Closer(system, "CloserPoint4", new Vector3(-4, -2, 0));
			radio.CloserPoint5 = L4Closer(system, "CloserPoint5", new Vector3(8, 0, 0));
			radio.CloserPoint6 = L4Closer(system, "CloserPoint6", new Vector3(4, -2, 0));
			radio.CloserPoint7 = L4Closer(system, "CloserPoint7", new Vector3(-4, 2, 0));
			radio.keyA1Found_OtherView = View(system, "keyA1Found_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			radio.pokerSolved_OtherView = View(system, "pokerSolved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			radio.spinner9Solved_OtherView = View(system, "spinner9Solved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			radio.observeCamera_book = L4Observer("observeCamera_book");
		}

		/// <summary>The radio machine's parts, which its Awake finds by name.</summary>
		static void RadioParts(GameObject root, SmoothOrbitCam system)
		{
			Clips(L4Child(root, "bookWall"), "wall_Open");
			Clips(L4Child(root, "spinner"), "spinner_Rotate");
			foreach (string cover in new[] { "pokerCover", "gameCover", "windMillStickCover" }) Clips(L4Child(root, cover), cover + "_Open", cover + "_Close");
			L4Child(root, "keyCover");
			L4Child(root, "stickHolder");
			// The radio stick slides along x from -0.0385 (0 %) to 0.0367 (100 %).
			GameObject stick = L4Shown(L4Target(L4Child(root, "radioStick", new Vector3(-0.03851199f, 0.2f, 0.05f)), true, 0.05f));
			L4Drag(stick, system, RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ, 0.05f);
			stick.GetComponent<Rigidbody>().isKinematic = true;
			GameObject key = L4Shown(L4Target(L4Child(root, "keyA1", new Vector3(0.4f, 0.2f, 0.05f))), "keyA1_Insert");
			key.transform.localScale = Vector3.one * 0.1f;
			key.GetComponent<Collider>().enabled = false;
			for (int i = 1; i <= 12; i++)
			{
				GameObject block = L4Shown(L4Hit(L4Child(root, "block" + i, new Vector3(-0.045f + 0.03f * ((i - 1) % 4), -0.17f - 0.03f * ((i - 1) / 4), 0.05f)), 0.025f));
				block.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(block);
				touch.repeatTouch = true;
				touch.whichCameraSystem = system.name;
				Add<RadioPokerBlocks>(block);
				Clips(block, "block" + i + "_1", "block" + i + "_2", "block" + i + "_3", "block" + i + "_4");
			}
			for (int i = 1; i <= 4; i++) L4Hit(L4Child(root, "empty" + i, new Vector3(0.08f, -0.17f - 0.02f * (i - 1), 0.05f)), 0.015f);
			GameObject millStick = L4Child(root, "windMillStick", new Vector3(0.4f, -0.2f, 0.05f));
			L4Grab(millStick, system);
			millStick.transform.localScale = Vector3.one * 0.1f;
			for (int i = 1; i <= 4; i++)
			{
				GameObject screw = L4Shown(L4Target(L4Child(root, "screwDrivers/screwDriver" + i, new Vector3(-0.445f + 0.03f * (i - 1), -0.2f, 0.05f))), "screwDriver" + i + "_Out");
				screw.transform.localScale = Vector3.one * 0.02f;
				L4Shown(L4Child(screw, "screw"));
			}
			// The spinning dials (30 stops), each carrying the block's piece that runs over it, hidden
			// until the block reaches it; the block starts before the first, the end shows after the last.
			string[] dials = { "spinBlockRoller", "spinBlockRoller1", "spinBlockRoller2", "spinBlockRoller3", "spinBlockRoller4", "spinBlockRoller5", "spinBlockRoller6", "spinBlockRoller7" };
			for (int i = 0; i < dials.Length; i++)
			{
				GameObject dial = L4Child(root, dials[i], new Vector3(-0.54f + 0.04f * i, 0.2f, 0.05f));
				L4Roller(dial, system, 30, 0.03f);
				L4Shown(L4Child(dial, "sb" + (i == 0 ? "" : i.ToString())), "spinBlock" + i + "_Go").GetComponent<Renderer>().enabled = false;
			}
			L4Shown(L4Child(root, "spinBlock", new Vector3(-0.58f, 0.2f, 0.05f)), "spinBlock_Go");
			L4Shown(L4Child(root, "spinBlockEnd", new Vector3(-0.22f, 0.2f, 0.05f))).GetComponent<Renderer>().enabled = false;
			// The cover in front of the dials, gone once the screws are out.
			L4Child(root, "gameCover2", new Vector3(-0.4f, 0.2f, 0.03f)).AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.06f, 0.005f);
			for (int i = 1; i <= 4; i++) L4Roller(L4Child(root, "roller" + i, new Vector3(0.74f + 0.04f * (i - 1), 0, 0.05f)), system, 10, 0.03f);
		}

		/// <summary>A button that stays down when tapped (PressRigidbody), with its clips.</summary>
		static void L4Button(GameObject go, SmoothOrbitCam system, float size, params string[] clips)
		{
			L4Hit(go, size);
			go.AddComponent<Rigidbody>();
			Add<PressRigidbody>(go).whichCameraSystem = system.name;
			Clips(go, clips);
		}

		/// <summary>The rolling machine, built at a tenth of its size and scaled up ten times (its
		/// maze is laid out in small local units): the front rollers (CloserPoint1), the right
		/// panel's maze (CloserPoint2, seen from the side) whose corridor runs over the eight flaps'
		/// triggers, the left panel's five pointers (CloserPoint3), the bottom's buttons
		/// (CloserPoint5) and disc (CloserPoint4), and keyA1 (CloserPoint6).</summary>
		static void RollingMachine(SmoothOrbitCam system)
		{
			var machine = L4Scaled<RollingMachineBehavior>("rollingMachine", system);
			GameObject root = machine.gameObject;
			Vector3 at = system.targetObject.transform.position;
			machine.CloserPoint1 = L4Closer(system, "CloserPoint1", new Vector3(-5, 0, 0));
			machine.CloserPoint2 = View(system, "CloserPoint2", at + new Vector3(2, 2.5f, 3.2f), new Vector3(0, -90, 0), 4f, new Vector3(0.2f, 1.5f, 1.5f));
			machine.CloserPoint3 = L4Closer(system, "CloserPoint3", new Vector3(-5, -4, 0));
			machine.CloserPoint4 = L4Closer(system, "CloserPoint4", new Vector3(4, -4, 0));
			machine.CloserPoint5 = L4Closer(system, "CloserPoint5", new Vector3(0, -4, 0));
			machine.CloserPoint6 = L4Closer(system, "CloserPoint6", new Vector3(6, 0, 0));
			machine.CloserPoint7 = L4Closer(system, "CloserPoint7", new Vector3(-5, -7, 0));
			machine.frontPanelSolved_OtherView = View(system, "frontPanelSolved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			machine.rightPanelSolved_OtherView = View(system, "rightPanelSolved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			machine.leftPanelSolved_OtherView = View(system, "leftPanelSolved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			machine.bottomSolved_OtherView = View(system, "bottomSolved_OtherView", at + new Vector3(3, -2, 0), Vector3.zero, 8f, Vector3.zero);
			foreach (string gate in new[] { "xMaxB", "xMinB", "yMaxB", "yMinB" }) Clips(L4Child(root, gate), gate + "_Open", gate + "_Close");
			foreach (string cover in new[] { "mazCover", "clockCover", "buttonCover", "keyCover", "drawer" }) Clips(L4Child(root, cover), cover + "_Open", cover + "_Close");
			Clips(L4Child(root, "gear"), "gear_rotate");
			Clips(L4Child(root, "spinner"), "spinner_rotate");
			for (int i = 1; i <= 4; i++) L4Roller(L4Child(root, "roller" + i, new Vector3(-0.62f + 0.08f * (i - 1), 0, 0.05f)), system, 8, 0.05f);
			GameObject pointer = L4Hit(L4Child(root, "blockPointer", new Vector3(0, 0.26f, 0.05f)), 0.02f);
			pointer.AddComponent<Rigidbody>();
			for (int i = 1; i <= 5; i++) L4Roller(L4Child(root, "pointer" + i, new Vector3(-0.66f + 0.08f * (i - 1), -0.4f, 0.05f)), system, 30, 0.05f);
			L4Drag(L4Child(root, "drawer/disc", new Vector3(0.4f, -0.4f, 0.05f)), system, RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY, 0.05f);
			string[] buttons = { "btnO", "btnK", "btnA", "btnW", "btnH", "btnL", "btnS", "btnT" };
			for (int i = 0; i < buttons.Length; i++)
			{
				string b = buttons[i];
				L4Button(L4Child(root, b, new Vector3(-0.14f + 0.04f * i, -0.4f, 0.05f)), system, 0.03f, b + "_Down", b + "_Up", b + "_DUP");
			}
			GameObject key = L4Child(root, "keyA1", new Vector3(0.6f, 0, 0.05f));
			L4Grab(key, system);
			key.transform.localScale = Vector3.one * 0.1f;
			Clips(key, "keyA1_Out");
			// The maze, on the right side: the block starts at node 3 (y 0.31154, z 0.4399516) of the
			// row that runs to node 7, over the eight flaps' triggers.
			GameObject block = L4Child(root, "mazBlock", new Vector3(0.2f, 0.31154f, 0.4399516f));
			L4Drag(block, system, RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation, 0.03f);
			for (int i = 1; i <= 8; i++)
			{
				GameObject holder = L4Child(root, "block" + i);
				Add<AudioSource>(holder).playOnAwake = false;
				GameObject flip = L4Child(holder, "flip" + i);
				Add<CheckWasOpen>(flip).block = holder;
				Clips(flip, "flip" + i + "_Open", "flip" + i + "_Close");
				GameObject trigger = L4Child(holder, "trigger", new Vector3(0.2f, 0.31154f, 0.418f - 0.028f * (i - 1)));
				var box = trigger.AddComponent<BoxCollider>();
				box.size = Vector3.one * 0.004f;
				box.isTrigger = true;
				Add<TriggerBehavior>(trigger).flip = flip.transform;
			}
		}

		/// <summary>A number roller: a dial of ten stops (RotateLikeLocker), set on its side so that
		/// its z axis runs across the view and a drag up or down turns it; its round collider is
		/// grabbed at the same radius however far it has turned.</summary>
		static RotateLikeLocker L4Roller(GameObject go, SmoothOrbitCam system, int stops = 10, float size = 0.5f)
		{
			go.transform.localEulerAngles = new Vector3(0, 90, 0);
			go.AddComponent<SphereCollider>().radius = size / 2f;
			L4Drag(go, system, RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY, size);
			var locker = Add<RotateLikeLocker>(go);
			locker.rotateXYZ = "z";
			locker.angles = stops;
			return locker;
		}

		/// <summary>The windmill: the pillar cover opens on the radio stick (CloserPoint4); the
		/// radio's windmill stick is put in and turned (CloserPoint1), which frees the four rollers
		/// (CloserPoint2); then the projector's coin goes in and the film comes out (CloserPoint3).</summary>
		static void WindMill(SmoothOrbitCam system)
		{
			var mill = Machine<WindMillBehavior>("windMill", system);
			GameObject root = mill.gameObject;
			mill.CloserPoint1 = L4Closer(system, "CloserPoint1", new Vector3(0, 3, 0));
			mill.CloserPoint2 = L4Closer(system, "CloserPoint2", new Vector3(4, 0, 0));
			mill.CloserPoint3 = L4Closer(system, "CloserPoint3", new Vector3(0, -3, 0));
			mill.CloserPoint4 = L4Closer(system, "CloserPoint4", new Vector3(-4, 0, 0));
			mill.numSolved_OtherView = View(system, "numSolved_OtherView", system.targetObject.transform.position + new Vector3(0, -1.5f, 0), Vector3.zero, 7f, Vector3.zero);
			L4Turn(L4Child(root, "pillarCover", new Vector3(-4.6f, 0, 1)), system, "y", 90f);
			L4Grab(L4Child(root, "radioStick", new Vector3(-3.4f, 0, 1)), system);
			GameObject stick = L4Target(L4Child(root, "windMillStick", new Vector3(0, 3, 1)));
			stick.AddComponent<MeshRenderer>();
			L4Turn(stick, system, "x", 32f);
			stick.GetComponent<Rigidbody>().isKinematic = true;
			for (int i = 1; i <= 4; i++) L4Roller(L4Child(root, "roller" + i, new Vector3(3.1f + 0.6f * (i - 1), 0, 1)), system);
			GameObject coin = L4Target(L4Child(root, "coin2", new Vector3(0, -3, 1)));
			coin.AddComponent<MeshRenderer>();
			Clips(coin, "coin_Insert");
			L4Grab(L4Child(root, "film", new Vector3(0.8f, -3, 1)), system);
			Clips(L4Child(root, "gameCover1"), "gameCover1_Open", "gameCover1_Close");
			Clips(L4Child(root, "gameCover2"), "gameCover2_Close");
			Clips(L4Child(root, "spinnerCover"), "spinnerCover_Open", "spinnerCover_Close");
			Clips(L4Child(root, "windMillFans"), "windMillFans_Spins");
		}

		/// <summary>A part turned by the finger within a range about one local axis (RotateLikeSmooth).</summary>
		static RotateLikeSmooth L4Turn(GameObject go, SmoothOrbitCam system, string axis, float max, float size = 1f)
		{
			var free = axis == "x" ? RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ
				: axis == "y" ? RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ
				: RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			L4Drag(go, system, RigidbodyConstraints.FreezePosition | free, size);
			var turn = Add<RotateLikeSmooth>(go);
			turn.rotateXYZ = axis;
			turn.setRotZMin = 0f;
			turn.setRotZMax = max;
			return turn;
		}

		/// <summary>The sphere: the ring and the slider (CloserPoint1) open the top cover with keyA2
		/// (CloserPoint2); keyA2 fits one of twelve holes, keyA2-9 (CloserPoint3..14), and turned
		/// there opens the bottom with keyA3.</summary>
		static void Sphere(SmoothOrbitCam system)
		{
			var sphere = Machine<SphereBehavior>("sphere", system);
			GameObject root = sphere.gameObject;
			Vector3 at = system.targetObject.transform.position;
			sphere.CloserPoint1 = L4Closer(system, "CloserPoint1", new Vector3(0, 2, 0));
			sphere.CloserPoint2 = L4Closer(system, "CloserPoint2", new Vector3(-4, 0, 0));
			sphere.CloserPoint15 = L4Closer(system, "CloserPoint15", new Vector3(0, -4, 0));
			sphere.sliderSolved_OtherView = View(system, "sliderSolved_OtherView", at, Vector3.zero, 10f, Vector3.zero);
			sphere.keyA2Solved_OtherView = View(system, "keyA2Solved_OtherView", at + new Vector3(0, -3, 0), Vector3.zero, 6f, Vector3.zero);
			Clips(L4Child(root, "sphereTopCover"), "sphereTopCover_Open", "sphereTopCover_Close");
			Clips(L4Child(root, "bottoms"), "bottoms_Open");
			// The ring turns half round about y; the slider, turned sideways, a lever of 40 degrees.
			L4Turn(L4Child(root, "sphereRing", new Vector3(-0.8f, 2, 1)), system, "y", 180f);
			GameObject slider = L4Child(root, "slider", new Vector3(0.8f, 2.8f, 1));
			slider.transform.localEulerAngles = new Vector3(0, 270.3201f, 0);
			L4Turn(slider, system, "z", 40f);
			L4Grab(L4Child(root, "keyA2", new Vector3(-4, 0, 1)), system);
			GameObject keyA3 = L4Child(root, "keyA3", new Vector3(0, -4, 1));
			L4Grab(keyA3, system);
			keyA3.GetComponent<Collider>().enabled = false;
			keyA3.GetComponent<Rigidbody>().isKinematic = true;
			// The twelve holes, each seen closer from its own point; a wrong one gives the key back
			// when touched.
			for (int i = 3; i <= 14; i++)
			{
				float x = 1.6f * (i - 8.5f);
				Set(sphere, "CloserPoint" + i, L4Closer(system, "CloserPoint" + i, new Vector3(x, -2, 0)));
				GameObject hole = L4Target(L4Child(root, "keyAs/keyA2-" + i, new Vector3(x, -2, 1)), i == 9);
				hole.AddComponent<MeshRenderer>();
				GameObject shown = L4Child(hole, "keyInHole", new Vector3(0, 0, 1));
				shown.AddComponent<MeshRenderer>();
				shown.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
				if (i == 9)
				{
					L4Turn(hole, system, "y", 90f);
					hole.GetComponent<Rigidbody>().isKinematic = true;
					continue;
				}
				hole.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(hole);
				touch.repeatTouch = true;
				touch.whichCameraSystem = system.name;
			}
		}

		/// <summary>The book: its side slides out (CloserPoint1) to pop the cube horse, which is dropped
		/// on pillar24 among the pillars (CloserPoint2); the sphere wall opens.</summary>
		static void Book(SmoothOrbitCam system)
		{
			var book = Machine<BookBehavior>("book", system);
			GameObject root = book.gameObject;
			book.CloserPoint1 = L4Closer(system, "CloserPoint1", new Vector3(-3, 0, 0));
			book.CloserPoint2 = L4Closer(system, "CloserPoint2", new Vector3(3, 0, 0));
			book.CloserPoint3 = L4Closer(system, "CloserPoint3", new Vector3(-3, -2, 0));
			book.cubeHorseTaken_OtherView = View(system, "cubeHorseTaken_OtherView", system.targetObject.transform.position, Vector3.zero, 10f, Vector3.zero);
			book.observeCamera_sphere = L4Observer("observeCamera_sphere");
			Clips(L4Child(root, "sphereWall"), "sphereWall_Open");
			Clips(L4Child(root, "bookCover"), "bookCover_Open", "bookCover_Close");
			GameObject side = L4Child(root, "bookSide", new Vector3(-3, 0, 1));
			L4Drag(side, system, RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ);
			var slide = Add<TranslateStartEnd>(side);
			slide.translateXYZ = "x";
			slide.setAxisMin = 0f;
			slide.setAxisMax = 1f;
			GameObject horse = L4Child(root, "cubeHorse", new Vector3(-3, 0.8f, 1.5f));
			L4Grab(horse, system);
			Clips(horse, "cubeHorse_Pop");
			// The pillars (a wrong one gives the horse back when touched), each with a part that
			// shows the horse on it, behind it.
			foreach (var pillar in new[] { ("pillar1", 2f), ("pillar2", 3f), ("pillar24", 4f) })
			{
				GameObject p = L4Target(L4Child(root, "pillars/" + pillar.Item1, new Vector3(pillar.Item2, 0, 1)), pillar.Item1 == "pillar24");
				p.AddComponent<MeshRenderer>();
				p.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(p);
				touch.repeatTouch = true;
				touch.whichCameraSystem = system.name;
				GameObject shown = L4Child(p, "horseOnPillar", new Vector3(0, 0, 1));
				shown.AddComponent<MeshRenderer>();
				shown.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
			}
		}

		/// <summary>The organ's small room: twelve platforms in a 4 x 3 grid before the camera, each
		/// with its collider, light, fire (unlit until its platform is reached in turn) and ball, and the ball's roll clips for every route.</summary>
		static Transform MazRoom(SmoothOrbitCam system)
		{
			var room = Machine<MazRoomBehavior>("mazRoom", system);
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
				Clips(ball, clips.ToArray());
				GameObject collider = L4Hit(L4Child(root, "Colliders/Collider" + i, place), 2f);
				collider.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(collider);
				touch.repeatTouch = true;
				touch.whichCameraSystem = system.name;
				L4Child(root, "Lights/Light" + i).AddComponent<Light>();
				foreach (string core in new[] { "InnerCore", "OuterCore", "Smoke" })
					L4Child(root, "PortalFires/fire" + i + "/fire/" + core).AddComponent<EllipsoidParticleEmitter>().emit = false;
				L4Child(root, "PortalFires/fire" + i + "/fire/Lightsource").AddComponent<Light>().enabled = false;
			}
			for (int i = 1; i <= 9; i++)
			{
				L4Child(root, "Stairs/stair0" + i).AddComponent<MeshRenderer>();
				L4Child(root, "Bridges/bridge0" + i).AddComponent<MeshRenderer>();
			}
			return root.transform;
		}
	}
}
