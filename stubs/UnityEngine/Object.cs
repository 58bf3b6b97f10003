// Stand-in for UnityEngine.Object (Unity is not rebuilt here).
namespace UnityEngine
{
	public class Object
	{
		public string name;
	}
}
