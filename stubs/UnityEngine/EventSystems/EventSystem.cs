// Stand-in for UnityEngine.EventSystems (Unity is not rebuilt here): the game imports the namespace and calls nothing in it.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}
}
