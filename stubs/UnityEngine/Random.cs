// Stand-in for UnityEngine.Random (Unity is not rebuilt here): pseudo-random numbers computed for real.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		// a whole number from min up to max, max excluded
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		// a number from min to max, both included
		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}
	}
}
