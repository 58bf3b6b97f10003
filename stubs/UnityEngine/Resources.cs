// Stand-in for UnityEngine.Resources and TextAsset (Unity is not rebuilt here): reads the real files
// shipped under src/Assets/Resources (copied beside the program as Resources/); any other asset is
// missing art, and the stand-in answers a blank placeholder of the asked type (design.md).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static Object Load(string path, Type type)
		{
			if (type == null)
			{
				type = TypeFromFolder(path);
			}
			string key = type.FullName + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset) && asset)
			{
				return asset;
			}
			string name = Path.GetFileName(path);
			if (type == typeof(TextAsset))
			{
				string file = Path.Combine(Root, path + ".txt");
				asset = File.Exists(file) ? new TextAsset { text = File.ReadAllText(file), name = name } : null;
			}
			else
			{
				asset = PlayerLoopHost.Blank(type, name);
			}
			if (asset)
			{
				loaded[key] = asset;
			}
			return asset;
		}

		// Resources.Load(path) without a type gives the asset stored at path; the game keeps each kind
		// in its own folder, so the folder tells which kind the missing file was
		private static Type TypeFromFolder(string path)
		{
			if (File.Exists(Path.Combine(Root, path + ".txt")))
			{
				return typeof(TextAsset);
			}
			if (path.StartsWith("Materials/") || path.StartsWith("Skyboxes/"))
			{
				return typeof(Material);
			}
			if (path.StartsWith("Textures/"))
			{
				return typeof(Texture);
			}
			if (path.StartsWith("Audio/"))
			{
				return typeof(AudioClip);
			}
			return typeof(GameObject);
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
