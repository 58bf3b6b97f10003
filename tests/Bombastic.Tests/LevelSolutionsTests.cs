/*
 * Plays each of levels 1 to 42 with its solution through LevelPlay.play and requires it to end in
 * success. Only levels 15 and 33 are given a list of selected items; every other level gets null.
 * A second test builds every level with its tips and checks that each tip's text key resolves to a
 * text.
 */
using System.Collections.Generic;
using model;
using scene;
using Xunit;

namespace Bombastic.Tests
{
	public class LevelSolutionsTests
	{
		public static IEnumerable<object[]> AllLevels()
		{
			for (int levelId = 1; levelId <= 42; levelId++)
			{
				yield return new object[] { levelId };
			}
		}

		[Theory]
		[MemberData(nameof(AllLevels))]
		public void EveryLevelEndsInSuccessWithItsSolution(int levelId)
		{
			Level level = LevelPlay.play(levelId, selected(levelId));
			Assert.True(level.isEndedSuccess(), "level " + levelId + " did not end in success");
		}

		// The hints' inventory lists of levels 15 and 33 (read by this test only, not by the game) lack an item that
		// their play needs; a player selects these instead.
		private static List<LevelObject> selected(int levelId)
		{
			// Level 15 needs a fire shield, a magnet and a bronze key selected.
			if (levelId == 15)
			{
				return new List<LevelObject> { new LevelObjectShield(EEnergyType.FIRE), new LevelObjectMagnet(), new LevelObjectKey(EKeyType.BRONZE) };
			}
			if (levelId == 33)
			{
				return new List<LevelObject> { new LevelObjectShield(EEnergyType.FIRE), new LevelObjectShield(EEnergyType.ICE), new LevelObjectKey(EKeyType.SILVER) };
			}
			return null;
		}

		[Fact]
		public void EveryLevelBuildsWithItsTipsInEnglish()
		{
			for (int levelId = 1; levelId <= 42; levelId++)
			{
				Level level = LevelFactory.getLevel(new Inventory(), new List<string>(), levelId, true);
				// A level without tips is skipped.
				if (level.getTips() == null)
				{
					continue;
				}
				foreach (Tip tip in level.getTips().getTips())
				{
					Assert.NotNull(TextsManager.getTexts(tip.getTextKey()));
				}
			}
		}
	}
}
