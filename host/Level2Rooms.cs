// The host's Level2 small rooms entered from the pyramid (the stone pyramid's and Digit4's), sharing the small room's orbit system; each room's views are its children, so they hide with it.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The view's right, up and forward in the top triangle: the sliding stones'
		/// places (StonePyramidBehavior's stonePos) lie in the plane of right and up, at depth -0.242.</summary>
		static readonly Quaternion StoneFace = Quaternion.Euler(0, -60, 0);
		static Vector3 OnStoneFace(float right, float up) { return StoneFace * new Vector3(right, up, -0.242f); }

		/// <summary>The sliding stones' start (StonePyramidBehavior's stonePos and stoneTransform).</summary>
		static readonly (string name, Vector3 at)[] PyramidStones =
		{
			("sq1", new Vector3(0.1525119f, -0.2731843f, -0.2206877f)), ("sq2", new Vector3(0.2171226f, -0.2731843f, -0.1088422f)), ("sq3", new Vector3(0.2812564f, -0.2731843f, 0.002516121f)),
			("sq4", new Vector3(0.1527568f, -0.398684f, -0.2202604f)), ("empty", new Vector3(0.2160984f, -0.398684f, -0.1092991f)), ("sq5", new Vector3(0.28088f, -0.398684f, 0.001664065f)),
			("sq6", new Vector3(0.1524942f, -0.5244085f, -0.2206877f)), ("sq7", new Vector3(0.2171226f, -0.5242972f, -0.1088422f)), ("sq8", new Vector3(0.2812564f, -0.5244085f, 0.002516121f)),
		};

		/// <summary>A part of the stone face, turned to face the view.</summary>
		static GameObject Facing(GameObject go, float turn = 0f)
		{
			go.transform.localRotation = Quaternion.Euler(0, -60, turn);
			return go;
		}

		/// <summary>The stone pyramid's small room: the eye's place between two rollers
		/// (CloserPoint2), and the top triangle's face with the square rock, a roller, a slider and
		/// the eight sliding stones (CloserPoint3), below them the triangle with the mirror key
		/// (CloserPoint4). CloserPoint1 is turned off on entry.</summary>
		static void StonePyramid(SmoothOrbitCam orbit)
		{
			Vector3 at = orbit.targetObject.transform.position;
			Transform root = Go("StonePyramid").transform;
			root.position = at;
			Target("eyeBall", root, new Vector3(0, 0.6f, 0), 0.12f);
			Locker(Dial("leftRoller", root, new Vector3(-0.3f, 0.6f, 0), new Vector3(0.1f, 0, 0), 0.06f, orbit), 6);
			Locker(Dial("rightRoller", root, new Vector3(0.3f, 0.6f, 0), new Vector3(0.1f, 0, 0), 0.06f, orbit), 6);
			GameObject top = Go("topTriangle", root);
			Clips(top, "topTriangle_Up", "topTriangle_Spin1", "topTriangle_Spin2", "topTriangle_Down");
			// The rock lies at 45 degrees (as Start turns it) and is solved when turned back to 0.
			GameObject rock = Facing(Dial("squareRock", top.transform, OnStoneFace(-0.05f, -0.1f), new Vector3(0.1f, 0, 0), 0.06f, orbit), 45);
			var smooth = Add<RotateLikeSmooth>(rock);
			smooth.setRotZMin = 45;
			smooth.setRotZMax = 0;
			Clips(rock, "squareRock_Pressed");
			Locker(Facing(Dial("roller", top.transform, OnStoneFace(0.12f, -0.1f), new Vector3(0.1f, 0, 0), 0.06f, orbit)), 8);
			// The slider runs up and down half a unit each way; the solved place is setSliderSolved's y.
			GameObject slider = Facing(Slider("slider", top.transform, OnStoneFace(0.32f, 0) + new Vector3(0, -0.437f, 0), 1, 0.06f, orbit));
			slider.GetComponent<Rigidbody>().isKinematic = false;
			var track = Add<TranslateStartEnd>(slider);
			track.translateXYZ = "y";
			track.setAxisMin = track.setAxisMax = 0.5f;
			foreach (var s in PyramidStones)
			{
				if (s.name == "empty") { Go("empty", top.transform).transform.localPosition = s.at; continue; }
				GameObject stone = Facing(Part(s.name, top.transform, s.at, 0.1f, true));
				stone.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.01f);
				stone.AddComponent<Rigidbody>();
				var touch = Add<Touch_Rigidbody>(stone);
				touch.whichCameraSystem = orbit.name;
				touch.repeatTouch = true;
			}
			GameObject triangle = Go("triangle", top.transform);
			triangle.transform.localPosition = OnStoneFace(0, -0.9f);
			Clips(triangle, "triangle_Up", "triangle_Down");
			Item("mirrorKey", triangle.transform, Vector3.zero, 0.12f, orbit);
			var pyramid = RoomModel<StonePyramidBehavior>(root, orbit);

			Vector3 face = at + OnStoneFace(0.12f, -0.3f), key = at + OnStoneFace(0, -0.9f), eulers = new Vector3(0, -60, 0);
			pyramid.CloserPoint1 = Closer(orbit, "CloserPoint1", at, 3f, 0f);
			pyramid.CloserPoint2 = Closer(orbit, "CloserPoint2", at + new Vector3(0, 0.6f, 0), 1.2f, 0.7f);
			pyramid.CloserPoint3 = Closer(orbit, "CloserPoint3", face, 1.2f, 0.65f, eulers);
			pyramid.CloserPoint4 = Closer(orbit, "CloserPoint4", key, 1.2f, 0.35f, eulers);
			pyramid.near_OtherView = Closer(orbit, "near_OtherView", at + new Vector3(0.2f, -0.1f, 0), 3.5f, 0f);
			pyramid.leave_OtherView = Closer(orbit, "leave_OtherView", at, 6f, 0f);
			pyramid.eyeBallSolved_OtherView = Closer(orbit, "eyeBallSolved_OtherView", at + new Vector3(0, 0.3f, 0), 2f, 0f);
			pyramid.squareRockSolved_OtherView = Closer(orbit, "squareRockSolved_OtherView", face, 1.3f, 0f, eulers);
			pyramid.jiugonggeSolved_OtherView = Closer(orbit, "jiugonggeSolved_OtherView", face, 1.6f, 0f, eulers);
			pyramid.mirrorKeyTaken_OtherView = Closer(orbit, "mirrorKeyTaken_OtherView", at, 3f, 0f);
			RoomViews(pyramid, "CloserPoint1", "CloserPoint2", "CloserPoint3", "CloserPoint4", "near_OtherView", "leave_OtherView",
				"eyeBallSolved_OtherView", "squareRockSolved_OtherView", "jiugonggeSolved_OtherView", "mirrorKeyTaken_OtherView");
		}

		/// <summary>Digit4's small room: the upper box with three number rollers (5-4-5 at first,
		/// 1-1-1 opens it), the eye ball inside behind CloserPoint1. CloserPoint2..4 are only turned off.</summary>
		static void Digit4(SmoothOrbitCam orbit)
		{
			Vector3 at = orbit.targetObject.transform.position;
			Transform root = Go("Digit4").transform;
			root.position = at;
			GameObject box = Go("upperBox", root);
			Clips(box, "upperBox_Open");
			for (int i = 1; i <= 3; i++)
				Locker(Dial("roller" + i, box.transform, new Vector3(-0.7f + 0.35f * i, -0.2f, 0), new Vector3(0.12f, 0, 0), 0.06f, orbit), 10);
			Item("eyeBall", root, new Vector3(0, 0.3f, 0), 0.12f, orbit);
			var digit4 = RoomModel<Digit4Behavior>(root, orbit);
			digit4.CloserPoint1 = Closer(orbit, "CloserPoint1", at + new Vector3(0, 0.3f, 0), 1.2f, 0.4f);
			for (int i = 2; i <= 4; i++) Set(digit4, "CloserPoint" + i, Closer(orbit, "CloserPoint" + i, at, 3f, 0f));
			digit4.near_OtherView = Closer(orbit, "near_OtherView", at + new Vector3(0, 0.05f, 0), 1.5f, 0f);
			digit4.leave_OtherView = Closer(orbit, "leave_OtherView", at, 6f, 0f);
			RoomViews(digit4, "CloserPoint1", "CloserPoint2", "CloserPoint3", "CloserPoint4", "near_OtherView", "leave_OtherView");
		}

		/// <summary>The room's behaviour (with its audio source, smoothOrbitCam the small room's
		/// system), added after the parts, so that their dials have started when its Start sets them.</summary>
		static T RoomModel<T>(Transform root, SmoothOrbitCam orbit) where T : MonoBehaviour
		{
			Add<AudioSource>(root.gameObject).playOnAwake = false;
			T model = Add<T>(root.gameObject);
			Set(model, "smoothOrbitCam", orbit);
			return model;
		}

		/// <summary>The room's views become its children (kept where they are), so those of the
		/// room not shown are hidden with it.</summary>
		static void RoomViews(MonoBehaviour room, params string[] fields)
		{
			foreach (string f in fields) ((GameObject)room.GetType().GetField(f).GetValue(room)).transform.SetParent(room.transform, true);
		}
	}
}
