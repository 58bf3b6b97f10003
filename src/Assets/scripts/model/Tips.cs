/*
 * A list of tips that are updated together from game events and input.
 */
using System.Collections.Generic;
namespace model
{
	public sealed class Tips
	{
		private List<Tip> tips = new List<Tip>();
		/// <summary>
		/// Events are applied before the release check. A tip shown by an event in the same call as
		/// a release is therefore hidden again at once if it turns invisible. Null input skips the
		/// hiding step.
		/// </summary>
		public void update(InputData input, List<GameEvent> gameEvents, bool isLandscape)
		{
			for (int i = 0; i < this.tips.Count; i++)
			{
				Tip tip = this.tips[i];
				tip.update(gameEvents);
			}
			if (input != null && input.getType() == EInputType.RELEASED)
			{
				for (int j = 0; j < this.tips.Count; j++)
				{
					Tip tip = this.tips[j];
					if (tip.isVisible() && tip.isTurnInvisible())
					{
						tip.setVisible(false);
					}
				}
			}
		}
		/// <summary>
		/// Checks only the visible flag and ignores orientation.
		/// </summary>
		public bool isVisible()
		{
			for (int i = 0; i < this.tips.Count; i++)
			{
				Tip tip = this.tips[i];
				if (tip.isVisible())
				{
					return true;
				}
			}
			return false;
		}
		public void addTip(Tip tip)
		{
			this.tips.Add(tip);
		}
		public List<Tip> getTips()
		{
			return this.tips;
		}
		/// <summary>
		/// Returns null when there are no tips.
		/// </summary>
		public Tip getLastTip()
		{
			if (this.tips != null && this.tips.Count > 0)
			{
				return this.tips[this.tips.Count - 1];
			}
			return null;
		}
	}
}
