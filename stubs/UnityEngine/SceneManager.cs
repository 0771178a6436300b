// Stand-in for the Unity engine: scenes (namespace UnityEngine.SceneManagement). The host gives
// the build list and builds a scene's objects when it is loaded; a load takes effect at the end of
// the frame and destroys what is not kept with DontDestroyOnLoad.
using System;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0.9f; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { name = "", buildIndex = -1 };
		static int pending = -1;
		static AsyncOperation pendingOperation;

		/// <summary>Host-side: the scene names in build order.</summary>
		public static string[] buildList = new string[0];
		/// <summary>Host-side: builds the objects of the scene of that build index and name.</summary>
		public static Action<int, string> buildScene;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }
		public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex);
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		static int IndexOf(string sceneName)
		{
			int index = Array.IndexOf(buildList, sceneName);
			if (index < 0) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			return index;
		}

		internal static void Reset() { active = new Scene { name = "", buildIndex = -1 }; pending = -1; pendingOperation = null; }

		/// <summary>Loads the scene asked for this frame, if any.</summary>
		internal static void FinishLoad()
		{
			if (pending < 0) return;
			int index = pending;
			AsyncOperation operation = pendingOperation;
			pending = -1;
			pendingOperation = null;
			Player.UnloadScene();
			active = new Scene { name = buildList[index], buildIndex = index };
			Player.BeginBuild();
			try { buildScene?.Invoke(index, buildList[index]); }
			finally { Player.EndBuild(); }
			if (operation != null) operation.isDone = true;
		}
	}
}
