/*
 * Kinds of pointer that a level tip's label places through SceneUtils.addNewHandArrow.
 */
namespace model
{
	public enum EPointerType
	{
		HAND,
		MOVING_HAND,
		ARROW,
	}
}
