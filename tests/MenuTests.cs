// Start and menus: the splash, profiles made, chosen and deleted, the main menu and its sub-menus,
// music, the state mirror and the scene loader, through the host's scenes and typed input.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MenuTests
	{
		/// <summary>
		/// Returns the first Text whose GameObject has this name, and throws when none does.
		/// </summary>
		static Text Label(string name)
		{
			return Object.FindObjectsOfType<Text>().First(t => t.name == name);
		}

		[Fact]
		public void SplashRunsByItselfIntoTheProfileScreen()
		{
			using (var game = new Game())
			{
				Assert.Equal("splashScreen", game.Scene);
				game.Run("wait 5");
				// The splash is still showing at 5 s but has given way to the profile screen by 8
				// s.
				Assert.Equal("splashScreen", game.Scene);
				game.Run("wait 3");
				Assert.Equal("menu_SelectProfile", game.Scene);
			}
		}

		[Fact]
		public void NewProfileIsNamedSavedAndOpensTheMainMenu()
		{
			using (var game = new Game())
			{
				// Letters are upper-cased, the space and "!" are dropped, and the result is cut to
				// 14 characters. "bob smith!2345678901" becomes "BOBSMITH2345678901" (18
				// characters), which is cut to "BOBSMITH234567".
				game.NewProfile("bob smith!2345678901");
				Assert.Equal("menu_Main", game.Scene);
				Assert.Equal("BOBSMITH234567", Data.file1);
				Assert.Equal("BOBSMITH234567", Data.curFileName);
				Assert.True(File.Exists(game.NamesFile));
				Assert.True(File.Exists(game.ProfileFile("BOBSMITH234567")));
				game.Run("wait 2");
				Assert.Equal("BOBSMITH234567", Label("ProfileName").text);
			}
		}

		[Fact]
		public void EmptyNameCancelsAndDuplicateIsRefused()
		{
			using (var game = new Game())
			{
				game.ToProfiles();
				// An empty name cancels: the slot keeps reading "New Profile" and no names file is
				// written.
				game.Run("tap File1", "type", "wait 0.5");
				Assert.Equal("menu_SelectProfile", game.Scene);
				Assert.Equal("New Profile", Label("File1").text);
				Assert.False(File.Exists(game.NamesFile));

				game.Run("tap File1", "type ann", "wait 0.5", "tap Profile", "wait 0.5", "tap ChangeProfile", "wait 0.5");
				Assert.Equal("menu_SelectProfile", game.Scene);
				// "Ann" is refused because, once upper-cased, it matches the existing "ANN". The
				// slot and Data.file2 stay "New Profile".
				game.Run("tap File2", "type Ann", "wait 0.5");
				Assert.Equal("menu_SelectProfile", game.Scene);
				Assert.Equal("New Profile", Label("File2").text);
				Assert.Equal("New Profile", Data.file2);
				// while another slot takes a name, a tap on a named one is ignored
				game.Run("tap File3", "wait 0.2", "tap File1", "wait 0.5");
				Assert.Equal("menu_SelectProfile", game.Scene);
			}
		}

		[Fact]
		public void ChosenProfileIsLoadedWithItsChapter()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				game.Run("tap NewGame", "wait 1");
				Assert.Equal("Level0", game.Scene);
				Data.ModernKidsRoomAnimationFinished = true;
				SaveFilesSecurity.Save("ANN");
				// The bytes are kept so that, after the restart, the test can show that loading
				// the profile did not rewrite its file.
				byte[] saved = File.ReadAllBytes(game.ProfileFile("ANN"));

				game.Restart();
				game.ToProfiles();
				game.Run("wait 0.2");
				Assert.Equal("ANN", Label("File1").text);
				Assert.Equal(" @ Chapter 0", Label("Chapter1").text);
				// The restart clears the in-memory flag, so it comes back only when File1 is
				// tapped and the profile is loaded.
				Assert.False(Data.ModernKidsRoomAnimationFinished);
				game.Run("tap File1", "wait 0.5");
				Assert.Equal("menu_Main", game.Scene);
				Assert.Equal("ANN", Data.curFileName);
				Assert.True(Data.ModernKidsRoomAnimationFinished);
				// loading leaves the profile's file as it was saved
				Assert.Equal(saved, File.ReadAllBytes(game.ProfileFile("ANN")));
			}
		}

		[Fact]
		public void MainMenuContinueResetOptionsAndQuit()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				game.Run("tap NewGame", "wait 1");
				Assert.Equal("Level0", game.Scene);
				Data.ModernKidsRoomAnimationFinished = true;
				SaveFilesSecurity.Save("ANN");
				game.Run("load menu_Main", "wait 2");
				// A profile with saved progress relabels NewGame to "Reset Game", and tapping it
				// leads to the menu_ResetGame confirmation.
				Assert.Equal("Reset Game", Label("NewGame").text);

				game.Run("tap ContinueGame", "wait 1");
				Assert.Equal("Level0", game.Scene);

				game.Run("load menu_Main", "wait 2", "tap NewGame", "wait 0.5");
				Assert.Equal("menu_ResetGame", game.Scene);
				game.Run("tap No", "wait 0.5");
				Assert.Equal("menu_Main", game.Scene);
				Assert.True(Data.ModernKidsRoomAnimationFinished);
				// Confirming with Yes starts Level0 afresh and clears the saved progress flag.
				game.Run("wait 2", "tap NewGame", "wait 0.5", "tap Yes", "wait 1");
				Assert.Equal("Level0", game.Scene);
				Assert.False(Data.ModernKidsRoomAnimationFinished);

				game.Run("load menu_Main", "wait 2", "tap Options", "wait 0.5", "tap Language");
				// Language is checked through the host's output text instead of a scene change.
				Assert.Contains("Language", game.Output.ToString());
				game.Run("tap Back", "wait 0.5");
				Assert.Equal("menu_Main", game.Scene);

				game.Run("wait 2", "tap Quit");
				Assert.True(game.Session.Ended);
			}
		}

		[Fact]
		public void BackKeyOnTheMainMenuQuits()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				Assert.Equal("menu_Main", game.Scene);
				game.Run("key Escape");
				Assert.True(game.Session.Ended);
			}
		}

		[Fact]
		public void DeletingProfilesFreesTheSlotAndTheLastTakesTheNamesFile()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				// Deleting asks first; No returns to menu_ChangeProfile and leaves the profile
				// file in place.
				game.Run("wait 2", "tap Profile", "wait 0.5", "tap DeleteProfile", "wait 0.5");
				Assert.Equal("menu_AreYouSure", game.Scene);
				game.Run("tap No", "wait 0.5");
				Assert.Equal("menu_ChangeProfile", game.Scene);
				Assert.True(File.Exists(game.ProfileFile("ANN")));

				game.Run("tap DeleteProfile", "wait 0.5", "tap Yes", "wait 0.5");
				Assert.Equal("menu_SelectProfile", game.Scene);
				Assert.False(File.Exists(game.ProfileFile("ANN")));
				// Because this was the only profile, deleting it also removes the names file.
				Assert.False(File.Exists(game.NamesFile));
				game.Run("wait 1.5");
				Assert.Equal("New Profile", Label("File1").text);
			}
		}

		[Fact]
		public void BackKeyOnAnEmptyProfileScreenDeletesTheNamesFile()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				game.Run("wait 2", "tap Profile", "wait 0.5", "tap DeleteProfile", "wait 0.5");
				// The names file is emptied before Yes and again before Escape. This shows that
				// Escape on the empty profile screen removes the file itself.
				File.WriteAllText(game.NamesFile, "");
				game.Run("tap Yes", "wait 0.5");
				File.WriteAllText(game.NamesFile, "");
				game.Run("key Escape");
				Assert.False(File.Exists(game.NamesFile));
			}
		}

		[Fact]
		public void LoadingAMissingProfileKeepsTheState()
		{
			using (var game = new Game())
			{
				game.ToProfiles();
				Data.curFileName = "ANN";
				// Loading a profile with no file changes nothing: curFileName stays "ANN" and no
				// file is created.
				SaveFilesSecurity.Load("NOBODY");
				Assert.Equal("ANN", Data.curFileName);
				Assert.False(File.Exists(game.ProfileFile("NOBODY")));
			}
		}

		[Fact]
		public void MusicAndClicksPlayPerScene()
		{
			using (var game = new Game())
			{
				game.ToProfiles();
				game.Run("wait 0.1");
				// Sounds show up in the host's output as lines of the form "[sound] name".
				Assert.Contains("[sound] musicStarting", game.Output.ToString());
				game.Run("tap File1");
				Assert.Contains("[sound] menuClick", game.Output.ToString());
			}
		}

		[Fact]
		public void DebugGameMirrorsDataAndSceneLoaderOpensLevel1()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				game.Run("tap NewGame", "wait 0.5");
				// Items added to toolBarBag reach DebugGame's mirror fields after a frame wait,
				// with the first item in toolBag0.
				Data.toolBarBag.Add("keyB1");
				game.Run("wait 0.1");
				var mirror = Object.FindObjectOfType<DebugGame>();
				Assert.Equal("keyB1", mirror.toolBag0);
				Assert.Equal("Level0", Data.sceneInFile);

				// Pressing Space on the main menu opens Level1 directly.
				game.Run("load menu_Main", "wait 0.5", "key Space", "wait 0.5");
				Assert.Equal("Level1", game.Scene);
			}
		}
	}
}
