using System.Collections.Generic;
using model;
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
			Level level = LevelPlay.play(levelId);
			Assert.True(level.isEndedSuccess(), "level " + levelId + " did not end in success");
		}
	}
}
