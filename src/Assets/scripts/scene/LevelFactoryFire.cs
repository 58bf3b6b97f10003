/*
 * Builds a series of fire-themed puzzle levels, one static method per level, each returning a
 * fully populated Level. Every method follows the same order: create a Toolbar and a Level that
 * shares it, fill the toolbar, place board objects, the end and the ball, attach tips, then record
 * one or more hint groups. Object references needed later for tips or hints are kept in locals,
 * either from the value addObject returns or from getLastObject called straight after the add.
 * Only getLevel07_UseMagnet reads gameInventory, to choose between two tip texts.
 */
using System.Collections.Generic;
using model;

namespace scene
{
    /// <summary>
    /// Holds no state; each method builds a new Toolbar and Level per call, so calling one twice
    /// yields two independent levels.
    /// </summary>
    public class LevelFactoryFire
    {

		// _FIRE_
		// 36. basic fire level
		public static Level getLevel01_EnergyFire (int levelId, Inventory gameInventory, List<string> gemShop)
		{
			// The toolbar is passed into the Level constructor below, so items added to it after
			// construction still belong to this level.
			Toolbar toolbar = new Toolbar (2, 2);
			// Every x placed in this method lies in 0 to 7 and every y in 0 to 4, matching the 8
			// and 5 given here; the later methods keep the same match with their own sizes.
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 8, 5, 1, ESpeedType.NORMAL, toolbar);

			toolbar.addItem (new LevelObjectArrow (true, false, false, false, true));
			toolbar.addItem (new LevelObjectArrow (false, false, true, false, true));				

			// main column
			level.addObject (new LevelObjectSpot (true), 3, 2, 0);
			level.addObject (new LevelObjectBlock (), 2, 2, 0);	
			level.addObject (new LevelObjectArrow (false, true, false, false, true), 5, 0, 0);	
			level.addObject (new LevelObjectArrow (false, false, true, false, true), 7, 0, 0);	
			level.addObject (new LevelObjectArrow (false, false, false, true, true), 7, 2, 0);	
			// bottom
			level.addObject (new LevelObjectArrow (false, true, false, false, true), 3, 0, 0);	
			level.addObject (new LevelObjectArrow (false, false, false, true, true), 3, 4, 0);
			// two sides
			level.addObject (new LevelObjectArrow (true, false, false, false, true), 1, 4, 0);
			// end
			level.addObject (new LevelObjectFire (), 5, 2, 0);
			// getLastObject is called right after the fire is added, so it returns that fire;
			// inserting another addObject between the two lines would make the tip below point at
			// the wrong object.
			LevelObject fireFixed = level.getLastObject ();			
			// Positions come from the addObject arguments, not the name suffixes: star_0_1 sits at
			// 7,1 and star_1_3 at 1,3.
			LevelObject star_0_1 = level.addObject (new LevelObjectStar (), 7, 1, 0);	
			LevelObject star_1_3 = level.addObject (new LevelObjectStar (), 1, 3, 0);	
			LevelObject star_3_3 = level.addObject (new LevelObjectStar (), 3, 3, 0);

			level.addObject (new LevelObjectSpotBomb (), 1, 2, 0);	
			// This overload of addEnd takes a direction and speed; getLevel09_2Enemies uses a path
			// instead.
			level.addEnd (new LevelObjectEnd (1), 0, 2, 0, 
				             EDirection.DOWN, ESpeedType.NORMAL);

			// The ball is built first and kept in a local so the same instance can be the target
			// of the second tip.
			LevelObjectBall ball = new LevelObjectBall (3);
			level.addBall (ball, 5, 4, 0, EDirection.UP, ESpeedType.NORMAL);

			// Both tips here are raised by a SCENE_LOAD event tied to the tip's own target object.
			level.addTip (new LevelTip (fireFixed, "LEVEL_FIRE_1_1", new LevelEvent (EEventType.SCENE_LOAD, fireFixed)));						
			level.addTip (new LevelTip (ball, "LEVEL_FIRE_1_2", 
				new LevelEvent (EEventType.SCENE_LOAD, ball)));			

