/*
 * Abstract base for on-screen tips: text key, alignment, pointer and environment settings, and a
 * visible flag driven by game events. update shows the tip when its start event arrives.
 * Tips.update calls it on every tip, then hides the turn-invisible ones on release. Subclasses
 * decide through objectVisible whether the tip counts as visible for a given orientation.
 */
using System.Collections.Generic;
namespace model
{
	public abstract class Tip
	{
		/// <summary>
		/// Starts false. Subclass constructors set it to true when no start event is given.
		/// </summary>
		protected bool visible;
		protected bool turnInvisible;
		protected bool repeatVisibility;
		protected GameEvent startEvent;
		protected string textKey;
		private HAlignType hAlign;
		private VAlignType vAlign;
		protected EPointerType pointerType;
		private EEnvironmentType environmentType;
		public abstract ETipType getType();
		public abstract bool objectVisible(bool isLandscape);
		public string getTextKey()
		{
			return this.textKey;
		}
		public bool isVisible()
		{
			return this.visible;
		}
		/// <summary>
		/// Both the flag and the subclass's objectVisible result must be true.
		/// </summary>
		public bool isVisible(bool isLandscape)
		{
			return this.visible && this.objectVisible(isLandscape);
		}
		public void setVisible(bool visible)
		{
			this.visible = visible;
		}
		public bool isTurnInvisible()
		{
			return this.turnInvisible;
		}
		public void setTurnInvisible(bool turnInvisible)
		{
			this.turnInvisible = turnInvisible;
		}
		public void setRepeatVisibility(bool repeatVisibility)
		{
			this.repeatVisibility = repeatVisibility;
		}
		/// <summary>
		/// Any event in the list that equals startEvent makes the tip visible. Without
		/// repeatVisibility, startEvent is then cleared, so the tip is shown only once. With
		/// repeatVisibility the event is kept, so it can show the tip again after it was hidden. A
		/// null list, an empty list or a null startEvent does nothing.
		/// </summary>
		public void update(List<GameEvent> gameEvents)
		{
			if (gameEvents != null && gameEvents.Count > 0 && this.startEvent != null)
			{
				for (int i = 0; i < gameEvents.Count; i++)
				{
					GameEvent gameEvent = gameEvents[i];
					if (gameEvent != null && gameEvent.equals(this.startEvent))
					{
						this.visible = true;
						if (!this.repeatVisibility)
						{
							this.startEvent = null;
						}
					}
				}
			}
		}
		public HAlignType getHAlign()
		{
			return this.hAlign;
		}
		public void setHAlign(HAlignType hAlign)
		{
			this.hAlign = hAlign;
		}
		public VAlignType getVAlign()
		{
			return this.vAlign;
		}
		public void setVAlign(VAlignType vAlign)
		{
			this.vAlign = vAlign;
		}
		public EEnvironmentType getEnvironmentType()
		{
			return this.environmentType;
		}
		public void setEnvironmentType(EEnvironmentType environmentType)
		{
			this.environmentType = environmentType;
		}
		public GameEvent getStartEvent()
		{
			return this.startEvent;
		}
		public EPointerType getPointerType()
		{
			return this.pointerType;
		}
	}
}
