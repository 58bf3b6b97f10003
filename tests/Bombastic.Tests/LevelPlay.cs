using System.Collections.Generic;
using model;
using scene;

namespace Bombastic.Tests
{
	// Plays a level as a player does: the solution's inventory items earned and selected (as Configs.loadItems
	// gives them: earned items are current objects, selected ones new objects, at most 3), locked toolbar items
	// of the solution bought (gem shop "GTI" + levelId), then the solution's toolbar items placed on its spots
	// while the ball rolls. A spot can take an item only while no ball is within a cell of it, so a player places
	// an item either as soon as the spot can take it or after the ball has gone past that spot a few times;
	// the player tries the earliest placements first, as one retries a level.
	public static class LevelPlay
	{
		/// <summary>
		/// Bounds a run that never ends, for example a ball that keeps looping.
		/// </summary>
		public const int MAX_STEPS = 20000;
		/// <summary>
		/// Caps the passes for each move, and with them the total tried in play: count *
		/// MAX_PASSES.
		/// </summary>
		public const int MAX_PASSES = 3;

		// selected: the items selected instead of the solution's inventory list
		public static Level build(int levelId, bool withSolutionInventory, List<LevelObject> selected = null)
		{
			Inventory inventory = new Inventory();
			inventory.computeMaxNewObjects();
			List<string> gemShop = new List<string>();
			// Built with an empty gem shop only to learn the solution's moves. The level returned
			// below is rebuilt with the purchases in place.
			Level level = LevelFactory.getLevel(null, gemShop, levelId, false);
			if (withSolutionInventory && level.getSolutionInventoryObjects() != null)
			{
				// selected is used only when the level has a solution inventory. Without one, no
				// item is added, even if selected is given.
				foreach (LevelObject item in selected ?? level.getSolutionInventoryObjects())
				{
					inventory.addCurrentObject(item);
					inventory.addNewObject(item);
				}
			}
			foreach (KeyValuePair<LevelObject, LevelObjectSpot> move in solutionMoves(level))
			{
				// A single GTI<levelId> entry covers every locked item of the level, so it is
				// added once.
				if (!move.Key.isActive() && !gemShop.Contains(Inventory.GET_TOOLBAR_ITEM_NAME + levelId))
				{
					gemShop.Add(Inventory.GET_TOOLBAR_ITEM_NAME + levelId);
				}
			}
			return LevelFactory.getLevel(inventory, gemShop, levelId, false);
		}

		public static List<KeyValuePair<LevelObject, LevelObjectSpot>> solutionMoves(Level level)
		{
			return solutionMoves(level, level.getHints());
		}

		// the hints ("toolbarIndex,spotIndex") as moves on this level's toolbar items and spots
		public static List<KeyValuePair<LevelObject, LevelObjectSpot>> solutionMoves(Level level, List<string> hints)
		{
			List<KeyValuePair<LevelObject, LevelObjectSpot>> moves = new List<KeyValuePair<LevelObject, LevelObjectSpot>>();
			foreach (string hint in hints)
			{
				string[] parts = hint.Split(',');
				// A hint such as "2,0" puts toolbar item 2 on spot 0. A malformed hint throws when
				// it is parsed.
				LevelObject item = level.getToolbar().getItems()[int.Parse(parts[0])];
				LevelObjectSpot spot = (LevelObjectSpot) level.getLevelObject(ELevelObjectType.SPOT, int.Parse(parts[1]));
				moves.Add(new KeyValuePair<LevelObject, LevelObjectSpot>(item, spot));
			}
			return moves;
		}

		// Plays the level with its solution, trying the placements from the earliest on; returns the level played last.
		public static Level play(int levelId, List<LevelObject> selected = null)
		{
			// Each attempt below builds a fresh level, because a level that has been run cannot be
			// run again.
			int count = solutionMoves(build(levelId, true, selected)).Count;
			Level level = null;
			// The totals rise from 0. For 2 moves the order is [0,0], then [0,1], [1,0], then up
			// to [3,3].
			for (int total = 0; total <= count * MAX_PASSES; total++)
			{
				foreach (int[] passes in passesSummingTo(count, total))
				{
					level = build(levelId, true, selected);
					run(level, solutionMoves(level), passes);
					if (level.isEndedSuccess())
					{
						return level;
					}
				}
			}
			// Never null: even a level with no moves gets one try, with the empty passes array for
			// total 0.
			return level;
		}

		public static int run(Level level, List<KeyValuePair<LevelObject, LevelObjectSpot>> moves)
		{
			return run(level, moves, new int[moves.Count]);
		}

		// passes[i]: how many times the ball goes past the spot of move i before the player places its item
		public static int run(Level level, List<KeyValuePair<LevelObject, LevelObjectSpot>> moves, int[] passes)
		{
			int[] seen = new int[moves.Count];
			bool[] near = new bool[moves.Count];
			bool[] placed = new bool[moves.Count];
			// Placed before unpausing, so the moves with 0 passes go on before the ball first
			// moves.
			place(level, moves, passes, seen, placed);
			level.setPaused(false);
			int steps = 0;
			while (!level.isEnded() && steps < MAX_STEPS)
			{
				place(level, moves, passes, seen, placed);
				level.update(null, false);
				// A pass is counted each time the ball leaves a spot's neighbourhood: near in one
				// step, not near in the next.
				for (int i = 0; i < moves.Count; i++)
				{
					bool nowNear = ballNear(level, moves[i].Value);
					if (near[i] && !nowNear)
					{
						seen[i]++;
					}
					near[i] = nowNear;
				}
				steps++;
			}
			// Equal to MAX_STEPS when the level did not end.
			return steps;
		}

		private static void place(Level level, List<KeyValuePair<LevelObject, LevelObjectSpot>> moves, int[] passes, int[] seen, bool[] placed)
		{
			for (int i = 0; i < moves.Count; i++)
			{
				// A refused placement, for example while a ball is near the spot, is tried again
				// on the next step.
				if (!placed[i] && seen[i] >= passes[i] && level.addObjectFromToolbar(moves[i].Value, moves[i].Key))
				{
					placed[i] = true;
				}
			}
		}

		private static bool ballNear(Level level, LevelObjectSpot spot)
		{
			foreach (LevelObjectBall ball in level.getLevelObjectsBalls())
			{
				// A square of one cell on each axis around the spot, not a circle. Any ball
				// counts.
				if (System.Math.Abs(ball.getX() - spot.getX()) < level.getCellSize() && System.Math.Abs(ball.getY() - spot.getY()) < level.getCellSize())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Every array of count values, each 0 to MAX_PASSES, that adds up to total, in order of
		/// the first value. For count 2 and total 4: [1,3], [2,2], [3,1]. A total above count *
		/// MAX_PASSES gives none.
		/// </summary>
		private static IEnumerable<int[]> passesSummingTo(int count, int total)
		{
			if (count == 0)
			{
				if (total == 0)
				{
					yield return new int[0];
				}
				yield break;
			}
			for (int first = 0; first <= System.Math.Min(total, MAX_PASSES); first++)
			{
				foreach (int[] rest in passesSummingTo(count - 1, total - first))
				{
					int[] passes = new int[count];
					passes[0] = first;
					rest.CopyTo(passes, 1);
					yield return passes;
				}
			}
		}
	}
}
