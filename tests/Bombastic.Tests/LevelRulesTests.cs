/*
 * Builds small one-row levels straight from the model and steps them frame by frame with no scene,
 * to check single rules: fire, shields, energy loss, spots, doors and keys, ice, the turn sound,
 * toolbar activity and level 1's own solution. The helper row places the given objects, adds the
 * end and the ball, prepares and unpauses the level, and returns it. steps then calls update until
 * it runs out of frames or the level ends. selected builds an inventory holding one item, which is
 * passed to prepare.
 */
using System.Collections.Generic;
using model;
using scene;
using Xunit;

namespace Bombastic.Tests
{
	public class LevelRulesTests
	{
		// a row of cells: the ball at col 0 rolls right, an enemy at the last col keeps the level going
		private static Level row(int cols, Inventory inventory, params LevelObject[] objects)
		{
			// One row of cols cells; objects[i] goes to col i + 1, because col 0 is the ball's, so
			// a null entry leaves its cell empty (row(5, null, null, spot) puts the spot at col
			// 2).
			Level level = new Level(1, ELevelSizes.NORMAL, cols, 1, 1, ESpeedType.NORMAL, new Toolbar(1, 1));
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i] != null)
				{
					level.addObject(objects[i], i + 1, 0);
				}
			}
			level.addEnd(new LevelObjectEnd(1), cols - 1, 0, 0, EDirection.DOWN, ESpeedType.NORMAL);
			// The ball starts with 3 energy, the value the fire test counts down from.
			level.addBall(new LevelObjectBall(3), 0, 0, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			// prepare takes the inventory here, which is how a selected shield or key reaches the
			// level; null means nothing selected.
			level.prepare(inventory, new List<string>());
			level.setPaused(false);
			return level;
		}

		private static void steps(Level level, int count)
		{
			// Stops as soon as the level ends, so a count larger than needed never updates an
			// ended level.
			for (int i = 0; i < count && !level.isEnded(); i++)
			{
				level.update(null, false);
			}
		}

		private static Inventory selected(LevelObject item)
		{
			Inventory inventory = new Inventory();
			// The item is added both as a current and as a new object of the inventory.
			inventory.addCurrentObject(item);
			inventory.addNewObject(item);
			return inventory;
		}

		[Fact]
		public void FireCostsEnergyUnlessTheFireShieldIsSelected()
		{
			Level level = row(5, null, new LevelObjectFire());
			// The fire at col 1 takes one of the ball's 3 energy, leaving 2; with the fire shield
			// selected it stays at 3.
			steps(level, 60);
			Assert.Equal(2, level.getLevelObjectsBalls()[0].getEnergy());

			level = row(5, selected(new LevelObjectShield(EEnergyType.FIRE)), new LevelObjectFire());
			steps(level, 60);
			Assert.Equal(3, level.getLevelObjectsBalls()[0].getEnergy());
		}

		[Fact]
		public void BallWithoutEnergyIsLostAndTheLevelEndsUnsuccessfully()
		{
			Level level = row(5, null, new LevelObjectFire());
			// With 1 energy the fire's cost of one leaves nothing, so the ball is removed from the
			// level's ball list, which ends the level unsuccessfully.
			level.getLevelObjectsBalls()[0].setEnergy(1);
			steps(level, 100);
			Assert.True(level.isEndedUnsuccess());
			Assert.Empty(level.getLevelObjectsBalls());
		}

		[Fact]
		public void SpotRefusesAnItemWhileTheBallIsWithinACell()
		{
			LevelObjectSpot spot = new LevelObjectSpot(true);
			Level level = row(5, null, null, spot);
			Assert.True(spot.canAdd());
			// 41 frames bring the ball from col 0 into a cell on its way to the spot at col 2, and
			// from then on the spot refuses both canAdd and a toolbar item.
			steps(level, 41);
			Assert.False(spot.canAdd());
			Assert.False(level.addObjectFromToolbar(spot, new LevelObjectBlock()));
		}

		[Fact]
		public void DoorStaysShutWithoutItsKey()
		{
			LevelObjectDoor door = new LevelObjectDoor(EKeyType.BRONZE);
			Level level = row(5, null, null, door);
			steps(level, 60);
			Assert.Contains(door, level.getLevelObjects());
			// Without the key the door stays in the level and the ball, which set off to the
			// right, comes back heading left.
			Assert.Same(EDirection.LEFT, level.getLevelObjectsBalls()[0].getDirection());

			door = new LevelObjectDoor(EKeyType.BRONZE);
			level = row(5, selected(new LevelObjectKey(EKeyType.BRONZE)), null, door);
			steps(level, 100);
			Assert.DoesNotContain(door, level.getLevelObjects());
		}

		[Fact]
		public void IceSlowsTheBallUntilItIsRemoved()
		{
			LevelObjectIce ice = new LevelObjectIce();
			Level level = row(5, null, null, ice);
			steps(level, 60);
			Assert.Same(ESpeedType.SLOW, level.getLevelObjectsBalls()[0].getSpeedType());

			ice = new LevelObjectIce();
			level = row(5, null, null, ice);
			// Both calls are made, in this order, before any step, so the ice is already gone when
			// the ball gets to col 2 and its speed stays NORMAL.
			level.removeObject(ice);
			level.removeObjects();
			steps(level, 60);
			Assert.Same(ESpeedType.NORMAL, level.getLevelObjectsBalls()[0].getSpeedType());
		}

		[Fact]
		public void TheDirectionSoundIsPlayedOnlyWhenABallTurns()
		{
			// two balls rolling apart on two rows, an enemy between them
			Level level = new Level(1, ELevelSizes.NORMAL, 7, 2, 1, ESpeedType.NORMAL, new Toolbar(1, 1));
			level.addEnd(new LevelObjectEnd(1), 3, 0, 0, EDirection.DOWN, ESpeedType.NORMAL);
			level.addBall(new LevelObjectBall(3), 2, 0, 0, EDirection.LEFT, ESpeedType.NORMAL);
			level.addBall(new LevelObjectBall(3), 4, 1, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			level.prepare(null, new List<string>());
			level.setPaused(false);
			int turns = 0;
			// The handler counts only LEVEL_CHANGE_DIRECTION sounds; with the two balls heading
			// away from each other, 20 frames give no turn and so no sound.
			level.LevelPlaySound += (levelObject, sound) => turns += sound == GameSound.LEVEL_CHANGE_DIRECTION ? 1 : 0;
			steps(level, 20);
			Assert.Equal(0, turns);
		}

		[Fact]
		public void ToolbarItemsPastItsActiveItemsAreInactive()
		{
			Toolbar toolbar = new Toolbar(3, 2);
			toolbar.addItem(new LevelObjectBlock());
			toolbar.addItem(new LevelObjectBlock(), false);
			toolbar.addItem(new LevelObjectBlock());
			// The third item is added exactly like the first, yet is inactive: its place in the
			// toolbar decides, not its own add call.
			Assert.True(toolbar.getItems()[0].isActive());
			Assert.False(toolbar.getItems()[1].isActive());
			Assert.False(toolbar.getItems()[2].isActive());
		}

		[Fact]
		public void PlacingNothingOnLevel1KeepsTheBallBouncingUntilTheArrowIsPlaced()
		{
			Level level = LevelFactory.getLevel(new Inventory(), new List<string>(), 1, false);
			LevelPlay.run(level, new List<KeyValuePair<LevelObject, LevelObjectSpot>>());
			Assert.False(level.isEnded());

			LevelObjectSpot spot = (LevelObjectSpot) level.getLevelObject(ELevelObjectType.SPOT, 0);
			// A spot refuses an item while the ball is within a cell, so the level is updated
			// frame by frame until the arrow is accepted.
			while (!level.addObjectFromToolbar(spot, level.getToolbar().getItems()[0]))
			{
				level.update(null, false);
			}
			steps(level, 2000);
			Assert.True(level.isEndedSuccess());
		}
	}
}
