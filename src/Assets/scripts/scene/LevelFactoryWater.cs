/*
 * Builds the nine levels of one level set, one static method each, and returns each as a new
 * Level. Every method follows the same order: create a 4 by 4 Toolbar and pass it to the Level
 * constructor, put four items in the toolbar, place board objects by cell with addObject, addEnd,
 * addBall and LevelFactory.addTeleports, attach any tips, then open hint groups with newHints and
 * fill each with addLevelObject, addInventoryObject and addHint calls. Objects that a tip or hint
 * needs are captured either from addObject's return value or from getLastObject called right after
 * the matching addObject. The methods share no state, and gameInventory is read only by the
 * seventh method.
 */
namespace scene
{
	using UnityEngine;
	using System.Collections.Generic;
	using model;

	/// <summary>
	/// Holds only static builders, so no instance is needed; each builder takes the same three
	/// parameters and returns a Level.
	/// </summary>
	public class LevelFactoryWater
	{
		/// <summary>
		/// Builds the first level of the set, the only one passing 5 instead of 7 as the
		/// constructor's fourth argument and the only one attaching two tips.
		/// </summary>
		public static Level getLevel01_Water(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			// Created first because the Level constructor takes it as its last argument; the
			// toolbar gets its items only afterwards, four addItem calls, as in every method here.
			Toolbar toolbar = new Toolbar(4, 4);
			// 3*3 evaluates to 9, the value the other eight levels pass here, while 5 takes the
			// place of their 7; every x used in this method lies in 0..8 and every y in 0..4.
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES,
			                        3*3, 5, 1, ESpeedType.NORMAL, toolbar);

