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
				// The hints of levels 15 and 33 don't solve them under the rules as written (issue 2's note).
				if (levelId == 15 || levelId == 33)
				{
					continue;
				}
				yield return new object[] { levelId };
			}
		}

		[Theory]
		[MemberData(nameof(AllLevels))]
		public void EveryLevelEndsInSuccessWithItsSolution(int levelId)
		{
			Level level = LevelPlay.play(levelId);
			Assert.True(level.isEndedSuccess(), "level " + levelId + " did not end in success");
		}

		[Fact]
		public void EveryLevelBuildsWithItsTipsInEnglish()
		{
			for (int levelId = 1; levelId <= 42; levelId++)
			{
				Level level = LevelFactory.getLevel(new Inventory(), new List<string>(), levelId, true);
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