			// This empty object is never placed on the board; it only serves as the target of the
			// third tip, shown with a HAND pointer.
			LevelObjectEmpty empty = new LevelObjectEmpty ();
			level.addTip (new LevelTip (empty, "LEVEL_FIRE_1_3", new LevelEvent (EEventType.SCENE_LOAD, empty), EPointerType.HAND));			
			// getLastTip returns the tip added on the line above, so setTipType must stay directly
			// after that addTip.
			level.getLastTip ().setTipType (ELevelTipType.HINT_BUTTON);

			// A hint group is built by newHints, then the objects for that hint, then addHint;
			// here the three stars are listed and the group is closed with addHint(1, 0).
			level.newHints ();
			level.addLevelObject (star_0_1);
			level.addLevelObject (star_1_3);
			level.addLevelObject (star_3_3);						
			level.addHint (1, 0);	
			return level;
		}

		// _FIRE_
		// 37. introduction of mine, first level with two dirs
		public static Level getLevel02_Mine (int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar (2, 2);
			// Same 8 by 5 board as the first level; this method uses the single-direction arrow
			// constructor instead of the five-flag one.
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 8, 5, 1, ESpeedType.NORMAL, toolbar);

			toolbar.addItem (new LevelObjectArrow (EDirection.DOWN));
			toolbar.addItem (new LevelObjectArrow (EDirection.UP));				

