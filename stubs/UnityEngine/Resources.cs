// Stand-in for UnityEngine.Resources and TextAsset (Unity is not rebuilt here): reads the real files
// shipped under src/Assets/Resources (copied beside the program as Resources/).
using System;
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

		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset))
			{
				string file = Path.Combine(Root, path + ".txt");
				return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file), name = Path.GetFileName(path) } : null;
			}
			return null;
		}
	}
}
