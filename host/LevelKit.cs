// The host's building blocks of a level scene: the HUD that every LevelProject wires (toolbar,
// item pop-ups, back button, fades), orbit camera systems with their views, the close-up item
// viewer, camera paths with the colliders that start them, and the swiper rig.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The level's UI: what LevelProject*, DragUI, GrabIt_Rigidbody and the fades look up.</summary>
		internal sealed class Hud
		{
			public Transform canvas;
			public GameObject toolBar;
			public readonly Image[] frames = new Image[5], framesA = new Image[5];
			public Image displayObtainObject, displayObjectDescription, backToNormal, screenFadeInObject, screenFadeInWhite, screenFadeInBlack;
			public Text textObjectDescription;
			public Btn_BackToNormal back;
			public ScreenFadeOut fadeOut;
		}

		/// <summary>The level's canvas with the toolbar (frame1..5 and the drag overlays frame1A..5A),
		/// the item pop-ups, the close-up view's back button, and the white fade-in and black
		/// fade-out covers (the latter off until a drone's scene change turns it on).</summary>
		static Hud LevelHud(Transform canvas)
		{
			var hud = new Hud { canvas = canvas };
			Add<LoadingScreenManager2>(canvas.gameObject);
			hud.toolBar = Go("ToolBar", canvas);
			for (int i = 0; i < 5; i++)
			{
				float x = 440 + 100 * i;
				hud.frames[i] = Ui("frame" + (i + 1), hud.toolBar.transform, x, 60, 90, 90).AddComponent<Image>();
				Add<ObjectsInToolBar>(hud.frames[i].gameObject);
				GameObject overlay = Ui("frame" + (i + 1) + "A", hud.toolBar.transform, x, 60, 90, 90);
				hud.framesA[i] = overlay.AddComponent<Image>();
				Add<AudioSource>(overlay).playOnAwake = false;
				Add<DragUI>(overlay).frameNum = i;
			}
			hud.displayObtainObject = Ui("displayObtainObject", canvas, 640, 400, 200, 200).AddComponent<Image>();
			hud.displayObtainObject.raycastTarget = false;
			Add<ObjectsInDisplay>(hud.displayObtainObject.gameObject);
			hud.displayObjectDescription = Ui("displayObjectDescription", canvas, 640, 250, 600, 80).AddComponent<Image>();
			hud.displayObjectDescription.raycastTarget = false;
			Add<DescriptionInDisplay>(hud.displayObjectDescription.gameObject);
			hud.textObjectDescription = Label("textObjectDescription", canvas, 640, 250, "");
			hud.textObjectDescription.raycastTarget = false;
			Add<TextDescriptionInDisplay>(hud.textObjectDescription.gameObject);
			hud.backToNormal = Ui("backToNormal", canvas, 1200, 660, 100, 80).AddComponent<Image>();
			Add<AudioSource>(hud.backToNormal.gameObject).playOnAwake = false;
			hud.back = Add<Btn_BackToNormal>(hud.backToNormal.gameObject);
			hud.screenFadeInObject = Cover("screenFadeInObject", canvas, false);
			hud.screenFadeInWhite = Cover("screenFadeInWhite", canvas);
			Add<ScreenFadeIn>(hud.screenFadeInWhite.gameObject);
			hud.screenFadeInBlack = Cover("screenFadeInBlack", canvas, false);
			hud.fadeOut = Add<ScreenFadeOut>(hud.screenFadeInBlack.gameObject);
			hud.fadeOut.canvas = canvas.gameObject;
			return hud;
		}

		/// <summary>An orbit camera system "CameraSystem-x" with its camera "Camera-x", the pivot it
		/// turns around, and its first-layer view "OtherView1" looking at `at` from `eulers` at
		/// `distance`. Its Dyna view makes the level ready once the first move has ended.</summary>
		internal static SmoothOrbitCam CameraSystem(string x, Vector3 at, Vector3 eulers, float distance = 10f)
		{
			GameObject system = Go("CameraSystem-" + x);
			GameObject camera = Go("Camera-" + x, system.transform);
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			var orbit = Add<SmoothOrbitCam>(system);
			orbit.targetObject = Go("Pivot-" + x);
			orbit.targetObject.transform.position = at;
			orbit.distance = distance;
			orbit.distanceMax = distance * 2f;
			orbit.otherView1 = View(orbit, "OtherView1", at, eulers, distance, Vector3.zero);
			var dyna = Add<SmoothOrbitViewchangerDyna>(orbit.otherView1);
			dyna.smoothOrbitCam = orbit;
			dyna.Distance = distance;
			dyna.xMin = -30; dyna.xMax = 30; dyna.yMin = -20; dyna.yMax = 20;
			return orbit;
		}

		/// <summary>A view of a system: the pose of its camera (looking at `at` from `eulers` at
		/// `distance`), with a collider of that size when it is a closer point to tap.</summary>
		internal static GameObject View(SmoothOrbitCam orbit, string name, Vector3 at, Vector3 eulers, float distance, Vector3 colliderSize)
		{
			GameObject view = Go(name);
			view.transform.position = at;
			view.transform.rotation = Quaternion.Euler(eulers);
			var changer = Add<SmoothOrbitViewchanger2>(view);
			changer.smoothOrbitCam = orbit;
			changer.Distance = distance;
			changer.xMin = -30; changer.xMax = 30; changer.yMin = -20; changer.yMax = 20;
			Add<SmoothOrbitViewchanger>(view);
			if (colliderSize != Vector3.zero) view.AddComponent<BoxCollider>().size = colliderSize;
			return view;
		}

		/// <summary>The close-up item viewer "CameraSystem-objView": its camera and light, the spot
		/// where items are shown, and its default view.</summary>
		internal static SmoothOrbitCam_ObjView ObjView(Vector3 at)
		{
			GameObject system = Go("CameraSystem-objView");
			GameObject camera = Go("Camera-objView", system.transform);
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			camera.AddComponent<Light>();
			var view = Add<SmoothOrbitCam_ObjView>(system);
			view.targetObject = Go("Pivot-objView");
			view.targetObject.transform.position = at;
			view.distance = 5f;
			view.defaultView = Go("DefaultView");
			view.defaultView.transform.position = at;
			var changer = Add<SmoothOrbitViewchanger3>(view.defaultView);
			changer.Distance = 5f;
			changer.xMin = -180; changer.xMax = 180; changer.yMin = -80; changer.yMax = 80;
			return view;
		}

		/// <summary>A camera path from a start to an end pose, through the given points, and the
		/// collider of the same name (at `trigger`) whose tap sends the swiper along it. When it ends
		/// at an orbit system, the system takes over there.</summary>
		internal static CameraPathAnimator Path(string name, Transform start, Transform end, SmoothOrbitCam system, Vector3 trigger, params Vector3[] through)
		{
			GameObject go = Go(name);
			var path = go.AddComponent<CameraPath>();
			path.AddPoint(start.position, start.rotation);
			foreach (Vector3 p in through) path.AddPoint(p, start.rotation);
			path.AddPoint(end.position, end.rotation);
			var animator = go.AddComponent<CameraPathAnimator>();
			var ends = Add<CameraPathStartEnd>(go);
			ends.StartPoint = start;
			ends.EndPoint = end;
			if (system != null)
			{
				ends.CameraSystem = system.gameObject;
				ends.CameraSystem_Camera = system.GetComponentInChildren<Camera>();
				ends.whichCameraSystem = system.name;
			}
			if (trigger != Vector3.zero)
			{
				GameObject collider = Go(name);
				collider.tag = "touchable";
				collider.transform.position = trigger;
				collider.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			}
			return animator;
		}

		/// <summary>A pose for a path's end: a named point at that place and angle.</summary>
		internal static Transform Point(string name, Vector3 at, Vector3 eulers)
		{
			Transform t = Go(name).transform;
			t.position = at;
			t.rotation = Quaternion.Euler(eulers);
			return t;
		}

		/// <summary>The swiper rig: the swiper script on the root, the cargo drone as child 0, the
		/// drone sound as child 1, and the swiper camera.</summary>
		internal static T SwiperRig<T>(Transform startPoint, GameObject levelManager) where T : TouchLogicV2
		{
			GameObject rig = Go("cameraParentForSwiper");
			rig.transform.position = startPoint.position;
			rig.transform.rotation = startPoint.rotation;
			Go("CargoDrone", rig.transform);
			GameObject sound = Go("DroneSound", rig.transform);
			Add<AudioSource>(sound).loop = true;
			Add<DroneSoundBehavior>(sound).levelManager = levelManager;
			GameObject camera = Go("SwiperCamera", rig.transform);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			return Add<T>(rig);
		}
	}
}
