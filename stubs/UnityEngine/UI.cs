// Stand-in for UnityEngine.UI (Unity is not rebuilt here).
namespace UnityEngine.UI
{
	public class Text : Object
	{
		public string text;
	}
}
