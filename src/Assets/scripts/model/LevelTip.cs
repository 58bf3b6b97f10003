/*
 * A tip tied to one or two level objects. Every constructor stores the objects and the text key.
 * It makes the tip visible at once when no start event is given; otherwise Tip.update shows it
 * when that event arrives. Every constructor also sets turnInvisible, so Tips.update hides the tip
 * on the next release input.
 */
using System.Collections.Generic;
namespace model
{
	public sealed class LevelTip : Tip
	{
		private readonly List<LevelObject> levelObjects = new List<LevelObject>();
		/// <summary>
		/// No constructor sets this, so it holds the zero default of ELevelTipType until setTipType
		/// is called.
		/// </summary>
		private ELevelTipType tipType;
		public LevelTip(LevelObject levelObject, string textKey, GameEvent startEvent)
		{
			this.levelObjects.Add(levelObject);
			this.textKey = textKey;
			this.startEvent = startEvent;
			if (startEvent == null)
			{
				this.visible = true;
			}
			this.setTurnInvisible(true);
		}
		public LevelTip(LevelObject levelObject1, LevelObject levelObject2, string textKey, GameEvent startEvent)
		{
			this.levelObjects.Add(levelObject1);
			this.levelObjects.Add(levelObject2);
			this.textKey = textKey;
			this.startEvent = startEvent;
			if (startEvent == null)
			{
				this.visible = true;
			}
			this.setTurnInvisible(true);
		}
		/// <summary>
		/// Only this constructor and the last one set pointerType; the other two leave it at the
		/// enum default.
		/// </summary>
		public LevelTip(LevelObject levelObject1, LevelObject levelObject2, string textKey, GameEvent startEvent, EPointerType pointerType)
		{
			this.levelObjects.Add(levelObject1);
			this.levelObjects.Add(levelObject2);
			this.textKey = textKey;
			this.startEvent = startEvent;
			this.pointerType = pointerType;
			if (startEvent == null)
			{
				this.visible = true;
			}
			this.setTurnInvisible(true);
		}
		public LevelTip(LevelObject levelObject, string textKey, GameEvent startEvent, EPointerType pointerType)
		{
			this.levelObjects.Add(levelObject);
			this.textKey = textKey;
			this.startEvent = startEvent;
			this.pointerType = pointerType;
			if (startEvent == null)
			{
				this.visible = true;
			}
			this.setTurnInvisible(true);
		}
		public List<LevelObject> getLevelObjects()
		{
			return this.levelObjects;
		}
		public override ETipType getType()
		{
			return ETipType.LEVEL;
		}
		/// <summary>
		/// Always true, so isVisible(landscape) depends only on the visible flag, whatever the
		/// orientation.
		/// </summary>
		public override bool objectVisible(bool landscape)
		{
			return true;
		}
		public ELevelTipType getTipType()
		{
			return this.tipType;
		}
		public void setTipType(ELevelTipType tipType)
		{
			this.tipType = tipType;
		}
	}
}
