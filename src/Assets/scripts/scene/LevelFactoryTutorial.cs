/*
 * Builds six tutorial levels, each with a static method that takes a level id, the player's
 * inventory and a list of strings and returns a filled Level. Each method follows the same
 * sequence: create a Toolbar and hand it to the Level constructor, add the pieces the player
 * places to that toolbar, and put fixed objects, the end and the ball on the grid by coordinates.
 * It then attaches tips, calls newHints, registers stars and sometimes a key, coin or inventory
 * key, and adds the hint last. Objects are kept either from addObject's return value or by reading
 * them back with getLastObject, so tips and hint lists refer to the same instances that sit on the
 * grid. Only the door and gem levels read the inventory, and they use it to choose which tips to
 * add.
 */
using System.Collections.Generic;
using model;
using UnityEngine;

namespace scene
{
	/// <summary>
	/// Holds no fields; every method is static and builds a new Level, toolbar and set of objects
	/// on each call.
	/// </summary>
	public class LevelFactoryTutorial
	{
		// ############################################################################################
		// ############################################################################################
		
		// first arrow spot
		public static Level getLevel01_FirstArrowSpot(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			// The toolbar is created first because the Level constructor takes it; items added to
			// it afterwards go through this same instance.
			Toolbar toolbar = new Toolbar(1, 1);
			// Every coordinate passed to addObject, addEnd and addBall in this method stays below
			// the fourth and fifth arguments here, 7 and 4; for example the arrow sits at (6, 3).
			Level level = new Level(
				levelId, LevelFactory.LEVEL_SIZES, 7, 4, 1, ESpeedType.NORMAL, toolbar);
			
			// Kept in a variable because tips 1_5, 1_6 and 1_6b point at this toolbar item as well
			// as adding it here.
			LevelObjectArrow arrowLeft = new LevelObjectArrow(false, false, false, true, true);
			toolbar.addItem(arrowLeft);

			LevelObjectArrow arrowUp = new LevelObjectArrow(EDirection.UP);
			// This arrow is placed on the grid rather than in the toolbar, and tip 1_4 later
			// points at it.
			level.addObject(arrowUp, 6, 3);
			level.addObject(new LevelObjectSpotBomb(), 0, 0);

			// Read straight after its add, relying on getLastObject returning the object just
			// placed; adding anything in between would change which object this variable holds.
			LevelObject objectSpotBomb = level.getLastObject();
			level.addEnd(new LevelObjectEnd(1), 0, 1, 0, EDirection.DOWN, ESpeedType.NORMAL);

			LevelObject objectEnd = level.getLastObject();
			level.addObject(new LevelObjectSpot(true), 6, 0);
			// The cast relies on the last object being this spot; reordering the adds so that
			// another type comes last would throw InvalidCastException.
			LevelObjectSpot spotLastOnly = (LevelObjectSpot)level.getLastObject();
			// The empty object receives the spot as a constructor argument, so it refers to the
			// same instance placed at (6, 0).
			level.addObject(new LevelObjectEmpty(spotLastOnly), 6, 1);
			LevelObjectEmpty objectEmpty = (LevelObjectEmpty)level.getLastObject();

			// addObject returns the placed object, so the stars are kept without getLastObject and
			// later passed to addLevelObject.
			LevelObject star2 = level.addObject(new LevelObjectStar(), 2, 0);
			LevelObject star3 = level.addObject(new LevelObjectStar(), 3, 3);
			LevelObject star4 = level.addObject(new LevelObjectStar(), 4, 0);
			// The ball is read back right after addBall so tip 1_1 can point at it.
			level.addBall(new LevelObjectBall(3), 0, 3, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			LevelObject ballStart = level.getLastObject();

			// tips
			level.addTip(new LevelTip(ballStart, "LEVEL_TUTORIAL_1_1", new LevelEvent(EEventType.SCENE_LOAD, ballStart)));
			level.addTip(new LevelTip(objectSpotBomb, "LEVEL_TUTORIAL_1_2", new LevelEvent(EEventType.SCENE_LOAD, objectSpotBomb)));
			level.addTip(new LevelTip(objectEnd, "LEVEL_TUTORIAL_1_3", new LevelEvent(EEventType.SCENE_LOAD, objectEnd)));
			level.addTip(new LevelTip(arrowUp, "LEVEL_TUTORIAL_1_4", new LevelEvent(EEventType.SCENE_LOAD, arrowUp)));
			// Tips 1_5 and 1_6 share the same toolbar arrow, spot and trigger event and differ
			// only in pointer type, a moving hand then a hand.
			level.addTip(new LevelTip(arrowLeft, spotLastOnly, "LEVEL_TUTORIAL_1_5",
				new LevelEvent(EEventType.SCENE_LOAD, arrowLeft), EPointerType.MOVING_HAND));
			level.addTip(new LevelTip(arrowLeft, spotLastOnly, "LEVEL_TUTORIAL_1_6",
				new LevelEvent(EEventType.SCENE_LOAD, arrowLeft), EPointerType.HAND));
			// Built separately because it is stored twice, in the level's tip list and on the
			// empty object, both as the same instance; it fires on LEVEL_OBJECT_ACTIVATED of that
			// empty object rather than on scene load.
			LevelTip tipForEmptyObject = new LevelTip(arrowLeft, spotLastOnly, "LEVEL_TUTORIAL_1_6b",
				new LevelEvent(EEventType.LEVEL_OBJECT_ACTIVATED, objectEmpty), EPointerType.MOVING_HAND);
			level.addTip(tipForEmptyObject);
			objectEmpty.setTip(tipForEmptyObject);
			// A new empty object that is never added to the grid, used only as the anchor and
			// event source for the last tip.
			LevelObject objectUnreachable = new LevelObjectEmpty();
			level.addTip(new LevelTip(objectUnreachable, "LEVEL_TUTORIAL_1_7",
				new LevelEvent(EEventType.SKIP_UNTIL_LEVEL_START, objectUnreachable), EPointerType.HAND));
			// getLastTip is called directly after the addTip above so the play-button type lands
			// on that tip; moving another addTip in between would retarget it.
			level.getLastTip().setTipType(ELevelTipType.PLAY_BUTTON);

			// In every method newHints comes after all tips and before the addLevelObject and
			// addHint calls.
			level.newHints();
							
			level.addLevelObject(star2);
			level.addLevelObject(star3);
			level.addLevelObject(star4);
			level.addHint(0, 0);
			return level;
		}

		// ############################################################################################
		// ############################################################################################
		
		// teleport
		public static Level getLevel02_Teleport(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			// Built like level 1 but bounded by 8 and 3; the ball starts at (2, 0) moving right.
			Toolbar toolbar = new Toolbar(1, 1);
			Level level = new Level(
				levelId, LevelFactory.LEVEL_SIZES, 8, 3, 1, ESpeedType.NORMAL, toolbar);
			
			toolbar.addItem(new LevelObjectArrow(true, false, false, false, true));

			LevelObjectTeleport teleLeftUp = new LevelObjectTeleport(true);
			LevelObjectTeleport teleLeftDown = new LevelObjectTeleport(true);
			// Each teleport is linked to the other in both directions before either is placed, so
			// each holds a reference to its partner.
			teleLeftUp.setOther(teleLeftDown);
			teleLeftDown.setOther(teleLeftUp);
			level.addObject(teleLeftUp, 4, 0);
			level.addObject(teleLeftDown, 4, 2);

			level.addObject(new LevelObjectSpot(true), 7, 2);
			level.addObject(new LevelObjectArrow(false, false, false, true, true), 7, 0);

			LevelObject star1 = level.addObject(new LevelObjectStar(), 2, 2);
			LevelObject star2 = level.addObject(new LevelObjectStar(), 6, 2);
			LevelObject star3 = level.addObject(new LevelObjectStar(), 5, 0);

			// Kept because tip 2_1 points at this coin; unlike the coin in level 6 it is not
			// passed to addLevelObject.
			LevelObject objectCoin = level.addObject(new LevelObjectCoin(1), 0, 0);
			
			level.addObject(new LevelObjectSpotBomb(), 0, 2);
			level.addEnd(new LevelObjectEnd(1), 0, 1, 0, EDirection.DOWN, ESpeedType.NORMAL);
				
			level.addBall(new LevelObjectBall(3), 2, 0, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			
			// tips
			level.addTip(new LevelTip(objectCoin, "LEVEL_TUTORIAL_2_1", new LevelEvent(EEventType.SCENE_LOAD, objectCoin)));
			level.addTip(new LevelTip(teleLeftUp, "LEVEL_TUTORIAL_2_2", new LevelEvent(EEventType.SCENE_LOAD, teleLeftUp)));
			level.addTip(new LevelTip(teleLeftDown, "LEVEL_TUTORIAL_2_3", new LevelEvent(EEventType.SCENE_LOAD, teleLeftDown)));
			
			// An anchor that is never placed on the grid; its tip gets the fast-button type just
			// below.
			LevelObject objectUnreachable = new LevelObjectEmpty();
			level.addTip(new LevelTip(objectUnreachable, "LEVEL_TUTORIAL_2_4",
				new LevelEvent(EEventType.SCENE_LOAD, objectUnreachable), EPointerType.HAND));
			level.getLastTip().setTipType(ELevelTipType.FAST_BUTTON);
			
			level.newHints();			
			
			level.addLevelObject(star1);
			level.addLevelObject(star2);
			level.addLevelObject(star3);
			level.addHint(0, 0);
			
			
			return level;
		}

		// ############################################################################################
		// ############################################################################################
		
		// block
		public static Level getLevel03_Block(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			// A single toolbar item, an up arrow built through the direction constructor instead
			// of the five-flag one.
			Toolbar toolbar = new Toolbar(1, 1);
			Level level = new Level(
				levelId, LevelFactory.LEVEL_SIZES, 8, 4, 1, ESpeedType.NORMAL, toolbar);
			
			toolbar.addItem(new LevelObjectArrow(EDirection.UP));

			// block1 is kept for the only tip in this level; block2 is placed the same way but not
			// referenced again.
			LevelObjectBlock block1 = new LevelObjectBlock();
			level.addObject(block1, 5, 1);
			LevelObjectBlock block2 = new LevelObjectBlock();
			level.addObject(block2, 2, 3);

			// The same two-way teleport pairing as level 2, here linking (0, 1) and (6, 3).
			LevelObjectTeleport teleLeft = new LevelObjectTeleport(true);
			LevelObjectTeleport teleRight = new LevelObjectTeleport(true);
			teleLeft.setOther(teleRight);
			teleRight.setOther(teleLeft);
			level.addObject(teleLeft, 0, 1);
			level.addObject(teleRight, 6, 3);

			level.addObject(new LevelObjectArrow(false, false, false, true, true), 3, 0);
			level.addObject(new LevelObjectArrow(false, false, true, false, true), 0, 0);

			level.addObject(new LevelObjectSpot(true), 3, 3);

			LevelObject star1 = level.addObject(new LevelObjectStar(), 4, 1);
			LevelObject star2 = level.addObject(new LevelObjectStar(), 4, 3);
			LevelObject star3 = level.addObject(new LevelObjectStar(), 1, 0);
			
			level.addObject(new LevelObjectSpotBomb(), 6, 1);
			level.addEnd(new LevelObjectEnd(1), 6, 0, 0, EDirection.DOWN, ESpeedType.NORMAL);
			
			level.addBall(new LevelObjectBall(3), 2, 1, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			
			// tips
			level.addTip(new LevelTip(block1, "LEVEL_TUTORIAL_3_1",
				new LevelEvent(EEventType.SCENE_LOAD, block1)));
			
			level.newHints();			
			
			level.addLevelObject(star1);
			level.addLevelObject(star2);
			level.addLevelObject(star3);
			level.addHint(0, 0);
			
			
			return level;
		}

		// ############################################################################################
		// ############################################################################################
		
		// unlock bronze key
		public static Level getLevel04_BronzeKey(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			// Two toolbar items; the second is kept because tip 4_2 uses a hand pointer on it.
			Toolbar toolbar = new Toolbar(2, 2);
			Level level = new Level(
				levelId, LevelFactory.LEVEL_SIZES, 8, 5, 1, ESpeedType.NORMAL, toolbar);

			toolbar.addItem(new LevelObjectArrow(false, true, false, false, true));
			
			LevelObjectArrow arrowLeft = new LevelObjectArrow(false, false, false, true, true);
			toolbar.addItem(arrowLeft);

			level.addObject(new LevelObjectSpot(true), 4, 4);
			level.addObject(new LevelObjectArrow(true, false, false, false, true), 7, 4);
			level.addObject(new LevelObjectArrow(true, false, false, false, true), 0, 4);
			level.addObject(new LevelObjectArrow(false, true, false, false, true), 0, 0);
			level.addObject(new LevelObjectArrow(false, false, true, false, true), 7, 0);

			level.addObject(new LevelObjectArrow(false, false, false, true, true), 7, 2);
						
			level.addEnd(new LevelObjectEnd(1), 1, 2, 0, EDirection.DOWN, ESpeedType.NORMAL);
			level.addObject(new LevelObjectSpotBomb(), 2, 2);
			// The bronze key is placed on the grid, kept for tip 4_1 and later registered with
			// addLevelObject alongside the stars.
			LevelObjectKey key = new LevelObjectKey(EKeyType.BRONZE);
			level.addObject(key, 5, 2);

			LevelObject star1 = level.addObject(new LevelObjectStar(), 2, 4);
			LevelObject star2 = level.addObject(new LevelObjectStar(), 2, 0);
			LevelObject star3 = level.addObject(new LevelObjectStar(), 6, 0);

			level.addBall(new LevelObjectBall(3), 4, 0, 0, EDirection.DOWN, ESpeedType.NORMAL);

			// tips
			level.addTip(new LevelTip(key, "LEVEL_TUTORIAL_4_1",
				new LevelEvent(EEventType.SCENE_LOAD, key)));
			level.addTip(new LevelTip(arrowLeft, "LEVEL_TUTORIAL_4_2",
				new LevelEvent(EEventType.SCENE_LOAD, arrowLeft), EPointerType.HAND));
					
			level.newHints();
			
			level.addLevelObject(star1);
			level.addLevelObject(star2);
			level.addLevelObject(star3);
			// Four objects are registered here, the three stars plus the key, and addHint gets (1,
			// 0) instead of the (0, 0) used in levels 1, 2, 3 and 5.
			level.addLevelObject(key);

			level.addHint(1, 0);
			return level;
		}

		// ############################################################################################
		// ############################################################################################
		
		// door bronze
		public static Level getLevel05_Door(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(2, 2);
			Level level = new Level(
				levelId, LevelFactory.LEVEL_SIZES, 8, 6, 1, ESpeedType.NORMAL, toolbar);

			toolbar.addItem(new LevelObjectArrow(false, true, false, false, true));
			toolbar.addItem(new LevelObjectArrow(false, false, true, false, true));
			
			level.addObject(new LevelObjectSpot(true), 2, 3);
			level.addObject(new LevelObjectArrow(true, false, false, false, true), 7, 3);
			level.addObject(new LevelObjectArrow(false, false, true, false, true), 0, 3);
			level.addObject(new LevelObjectArrow(false, false, false, true, true), 7, 0);
			level.addObject(new LevelObjectArrow(false, false, true, false, true), 0, 0);
			level.addObject(new LevelObjectArrow(false, true, false, false, true), 2, 5);
			level.addObject(new LevelObjectArrow(false, true, false, false, true), 0, 5);
			level.addObject(new LevelObjectArrow(true, false, false, false, true), 5, 5);
			level.addObject(new LevelObjectArrow(false, false, false, true, true), 5, 1);

			LevelObject star1 = level.addObject(new LevelObjectStar(), 2, 0);
			LevelObject star2 = level.addObject(new LevelObjectStar(), 5, 0);
			LevelObject star3 = level.addObject(new LevelObjectStar(), 4, 5);

			// Kept because tips 5_1 and 5_4 both point at this door.
			LevelObjectDoor door = new LevelObjectDoor(EKeyType.BRONZE);
			level.addObject(door, 5, 2);

			level.addObject(new LevelObjectSpotBomb(), 3, 1);
			level.addEnd(new LevelObjectEnd(1), 3, 2, 0, EDirection.DOWN, ESpeedType.NORMAL);
			
			// An empty object placed at (5, 4); tip 5_4 fires when this object is activated, not
			// when the door is.
			LevelObject starDoorUsed = new LevelObjectEmpty();
			level.addObject(starDoorUsed, 5, 4);
			
			level.addBall(new LevelObjectBall(3), 6, 3, 0, EDirection.LEFT, ESpeedType.NORMAL);

			// tips
			level.addTip(new LevelTip(door, "LEVEL_TUTORIAL_5_1",
				new LevelEvent(EEventType.SCENE_LOAD, door)));

			// key stays null when gameInventory is null, which leads to the else branch below, the
			// same branch taken when getNewObject yields null.
			LevelObjectKey key = null;
			if(gameInventory != null)
				key = (LevelObjectKey)gameInventory.getNewObject(new LevelObjectKey(EKeyType.BRONZE));
			
			// key in inventory
			if(key != null)
			{
				// With a key, tip 5_3 points at the instance returned from the inventory on scene
				// load, and tip 5_4 points at the door but waits for the empty object at (5, 4).
				level.addTip(new LevelTip(key, "LEVEL_TUTORIAL_5_3",
					new LevelEvent(EEventType.SCENE_LOAD, key)));
				level.addTip(new LevelTip(door, "LEVEL_TUTORIAL_5_4",
					new LevelEvent(EEventType.LEVEL_OBJECT_ACTIVATED, starDoorUsed)));
			}
			// no key in inventory
			else
			{			
				// Without a key, two tips share one unplaced anchor and both get the
				// inventory-button type, 5_2a on scene load and 5_2b on SHOW_LEVEL_TIP.
				LevelObject objectUnreachable = new LevelObjectEmpty();
				level.addTip(new LevelTip(objectUnreachable, "LEVEL_TUTORIAL_5_2a",
					new LevelEvent(EEventType.SCENE_LOAD, objectUnreachable), EPointerType.HAND));
				level.getLastTip().setTipType(ELevelTipType.INVENTORY_BUTTON);
				
				level.addTip(new LevelTip(objectUnreachable, "LEVEL_TUTORIAL_5_2b",
					new LevelEvent(EEventType.SHOW_LEVEL_TIP, objectUnreachable), EPointerType.HAND));
				level.getLastTip().setTipType(ELevelTipType.INVENTORY_BUTTON);
			}			
					
			level.newHints();
			
			level.addLevelObject(star1);
			level.addLevelObject(star2);
			level.addLevelObject(star3);
			// A new bronze key is added as an inventory object in both branches, separate from any
			// key returned by the game inventory.
			level.addInventoryObject(new LevelObjectKey(EKeyType.BRONZE));

			level.addHint(0, 0);
			return level;
		}

		// ############################################################################################
		// ############################################################################################
		
		// gem tip
		public static Level getLevel06_Gems(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			// Two toolbar arrows built with the direction constructor, RIGHT then DOWN.
			Toolbar toolbar = new Toolbar(2, 2);
			Level level = new Level(
				levelId, LevelFactory.LEVEL_SIZES, 8, 5, 1, ESpeedType.NORMAL, toolbar);
			
			toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT));
			toolbar.addItem(new LevelObjectArrow(EDirection.DOWN));
			
			level.addObject(new LevelObjectSpot(true), 0, 0);

			LevelObjectTeleport teleLeft = new LevelObjectTeleport(true);
			LevelObjectTeleport teleUp = new LevelObjectTeleport(true);
			teleLeft.setOther(teleUp);
			teleUp.setOther(teleLeft);			
			level.addObject(teleLeft, 0, 3);
			level.addObject(teleUp, 5, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 5, 4);
			level.addObject(new LevelObjectArrow(EDirection.UP), 2, 4);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT), 2, 1);
			level.addObject(new LevelObjectArrow(EDirection.DOWN), 7, 1);
			LevelObject star1 = level.addObject(new LevelObjectStar(), 0, 2);
			LevelObject star2 = level.addObject(new LevelObjectStar(), 3, 1);
			LevelObject star3 = level.addObject(new LevelObjectStar(), 7, 2);
			level.addObject(new LevelObjectSpotBomb(), 7, 3);
			level.addEnd(new LevelObjectEnd(1), 7, 4, 0, EDirection.DOWN, ESpeedType.NORMAL);
			