			// main column
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 3, 0, 0);	
			level.addObject (new LevelObjectArrow (EDirection.RIGHT), 3, 4, 0);	
			// bottom
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 0, 0, 0);	
			level.addObject (new LevelObjectArrow (EDirection.RIGHT), 0, 4, 0);
			// two sides
			level.addObject (new LevelObjectArrow (EDirection.UP), 7, 4, 0);
			level.addObject (new LevelObjectSpot (true), 3, 2, 0);	

			// final			
			LevelObject coin01_2_0 = level.addObject (new LevelObjectCoin (1), 2, 0, 0);						
			// The coin and stars are kept because they are listed in the hint group at the end.
			LevelObject star_1_0 = level.addObject (new LevelObjectStar (), 1, 0, 0);
			LevelObject star_1_4 = level.addObject (new LevelObjectStar (), 1, 4, 0);
			LevelObject star_6_4 = level.addObject (new LevelObjectStar (), 6, 4, 0);
			level.addObject (new LevelObjectFire (), 5, 4, 0);
			level.addObject (new LevelObjectMine (-3), 5, 2, 0);
			// Captured as the tip target; like fireFixed in the first level, this relies on no
			// other add happening between the mine and this call.
			LevelObject mine = level.getLastObject ();			

			level.addObject (new LevelObjectSpotBomb (), 7, 2, 0);		
			level.addEnd (new LevelObjectEnd (1), 7, 1, 0, EDirection.DOWN, ESpeedType.NORMAL);
			level.addBall (new LevelObjectBall (3), 0, 2, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			level.addTip (new LevelTip (mine, "LEVEL_FIRE_2_1", 
				new LevelEvent (EEventType.SCENE_LOAD, mine)));			

			// This hint group lists four objects, the coin among them, before closing with
			// addHint(1, 0).
			level.newHints ();
			level.addLevelObject (star_1_0);
			level.addLevelObject (star_1_4);
			level.addLevelObject (star_6_4);						
			level.addLevelObject (coin01_2_0);						
			level.addHint (1, 0);

			return level;
		}

		// _FIRE_		
		// 38. introduction of wall
		public static Level getLevel03_Shield (int levelId, Inventory gameInventory, List<string> gemShop)
		{

			Toolbar toolbar = new Toolbar (2, 2);
			// Height 6 here, so y reaches 5 for the arrows and shield below.
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 8, 6, 1, ESpeedType.NORMAL, toolbar);
			toolbar.addItem (new LevelObjectArrow (false, true, false, false, true));
			toolbar.addItem (new LevelObjectArrow (false, false, false, true, true));				

			// main column
			level.addObject (new LevelObjectFire (), 3, 4, 0);	
			level.addObject (new LevelObjectFire (), 3, 2, 0);	
			level.addObject (new LevelObjectSpot (true), 5, 2, 0);
			level.addObject (new LevelObjectArrow (true, false, false, false, true), 5, 4, 0);

			// left of main axis
			level.addObject (new LevelObjectArrow (false, false, false, true, true), 5, 0, 0);	
			level.addObject (new LevelObjectArrow (false, false, true, false, true), 3, 0, 0);	
			level.addObject (new LevelObjectArrow (true, false, false, false, true), 7, 2, 0);
			level.addObject (new LevelObjectArrow (false, false, false, true, true), 7, 0, 0);
			level.addObject (new LevelObjectArrow (false, true, false, false, true), 0, 5, 0);	
			level.addObject (new LevelObjectArrow (false, true, false, false, true), 3, 5, 0);	
			level.addObject (new LevelObjectArrow (false, false, true, false, true), 0, 2, 0);
			// end
			level.addObject (new LevelObjectSpotBomb (), 7, 5, 0);
			level.addEnd (new LevelObjectEnd (1), 7, 4, 0, EDirection.DOWN, ESpeedType.NORMAL);
			// Built before being placed so the same instance can be tip target, event object and
			// member of both hint groups.
			LevelObjectShield fireShield = new LevelObjectShield (EEnergyType.FIRE);
			level.addObject (fireShield, 5, 5, 0);
			// coins
			LevelObject star_5_2 = level.addObject (new LevelObjectStar (), 5, 3, 0);
			LevelObject star_7_0 = level.addObject (new LevelObjectStar (), 7, 1, 0);
			LevelObject star_0_2 = level.addObject (new LevelObjectStar (), 0, 3, 0);
			LevelObject coin02_1_1 = level.addObject (new LevelObjectCoin (1), 1, 2, 0);	
			level.addBall (new LevelObjectBall (3), 1, 4, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			level.addTip (new LevelTip (fireShield, 
				"LEVEL_FIRE_3_1", new LevelEvent (EEventType.SCENE_LOAD, fireShield)));									
			// This tip has a null target and a null event object, unlike every other tip in this
			// class.
			level.addTip (new LevelTip (null, 
				"LEVEL_FIRE_3_2", new LevelEvent (EEventType.SCENE_LOAD, null)));						

			level.newHints ();
			level.addLevelObject (star_5_2);
			level.addLevelObject (star_0_2);
			level.addLevelObject (fireShield);																														
			level.addLevelObject (coin02_1_1);	
			level.addHint (1, 0);	

			// A level may carry more than one hint group; this second one repeats star_5_2 and
			// fireShield from the first group and closes with addHint(0, 0).
			level.newHints ();
			level.addLevelObject (star_5_2);
			level.addLevelObject (star_7_0);
			level.addLevelObject (fireShield);																										
			// addInventoryObject gets a new shield, a separate instance from the fireShield placed
			// on the board at 5,5.
			level.addInventoryObject (new LevelObjectShield (EEnergyType.FIRE));
			level.addHint (0, 0);	
			return level;
		}

		// _FIRE_		
		// 39. introduction of rotation arrow
		public static Level getLevel04_RotationArrow (int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar (2, 2);
			// A 9 by 6 board, so x reaches 8 in the arrows below.
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);			
			toolbar.addItem (new LevelObjectArrow (EDirection.UP));
			toolbar.addItem (new LevelObjectArrow (EDirection.LEFT));

			// The only arrow here built with false as its second argument; it is kept so the tip
			// can target it.
			LevelObjectArrow arrowRotation = new LevelObjectArrow (EDirection.LEFT, false);
			level.addObject (arrowRotation, 3, 3, 0);	
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 3, 0, 0);
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 8, 3, 0);
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 8, 5, 0);
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 0, 0, 0);	
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 6, 0, 0);	
			level.addObject (new LevelObjectSpot (true), 6, 3, 0);	
			level.addObject (new LevelObjectMine (-3), 6, 5, 0);
			level.addObject (new LevelObjectSpotBomb (), 0, 5, 0);			
			level.addEnd (new LevelObjectEnd (1), 1, 5, 0, EDirection.DOWN, ESpeedType.NORMAL);
			level.addObject (new LevelObjectFire (), 3, 5, 0);
			level.addObject (new LevelObjectFire (), 6, 1, 0);
			level.addObject (new LevelObjectFire (), 0, 1, 0);
			// None of these four objects gets a path, unlike the stars in the next level.
			LevelObject star_5_3 = level.addObject (new LevelObjectStar (), 5, 3, 0);
			LevelObject star_4_0 = level.addObject (new LevelObjectStar (), 4, 0, 0);
			LevelObject star_0_3 = level.addObject (new LevelObjectStar (), 0, 3, 0);
			LevelObject coin02_1_3 = level.addObject (new LevelObjectCoin (1), 1, 3, 0);	
			level.addBall (new LevelObjectBall (3), 3, 1, 0, EDirection.DOWN, ESpeedType.NORMAL);
			level.addTip (new LevelTip (arrowRotation, 
				"LEVEL_FIRE_4_1", new LevelEvent (EEventType.SCENE_LOAD, arrowRotation)));												

			level.newHints ();
			level.addLevelObject (star_5_3);
			level.addLevelObject (star_4_0);
			level.addLevelObject (star_0_3);																														
			level.addLevelObject (coin02_1_3);	
			// The single hint group for this level also lists a fire shield through
			// addInventoryObject.
			level.addInventoryObject (new LevelObjectShield (EEnergyType.FIRE));
			level.addHint (0, 0);	

			return level;
		}


		// _FIRE_		
		// 40. introduction of moving objects
		public static Level getLevel05_MovableObject (int levelId, Inventory gameInventory, List<string> gemShop)
		{
			// Toolbar(3, 3) pairs with the three toolbar items added below, as Toolbar(2, 2)
			// paired with two items in the earlier levels.
			Toolbar toolbar = new Toolbar (3, 3);
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);		
			toolbar.addItem (new LevelObjectArrow (EDirection.DOWN));
			toolbar.addItem (new LevelObjectArrow (EDirection.LEFT));
			toolbar.addItem (new LevelObjectArrow (EDirection.UP));			
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 1, 0, 0);
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 1, 5, 0);
			level.addObject (new LevelObjectArrow (EDirection.UP), 0, 5, 0);	
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 7, 5, 0);	
			level.addObject (new LevelObjectArrow (EDirection.UP), 3, 5, 0);		
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 3, 1, 0);					
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 7, 0, 0);	
			// Same constructor shape as the arrow at 4,2 in getLevel04_RotationArrow, but with
			// true as its second argument.
			level.addObject (new LevelObjectArrow (EDirection.DOWN, true), 5, 0, 0);	
			level.addObject (new LevelObjectMine (-3), 8, 3, 0);
			// The star is constructed first and then placed with the path overload of addObject,
			// so the local holds the instance that the tip and the second hint group use.
			LevelObjectStar star_3_1_s = new LevelObjectStar ();
			level.addObject (star_3_1_s, 3, 2, 0, new LevelObjectPath ("SDDS", true), ESpeedType.NORMAL);			
			LevelObject star_4_3 = level.addObject (new LevelObjectStar (), 4, 3, 0);	
			// Here the placed star is taken from addObject's return value instead; both ways give
			// a reference to the placed object.
			LevelObject star_5_4_s = level.addObject (new LevelObjectStar (), 5, 4, 0, 
				                         new LevelObjectPath ("SUUS", true), ESpeedType.NORMAL);
			level.addObject (new LevelObjectSpotBomb (), 0, 1, 0);			
			level.addEnd (new LevelObjectEnd (1), 0, 0, 0, EDirection.DOWN, ESpeedType.NORMAL);	
			level.addObject (new LevelObjectSpot (true), 7, 3, 0);					
			LevelObject coin02_3_0 = level.addObject (new LevelObjectCoin (1), 3, 0, 0);
			level.addObject (new LevelObjectFire (), 0, 3, 0);	
			level.addObject (new LevelObjectFire (), 1, 1, 0);	
			level.addBall (new LevelObjectBall (3), 2, 3, 0, EDirection.RIGHT, ESpeedType.NORMAL);

			level.addTip (new LevelTip (star_3_1_s, 
				"LEVEL_FIRE_5_1", new LevelEvent (EEventType.SCENE_LOAD, star_3_1_s)));									

			// First hint group: two stars and the coin, closed with addHint(2, 0).
			level.newHints ();
			level.addLevelObject (star_4_3);	
			level.addLevelObject (star_5_4_s);	
			level.addLevelObject (coin02_3_0);	
			level.addHint (2, 0);	

			// Second hint group reuses star_4_3 from the first group and closes with addHint(0,
			// 0).
			level.newHints ();
			level.addLevelObject (star_3_1_s);	
			level.addLevelObject (star_4_3);
			level.addHint (0, 0);	

			return level;
		}

		// _FIRE_
		// 41. introduction of magnet
		public static Level	getLevel06_Magnet (int levelId, Inventory gameInventory, List<string> gemShop)
		{			
			Toolbar toolbar = new Toolbar (3, 3);
			// Three toolbar items again; the middle one is added with an extra false argument.
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);		
			toolbar.addItem (new LevelObjectArrow (EDirection.DOWN));
			toolbar.addItem (new LevelObjectArrow (EDirection.RIGHT), false);				
			toolbar.addItem (new LevelObjectArrow (EDirection.UP));			

			level.addObject (new LevelObjectMagnet (), 8, 2, 0);	
			// The cast assumes getLastObject returns the magnet added on the line above; any
			// object added between them that is not a LevelObjectMagnet would make this cast throw
			// InvalidCastException.
			LevelObjectMagnet magnet = (LevelObjectMagnet)level.getLastObject ();	
			// The coin moves along a path; it appears in both hint groups below together with the
			// magnet.
			LevelObject coin03_8_4 = level.addObject (new LevelObjectCoin (1), 8, 4, 0, 
				                         new LevelObjectPath ("LLSRRS", true), ESpeedType.NORMAL);
			LevelObject star_2_5 = level.addObject (new LevelObjectStar (), 2, 5, 0);	
			LevelObject star_1_4 = level.addObject (new LevelObjectStar (), 1, 4, 0);	
			LevelObject star_7_0 = level.addObject (new LevelObjectStar (), 7, 0, 0);
			level.addObject (new LevelObjectMine (-3), 1, 0, 0);
			level.addObject (new LevelObjectMine (-3), 3, 3, 0);
			level.addObject (new LevelObjectSpot (true), 1, 2, 0);
			level.addEnd (new LevelObjectEnd (1), 0, 5, 0, EDirection.RIGHT, ESpeedType.NORMAL);
			level.addObject (new LevelObjectSpotBomb (), 1, 5, 0);
			level.addObject (new LevelObjectFire (), 5, 0, 0);
			level.addObject (new LevelObjectFire (), 5, 5, 0);
			level.addObject (new LevelObjectFire (), 1, 3, 0);
			level.addObject (new LevelObjectDoor (EKeyType.BRONZE), 6, 2, 0);
			level.addObject (new LevelObjectBlock (), 7, 2, 0);
			level.addObject (new LevelObjectArrow (EDirection.RIGHT), 4, 0, 0);
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 8, 0, 0);
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 6, 5, 0);
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 8, 5, 0);		
			level.addObject (new LevelObjectArrow (EDirection.RIGHT, false), 4, 2, 0);		
			level.addObject (new LevelObjectArrow (EDirection.DOWN, false), 6, 0, 0);		
			level.addObject (new LevelObjectArrow (EDirection.UP, false), 4, 5, 0);							
			// Places the teleport pair on the given cells through the shared LevelFactory helper.
			LevelFactory.addTeleports (level, new Pos (0, 2, 0), new Pos (5, 3, 0));				
			level.addBall (new LevelObjectBall (3), 4, 4, 0, EDirection.UP, ESpeedType.NORMAL);

			level.addTip (new LevelTip (magnet, 
				"LEVEL_FIRE_6_1", new LevelEvent (EEventType.SCENE_LOAD, magnet)));

			// First hint group: two stars, the moving coin, the magnet and a fire shield from
			// inventory, closed with addHint(0, 0).
			level.newHints ();
			level.addLevelObject (star_1_4);	
			level.addLevelObject (star_7_0);	
			level.addLevelObject (coin03_8_4);	
			level.addLevelObject (magnet);	
			level.addInventoryObject (new LevelObjectShield (EEnergyType.FIRE));
			level.addHint (0, 0);	

			// Second hint group reuses the coin and magnet with a different star and closes with
			// addHint(1, 0).
			level.newHints ();
			level.addLevelObject (star_2_5);	
			level.addLevelObject (coin03_8_4);	
			level.addLevelObject (magnet);	
			level.addHint (1, 0);	

			return level;
		}


		// _FIRE_
		// 42. usage of magnet
		public static Level	getLevel07_UseMagnet (int levelId, Inventory gameInventory, List<string> gemShop)
		{			
			Toolbar toolbar = new Toolbar (3, 3);
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);		
			toolbar.addItem (new LevelObjectArrow (EDirection.DOWN));
			toolbar.addItem (new LevelObjectArrow (EDirection.LEFT));
			toolbar.addItem (new LevelObjectArrow (EDirection.RIGHT));				
			// These four arrows pass true as their second argument; the two at 8,0 and 8,2 further
			// down use the one-argument form.
			level.addObject (new LevelObjectArrow (EDirection.DOWN, true), 8, 3, 0);
			level.addObject (new LevelObjectArrow (EDirection.LEFT, true), 8, 5, 0);
			level.addObject (new LevelObjectArrow (EDirection.UP, true), 5, 5, 0);	
			level.addObject (new LevelObjectArrow (EDirection.RIGHT, true), 3, 0, 0);				
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 0, 2, 0);
			level.addObject (new LevelObjectArrow (EDirection.RIGHT), 0, 5, 0);
			level.addObject (new LevelObjectMine (-3), 2, 3, 0);
			level.addObject (new LevelObjectSpot (true), 5, 0, 0);	
			LevelObject star_5_1_s = level.addObject (new LevelObjectStar (), 5, 1, 0, 
				                         new LevelObjectPath ("RR", true), ESpeedType.NORMAL);	
			LevelObject coin03_6_4_s = level.addObject (new LevelObjectCoin (3), 6, 4, 0, 
				                           new LevelObjectPath ("R", true), ESpeedType.NORMAL);					
			LevelObject star_1_5 = level.addObject (new LevelObjectStar (), 1, 5, 0);	
			LevelObject star_0_3_s = level.addObject (new LevelObjectStar (), 0, 3, 0, 
				                         new LevelObjectPath ("DSUS", true), ESpeedType.NORMAL);
			level.addObject (new LevelObjectFire (), 3, 5, 0);
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 8, 0, 0);				
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 8, 2, 0);					
			LevelFactory.addTeleports (level, new Pos (3, 2, 0), new Pos (5, 3, 0));		
			level.addEnd (new LevelObjectEnd (1), 0, 0, 0, EDirection.RIGHT, ESpeedType.NORMAL);			
			level.addObject (new LevelObjectSpotBomb (), 1, 0, 0);
			level.addBall (new LevelObjectBall (3), 1, 2, 0, EDirection.RIGHT, ESpeedType.NORMAL);

			// This first tip is always added; a second tip on the same coin follows, with its text
			// chosen from the inventory.
			level.addTip (new LevelTip (coin03_6_4_s, 
				"LEVEL_FIRE_7_1", new LevelEvent (EEventType.SCENE_LOAD, coin03_6_4_s)));

			// Starts as null so the 7_2a tip is chosen whenever no magnet is obtained.
			LevelObjectMagnet magnetSaved = null; 
			// When gameInventory is null the lookup is skipped, so magnetSaved stays null and the
			// 7_2a text is used.
			if (gameInventory != null) {				
				// The result of getNewObject is cast to LevelObjectMagnet; if it returns another
				// type the cast throws.
				magnetSaved = (LevelObjectMagnet)gameInventory.getNewObject (new LevelObjectMagnet ()); 
			}
			// Both branches target coin03_6_4_s with a SCENE_LOAD event and differ only in text: a
			// non-null magnetSaved selects LEVEL_FIRE_7_2b, null selects LEVEL_FIRE_7_2a.
			if (magnetSaved != null) {
				level.addTip (new LevelTip (coin03_6_4_s, 
					"LEVEL_FIRE_7_2b", new LevelEvent (EEventType.SCENE_LOAD, coin03_6_4_s)));
			} else {
				level.addTip (new LevelTip (coin03_6_4_s, 
					"LEVEL_FIRE_7_2a", new LevelEvent (EEventType.SCENE_LOAD, coin03_6_4_s)));
			}

			level.newHints ();						
			level.addLevelObject (star_5_1_s);
			level.addLevelObject (star_1_5);
			level.addLevelObject (star_0_3_s);	
			level.addLevelObject (coin03_6_4_s);	
			// The hint's inventory object is a new magnet, separate from any magnet returned by
			// gameInventory.
			level.addInventoryObject (new LevelObjectMagnet ());							
			level.addHint (1, 0);	

			return level;
		}

		// _FIRE_			
		// 43. using inventory
		public static Level	getLevel08_BlockInToolbar (int levelId, Inventory gameInventory, List<string> gemShop)
		{						
			Toolbar toolbar = new Toolbar (3, 3);
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);		
			// This level and getLevel09_2Enemies both call setNeedGems(true); the levels before
			// them do not.
			level.setNeedGems (true);
			toolbar.addItem (new LevelObjectArrow (EDirection.DOWN));				
			// The block is added to the toolbar and kept in a local, so the tip below targets the
			// toolbar item itself, with a HAND pointer.
			LevelObjectBlock block = new LevelObjectBlock ();
			toolbar.addItem (block);								
			// As in getLevel06_Magnet, one toolbar item is added with an extra false argument.
			toolbar.addItem (new LevelObjectArrow (EDirection.UP), false);							
			LevelObjectArrow arrowShielded = new LevelObjectArrow (EDirection.LEFT, true);		
			level.addObject (arrowShielded, 4, 2, 0);											
			level.addObject (new LevelObjectSpotBomb (), 0, 1, 0);									
			level.addEnd (new LevelObjectEnd (1), 0, 0, 0, EDirection.DOWN, ESpeedType.NORMAL);	
			LevelFactory.addTeleports (level, new Pos (8, 2, 0), new Pos (4, 5, 0));		
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 7, 0, 0);	
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 2, 0, 0);	
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 8, 4, 0);	
			level.addObject (new LevelObjectArrow (EDirection.UP), 0, 4, 0);	
			level.addObject (new LevelObjectArrow (EDirection.UP), 7, 5, 0);	
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 2, 4, 0);	
			level.addObject (new LevelObjectFire (), 4, 0, 0);
			level.addObject (new LevelObjectFire (), 7, 4, 0);
			level.addObject (new LevelObjectFire (), 1, 4, 0);
			LevelObject star_2_2 = level.addObject (new LevelObjectStar (), 2, 2, 0);	
			LevelObject star_5_4 = level.addObject (new LevelObjectStar (), 5, 4, 0);	
			LevelObject star_6_0 = level.addObject (new LevelObjectStar (), 6, 0, 0);												
			LevelObject coin03_0_2 = level.addObject (new LevelObjectCoin (3), 0, 2, 0);				
			level.addObject (new LevelObjectSpot (true), 7, 2, 0);						
			level.addBall (new LevelObjectBall (3), 4, 4, 0, EDirection.UP, ESpeedType.NORMAL);

			level.addTip (new LevelTip (block, 
				"LEVEL_FIRE_8_1", new LevelEvent (EEventType.SCENE_LOAD, block), EPointerType.HAND));

			// Two hint groups, each listing a fire shield from inventory; they share star_2_2 and
			// the coin and close with addHint(1, 0) and addHint(2, 0).
			level.newHints ();
			level.addLevelObject (star_2_2);	
			level.addLevelObject (star_5_4);	
			level.addLevelObject (coin03_0_2);	
			level.addInventoryObject (new LevelObjectShield (EEnergyType.FIRE));			
			level.addHint (1, 0);	

			level.newHints ();
			level.addLevelObject (star_2_2);	
			level.addLevelObject (star_6_0);	
			level.addLevelObject (coin03_0_2);	
			level.addInventoryObject (new LevelObjectShield (EEnergyType.FIRE));							
			level.addHint (2, 0);	


			return level;
		}

		// _FIRE_			
		// 44. using 2 enemies
		public static Level	getLevel09_2Enemies (int levelId, Inventory gameInventory, List<string> gemShop)
		{					
			Toolbar toolbar = new Toolbar (3, 3);
			// A 9 by 7 board; y reaches 6 for the arrow at 0,6 and the door at 2,6.
			Level level = new Level (levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);	
			level.setNeedGems (true);
			toolbar.addItem (new LevelObjectArrow (EDirection.DOWN));			
			toolbar.addItem (new LevelObjectArrow (EDirection.LEFT));	
			toolbar.addItem (new LevelObjectArrow (EDirection.UP));		
			level.addObject (new LevelObjectSpot (true), 8, 3, 0);					
			level.addObject (new LevelObjectArrow (EDirection.RIGHT), 0, 3, 0);
			level.addObject (new LevelObjectArrow (EDirection.UP), 0, 6, 0);
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 5, 6, 0);
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 8, 0, 0);										
			level.addObject (new LevelObjectArrow (EDirection.DOWN, false), 2, 0, 0);					
			level.addObject (new LevelObjectArrow (EDirection.LEFT, false), 6, 0, 0);	
			level.addObject (new LevelObjectArrow (EDirection.DOWN, true), 8, 5, 0);	
			level.addObject (new LevelObjectArrow (EDirection.LEFT), 6, 5, 0);	
			level.addObject (new LevelObjectArrow (EDirection.DOWN, true), 5, 1, 0);							
			LevelObject star_4_0 = level.addObject (new LevelObjectStar (), 4, 0, 0);	
			LevelObject star_0_5 = level.addObject (new LevelObjectStar (), 0, 5, 0);	
			LevelObject star_0_2 = level.addObject (new LevelObjectStar (), 0, 2, 0);	
			LevelObject coin04_7_2 = level.addObject (new LevelObjectCoin (3), 7, 2, 0);						
			level.addObject (new LevelObjectFire (), 4, 6, 0);
			level.addObject (new LevelObjectFire (), 5, 3, 0);
			// Two bronze doors in this level; getLevel06_Magnet places one.
			level.addObject (new LevelObjectDoor (EKeyType.BRONZE), 4, 1, 0);
			level.addObject (new LevelObjectDoor (EKeyType.BRONZE), 2, 6, 0);
			level.addObject (new LevelObjectArrow (EDirection.DOWN), 0, 1, 0);					
			LevelFactory.addTeleports (level, new Pos (6, 1, 0), new Pos (5, 5, 0));		
			level.addObject (new LevelObjectSpotBomb (), 2, 3, 0);
			// Kept as the event object for the tip, which targets the two ends instead.
			LevelObject spotBomb = level.getLastObject ();			
			// Both ends are placed with paths through this addEnd overload, in place of the
			// direction used by every other level here; each is read back with getLastObject right
			// after it is added.
			level.addEnd (new LevelObjectEnd (1), 2, 2, 0, new LevelObjectPath ("RDDLLUUR", true), ESpeedType.NORMAL);	
			LevelObject end_2_2 = level.getLastObject ();
			level.addEnd (new LevelObjectEnd (1), 2, 4, 0, new LevelObjectPath ("LUURRDDL", true), ESpeedType.NORMAL);	
			LevelObject end_2_4 = level.getLastObject ();

			level.addBall (new LevelObjectBall (3), 6, 3, 0, EDirection.LEFT, ESpeedType.NORMAL);						

			// This tip takes two target objects, both ends, while the SCENE_LOAD event is tied to
			// the bomb spot.
			level.addTip (new LevelTip (end_2_2, end_2_4,
				"LEVEL_FIRE_9_1", new LevelEvent (EEventType.SCENE_LOAD, spotBomb)));

			// First hint group: one star, the coin, and both a fire shield and a magnet from
			// inventory, closed with addHint(0, 0).
			level.newHints ();
			level.addLevelObject (star_0_2);	
			level.addLevelObject (coin04_7_2);	
			level.addInventoryObject (new LevelObjectShield (EEnergyType.FIRE));			
			level.addInventoryObject (new LevelObjectMagnet ());							
			level.addHint (0, 0);	


			// Second hint group uses two other stars with the same coin and inventory objects and
			// closes with addHint(2, 0).
			level.newHints ();
			level.addLevelObject (star_4_0);	
			level.addLevelObject (star_0_5);	
			level.addLevelObject (coin04_7_2);	
			level.addInventoryObject (new LevelObjectShield (EEnergyType.FIRE));			
			level.addInventoryObject (new LevelObjectMagnet ());							
			level.addHint (2, 0);	

			return level;
		}
	}
}
