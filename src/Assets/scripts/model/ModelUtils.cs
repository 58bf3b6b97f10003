/*
 * Static checks on an inventory's new objects that ignore stars and coins, plus a gem-count test.
 */
using System.Collections.Generic;
namespace model
{
	internal class ModelUtils
	{
		/// <summary>
		/// True only for a successfully ended level whose inventory has at least one new object
		/// that is neither a star nor a coin. For example, new objects [star, magnet] give true and
		/// [star, coin] give false.
		/// </summary>
		public static bool showLevelEndNewObjects(Level level)
		{
			if (level.isEndedSuccess())
			{
				List<LevelObject> newObjects = level.getInventory().getNewObjects();
				int count = newObjects.Count;
				if (count > 0)
				{
					for (int i = 0; i < count; i++)
					{
						if (newObjects[i].getType() != ELevelObjectType.STAR && newObjects[i].getType() != ELevelObjectType.COIN)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// The same test without the level-end condition; it tolerates a null inventory and null
		/// entries.
		/// </summary>
		public static bool hasNewObjects(Inventory inventory)
		{
			if (inventory != null)
			{
				List<LevelObject> newObjects = inventory.getNewObjects();
				int count = newObjects.Count;
				if (count > 0)
				{
					for (int i = 0; i < count; i++)
					{
						if (newObjects[i] != null && newObjects[i].getType() != ELevelObjectType.STAR && newObjects[i].getType() != ELevelObjectType.COIN)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		public static bool hasGems(int gems)
		{
			return gems > 0;
		}
	}
}
