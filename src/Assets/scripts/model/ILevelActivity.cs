/*
 * Two callbacks, each given the LevelObject that was added or removed.
 */
namespace model
{
	public interface ILevelActivity
	{
		void added(LevelObject obj);
		void removed(LevelObject obj);
	}
}
