/*
 * Builds the nine levels of the ice world as object graphs. Each static method creates a Toolbar
 * and hands it to a new Level sized by LevelFactory.LEVEL_SIZES and three integer arguments. It
 * then fills the toolbar with placeable pieces and places fixed board objects, paired teleports,
 * one end and one ball. Last it adds SCENE_LOAD tips keyed by LEVEL_ICE_ strings and one or more
 * hint groups. No method keeps state between calls; every call constructs fresh objects. Hint
 * groups and tips refer back to board objects captured earlier in the same method, so those
 * captures must move with their placements.
 */
using UnityEngine;
using model;
using System.Collections.Generic;

namespace scene
{
    /// <summary>
    /// Holds only static builders; nothing is instantiated or cached. Every builder follows the
    /// same order: toolbar, level, board objects, end, ball, tips, hints.
    /// </summary>
    public class LevelFactoryIce
    {
        /// <summary>
        /// Builds the first level. Its two tips point at an ice cell at (5, 0). Its single hint
        /// group names three stars and a coin and offers a magnet and a bronze key.
        /// </summary>
        public static Level getLevel01_Ice(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            // The toolbar is created before the Level because the Level constructor takes it, and
            // items added afterwards go into this same instance. In every method of this file the
            // number of addItem calls equals both Toolbar arguments, here three.
            Toolbar toolbar = new Toolbar(3, 3);
            // Every placement in this method keeps its first coordinate in 0..6 and its second in
            // 0..4, within the 7 and 5 passed here. The trailing 0 on each placement is 0 in every
            // call of this file.
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 7, 5, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT));
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 2, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT, false), 4, 4, 0);
            // The returned star instances are kept so the hint group below can name these exact
            // board objects instead of building new ones.
            LevelObject o1 = level.addObject(new LevelObjectStar(), 6, 0, 0);
            LevelObject o4 = level.addObject(new LevelObjectStar(), 6, 4, 0);
            LevelObject o5 = level.addObject(new LevelObjectStar(), 6, 2, 0);
            // Ice and snow are stacked on one cell. Every ice placement in this file is followed
            // by a snow at identical coordinates.
            level.addObject(new LevelObjectIce(), 5, 0, 0);
            // Read right after the ice and before the snow goes onto the same cell. Keep this
            // order so both tips below stay tied to the object read here.
            LevelObject lastIce = level.getLastObject();
            level.addObject(new LevelObjectSnow(), 5, 0, 0);
            // This bronze door matches the bronze key offered as an inventory object in the hint
            // group below.
            level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 3, 3, 0);
            LevelObject o3 = level.addObject(new LevelObjectCoin(1), 1, 3, 0);
            // addTeleports receives both end cells in one call; here (2, 4) and (6, 3), both
            // inside the 7 by 5 range.
            LevelFactory.addTeleports(level, new Pos(2, 4), new Pos(6, 3));
            level.addObject(new LevelObjectSpot(true), 4, 2, 0);
            level.addObject(new LevelObjectSpotBomb(), 0, 3, 0);
            // The end goes through addEnd rather than addObject, with its own direction and speed
            // type. In the third, fourth, fifth, sixth and ninth methods the same call takes a
            // LevelObjectPath in place of the direction.
            level.addEnd(new LevelObjectEnd(1), 0, 4, 0, EDirection.DOWN, ESpeedType.NORMAL);
            // Letter counts of this path flagged true balance, six L against six R. Every path
            // flagged true in this file balances the same way; paths flagged false, such as DDD in
            // the third level, do not all balance.
            level.addObject(new LevelObjectMovableBlock(), 3, 1, 0, new LevelObjectPath("LLLRRRRRRLLL", true), ESpeedType.NORMAL);
            // In every method the ball is added after all other board objects. Here it starts at
            // (3, 0) heading LEFT.
            level.addBall(new LevelObjectBall(3), 3, 0, 0, EDirection.LEFT, ESpeedType.NORMAL);

            // Both tips target the same ice object and build their SCENE_LOAD event on it. They
            // differ only in their text key.
            level.addTip(new LevelTip(lastIce, "LEVEL_ICE_1_1", new LevelEvent(EEventType.SCENE_LOAD, lastIce)));
            level.addTip(new LevelTip(lastIce, "LEVEL_ICE_1_2", new LevelEvent(EEventType.SCENE_LOAD, lastIce)));

            // New Hints
            level.newHints();
            // These are the instances returned by addObject above, not new objects, so the group
            // names pieces already on the board.
            level.addLevelObject(o1);
            level.addLevelObject(o4);
            level.addLevelObject(o5);
            level.addLevelObject(o3);
            // Inventory entries, unlike the level objects, are constructed here and never placed
            // on the board.
            level.addInventoryObject(new LevelObjectMagnet());
            level.addInventoryObject(new LevelObjectKey(EKeyType.BRONZE));
            level.addHint(0, 0);

            return level;
        }

        /// <summary>
        /// Builds the second level around an ice shield placed at (3, 2). It has two hint groups:
        /// the first includes the placed shield, the second a newly built ice shield from inventory
        /// together with the one star left out of the first group.
        /// </summary>
        public static Level getLevel02_IceShield(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(3, 3);
            // The 9 and 5 here bound this method's placements, whose coordinates stay within 0..8
            // and 0..4.
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 5, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            // Only this item is added with the extra false argument; the other two use the
            // one-argument addItem.
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT), false);
            toolbar.addItem(new LevelObjectBlock());
            // Three ice and snow pairs follow, at (6, 1), (7, 4) and (8, 2).
            level.addObject(new LevelObjectIce(), 6, 1, 0);
            level.addObject(new LevelObjectSnow(), 6, 1, 0);
            level.addObject(new LevelObjectIce(), 7, 4, 0);
            level.addObject(new LevelObjectSnow(), 7, 4, 0);
            level.addObject(new LevelObjectIce(), 8, 2, 0);
            level.addObject(new LevelObjectSnow(), 8, 2, 0);
            level.addObject(new LevelObjectFire(), 0, 3, 0);
            level.addObject(new LevelObjectSpot(true), 3, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 3, 3, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 1, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 6, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 6, 3, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 0, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 8, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 0, 0);
            LevelObject o3 = level.addObject(new LevelObjectCoin(3), 1, 3, 0);
            LevelObject o1 = level.addObject(new LevelObjectStar(), 0, 1, 0);
            LevelObject o4 = level.addObject(new LevelObjectStar(), 4, 2, 0);
            LevelObject o5 = level.addObject(new LevelObjectStar(), 8, 3, 0);
            level.addObject(new LevelObjectSpotBomb(), 3, 1, 0);
            level.addEnd(new LevelObjectEnd(1), 2, 1, 0, EDirection.DOWN, ESpeedType.NORMAL);
            level.addObject(new LevelObjectShield(EEnergyType.ICE), 3, 2, 0);
            // Read right after the shield is placed and before the ball is added. The shield is
            // both the tip's target and a member of the first hint group.
            LevelObject shield = level.getLastObject();
            level.addBall(new LevelObjectBall(3), 5, 4, 0, EDirection.LEFT, ESpeedType.NORMAL);
            level.addTip(new LevelTip(shield, "LEVEL_ICE_2_1", new LevelEvent(EEventType.SCENE_LOAD, shield)));
            // New Hints
            level.newHints();
            // The first group names stars o1 and o4, the placed shield and coin o3, with a magnet
            // in inventory.
            level.addLevelObject(o1);
            level.addLevelObject(o4);
            level.addLevelObject(shield);
            level.addLevelObject(o3);
            level.addInventoryObject(new LevelObjectMagnet());
            level.addHint(2, 0);

            // A second group starts here. Star o5 at (8, 3) appears only in this group, beside a
            // fresh ice shield rather than the placed one.
            level.newHints();
            level.addLevelObject(o5);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addHint(1, 0);

            return level;
        }

        /// <summary>
        /// Builds the third level. One tip targets an end that follows the path DDD from (8, 0),
        /// the other a switch at (6, 2). Its single hint group offers a magnet and an ice shield.
        /// </summary>
        public static Level getLevel03_Switch(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(3, 3);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 5, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.DOWN));
            toolbar.addItem(new LevelObjectBlock());
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            level.addObject(new LevelObjectSpot(true), 4, 2, 0);
            level.addObject(new LevelObjectSwitch(), 6, 2, 0);
            // Captured before the coin is placed so the second tip targets the switch.
            LevelObject sw = level.getLastObject();
            LevelObject o3 = level.addObject(new LevelObjectCoin(1), 5, 4, 0);
            level.addObject(new LevelObjectSpotBomb(), 8, 4, 0);
            // The end here takes a path flagged false instead of a facing direction.
            level.addEnd(new LevelObjectEnd(1), 8, 0, 0, new LevelObjectPath("DDD", false), ESpeedType.NORMAL);
            // Read immediately after addEnd and before the stars, so lastEnd is the end the first
            // tip targets.
            LevelObject lastEnd = level.getLastObject();
            LevelObject o1 = level.addObject(new LevelObjectStar(), 3, 2, 0);
            LevelObject o4 = level.addObject(new LevelObjectStar(), 5, 1, 0);
            // This star moves along a path flagged true with four U, four D and two S letters.
            LevelObject o5 = level.addObject(new LevelObjectStar(), 7, 2, 0, 
                new LevelObjectPath("UUSDDDDSUU", true), ESpeedType.NORMAL);
            level.addObject(new LevelObjectFire(), 0, 2, 0);
            level.addObject(new LevelObjectIce(), 2, 4, 0);
            level.addObject(new LevelObjectSnow(), 2, 4, 0);
            level.addObject(new LevelObjectIce(), 2, 0, 0);
            level.addObject(new LevelObjectSnow(), 2, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 4, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP, true), 6, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 6, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 4, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 4, 0);
            level.addBall(new LevelObjectBall(3), 1, 2, 0, EDirection.RIGHT, ESpeedType.NORMAL);
            // Each tip builds its SCENE_LOAD event on the same object it points at.
            level.addTip(new LevelTip(lastEnd, "LEVEL_ICE_3_1", new LevelEvent(EEventType.SCENE_LOAD, lastEnd)));
            level.addTip(new LevelTip(sw, "LEVEL_ICE_3_2", new LevelEvent(EEventType.SCENE_LOAD, sw)));
            // New Hints
            level.newHints();
            level.addLevelObject(o1);
            level.addLevelObject(o4);
            level.addLevelObject(o5);
            level.addLevelObject(o3);
            level.addInventoryObject(new LevelObjectMagnet());
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addHint(0, 0);

            return level;
        }

        /// <summary>
        /// Builds the fourth level, whose tip points at a toolbar item instead of a board object.
        /// The board uses 9 and 6, so second coordinates here reach 5.
        /// </summary>
        public static Level getLevel04_RotatingArrowInToolbar(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            // Four toolbar items follow, matching both arguments.
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, false));
            // Read from the toolbar right after its first item and before the next three are
            // added. firstArrow is therefore the RIGHT arrow built with false.
            LevelObject firstArrow = toolbar.getLastObject();
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, false), false);
            toolbar.addItem(new LevelObjectBlock());
            level.addObject(new LevelObjectSpot(true), 3, 2, 0);
            level.addObject(new LevelObjectSwitch(), 6, 2, 0);
            LevelObject o4 = level.addObject(new LevelObjectCoin(3), 0, 3, 0);
            // Two board arrows get short paths flagged false: R here, and LL for the arrow at (5,
            // 5) below.
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 3, 0, 0, new LevelObjectPath("R", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectBlock(), 2, 5, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 5, 5, 0, new LevelObjectPath("LL", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 5, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 6, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 8, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT, true), 6, 5, 0);
            LevelObject o1 = level.addObject(new LevelObjectStar(), 1, 0, 0);
            LevelObject o5 = level.addObject(new LevelObjectStar(), 7, 0, 0);
            LevelObject o6 = level.addObject(new LevelObjectStar(), 7, 3, 0);
            level.addObject(new LevelObjectFire(), 5, 2, 0);
            level.addObject(new LevelObjectIce(), 8, 4, 0);
            level.addObject(new LevelObjectSnow(), 8, 4, 0);
            // The two teleport cells sit at the first and last column of the 0..8 range, both on
            // row 2.
            LevelFactory.addTeleports(level, new Pos(0, 2), new Pos(8, 2));
            level.addObject(new LevelObjectSpotBomb(), 0, 4, 0);
            // The end starts at (4, 4) and takes the path LLL flagged false.
            level.addEnd(new LevelObjectEnd(1), 4, 4, 0, new LevelObjectPath("LLL", false), ESpeedType.NORMAL);
            level.addBall(new LevelObjectBall(3), 1, 2, 0, EDirection.RIGHT, ESpeedType.NORMAL);
            // This is the only tip in the file with EPointerType.HAND as a fourth argument. The
            // fifth and sixth levels use a four-argument form with two targets instead.
            level.addTip(new LevelTip(firstArrow, "LEVEL_ICE_4_1", new LevelEvent(EEventType.SCENE_LOAD, firstArrow), EPointerType.HAND));

            // New Hints
            level.newHints();
            // Three stars and the 3-coin are named, with a magnet and an ice shield in inventory.
            level.addLevelObject(o1);
            level.addLevelObject(o5);
            level.addLevelObject(o6);
            level.addLevelObject(o4);
            level.addInventoryObject(new LevelObjectMagnet());
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addHint(0, 0);

            return level;
        }

        /// <summary>
        /// Builds the fifth level. Two spot bombs sit at (7, 1) and (7, 3) and an end patrols from
        /// (4, 2). One tip highlights both bombs, and two hint groups split the three stars between
        /// them.
        /// </summary>
        public static Level getLevel05_2Spots1Enemy(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 5, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectBlock());
            toolbar.addItem(new LevelObjectArrow(EDirection.DOWN), false);
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            level.addObject(new LevelObjectSpot(true), 3, 2, 0);
            level.addObject(new LevelObjectSpotBomb(), 7, 1, 0);
            // Each bomb is read right after its own placement; the second addObject follows, so
            // the two captures differ.
            LevelObject firstBomb = level.getLastObject();
            level.addObject(new LevelObjectSpotBomb(), 7, 3, 0);
            LevelObject secondBomb = level.getLastObject(); 
            // This path flagged true has three R, three L and two S letters.
            level.addEnd(new LevelObjectEnd(1), 4, 2, 0, new LevelObjectPath("RRRSLLLS", true), ESpeedType.NORMAL);
            LevelObject firstEnd = level.getLastObject(); 
            level.addObject(new LevelObjectArrow(EDirection.DOWN, true), 8, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP, false), 8, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT, true), 3, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT, false), 3, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 0, 4, 0);
            level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 5, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN, false), 0, 1, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP, true), 0, 3, 0);

            LevelObject o1 = level.addObject(new LevelObjectStar(), 7, 0, 0);
            LevelObject o2 = level.addObject(new LevelObjectStar(), 6, 4, 0);
            LevelObject o3 = level.addObject(new LevelObjectStar(), 2, 4, 0);
            LevelObject o4 = level.addObject(new LevelObjectCoin(3), 1, 0, 0);
            level.addObject(new LevelObjectIce(), 2, 2, 0);
            level.addObject(new LevelObjectSnow(), 2, 2, 0);

            level.addBall(new LevelObjectBall(3), 0, 2, 0, EDirection.RIGHT, ESpeedType.NORMAL);

            // This tip takes two targets, the two bombs, while its SCENE_LOAD event is built on
            // the end, not on either bomb.
            level.addTip(new LevelTip(firstBomb, secondBomb, "LEVEL_ICE_5_1", new LevelEvent(EEventType.SCENE_LOAD, firstEnd)));

            // New Hints
            level.newHints();
            // Star o1 and the coin are paired with a bronze key, matching the bronze door at (5,
            // 0).
            level.addLevelObject(o1);
            level.addLevelObject(o4);
            level.addInventoryObject(new LevelObjectKey(EKeyType.BRONZE));
            level.addHint(0, 0);

            // The second group names stars o2 and o3 and adds no inventory object before its hint.
            level.newHints();
            level.addLevelObject(o2);
            level.addLevelObject(o3);
            level.addHint(2, 0);

            return level;
        }

        /// <summary>
        /// Builds the sixth level with two spots at (2, 2) and (6, 2), a mine at (0, 0) and two
        /// switches. One tip highlights both spots, and one hint group carries two addHint calls.
        /// </summary>
        public static Level getLevel06_2Spots(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(3, 3);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 5, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, true));
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT));
            level.addObject(new LevelObjectSpot(true), 2, 2, 0);
            // Each spot is read right after its own placement so the tip can name both.
            LevelObject firstSpot = level.getLastObject();
            level.addObject(new LevelObjectSpot(true), 6, 2, 0);
            LevelObject secondSpot = level.getLastObject();
            level.addObject(new LevelObjectMine(-3), 0, 0, 0);
            LevelObject o3 = level.addObject(new LevelObjectCoin(3), 7, 3, 0);
            LevelObject o1 = level.addObject(new LevelObjectStar(), 1, 2, 0);
            LevelObject o4 = level.addObject(new LevelObjectStar(), 3, 4, 0);
            LevelObject o5 = level.addObject(new LevelObjectStar(), 8, 1, 0);
            level.addObject(new LevelObjectFire(), 5, 2, 0);
            level.addObject(new LevelObjectIce(), 3, 2, 0);
            level.addObject(new LevelObjectSnow(), 3, 2, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 2, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 6, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 0, 2, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 2, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 6, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 8, 2, 0);
            level.addObject(new LevelObjectSpotBomb(), 4, 0, 0);
            // The end starts at (4, 3) with the path UU flagged false.
            level.addEnd(new LevelObjectEnd(1), 4, 3, 0, new LevelObjectPath("UU", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectSwitch(), 4, 4, 0);
            level.addObject(new LevelObjectSwitch(), 7, 0, 0);
            level.addBall(new LevelObjectBall(3), 0, 4, 0, EDirection.RIGHT, ESpeedType.NORMAL);
            // The event is built on the first spot only, although the tip names both.
            level.addTip(new LevelTip(firstSpot, secondSpot, "LEVEL_ICE_6_1", new LevelEvent(EEventType.SCENE_LOAD, firstSpot)));

            // New Hints
            level.newHints();
            level.addLevelObject(o1);
            level.addLevelObject(o4);
            level.addLevelObject(o5);
            level.addLevelObject(o3);
            level.addInventoryObject(new LevelObjectMagnet());
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            // One group holds both addHint calls, (0, 0) and (1, 1), after the same stars, coin
            // and inventory objects.
            level.addHint(0, 0);
            level.addHint(1, 1);
            
            return level;
        }

        /// <summary>
        /// Builds the seventh level, the first in this file to call setNeedGems. It centres on an
        /// energy block at (1, 3) beside a bronze door, plus a mine that moves along RDUL.
        /// </summary>
        public static Level getLevel07_BlockNColisions(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(3, 3);
            // The 8 and 6 here bound placements to 0..7 and 0..5.
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 8, 6, 1, ESpeedType.NORMAL, toolbar);
            // Called here and in the eighth and ninth levels only, right after the Level is built
            // and before any object is placed.
            level.setNeedGems(true);
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            toolbar.addItem(new LevelObjectArrow(EDirection.UP, false));
            LevelFactory.addTeleports(level, new Pos(1, 0), new Pos(7, 3));
            // The mine's path flagged false holds one each of R, D, U and L.
            level.addObject(new LevelObjectMine(-3), 4, 3, 0, new LevelObjectPath("RDUL", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectIce(), 6, 5, 0);
            level.addObject(new LevelObjectSnow(), 6, 5, 0);
            level.addObject(new LevelObjectBlockEnergy(2), 1, 3, 0);
            // Captured before the door is placed on the neighbouring cell (2, 3), so the tip
            // targets the energy block.
            LevelObject firstEnergyBlock = level.getLastObject();
            level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 2, 3, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT, false), 7, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 7, 5, 0);

            LevelObject o1 = level.addObject(new LevelObjectStar(), 1, 4, 0);
            LevelObject o2 = level.addObject(new LevelObjectStar(), 3, 0, 0);
            LevelObject o3 = level.addObject(new LevelObjectStar(), 2, 2, 0);
            LevelObject o4 = level.addObject(new LevelObjectCoin(3), 7, 1, 0);

            level.addObject(new LevelObjectSwitch(), 6, 0, 0);
            level.addObject(new LevelObjectSpot(true), 4, 0, 0);
            level.addObject(new LevelObjectSpot(true), 4, 5, 0);
            level.addEnd(new LevelObjectEnd(1), 0, 2, 0, EDirection.DOWN, ESpeedType.NORMAL);
            level.addObject(new LevelObjectSpotBomb(), 0, 3, 0);
            level.addBall(new LevelObjectBall(3), 1, 5, 0, EDirection.RIGHT, ESpeedType.NORMAL);
            level.addTip(new LevelTip(firstEnergyBlock, "LEVEL_ICE_7_1", new LevelEvent(EEventType.SCENE_LOAD, firstEnergyBlock)));
            
            // New Hints
            level.newHints();
            // The group lists three stars and the coin, offers a magnet and a bronze key, and then
            // adds two hints, (0, 1) and (2, 0).
            level.addLevelObject(o1);
            level.addLevelObject(o2);
            level.addLevelObject(o3);
            level.addLevelObject(o4);
            level.addInventoryObject(new LevelObjectMagnet());
            level.addInventoryObject(new LevelObjectKey(EKeyType.BRONZE));
            level.addHint(0, 1);
            level.addHint(2, 0);
            
            return level;
        }

        /// <summary>
        /// Builds the eighth level, whose tip targets a spot enabler placed at (8, 5). Its two hint
        /// groups differ only in their first star (o1 or o2) and third inventory object (bronze key
        /// or magnet); both use addHint (2, 0) then (0, 1).
        /// </summary>
        public static Level getLevel08_SpotEnabler(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(3, 3);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);
            level.setNeedGems(true);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectArrow(EDirection.DOWN));
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, true));
            // Moving board arrows: DD flagged false here, and a path flagged true with five L and
            // five R on the next line.
            level.addObject(new LevelObjectArrow(EDirection.UP), 2, 1, 0, new LevelObjectPath("DD", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 5, 0, 0, new LevelObjectPath("LLLRRRRRLL", true), ESpeedType.NORMAL);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 4, 3, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 5, 0);
            level.addObject(new LevelObjectSpot(true), 0, 3, 0);
            level.addObject(new LevelObjectSpot(true), 4, 5, 0);
            level.addObject(new LevelObjectSwitch(), 2, 5, 0);
            LevelObject o3 = level.addObject(new LevelObjectCoin(3), 6, 5, 0);

            LevelObject o1 = level.addObject(new LevelObjectStar(), 0, 0, 0);
            LevelObject o2 = level.addObject(new LevelObjectStar(), 1, 4, 0);
            LevelObject o4 = level.addObject(new LevelObjectStar(), 8, 1, 0);
            LevelFactory.addTeleports(level, new Pos(5, 4), new Pos(8, 0));
            level.addObject(new LevelObjectIce(), 5, 3, 0);
            level.addObject(new LevelObjectSnow(), 5, 3, 0);
            level.addObject(new LevelObjectFire(), 0, 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 8, 4, 0);
            level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 0, 1, 0);
            level.addObject(new LevelObjectSpotBomb(), 5, 1, 0);
            level.addEnd(new LevelObjectEnd(1), 4, 1, 0, EDirection.DOWN, ESpeedType.NORMAL);
            level.addObject(new LevelObjectSpotEnabler(), 8, 5, 0);
            // Captured right after placement because both the tip and both hint groups name this
            // object.
            LevelObject spotEnabler = level.getLastObject();
            level.addBall(new LevelObjectBall(3), 7, 3, 0, EDirection.LEFT, ESpeedType.NORMAL);
            level.addTip(new LevelTip(spotEnabler, "LEVEL_ICE_8_1", new LevelEvent(EEventType.SCENE_LOAD, spotEnabler)));

            // New Hints
            level.newHints();
            // The first group offers fire and ice shields plus a bronze key, matching the bronze
            // door at (0, 1).
            level.addLevelObject(o1);
            level.addLevelObject(o4);
            level.addLevelObject(o3);
            level.addLevelObject(spotEnabler);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.FIRE));
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addInventoryObject(new LevelObjectKey(EKeyType.BRONZE));
            level.addHint(2, 0);
            level.addHint(0, 1);

            // The second group repeats o4, o3 and the spot enabler, so one instance may appear in
            // more than one group.
            level.newHints();
            level.addLevelObject(o2);
            level.addLevelObject(o4);
            level.addLevelObject(o3);
            level.addLevelObject(spotEnabler);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.FIRE));
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addInventoryObject(new LevelObjectMagnet());
            level.addHint(2, 0);
            level.addHint(0, 1);
            
            return level;
        }

        /// <summary>
        /// Builds the ninth level. The toolbar holds an energy block and a plain block beside two
        /// arrows. A door moves along a vertical path, and a second tip is added only when
        /// gameInventory yields a spot enabler.
        /// </summary>
        public static Level getLevel09_BlockNColisionsInTollbar(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 5, 1, ESpeedType.NORMAL, toolbar);
            level.setNeedGems(true);
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            // Unlike the seventh level, the energy block here is a toolbar item, built with 1
            // rather than 2.
            toolbar.addItem(new LevelObjectBlockEnergy(1));
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT));
            toolbar.addItem(new LevelObjectBlock());
            level.addObject(new LevelObjectSpot(true), 4, 3, 0);
            // The only spot in the file built with false; it is captured for the first tip.
            level.addObject(new LevelObjectSpot(false), 6, 0, 0);
            LevelObject firstSpot = level.getLastObject();
            level.addObject(new LevelObjectArrow(EDirection.UP), 3, 3, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 5, 3, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 3, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 5, 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0, 0);
            level.addObject(new LevelObjectMine(-3), 7, 2, 0);
            level.addObject(new LevelObjectIce(), 4, 4, 0);
            level.addObject(new LevelObjectSnow(), 4, 4, 0);
            level.addObject(new LevelObjectFire(), 5, 2, 0);
            LevelObject o2 = level.addObject(new LevelObjectCoin(3), 7, 0, 0);
            LevelObject o1 = level.addObject(new LevelObjectStar(), 8, 1, 0);
            LevelObject o3 = level.addObject(new LevelObjectStar(), 0, 3, 0);
            LevelObject o4 = level.addObject(new LevelObjectStar(), 3, 4, 0);
            LevelFactory.addTeleports(level, new Pos(8, 0), new Pos(0, 4));
            level.addObject(new LevelObjectSwitch(), 6, 3, 0);
            // The movable block's path flagged true is a single R followed by a single L.
            level.addObject(new LevelObjectMovableBlock(), 0, 2, 0, new LevelObjectPath("RL", true), ESpeedType.NORMAL);
            level.addObject(new LevelObjectSpotBomb(), 6, 4, 0);
            level.addEnd(new LevelObjectEnd(1), 8, 4, 0, new LevelObjectPath("L", false), ESpeedType.NORMAL);
            // The door moves along a path flagged true with four D followed by four U.
            level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 2, 0, 0,
                new LevelObjectPath("DDDDUUUU", true), ESpeedType.NORMAL);
            level.addObject(new LevelObjectIce(), 3, 2, 0);
            level.addObject(new LevelObjectSnow(), 3, 2, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 3, 0);
            level.addBall(new LevelObjectBall(3), 4, 0, 0, EDirection.DOWN, ESpeedType.NORMAL);
            level.addTip(new LevelTip(firstSpot, "LEVEL_ICE_9_1", new LevelEvent(EEventType.SCENE_LOAD, firstSpot)));
            // Starts as null so the second tip is skipped unless an inventory was passed and
            // returned an object.
            LevelObjectSpotEnabler spotEnabler = null;
            // When gameInventory is null, getNewObject is never called and the level keeps only
            // the first tip.
            if (gameInventory != null)
            {
                // The result is cast to LevelObjectSpotEnabler. A null result passes the cast and
                // skips the tip; a non-null object of another type would make the cast throw
                // InvalidCastException.
                spotEnabler = (LevelObjectSpotEnabler)gameInventory.getNewObject(new LevelObjectSpotEnabler());
            }
            if (spotEnabler != null)
            {
                // The tip targets the object returned by the inventory, not a board object, and
                // its SCENE_LOAD event is built on that same object.
                level.addTip(new LevelTip(
                    spotEnabler,
                    "LEVEL_ICE_9_2",
                    new LevelEvent(EEventType.SCENE_LOAD, spotEnabler))
                    );
            }

            // New Hints
            level.newHints();
            // The group names three stars and the coin, then offers an ice shield and a freshly
            // built spot enabler, separate from any object obtained from gameInventory above.
            level.addLevelObject(o1);
            level.addLevelObject(o3);
            level.addLevelObject(o4);
            level.addLevelObject(o2);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addInventoryObject(new LevelObjectSpotEnabler());
            level.addHint(2, 0);
            level.addHint(1, 1);
            
            return level;
        }
    }
}
