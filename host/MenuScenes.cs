// The host's menu scenes: splash, profile screen, main menu and its sub-menus, the ending.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Common must run first, because it makes the main camera that the SplashScreen script is
		/// added to. The light is created only to be handed to that script as dimLight.
		/// </summary>
		static void SplashScreen()
		{
			Transform canvas = Common();
			GameObject light = Go("Directional Light");
			var dim = light.AddComponent<Light>();
			var splash = Add<global::SplashScreen>(mainCamera);
			splash.dimLight = dim;
			GameObject logos = Go("Logos", canvas);
			var fade = Add<ScreenFadeIn_SplashScreen>(logos);
			fade.plane1 = Go("plane1", logos.transform);
			// plane2 starts inactive while plane1 starts active, and the fade script gets both
			// planes in that state.
			fade.plane2 = Go("plane2", logos.transform, false);
			// The cover lies over the logos but takes no taps, so clicks pass through to whatever
			// is beneath it.
			Cover("Cover", logos.transform).raycastTarget = false;
		}

		static void SelectProfile()
		{
			Transform canvas = Common();
			Add<SaveProjects>(Go("SaveProjects"));
			GameObject slots = Go("Profiles", canvas);
			var menu = Add<MenuBehavior>(slots);
			Add<LoadingScreenManager2>(slots);
			// Three profile slots are stacked 140 pixels apart, so i = 1, 2, 3 gives y = 520, 380,
			// 240.
			for (int i = 1; i <= 3; i++)
			{
				float y = 520 - 140 * (i - 1);
				Text label = Label("File" + i, slots.transform, 640, y, "New Profile");
				// Each input field starts inactive and sits at its slot's height under the canvas,
				// not under Profiles. The slot label's Btn_SelectProfile holds a reference to it.
				GameObject field = Ui("InputField" + i, canvas, 640, y, 240, 60, false);
				Add<Btn_SelectProfile>(label.gameObject)._InputField = Add<InputField>(field);
				Add<Btn_InputField>(field);
				Text chapter = Label("Chapter" + i, canvas, 960, y, "");
				chapter.raycastTarget = false;
				// Slots 1 and 2 fill Chapter1 and Chapter2; any other i, which here can only be 3,
				// goes to Chapter3.
				if (i == 1) menu.Chapter1 = chapter; else if (i == 2) menu.Chapter2 = chapter; else menu.Chapter3 = chapter;
			}
			Add<ScreenFadeIn_Loading>(Cover("FadeIn", canvas).gameObject);
		}

		static void MainMenu()
		{
			Transform canvas = Common();
			Add<LoadingScreenManager2>(canvas.gameObject);
			Text name = Label("ProfileName", canvas, 640, 660, "");
			name.raycastTarget = false;
			Add<global::MainMenu>(canvas.gameObject).curFileName = name;
			string[] buttons = { "ContinueGame", "NewGame", "Profile", "Options" };
			// Four buttons run 100 pixels apart from 540 down to 240, which leaves y = 140 free
			// for Quit. Only NewGame shows text that differs from its object name.
			for (int i = 0; i < buttons.Length; i++)
				Add<Btn_MainMenu>(Label(buttons[i], canvas, 640, 540 - 100 * i, buttons[i] == "NewGame" ? "New Game" : buttons[i]).gameObject).canvas = canvas.gameObject;
			Add<Btn_Quit>(Label("Quit", canvas, 640, 140, "Quit").gameObject);
			Add<SceneLoader>(Go("SceneLoader"));
			Add<MainMenuFadeIn>(Cover("FadeIn", canvas).gameObject);
		}

		static void ChangeProfile()
		{
			Transform canvas = Common();
			Add<LoadingScreenManager2>(canvas.gameObject);
			string[] buttons = { "ChangeProfile", "DeleteProfile", "Back" };
			// Three buttons run from 500 down in steps of 120 (500, 380, 260), and each gets the
			// canvas as its reference.
			for (int i = 0; i < buttons.Length; i++)
				Add<Btn_ChangeProfile>(Label(buttons[i], canvas, 640, 500 - 120 * i, buttons[i]).gameObject).canvas = canvas.gameObject;
		}

		static void AreYouSure()
		{
			Transform canvas = Common();
			Add<SaveProjects>(Go("SaveProjects"));
			Label("Question", canvas, 640, 500, "Are you sure?").raycastTarget = false;
			// Yes and No carry the same component and differ only in object name, text and
			// position.
			Add<Btn_AreYouSure>(Label("Yes", canvas, 480, 300, "Yes").gameObject);
			Add<Btn_AreYouSure>(Label("No", canvas, 800, 300, "No").gameObject);
		}

		static void Options()
		{
			Transform canvas = Common();
			Add<LoadingScreenManager2>(canvas.gameObject);
			Add<Btn_Options>(Label("Language", canvas, 640, 450, "Language").gameObject).canvas = canvas.gameObject;
			Add<Btn_Options>(Label("Back", canvas, 640, 300, "Back").gameObject).canvas = canvas.gameObject;
		}

		static void ResetGame()
		{
			Transform canvas = Common();
			Add<LoadingScreenManager2>(canvas.gameObject);
			Label("Question", canvas, 640, 500, "Reset the game?").raycastTarget = false;
			Add<Btn_ResetProfile>(Label("Yes", canvas, 480, 300, "Yes").gameObject).canvas = canvas.gameObject;
			Add<Btn_ResetProfile>(Label("No", canvas, 800, 300, "No").gameObject).canvas = canvas.gameObject;
		}

		static void Ending()
		{
			Transform canvas = Common();
			// The scene is recorded in the profile, as in every level: the menu then shows "Game Over".
			Add<SaveFilesSecurity>(Go("SaveFilesSecurity"));
			// DebugGame gets its own object here, since this scene has no level manager to hold
			// it.
			Add<DebugGame>(Go("DebugGame"));
			Add<Btn_Play>(Label("Play", canvas, 640, 300, "The End").gameObject);
		}
	}
}
