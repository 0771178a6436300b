// The host's part of the scenes: the build list the code itself uses, and for each scene a minimal
// object graph holding only what the scripts look up or are wired to. Art is blank: clips and
// sprites are named placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The build order that MenuBehavior and DebugGame put into Data.sceneValue.</summary>
		public static readonly string[] BuildList =
		{
			"splashScreen", "menu_SelectProfile", "Level0", "Level2", "Level3", "Level1", "Level4",
			"menu_Main", "menu_ChangeProfile", "menu_AreYouSure", "menu_Options", "menu_ResetGame", "ending"
		};

		/// <summary>Length given to every blank clip, in seconds.</summary>
		public const float ClipLength = 1f;

		public static void Build(int index, string name)
		{
			switch (name)
			{
				case "splashScreen": SplashScreen(); break;
				case "menu_SelectProfile": SelectProfile(); break;
				case "menu_Main": MainMenu(); break;
				case "menu_ChangeProfile": ChangeProfile(); break;
				case "menu_AreYouSure": AreYouSure(); break;
				case "menu_Options": Options(); break;
				case "menu_ResetGame": ResetGame(); break;
				case "ending": Ending(); break;
				default: Level(name); break;
			}
		}

		// ------------------------------------------------------------ building blocks

		internal static GameObject Go(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			if (!active) go.SetActive(false);
			return go;
		}

		internal static T Add<T>(GameObject go) where T : Component { return Blank(go.AddComponent<T>()); }

		/// <summary>A UI object whose rect is centred at (x, y) in screen pixels.</summary>
		internal static GameObject Ui(string name, Transform parent, float x, float y, float w = 240, float h = 60, bool active = true)
		{
			GameObject go = Go(name, parent, active);
			var rt = go.AddComponent<RectTransform>();
			rt.position = new Vector3(x, y, 0);
			rt.sizeDelta = new Vector2(w, h);
			return go;
		}

		internal static Text Label(string name, Transform parent, float x, float y, string text, bool active = true)
		{
			var t = Ui(name, parent, x, y, 240, 60, active).AddComponent<Text>();
			t.text = text;
			return t;
		}

		/// <summary>An image covering the whole screen.</summary>
		internal static Image Cover(string name, Transform parent, bool active = true)
		{
			return Ui(name, parent, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height, active).AddComponent<Image>();
		}

		/// <summary>Gives every unset clip and sprite field of a component a blank one named after the
		/// field (a sprite field "keyB1_Sprite" holds the sprite "keyB1"), as the scene's inspector would.</summary>
		internal static T Blank<T>(T component) where T : Component
		{
			foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsPrivate && f.GetCustomAttribute<SerializeField>() == null) continue;
				if (f.FieldType == typeof(AudioClip) && f.GetValue(component) == null)
					f.SetValue(component, new AudioClip { name = f.Name, length = ClipLength });
				else if (f.FieldType == typeof(Sprite) && f.GetValue(component) == null)
					f.SetValue(component, new Sprite { name = f.Name.Replace("_Sprite", "") });
			}
			return component;
		}

		/// <summary>What every scene has: the event system and the music and click players (each
		/// a singleton kept across loads; a later copy removes itself).</summary>
		static GameObject mainCamera;

		static Transform Common(bool withCamera = true)
		{
			Add<EventSystem>(Go("EventSystem"));
			GameObject music = Go("AudioMusic");
			Add<AudioSource>(music).playOnAwake = false;
			Add<AudioMusic>(music);
			GameObject click = Go("PlaySounds");
			Add<AudioSource>(click).playOnAwake = false;
			Add<PlaySounds>(click);
			if (withCamera)
			{
				mainCamera = Go("Main Camera");
				mainCamera.tag = "MainCamera";
				mainCamera.AddComponent<Camera>();
			}
			GameObject canvas = Go("Canvas");
			canvas.AddComponent<Canvas>();
			return canvas.transform;
		}

		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}
	}
}
