using model;

namespace scene
{
	/// <summary>
	/// The levels of the game: the packs (worlds) as LevelFactory builds them and the order they are played in.
	/// </summary>
	public static class Levels
	{
		public static readonly int LAST_TUTORIAL_LEVEL = 6;
		public static readonly int FIRST_FAST_LEVEL = 2;
		public static readonly int FIRST_INVENTORY_LEVEL = 5;
		public static readonly int FIRST_HINTS_LEVEL = 7;
		public static readonly int FIRST_VIDEO_ADS_LOAD_LEVEL = 6;
		public static readonly int FIRST_VIDEO_ADS_PROMPT_LEVEL = 7;

		public static readonly int[][] LEVELS_PACKS = new int[][]
		{
			new int[] { 1, 2, 3, 4, 5, 6 },
			new int[] { 7, 8, 9, 10, 11, 12, 13, 14, 15 },
			new int[] { 16, 17, 18, 19, 20, 21, 22, 23, 24 },
			new int[] { 25, 26, 27, 28, 29, 30, 31, 32, 33 },
			new int[] { 34, 35, 36, 37, 38, 39, 40, 41, 42 }
		};

		// By levelId - 1: the levels a level leads to inside its pack (null for the last level of a pack).
		public static readonly int[][] LEVELS_SEQUENCE = buildSequence();

		private static int[][] buildSequence()
		{
			int levelsCount = 0;
			foreach (int[] pack in LEVELS_PACKS)
			{
				levelsCount += pack.Length;
			}
			int[][] sequence = new int[levelsCount][];
			foreach (int[] pack in LEVELS_PACKS)
			{
				for (int i = 0; i < pack.Length - 1; i++)
				{
					sequence[pack[i] - 1] = new int[] { pack[i + 1] };
				}
			}
			return sequence;
		}

		public static int getPackId(int levelId)
		{
			for (int packIndex = 0; packIndex < LEVELS_PACKS.Length; packIndex++)
			{
				foreach (int id in LEVELS_PACKS[packIndex])
				{
					if (id == levelId)
					{
						return packIndex + 1;
					}
				}
			}
			return 0;
		}

		public static int getNextLevelId(int levelId)
		{
			if (levelId > 0 && levelId <= LEVELS_SEQUENCE.Length && LEVELS_SEQUENCE[levelId - 1] != null)
			{
				return LEVELS_SEQUENCE[levelId - 1][0];
			}
			return levelId + 1;
		}

		// A level is enabled when it opens its pack, is finished or follows a finished level.
		public static bool isLevelEnabled(int levelId)
		{
			int packId = getPackId(levelId);
			if (packId == 0)
			{
				return false;
			}
			if (levelId == LEVELS_PACKS[packId - 1][0] || Configs.isLevelFinished(levelId))
			{
				return true;
			}
			for (int i = 0; i < LEVELS_SEQUENCE.Length; i++)
			{
				if (LEVELS_SEQUENCE[i] != null && System.Array.IndexOf(LEVELS_SEQUENCE[i], levelId) >= 0 && Configs.isLevelFinished(i + 1))
				{
					return true;
				}
			}
			return false;
		}

		// Levels that no pack holds are not in this version of the game.
		public static bool onlyAvailableInFutureUpdate(int levelId)
		{
			return Constants.BLOCKED_CONTENT && getPackId(levelId) == 0;
		}

		public static int getLevelsCount(int packId)
		{
			return LEVELS_PACKS[packId - 1].Length;
		}

		public static int getStarCount(int packId)
		{
			int starCount = 0;
			foreach (int levelId in LEVELS_PACKS[packId - 1])
			{
				starCount += Configs.getLevelFinishedStarsCount(levelId);
			}
			return starCount;
		}

		public static string getLevelCode(int levelId)
		{
			int packId = getPackId(levelId);
			if (packId == 0)
			{
				return levelId.ToString();
			}
			return packId + "-" + (System.Array.IndexOf(LEVELS_PACKS[packId - 1], levelId) + 1);
		}
	}
}
