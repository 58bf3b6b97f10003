/*
 * Static math helpers and one shared random generator.
 */
using System;
namespace model
{
	public sealed class Utils
	{
		public static readonly double PI = 3.1415926535897931;
		private static readonly System.Random random = new System.Random();
		public static double getSin(double angle)
		{
			return Math.Sin(angle);
		}
		public static double getCos(double angle)
		{
			return Math.Cos(angle);
		}
		/// <summary>
		/// Returns a value from 0 to max-1. A max of 0 returns 0, and a negative max throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static int RandomInt(int max)
		{
			return Utils.random.Next(max);
		}
		/// <summary>
		/// In unchecked arithmetic, int.MinValue negates to itself, so it comes back negative.
		/// </summary>
		public static int abs(int value)
		{
			if (value >= 0)
			{
				return value;
			}
			return -value;
		}
		/// <summary>
		/// Euclidean distance; for example, (0,0) to (3,4) gives 5.
		/// </summary>
		public static double getDist(double x1, double y1, double x2, double y2)
		{
			double dx = x2 - x1;
			double dy = y2 - y1;
			return Math.Sqrt(dx * dx + dy * dy);
		}
	}
}
