// Stand-in for UnityEngine.Application (Unity is not rebuilt here).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Portuguese,
		Spanish,
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
	}
}
