/*
 * Carries a mutable event type; equals holds when the other event is not null and has the same
 * type.
 */
namespace model
{
	public class GameEvent
	{
		private EEventType type;

		public GameEvent(EEventType type)
		{
			this.type = type;
		}
	
		public EEventType getType()
		{
			return this.type;
		}
		
		public void setType(EEventType type)
		{
			this.type = type;
		}
		
		public virtual bool equals(GameEvent other)
		{
			return other != null && other.getType() == this.getType();
		}
	}
}
