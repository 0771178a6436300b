// The Level3 machines: each one's graph (the children its Awake looks up, with their parts), its
// closer points and inspector fields, laid out from tables in front of its orbit camera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The system whose parts are being built ("CameraSystem-x" and "Camera-x").</summary>
		static string partSystem;

		/// <summary>
		/// A part of a machine at a place in its parent, a box of the given size, with what its kinds
		/// say: "render", "col", "grab" (taken into the toolbar), "group" (taken, its children the parts
		/// that show), "hit" (an item is dropped on it),
		/// "touch" (tapped), "drag" (pulled), "locker:axis:stops" (a dial with stops),
		/// "smooth:axis:max" (a lever turning up to max degrees), "slide:axis:min:max" (a slider),
		/// "anim:clip,clip" (its animations), "kinematic".
		/// </summary>
		static GameObject Part3(Transform parent, string name, Vector3 local, Vector3 size, string kinds = "")
		{
			GameObject go = Go(name, parent);
			go.transform.localPosition = local;
			foreach (string kind in kinds.Split(' ').Where(k => k != ""))
			{
				string[] k = kind.Split(':');
				switch (k[0])
				{
					case "render": go.AddComponent<MeshRenderer>(); break;
					case "col": go.AddComponent<BoxCollider>().size = size; break;
					case "grab":
					case "group":
						Interactive3(go, size, RigidbodyConstraints.FreezeAll).isKinematic = true;
						if (k[0] == "grab") go.AddComponent<MeshRenderer>();
						var grab = Add<GrabIt_Rigidbody>(go);
						grab.whichCameraSystem = "CameraSystem-" + partSystem;
						grab.isItGrouped = k[0] == "group";
						break;
					case "hit":
						go.AddComponent<BoxCollider>().size = size;
						go.tag = "hitable";
						go.AddComponent<MeshRenderer>();
						Add<CheckWasHit>(go);
						break;
					case "touch":
						Interactive3(go, size, RigidbodyConstraints.FreezeAll).isKinematic = true;
						Add<Touch_Rigidbody>(go).whichCameraSystem = "CameraSystem-" + partSystem;
						break;
					case "drag": Drag3(go, size, RigidbodyConstraints.FreezeAll); break;
					case "locker":
						Drag3(go, size, Free3(k[1], true));
						var locker = Add<RotateLikeLocker>(go);
						locker.rotateXYZ = k[1];
						locker.angles = int.Parse(k[2]);
						locker.range = 360 / locker.angles / 2 - 1;
						break;
					case "smooth":
						Drag3(go, size, Free3(k[1], true));
						var smooth = Add<RotateLikeSmooth>(go);
						smooth.rotateXYZ = k[1];
						smooth.setRotZMax = float.Parse(k[2]);
						break;
					case "slide":
						Drag3(go, size, Free3(k[1], false));
						var slider = Add<TranslateStartEnd>(go);
						slider.translateXYZ = k[1];
						slider.setAxisMin = float.Parse(k[2]);
						slider.setAxisMax = float.Parse(k[3]);
						break;
					case "anim":
						var animation = go.AddComponent<Animation>();
						foreach (string clip in k[1].Split(',')) animation.AddClip(new AnimationClip { length = ClipLength }, clip);
						break;
					case "kinematic": go.GetComponent<Rigidbody>().isKinematic = true; break;
				}
			}
			return go;
		}

		static Rigidbody Interactive3(GameObject go, Vector3 size, RigidbodyConstraints constraints)
		{
			go.layer = LayerMask.NameToLayer("Interactive");
			if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>().size = size;
			Rigidbody body = go.GetComponent<Rigidbody>() ?? go.AddComponent<Rigidbody>();
			body.constraints = constraints;
			return body;
		}

		static void Drag3(GameObject go, Vector3 size, RigidbodyConstraints constraints)
		{
			Interactive3(go, size, constraints);
			var drag = Add<DragRigidbody>(go);
			drag.whichCameraSystem = "CameraSystem-" + partSystem;
			drag.whichCamera = "Camera-" + partSystem;
		}

		/// <summary>All frozen but the turn (or the slide) along the axis.</summary>
		static RigidbodyConstraints Free3(string axis, bool turn)
		{
			int i = "xyz".IndexOf(axis);
			return RigidbodyConstraints.FreezeAll & ~(RigidbodyConstraints)((turn ? 16 : 2) << i);
		}

		/// <summary>A machine's root at its system's pivot, with its sound; its behaviour is added
		/// by the caller once the children exist.</summary>
		static Transform Machine3(string system, string name)
		{
			partSystem = system;
			GameObject root = Go(name);
			root.transform.position = systems3[system].targetObject.transform.position;
			Add<AudioSource>(root).playOnAwake = false;
			return root.transform;
		}

		/// <summary>A closer point of the machine's system: a view `distance` in front of the spot
		/// (a place on the machine), with a collider in front of it that a double tap flies to.</summary>
		static GameObject Closer3(Transform machine, string name, Vector3 spot, Vector2 size, float distance = 1.5f)
		{
			SmoothOrbitCam orbit = systems3[partSystem];
			Vector3 at = machine.position + spot + new Vector3(0, 0, -0.3f);
			return View(orbit, name, at, Vector3.zero, distance, new Vector3(size.x, size.y, 0.05f));
		}

		/// <summary>A view to fly to after a stage, no collider.</summary>
		static GameObject View3(Transform machine, string name, Vector3 spot, float distance = 2.5f)
		{
			return View(systems3[partSystem], name, machine.position + spot, Vector3.zero, distance, Vector3.zero);
		}

		static Image Overlay3(Transform canvas, string name, float x, float y, float w, float h)
		{
			Image image = Ui(name, canvas, x, y, w, h).AddComponent<Image>();
			image.enabled = false;
			return image;
		}

		static partial void Level3Machines(LevelScene level)
		{
			Transform canvas = level.hud.canvas;
			// The paper under the microscope, in the small room; the arrows slide it.
			partSystem = "smallRoom";
			GameObject paper = Go("paper", systems3["smallRoom"].targetObject.transform);
			paper.transform.localPosition = new Vector3(-98.3f, 89.9f, 0);
			Go("pointer", paper.transform);
			Add<AudioSource>(paper).playOnAwake = false;
			Image scope = Overlay3(canvas, "scope", 640, 360, 500, 500);
			scope.raycastTarget = false;
			Image aim = Overlay3(canvas, "aim", 640, 360, 40, 40);
			aim.raycastTarget = false;
			Image up = Arrow3<Btn_ArrowUp>(canvas, "Btn_ArrowUp", 640, 560, paper.transform);
			Image down = Arrow3<Btn_ArrowDown>(canvas, "Btn_ArrowDown", 640, 160, paper.transform);
			Image left = Arrow3<Btn_ArrowLeft>(canvas, "Btn_ArrowLeft", 340, 360, paper.transform);
			Image right = Arrow3<Btn_ArrowRight>(canvas, "Btn_ArrowRight", 940, 360, paper.transform);
			var paperBehavior = Add<PaperBehavior>(paper);
			paperBehavior.smoothOrbitCam = systems3["smallRoom"];
			paperBehavior._camera = systems3["smallRoom"].GetComponentInChildren<Camera>(true);
			paperBehavior.scope = scope;
			paperBehavior.arrowUp = up; paperBehavior.arrowDown = down; paperBehavior.arrowLeft = left; paperBehavior.arrowRight = right;

			Transform specialTable = Microscope3(canvas, paper.transform, scope, aim, up, down, left, right);
			KitchenTable3(specialTable);
			PictureFrame3();
			RoundTable3();
			PiscesBox3();
			Pillar3();
			Shelf3();
			LastMechanism3();
			Exhibits3(level);
		}

		/// <summary>The microscope: the driller key by its foot, the lens slot, the scope that
		/// looks at the paper in the small room, the four rollers, and the kitchen's special table
		/// it opens (watched by the kitchen camera).</summary>
		static Transform Microscope3(Transform canvas, Transform paper, Image scope, Image aim, Image up, Image down, Image left, Image right)
		{
			Transform m = Machine3("microscope", "microscope");
			Part3(m, "separateCollider2", new Vector3(2.5f, -1.2f, -0.25f), new Vector3(1.4f, 0.7f, 0.05f), "col");
			Part3(m, "separateCollider3", new Vector3(0, -2, 0), Vector3.one * 0.1f);
			Part3(m, "separateCollider4", new Vector3(-2.5f, -1.2f, -0.25f), new Vector3(1.2f, 0.7f, 0.05f), "col");
			Part3(m, "lens", new Vector3(0, 1.2f, 0), new Vector3(0.4f, 0.4f, 0.2f), "hit");
			Transform holder = Part3(m, "rollerHolder", new Vector3(2.5f, -1.2f, 0), Vector3.zero, "anim:rollerHolder_Open,rollerHolder_Close").transform;
			holder.localRotation = Quaternion.Euler(0, 90, 0);
			for (int i = 0; i < 4; i++)
				Part3(holder, "roller" + (i + 1), new Vector3(0, 0, -0.45f + 0.3f * i), new Vector3(0.4f, 0.4f, 0.2f), "locker:z:10");
			Part3(m, "footSlider", new Vector3(-3.2f, -1.9f, 0), new Vector3(0.3f, 0.2f, 0.3f), "drag");
			Part3(m, "drillerKey", new Vector3(-2.5f, -1.2f, 0), new Vector3(0.4f, 0.2f, 0.2f), "grab");
			Transform specialTable = Part3(m, "specialTable", new Vector3(0, -3, 2), Vector3.zero, "anim:specialTable_Open,specialTable_Close").transform;

			GameObject light = Go("Light", m);
			light.AddComponent<Light>().enabled = false;
			var microscope = Add<MicroscopeBehavior>(m.gameObject);
			microscope.smoothOrbitCam = systems3["microscope"];
			microscope.smoothOrbit_smallRoom = systems3["smallRoom"];
			microscope.Light = light;
			microscope.paper = paper;
			microscope.scope = scope; microscope.aim = aim;
			microscope.arrowUp = up; microscope.arrowDown = down; microscope.arrowLeft = left; microscope.arrowRight = right;
			microscope.CloserPoint1 = Closer3(m, "CloserPoint1", new Vector3(0, 1.2f, 0), new Vector2(1, 0.7f));
			microscope.CloserPoint2 = Closer3(m, "CloserPoint2", new Vector3(0, 0.3f, 0), new Vector2(0.6f, 0.6f));
			microscope.CloserPoint3 = Closer3(m, "CloserPoint3", new Vector3(2.5f, -1.2f, 0), new Vector2(1.5f, 0.8f));
			microscope.CloserPoint5 = Closer3(m, "CloserPoint5", new Vector3(-2.5f, -1.2f, 0), new Vector2(1.3f, 0.8f));
			microscope.numbersSolved_OtherView = View3(m, "numbersSolved_OtherView", new Vector3(2.5f, -1.2f, 0));
			microscope.observeCamera_Kitchen = ObserveCamera("observeCamera_Kitchen", specialTable.position + new Vector3(0, 2, -4), new Vector3(20, 0, 0));
			return specialTable;
		}

		/// <summary>The kitchen table: the big frame lies on the special table the microscope opens.</summary>
		static void KitchenTable3(Transform specialTable)
		{
			Transform m = Machine3("kichenTable", "kitchenTable");
			Part3(m, "bigFrame2", new Vector3(0, 0, 0), new Vector3(0.6f, 0.4f, 0.1f), "grab");
			var kitchen = Add<KitchenTableBehavior>(m.gameObject);
			kitchen.smoothOrbitCam = systems3["kichenTable"];
			kitchen.CloserPoint1 = Closer3(m, "CloserPoint1", Vector3.zero, new Vector2(1.2f, 0.8f));
			kitchen.specialTable = specialTable;
		}

		/// <summary>The picture frame in grandma's boudoir: the big frame hangs here, and the side
		/// door then shows key3.</summary>
		static void PictureFrame3()
		{
			Transform m = Machine3("pictureFrame", "pictureFrame");
			Part3(m, "bigFrame2", new Vector3(-1, 0.5f, 0), new Vector3(0.8f, 0.6f, 0.1f), "hit");
			Part3(m, "key3", new Vector3(1.5f, -0.8f, 0), new Vector3(0.3f, 0.15f, 0.1f), "grab");
			Part3(m, "sideDoor", new Vector3(1.5f, -0.8f, 0.2f), Vector3.zero, "anim:sideDoor_Open,sideDoor_Close");
			var frame = Add<PictureFrameBehavior>(m.gameObject);
			frame.smoothOrbitCam = systems3["pictureFrame"];
			frame.CloserPoint1 = Closer3(m, "CloserPoint1", new Vector3(-1, 0.5f, 0), new Vector2(1.2f, 0.9f));
			frame.CloserPoint4 = Closer3(m, "CloserPoint4", new Vector3(1.5f, -0.8f, 0), new Vector2(0.9f, 0.7f));
			frame.bigFrame2_OtherView = View3(m, "bigFrame2_OtherView", new Vector3(0, 0, 0));
		}

		static Image Arrow3<T>(Transform canvas, string name, float x, float y, Transform paper) where T : Component
		{
			Image image = Overlay3(canvas, name, x, y, 120, 120);
			Add<AudioSource>(image.gameObject).playOnAwake = false;
			Set(Add<T>(image.gameObject), "paper", paper);
			return image;
		}
	
		/// <summary>The round table: drawer3 (pressed) with the right slider, key3 and the sunny
		/// key in their holders, the sliding stones on drawer1 with the wing behind the right
		/// cover and key4 under the left one, the X key and eight number rollers on drawer2, and
		/// the exit door (watched by its own camera).</summary>
		static void RoundTable3()
		{
			Transform m = Machine3("roundTable", "roundTable");
			// key3 turns about the x axis of the screen, as the rollers do.
			GameObject key3 = Part3(m, "key3", new Vector3(-3, 1.5f, 0), new Vector3(0.3f, 0.15f, 0.15f), "hit smooth:z:90 kinematic");
			key3.transform.localRotation = Quaternion.Euler(0, 90, 0);
			Part3(m, "keyHolder", new Vector3(-3, 1.5f, 0.3f), Vector3.zero, "anim:key3_Open");
			Transform sunnyHolder = Part3(m, "sunnyKeyHolder", new Vector3(-2.3f, 1.5f, 0), Vector3.zero, "anim:sunnyKeyHolder_Open").transform;
			Part3(sunnyHolder, "sunnyKey2", Vector3.zero, new Vector3(0.3f, 0.3f, 0.1f), "hit");

			// drawer1 lies flat: its x-z plane (where the stones sit) faces the camera, five times
			// the stones' size.
			Transform drawer1 = Part3(m, "drawer1", new Vector3(0.2f, 0, 0), Vector3.zero, "anim:drawer1_Open").transform;
			drawer1.localRotation = Quaternion.Euler(-90, 0, 0);
			drawer1.localScale = Vector3.one * 5;
			System.Func<float, float, float, Vector3> flat = (x, y, z) => new Vector3(x / 5, -z / 5, y / 5);
			Vector3 stone = new Vector3(0.08f, 0.02f, 0.08f);
			foreach (string name in new[] { "jiugongge", "jiugongge1", "jiugongge2", "jiugongge3", "jiugongge4", "jiugongge5", "jiugongge6", "jiugongge7" })
				Part3(drawer1, name, Vector3.zero, stone, "touch").GetComponent<Touch_Rigidbody>().repeatTouch = true;
			Go("empty", drawer1);
			Part3(drawer1, "cover_Left", flat(-2.2f, -1.3f, -0.3f), new Vector3(0.12f, 0.02f, 0.08f), "slide:x:0.2:0.2 kinematic");
			Part3(drawer1, "key4", flat(-2.2f, -1.3f, 0), new Vector3(0.06f, 0.02f, 0.03f), "grab");
			Part3(drawer1, "cover_Right", flat(2.2f, -1.3f, 0), Vector3.zero, "anim:cover_Right_Open,cover_Right_Close");
			Transform drawer3 = Part3(drawer1, "drawer3", flat(1.3f, -1.5f, -0.2f), new Vector3(0.1f, 0.02f, 0.06f), "touch anim:drawer3_Pressed,drawer3_Open,drawer3_Close").transform;
			Part3(drawer3, "sliderRight", new Vector3(0, -0.04f, 0), new Vector3(0.06f, 0.02f, 0.03f), "grab");
			Transform wing = Part3(drawer1, "wing", flat(1.5f, 1.0f, -0.2f), new Vector3(0.1f, 0.02f, 0.06f), "group").transform;
			Part3(wing, "feather", Vector3.zero, Vector3.zero, "render");

			// drawer2 turns its rollers' z axis to the screen's x axis.
			Transform drawer2 = Part3(m, "drawer2", new Vector3(3, 1.2f, 0), Vector3.zero, "anim:drawer2_Open,drawer2_Close").transform;
			drawer2.localRotation = Quaternion.Euler(0, 90, 0);
			string[] rollers = { "roller", "roller1", "roller2", "roller3", "roller5", "roller6", "roller7", "roller8" };
			for (int i = 0; i < rollers.Length; i++)
				Part3(drawer2, rollers[i], new Vector3(0, 0, -0.77f + 0.22f * i), new Vector3(0.4f, 0.4f, 0.18f), "locker:z:10");
			Part3(drawer2, "xKey", new Vector3(0, -0.7f, 0), new Vector3(0.1f, 0.15f, 0.3f), "hit");

			var table = Add<RoundTableBehavior>(m.gameObject);
			table.smoothOrbitCam = systems3["roundTable"];
			table.CloserPoint1 = Closer3(m, "CloserPoint1", new Vector3(1.5f, -1.5f, -0.4f), new Vector2(0.9f, 0.6f));
			table.CloserPoint2 = Closer3(m, "CloserPoint2", new Vector3(1.5f, -1.5f, -0.4f), new Vector2(0.9f, 0.6f));
			table.CloserPoint3 = Closer3(m, "CloserPoint3", new Vector3(-2.65f, 1.5f, 0), new Vector2(1.3f, 0.6f));
			table.CloserPoint4 = Closer3(m, "CloserPoint4", new Vector3(0, 0, -0.32f), new Vector2(1.6f, 1.6f));
			table.CloserPoint5 = Closer3(m, "CloserPoint5", new Vector3(1.7f, 1.0f, -0.2f), new Vector2(0.9f, 0.6f));
			table.CloserPoint6 = Closer3(m, "CloserPoint6", new Vector3(-2.0f, -1.3f, -0.3f), new Vector2(1.2f, 0.6f));
			table.CloserPoint7 = Closer3(m, "CloserPoint7", new Vector3(3, 0.5f, 0), new Vector2(0.6f, 0.5f));
			table.CloserPoint8 = Closer3(m, "CloserPoint8", new Vector3(3, 1.2f, 0), new Vector2(1.9f, 0.5f));
			table.key3Solved_OtherView = View3(m, "key3Solved_OtherView", new Vector3(-1.5f, 0.5f, 0));
			table.jiugonggeSolved_OtherView = View3(m, "jiugonggeSolved_OtherView", new Vector3(0.5f, 0.5f, 0));
			table.drawer3Solved_OtherView = View3(m, "drawer3Solved_OtherView", new Vector3(1.5f, -1.5f, 0), 1.5f);
			table.xKeyFound_OtherView = View3(m, "xKeyFound_OtherView", new Vector3(3, 1, 0));
			table.addNumSolved_OtherView = View3(m, "addNumSolved_OtherView", new Vector3(3, 1, 0));
			GameObject exitDoor = Go("exitDoor");
			exitDoor.transform.position = new Vector3(40, 6, 60);
			exitDoor.AddComponent<Animation>().AddClip(new AnimationClip { length = ClipLength }, "exitDoor_Open");
			table.exitDoor = exitDoor.transform;
			table.observeCamera_ExitDoor = ObserveCamera("observeCamera_ExitDoor", new Vector3(40, 4, 50), Vector3.zero);
		}
	
		/// <summary>A slider that stops exactly at its ends: minimum and maximum along the axis.</summary>
		static void Ends3(GameObject slider, float minimum, float maximum)
		{
			var ends = slider.GetComponent<TranslateStartEnd>();
			ends.enterStartEndValue = true;
			ends.minimum = minimum;
			ends.maximum = maximum;
		}

		/// <summary>The pisces box: the side cover over the left slider, two top rollers, the two
		/// sliders' slots, key1 behind the front door, the coin and key slots, the key spinner, and
		/// the two handles over the hidden scroll.</summary>
		static void PiscesBox3()
		{
			Transform m = Machine3("piscesBox", "piscesBox");
			Part3(m, "separateCollider", new Vector3(0, -1, 0.5f), new Vector3(0.3f, 0.3f, 0.05f), "col");
			// The top cover lies flat like a drawer: its x and z axes are the screen's.
			Transform top = Part3(m, "topCover", new Vector3(0, 0.8f, 0), Vector3.zero, "anim:topCover_Open,topCover_Close").transform;
			top.localRotation = Quaternion.Euler(-90, 0, 0);
			System.Func<float, float, float, Vector3> flat = (x, y, z) => new Vector3(x, -z, y);
			Vector3 flatBox = new Vector3(0.3f, 0.1f, 0.2f);
			Part3(top, "sliderLeft", flat(0.43f, -1.2f, 0), flatBox, "grab");
			// The left slider's slot stops at 55.94107 % of its travel, the right one's at z -0.4128107.
			GameObject left = Part3(top, "sliderLeft2", flat(-0.8f, 0, 0), flatBox, "hit slide:z:0:1 kinematic");
			Ends3(left, 0, 0.5594107f);
			Part3(top, "sliderRight", flat(0.8f, 0, 0), flatBox, "hit slide:z:0.4128107:0 kinematic");
			Part3(top, "holder_Left", flat(-0.8f, 0, 0.1f), Vector3.zero, "render anim:holder_Left_Up");
			Part3(top, "holder_Right", flat(0.8f, 0, 0.1f), Vector3.zero, "render anim:holder_Right_Up");
			Across3(Part3(top, "innerRoller", flat(-0.25f, 0, 0), new Vector3(0.4f, 0.4f, 0.18f), "locker:z:10"));
			Across3(Part3(top, "outerRoller", flat(0.25f, 0, 0), new Vector3(0.4f, 0.4f, 0.18f), "locker:z:10"));
			// The side cover slides open to x -0.1689149, where the box locks it.
			Part3(top, "sideCover", flat(0.4311f, -1.2f, -0.25f), new Vector3(0.6f, 0.1f, 0.4f), "slide:x:0.6:0");
			Part3(m, "key1", new Vector3(-1.2f, -1.2f, 0), new Vector3(0.3f, 0.15f, 0.1f), "grab");
			Part3(m, "key12", new Vector3(0.4f, -1.0f, 0), new Vector3(0.3f, 0.15f, 0.1f), "hit");
			Part3(m, "frontDoor", new Vector3(-1.2f, -1.2f, 0.2f), Vector3.zero, "anim:frontDoor_Open,frontDoor_Close");
			Part3(m, "coin", new Vector3(1.2f, -1.2f, 0), new Vector3(0.3f, 0.3f, 0.1f), "hit");
			Part3(m, "coverBottom", new Vector3(3, -1.2f, 0.3f), Vector3.zero, "anim:coverBottom_Open,coverBottom_Close");
			Part3(m, "coverUpper", new Vector3(1.2f, -1.2f, 0.3f), Vector3.zero, "anim:coverUpper_Open,coverUpper_Close");
			Part3(m, "keySpinner", new Vector3(0.4f, -1.35f, 0), new Vector3(0.25f, 0.25f, 0.25f), "smooth:y:90");
			Transform hiding = Part3(m, "hidingScroll", new Vector3(1.0f, 1.8f, 0.2f), Vector3.zero, "anim:hidingScroll_Open").transform;
			Part3(hiding, "scroll2", new Vector3(0, 0, -0.2f), new Vector3(0.4f, 0.2f, 0.1f), "grab");
			Part3(hiding, "separateCollider2", new Vector3(0, 0, 0.3f), new Vector3(0.4f, 0.2f, 0.05f), "col");
			// The handles, above the top cover, stop at x -0.106.
			Ends3(Part3(m, "slider2_Left", new Vector3(0, 1.95f, 0), new Vector3(0.2f, 0.15f, 0.1f), "slide:x:0.106:0"), -0.106f, 0);
			Ends3(Part3(m, "slider2_Right", new Vector3(0, 1.7f, 0), new Vector3(0.2f, 0.15f, 0.1f), "slide:x:0.106:0"), -0.106f, 0);

			var box = Add<PiscesBoxBehavior>(m.gameObject);
			box.smoothOrbitCam = systems3["piscesBox"];
			box.closerPoint1 = Closer3(m, "CloserPoint1", new Vector3(0, 0.8f, -0.2f), new Vector2(2.4f, 1.2f), 2f);
			box.closerPoint2 = Closer3(m, "CloserPoint2", new Vector3(0.3f, -0.4f, -0.3f), new Vector2(1.1f, 0.6f));
			box.closerPoint3 = Closer3(m, "CloserPoint3", new Vector3(-1.2f, -1.2f, 0), new Vector2(0.6f, 0.5f));
			box.closerPoint4 = Closer3(m, "CloserPoint4", new Vector3(1.2f, -1.2f, 0), new Vector2(0.6f, 0.5f));
			box.closerPoint5 = Closer3(m, "CloserPoint5", new Vector3(0.4f, -1.15f, 0), new Vector2(0.6f, 0.7f));
			box.closerPoint6 = Closer3(m, "CloserPoint6", new Vector3(0.5f, 1.8f, 0), new Vector2(1.6f, 0.6f));
			box.topRollerSolved_OtherView = View3(m, "topRollerSolved_OtherView", new Vector3(0, 0.8f, 0));
			box.bothSlidersSolved_OtherView = View3(m, "bothSlidersSolved_OtherView", new Vector3(-1.2f, -0.5f, 0));
			box.coinFound_OtherView = View3(m, "coinFound_OtherView", new Vector3(1.2f, -1.2f, 0));
		}
	
		/// <summary>The pillar's twenty letter buttons, five under each of closer points 2 to 5.</summary>
		static readonly string[][] letters3 =
		{
			new[] { "circle_L", "circle_S", "circle_F", "circle_C", "circle_O" },
			new[] { "circle_J", "circle_T", "circle_R", "circle_Y", "circle_B" },
			new[] { "circle_W", "circle_K", "circle_D", "circleN_R", "circle_E" },
			new[] { "circle_A", "circle_X", "circle_M", "circle_H", "circleN_S" },
		};

		/// <summary>The pillar: the key hole under the top cover (key1 goes in, key2 lies beside
		/// it), the letter buttons, and the bagua board's three rollers over the coin.</summary>
		static void Pillar3()
		{
			Transform m = Machine3("pillar", "pillar");
			Part3(m, "separateCollider", new Vector3(0, -2.2f, 0.5f), new Vector3(0.3f, 0.3f, 0.05f), "col");
			Transform top = Part3(m, "topCover", new Vector3(0, 1.3f, 0), Vector3.zero, "anim:topCover_Open,topCover_Close").transform;
			// key1, once in, is what the player turns the key hole by.
			Part3(top, "key1", new Vector3(-0.5f, 0, -0.1f), new Vector3(0.3f, 0.15f, 0.1f), "hit").layer = LayerMask.NameToLayer("Interactive");
			Part3(top, "key1_pop", new Vector3(-0.5f, 0, -0.2f), new Vector3(0.3f, 0.15f, 0.05f), "grab anim:key1_Pop");
			Part3(top, "key2", new Vector3(0.5f, 0, 0), new Vector3(0.3f, 0.15f, 0.1f), "grab");
			Part3(top, "keyHole", new Vector3(-0.5f, 0, 0.05f), new Vector3(0.3f, 0.3f, 0.1f), "smooth:y:90");
			for (int g = 0; g < letters3.Length; g++)
				for (int i = 0; i < 5; i++)
				{
					string name = letters3[g][i];
					GameObject button = Part3(m, name, new Vector3(-3 + 2 * g + (i - 2) * 0.3f, (i % 2) * 0.3f - 0.15f, 0), new Vector3(0.2f, 0.2f, 0.1f), "anim:" + name + "_up," + name + "_down");
					Interactive3(button, new Vector3(0.2f, 0.2f, 0.1f), RigidbodyConstraints.FreezeAll);
					Add<PressRigidbody>(button).whichCameraSystem = "CameraSystem-pillar";
				}
			Transform bagua = Part3(m, "baguaBoard", new Vector3(0, -1.5f, 0), Vector3.zero, "anim:bagua_Open").transform;
			foreach (var (name, x) in new[] { ("centerRoller", -0.5f), ("innerRoller", 0f), ("outerRoller", 0.5f) })
				Across3(Part3(bagua, name, new Vector3(x, 0.15f, 0), new Vector3(0.4f, 0.3f, 0.18f), "locker:z:8"));
			Part3(bagua, "coin", new Vector3(0, -0.35f, 0), new Vector3(0.3f, 0.2f, 0.1f), "grab");

			var pillar = Add<PillarBehavior>(m.gameObject);
			pillar.smoothOrbitCam = systems3["pillar"];
			pillar.CloserPoint1 = Closer3(m, "CloserPoint1", new Vector3(-0.5f, 1.3f, -0.2f), new Vector2(0.7f, 0.6f));
			GameObject[] groups = new GameObject[4];
			for (int g = 0; g < 4; g++)
				groups[g] = Closer3(m, "CloserPoint" + (g + 2), new Vector3(-3 + 2 * g, 0, 0), new Vector2(1.5f, 0.7f));
			pillar.CloserPoint2 = groups[0]; pillar.CloserPoint3 = groups[1]; pillar.CloserPoint4 = groups[2]; pillar.CloserPoint5 = groups[3];
			pillar.CloserPoint6 = Closer3(m, "CloserPoint6", new Vector3(0.5f, 1.3f, 0), new Vector2(0.6f, 0.5f));
			pillar.CloserPoint7 = Closer3(m, "CloserPoint7", new Vector3(0, -1.5f, 0), new Vector2(1.7f, 0.9f));
			pillar.alphaSolved_OtherView = View3(m, "alphaSolved_OtherView", new Vector3(0, 1.3f, 0));
			pillar.observeCamera_PiscesBox = ObserveCamera("observeCamera_PiscesBox", systems3["piscesBox"].targetObject.transform.position + new Vector3(0, 1, -5), Vector3.zero);
		}
	
		/// <summary>A part turning about the screen's x axis: its z axis laid along x.</summary>
		static GameObject Across3(GameObject part)
		{
			part.transform.localRotation = Quaternion.Euler(0, 90, 0);
			return part;
		}

		/// <summary>The shelf: the stick, the four-digit pads, the key2 and key4 holes, three rows
		/// of rollers, the driller key hole, the drawers with the lens and the sunny key, the nine
		/// stamps, and the compass behind the bottom doors.</summary>
		static void Shelf3()
		{
			Transform m = Machine3("shelf", "shelf");
			Vector3 roller = new Vector3(0.3f, 0.3f, 0.18f), pad = new Vector3(0.15f, 0.15f, 0.1f);
			Part3(m, "stick", new Vector3(-3.3f, 1.6f, 0), new Vector3(0.3f, 0.12f, 0.1f), "slide:x:0.5:0.5");
			for (int i = 0; i < 4; i++)
				Part3(m, "numPad" + (i + 1), new Vector3(-2.4f + 0.3f * i, 1.4f, 0), pad, "slide:y:0:0.6");
			Across3(Part3(m, "key2", new Vector3(-0.5f, 1.6f, 0), new Vector3(0.3f, 0.15f, 0.15f), "hit smooth:z:90 kinematic"));
			Across3(Part3(m, "top_Roller1", new Vector3(0.3f, 1.6f, 0), roller, "locker:z:10"));
			Across3(Part3(m, "top_Roller2", new Vector3(0.55f, 1.6f, 0), roller, "locker:z:10"));
			Part3(m, "drillerKey", new Vector3(1.5f, 1.6f, 0), new Vector3(0.3f, 0.15f, 0.1f), "hit");
			for (int i = 0; i < 3; i++)
				Across3(Part3(m, "mid_Roller" + (i + 1), new Vector3(2.5f + 0.25f * i, 1.6f, 0), roller, "locker:z:10"));
			Transform drawer2 = Part3(m, "drawer2", new Vector3(-3.0f, 0.3f, 0.1f), Vector3.zero, "anim:drawer2_Open,drawer2_Close").transform;
			Part3(drawer2, "lens", new Vector3(0, 0, -0.1f), new Vector3(0.3f, 0.3f, 0.1f), "grab");
			for (int i = 0; i < 5; i++)
				Across3(Part3(m, "r_Roller" + (i + 1), new Vector3(-1.9f + 0.25f * i, 0.3f, 0), roller, "locker:z:10"));
			Transform drawer3 = Part3(m, "drawer3", new Vector3(0.4f, 0.3f, 0.1f), Vector3.zero, "anim:drawer3_Open,drawer3_Close").transform;
			Part3(drawer3, "sunnyKey", new Vector3(0, 0, -0.1f), new Vector3(0.3f, 0.3f, 0.1f), "grab");
			Across3(Part3(m, "key4", new Vector3(1.4f, 0.3f, 0), new Vector3(0.3f, 0.15f, 0.15f), "hit smooth:z:90 kinematic"));
			Transform compass = Part3(m, "compass", new Vector3(2.8f, 0.3f, 0), new Vector3(0.3f, 0.3f, 0.1f), "grab").transform;
			Part3(compass, "pointer", Vector3.zero, Vector3.zero, "render");
			foreach (string door in new[] { "doorLeft", "doorRight", "sliderDoor1", "sliderDoor2", "sliderDoor3", "spinDoor1", "spinDoor2", "spinDoor3", "drawer1", "doorBottom_Left", "doorBottom_Right" })
				Part3(m, door, new Vector3(0, 0, 0.5f), Vector3.zero, "anim:" + door + "_Open," + door + "_Close");
			// The stamps move in the y-z plane of their parent, which is seen from the side (the
			// closer point 11 looks along x): the drag's push along world x (TouchDrag_Rigidbody's
			// shelf nudge) is then a push in depth only.
			Transform stamps = Go("stamps", m).transform;
			stamps.localPosition = new Vector3(-0.5f, -2.4f, 0);
			stamps.localScale = Vector3.one * 2;
			for (int i = 0; i < 9; i++)
			{
				GameObject stamp = Go("stamp" + (i + 1), stamps);
				// In the lower grid, where the shelf puts them back (its chessListPositions).
				stamp.transform.localPosition = new Vector3(-0.3308f, 0.629f - 0.159f * (i / 3), -0.2148f - 0.159f * (i % 3));
				Interactive3(stamp, new Vector3(0.01f, 0.12f, 0.12f), RigidbodyConstraints.FreezeRotation);
				stamp.AddComponent<MeshRenderer>();
				Add<TouchDrag_Rigidbody>(stamp).whichCameraSystem = "CameraSystem-shelf";
			}

			var shelf = Add<ShelfBehavior>(m.gameObject);
			shelf.smoothOrbitCam = systems3["shelf"];
			Vector3[] spots =
			{
				new Vector3(-3.3f, 1.6f, 0), new Vector3(-1.95f, 1.5f, 0), new Vector3(-0.5f, 1.6f, 0), new Vector3(0.45f, 1.6f, 0),
				new Vector3(1.5f, 1.6f, 0), new Vector3(2.75f, 1.6f, 0), new Vector3(-3.0f, 0.3f, -0.1f), new Vector3(-1.4f, 0.3f, 0),
				new Vector3(0.4f, 0.3f, -0.1f), new Vector3(1.4f, 0.3f, 0), Vector3.zero /* 11: below */, new Vector3(2.8f, 0.3f, 0),
			};
			Vector2[] sizes =
			{
				new Vector2(0.8f, 0.5f), new Vector2(1.3f, 0.7f), new Vector2(0.6f, 0.5f), new Vector2(0.7f, 0.5f),
				new Vector2(0.6f, 0.5f), new Vector2(0.9f, 0.5f), new Vector2(0.6f, 0.5f), new Vector2(1.4f, 0.5f),
				new Vector2(0.6f, 0.5f), new Vector2(0.6f, 0.5f), Vector2.zero, new Vector2(0.6f, 0.5f),
			};
			for (int i = 0; i < 12; i++)
				if (i != 10) Set(shelf, "CloserPoint" + (i + 1), Closer3(m, "CloserPoint" + (i + 1), spots[i], sizes[i]));
			// The stamps' closer point: the middle of their two grids, seen from the left.
			shelf.CloserPoint11 = View(systems3["shelf"], "CloserPoint11", m.position + new Vector3(-1.16f, -0.97f, -0.75f), new Vector3(0, 90, 0), 2.2f, new Vector3(0.05f, 1.8f, 1.0f));
			shelf.key2Solved_OtherView = View3(m, "key2Solved_OtherView", new Vector3(0, 1.6f, 0));
			shelf.circle5Solved_OtherView = View3(m, "circle5Solved_OtherView", new Vector3(-0.7f, 0.3f, 0));
			shelf.threeRollerSolved_OtherView = View3(m, "threeRollerSolved_OtherView", new Vector3(0, 1, 0));
			shelf.key4Solved_OtherView = View3(m, "key4Solved_OtherView", new Vector3(1.4f, -0.5f, 0));
		}
	
		/// <summary>The last mechanism: the compass slot, the diamond holder, the two round covers
		/// holding the X halves, and the X holder where the halves make the X key.</summary>
		static void LastMechanism3()
		{
			Transform m = Machine3("lastMechanism", "lastMechanism");
			Transform compass = Part3(m, "compass", new Vector3(-2, 0, 0), new Vector3(0.4f, 0.4f, 0.1f), "hit").transform;
			Part3(compass, "pointer", Vector3.zero, Vector3.zero, "render anim:pointer_Spins");
			Transform diamondHolder = Part3(m, "diamondHolder", new Vector3(0, 1.2f, 0.1f), Vector3.zero, "anim:diamondHolder_Pop").transform;
			Part3(diamondHolder, "diamond", new Vector3(0, 0, -0.1f), new Vector3(0.3f, 0.3f, 0.1f), "hit");
			Transform cover2 = Part3(m, "roundCover2", new Vector3(-0.8f, -1.2f, 0.1f), Vector3.zero, "anim:roundCover2_Open").transform;
			Part3(cover2, "xBottom", new Vector3(0, 0, -0.1f), new Vector3(0.3f, 0.2f, 0.1f), "grab");
			Transform cover3 = Part3(m, "roundCover3", new Vector3(0.8f, -1.2f, 0.1f), Vector3.zero, "anim:roundCover3_Open").transform;
			Part3(cover3, "xTop", new Vector3(0, 0, -0.1f), new Vector3(0.3f, 0.2f, 0.1f), "grab");
			Part3(m, "roundCover4", new Vector3(-2, 0, 0.3f), Vector3.zero, "anim:roundCover4_Open");
			Transform xHolder = Part3(m, "xHolder", new Vector3(2.2f, 0.3f, 0.1f), Vector3.zero, "anim:xHolder_Open").transform;
			Part3(xHolder, "xKey", new Vector3(0, 0.3f, -0.1f), new Vector3(0.3f, 0.2f, 0.1f), "grab anim:xKey_Pop");
			Part3(xHolder, "xTop2", new Vector3(0.2f, -0.1f, -0.1f), new Vector3(0.3f, 0.2f, 0.1f), "hit");
			Part3(xHolder, "xBottom2", new Vector3(-0.2f, -0.1f, -0.1f), new Vector3(0.3f, 0.2f, 0.1f), "hit");

			var last = Add<LastMechanismBehavior>(m.gameObject);
			last.smoothOrbitCam = systems3["lastMechanism"];
			last.CloserPoint1 = Closer3(m, "CloserPoint1", new Vector3(-2, 0, 0), new Vector2(0.7f, 0.7f));
			last.CloserPoint2 = Closer3(m, "CloserPoint2", new Vector3(-0.8f, -1.2f, 0), new Vector2(0.6f, 0.5f));
			last.CloserPoint3 = Closer3(m, "CloserPoint3", new Vector3(0, 1.2f, 0), new Vector2(0.6f, 0.6f));
			last.CloserPoint4 = Closer3(m, "CloserPoint4", new Vector3(0.8f, -1.2f, 0), new Vector2(0.6f, 0.5f));
			last.CloserPoint5 = Closer3(m, "CloserPoint5", new Vector3(2.2f, 0.35f, 0), new Vector2(0.9f, 0.8f));
			last.compassFound_OtherView = View3(m, "compassFound_OtherView", new Vector3(0, 0.3f, 0));
		}

		/// <summary>The items that do something in the close-up viewer: the sunny key, whose button
		/// opens its petals, and the wing, from which the diamond is taken.</summary>
		static void Exhibits3(LevelScene level)
		{
			partSystem = "objView";
			Hud hud = level.hud;
			Transform sunny = Go("sunnyKey", level.exDynamicObjects.transform).transform;
			Add<AudioSource>(sunny.gameObject).playOnAwake = false;
			// each press turns the key (SunnyKeyBehavior), so the button takes repeated touches
			Part3(sunny, "sunnyKeyButton", new Vector3(0, 0, -0.3f), new Vector3(0.6f, 0.6f, 0.2f), "touch anim:btn_Press").GetComponent<Touch_Rigidbody>().repeatTouch = true;
			Part3(sunny, "triangle", new Vector3(0, 1, 0), Vector3.zero, "anim:tri_Open,tri_Close");
			for (int i = 1; i < 12; i++)
				Part3(sunny, "triangle" + i, new Vector3(0, 1, 0), Vector3.zero, "anim:tri" + i + "_Open,tri" + i + "_Close");
			var sunnyKey = Add<SunnyKeyBehavior>(sunny.gameObject);
			sunnyKey.smoothOrbitCam = level.objView;
			sunnyKey.frame1A = hud.framesA[0]; sunnyKey.frame2A = hud.framesA[1]; sunnyKey.frame3A = hud.framesA[2]; sunnyKey.frame4A = hud.framesA[3]; sunnyKey.frame5A = hud.framesA[4];

			Transform wing = Go("wing", level.exDynamicObjects.transform).transform;
			Add<AudioSource>(wing.gameObject).playOnAwake = false;
			Part3(wing, "diamond", new Vector3(0, 0, -0.3f), new Vector3(0.6f, 0.6f, 0.2f), "grab").GetComponent<GrabIt_Rigidbody>().wingDiamondOnly = true;
			var wingBehavior = Add<WingBehavior>(wing.gameObject);
			wingBehavior.smoothOrbitCam = level.objView;
			wingBehavior.frame1A = hud.framesA[0]; wingBehavior.frame2A = hud.framesA[1]; wingBehavior.frame3A = hud.framesA[2]; wingBehavior.frame4A = hud.framesA[3]; wingBehavior.frame5A = hud.framesA[4];
		}
	}
}
