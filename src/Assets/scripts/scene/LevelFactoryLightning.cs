/*
 * Builds nine puzzle levels as a fixed series of `Level` objects, each from literal values. Every
 * method follows the same sequence: make a `Toolbar`, pass it to the `Level` constructor, fill the
 * toolbar, place board objects by coordinate, attach tips, then open one or more hint runs with
 * `newHints` and fill them. Objects that tips or hints refer to are kept either from the return
 * value of `addObject` or by calling `getLastObject` straight after placing them, so the order of
 * placement matters. The methods share no state, and each call returns a new `Level`.
 */
using System.Collections.Generic;
using model;

namespace scene
{
    /// <summary>
    /// Holds only static methods with the same three parameters, so the class itself keeps nothing
    /// between calls.
    /// </summary>
    public class LevelFactoryLightning
    {
        /// <summary>
        /// Passes 9 and 5 as sizes to the `Level` constructor, and every coordinate placed below
        /// stays within them: x up to 8 and y up to 4.
        /// </summary>
        public static Level getLevel01_Lightning(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            // The toolbar is created first because the `Level` constructor takes it. The three
            // `addItem` calls that follow match the 3, 3 given here, and every method in this file
            // keeps the number of items equal to these arguments.
            Toolbar toolbar = new Toolbar(3, 3);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 5, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT));
            toolbar.addItem(new LevelObjectArrow(EDirection.DOWN));
            // `addObject` returns the placed object, so the coin and the stars below can be held
            // and later passed to `addLevelObject` in the hint run.
            LevelObject coin = level.addObject(new LevelObjectCoin(3), 1, 0);
            level.addObject(new LevelObjectSpot(true), 7, 2);
            level.addObject(new LevelObjectMine(-3), 8, 2);
            level.addObject(new LevelObjectMine(-3), 0, 2);
            level.addObject(new LevelObjectSpotBomb(), 0, 4);
            // Ends and balls go through their own calls rather than `addObject`. Here the end
            // takes a direction, whereas levels 4 to 6 pass a `LevelObjectPath` in that slot.
            level.addEnd(new LevelObjectEnd(1), 0, 3, 0, EDirection.DOWN, ESpeedType.NORMAL);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN, true), 2, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP, false), 2, 4);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 7, 0);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 7, 4);
            level.addObject(new LevelObjectArrow(EDirection.DOWN, true), 5, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP, false), 5, 4);
            LevelObject star1 = level.addObject(new LevelObjectStar(), 4, 0);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 6, 2);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 3, 4);
            // Both doors are bronze, matching the bronze key offered through `addInventoryObject`
            // at the end of the method.
            level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 3, 0);
            level.addObject(new LevelObjectDoor(EKeyType.BRONZE), 4, 4);
            // This `addObject` overload adds a third coordinate (0 everywhere in this file), a
            // `LevelObjectPath` and a speed. Its result is not kept, so the next line fetches the
            // object with `getLastObject`.
            level.addObject(new LevelObjectLightning(), 1, 2, 0, new LevelObjectPath("RRRRRRSLLSSSSLSSSLSSLSSS", true), ESpeedType.NORMAL);
            // Must come directly after the lightning is placed. Any `addObject` call inserted
            // between the two lines would make both tips below target a different object.
            LevelObject lightningTip = level.getLastObject();
            level.addBall(new LevelObjectBall(3), 2, 2, 0, EDirection.RIGHT, ESpeedType.NORMAL);
            // Both tips target the lightning and use a `SCENE_LOAD` event tied to that same
            // object. They are added with keys 1_1 and then 1_2.
            level.addTip(new LevelTip(lightningTip, "LEVEL_LIGHTNING_1_1", new LevelEvent(EEventType.SCENE_LOAD, lightningTip)));
            level.addTip(new LevelTip(lightningTip, "LEVEL_LIGHTNING_1_2", new LevelEvent(EEventType.SCENE_LOAD, lightningTip)));
            // In every method `newHints` is called before the `addLevelObject`,
            // `addInventoryObject` and `addHint` calls that follow it. Level 2 calls it twice, and
            // each call begins a separate run of those calls.
            level.newHints();
            level.addLevelObject(star1);
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(coin);
            level.addInventoryObject(new LevelObjectMagnet());
            level.addInventoryObject(new LevelObjectKey(EKeyType.BRONZE));
            // In every method the first `addHint` argument stays below the toolbar's item count
            // (here 2 with three items). The second argument starts at 0 after each `newHints` and
            // never decreases within that run.
            level.addHint(2, 0);
            return level;
        }

        /// <summary>
        /// Passes 8 instead of 9 as the first size, and the placements keep x at 7 or less to
        /// match. This is the only method here that builds two hint runs.
        /// </summary>
        public static Level getLevel02_LightningShield(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(3, 3);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 8, 5, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, true));
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, false));
            level.addObject(new LevelObjectShield(EEnergyType.LIGHTNING), 1, 0);
            // The shield is taken with `getLastObject` right after it is placed. It is used both
            // as the tip target and as an entry in the first hint run.
            LevelObject shieldTip = level.getLastObject();
            level.addObject(new LevelObjectSpot(false), 3, 2);
            level.addObject(new LevelObjectSpot(false), 5, 0);
            LevelObject star1 = level.addObject(new LevelObjectStar(), 7, 0);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 6, 2);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 4, 4);
            LevelObject coin = level.addObject(new LevelObjectCoin(3), 3, 0);
            level.addObject(new LevelObjectSwitch(), 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP, false), 5, 4);
            level.addObject(new LevelObjectArrow(EDirection.LEFT, true), 5, 2);
            // Two lightnings: the one at 1, 2 uses the plain overload with no path, while the one
            // at 3, 4 gets the path "U" with false.
            level.addObject(new LevelObjectLightning(), 1, 2);
            level.addObject(new LevelObjectLightning(), 3, 4, 0, new LevelObjectPath("U", false), ESpeedType.NORMAL);
            // `addTeleports` takes the level followed by `Pos` values whose third coordinate is 0.
            // Two positions are given here and three in level 3.
            LevelFactory.addTeleports(level, new Pos(0, 2, 0), new Pos(7, 2, 0));
            level.addObject(new LevelObjectSpotBomb(), 1, 4);
            level.addEnd(new LevelObjectEnd(1), 0, 4, 0, EDirection.DOWN, ESpeedType.NORMAL);
            level.addBall(new LevelObjectBall(3), 7, 4, 0, EDirection.LEFT, ESpeedType.NORMAL);
            level.addTip(new LevelTip(shieldTip, "LEVEL_LIGHTNING_2_1", new LevelEvent(EEventType.SCENE_LOAD, shieldTip)));
            level.newHints();
            // The first run lists star2, star3, the coin and the shield, but not star1. It offers
            // one spot enabler, with hints (2,0) and (1,1).
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(coin);
            level.addLevelObject(shieldTip);
            level.addInventoryObject(new LevelObjectSpotEnabler());
            level.addHint(2, 0);
            level.addHint(1, 1);

            // The second `newHints` starts another run. It lists all three stars and the coin,
            // offers a spot enabler plus a lightning shield, and its hints reverse the first
            // arguments of the earlier run: (1,0), then (2,1).
            level.newHints();
            level.addLevelObject(star1);
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(coin);
            level.addInventoryObject(new LevelObjectSpotEnabler());
            level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
            level.addHint(1, 0);
            level.addHint(2, 1);
            return level;
        }

        /// <summary>
        /// Passes 9 and 6 as sizes, so y may reach 5. The single hint run offers fire, ice and
        /// lightning shields, and the toolbar here holds four items.
        /// </summary>
        public static Level getLevel03_3Teleports(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            toolbar.addItem(new LevelObjectArrow(EDirection.DOWN));
            toolbar.addItem(new LevelObjectBlockEnergy(1));
            // Places three teleports in one call, at 2, 3, at 4, 0 and at 6, 3.
            LevelFactory.addTeleports(level, new Pos(2, 3, 0), new Pos(4, 0, 0), new Pos(6, 3, 0));
            // `getLastObject(2)` runs right after `addTeleports`, so the object it returns depends
            // on how many objects that call appended. Placing anything between these two lines
            // would move the tip onto another object.
            LevelObject teleportTip = level.getLastObject(2);
            level.addObject(new LevelObjectSpot(true), 2, 0);
            level.addObject(new LevelObjectSpot(false), 6, 0);
            level.addObject(new LevelObjectSpotBomb(), 4, 5);
            level.addEnd(new LevelObjectEnd(1), 4, 4, 0, EDirection.DOWN, ESpeedType.NORMAL);
            LevelObject star1 = level.addObject(new LevelObjectStar(), 4, 1);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 8, 0);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 2, 4);
            LevelObject coin = level.addObject(new LevelObjectCoin(3), 7, 0);
            level.addObject(new LevelObjectSwitch(), 0, 4);
            // The mine gets the one-letter path "D" with false through the same five-argument
            // overload used for moving lightnings.
            level.addObject(new LevelObjectMine(-3), 3, 3, 0, new LevelObjectPath("D", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectFire(), 6, 2);
            level.addObject(new LevelObjectLightning(), 1, 5);
            level.addObject(new LevelObjectLightning(), 6, 5);
            // Ice and snow share cell 8, 4. In every level of this file that places ice, a snow
            // object follows at once on the same coordinates.
            level.addObject(new LevelObjectIce(), 8, 4);
            level.addObject(new LevelObjectSnow(), 8, 4);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 8, 3);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 5);
            level.addObject(new LevelObjectArrow(EDirection.LEFT, true), 2, 5);
            level.addObject(new LevelObjectArrow(EDirection.UP), 0, 5);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 3);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0);
            level.addBall(new LevelObjectBall(3), 4, 3, 0, EDirection.UP, ESpeedType.NORMAL);
            level.addTip(new LevelTip(teleportTip, "LEVEL_LIGHTNING_3_1", new LevelEvent(EEventType.SCENE_LOAD, teleportTip)));
            level.newHints();
            level.addLevelObject(star1);
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(coin);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.FIRE));
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
            // A first argument of 3 stays below the count of four toolbar items set above.
            level.addHint(3, 0);
            return level;
        }

       /// <summary>
       /// Puts a refill on the board with its own path and makes it the subject of the tip. The
       /// toolbar mixes arrows, a plain block and an energy block.
       /// </summary>
       public static Level getLevel04_Refill(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            toolbar.addItem(new LevelObjectBlock());
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, false));
            toolbar.addItem(new LevelObjectBlockEnergy(1));
            LevelObject star1 = level.addObject(new LevelObjectStar(), 8, 0);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 4, 3);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 3, 0);
            LevelObject coin = level.addObject(new LevelObjectCoin(3), 0, 4);
            level.addObject(new LevelObjectSpot(false), 6, 5);
            level.addObject(new LevelObjectSpot(true), 2, 3);
            level.addObject(new LevelObjectArrow(EDirection.LEFT, false), 6, 2);
            level.addObject(new LevelObjectArrow(EDirection.UP, false), 2, 2);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 2, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT, true), 6, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN, true), 6, 3);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 3);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 5);
            level.addObject(new LevelObjectArrow(EDirection.UP, true), 2, 5);
            level.addObject(new LevelObjectLightning(), 4, 2, 0, new LevelObjectPath("UU", true), ESpeedType.NORMAL);
            level.addObject(new LevelObjectLightning(), 4, 5);
            level.addObject(new LevelObjectSpotBomb(), 0, 2);
            // This end takes a `LevelObjectPath` ("U", false) where levels 1 to 3 pass a
            // direction, so it uses the path overload of `addEnd`.
            level.addEnd(new LevelObjectEnd(1), 0, 1, 0, new LevelObjectPath("U", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectSwitch(), 2, 4);
            level.addObject(new LevelObjectRefill(), 8, 5,  0, new LevelObjectPath("U", false), ESpeedType.NORMAL);
            // Captures the refill right after its five-argument placement, since that overload's
            // result is not kept.
            LevelObject refillTip = level.getLastObject();
            level.addBall(new LevelObjectBall(3), 8, 2, 0, EDirection.LEFT, ESpeedType.NORMAL);
            level.addTip(new LevelTip(refillTip, "LEVEL_LIGHTNING_4_1", new LevelEvent(EEventType.SCENE_LOAD, refillTip)));
            level.newHints();
            level.addLevelObject(star1);
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            // The refill is listed with the stars and the coin, so the same object is both the tip
            // target and part of the hint run.
            level.addLevelObject(refillTip);
            level.addLevelObject(coin);
            level.addInventoryObject(new LevelObjectSpotEnabler());
            level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
            level.addHint(2, 0);
            level.addHint(3, 1);
            return level;
        }

        /// <summary>
        /// Passes 9 and 7 as sizes, letting y reach 6. The refill appears in the toolbar, not on
        /// the board, and two ends are placed, each with a path.
        /// </summary>
        public static Level getLevel05_RefillInToolbar(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
            toolbar.addItem(new LevelObjectArrow(EDirection.DOWN));
            toolbar.addItem(new LevelObjectRefill());
            // Reads the refill back from the toolbar, not the level, so this line must stay before
            // the next `addItem`. The tip below therefore targets a toolbar item rather than a
            // board object.
            LevelObject refillTip = toolbar.getLastObject();
            toolbar.addItem(new LevelObjectBlockEnergy(2));
            toolbar.addItem(new LevelObjectArrow(EDirection.DOWN));
            level.addObject(new LevelObjectSpotBomb(), 3, 5);
            level.addObject(new LevelObjectSpotBomb(), 5, 5);
            level.addObject(new LevelObjectSpot(false), 3, 2);
            level.addObject(new LevelObjectSpot(false), 5, 0);
            // The first end has a sixteen-letter path with true. The second, at 8, 6, has "LLLL"
            // with false.
            level.addEnd(new LevelObjectEnd(1), 1, 4, 0, new LevelObjectPath("LRRRRRRRRLLLLLLL", true), ESpeedType.NORMAL);
            level.addEnd(new LevelObjectEnd(1), 8, 6, 0, new LevelObjectPath("LLLL", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectSwitch(), 5, 2);
            level.addObject(new LevelObjectSwitch(), 0, 5);
            // The mine moves along "UDDU" with true, using the same overload as the ends.
            level.addObject(new LevelObjectMine(-3), 2, 1, 0, new LevelObjectPath("UDDU", true), ESpeedType.NORMAL);
            level.addObject(new LevelObjectLightning(), 1, 0);
            level.addObject(new LevelObjectLightning(), 7, 2, 0, new LevelObjectPath("UU", true), ESpeedType.NORMAL);
            level.addObject(new LevelObjectArrow(EDirection.UP), 8, 2);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT, true), 0, 2);
            LevelObject coin = level.addObject(new LevelObjectCoin(3), 4, 1);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 0, 6);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 4, 0);
            LevelObject star4 = level.addObject(new LevelObjectStar(), 4, 5);
            level.addBall(new LevelObjectBall(3), 1, 2, 0, EDirection.RIGHT, ESpeedType.NORMAL);
            // The only tip in this file that passes an `EPointerType` as a fourth argument, HAND.
            // Its target is the toolbar refill captured above.
            level.addTip(new LevelTip(refillTip, "LEVEL_LIGHTNING_5_1", new LevelEvent(EEventType.SCENE_LOAD, refillTip), EPointerType.HAND));
            level.newHints();
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(star4);
            level.addLevelObject(coin);
            level.addInventoryObject(new LevelObjectSpotEnabler());
            level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
            level.addInventoryObject(new LevelObjectMagnet());
            // With four toolbar items, the first arguments 3 and 1 both stay within range, and the
            // second arguments count 0 then 1.
            level.addHint(3, 0);
            level.addHint(1, 1);
            return level;
        }

        /// <summary>
        /// Introduces board blocks and removers placed with an extra number, and starts the run of
        /// levels 6 to 9 that call `setNeedGems(true)` straight after construction.
        /// </summary>
        public static Level getLevel06_RemoverBlock(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
            level.setNeedGems(true);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            toolbar.addItem(new LevelObjectBlockEnergy(2));
            toolbar.addItem(new LevelObjectArrow(EDirection.UP, true));
            // This `addObject` overload takes one more number after the third coordinate. Across
            // this file it is 1 or 2.
            level.addObject(new LevelObjectBlock(), 4, 3, 0, 1);
            // Each of the three captures here must follow its own `addObject` call directly, or
            // the tips would target the wrong objects.
            LevelObject blockTip = level.getLastObject();
            level.addObject(new LevelObjectRemover(false), 0, 1, 0, 1);
            LevelObject remover1Tip = level.getLastObject();
            level.addObject(new LevelObjectRemover(true), 8, 1, 0, 1);
            LevelObject remover2Tip = level.getLastObject();
            // The three ends sit at 2, 3, at 3, 2 and at 3, 4, next to the spot bomb at 3, 3 on
            // three sides, and each gets its own path with true.
            level.addEnd(new LevelObjectEnd(1), 2, 3, 0, new LevelObjectPath("L", true), ESpeedType.NORMAL);
            level.addEnd(new LevelObjectEnd(1), 3, 2, 0, new LevelObjectPath("UU", true), ESpeedType.NORMAL);
            level.addEnd(new LevelObjectEnd(1), 3, 4, 0, new LevelObjectPath("DD", true), ESpeedType.NORMAL);
            level.addObject(new LevelObjectSpotBomb(), 3, 3);
            level.addObject(new LevelObjectSpot(true), 8, 3);
            level.addObject(new LevelObjectSpot(true), 5, 0);
            level.addObject(new LevelObjectSwitch(), 5, 3);
            LevelObject star1 = level.addObject(new LevelObjectStar(), 0, 4);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 4, 6);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 7, 0);
            LevelObject coin = level.addObject(new LevelObjectCoin(3), 7, 2);
            level.addObject(new LevelObjectFire(), 2, 0);
            level.addObject(new LevelObjectLightning(), 2, 6);
            level.addObject(new LevelObjectLightning(), 8, 4);
            // The refill moves with path "D" and false, while the lightnings here stay put.
            level.addObject(new LevelObjectRefill(), 6, 5, 0, new LevelObjectPath("D", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN, false), 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT, true), 0, 6);
            level.addObject(new LevelObjectArrow(EDirection.UP, true), 8, 6);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 5, 6);
            level.addBall(new LevelObjectBall(3), 6, 3, 0, EDirection.LEFT, ESpeedType.NORMAL);
            level.addTip(new LevelTip(blockTip, "LEVEL_LIGHTNING_6_1", new LevelEvent(EEventType.SCENE_LOAD, blockTip)));
            // This tip takes two targets, both removers, but its `SCENE_LOAD` event is tied to
            // `blockTip`, the target of the first tip. Level 8's two-target tip ties its event to
            // its first target instead.
            level.addTip(new LevelTip(remover1Tip, remover2Tip, "LEVEL_LIGHTNING_6_2", new LevelEvent(EEventType.SCENE_LOAD, blockTip)));
            level.newHints();
            level.addLevelObject(star1);
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(coin);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.FIRE));
            level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
            level.addInventoryObject(new LevelObjectMagnet());
            level.addHint(3, 0);
            level.addHint(0, 1);
            return level;
        }

        /// <summary>
        /// Places no coin, so the hint run lists the three stars plus the direction inverter. It
        /// holds four hints, two with second argument 0.
        /// </summary>
        public static Level getLevel07_DirectionInverter(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 6, 1, ESpeedType.NORMAL, toolbar);
            level.setNeedGems(true);
            toolbar.addItem(new LevelObjectArrow(EDirection.UP));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, true));
            toolbar.addItem(new LevelObjectRefill());
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, false));
            // Two blocks with the extra number 1 are placed symmetrically at 2, 2 and 6, 2, and
            // the removers at 0, 5 and 8, 5 also use 1.
            level.addObject(new LevelObjectBlock(), 2, 2, 0, 1);
            level.addObject(new LevelObjectBlock(), 6, 2, 0, 1);
            level.addObject(new LevelObjectSpot(true), 2, 0);
            level.addObject(new LevelObjectSpot(true), 4, 0);
            level.addObject(new LevelObjectSpot(false), 6, 0);
            level.addObject(new LevelObjectFire(), 0, 3);
            level.addObject(new LevelObjectIce(), 8, 3);
            level.addObject(new LevelObjectSnow(), 8, 3);
            level.addObject(new LevelObjectLightning(), 4, 5);
            level.addObject(new LevelObjectArrow(EDirection.DOWN, false), 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN, true), 8, 0);
            level.addObject(new LevelObjectRemover(false), 0, 5, 0, 1);
            level.addObject(new LevelObjectRemover(false), 8, 5, 0, 1);
            LevelObject star1 = level.addObject(new LevelObjectStar(), 6, 5);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 4, 4);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 8, 1);
            level.addObject(new LevelObjectDirectionInverter(), 6, 4);
            // The inverter is captured for both the tip and the hint run, so nothing may be placed
            // between it and this line.
            LevelObject direction = level.getLastObject();
            level.addObject(new LevelObjectSpotBomb(), 2, 4);
            level.addEnd(new LevelObjectEnd(1), 2, 5, 0, EDirection.DOWN, ESpeedType.NORMAL);
            level.addBall(new LevelObjectBall(3), 4, 3, 0, EDirection.UP, ESpeedType.NORMAL);
            level.addTip(new LevelTip(direction, "LEVEL_LIGHTNING_7_1", new LevelEvent(EEventType.SCENE_LOAD, direction)));
            level.newHints();
            level.addLevelObject(star1);
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(direction);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
            level.addInventoryObject(new LevelObjectSpotEnabler());
            // Hints (0,0) and (2,0) share second argument 0, then (1,1) and (3,2) follow, keeping
            // it non-decreasing.
            level.addHint(0, 0);
            level.addHint(2, 0);
            level.addHint(1, 1);
            level.addHint(3, 2);
            return level;
        }

        /// <summary>
        /// Puts a silver key on the board, pairs blocks with removers whose extra numbers differ,
        /// and offers a direction inverter in the inventory.
        /// </summary>
        public static Level getLevel08_UseDirectionInverterSilverKey(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
            level.setNeedGems(true);
            // All four toolbar arrows here carry the boolean flag, true for up and down and false
            // for left and right.
            toolbar.addItem(new LevelObjectArrow(EDirection.UP, true));
            toolbar.addItem(new LevelObjectArrow(EDirection.DOWN, true));
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT, false));
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT, false));
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.UP), 8, 4);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 8, 3);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 6, 1);
            level.addObject(new LevelObjectArrow(EDirection.LEFT), 6, 5);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 1, 1);
            level.addObject(new LevelObjectArrow(EDirection.UP), 1, 5);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 1, 3);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 8, 0);
            level.addObject(new LevelObjectSwitch(), 8, 1);
            level.addObject(new LevelObjectFire(), 3, 5);
            level.addObject(new LevelObjectIce(), 5, 3);
            level.addObject(new LevelObjectSnow(), 5, 3);
            // Two teleports, at 3, 3 and 6, 0, without capturing either for a tip.
            LevelFactory.addTeleports(level, new Pos(3, 3, 0), new Pos(6, 0, 0));
            level.addObject(new LevelObjectKey(EKeyType.SILVER), 0, 2);
            // The silver key is placed on the board instead of being offered in the inventory, and
            // it is captured so it can serve as a tip target and be listed in the hint run.
            LevelObject keyTip = level.getLastObject();
            level.addObject(new LevelObjectBlock(), 0, 3, 0, 1);
            // Remover with extra number 2 next to the block at 0, 3, which has 1. At 6, 6 and 8, 6
            // the numbers are reversed: the block has 2 and the remover 1.
            level.addObject(new LevelObjectRemover(false), 0, 4, 0, 2);
            LevelObject remover1Tip = level.getLastObject();
            level.addObject(new LevelObjectLightning(), 3, 1);
            level.addObject(new LevelObjectSpot(true), 4, 0);
            level.addObject(new LevelObjectSpot(true), 4, 6);
            level.addObject(new LevelObjectSpot(false), 6, 3);
            level.addObject(new LevelObjectMine(-3), 2, 0, 0, new LevelObjectPath("DD", false), ESpeedType.NORMAL);
            level.addObject(new LevelObjectBlock(), 6, 6, 0, 2);
            level.addObject(new LevelObjectRemover(false), 8, 6, 0, 1);
            LevelObject remover2Tip = level.getLastObject();
            level.addObject(new LevelObjectSpotBomb(), 0, 6);
            level.addEnd(new LevelObjectEnd(1), 1, 6, 0, EDirection.DOWN, ESpeedType.NORMAL);
            LevelObject star1 = level.addObject(new LevelObjectStar(), 2, 4);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 7, 6);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 5, 1);
            LevelObject coin = level.addObject(new LevelObjectCoin(3), 8, 2);
            level.addBall(new LevelObjectBall(3), 4, 4, 0, EDirection.RIGHT, ESpeedType.NORMAL);
            level.addTip(new LevelTip(keyTip, "LEVEL_LIGHTNING_8_1", new LevelEvent(EEventType.SCENE_LOAD, keyTip)));
            // The targets are ordered `remover2Tip` then `remover1Tip`, and the event is tied to
            // `remover2Tip`, the first target.
            level.addTip(new LevelTip(remover2Tip, remover1Tip, "LEVEL_LIGHTNING_8_2", new LevelEvent(EEventType.SCENE_LOAD, remover2Tip)));
            level.newHints();
            level.addLevelObject(star1);
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(keyTip);
            level.addLevelObject(coin);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.LIGHTNING));
            level.addInventoryObject(new LevelObjectSpotEnabler());
            level.addInventoryObject(new LevelObjectDirectionInverter());
            // Three hints with second arguments 0, 1 and 2, and first arguments 1, 3 and 0, all
            // below the four toolbar items.
            level.addHint(1, 0);
            level.addHint(3, 1);
            level.addHint(0, 2);
            return level;
        }

        /// <summary>
        /// Places a silver door on the board and offers the matching silver key only through the
        /// inventory, together with an ice shield and a magnet.
        /// </summary>
        public static Level getLevel09_UseSilverKey(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Toolbar toolbar = new Toolbar(4, 4);
            Level level = new Level(levelId, LevelFactory.LEVEL_SIZES, 9, 7, 1, ESpeedType.NORMAL, toolbar);
            level.setNeedGems(true);
            toolbar.addItem(new LevelObjectArrow(EDirection.LEFT));
            toolbar.addItem(new LevelObjectArrow(EDirection.RIGHT));
            toolbar.addItem(new LevelObjectRefill());
            toolbar.addItem(new LevelObjectBlockEnergy(1));
            level.addObject(new LevelObjectDoor(EKeyType.SILVER), 7, 6);
            // Only the door is captured, for the single tip. The key exists solely as an inventory
            // entry below.
            LevelObject doorTip = level.getLastObject();
            level.addObject(new LevelObjectBlock(), 0, 6, 0, 1);
            level.addObject(new LevelObjectRemover(false), 0, 2, 0, 1);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 4, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 8, 0);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 4, 6);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 0, 6);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT), 2, 0);
            level.addObject(new LevelObjectArrow(EDirection.DOWN, true), 2, 1);
            level.addObject(new LevelObjectArrow(EDirection.DOWN), 6, 1);
            level.addObject(new LevelObjectArrow(EDirection.RIGHT, true), 2, 5);
            level.addObject(new LevelObjectArrow(EDirection.LEFT, false), 6, 5);
            level.addObject(new LevelObjectSpot(true), 5, 3);
            level.addObject(new LevelObjectSpot(true), 0, 3);
            LevelFactory.addTeleports(level, new Pos(0, 5, 0), new Pos(8, 3, 0));
            // Ice and snow again share one cell, 2, 3, while fire stands alone at 6, 3.
            level.addObject(new LevelObjectIce(), 2, 3);
            level.addObject(new LevelObjectSnow(), 2, 3);
            level.addObject(new LevelObjectFire(), 6, 3);
            level.addObject(new LevelObjectLightning(), 4, 5, 0, new LevelObjectPath("UU", true), ESpeedType.NORMAL);
            LevelObject coin = level.addObject(new LevelObjectCoin(3), 8, 4);
            LevelObject star2 = level.addObject(new LevelObjectStar(), 7, 0);
            LevelObject star3 = level.addObject(new LevelObjectStar(), 3, 6);
            LevelObject star4 = level.addObject(new LevelObjectStar(), 1, 0);
            level.addObject(new LevelObjectSpotBomb(), 8, 6);
            level.addEnd(new LevelObjectEnd(1), 8, 5, 0, EDirection.DOWN, ESpeedType.NORMAL);
            level.addBall(new LevelObjectBall(3), 4, 1, 0, EDirection.LEFT, ESpeedType.NORMAL);
            level.addTip(new LevelTip(doorTip, "LEVEL_LIGHTNING_9_1", new LevelEvent(EEventType.SCENE_LOAD, doorTip)));
            level.newHints();
            level.addLevelObject(star2);
            level.addLevelObject(star3);
            level.addLevelObject(star4);
            level.addLevelObject(coin);
            level.addInventoryObject(new LevelObjectShield(EEnergyType.ICE));
            level.addInventoryObject(new LevelObjectMagnet());
            level.addInventoryObject(new LevelObjectKey(EKeyType.SILVER));
            // A single hint, (1,0), with the first argument below the four toolbar items.
            level.addHint(1, 0);
            return level;
        }
    }
}
