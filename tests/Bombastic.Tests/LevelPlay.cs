using System.Collections.Generic;
using model;
using scene;

namespace Bombastic.Tests
{
	// Plays a level as a player does: the solution's inventory items selected, its toolbar items
	// placed on its spots (those whose spots only open at the start are placed as soon as they can),
	// then the level runs step by step until it ends.
	public static class LevelPlay
	{
		public const int MAX_STEPS = 20000;

		public static Level build(int levelId, bool withSolutionInventory)
		{
			Inventory inventory = new Inventory();
			if (withSolutionInventory)
			{
				List<LevelObject> items = LevelFactory.getLevel(null, new List<string>(), levelId, false).getSolutionInventoryObjects();
				if (items != null)
				{
					foreach (LevelObject item in items)
					{
						inventory.addNewObject(item);
					}
				}
			}
			return LevelFactory.getLevel(inventory, new List<string>(), levelId, false);
		}

		public static List<KeyValuePair<LevelObject, LevelObjectSpot>> solutionMoves(Level level)
		{
			List<KeyValuePair<LevelObject, LevelObjectSpot>> moves = new List<KeyValuePair<LevelObject, LevelObjectSpot>>();
			foreach (string hint in level.getHints())
			{
				string[] parts = hint.Split(',');
				LevelObject item = level.getToolbar().getItems()[int.Parse(parts[0])];
				LevelObjectSpot spot = (LevelObjectSpot) level.getLevelObject(ELevelObjectType.SPOT, int.Parse(parts[1]));
				moves.Add(new KeyValuePair<LevelObject, LevelObjectSpot>(item, spot));
			}
			return moves;
		}

		public static int run(Level level, List<KeyValuePair<LevelObject, LevelObjectSpot>> moves)
		{
			List<KeyValuePair<LevelObject, LevelObjectSpot>> left = new List<KeyValuePair<LevelObject, LevelObjectSpot>>(moves);
			place(level, left);
			level.setPaused(false);
			int steps = 0;
			while (!level.isEnded() && steps < MAX_STEPS)
			{
				place(level, left);
				level.update(null, false);
				steps++;
			}
			return steps;
		}

		private static void place(Level level, List<KeyValuePair<LevelObject, LevelObjectSpot>> left)
		{
			while (left.Count > 0 && level.addObjectFromToolbar(left[0].Value, left[0].Key))
			{
				left.RemoveAt(0);
			}
		}
	}
}
