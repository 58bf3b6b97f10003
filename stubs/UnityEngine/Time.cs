// Stand-in for UnityEngine.Time (Unity is not rebuilt here): simulated time advanced by PlayerLoopHost.
namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup;
		public static int frameCount;
	}
}
