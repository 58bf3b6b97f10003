/*
 * A tip whose alignment and hide/repeat behavior the caller chooses. It is visible at once when no
 * start event is given; otherwise it becomes visible when Tip.update sees that event.
 */
namespace model
{
	public sealed class MenuTip : Tip
	{
		public MenuTip(string textKey, GameEvent startEvent, HAlignType hAlign, VAlignType vAlign, bool turnInvisible, bool repeatVisibility)
		{
			this.textKey = textKey;
			this.startEvent = startEvent;
			if (startEvent == null)
			{
				this.visible = true;
			}
			this.setHAlign(hAlign);
			this.setVAlign(vAlign);
			this.setTurnInvisible(turnInvisible);
			this.setRepeatVisibility(repeatVisibility);
		}
		public override ETipType getType()
		{
			return ETipType.MENU;
		}
		/// <summary>
		/// Always false, so isVisible(landscape) is false for every menu tip; only the plain
		/// isVisible() reports the flag.
		/// </summary>
		public override bool objectVisible(bool landscape)
		{
			return false;
		}
	}
}
