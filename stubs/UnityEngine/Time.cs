// Stand-in for UnityEngine.Time (Unity is not rebuilt here): simulated time advanced by PlayerLoopHost.
namespace UnityEngine
{
	public static class Time
	{
		internal static float time;
		internal static float deltaTime;
		internal static float fixedDeltaTime = 0.02f;
		public static float unscaledDeltaTime;
		public static float timeScale = 1f;
		internal static int frameCount;
	}
}
