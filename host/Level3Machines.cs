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
		/// say: "render", "col", "grab" (taken into the toolbar), "hit" (an item is dropped on it),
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
						Interactive3(go, size, RigidbodyConstraints.FreezeAll).isKinematic = true;
						go.AddComponent<MeshRenderer>();
						Add<GrabIt_Rigidbody>(go).whichCameraSystem = "CameraSystem-" + partSystem;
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
			paper.transform.localPosition = new Vector3(-98.5f, 90.5f, 0);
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
	}
}
