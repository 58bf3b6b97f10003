// Stand-in for UnityEngine.UI's Text and InputField and for UnityEngine.RectTransform (Unity is not rebuilt here):
// nothing is drawn, the text is kept.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
