/*
 * Builds a playable Level from a numeric id by handing the id to one of five world-specific
 * factories, then readies the result against the player's inventory and gem shop. The public
 * getLevel turns id 0 into the default id and activates new inventory objects. It then calls the
 * private dispatcher and, if a level came back, stamps the id on it and runs prepare. prepare
 * calls the level's own preparation and, only when the caller asks for a complete build, numbers
 * the level's tip texts within their groups. The addTeleports overloads are helpers for level
 * builders: they link two, three or four teleports and place them on the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using model;
using UnityEngine;
using UnityEngine.UI;

namespace scene
{
    public class LevelFactory
    {
        /// <summary>
        /// Public and not readonly, so other code can change which level an id of 0 resolves to.
        /// The value 6 maps to the tutorial gems level in the dispatcher.
        /// </summary>
        public static int DEFAULT_LEVEL_ID = 6;

        /// <summary>
        /// Fixed at NORMAL and readonly, so it cannot be reassigned at runtime.
        /// </summary>
        public static readonly ELevelSizes LEVEL_SIZES = ELevelSizes.NORMAL;

        /// <summary>
        /// Every other member is static, so an instance carries no state.
        /// </summary>
        public LevelFactory()
        {
        }

        /// <summary>
        /// Returns null when the id maps to no level, for example 43 or any negative id. In that
        /// case no preparation happens. Trace: levelId 0 becomes 6 and builds the tutorial gems
        /// level. setLevelId(6) is applied and prepare runs; tips are numbered only if complete is
        /// true.
        /// </summary>
        public static Level getLevel(Inventory gameInventory, List<string> gemShop, int levelId, bool complete)
        {
            // Only 0 is replaced. Negative ids pass through unchanged and the dispatcher returns
            // null for them.
            if(levelId==0)
            {
                levelId = DEFAULT_LEVEL_ID;
            }
            if(gameInventory!=null)
            {
                // This runs before the builder and before prepare, so both see the inventory after
                // activation. A null inventory skips this call but is still passed to the builders
                // and to prepare.
                gameInventory.activeNewObjects();
            }
            Level level = getLevel(levelId, gameInventory, gemShop);
            #region Number in front of levels
            // A null level skips both setLevelId and prepare. Only ids 1 to 42 produce a level, so
            // levelId > 0 always holds when levelObj is non-null. setLevelId then overwrites
            // whatever id the builder stored with the requested id.
            Action<Level> processLevelsWithNumbers = delegate (Level levelObj)
            {
                if (levelObj != null)
                {
                    if (levelId > 0)
                    {
                        levelObj.setLevelId(levelId);
                    }
                    prepare(levelObj, gameInventory, gemShop, complete);
                    return;
                }
            };
            processLevelsWithNumbers(level);
            #endregion
            return level;
        }

        /// <summary>
        /// Ids map by range: 1–6 tutorial, 7–15 fire, 16–24 ice, 25–33 lightning, 34–42 water. Each
        /// world starts its own if chain, but the ranges do not overlap, so at most one builder
        /// runs per call.
        /// </summary>
        private static Level getLevel(int levelId, Inventory gameInventory, List<string> gemShop)
        {
            Level level = null;
            if (levelId == 1)
            {
                level = LevelFactoryTutorial.getLevel01_FirstArrowSpot(levelId, gameInventory, gemShop);
            }
            else if (levelId == 2)
            {
                level = LevelFactoryTutorial.getLevel02_Teleport(levelId, gameInventory, gemShop);
            }
            else if (levelId == 3)
            {
                level = LevelFactoryTutorial.getLevel03_Block(levelId, gameInventory, gemShop);
            }
            else if (levelId == 4)
            {
                level = LevelFactoryTutorial.getLevel04_BronzeKey(levelId, gameInventory, gemShop);
            }
            else if (levelId == 5)
            {
                level = LevelFactoryTutorial.getLevel05_Door(levelId, gameInventory, gemShop);
            }
            else if (levelId == 6)
            {
                level = LevelFactoryTutorial.getLevel06_Gems(levelId, gameInventory, gemShop);
            }
            // This is a fresh if rather than else if. Ids 1–6 can never match here, so an
            // assignment made above is not overwritten.
            if (levelId == 7)
            {
                level = LevelFactoryFire.getLevel01_EnergyFire(levelId, gameInventory, gemShop);
            }
            else if (levelId == 8)
            {
                level = LevelFactoryFire.getLevel02_Mine(levelId, gameInventory, gemShop);
            }
            else if (levelId == 9)
            {
                level = LevelFactoryFire.getLevel03_Shield(levelId, gameInventory, gemShop);
            }
            else if (levelId == 10)
            {
                level = LevelFactoryFire.getLevel04_RotationArrow(levelId, gameInventory, gemShop);
            }
            else if (levelId == 11)
            {
                level = LevelFactoryFire.getLevel05_MovableObject(levelId, gameInventory, gemShop);
            }
            else if (levelId == 12)
            {
                level = LevelFactoryFire.getLevel06_Magnet(levelId, gameInventory, gemShop);
            }
            else if (levelId == 13)
            {
                level = LevelFactoryFire.getLevel07_UseMagnet(levelId, gameInventory, gemShop);
            }
            else if (levelId == 14)
            {
                level = LevelFactoryFire.getLevel08_BlockInToolbar(levelId, gameInventory, gemShop);
            }
            else if (levelId == 15)
            {
                level = LevelFactoryFire.getLevel09_2Enemies(levelId, gameInventory, gemShop);
            }
            // Same pattern as the fire chain: an independent if whose id range is disjoint from
            // the other chains.
            if (levelId == 16)
            {
                level = LevelFactoryIce.getLevel01_Ice(levelId, gameInventory, gemShop);
            }
            else if (levelId == 17)
            {
                level = LevelFactoryIce.getLevel02_IceShield(levelId, gameInventory, gemShop);
            }
            else if (levelId == 18)
            {
                level = LevelFactoryIce.getLevel03_Switch(levelId, gameInventory, gemShop);
            }
            else if (levelId == 19)
            {
                level = LevelFactoryIce.getLevel04_RotatingArrowInToolbar(levelId, gameInventory, gemShop);
            }
            else if (levelId == 20)
            {
                level = LevelFactoryIce.getLevel05_2Spots1Enemy(levelId, gameInventory, gemShop);
            }
            else if (levelId == 21)
            {
                level = LevelFactoryIce.getLevel06_2Spots(levelId, gameInventory, gemShop);
            }
            else if (levelId == 22)
            {
                level = LevelFactoryIce.getLevel07_BlockNColisions(levelId, gameInventory, gemShop);
            }
            else if (levelId == 23)
            {
                level = LevelFactoryIce.getLevel08_SpotEnabler(levelId, gameInventory, gemShop);
            }
            else if (levelId == 24)
            {
                level = LevelFactoryIce.getLevel09_BlockNColisionsInTollbar(levelId, gameInventory, gemShop);
            }
            // An independent chain for ids 25–33; no earlier branch can have matched these ids.
            if (levelId == 25)
            {
                level = LevelFactoryLightning.getLevel01_Lightning(levelId, gameInventory, gemShop);
            }
            else if (levelId == 26)
            {
                level = LevelFactoryLightning.getLevel02_LightningShield(levelId, gameInventory, gemShop);
            }
            else if (levelId == 27)
            {
                level = LevelFactoryLightning.getLevel03_3Teleports(levelId, gameInventory, gemShop);
            }
            else if (levelId == 28)
            {
                level = LevelFactoryLightning.getLevel04_Refill(levelId, gameInventory, gemShop);
            }
            else if (levelId == 29)
            {
                level = LevelFactoryLightning.getLevel05_RefillInToolbar(levelId, gameInventory, gemShop);
            }
            else if (levelId == 30)
            {
                level = LevelFactoryLightning.getLevel06_RemoverBlock(levelId, gameInventory, gemShop);
            }
            else if (levelId == 31)
            {
                level = LevelFactoryLightning.getLevel07_DirectionInverter(levelId, gameInventory, gemShop);
            }
            else if (levelId == 32)
            {
                level = LevelFactoryLightning.getLevel08_UseDirectionInverterSilverKey(levelId, gameInventory, gemShop);
            }
            else if (levelId == 33)
            {
                level = LevelFactoryLightning.getLevel09_UseSilverKey(levelId, gameInventory, gemShop);
            }
            // An independent chain for ids 34–42. Any id outside 1–42 leaves level at its initial
            // null.
            if (levelId == 34)
            {
                level = LevelFactoryWater.getLevel01_Water(levelId, gameInventory, gemShop);
            }
            else if (levelId == 35)
            {
                level = LevelFactoryWater.getLevel02_WaterShield(levelId, gameInventory, gemShop);
            }
            else if (levelId == 36)
            {
                level = LevelFactoryWater.getLevel03_Roof(levelId, gameInventory, gemShop);
            }
            else if (levelId == 37)
            {
                level = LevelFactoryWater.getLevel04_Fan(levelId, gameInventory, gemShop);
            }
            else if (levelId == 38)
            {
                level = LevelFactoryWater.getLevel05_4TeleportsCycle(levelId, gameInventory, gemShop);
            }
            else if (levelId == 39)
            {
                level = LevelFactoryWater.getLevel06_GoldKey(levelId, gameInventory, gemShop);
            }
            else if (levelId == 40)
            {
                level = LevelFactoryWater.getLevel07_UseGoldKey(levelId, gameInventory, gemShop);
            }
            else if (levelId == 41)
            {
                level = LevelFactoryWater.getLevel08_MegaShield(levelId, gameInventory, gemShop);
            }
            else if (levelId == 42)
            {
                level = LevelFactoryWater.getLevel09_UseMegaShield(levelId, gameInventory, gemShop);
            }
            // Null here means the id had no mapping. The public getLevel passes that null back to
            // its caller.
            return level;
        }

        /// <summary>
        /// The level's own prepare runs first, so computeTips reads the tips as they stand after
        /// preparation.
        /// </summary>
        private static void prepare(Level level, Inventory gameInventory, List<string> gemShop, bool complete)
        {
            level.prepare(gameInventory, gemShop);
            if (complete)
            {
                computeTips(level);
            }
        }

        /// <summary>
        /// Two passes. The first groups the Texts objects by their group name, keeping the order of
        /// the tip list. The second gives each text its 1-based position in its group and the group
        /// size. Example: tips A and B in group g, C in h, D with no group. A becomes 1 of 2, B 2
        /// of 2, C 1 of 1, and D is left untouched.
        /// </summary>
        private static void computeTips(Level level)
        {
            Tips tips = level.getTips();
            // Having no Tips object or no tip list is a normal case, and the method returns
            // without changes.
            if (tips == null || tips.getTips() == null)
            {
                return;
            }
            IDictionary<string, List<Texts>> textsPerGroup = new Dictionary<string, List<Texts>>();
            for (int i = 0; i < tips.getTips().Count; i++)
            {
                Tip tip = tips.getTips()[i];
                if (tip == null)
                {
                    continue;
                }
                string textKey = tip.getTextKey();
                // The numbering is written onto the Texts objects that TextsManager returns for
                // each key, not onto the Tip.
                Texts text = TextsManager.getTexts(textKey);
                string group = text.getGroup();
                // Texts with a null or empty group take no part in numbering and keep whatever
                // step values they already had.
                if (group == null || string.Empty.Equals(group))
                {
                    continue;
                }
                // ContainsKey is checked first because the dictionary indexer throws for a missing
                // key.
                List<Texts> groupTexts = textsPerGroup.ContainsKey(group) ? textsPerGroup[group] : null;
                if (groupTexts == null)
                {
                    groupTexts = new List<Texts>();
                    textsPerGroup.Add(group, groupTexts);
                }
                groupTexts.Add(text);
            }

            // Numbering waits until every tip is grouped, so setMaxStep receives the final group
            // size rather than a running count.
            foreach (string group in textsPerGroup.Keys)
            {
                List<Texts> texts = textsPerGroup[group];
                for (int i = 0; i < texts.Count; i++)
                {
                    Texts text = texts[i];
                    text.setCurrentStep(i + 1);
                    text.setMaxStep(texts.Count);
                }
            }
        }

        /// <summary>
        /// The two teleports are linked to each other, each pointing to the other. If the
        /// coordinates are fractional, the (int) casts truncate toward zero, so 2.7 lands on cell
        /// 2.
        /// </summary>
        public static void addTeleports(Level level, Pos pos1, Pos pos2)
        {

            LevelObjectTeleport levelObject1;
            LevelObjectTeleport levelObject2;

            levelObject1 = new LevelObjectTeleport(true);
            levelObject2 = new LevelObjectTeleport(true);

            // Both links are set before placement, so each object is already paired when addObject
            // receives it.
            levelObject1.setOther(levelObject2);
            levelObject2.setOther(levelObject1);

            level.addObject(levelObject1, (int)pos1.getX(), (int)pos1.getY(), (int)pos1.getZ());
            level.addObject(levelObject2, (int)pos2.getX(), (int)pos2.getY(), (int)pos2.getZ());


        }
        /// <summary>
        /// The setOther links form a one-way cycle 1→2→3→1. Unlike the two-teleport overload, no
        /// teleport points back to the one that targets it.
        /// </summary>
        public static void addTeleports(Level level, Pos pos1, Pos pos2, Pos pos3)
        {
            LevelObjectTeleport levelObject1;
            LevelObjectTeleport levelObject2;
            LevelObjectTeleport levelObject3;

            levelObject1 = new LevelObjectTeleport(true);
            levelObject2 = new LevelObjectTeleport(true);
            levelObject3 = new LevelObjectTeleport(true);

            levelObject1.setOther(levelObject2);
            levelObject2.setOther(levelObject3);
            levelObject3.setOther(levelObject1);

            level.addObject(levelObject1, (int)pos1.getX(), (int)pos1.getY(), (int)pos1.getZ());
            level.addObject(levelObject2, (int)pos2.getX(), (int)pos2.getY(), (int)pos2.getZ());
            level.addObject(levelObject3, (int)pos3.getX(), (int)pos3.getY(), (int)pos3.getZ());
        }
        /// <summary>
        /// Same cycle as the three-teleport version, extended to 1→2→3→4→1. The argument order of
        /// the positions decides which teleport targets which.
        /// </summary>
        public static void addTeleports(Level level, Pos pos1, Pos pos2, Pos pos3, Pos pos4)
        {
            LevelObjectTeleport levelObject1;
            LevelObjectTeleport levelObject2;
            LevelObjectTeleport levelObject3;
            LevelObjectTeleport levelObject4;

            levelObject1 = new LevelObjectTeleport(true);
            levelObject2 = new LevelObjectTeleport(true);
            levelObject3 = new LevelObjectTeleport(true);
            levelObject4 = new LevelObjectTeleport(true);

            levelObject1.setOther(levelObject2);
            levelObject2.setOther(levelObject3);
            levelObject3.setOther(levelObject4);
            levelObject4.setOther(levelObject1);

            level.addObject(levelObject1, (int)pos1.getX(), (int)pos1.getY(), (int)pos1.getZ());
            level.addObject(levelObject2, (int)pos2.getX(), (int)pos2.getY(), (int)pos2.getZ());
            level.addObject(levelObject3, (int)pos3.getX(), (int)pos3.getY(), (int)pos3.getZ());
            level.addObject(levelObject4, (int)pos4.getX(), (int)pos4.getY(), (int)pos4.getZ());
        }
    }
}
