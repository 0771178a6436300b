// The host's Level2 machines: each one's graph (the children its Awake looks up, their colliders and parts, its clips, closer points and fields), placed at its orbit system's pivot.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
			HourHGlass(systems["hourGlass"]);
			Balance(systems["balance"], level.hud);
			Mirror(systems["mirror"], doors);
			StrangeBox(systems["strangeBox"], doors);
			WoodBox(systems["woodBox"]);
			StonePyramid(systems["smallRoom"]);
			Digit4(systems["smallRoom"]);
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

		/// <summary>A part that turns about its local z when dragged: a body free to turn about that
		/// axis only, held by DragRigidbody. Its collider is a handle `handle` away from the axis,
		/// where a finger takes it.</summary>
		static GameObject Dial(string name, Transform parent, Vector3 local, Vector3 handle, float size, SmoothOrbitCam orbit, bool kinematic = false)
		{
			GameObject go = Go(name, parent);
			go.transform.localPosition = local;
			var box = go.AddComponent<BoxCollider>();
			box.center = handle;
			box.size = Vector3.one * size;
			go.AddComponent<MeshRenderer>();
			go.layer = LayerMask.NameToLayer("Interactive");
			var body = go.AddComponent<Rigidbody>();
			body.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			body.isKinematic = kinematic;
			var drag = Add<DragRigidbody>(go);
			drag.whichCameraSystem = orbit.name;
			drag.whichCamera = orbit.GetComponentInChildren<Camera>().name;
			return go;
		}

		/// <summary>A dial with `stops` values about its local z (value 1 at 0 degrees).</summary>
		static RotateLikeLocker Locker(GameObject dial, int stops)
		{
			var locker = Add<RotateLikeLocker>(dial);
			locker.rotateXYZ = "z";
			locker.angles = stops;
			return locker;
		}

		/// <summary>An item to tap up into the bag (GrabIt_Rigidbody of the system).</summary>
		static GameObject Item(string name, Transform parent, Vector3 local, float size, SmoothOrbitCam orbit)
		{
			GameObject go = Part(name, parent, local, size, true);
			go.AddComponent<Rigidbody>();
			Add<GrabIt_Rigidbody>(go).whichCameraSystem = orbit.name;
			return go;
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

		/// <summary>How the hourglass's body lies once flipped (HourHGlassBehavior's setFlipBody).</summary>
		static readonly Quaternion Flipped = Quaternion.Euler(0, 0, 179);

		/// <summary>The hourglass: the body to flip (CloserPoint1) holding the two discs and the
		/// pointer behind them (CloserPoint6) and the two rollers under their covers (CloserPoint2, 3);
		/// below it the bottom cover and keyD (CloserPoint7).</summary>
		static void HourHGlass(SmoothOrbitCam orbit)
		{
			var glass = Machine<HourHGlassBehavior>("HourHGlass", orbit);
			Vector3 at = orbit.targetObject.transform.position;
			GameObject body = Dial("body", glass.transform, Vector3.zero, new Vector3(3, 2, 0), 1f, orbit);
			var flip = Add<RotateLikeSmooth>(body);
			flip.rotateXYZ = "z";
			flip.setRotZMax = 179;
			Clips(Go("discCenter", body.transform), "discCenter_Open", "discCenter_Close");
			Item("pointer", body.transform.Find("discCenter"), new Vector3(0, 0, -0.6f), 0.6f, orbit);
			Locker(Dial("discMiddle", body.transform, new Vector3(0, 0, -0.3f), new Vector3(1, 0, 0), 0.5f, orbit, true), 8);
			Locker(Dial("discOuter", body.transform, new Vector3(0, 0, -0.3f), new Vector3(0, 1.8f, 0), 0.5f, orbit, true), 8);
			Mesh("ans3", body.transform);
			Mesh("ans4", body.transform);
			GameObject covers = Go("covers", body.transform);
			Clips(Go("cover1", covers.transform), "cover1_Open", "cover1_Close");
			Clips(Go("cover2", covers.transform), "cover2_Open", "cover2_Close");
			Vector3[] rollers = { new Vector3(2.5f, -2.5f, -0.3f), new Vector3(-2.5f, -2.5f, -0.3f) };
			for (int i = 0; i < 2; i++)
				Locker(Dial("roller" + (i + 1), body.transform, rollers[i], new Vector3(0.8f, 0, 0), 0.5f, orbit, true), 6);
			Clips(Part("bottomCover", glass.transform, new Vector3(0, -5, 0), 1.5f, true), "bottomCover_Open");
			body = glass.transform.Find("bottomCover").gameObject;
			body.AddComponent<Rigidbody>().isKinematic = true;
			var cover = Add<DragRigidbody>(body);
			cover.whichCameraSystem = orbit.name;
			cover.whichCamera = orbit.GetComponentInChildren<Camera>().name;
			Item("keyD", glass.transform, new Vector3(1.2f, -5, -0.8f), 0.5f, orbit);

			glass.CloserPoint1 = Closer(orbit, "CloserPoint1", at, 9f, 5f);
			glass.CloserPoint6 = Closer(orbit, "CloserPoint6", at + new Vector3(0, 0, -0.5f), 6f, 4.5f);
			glass.CloserPoint2 = Closer(orbit, "CloserPoint2", at + Flipped * rollers[0], 4f, 2f);
			glass.CloserPoint3 = Closer(orbit, "CloserPoint3", at + Flipped * rollers[1], 4f, 2f);
			glass.CloserPoint7 = Closer(orbit, "CloserPoint7", at + new Vector3(0, -5, 0), 4f, 2.5f);
			foreach (GameObject p in new[] { glass.CloserPoint2, glass.CloserPoint3, glass.CloserPoint6 }) p.GetComponent<Collider>().enabled = false;
			glass.flipBody_OtherView = Closer(orbit, "flipBody_OtherView", at, 10f, 0f);
			glass.circleSolved_OtherView = Closer(orbit, "circleSolved_OtherView", at, 6f, 0f);
			glass.roller1Solved_OtherView = Closer(orbit, "roller1Solved_OtherView", at + Flipped * rollers[1], 4f, 0f);
			glass.roller2Solved_OtherView = Closer(orbit, "roller2Solved_OtherView", at, 6f, 0f);
		}

		/// <summary>The balance's eleven weights on their tray, and where the beam rests at first
		/// (BalanceBehavior needs it within 260..280 and off 270).</summary>
		static readonly string[] BalanceWeights = { "wgt_A_1", "wgt_A_2", "wgt_B_3", "wgt_B_4", "wgt_B_5", "wgt_B_6", "wgt_C_7", "wgt_C_8", "wgt_C_9", "wgt_C_10", "wgt_C_11" };
		const float BalanceBeamAtStart = 265f;

		/// <summary>The balance: the pointer's place (closerPoint1), the beam and discs with the
		/// weights' tray (closerPoint5; the tray runs along its local z, ten times larger), the
		/// twelve buttons (closerPoint3), the dial (closerPoint2), keyB (closerPoint4) and the
		/// pendulum behind the side door; the weight being dragged is shown by a raw image.</summary>
		static void Balance(SmoothOrbitCam orbit, Hud hud)
		{
			var balance = Machine<BalanceBehavior>("Balance", orbit);
			Vector3 at = orbit.targetObject.transform.position;
			Transform root = balance.transform;
			GameObject pointer = Part("pointer", root, new Vector3(0, 3, -0.5f), 0.6f, false, "hitable");
			pointer.AddComponent<CheckWasHit>();
			foreach (string door in new[] { "topDoor", "sideDoor", "frontDoor" }) Clips(Go(door, root), door + "_Open", door + "_Close");
			GameObject btns = Go("btns", root);
			btns.transform.localPosition = new Vector3(0, -4, 0);
			for (int i = 0; i < 12; i++)
			{
				string b = "btn" + (char)('A' + i);
				GameObject btn = Part(b, btns.transform, new Vector3(-1.25f + 0.5f * (i % 6), i < 6 ? 0.3f : -0.3f, 0), 0.35f, true);
				btn.AddComponent<Rigidbody>();
				Add<PressRigidbody>(btn).whichCameraSystem = orbit.name;
				Clips(btn, b + "_PDown", b + "_PUp", b + "_Reset");
			}
			GameObject weights = Go("weights", root);
			weights.transform.localPosition = new Vector3(0, -1.5f, 0);
			weights.transform.localRotation = Quaternion.Euler(0, 90, 0);
			weights.transform.localScale = Vector3.one * 10f;
			Clips(weights, "weights_Up", "weights_Down");
			foreach (string w in BalanceWeights)
			{
				GameObject weight = Part(w, weights.transform, Vector3.zero, 0.03f, true);
				weight.AddComponent<Rigidbody>();
				Add<TouchDrag_Rigidbody>(weight).whichCameraSystem = orbit.name;
			}
			GameObject dial = Go("dial", root);
			dial.transform.localPosition = new Vector3(0, -7, 0);
			Clips(dial, "dial_Up", "dial_Down");
			Dial("dial_face", dial.transform, Vector3.zero, new Vector3(0.5f, 0, 0), 0.4f, orbit);
			GameObject beam = Go("mainBalance", root);
			beam.transform.localPosition = new Vector3(0, 1, 0);
			beam.transform.localEulerAngles = new Vector3(0, 0, BalanceBeamAtStart);
			Go("left_disc", root).transform.localPosition = new Vector3(-3, 0.2f, 0);
			GameObject disc = Go("right_disc", root);
			disc.transform.localPosition = new Vector3(3, 0.2f, 0);
			Part("wgtCollider", disc.transform, new Vector3(0, 0, -1), 1f).GetComponent<BoxCollider>().size = new Vector3(1.5f, 1f, 0.5f);
			Go("static", disc.transform);
			for (int i = 0; i < BalanceWeights.Length; i++)
			{
				GameObject copy = Part(BalanceWeights[i], disc.transform, new Vector3(-0.75f + 0.15f * i, 0.4f, -0.3f), 0.12f, true);
				copy.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(copy);
				touch.whichCameraSystem = orbit.name;
				touch.repeatTouch = true;
			}
			Item("pendulum", root, new Vector3(-4, 1, 0), 0.6f, orbit).GetComponent<Collider>().enabled = false;
			Item("keyB", root, new Vector3(4, -4, 0), 0.5f, orbit);

			balance._camera = orbit.GetComponentInChildren<Camera>();
			balance.closerPoint1 = Closer(orbit, "CloserPoint1", at + new Vector3(0, 3, 0), 4f, 1.5f);
			balance.closerPoint2 = Closer(orbit, "CloserPoint2", at + new Vector3(0, -7, 0), 4f, 1.5f);
			balance.closerPoint3 = Closer(orbit, "CloserPoint3", at + new Vector3(0, -4, 0), 4f, 2.5f);
			balance.closerPoint4 = Closer(orbit, "CloserPoint4", at + new Vector3(4, -4, 0), 4f, 1.5f);
			balance.closerPoint5 = Closer(orbit, "CloserPoint5", at + new Vector3(0.5f, -0.5f, 0), 8f, 3.5f);
			balance.balanceSolved_OtherView = Closer(orbit, "balanceSolved_OtherView", at + new Vector3(0, -2, 0), 10f, 0f);
			balance.btnSolved_OtherView = Closer(orbit, "btnSolved_OtherView", at + new Vector3(-4, 1, 0), 4f, 0f);
			RawImage image = Ui("wgtImage", hud.canvas, 0, 0, 80, 80).AddComponent<RawImage>();
			image.raycastTarget = false;
			image.enabled = false;
			balance.wgtImage = image;
		}

		/// <summary>The mirror wall: the clock's hands in the key hole (CloserPoint1) where the mirror
		/// key goes, key A behind a cover that turns aside (CloserPoint2), the picture that turns
		/// with the stick (CloserPoint3), the badge (CloserPoint4), the twelve pizza tiles
		/// (CloserPoint5) and the stick (CloserPoint6); door2 and its camera.</summary>
		static void Mirror(SmoothOrbitCam orbit, Dictionary<string, GameObject> doors)
		{
			var mirror = Machine<MirrorBehavior>("Mirror", orbit);
			Vector3 at = orbit.targetObject.transform.position;
			Transform root = mirror.transform;
			for (int i = 0; i < 12; i++)
				Locker(Dial("pizza" + (i + 1), root, new Vector3(-4.5f + (i % 4), -2.5f - (i / 4), 0), new Vector3(0.3f, 0, 0), 0.25f, orbit), 12);
			TurningKey("mirrorKey", root, new Vector3(0, 2, -0.6f), orbit);
			Clips(Go("mirror1", root), "bigMirror_Down", "bigMirror_Up");
			Clips(Go("leftDoor", root), "leftDoor_Open", "leftDoor_Close");
			Clips(Go("rightDoor", root), "rightDoor_Open", "rightDoor_Close");
			Item("mirrorStick", root, new Vector3(-4, 2, 0), 0.5f, orbit);
			GameObject hidingBadge = Go("hidingBadge", root);
			hidingBadge.transform.localPosition = new Vector3(4, -5, 0);
			Clips(hidingBadge, "hidingBadge_Open");
			Item("badge", hidingBadge.transform, Vector3.zero, 0.5f, orbit);
			Dial("hidingKeyCover", root, new Vector3(3, -2, 0), new Vector3(0.7f, 0, 0), 0.6f, orbit);
			Item("keyA", root, new Vector3(3.7f, -2, 0.5f), 0.3f, orbit);
			GameObject keyHole = Go("hidingKeyHole", root);
			keyHole.transform.localPosition = new Vector3(0, 2, 0);
			Clips(keyHole, "hidingKeyHole_Open");
			Locker(Dial("hourPointer", keyHole.transform, new Vector3(0, 0, -0.2f), new Vector3(0.8f, 0, 0), 0.4f, orbit), 21);
			Locker(Dial("minutePointer", keyHole.transform, new Vector3(0, 0, -0.3f), new Vector3(0, 1.5f, 0), 0.4f, orbit), 12);
			GameObject stick = Part("mirrorStick2", root, new Vector3(4, 2, -0.3f), 0.5f, false, "hitable");
			stick.AddComponent<CheckWasHit>();
			stick.GetComponent<Renderer>().enabled = false;
			GameObject picture = Dial("pictureSpin", root, new Vector3(4, 2, 0), new Vector3(0.8f, 0, 0), 0.4f, orbit, true);
			var spin = Add<RotateLikeSmooth>(picture);
			spin.rotateXYZ = "z";
			spin.setRotZMax = 180;

			mirror._camera = orbit.GetComponentInChildren<Camera>();
			mirror.closerPoint1 = Closer(orbit, "CloserPoint1", at + new Vector3(0, 2, 0), 5f, 3.5f);
			mirror.closerPoint2 = Closer(orbit, "CloserPoint2", at + new Vector3(3.35f, -2, 0), 4f, 1.8f);
			mirror.closerPoint3 = Closer(orbit, "CloserPoint3", at + new Vector3(4, 2, 0), 4f, 2.5f);
			mirror.closerPoint4 = Closer(orbit, "CloserPoint4", at + new Vector3(4, -5, 0), 4f, 1.5f);
			mirror.closerPoint5 = Closer(orbit, "CloserPoint5", at + new Vector3(-3, -3.5f, 0), 6f, 2.8f);
			mirror.closerPoint6 = Closer(orbit, "CloserPoint6", at + new Vector3(-4, 2, 0), 4f, 1.5f);
			mirror.hourMinuteSolved_OtherView = Closer(orbit, "hourMinuteSolved_OtherView", at + new Vector3(0, 2, 0), 6f, 0f);
			mirror.keySolved_OtherView = Closer(orbit, "keySolved_OtherView", at + new Vector3(0, 2, 0), 8f, 0f);
			mirror.pizzaSolved_OtherView = Closer(orbit, "pizzaSolved_OtherView", at + new Vector3(-3, -3.5f, 0), 8f, 0f);
			mirror.pictureTurned_OtherView = Closer(orbit, "pictureTurned_OtherView", at + new Vector3(4, -1.5f, 0), 8f, 0f);
			mirror.observeCamera_door2 = ObserveCamera("observeCamera_door2", Room2Spots[1]);
			mirror.door2 = Go("door2").transform;
			Clips(mirror.door2.gameObject, "door2_Open");
			mirror.door3_In = doors["Door3_In"].transform;
			mirror.door3_Out = doors["Door3_Out"].transform;
		}

		/// <summary>A part that slides along one local axis (0 x, 1 y, 2 z) when dragged.</summary>
		static GameObject Slider(string name, Transform parent, Vector3 local, int axis, float size, SmoothOrbitCam orbit)
		{
			GameObject go = Part(name, parent, local, size, true);
			var body = go.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.constraints = RigidbodyConstraints.FreezeRotation | (RigidbodyConstraints.FreezePosition & ~(RigidbodyConstraints)(2 << axis));
			var drag = Add<DragRigidbody>(go);
			drag.whichCameraSystem = orbit.name;
			drag.whichCamera = orbit.GetComponentInChildren<Camera>().name;
			return go;
		}

		/// <summary>A key that is laid in (a drop target) and then turned a quarter.</summary>
		static GameObject TurningKey(string name, Transform parent, Vector3 local, SmoothOrbitCam orbit)
		{
			GameObject key = Dial(name, parent, local, new Vector3(0.4f, 0, 0), 0.4f, orbit, true);
			key.tag = "hitable";
			key.AddComponent<CheckWasHit>();
			Add<RotateLikeSmooth>(key).rotateXYZ = "z";
			return key;
		}

		/// <summary>The strange box: the filter's place and the two top rollers (CloserPoint1), the
		/// top drawer's two sliding handlers (CloserPoint2; the drawer is ten times larger, its
		/// local z upward), keyB's hole (CloserPoint3), the seven tiles of the maze (CloserPoint4),
		/// keyD's hole (CloserPoint5) and the bottom drawer's four rollers and spinner
		/// (CloserPoint6); door3 with its camera, and the final door it opens.</summary>
		static void StrangeBox(SmoothOrbitCam orbit, Dictionary<string, GameObject> doors)
		{
			var box = Machine<StrangeBoxBehavior>("StrangeBox", orbit);
			Vector3 at = orbit.targetObject.transform.position;
			Transform root = box.transform;
			GameObject filter = Part("filter", root, new Vector3(0, 3, -0.3f), 0.5f, false, "hitable");
			filter.AddComponent<CheckWasHit>();
			Add<InvisHexFadeIn>(Mesh("invisHex", root));
			Locker(Dial("leftTopRoller", root, new Vector3(-1, 3, 0), new Vector3(0.5f, 0, 0), 0.35f, orbit), 8);
			Locker(Dial("rightTopRoller", root, new Vector3(1, 3, 0), new Vector3(0.5f, 0, 0), 0.35f, orbit), 8);

			GameObject drawer = Go("topDrawer", root);
			drawer.transform.localPosition = new Vector3(0, 1, 0);
			drawer.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			drawer.transform.localScale = Vector3.one * 10f;
			Clips(drawer, "topDrawer_Open", "topDrawer_Close", "drawerOpen_half");
			Go("focus", drawer.transform);
			Slider("hHandler", drawer.transform, new Vector3(0.05f, 0, 0.1f), 2, 0.02f, orbit);
			Slider("vHandler", drawer.transform, new Vector3(-0.02f, 0, -0.06f), 0, 0.02f, orbit);

			Clips(Go("keyHole1", root), "keyHole1_Open");
			TurningKey("keyB", root, new Vector3(2, -1, 0), orbit);
			Clips(Go("mazCover", root), "mazCover_Open", "mazCover_Close");
			for (int i = 1; i <= 9; i++)
			{
				GameObject tile = Part("map" + i, root, new Vector3(-2.6f + 0.6f * ((i - 1) % 3), -0.4f - 0.6f * ((i - 1) / 3), 0), 0.4f, true);
				if (i == 1 || i == 9) continue;
				tile.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(tile);
				touch.whichCameraSystem = orbit.name;
				touch.repeatTouch = true;
			}
			GameObject faces = Go("jiugongge", root);
			for (int i = 2; i <= 8; i++)
				foreach (char face in "ABCD") Mesh("map" + face + i, faces.transform);
			Clips(Go("keyHole2", root), "keyHole2_Open");
			TurningKey("keyD", root, new Vector3(2, -3, 0), orbit);

			GameObject bottom = Go("bottomDrawer", root);
			bottom.transform.localPosition = new Vector3(0, -4.5f, 0);
			Clips(bottom, "bottomDrawer_Open", "bottomDrawer_Close");
			for (int i = 1; i <= 4; i++)
				Locker(Dial("roller" + i, bottom.transform, new Vector3(-1.5f + (i - 1), 0, 0), new Vector3(0.35f, 0, 0), 0.3f, orbit), 8);
			GameObject spinner = Go("spinner", bottom.transform);
			spinner.transform.localPosition = new Vector3(0, -1, 0);
			spinner.AddComponent<Rigidbody>().isKinematic = true;
			var spin = Add<DragRigidbody>(spinner);
			spin.whichCameraSystem = orbit.name;
			spin.whichCamera = orbit.GetComponentInChildren<Camera>().name;
			Locker(spinner, 8);
			Part("spinnerBall", spinner.transform, new Vector3(0.3f, 0, 0), 0.2f, true);
			for (int i = 1; i <= 8; i++) Mesh("num" + i, bottom.transform);

			box.CloserPoint1 = Closer(orbit, "CloserPoint1", at + new Vector3(0, 3, 0), 5f, 3f);
			box.CloserPoint2 = Closer(orbit, "CloserPoint2", at + new Vector3(0, 1, 0), 4f, 2f);
			box.CloserPoint3 = Closer(orbit, "CloserPoint3", at + new Vector3(2.2f, -1, 0), 4f, 1.4f);
			box.CloserPoint4 = Closer(orbit, "CloserPoint4", at + new Vector3(-2, -1, 0), 5f, 2f);
			box.CloserPoint5 = Closer(orbit, "CloserPoint5", at + new Vector3(2.2f, -3, 0), 4f, 1.4f);
			box.CloserPoint6 = Closer(orbit, "CloserPoint6", at + new Vector3(0, -5, 0), 6f, 2.5f);
			box.rollersSolved_OtherView = Closer(orbit, "rollersSolved_OtherView", at + new Vector3(0, 2, 0), 8f, 0f);
			box.topDrawerSolved_OtherView = Closer(orbit, "topDrawerSolved_OtherView", at + new Vector3(2, -1, 0), 6f, 0f);
			box.keyBSolved_OtherView = Closer(orbit, "keyBSolved_OtherView", at + new Vector3(-2, -1, 0), 6f, 0f);
			box.mazSolved_OtherView = Closer(orbit, "mazSolved_OtherView", at + new Vector3(2, -3, 0), 6f, 0f);
			box.keyDSolved_OtherView = Closer(orbit, "keyDSolved_OtherView", at + new Vector3(0, -4.5f, 0), 6f, 0f);
			box.bottomDrawerSolved_OtherView = Closer(orbit, "bottomDrawerSolved_OtherView", at + new Vector3(0, -4.5f, 0), 8f, 0f);
			box.observeCamera_door3 = ObserveCamera("observeCamera_door3", Room2Spots[2]);
			box.door3 = Go("door3").transform;
			Clips(box.door3.gameObject, "door3_Open");
			box.doorFinal_Out = doors["DoorFinal_Out"].transform;
		}

		/// <summary>A drop target: an item of the bag is laid on it.</summary>
		static GameObject Target(string name, Transform parent, Vector3 local, float size)
		{
			GameObject go = Part(name, parent, local, size, false, "hitable");
			go.AddComponent<CheckWasHit>();
			return go;
		}

		/// <summary>The wooden box: the badge's place (CloserPoint1), the coin dials in drawer1
		/// (CloserPoint2) with key A's hole (CloserPoint3), the four chess pieces in drawer3 (CloserPoint4;
		/// the drawer is ten times larger, its local z upward), keyC's hole behind the protector
		/// (CloserPoint6) and the filter in drawer2 (CloserPoint5).</summary>
		static void WoodBox(SmoothOrbitCam orbit)
		{
			var box = Machine<WoodBoxBehavior>("WoodBox", orbit);
			Vector3 at = orbit.targetObject.transform.position;
			Transform root = box.transform;
			Target("badge", root, new Vector3(0, 3, -0.3f), 0.5f);
			Clips(Target("keyC", root, new Vector3(3, -2, -0.3f), 0.4f), "keyC_Open");
			Clips(Go("spinCover", root), "spinCover_Open", "spinCover_Close");
			Clips(Go("cover2", root), "cover2_Open");
			Part("protector", root, new Vector3(3, -2, -0.8f), 0.8f);
			GameObject drawer1 = Go("drawer1", root);
			drawer1.transform.localPosition = new Vector3(0, 1, 0);
			Clips(drawer1, "drawer1_Open", "drawer1_Close");
			Clips(Target("keyA", drawer1.transform, new Vector3(3, 0, -0.3f), 0.4f), "keyA_Open");
			Clips(Go("cover1", drawer1.transform), "cover1_Open", "cover1_Close");
			Mesh("coin1", drawer1.transform);
			for (int i = 2; i <= 6; i++)
				Locker(Dial("coin" + i, drawer1.transform, new Vector3(-2.5f + (i - 1), 0, 0), new Vector3(0.3f, 0, 0), 0.25f, orbit), 8);
			GameObject drawer2 = Go("drawer2", root);
			drawer2.transform.localPosition = new Vector3(0, -4.5f, 0);
			Clips(drawer2, "drawer2_Open", "drawer2_Close");
			Item("filter", drawer2.transform, new Vector3(0, 0, -0.3f), 0.5f, orbit);
			GameObject drawer3 = Go("drawer3", root);
			drawer3.transform.localPosition = new Vector3(0, -2, 0);
			drawer3.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			drawer3.transform.localScale = Vector3.one * 10f;
			Clips(drawer3, "drawer3_Open", "drawer3_Close");
			Go("empty", drawer3.transform);
			for (int i = 1; i <= 4; i++)
			{
				GameObject chess = Part("chess" + i, drawer3.transform, Vector3.zero, 0.04f, true);
				chess.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(chess);
				touch.whichCameraSystem = orbit.name;
				touch.repeatTouch = true;
			}
			box.CloserPoint1 = Closer(orbit, "CloserPoint1", at + new Vector3(0, 3, 0), 4f, 1.5f);
			box.CloserPoint2 = Closer(orbit, "CloserPoint2", at + new Vector3(0, 1, 0), 6f, 2f);
			box.CloserPoint3 = Closer(orbit, "CloserPoint3", at + new Vector3(3, 1, 0), 4f, 1.2f);
			box.CloserPoint4 = Closer(orbit, "CloserPoint4", at + new Vector3(0, -2, 0), 4f, 2f);
			box.CloserPoint5 = Closer(orbit, "CloserPoint5", at + new Vector3(0, -4.5f, 0), 4f, 1.5f);
			box.CloserPoint6 = Closer(orbit, "CloserPoint6", at + new Vector3(3, -2, 0), 4f, 1.2f);
			box.badgeFound_OtherView = Closer(orbit, "badgeFound_OtherView", at + new Vector3(0, 2, 0), 8f, 0f);
			box.keyASolved_OtherView = Closer(orbit, "keyASolved_OtherView", at + new Vector3(0, -1, 0), 8f, 0f);
			box.chessSolved_OtherView = Closer(orbit, "chessSolved_OtherView", at + new Vector3(1.5f, -2, 0), 8f, 0f);
			box.keyCSolved_OtherView = Closer(orbit, "keyCSolved_OtherView", at + new Vector3(1.5f, -3.5f, 0), 8f, 0f);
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
