// Stand-in for UnityEngine.Application, RuntimePlatform and SystemLanguage (Unity is not rebuilt here):
// OpenURL prints the address, Quit asks the host's loop to end.
using System;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Portuguese,
		Spanish,
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL " + url);
		}

		public static void Quit()
		{
			PlayerLoopHost.RequestQuit();
		}
	}
}
