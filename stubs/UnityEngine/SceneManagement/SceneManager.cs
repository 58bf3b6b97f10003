// Stand-in for UnityEngine.SceneManagement (Unity is not rebuilt here): there are no scene files; LoadScene
// destroys every object not kept by DontDestroyOnLoad and calls the scene builder the host registered.
// Inside a frame the load takes effect at the end of the frame, outside a frame at once.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		private string sceneName;

		internal Scene(string name)
		{
			sceneName = name;
		}

		public string name
		{
			get { return sceneName; }
		}
	}

	public static class SceneManager
	{
		// the host's scene builder: makes the named scene's objects (new GameObject, AddComponent)
		public static Action<string> sceneBuilder;

		// the host's word on which names the missing scene files hold (all, unless it says otherwise): a GameObject.Find
		// of another name that no object has answers null, as Unity does for an object the game's code did not make
		public static Func<string, bool> sceneHolds = name => true;

		public static void LoadScene(string sceneName)
		{
			PlayerLoopHost.RequestScene(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene(PlayerLoopHost.sceneName);
		}
	}
}
