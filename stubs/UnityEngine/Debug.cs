// Stand-in for UnityEngine.Debug (Unity is not rebuilt here): the console is standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }

		// as Unity's console shows an exception: type, message, stack
		public static void LogException(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
			{
				if (!line.Contains("System.Reflection.") && !line.Contains("InvokeStub_"))
				{
					Console.WriteLine(line.TrimEnd());
				}
			}
		}
	}
}