			// Two bronze doors at (6, 3) and (3, 3), with the coin between them at (4, 3) and an
			// empty object at (5, 3).
			level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 6, 3);
			level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 3, 3);

			LevelObject objectCoin = level.addObject(new LevelObjectCoin(1), 4, 3);
			level.addObject(new LevelObjectEmpty(), 5, 3);
			// Reads back the empty object at (5, 3) so tip 6_2 can wait for its activation.
			LevelObject starEmpty = level.getLastObject();
			LevelObject objectUnreachable = new LevelObjectEmpty();
			
			level.addBall(new LevelObjectBall(3), 1, 0, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			
			// tips
			level.addTip(new LevelTip(objectUnreachable, "LEVEL_TUTORIAL_6_1",
				new LevelEvent(EEventType.SCENE_LOAD, objectUnreachable)));
			// The first tip gets the gem-button type and is anchored to an object that is never
			// put on the grid.
			level.getLastTip().setTipType(ELevelTipType.GEM_BUTTON);

			// As in level 5, key is null when there is no inventory; here only the key branch adds
			// a tip, so without a key the level keeps just the gem-button tip.
			LevelObjectKey key = null;
			if(gameInventory != null)
				key = (LevelObjectKey)gameInventory.getNewObject(new LevelObjectKey(EKeyType.BRONZE));
			
			// key in inventory
			if(key != null)
			{
				level.addTip(new LevelTip(key, "LEVEL_TUTORIAL_6_2",
					new LevelEvent(EEventType.LEVEL_OBJECT_ACTIVATED, starEmpty)));
			}
					
			level.newHints();
						
			level.addLevelObject(star1);
			level.addLevelObject(star2);
			level.addLevelObject(star3);
			// The coin is registered along with the stars, and a fresh bronze key is added as an
			// inventory object whether or not one was found above.
			level.addLevelObject(objectCoin);
			level.addInventoryObject(new LevelObjectKey(EKeyType.BRONZE));
			level.addHint(1, 0);
			return level;
		}
	}
}
