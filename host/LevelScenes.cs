// The host's level scenes: what every level holds around its machines, then the level's own part
// (its manager, path mover, swiper rig, camera paths, camera systems and machines), which each
// LevelN file gives.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>What a level's own part builds on.</summary>
		internal sealed class LevelScene
		{
			public Hud hud;
			/// <summary>"LevelManager": DebugGame, and the level's LevelProject and MovementScript.</summary>
			public GameObject manager;
			public SmoothOrbitCam_ObjView objView;
			/// <summary>The item models shown close up, one child per item name.</summary>
			public GameObject exDynamicObjects;
		}

		static void Level(string name)
		{
			Transform canvas = Common(false);
			var level = new LevelScene { hud = LevelHud(canvas) };
			level.manager = Go("LevelManager");
			Add<DebugGame>(level.manager);
			level.objView = ObjView(new Vector3(0, -100, 0));
			level.exDynamicObjects = Go("ExDynamicObjects");
			level.exDynamicObjects.transform.position = level.objView.targetObject.transform.position;
			Add<ExDynamicObjManager>(level.exDynamicObjects);
			Add<Sfx>(Go("Sfx"));
			GameObject side = Go("SideMusic");
			Add<AudioSource>(side).playOnAwake = false;
			var clips = new List<AudioClip>();
			for (int i = 0; i < 13; i++) clips.Add(new AudioClip { name = "sideMusic" + i, length = ClipLength });
			Set(Add<SideMusicBehavior>(side), "sideMusic", clips);

			switch (name)
			{
				case "Level0": Level0(level); break;
				case "Level1": Level1(level); break;
				case "Level2": Level2(level); break;
				case "Level3": Level3(level); break;
				case "Level4": Level4(level); break;
			}

			// Made last, so that its Awake (which may load the default profile) follows the
			// level manager's, which empties the bag.
			Image paused = Cover("gamePaused", canvas, false);
			Add<SaveFilesSecurity>(Go("SaveFilesSecurity")).gamePaused = paused;
			Add<Btn_Resume>(Label("Resume", paused.transform, 640, 360, "Resume").gameObject).gamePaused = paused;
		}

		/// <summary>Wires the fields that every level manager (LevelProject, LevelProject2..5) names
		/// alike: the toolbar, the item pop-ups, the fades, the item models and the close-up viewer.</summary>
		static void WireLevelProject(MonoBehaviour project, LevelScene level)
		{
			Hud hud = level.hud;
			for (int i = 0; i < 5; i++)
			{
				Set(project, "frame" + (i + 1), hud.frames[i]);
				Set(project, "frame" + (i + 1) + "A", hud.framesA[i]);
			}
			Set(project, "displayObtainObject", hud.displayObtainObject);
			Set(project, "displayObjectDescription", hud.displayObjectDescription);
			Set(project, "textObjectDescription", hud.textObjectDescription);
			Set(project, "backToNormal", hud.backToNormal);
			Set(project, "screenFadeInObject", hud.screenFadeInObject);
			Set(project, "screenFadeInWhite", hud.screenFadeInWhite);
			Set(project, "screenFadeInBlack", hud.screenFadeInBlack);
			Set(project, "ExDynamicObjects", level.exDynamicObjects);
			Set(project, "CameraSystem_objView", level.objView.gameObject);
			Set(project, "cam_objView", level.objView.GetComponentInChildren<Camera>(true));
		}

		static partial void Level0(LevelScene level);
		static partial void Level1(LevelScene level);
		static partial void Level2(LevelScene level);
		static partial void Level3(LevelScene level);
		static partial void Level4(LevelScene level);
	}
}
