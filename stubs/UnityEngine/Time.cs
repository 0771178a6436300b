// Stand-in for the Unity engine: Time. The host fixes the step; deltaTime is scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The host's fixed frame step, in seconds.</summary>
		public static float step = 1f / 60f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return step * timeScale; } }

		internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; }

		internal static void Advance()
		{
			time += deltaTime;
			frameCount++;
		}
	}
}
