/*
 * Keeps one shared static queue of game events, filled by addEvent, read in place through
 * getEvents and emptied by clearEvents. SKIP events get special handling.
 */
using System.Collections.Generic;

namespace model
{
	public class EventsManager
	{
		public static GameEvent transitionEvent = null;

		private static List<GameEvent> gameEvents = new List<GameEvent>();
		
		public static void addEvent(GameEvent gameEvent)
		{
			// A SKIP is dropped when any non-SKIP event is already queued.
			if(gameEvent.getType() == EEventType.SKIP &&
				hasEvent(EEventType.SKIP, false) != null)
			{
				return;
			}
			
			if(gameEvent.getType() == EEventType.SCENE_OBJECT_PRESSED)
			{
				// A press removes only the first queued SKIP.
				GameEvent skipEvent = hasEvent(EEventType.SKIP, true);
				if(skipEvent != null)
				{
					gameEvents.Remove(skipEvent);
				}
			}
			gameEvents.Add(gameEvent);
		}
		
		public static List<GameEvent> getEvents()
		{
			return gameEvents;
		}
		
		public static void clearEvents()
		{
			gameEvents.Clear();
		}
		
		/// <summary>
		/// With equal set it finds the first event of type e, otherwise the first of any other
		/// type; it returns null if none matches.
		/// </summary>
		private static GameEvent hasEvent(EEventType e, bool equal)
		{
			for(int i=0; i<gameEvents.Count; i++)
			{
				if(equal && gameEvents[i].getType() == e)
				{
					return gameEvents[i];
				}
				
				if(!equal && gameEvents[i].getType() != e)
				{
					return gameEvents[i];
				}
			}
			return null;
		}
	}
}
