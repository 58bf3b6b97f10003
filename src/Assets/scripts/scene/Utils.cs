/*
 * Small helpers: the distance for three coordinate differences, and an in-place Fisher–Yates
 * shuffle of a list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace scene
{
	public static class Utils
	{
		public static float getDist(float dx, float dy, float dz)
		{
			return Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		public static void shuffleList<T>(List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				// Unity's integer Random.Range excludes its maximum, so j runs from 0 to i.
				int j = Random.Range(0, i + 1);
				T value = list[i];
				list[i] = list[j];
				list[j] = value;
			}
		}
	}
}
