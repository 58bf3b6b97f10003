/*
 * Holds one game action with its reference id and sound.
 */
namespace scene
{
	public class GameActionValues
	{
		public GameAction action;
		public int refId;
		public model.GameSound sound;
				
		public GameActionValues()
		{
		}
	}
}
