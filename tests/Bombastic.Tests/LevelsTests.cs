/*
 * Checks level order across packs, which levels are unlocked by progress, and a one-shot move
 * animation that destroys its object. Each of the last two tests starts the game session first,
 * since both read game state.
 */
using scene;
using UnityEngine;
using Xunit;

namespace Bombastic.Tests
{
	public class LevelsTests
	{
		[Fact]
		public void TheNextLevelOfAPacksLastLevelIsInTheNextPack()
		{
			Assert.Equal(2, Levels.getNextLevelId(1));
			Assert.Equal(7, Levels.getNextLevelId(6));
			// Level 6 is its pack's last level: its next level, 7, is in another pack.
			Assert.NotEqual(Levels.getPackId(6), Levels.getPackId(Levels.getNextLevelId(6)));
			Assert.Equal(5, Levels.getPackId(42));
			Assert.True(Levels.onlyAvailableInFutureUpdate(Levels.getNextLevelId(42)));
		}

		[Fact]
		public void ALevelIsEnabledOnceTheLevelBeforeItIsFinished()
		{
			GameSession.start();
			Configs.reset(0);
			Assert.True(Levels.isLevelEnabled(1));
			Assert.False(Levels.isLevelEnabled(2));
			Configs.setLevelFinishedCode(1, 3, true);
			Assert.True(Levels.isLevelEnabled(2));
			Assert.False(Levels.isLevelEnabled(3));
			// Level 7 opens the next pack, so it is enabled even though no level of its own pack
			// is finished.
			Assert.True(Levels.isLevelEnabled(7));
			// Progress is reset again so the finished level 1 does not carry over into other
			// tests.
			Configs.reset(0);
		}

		[Fact]
		public void AOnceAnimationEndsWhenItsStepReachesMaxStep()
		{
			GameSession.start();
			GameObject moved = new GameObject("Moved");
			ObjectAnimatorMoveOnce animator = moved.AddComponent<ObjectAnimatorMoveOnce>();
			animator.animationDelta = 100;
			animator.destroy = true;
			PlayerLoopHost.RunFrames(9);
			Assert.True(moved != null);
			PlayerLoopHost.RunFrames(2);
			// Unity's overloaded == makes a destroyed object compare equal to null; with delta 100
			// the object still exists after 9 frames and is destroyed by frame 11.
			Assert.True(moved == null);
		}
	}
}
