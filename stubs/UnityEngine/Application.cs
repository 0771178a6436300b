// Stand-in for the Unity engine: Application, Screen and Debug. The host chooses the data folder
// and the screen size; the platform is the touch build's.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public static class Application
	{
		public static string persistentDataPath = ".";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		/// <summary>Set by Quit(); the host ends its run when it sees it.</summary>
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		/// <summary>Host-side: where the game's messages go.</summary>
		public static System.IO.TextWriter output = Console.Out;
		public static void Log(object message) { output.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	/// <summary>Gizmos keep their colour and draw nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
	}

	public enum TouchScreenKeyboardType { Default }

	/// <summary>The on-screen keyboard: the host types into the open one and marks it done.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public bool done;
		public bool active = true;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			current = new TouchScreenKeyboard { text = text };
			return current;
		}
	}
}
