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
