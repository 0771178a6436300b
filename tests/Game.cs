// Test helper: a host session on a fresh data folder, driven as a player would.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public sealed class Game : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		public readonly StringWriter Output = new StringWriter();
		public Session Session { get; private set; }

		public Game() { Restart(); }

		/// <summary>Starts the program again on the same save folder.</summary>
		public void Restart()
		{
			Session = new Session(Path.Combine(Folder, "save"), Output);
			Session.Start();
		}

		public string SaveFile(string suffix) { return Path.Combine(Folder, "save" + suffix); }
		public string ProfileFile(string name) { return SaveFile("_MakeBigMoney_save" + name + ".ppap"); }
		public string NamesFile { get { return SaveFile("_GodBlessThisGame.ppap"); } }

		public void Run(params string[] commands)
		{
			foreach (string c in commands) Session.Execute(c);
		}

		public string Scene { get { return Session.Scene; } }

		/// <summary>Through the splash, onto the profile screen.</summary>
		public void ToProfiles()
		{
			for (int i = 0; i < 1200 && Scene != "menu_SelectProfile"; i++) Session.Frame();
			Assert.Equal("menu_SelectProfile", Scene);
		}

		/// <summary>A new profile in slot 1, which opens the main menu.</summary>
		public void NewProfile(string name)
		{
			ToProfiles();
			Run("tap File1", "type " + name, "wait 0.5");
		}

		/// <summary>Whether the profile "ANN" holds the flag: it is cleared and the file loaded again.</summary>
		public static bool Saved(string flag)
		{
			typeof(Data).GetField(flag).SetValue(null, false);
			SaveFilesSecurity.Load("ANN");
			return (bool)typeof(Data).GetField(flag).GetValue(null);
		}

		public void Dispose()
		{
			Player.Reset();
			if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
		}
	}
}
