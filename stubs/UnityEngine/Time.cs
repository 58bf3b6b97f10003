// Stand-in for UnityEngine.Time (Unity is not rebuilt here): simulated time advanced by PlayerLoopHost.
namespace UnityEngine
{
	public static class Time
	{
		internal const float fixedDeltaTime = 0.02f;
		public static float unscaledDeltaTime;
		public static float timeScale = 1f;
	}
}