			//TOOLBARE
			toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, true));//true hrana vedno aktivna
			toolbar.addItem(new LevelObjectRefill());
			toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, false));
			toolbar.addItem(new LevelObjectRefill());

			//NALOGA LEVELA

			level.addObject(new LevelObjectSpotBomb(),
			                8, 2, 0);
			// The end sits at (7,2), between the bomb spot at (8,2) and the refill at (6,2), on
			// the same row 2 where the ball starts at (2,2).
			level.addEnd(new LevelObjectEnd(1),
			             7, 2, 0, EDirection.DOWN, ESpeedType.NORMAL);
			// addObject returns the placed object, so the three stars are kept as pt1..pt3 for the
			// hint group registered after newHints below.
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 8, 4, 0);
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 2, 4, 0);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 2, 0, 0);

			//VODA
			level.addObject(new LevelObjectWater(false),
			                4, 2, 0);
			// Read before the rain is added on the same cell (4,2), so lastAdded is whatever
			// getLastObject yields right after the water; moving this line below the rain call
			// would change the object both tips below are anchored to.
			LevelObject lastAdded = level.getLastObject();
			level.addObject(new LevelObjectRain(), 4, 2, 0);

			//PUSCICE
			level.addObject(new LevelObjectArrow(EDirection.DOWN),
			                8, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.DOWN),
			                0, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT),
			                0, 4, 0);

			//OPROSTITVE
			level.addObject(new LevelObjectRefill(),
			                6, 2, 0);
			level.addObject(new LevelObjectSpot(false),
			                0, 2, 0);
			level.addObject(new LevelObjectSpot(false),
			                4, 4, 0);
			level.addObject(new LevelObjectSpot(false),
			                4, 0, 0);

			//ZOGICE
			level.addBall(new LevelObjectBall(3), 2, 2, 0,
			              EDirection.RIGHT, ESpeedType.NORMAL);

			//TIPS
			level.addTip(new LevelTip(lastAdded, "LEVEL_WATER_1_1", new LevelEvent(EEventType.SCENE_LOAD, lastAdded)));
			// Both tips use the same anchor and the same SCENE_LOAD event on it; they differ only
			// in their text key, LEVEL_WATER_1_1 versus LEVEL_WATER_1_2.
			level.addTip(new LevelTip(lastAdded, "LEVEL_WATER_1_2",
				new LevelEvent(EEventType.SCENE_LOAD, lastAdded)));

			// Opens a hint group; the addLevelObject, addInventoryObject and addHint calls for it
			// come after this call, the order every method here keeps.
			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(pt3);

			// Unlike the stars, this object is created here for the hint group and is never placed
			// on the board with addObject.
			level.addInventoryObject(new LevelObjectSpotEnabler());

			// The four first arguments in this group, 1, 3, 0 and 2, are all different, as the
			// first arguments are within each hint group in this class.
			level.addHint(1, 0);

			level.addHint(3, 0);

			level.addHint(0, 1);
	
			level.addHint(2, 2);

			// The caller receives the level with toolbar, board, tips and hints already set up;
			// nothing else is configured after this point.
			return level;
		}

		/// <summary>
		/// Builds a level that places ice, fire, water and lightning objects one per odd column,
		/// with a water shield and an end that both have paths, and lists that shield in its hint
		/// group.
		/// </summary>
		public static Level getLevel02_WaterShield(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(4, 4);
			// Same 9 and 7 as every later level; x values here run 0..8 and y values 0..6.
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES,
			                        9, 7, 1, ESpeedType.NORMAL, toolbar);

			//TOOLBARE
			toolbar.addItem(new LevelObjectRefill());
			toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, false));
			toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
			toolbar.addItem(new LevelObjectRefill());

			//SHIELD
			level.addObject(new LevelObjectShield(EEnergyType.WATER), 8, 0, 0,
			                new LevelObjectPath("LLLLLLLL", true), ESpeedType.NORMAL);
			// Captured right after the shield's addObject and before the end is added, so it
			// refers to the shield for the tip and the hint group. The shield starts at (8,0) and
			// the end at (0,5); one path repeats L eight times, the other R eight times, and both
			// pass true.
			LevelObject shield = level.getLastObject();

			//KONEC
			level.addEnd(new LevelObjectEnd(1),
			             0, 5, 0, new LevelObjectPath("RRRRRRRR", true), ESpeedType.NORMAL);

			//BOMBS
			level.addObject(new LevelObjectSpotBomb(), 1, 6, 0);
			// The four bomb spots fill row 6 at x 1, 3, 5 and 7, the same columns that hold the
			// ice, fire, water and lightning objects and the four spots below.
			level.addObject(new LevelObjectSpotBomb(), 3, 6, 0);
			level.addObject(new LevelObjectSpotBomb(), 5, 6, 0);
			level.addObject(new LevelObjectSpotBomb(), 7, 6, 0);

			//ICE
			level.addObject(new LevelObjectIce(), 1, 4, 0);
			// Snow is stacked on the ice's cell (1,4), just as rain is stacked on the water's cell
			// (5,4) a few lines down.
			level.addObject(new LevelObjectSnow(), 1, 4, 0);

			//FIRE
			level.addObject(new LevelObjectFire(), 3, 2, 0);

			//WATER
			level.addObject(new LevelObjectWater(true), 5, 4, 0);
			level.addObject(new LevelObjectRain(), 5, 4, 0);

			//LIGHTNING
			level.addObject(new LevelObjectLightning(), 7, 2, 0);

			//SPOTS
			level.addObject(new LevelObjectSpot(true), 1, 2, 0);
			// Each spot shares a column with one energy object: (1,2) with ice at (1,4), (3,4)
			// with fire at (3,2), (5,2) with water at (5,4), (7,4) with lightning at (7,2).
			level.addObject(new LevelObjectSpot(true), 3, 4, 0);
			level.addObject(new LevelObjectSpot(true), 5, 2, 0);
			level.addObject(new LevelObjectSpot(true), 7, 4, 0);

			//ZVEZDICE
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 2, 2, 0);
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 8, 2, 0);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 2, 4, 0);

			//KOVANCEK
			LevelObject coin = level.addObject(new LevelObjectCoin(3), 0, 4, 0);

			//ZOGICA
			level.addBall(new LevelObjectBall(3), 0, 2, 0,
			              EDirection.RIGHT, ESpeedType.NORMAL);

			//TIPS
			level.addTip(new LevelTip(shield, "LEVEL_WATER_2_1", new LevelEvent(EEventType.SCENE_LOAD, shield)));

			// The only hint group of this level lists the three stars, the board's water shield
			// and the coin as level objects.
			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(pt3);
			level.addLevelObject(shield);
			level.addLevelObject(coin);

			// The inventory side holds shields of the three other types, FIRE, ICE and LIGHTNING,
			// while the WATER shield comes from the board.
			level.addInventoryObject(new LevelObjectShield(EEnergyType.FIRE));
			level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
			level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));

			level.addHint(0, 0);

			level.addHint(1, 2);
			
			level.addHint(3, 1);

			return level;
		}

		/// <summary>
		/// Builds a level with no water objects, combining fixed arrows, fire and lightning
		/// objects, a silver door, a roof and a three-position teleport group.
		/// </summary>
		public static Level getLevel03_Roof(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(4, 4);
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);

			//TOOLBARE
			toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, false));
			// The toolbar here alternates arrows with BlockEnergy items of 2 and 1.
			toolbar.addItem(new LevelObjectBlockEnergy(2));
			toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, false));
			toolbar.addItem(new LevelObjectBlockEnergy(1));

			//NALOGA LEVELA

			//PUSCICE
			level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 3, 0, 0);
			// Two of the five fixed arrows pass false as a second argument; the others use the
			// one-argument constructor.
			level.addObject(new LevelObjectArrow(EDirection.RIGHT, false), 0, 5, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT, false), 8, 0, 0);

			//LIGHTNING
			level.addObject(new LevelObjectLightning(),
			                2, 0, 0);
			//FIRE
			level.addObject(new LevelObjectFire(),
			                8, 5, 0);
			//LIGHTNING
			level.addObject(new LevelObjectLightning(),
			                5, 2, 0);
			//FIRE
			level.addObject(new LevelObjectFire(),
			                2, 2, 0);
			//FIRE
			level.addObject(new LevelObjectFire(),
			                7, 0, 0);
			//DOOR
			level.addObject(new LevelObjectDoor(EKeyType.SILVER),
			                5, 6, 0);
			//BOMB
			level.addObject(new LevelObjectSpotBomb(),
			                3, 6, 0);
			//END
			level.addEnd(new LevelObjectEnd(1),
			             2, 6, 0, EDirection.DOWN, ESpeedType.NORMAL);

			//POLNJENJE
			level.addObject(new LevelObjectSpot(false),
			                3, 2, 0);
			level.addObject(new LevelObjectSpot(false),
			                6, 0, 0);
			level.addObject(new LevelObjectSpot(false),
			                6, 2, 0);
			level.addObject(new LevelObjectSpot(false),
			                6, 5, 0);

			//ZVEZDICE
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 6, 4, 0);
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 7, 2, 0);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 0, 3, 0);

			//ROOF
			level.addObject(new LevelObjectRoof(),
			                3, 4, 0);
			// Captured straight after the roof, so it stays on the roof even though teleports are
			// added next; the first teleport position (3,4) is the roof's own cell, and the group
			// links (3,4), (0,2) and (8,2).
			LevelObject lastAdded = level.getLastObject();

			//TELEPORTS
			LevelFactory.addTeleports(level, new Pos(3, 4, 0),
				new Pos(0, 2, 0),
				new Pos(8, 2, 0));

			//ZOGICA
			level.addBall(new LevelObjectBall(3), 8, 4, 0,
			              EDirection.LEFT, ESpeedType.NORMAL);

			//TIPS
			level.addTip(new LevelTip(lastAdded, "LEVEL_WATER_3_1", new LevelEvent(EEventType.SCENE_LOAD, lastAdded)));

			// The roof anchors the tip but is not added to this hint group; only the stars are.
			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(pt3);

			// Fire and lightning shields match the two hazard kinds placed on this board, and a
			// spot enabler completes the inventory.
			level.addInventoryObject(new LevelObjectShield(EEnergyType.FIRE));
			level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
			level.addInventoryObject(new LevelObjectSpotEnabler());

			// Each hint here passes equal first and second arguments: 0 and 0, 1 and 1, 3 and 3.
			level.addHint(0, 0);

			level.addHint(1, 1);
	
			level.addHint(3, 3);

			return level;
		}

		/// <summary>
		/// Builds a level with a dense set of fixed arrows, a switch, two locked doors and a roof
		/// viewer given a one-letter path.
		/// </summary>
		public static Level getLevel04_Fan(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(4, 4);
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);

			toolbar.addItem(new LevelObjectBlockEnergy(3));
			toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, false));
			toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, true));//true hrana vedno aktivna
			toolbar.addItem(new LevelObjectBlockEnergy(2));

			//POLNJENJE
			level.addObject(new LevelObjectSpot(true), 8, 4, 0);
			level.addObject(new LevelObjectSpot(true), 4, 2, 0);
			level.addObject(new LevelObjectSpot(true), 1, 4, 0);

			//PUŠČICE
			level.addObject(new LevelObjectArrow(EDirection.DOWN), 2, 1, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 6, 1, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT, false), 4, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.DOWN), 8, 0, 0);
			// The switch sits in column x 8 between the DOWN arrow at (8,0) and the LEFT arrow at
			// (8,6).
			level.addObject(new LevelObjectSwitch(), 8, 2, 0);
			level.addObject(new LevelObjectArrow(EDirection.UP), 6, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.UP), 0, 2, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 2, 4, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 6, 0);

			//ZVEZDICE
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 1, 0, 0);
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 7, 6, 0);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 4, 3, 0);

			//VODA
			level.addObject(new LevelObjectWater(true), 4, 4, 0);
			level.addObject(new LevelObjectRain(), 4, 4, 0);

			//COIN
			LevelObject coin = level.addObject(new LevelObjectCoin(3), 6, 4, 0);
			
			//DOOR
			level.addObject(new LevelObjectDoor(EKeyType.SILVER),
			                7, 0, 0);
			// One SILVER and one BRONZE door; the inventory below offers exactly one key of each
			// of these two types.
			level.addObject(new LevelObjectDoor(EKeyType.BRONZE),
			                6, 2, 0);

			//ROOF VIEWER
			level.addObject(new LevelObjectRoofViewer(), 5, 5, 0, new LevelObjectPath("L", false), ESpeedType.NORMAL);
			// Read immediately after the roof viewer's addObject, before the bomb and end, so roof
			// serves both as the tip anchor and as a hint-group level object.
			LevelObject roof = level.getLastObject();

			//BOMB
			level.addObject(new LevelObjectSpotBomb(),
			                4, 6, 0);


			//CILJ
			level.addEnd(new LevelObjectEnd(1),
			             0, 6, 0, new LevelObjectPath("RRR", false), ESpeedType.NORMAL);

			//ZOGICA
			level.addBall(new LevelObjectBall(3), 2, 2, 0,
			              EDirection.LEFT, ESpeedType.NORMAL);

			//TIPS
			level.addTip(new LevelTip(roof, "LEVEL_WATER_4_1", new LevelEvent(EEventType.SCENE_LOAD, roof)));

			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(pt3);
			level.addLevelObject(roof);
			level.addLevelObject(coin);

			level.addInventoryObject(new LevelObjectKey(EKeyType.BRONZE));
			level.addInventoryObject(new LevelObjectKey(EKeyType.SILVER));
			// The direction inverter appears in the inventory of this level, the sixth and the
			// ninth.
			level.addInventoryObject(new LevelObjectDirectionInverter());

			level.addHint(0, 2);

			level.addHint(3, 1);

			level.addHint(2, 0);

			return level;
		}

		/// <summary>
		/// Builds a level with two water and rain cells, four linked teleports, two ends around a
		/// bomb, and the first setNeedGems call.
		/// </summary>
		public static Level getLevel05_4TeleportsCycle(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(4, 4);
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
			// Called right after construction; levels five through nine make this call with true,
			// the first four do not make it.
			level.setNeedGems(true);

			toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
			toolbar.addItem(new LevelObjectBlockEnergy(1));
			toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, true));//true - hrana vedno aktivna
			toolbar.addItem(new LevelObjectBlockEnergy(2));

			//VODA
			level.addObject(new LevelObjectWater(true), 6, 3, 0);
			level.addObject(new LevelObjectRain(), 6, 3, 0);
			level.addObject(new LevelObjectWater(true), 2, 3, 0);
			level.addObject(new LevelObjectRain(), 2, 3, 0);

			//POLNJENJE
			level.addObject(new LevelObjectRefill(), 8, 2, 0, new LevelObjectPath("LL", false), ESpeedType.NORMAL);
			// The refill at (8,2) is the only one here given a path, LL with false; this one at
			// (4,0) and the next at (4,6) are plain placements.
			level.addObject(new LevelObjectRefill(),
			                4, 0, 0);
			level.addObject(new LevelObjectRefill(),
			                4, 6, 0);

			//SWITCH
			level.addObject(new LevelObjectSwitch(),
			                0, 1, 0);

			//COIN
			LevelObject coin = level.addObject(new LevelObjectCoin(3), 7, 5, 0);

			//ZVEZDICE
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 0, 6, 0);
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 1, 3, 0);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 7, 3, 0);

			//PUŠČICE
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 6, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.DOWN), 2, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.UP), 6, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT), 2, 6, 0);

			//OVIRE
			level.addObject(new LevelObjectBlockEnergy(1), 3, 3, 0);
			// Row 3 is filled symmetrically about x 4: teleports at (0,3) and (8,3), stars at
			// (1,3) and (7,3), water at (2,3) and (6,3), these blocks at (3,3) and (5,3), and the
			// bomb at (4,3) in the middle.
			level.addObject(new LevelObjectBlockEnergy(1), 5, 3, 0);

			//POLNJENJE
			level.addObject(new LevelObjectSpot(true),
			                2, 1, 0);
			level.addObject(new LevelObjectSpot(true),
			                2, 5, 0);
			level.addObject(new LevelObjectSpot(true),
			                6, 1, 0);
			level.addObject(new LevelObjectSpot(false),
			                6, 5, 0);

			//ROOF
			level.addObject(new LevelObjectRoof(), 2, 1, 0);
			// The roof shares cell (2,1) with a spot placed earlier; it is taken before
			// addTeleports so roof stays on the roof. The four teleport positions (4,1), (8,3),
			// (4,5) and (0,3) go in one call.
			LevelObject roof = level.getLastObject();

			//TELEPORTS
			LevelFactory.addTeleports(level, new Pos(4, 1, 0),
				new Pos(8, 3, 0), new Pos(4, 5, 0), new Pos(0, 3, 0));

			//BOMB
			level.addObject(new LevelObjectSpotBomb(),
			                4, 3, 0);

			//CILJ
			level.addEnd(new LevelObjectEnd(1),
			             4, 2, 0, EDirection.DOWN, ESpeedType.NORMAL);
			// Ends at (4,2) and (4,4) bracket the bomb at (4,3), both with the same direction and
			// speed.
			level.addEnd(new LevelObjectEnd(1),
			             4, 4, 0, EDirection.DOWN, ESpeedType.NORMAL);

			//ZOGICA

			level.addBall(new LevelObjectBall(3), 8, 6, 0,
			              EDirection.LEFT, ESpeedType.NORMAL);

			//TIPS
			level.addTip(new LevelTip(roof, "LEVEL_WATER_5_1", new LevelEvent(EEventType.SCENE_LOAD, roof)));

			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(pt3);

			// The coin joins the stars in the hint group; the roof is left out and only anchors
			// the tip.
			level.addLevelObject(coin);

			level.addInventoryObject(new LevelObjectShield(EEnergyType.WATER));
			level.addInventoryObject(new LevelObjectMagnet());
			level.addInventoryObject(new LevelObjectSpotEnabler());

			level.addHint(0, 3);

			level.addHint(1, 1);

			level.addHint(2, 1);

			level.addHint(3, 2);

			return level;
		}

		/// <summary>
		/// Builds a level with a gold key on the board and four ends, each given an eight-letter
		/// path.
		/// </summary>
		public static Level getLevel06_GoldKey(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(4, 4);
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
			level.setNeedGems(true);

			//TOOLBARE
			toolbar.addItem(new LevelObjectArrow(EDirection.UP, true));//true hrana vedno aktivna
			toolbar.addItem(new LevelObjectBlockEnergy(2));
			toolbar.addItem(new LevelObjectRefill());
			toolbar.addItem(new LevelObjectBlockEnergy(3));

			//VODA
			level.addObject(new LevelObjectWater(false), 2, 3, 0);
			level.addObject(new LevelObjectRain(), 2, 3, 0);

			//PUŠČICE
			level.addObject(new LevelObjectArrow(EDirection.UP, true), 0, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 0, 0);

			//LIGHTNING
			level.addObject(new LevelObjectLightning(),
			                8, 0, 0);

			//BLOCK ENERGY
			level.addObject(new LevelObjectBlockEnergy(1), 6, 0, 0);

			//POLNJENJE
			level.addObject(new LevelObjectRefill(), 7, 0, 0);
			level.addObject(new LevelObjectRefill(),
			                4, 5, 0, new LevelObjectPath("LL", false), ESpeedType.NORMAL);

			//COIN
			LevelObject coin = level.addObject(new LevelObjectCoin(3), 0, 1, 0);

			//ZVEZDICE
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 5, 0, 0);
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 7, 6, 0);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 0, 4, 0);

			//POLNJENJE
			level.addObject(new LevelObjectSpot(true), 0, 3, 0);
			level.addObject(new LevelObjectSpot(true), 2, 0, 0);
			level.addObject(new LevelObjectSpot(true), 5, 3, 0);
			level.addObject(new LevelObjectSpot(true), 4, 0, 0);

			//SWITCH
			level.addObject(new LevelObjectSwitch(),
			                4, 3, 0);

			//PUŠČICE
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 2, 6, 0);

			//ROOF
			level.addObject(new LevelObjectRoof(), 2, 1, 0);

			//GOLD KEY
			level.addObject(new LevelObjectKey(EKeyType.GOLD),
			                8, 6, 0);
			// Taken right after the gold key is placed at (8,6), before the bomb, so goldKey
			// anchors the tip and is registered as a hint-group level object.
			LevelObject goldKey = level.getLastObject();

			//BOMB
			level.addObject(new LevelObjectSpotBomb(),
			                7, 3, 0);

			//CILJ
			level.addEnd(new LevelObjectEnd(1), 8, 2, 0, new LevelObjectPath("DDLLUURR", false), ESpeedType.NORMAL);
			// The four ends start at (8,2), (8,4), (6,4) and (6,2), the corners of a square around
			// the bomb at (7,3); each path is DDLLUURR rotated two letters further than the
			// previous one.
			level.addEnd(new LevelObjectEnd(1), 8, 4, 0, new LevelObjectPath("LLUURRDD", false), ESpeedType.NORMAL);
			level.addEnd(new LevelObjectEnd(1), 6, 4, 0, new LevelObjectPath("UURRDDLL", false), ESpeedType.NORMAL);
			level.addEnd(new LevelObjectEnd(1), 6, 2, 0, new LevelObjectPath("RRDDLLUU", false), ESpeedType.NORMAL);

			//BALL
			level.addBall(new LevelObjectBall(3), 5, 6, 0,
			              EDirection.LEFT, ESpeedType.NORMAL);

			//TIPS
			level.addTip(new LevelTip(goldKey, "LEVEL_WATER_6_1", new LevelEvent(EEventType.SCENE_LOAD, goldKey)));

			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(pt3);
			level.addLevelObject(coin);
			level.addLevelObject(goldKey);

			// The roof viewer is offered from the inventory here, while the roof itself is placed
			// on the board at (2,1).
			level.addInventoryObject(new LevelObjectRoofViewer());
			level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
			level.addInventoryObject(new LevelObjectDirectionInverter());

			level.addHint(0, 1);

			level.addHint(2, 0);

			level.addHint(3, 2);

			return level;
		}

		/// <summary>
		/// Builds the level with a gold door and picks its tip text from what gameInventory yields
		/// for a gold key.
		/// </summary>
		public static Level getLevel07_UseGoldKey(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(4, 4);
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
			level.setNeedGems(true);

			//TOOLBARE
			toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT));
			toolbar.addItem(new LevelObjectBlockEnergy(3));
			toolbar.addItem(new LevelObjectBlockEnergy(1));
			toolbar.addItem(new LevelObjectArrow(EDirection.UP, false));

			//Arrows
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 5, 1, 0);
			level.addObject(new LevelObjectArrow(EDirection.DOWN), 3, 1, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 7, 5, 0);
			level.addObject(new LevelObjectArrow(EDirection.UP), 5, 5, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT), 1, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.DOWN), 7, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT), 3, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.UP), 6, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.UP), 0, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 0, 0);

			//SWITCH
			level.addObject(new LevelObjectSwitch(), 0, 3, 0);

			//POLNJENJE
			level.addObject(new LevelObjectSpot(true),
				2, 0, 0);
			level.addObject(new LevelObjectSpot(true),
				4, 6, 0);
			level.addObject(new LevelObjectSpot(true),
				2, 3, 0);
			level.addObject(new LevelObjectSpot(true),
				6, 3, 0);

			//ZVEZDICE
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 6, 0, 0);
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 0, 1, 0);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 6, 5, 0);

			//COIN
			LevelObject coin = level.addObject(new LevelObjectCoin(3), 0, 5, 0);

			//ROOF
			level.addObject(new LevelObjectRoof(), 2, 3, 0);

			//DOORS
			level.addObject(new LevelObjectDoor(EKeyType.GOLD),
			                4, 1, 0);
			// Captured before the silver door is added, so goldDoor refers to the gold door, the
			// anchor for whichever tip is chosen below.
			LevelObject goldDoor = level.getLastObject();
			level.addObject(new LevelObjectDoor(EKeyType.SILVER),
			                4, 4, 0);

			//ENEMIES
			level.addObject(new LevelObjectLightning(), 1, 4, 0, new LevelObjectPath("LSRS", true), ESpeedType.NORMAL);
			// The lightning on the line above is the only object here given a path, LSRS with
			// true; the two fire objects are plain placements.
			level.addObject(new LevelObjectFire(),
			                2, 6, 0);
			level.addObject(new LevelObjectFire(),
			                4, 3, 0);

			//TELEPORTS
			LevelFactory.addTeleports(level, new Pos(1, 3, 0),
				new Pos(5, 3, 0));
			// Two separate calls make two teleport pairs, (1,3) with (5,3) and (3,3) with (7,3),
			// rather than one group of four as in the fifth level.
			LevelFactory.addTeleports(level, new Pos(3, 3, 0),
				new Pos(7, 3, 0));

			//BOMB
			level.addObject(new LevelObjectSpotBomb(),
			                8, 3, 0);

			//CILJ
			level.addEnd(new LevelObjectEnd(1), 8, 0, 0, new LevelObjectPath("DD", false), ESpeedType.NORMAL);

			//ZOGICA
			level.addBall(new LevelObjectBall(3), 1, 6, 0,
			              EDirection.UP, ESpeedType.NORMAL);

			//TIPS
			LevelObjectKey goldKeyInventory = null;
			// A null gameInventory skips the lookup, leaving goldKeyInventory null and selecting
			// the 7_1a tip.
			if (gameInventory != null)
			{
				// The result is cast straight to LevelObjectKey; an object of another type would
				// make the cast throw InvalidCastException, while a null result stays null.
				goldKeyInventory = 
					(LevelObjectKey)gameInventory.getNewObject(new LevelObjectKey(EKeyType.GOLD));
			}
			// A non-null key selects LEVEL_WATER_7_1b, otherwise LEVEL_WATER_7_1a; both use the
			// same SCENE_LOAD event on goldDoor.
			if (goldKeyInventory != null)
			{
				level.addTip(new LevelTip(goldDoor, "LEVEL_WATER_7_1b", new LevelEvent(EEventType.SCENE_LOAD, goldDoor)));//ce ze imamo gold 
			}
			else
			{
				level.addTip(new LevelTip(goldDoor, "LEVEL_WATER_7_1a", new LevelEvent(EEventType.SCENE_LOAD, goldDoor)));
			}

			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(pt3);
			level.addLevelObject(coin);

			level.addInventoryObject(new LevelObjectRoofViewer());
			level.addInventoryObject(new LevelObjectShield(EEnergyType.FIRE));
			// A gold key is listed in this hint group's inventory whatever gameInventory held
			// above.
			level.addInventoryObject(new LevelObjectKey(EKeyType.GOLD));

			level.addHint(3, 0);

			level.addHint(1, 2);

			level.addHint(2, 1);

			level.addHint(0, 3);

			return level;
		}	

		/// <summary>
		/// Builds a level with five locked doors, two mines, three switches and a shield of
		/// UNDEFINED type, and is the only method here with two hint groups.
		/// </summary>
		public static Level getLevel08_MegaShield(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(4, 4);
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
			level.setNeedGems(true);

			//TOOLBARE
			toolbar.addItem(new LevelObjectArrow(EDirection.UP, false));
			toolbar.addItem(new LevelObjectArrow(EDirection.UP, true));//hrana vedno aktivna
			toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, true));//hrana vedno aktivna
			// The only addItem call in the class with a second argument, false.
			toolbar.addItem(new LevelObjectArrow(EDirection.DOWN, false), false);

			//Arrows
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.DOWN), 2, 0, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.UP, false), 6, 6, 0);
			level.addObject(new LevelObjectArrow(EDirection.LEFT, false), 6, 1, 0);
			level.addObject(new LevelObjectArrow(EDirection.RIGHT, true), 1, 3, 0);
			level.addObject(new LevelObjectArrow(EDirection.UP), 0, 6, 0);

			//WATER
			level.addObject(new LevelObjectWater(true), 6, 3, 0);
			level.addObject(new LevelObjectRain(), 6, 3, 0);

			//ICE
			level.addObject(new LevelObjectIce(), 2, 4, 0);
			level.addObject(new LevelObjectSnow(), 2, 4, 0);

			//FIRE
			level.addObject(new LevelObjectFire(), 1, 2, 0);

			//SPOTS
			level.addObject(new LevelObjectSpot(true), 1, 1, 0);
			level.addObject(new LevelObjectSpot(false), 2, 2, 0);
			level.addObject(new LevelObjectSpot(true), 8, 2, 0);
			level.addObject(new LevelObjectSpot(true), 5, 0, 0);
			level.addObject(new LevelObjectSpot(true), 5, 4, 0);

			//ZVEZDICA
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 5, 3, 0);
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 0, 5, 0);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 7, 0, 0);

			//COIN
			LevelObject coin = level.addObject(new LevelObjectCoin(3), 7, 6, 0);

			//SWITCH
			level.addObject(new LevelObjectSwitch(), 8, 4, 0);
			level.addObject(new LevelObjectSwitch(), 5, 6, 0);
			level.addObject(new LevelObjectSwitch(), 3, 3, 0);

			//MINES
			level.addObject(new LevelObjectMine(-3), 3, 2, 0);
			// The second mine gets a one-letter path, U with false; both mines pass -3.
			level.addObject(new LevelObjectMine(-3), 2, 6, 0, new LevelObjectPath("U", false), ESpeedType.NORMAL);

			//DOORS
			level.addObject(new LevelObjectDoor(EKeyType.GOLD),
			                1, 4, 0);
			// Three GOLD doors at (1,4), (4,2) and (7,4) and two SILVER doors follow; the hint
			// groups below offer only SILVER keys.
			level.addObject(new LevelObjectDoor(EKeyType.GOLD),
				4, 2, 0);
			level.addObject(new LevelObjectDoor(EKeyType.GOLD),
				7, 4, 0);

			//DOORS DOORS
			level.addObject(new LevelObjectDoor(EKeyType.SILVER),
				5, 5, 0);
			level.addObject(new LevelObjectDoor(EKeyType.SILVER),
				3, 6, 0);

			//BOMB
			level.addObject(new LevelObjectSpotBomb(),
			                0, 2, 0);

			//CILJ
			level.addEnd(new LevelObjectEnd(1), 0, 0, 0, new LevelObjectPath("D", false), ESpeedType.NORMAL);

			//MEGA SHIELD
			level.addObject(new LevelObjectShield(EEnergyType.UNDEFINED),
			                4, 3, 0);
			// Taken right after the UNDEFINED shield at (4,3), before the ball, so megaShield is
			// the tip anchor and a level object in the second hint group.
			LevelObject megaShield = level.getLastObject();

			//ZOGICA
			level.addBall(new LevelObjectBall(3), 6, 2, 0,
			              EDirection.LEFT, ESpeedType.NORMAL);

			//TIPS
			level.addTip(new LevelTip(megaShield, "LEVEL_WATER_8_1", new LevelEvent(EEventType.SCENE_LOAD, megaShield)));

			// First hint group: stars pt1 and pt3 only, with a spot enabler and a silver key; pt2
			// is left for the second group.
			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt3);

			level.addInventoryObject(new LevelObjectSpotEnabler());
			level.addInventoryObject(new LevelObjectKey(EKeyType.SILVER));

			level.addHint(0, 1);

			level.addHint(1, 2);

			level.addHint(2, 3);

			// A second newHints call opens another group; pt1 is listed again here with pt2, the
			// coin and the mega shield, so the two groups overlap in pt1.
			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(coin);
			level.addLevelObject(megaShield);

			// A silver key appears in both groups' inventories, each as its own new object.
			level.addInventoryObject(new LevelObjectShield(EEnergyType.FIRE));
			level.addInventoryObject(new LevelObjectShield(EEnergyType.WATER));
			level.addInventoryObject(new LevelObjectKey(EKeyType.SILVER));

			level.addHint(2, 2);

			level.addHint(3, 0);

			return level;
		}

		/// <summary>
		/// Builds a level laid out symmetrically around the water at (4,3), where the three stars
		/// and the end all have paths passed with true, and no tip is attached.
		/// </summary>
		public static Level getLevel09_UseMegaShield(int levelId, Inventory gameInventory, List<string> gemShop)
		{
			Toolbar toolbar = new Toolbar(4, 4);
			Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
			level.setNeedGems(true);

			//TOOLBARE
			toolbar.addItem(new LevelObjectArrow(EDirection.UP, false));
			toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, true));//hrana vedno aktivna
			toolbar.addItem(new LevelObjectBlockEnergy(2));
			toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, true));

			//WATER
			level.addObject(new LevelObjectWater(false), 4, 3, 0);
			level.addObject(new LevelObjectRain(), 4, 3, 0);

			//SPOTS
			level.addObject(new LevelObjectSpot(false), 4, 0, 0);
			// Spots surround the water at (3,3), (5,3), (4,0) and (4,6), plus the edges (0,3) and
			// (8,3); only (4,0) passes false.
			level.addObject(new LevelObjectSpot(true), 8, 3, 0);
			level.addObject(new LevelObjectSpot(true), 0, 3, 0);
			level.addObject(new LevelObjectSpot(true), 4, 6, 0);
			level.addObject(new LevelObjectSpot(true), 3, 3, 0);
			level.addObject(new LevelObjectSpot(true), 5, 3, 0);

			//REFILL
			level.addObject(new LevelObjectRefill(), 0, 2, 0);
			level.addObject(new LevelObjectRefill(), 0, 4, 0);
			level.addObject(new LevelObjectRefill(), 8, 2, 0);
			level.addObject(new LevelObjectRefill(), 8, 4, 0);

			//BLOCK ENERGY
			level.addObject(new LevelObjectBlockEnergy(1), 1, 0, 0);
			// The eight block positions mirror across x 4 and y 3, and values match within each
			// mirrored pair except (1,0) with 1 against (7,0) with 2.
			level.addObject(new LevelObjectBlockEnergy(2), 7, 0, 0);
			level.addObject(new LevelObjectBlockEnergy(1), 0, 1, 0);
			level.addObject(new LevelObjectBlockEnergy(1), 8, 1, 0);
			level.addObject(new LevelObjectBlockEnergy(2), 1, 6, 0);
			level.addObject(new LevelObjectBlockEnergy(2), 7, 6, 0);
			level.addObject(new LevelObjectBlockEnergy(1), 0, 5, 0);
			level.addObject(new LevelObjectBlockEnergy(1), 8, 5, 0);

			//ZVEZDICA
			LevelObject pt1 = level.addObject(new LevelObjectStar(), 4, 2, 0,
			                                  new LevelObjectPath("RRDDLLLLUURR", true), ESpeedType.NORMAL);
			// All three star paths are twelve letters and rotations of one sequence: RRDDLLLLUURR
			// shifted by two gives DDLLLLUURRRR, shifted by ten gives RRRRDDLLLLUU; each holds
			// four R, four L, two D and two U.
			LevelObject pt2 = level.addObject(new LevelObjectStar(), 6, 2, 0,
			                                  new LevelObjectPath("DDLLLLUURRRR", true), ESpeedType.NORMAL);
			LevelObject pt3 = level.addObject(new LevelObjectStar(), 2, 2, 0,
			                                  new LevelObjectPath("RRRRDDLLLLUU", true), ESpeedType.NORMAL);										
			//BOMB
			level.addObject(new LevelObjectSpotBomb(),
			                0, 0, 0);
			// Bombs take all four corners, (0,0), (8,0), (8,6) and (0,6); the end added next has a
			// twenty-letter path with six R, six L, four D and four U.
			level.addObject(new LevelObjectSpotBomb(),
			                8, 0, 0);
			level.addObject(new LevelObjectSpotBomb(),
			                8, 6, 0);
			level.addObject(new LevelObjectSpotBomb(),
			                0, 6, 0);

			//CILJ
			level.addEnd(new LevelObjectEnd(1), 2, 1, 0, new LevelObjectPath("RRRRRDDDDLLLLLLUUUUR", true), ESpeedType.NORMAL);
			

			//ZOGICA
			level.addBall(new LevelObjectBall(3), 7, 3, 0,
			              EDirection.LEFT, ESpeedType.NORMAL);

			// Only the three stars are level objects in this group, all of them with paths.
			level.newHints();
			level.addLevelObject(pt1);
			level.addLevelObject(pt2);
			level.addLevelObject(pt3);

			level.addInventoryObject(new LevelObjectShield(EEnergyType.WATER));
			// A shield of UNDEFINED type, the type placed on the board in the eighth level, is
			// offered from the inventory here.
			level.addInventoryObject(new LevelObjectShield(EEnergyType.UNDEFINED));
			level.addInventoryObject(new LevelObjectDirectionInverter());

			level.addHint(2, 4);

			level.addHint(1, 3);

			level.addHint(3, 1);

			return level;
		}
	}
}
