// Stand-in for Unity's player loop (Unity is not rebuilt here): the host runs frames in simulated time.
// One frame lasts FrameSeconds (1/50 s), so each frame has one FixedUpdate, then Update and OnGUI;
// Destroy, scene loads and Application.Quit take effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Runs simulated frames only when RunFrames or RunSeconds is called, unlike Unity's loop,
	/// which runs by itself, and delivers Awake, Start, FixedUpdate, Update, OnGUI, OnDestroy and
	/// OnApplicationQuit to scene objects by reflection.
	/// </summary>
	public static class PlayerLoopHost
	{
		public const float FrameSeconds = 0.02f;

		// set by Application.Quit; the host stops running frames when it is set
		public static bool QuitRequested;

		private static List<GameObject> objects = new List<GameObject>();
		private static List<Object> destroyQueue = new List<Object>();
		private static HashSet<string> namesSeen = new HashSet<string>();
		private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		private static bool inFrame;
		private static bool building;
		private static List<Component> builtComponents = new List<Component>();
		private static string pendingScene;
		private static bool quitSent;
		private static double fixedAccumulator;
		internal static string sceneName = "";

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !QuitRequested; i++)
			{
				RunFrame();
			}
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Round(seconds / FrameSeconds));
		}

		// Unity sends OnApplicationPause when the app goes to the background and back
		public static void SendApplicationPause(bool pause)
		{
			Broadcast("OnApplicationPause", new object[] { pause });
		}

		private static void RunFrame()
		{
			inFrame = true;
			Input.BeginFrame();
			Time.unscaledDeltaTime = FrameSeconds;
			// FixedUpdate every fixedDeltaTime of game time: once a frame, none while timeScale is 0
			fixedAccumulator += FrameSeconds * (double)Time.timeScale;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				CallStarts();
				Broadcast("FixedUpdate", null);
			}
			CallStarts();
			Broadcast("Update", null);
			// Unity calls OnGUI at least twice a frame, for layout and repaint, and again for
			// input events; here it is called once.
			Broadcast("OnGUI", null);
			Input.EndFrame();
			EndOfFrame();
			inFrame = false;
		}

		private static void EndOfFrame()
		{
			DestroyDue();
			if (pendingScene != null)
			{
				LoadNow(pendingScene);
			}
			if (QuitRequested)
			{
				Quit();
			}
		}

		internal static void RequestQuit()
		{
			QuitRequested = true;
			if (!inFrame)
			{
				Quit();
			}
		}

		private static void Quit()
		{
			if (quitSent)
			{
				return;
			}
			quitSent = true;
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		// ---- objects in the scene

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			namesSeen.Add(go.name);
		}

		internal static void NameSeen(GameObject go)
		{
			if (go.inScene && go.name != null)
			{
				namesSeen.Add(go.name);
			}
		}

		internal static List<GameObject> SceneObjects()
		{
			return objects;
		}

		// GameObject.Find of a name no object has, and none had in this scene: the missing scene file held it
		internal static GameObject PlaceholderForFind(string name)
		{
			// Unity's GameObject.Find gives null for a name no active object has; here a name the
			// scene builder says its scene holds, and that no object had, gets a new placeholder
			// object.
			if (name == null || namesSeen.Contains(name) || !SceneManager.sceneHolds(name))
			{
				return null;
			}
			GameObject go = new GameObject(name, true);
			go.placeholder = true;
			return go;
		}

		internal static void ComponentAdded(Component c)
		{
			if (!c.owner.inScene)
			{
				if (c.owner.placeholder)
				{
					FillAssetFields(c);
				}
				return;
			}
			if (building)
			{
				builtComponents.Add(c);
				return;
			}
			if (c.owner.placeholder)
			{
				FillAssetFields(c);
			}
			if (c.owner.activeInHierarchy)
			{
				CallAwake(c);
			}
		}

		internal static void ObjectsCreated(GameObject root)
		{
			AwakeTree(root);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (building || !go.inScene || go.destroyed || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				CallAwake(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				AwakeTree(child.gameObject);
			}
		}

		private static void CallAwake(Component c)
		{
			if (c.awoken || c.destroyed)
			{
				return;
			}
			c.awoken = true;
			Send(c, "Awake", null);
		}

		private static void CallStarts()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (c.awoken && !c.started && c.enabledFlag && !c.destroyed && !go.destroyed && go.activeInHierarchy)
					{
						c.started = true;
						Send(c, "Start", null);
					}
				}
			}
		}

		private static void Broadcast(string message, object[] args)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (c.started && c.enabledFlag && !c.destroyed && !go.destroyed && go.activeInHierarchy)
					{
						Send(c, message, args);
					}
				}
			}
		}

		// a message is found by name also when declared private on a base class, as Unity does
		private static void Send(Component c, string message, object[] args)
		{
			if (!(c is MonoBehaviour))
			{
				return;
			}
			int argc = args == null ? 0 : args.Length;
			Type type = c.GetType();
			string key = type.FullName + ":" + message + ":" + argc;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition)
						{
							method = m;
							break;
						}
					}
				}
				messages[key] = method;
			}
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException != null ? e.InnerException : e);
			}
		}

		// ---- destroy

		private static void DestroyDue()
		{
			List<Object> due = destroyQueue;
			destroyQueue = new List<Object>();
			foreach (Object obj in due)
			{
				DestroyNow(obj);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			destroyQueue.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject)
			{
				DestroyTree((GameObject)obj);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				CallOnDestroy(c);
				c.owner.components.Remove(c);
				c.destroyed = true;
			}
			else
			{
				obj.destroyed = true;
			}
		}

		private static void DestroyTree(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				CallOnDestroy(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			go.transform.DetachFromParent();
			objects.Remove(go);
			NameSeen(go);
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
			}
		}

		private static void CallOnDestroy(Component c)
		{
			if (c.awoken && !c.destroyed)
			{
				Send(c, "OnDestroy", null);
			}
		}

		// ---- scenes

		internal static void RequestScene(string name)
		{
			// Unity's SceneManager.LoadScene takes effect in the next frame; here a request made
			// between frames loads at once.
			if (inFrame || building)
			{
				pendingScene = name;
			}
			else
			{
				LoadNow(name);
			}
		}

		private static void LoadNow(string name)
		{
			pendingScene = null;
			bool wasInFrame = inFrame;
			inFrame = true;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && ReferenceEquals(go.transform.parent, null) && !go.keptOnLoad)
				{
					DestroyTree(go);
				}
			}
			namesSeen.Clear();
			foreach (GameObject go in objects)
			{
				namesSeen.Add(go.name);
			}
			sceneName = name;
			building = true;
			builtComponents.Clear();
			try
			{
				if (SceneManager.sceneBuilder != null)
				{
					SceneManager.sceneBuilder(name);
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				building = false;
			}
			foreach (Component c in builtComponents.ToArray())
			{
				FillAssetFields(c);
			}
			builtComponents.Clear();
			foreach (GameObject go in objects.ToArray())
			{
				if (ReferenceEquals(go.transform.parent, null))
				{
					AwakeTree(go);
				}
			}
			// what Awake destroyed is gone before the first frame of the scene
			DestroyDue();
			inFrame = wasInFrame;
			if (!inFrame && QuitRequested)
			{
				Quit();
			}
		}

		// ---- blank placeholders for the missing art and scene files (design.md)

		private static bool IsAssetType(Type t)
		{
			return t == typeof(Transform) || t == typeof(GameObject) || typeof(Material).IsAssignableFrom(t)
				|| typeof(Texture).IsAssignableFrom(t) || t == typeof(AudioClip) || t == typeof(Font);
		}

		internal static Object Blank(Type t, string name)
		{
			if (t == typeof(GameObject) || t == typeof(Transform))
			{
				GameObject go = new GameObject(name, false);
				go.placeholder = true;
				return t == typeof(Transform) ? (Object)go.transform : go;
			}
			Object asset = (Object)Activator.CreateInstance(t, true);
			asset.name = name;
			return asset;
		}

		private static void FillAssetFields(Component c)
		{
			// A public asset field left unassigned stays null in a Unity player; here a null
			// single field of an asset type gets a blank named after the field.
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(c) != null || f.IsInitOnly)
					{
						continue;
					}
					Type ft = f.FieldType;
					if (IsAssetType(ft))
					{
						f.SetValue(c, Blank(ft, f.Name));
					}
					else if (ft.IsArray && IsAssetType(ft.GetElementType()))
					{
						Array a = Array.CreateInstance(ft.GetElementType(), 1);
						a.SetValue(Blank(ft.GetElementType(), f.Name), 0);
						f.SetValue(c, a);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsAssetType(ft.GetGenericArguments()[0]))
					{
						IList list = (IList)Activator.CreateInstance(ft);
						list.Add(Blank(ft.GetGenericArguments()[0], f.Name));
						f.SetValue(c, list);
					}
				}
			}
		}
	}
}
