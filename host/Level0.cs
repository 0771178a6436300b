// The host's Level0: the kids room with its manager, swiper rig and paths, the table and the pound machine, the intro and the tutorial.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		const int Interactive = 8;
		const RigidbodyConstraints TurnAboutY = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		const RigidbodyConstraints TurnAboutZ = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;

		/// <summary>The pound machine stands at (4, 0, 12) with its front turned to the room's
		/// middle (its local -z looks along world -x); its parts, in its own space: name, place,
		/// collider size.</summary>
		static readonly Vector3 PoundAt = new Vector3(4, 0, 12), PoundTurn = new Vector3(0, 90, 0);
		static readonly (string name, Vector3 at, Vector3 size)[] PoundViews =
		{
			("CloserPoint1", new Vector3(-1.5f, 2.2f, 0), new Vector3(1, 3, 1)),
			("CloserPoint2", new Vector3(0.5f, 2.2f, 0), new Vector3(1.6f, 0.8f, 0.8f)),
			("CloserPoint3", new Vector3(2.2f, 2.2f, 0), new Vector3(0.8f, 0.8f, 0.8f)),
			("CloserPoint4", new Vector3(2.2f, 0.8f, 0), new Vector3(0.8f, 0.8f, 0.8f)),
			("topDiscSolved_OtherView", new Vector3(-0.5f, 2.2f, 0), Vector3.zero),
			("rollersSolved_OtherView", new Vector3(1.3f, 1.8f, 0), Vector3.zero),
		};
		/// <summary>Animated children and their clips.</summary>
		static readonly (string name, string[] clips)[] PoundAnimated =
		{
			("door1", new[] { "door1_Open" }), ("door2", new[] { "door2_Open", "door2_Close" }),
			("door3", new[] { "door3_Open" }), ("door4", new[] { "door4_Open" }), ("animMech", new[] { "animMech_Spin" }),
		};

		static partial void Level0(LevelScene level)
		{
			Hud hud = level.hud;
			var project = Add<LevelProject5>(level.manager);
			var movement = Add<MovementScript5>(level.manager);

			// The camera systems: the pound machine, the table, the close-up viewer.
			Transform pound = Go("PoundMachine").transform;
			pound.position = PoundAt;
			pound.rotation = Quaternion.Euler(PoundTurn);
			SmoothOrbitCam poundSystem = CameraSystem("poundingMachine", pound.TransformPoint(new Vector3(0.5f, 2f, 0)), PoundTurn + new Vector3(10, 0, 0), 6f);
			SmoothOrbitCam tableSystem = CameraSystem("table", new Vector3(-4, 0.8f, 10), new Vector3(30, 0, 0), 4f);

			// The swiper rig in the room's middle, and the paths from there.
			Transform start = Point("startPoint", new Vector3(0, 1.6f, 0), Vector3.zero);
			var swiper = SwiperRig<NewSwiperRotation5>(start, level.manager);
			Camera swiperCam = swiper.GetComponentInChildren<Camera>();
			// The swiper camera is the "old scene" camera that the intro switches on at its end.
			swiperCam.enabled = false;
			swiperCam.GetComponent<AudioListener>().enabled = false;
			CameraPathAnimator toPound = Path("poundingMachine", start, OrbitPose("poundEnd_OtherView1", poundSystem), poundSystem, new Vector3(2, 1.6f, 7));
			CameraPathAnimator toTable = Path("table", start, OrbitPose("tableEnd_OtherView1", tableSystem), tableSystem, new Vector3(-3, 1.2f, 7));
			CameraPathAnimator finish = Path("finish_360", start, Point("finish_360View", new Vector3(0, 2, 24), Vector3.zero), null, Vector3.zero, new Vector3(0, 2, 12));
			GameObject door = Go("DoorFinal_Out");
			door.tag = "touchable";
			door.transform.position = new Vector3(0, 2, 20);
			door.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);

			movement.activate = true;
			movement.cameraPath1 = toPound;
			movement.cameraPath2 = toTable;
			movement.cameraPath3 = finish;
			movement.cameraParentForSwiper = swiper.gameObject;
			movement.dummyCamera = Go("dummyCamera");
			poundSystem.colliderForCameraPath = TriggerOf("poundingMachine");
			tableSystem.colliderForCameraPath = TriggerOf("table");

			WireLevelProject(project, level);
			project.CameraSystem_poundingMachine = poundSystem.gameObject;
			project.cam_poundingMachine = poundSystem.GetComponentInChildren<Camera>();
			project.CameraSystem_table = tableSystem.gameObject;
			project.cam_table = tableSystem.GetComponentInChildren<Camera>();

			PoundMachineBehavior machine = PoundMachine(pound, poundSystem);
			Go("keyB1", level.exDynamicObjects.transform);

			// The drone on the rig: its chapter title, the cameras it cuts to, the toolbar it shows.
			var drone = Add<CargoDrone0Behavior>(swiper.transform.GetChild(0).gameObject);
			Add<AudioSource>(drone.gameObject).playOnAwake = false;
			drone.swiperCameraForParent = swiper.gameObject;
			drone.chapter = Label("Chapter", hud.canvas, 640, 400, "Chapter 0", false).gameObject;
			drone.chapter.GetComponent<Text>().raycastTarget = false;
			drone.swiperCam = swiperCam;
			drone.observeCamera_finish = Go("observeCamera_finish").AddComponent<Camera>();
			drone.observeCamera_finish.enabled = false;
			GameObject observe = Go("observeCamera_drone1");
			drone.observeCamera_drone1 = observe.AddComponent<Camera>();
			drone.observeCamera_drone1.enabled = false;
			Image bar = hud.toolBar.AddComponent<Image>();
			bar.raycastTarget = false;
			drone.ToolBar = hud.toolBar;
			drone.frame1 = hud.frames[0].gameObject; drone.frame1A = hud.framesA[0].gameObject;
			drone.frame2 = hud.frames[1].gameObject; drone.frame2A = hud.framesA[1].gameObject;
			drone.frame3 = hud.frames[2].gameObject; drone.frame3A = hud.framesA[2].gameObject;
			drone.frame4 = hud.frames[3].gameObject; drone.frame4A = hud.framesA[3].gameObject;
			drone.frame5 = hud.frames[4].gameObject; drone.frame5A = hud.framesA[4].gameObject;
			// The toolbar is hidden until the intro ends (or the drone's Start finds it seen).
			foreach (Image image in hud.frames.Concat(hud.framesA).Concat(new[] { bar })) image.enabled = false;
			// On the way out the drone's path cuts to the finish camera, then to the black fade.
			finish.AddEvent(0.5f, drone.gameObject, "OnChangeCamera1");
			finish.AddEvent(1f, drone.gameObject, "OnChangeScene");
			hud.fadeOut.droneSound = swiper.transform.GetChild(1).gameObject;
			hud.fadeOut.poundingMachineAnimMech = pound.Find("animMech").gameObject;
			Add<DroneWhoosh>(Sound(Go("DroneWhoosh"), "whoosh"));
			swiper.transform.GetChild(1).GetComponent<AudioSource>().clip.name = "drone";

			Intro(hud, poundSystem, tableSystem, swiperCam, drone, observe, swiper.transform.GetChild(1).gameObject);
		}

		/// <summary>The orbit camera's pose at its first view: where a path to it ends.</summary>
		static Transform OrbitPose(string name, SmoothOrbitCam system)
		{
			Transform view = system.otherView1.transform;
			float distance = system.otherView1.GetComponent<SmoothOrbitViewchanger2>().Distance;
			return Point(name, view.position + view.rotation * new Vector3(0, 0, -distance), view.rotation.eulerAngles);
		}

		/// <summary>A sound of its own on the object, by the clip's name.</summary>
		static GameObject Sound(GameObject go, string clip)
		{
			var source = Add<AudioSource>(go);
			source.playOnAwake = false;
			source.clip = new AudioClip { name = clip, length = ClipLength };
			return go;
		}

		static GameObject TriggerOf(string name)
		{
			return Object.FindObjectsOfType<BoxCollider>().First(c => c.name == name).gameObject;
		}

		/// <summary>The pound machine: five top discs, three rollers, the key and its lock, the
		/// doors and the spinning mechanism, and its views.</summary>
		static PoundMachineBehavior PoundMachine(Transform pound, SmoothOrbitCam system)
		{
			Add<AudioSource>(pound.gameObject).playOnAwake = false;
			var views = new Dictionary<string, GameObject>();
			foreach (var v in PoundViews)
				views[v.name] = View(system, v.name, pound.TransformPoint(v.at), PoundTurn, v.size == Vector3.zero ? 4f : 3f, v.size);
			for (int i = 0; i < 5; i++)
			{
				Transform disc = Part("topDisc" + (i + 1), pound, new Vector3(-1.5f, 1f + 0.6f * i, 0), new Vector3(0.5f, 0.2f, 0.5f), TurnAboutY);
				var locker = Add<RotateLikeLocker>(disc.gameObject);
				locker.rotateXYZ = "y"; locker.angles = 8; locker.range = 20;
			}
			for (int i = 0; i < 3; i++)
			{
				// A roller turns about the machine's x axis: its own z.
				Transform roller = Part("roller" + (i + 1), pound, new Vector3(0.5f * i, 2.2f, 0), new Vector3(0.5f, 0.5f, 0.3f), TurnAboutZ);
				roller.localRotation = Quaternion.Euler(0, 90, 0);
				var locker = Add<RotateLikeLocker>(roller.gameObject);
				locker.rotateXYZ = "z"; locker.angles = 8; locker.range = 20;
				Add<BlockPointerBehavior>(Sound(roller.gameObject, "rollerTurn"));
				roller.GetComponent<Collider>().enabled = false;
			}
			GameObject keyB1 = Go("keyB1", pound);
			keyB1.transform.localPosition = new Vector3(2.2f, 2.2f, 0);
			keyB1.layer = Interactive;
			keyB1.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.2f, 0.2f);
			keyB1.GetComponent<Collider>().enabled = false;
			keyB1.AddComponent<MeshRenderer>();
			keyB1.AddComponent<Rigidbody>().isKinematic = true;
			Add<GrabIt_Rigidbody>(keyB1).whichCameraSystem = system.name;
			// The key in the lock: its bow stands up from the pivot it turns about.
			Transform lockKey = Part("keyB1_R", pound, new Vector3(2.2f, 0.8f, 0), new Vector3(0.15f, 0.5f, 0.1f), TurnAboutZ);
			lockKey.GetComponent<BoxCollider>().center = new Vector3(0, 0.25f, 0);
			lockKey.tag = "hitable";
			lockKey.gameObject.AddComponent<MeshRenderer>();
			lockKey.GetComponent<Rigidbody>().isKinematic = true;
			Add<CheckWasHit>(lockKey.gameObject);
			Add<RotateLikeSmooth>(lockKey.gameObject).setRotZMax = 90;
			// The plate round the lock takes a drop for the key it holds.
			GameObject plate = Go("keyHole", pound);
			plate.transform.localPosition = new Vector3(2.2f, 0.8f, 0.2f);
			plate.tag = "hitable";
			plate.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
			Add<TargetIsChild>(plate).child = lockKey;
			foreach (var a in PoundAnimated)
			{
				var animation = Go(a.name, pound).AddComponent<Animation>();
				foreach (string clip in a.clips) animation.AddClip(new AnimationClip { length = ClipLength }, clip);
			}
			Camera door4 = Go("observeCamera_door4").AddComponent<Camera>();
			door4.enabled = false;
			door4.gameObject.AddComponent<AudioListener>().enabled = false;

			var machine = Add<PoundMachineBehavior>(pound.gameObject);
			machine.smoothOrbitCam = system;
			machine.CloserPoint1 = views["CloserPoint1"];
			machine.CloserPoint2 = views["CloserPoint2"];
			machine.CloserPoint3 = views["CloserPoint3"];
			machine.CloserPoint4 = views["CloserPoint4"];
			machine.topDiscSolved_OtherView = views["topDiscSolved_OtherView"];
			machine.rollersSolved_OtherView = views["rollersSolved_OtherView"];
			machine.observeCamera_door4 = door4;
			return machine;
		}

		/// <summary>A part turned by a finger: collider, body held to one axis, drag, on the
		/// Interactive layer, seen by the pound machine's camera.</summary>
		static Transform Part(string name, Transform machine, Vector3 at, Vector3 size, RigidbodyConstraints constraints)
		{
			GameObject part = Go(name, machine);
			part.transform.localPosition = at;
			part.layer = Interactive;
			part.AddComponent<BoxCollider>().size = size;
			part.AddComponent<Rigidbody>().constraints = constraints;
			var drag = Add<DragRigidbody>(part);
			drag.whichCameraSystem = "CameraSystem-poundingMachine";
			drag.whichCamera = "Camera-poundingMachine";
			return part.transform;
		}

		/// <summary>One step of the intro: an object whose clip ends with the event that moves
		/// AnimationManager on.</summary>
		static GameObject IntroStep(string name, Transform parent, string clip, bool camera, params (float at, string method, string text)[] events)
		{
			GameObject step = Go(name, parent);
			if (camera)
			{
				step.AddComponent<Camera>().enabled = false;
				step.GetComponent<Camera>().depth = 1;
			}
			if (clip == null) return step;
			var animationClip = new AnimationClip { length = ClipLength };
			foreach (var e in events) animationClip.AddEvent(new AnimationEvent { time = e.at, functionName = e.method, stringParameter = e.text });
			animationClip.AddEvent(new AnimationEvent { time = ClipLength, functionName = "OnAnimationEnd" });
			step.AddComponent<Animation>().AddClip(animationClip, clip);
			Add<AnimationEnd>(step).animationName = clip;
			return step;
		}

		/// <summary>The modern kids room intro (door, the cameras on the door and the drone, the
		/// cuts between the rooms), its subtitles and sounds, and the tutorial panel it opens.</summary>
		static void Intro(Hud hud, SmoothOrbitCam pound, SmoothOrbitCam table, Camera swiperCam, CargoDrone0Behavior drone, GameObject observe, GameObject droneSound)
		{
			Text subtitle = Label("Subtitle", hud.canvas, 640, 120, "");
			subtitle.raycastTarget = false;
			Add<AudioSource>(subtitle.gameObject).playOnAwake = false;
			Image panel = Ui("TutorBG", hud.canvas, 640, 620, 900, 120).AddComponent<Image>();
			panel.enabled = panel.raycastTarget = false;
			Text title = Label("t_Title", panel.transform, 640, 660, "Tutorial");
			Text barText = Label("t_Bar", panel.transform, 640, 640, "");
			Text content = Label("t_Content", panel.transform, 640, 600, "");
			foreach (Text t in new[] { title, barText, content }) t.enabled = t.raycastTarget = false;
			var tutor = Add<TutorBGBehavior>(panel.gameObject);
			tutor.smoothOrbitCam = pound;
			tutor.colliderForPoundingMachine = pound.colliderForCameraPath;
			tutor.colliderForTable = table.colliderForCameraPath;
			tutor.t_Title = title.gameObject; tutor.t_Bar = barText.gameObject; tutor.t_Content = content.gameObject;

			GameObject room = Go("ModernKidsRoom");
			Add<AudioSource>(room).playOnAwake = false;
			GameObject doorStep = IntroStep("Door", room.transform, "Door_Open", false);
			GameObject lookDoor = IntroStep("CameraLookDoor", room.transform, "CameraLookDoor_Anim", true);
			lookDoor.GetComponent<Camera>().enabled = true;
			GameObject self = IntroStep("CargoDroneSelf", room.transform, "CargoDroneSelf_Anim", false,
				(0.1f, "showSubtitle", "Where am I?"), (0.4f, "hideSubtitle", null),
				(0.5f, "playSoundForShootLaser", null), (0.5f, "ForCargoDroneOnly", null));
			GameObject lookDrone = IntroStep("CameraLookDrone", room.transform, "CameraLookDrone_Anim", true);
			GameObject jump = IntroStep("CameraJump", room.transform, null, true);
			GameObject self2 = Go("CargoDroneSelf2", room.transform, false);
			Add<CargoDroneSelf2Behavior>(self2);
			GameObject shooter = Go("Shooter", self.transform);
			Add<MultiShooter>(shooter);

			var cut = Add<CameraJumpBehavior>(jump);
			cut.subtitle = subtitle;
			cut.cargoDrone = drone.gameObject;
			cut.oldSceneCam = swiperCam;
			Add<TransitionOnlyBehavior>(Sound(Go("TransitionSound"), "transition")).cameraJump = jump;

			var manager = Add<AnimationManager>(room);
			Set(manager, "animObjects", new List<GameObject> { doorStep, lookDoor, self, lookDrone, jump });
			manager.smoothOrbitCam = pound;
			manager.CargoDroneSelf2 = self2.transform;
			manager.CameraLookDoor = lookDoor.GetComponent<Camera>();
			manager.CameraLookDrone = lookDrone.GetComponent<Camera>();
			manager.CameraJump = jump.GetComponent<Camera>();
			manager.Shooter = shooter;

			// The sounds of the drone's shot, and, at the end of the camera's look at the drone
			// after the intro, the end of the tense music that opens the tutorial.
			foreach (GameObject sounding in new[] { self, observe })
			{
				var play = Add<PlaySoundInAnimation>(Sound(sounding, "laser"));
				play.subtitle = subtitle;
				play.droneSound = droneSound;
				play.tutorial_background = panel.gameObject;
				play.tutorial_title = title.gameObject;
				play.tutorial_bar = barText.gameObject;
				play.tutorial_content = content.gameObject;
			}
			var look = new AnimationClip { length = ClipLength };
			look.AddEvent(new AnimationEvent { time = ClipLength, functionName = "stopTenseMusic" });
			observe.AddComponent<Animation>().AddClip(look, "observeCamera_cargoDrone1_playAnim");
		}
	}
}
