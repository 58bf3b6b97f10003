/*
 * Persists player progress and settings in Unity PlayerPrefs through one static class. Typed load
 * and save helpers map each value to a short key constant, and comma-separated strings hold sets
 * such as enabled items, shown hints and gem-shop purchases. Every public accessor first calls
 * checkConfigsInited, which loads the version number and several values into static fields on the
 * first call of the process. Later getters return either a cached field or a fresh PlayerPrefs
 * read, depending on the value. Setters update the cache where one exists and write through with
 * an immediate PlayerPrefs.Save.
 */
using model;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace scene
{
    internal sealed class Configs
    {
        /// <summary>
        /// Stored under VERSION_NUMBER_NAME on first load; a saved value is only ever raised to
        /// this number, never lowered.
        /// </summary>
        private static int configVersion = 1;
        /// <summary>
        /// These defaults serve both as field initializers and as the fallback when a key is absent
        /// from storage.
        /// </summary>
        private static bool defSoundOn = true;
        private static bool defInventoryUsed = false;

        // Default values.
        private static bool soundOn = defSoundOn;
        /// <summary>
        /// Cached copies filled by checkConfigsInited. Only some getters return these. Gems won,
        /// total coins and counters such as the levels end count are read from PlayerPrefs on every
        /// call instead.
        /// </summary>
        private static bool inventoryUsed = defInventoryUsed;
        private static int gemsWon = 0;
        private static int retrySerieCount = 0;
        private static int alreadyRated = 0;
        private static int pubShowCount = 0;
        private static int facebookSharePromptCount = 0;
        /// <summary>
        /// Number of levels with a nonzero finished code, recomputed by computeLevelsFinishedCount
        /// and never stored itself.
        /// </summary>
        private static int levelsFinishedCount = 0;
        private static bool facebookAlreadyLiked = false;
        private static bool bannerRemoved = false;

        /// <summary>
        /// PlayerPrefs key names. Several act as prefixes with a level id, solution id or code
        /// appended, so renaming one makes previously stored values unreachable.
        /// </summary>
        private static String LEVELS_FINISHED_NAME = "LF";
        private static String ITEMS_ENABLED_NAME = "IE";
        private static String ITEMS_SELECTED_NAME = "IS";
        private static String GEM_SHOP_ITEMS_NAME = "GS";
        private static String TOTAL_COINS_NAME = "TC";
        private static String INVENTORY_USED_NAME = "IU";
        private static String GEMS_WON_NAME = "GW";
        private static String MENU_HINTS_NAME = "MH";
        private static String LEVELS_START_COUNT_NAME = "LS";
        private static String LEVELS_END_COUNT_NAME = "LE";
        private static String LAST_LAUNCH_NAME = "LL";
        private static String LAST_LAUNCH_LEVELS_END_COUNT_NAME = "LC";
        private static String CURRENT_PACK_NAME = "CP";
        private static String LEVELS_HINTS_NAME = "LH";
        private static String RETRY_SERIE_COUNT_NAME = "RC";
        private static String ALREADY_RATED_NAME = "AR";
        private static String GAME_IDS_PUB_PRESSED_NAME = "GI";
        private static String PUB_SHOW_COUNT_NAME = "PS";
        private static String FACEBOOK_SHARE_PROMPT_COUNT_NAME = "FS";
        private static String FACEBOOK_ALREADY_LIKED_NAME = "FL";
        private static String BANNER_REMOVED_NAME = "BR";
        private static String ANALYTICS_EVENT_SENT_NAME = "AE";
        private static String CODE_USED_NAME = "CU";
        private static String VERSION_NUMBER_NAME = "VN";
        private static String SOUND_ON_NAME = "OS";

        /// <summary>
        /// Set once the lazy load has run, and it stays true for the rest of the process, including
        /// after reset.
        /// </summary>
        private static Boolean loaded = false;

        /// <summary>
        /// All state and members are static, so an instance carries nothing.
        /// </summary>
        public Configs()
        {
        }

        private static void checkConfigsInited(bool saving)
        {
            if (loaded)
            {
                return;
            }

            // Set before any loading so that the getGemsWon and setBannerRemoved calls below,
            // which call back into this method, return at once instead of recursing.
            loaded = true;

            // Versioning: always increment the version number when something changes in the config stuffs.
            int versionNumber = loadInt(VERSION_NUMBER_NAME, 0);

            // If version number is lower than current, store the current one.
            if (versionNumber < configVersion)
            {
                // Example: a save holding 0, or no key at all, is upgraded to 1; a save already at
                // 1 or higher is left as is.
                saveInt(VERSION_NUMBER_NAME, configVersion);
            }

            soundOn = loadBool(SOUND_ON_NAME, defSoundOn);
            inventoryUsed = loadBool(INVENTORY_USED_NAME, defInventoryUsed);
            gemsWon = loadInt(GEMS_WON_NAME, 0);
            alreadyRated = loadInt(ALREADY_RATED_NAME, 0);
            retrySerieCount = loadInt(RETRY_SERIE_COUNT_NAME, 0);
            pubShowCount = loadInt(PUB_SHOW_COUNT_NAME, 0);
            facebookSharePromptCount = loadInt(FACEBOOK_SHARE_PROMPT_COUNT_NAME, 0);
            facebookAlreadyLiked = loadBool(FACEBOOK_ALREADY_LIKED_NAME, false);
            bannerRemoved = loadBool(BANNER_REMOVED_NAME, false);

            // Scans every level key once, so that getLevelsFinishedCount has a value from the
            // start.
            computeLevelsFinishedCount();

            // On the Windows store build the banner is removed at load once cumulative gems won
            // reach 200: 199 keeps it, 200 removes it. This check runs only here, so crossing 200
            // mid-session is not picked up by it until the next load.
            if (Constants.STORE == EStores.WindowsStore)
            {
                // Remove banner if needed.
                if (Configs.getGemsWon() >= 200)
                {
                    Configs.setBannerRemoved(true);
                }
            }
            else if (Constants.DEBUG && Constants.STORE == EStores.AppleAppStore)
            {
                // Debug builds for the Apple store always hide the banner.
                Configs.setBannerRemoved(true);
            }
        }

        /// <summary>
        /// Wipes all saved data and rewrites defaults. Mode 1 also fakes completion of every level
        /// before LevelFactory.DEFAULT_LEVEL_ID, replaying each level's rewards and purchases. Any
        /// other mode stops after the defaults.
        /// </summary>
        internal static void reset(int mode)
        {
            // Forces the one-time load before the wipe, so it does not run later against emptied
            // storage. Cached values that are not rewritten below, such as soundOn, keep their
            // loaded value in memory.
            Configs.checkConfigsInited(true);

            // Delete all configs.
            PlayerPrefs.DeleteAll();

            // Writes a zeroed entry for every level in every pack: an empty finished entry, plus
            // the hint counter for the bare id and for solutions 1 to 3, matching the keys
            // getLevelSolutionHints builds.
            for (int packIndex = 0; packIndex < Levels.LEVELS_PACKS.Length; packIndex++)
            {
                foreach (int levelId in Levels.LEVELS_PACKS[packIndex])
                {
                    Configs.saveString(Configs.LEVELS_FINISHED_NAME + levelId, String.Empty);
                    Configs.saveInt(Configs.LEVELS_HINTS_NAME + levelId, 0);
                    Configs.saveInt(Configs.LEVELS_HINTS_NAME + levelId + "_1", 0);
                    Configs.saveInt(Configs.LEVELS_HINTS_NAME + levelId + "_2", 0);
                    Configs.saveInt(Configs.LEVELS_HINTS_NAME + levelId + "_3", 0);
                }
            }
            // Recounts after the level entries were rewritten.
            computeLevelsFinishedCount();

            Configs.saveInt(Configs.TOTAL_COINS_NAME, 0);
            Configs.saveInt(Configs.ALREADY_RATED_NAME, 0);
            Configs.saveInt(Configs.GEMS_WON_NAME, 0);
            Configs.resetRetrySerieCount();
            Configs.saveString(Configs.GAME_IDS_PUB_PRESSED_NAME, String.Empty);
            Configs.setPubShowCount(0);
            Configs.setAlreadyRated(0);
            Configs.setFacebookSharePromptCount(0);
            Configs.setFacebookAlreadyLiked(false);
            Configs.saveInt(Configs.LEVELS_START_COUNT_NAME, 0);
            Configs.saveInt(Configs.LEVELS_END_COUNT_NAME, 0);
            Configs.saveInt(Configs.LAST_LAUNCH_LEVELS_END_COUNT_NAME, 0);
            Configs.setBannerRemoved(false);
            // Starting enabled-items list, stored as comma-separated ids.
            Configs.saveString(Configs.ITEMS_ENABLED_NAME, "S1,S2,S3");
            Configs.saveString(Configs.ITEMS_SELECTED_NAME, String.Empty);
            Configs.setInventoryUsed(false);
            // The in-memory inventory and gem-shop lists held by GameFlow are cleared to match the
            // wiped storage.
            GameFlow.inventory.getCurrentObjects().Clear();
            GameFlow.inventory.getNewObjects().Clear();
            Configs.saveString(Configs.MENU_HINTS_NAME, String.Empty);
            Configs.saveString(Configs.LAST_LAUNCH_NAME, String.Empty);
            Configs.saveString(Configs.GEM_SHOP_ITEMS_NAME, String.Empty);
            GameFlow.gemShop.Clear();

            // Mark every level before the default level as finished.
            if (mode == 1)
            {
                // This +10 and the -10 after the loop give the running total a margin. A level
                // whose gem costs exceed its coins can then dip up to 10 below the previous total
                // without addTotalCoins clamping it at zero. As a positive amount it also counts
                // toward gems won, which the final subtraction does not undo.
                Configs.addTotalCoins(10);
                // Example: with a default level id of 12, levels 1 to 11 are replayed in order.
                int lastLevelId = LevelFactory.DEFAULT_LEVEL_ID - 1;
                // Starts at 1, so pack 1 never triggers the pack-change block below; only later
                // packs are bought and marked current.
                int currentPackId = 1;
                for (int levelId = 1; levelId <= lastLevelId; levelId++)
                {
                    if (levelId == 1)
                    {
                        Configs.setMenuHintShowed(SceneMainMenuManager.HINT_CODE_PLAY);
                        Configs.setMenuHintShowed(SceneMainMenuManager.HINT_CODE_GIFT);
                        Configs.setMenuHintShowed(SceneMainMenuManager.HINT_CODE_FACEBOOK);
                        Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_TUTORIAL);
                        Configs.setMenuHintShowed(SceneLevelsManager.HINT_CODE);
                        Configs.setMenuHintShowed(SceneLevelEndManager.HINT_CODE_BUTTON_NEXT_HAND);
                    }
                    // Inventory use is marked once the replay passes the first inventory level.
                    if (levelId == Levels.FIRST_INVENTORY_LEVEL + 1)
                    {
                        Configs.setInventoryUsed(true);
                    }
                    // A null inventory and null list are passed; only the level's objects, toolbar
                    // and gem requirement are read below.
                    model.Level level = LevelFactory.getLevel((model.Inventory)null, (List<String>)null, levelId, false);
                    int packId = Levels.getPackId(level.getLevelId());
                    if (packId != currentPackId)
                    {
                        currentPackId = packId;
                        Configs.setCurrentPackId(packId);
                        // A pack that costs no gems is only marked current, not bought.
                        int gemsNeeded = GemShop.gemsNeededForPack(packId);
                        if (gemsNeeded > 0)
                        {
                            GemShop.buyPack(packId);
                        }
                        if (packId == 2)
                        {
                            Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_FIRE);
                        }
                        else if (packId == 3)
                        {
                            Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_ICE);
                        }
                        else if (packId == 4)
                        {
                            Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_LIGHTNING);
                        }
                        else if (packId == 5)
                        {
                            Configs.setMenuHintShowed(ScenePacksManager.HINT_CODE_WATER);
                        }
                    }
                    // levelCoins nets the level's coin rewards against its gem-shop costs.
                    // Example: coins totalling 15 with one inactive toolbar item costing 5 adds
                    // 10.
                    int levelCoins = 0;
                    List<model.LevelObject> levelObjects = level.getLevelObjects();
                    for (int i = 0; i < levelObjects.Count; i++)
                    {
                        model.LevelObject levelObject = levelObjects[i];
                        if (levelObject.getType() == model.ELevelObjectType.COIN)
                        {
                            model.LevelObjectCoin coin = (model.LevelObjectCoin)levelObject;
                            levelCoins += coin.getTotal();
                        }
                        // Inventory objects, coins and stars unlock their item ids; an object with
                        // a null or empty id is skipped.
                        if (levelObject.isInventory() || levelObject.getType() == model.ELevelObjectType.COIN || levelObject.getType() == model.ELevelObjectType.STAR)
                        {
                            string itemId = model.LevelObjectsInfos.getItemId(levelObject, false);
                            if (itemId != null && itemId.Length > 0)
                            {
                                Configs.setStringElement(Configs.ITEMS_ENABLED_NAME, itemId);
                            }
                        }
                    }
                    // Recorded as 3 stars with all objects collected, which stores code 23.
                    Configs.setLevelFinishedCode(levelId, 3, true);
                    // Each inactive toolbar item is treated as bought: its pack's price is
                    // deducted and the purchase is recorded under the toolbar prefix plus the
                    // level id. Prices are indexed by packId - 1, so pack ids start at 1.
                    foreach (model.LevelObject toolbarItem in level.getToolbar().getItems())
                    {
                        if (!toolbarItem.isActive())
                        {
                            levelCoins -= model.Inventory.GET_TOOLBAR_ITEM_GEMS[packId - 1].getGems();
                            Configs.setStringElement(Configs.GEM_SHOP_ITEMS_NAME, model.Inventory.GET_TOOLBAR_ITEM_NAME + levelId);
                        }
                    }
                    // A level that needs gems is treated as unlocked by purchase in the same way.
                    if (level.isNeedGems())
                    {
                        levelCoins -= model.Inventory.GET_LEVEL_GEMS[packId - 1].getGems();
                        Configs.setStringElement(Configs.GEM_SHOP_ITEMS_NAME, model.Inventory.GET_LEVEL_NAME + levelId);
                    }
                    Configs.addTotalCoins(levelCoins);
                }
                Configs.addTotalCoins(-10);
            }
        }

        private static Boolean loadBool(String key, Boolean defaultValue)
        {
            // Booleans are stored as the ints 1 and 0; any other stored int reads as false.
            return (PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1);
        }

        private static void saveBool(String key, Boolean value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            // Each write is flushed at once with PlayerPrefs.Save, here and in the other save
            // helpers.
            PlayerPrefs.Save();
        }

        private static int loadInt(String key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        private static void saveInt(String key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        private static string loadString(String key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        private static void saveString(String key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Tests membership of a whole element in a comma-separated list. With A,B,C stored, B
        /// matches via the middle case and C via the suffix case, while a bare prefix of an element
        /// does not match. Values must not contain commas. A missing key returns false.
        /// </summary>
        private static bool isStringElementSet(String key, string value)
        {
            string strings = loadString(key, null);
            if (strings != null)
            {
                if (strings.Equals(value) || strings.StartsWith(value + ",") || strings.EndsWith("," + value) || strings.Contains("," + value + ","))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends value only when it is absent, so the list behaves as a set. A missing or empty
        /// list becomes value alone: starting empty, adding A then B then A gives A,B.
        /// </summary>
        private static void setStringElement(String key, string value)
        {
            if (!isStringElementSet(key, value))
            {
                string strings = loadString(key, null);
                if (strings != null && strings.Length > 0)
                {
                    strings = strings + "," + value;
                }
                else
                {
                    strings = value;
                }
                saveString(key, strings);
            }
        }

        public static bool isSoundOn()
        {
            checkConfigsInited(false);
            return soundOn;
        }

        public static void setSoundOn(bool soundOn)
        {
            checkConfigsInited(true);
            Configs.soundOn = soundOn;
            saveBool(SOUND_ON_NAME, Configs.soundOn);
        }

        public static bool isInventoryUsed()
        {
            checkConfigsInited(false);
            return inventoryUsed;
        }

        public static void setInventoryUsed(bool inventoryUsed)
        {
            checkConfigsInited(true);
            Configs.inventoryUsed = inventoryUsed;
            saveBool(INVENTORY_USED_NAME, Configs.inventoryUsed);
        }

        internal static int getGemsWon()
        {
            checkConfigsInited(false);
            // Reads storage on each call rather than the cached gemsWon field.
            return loadInt(GEMS_WON_NAME, 0);
        }

        /// <summary>
        /// Only addTotalCoins calls this, and only with positive amounts, so gems won is a running
        /// total of coins ever earned. A result below zero is stored as 0, and an unchanged total
        /// skips the write.
        /// </summary>
        private static void addGemsWon(int gemsToAdd)
        {
            if (gemsToAdd == 0)
            {
                return;
            }
            int gemsWon = getGemsWon();
            int newGemsWon = gemsWon + gemsToAdd;
            if (newGemsWon > Int32.MaxValue)
            {
                newGemsWon = Int32.MaxValue;
            }
            else if (newGemsWon < 0)
            {
                newGemsWon = 0;
            }
            if (newGemsWon == gemsWon)
            {
                return;
            }
            checkConfigsInited(true);
            saveInt(GEMS_WON_NAME, newGemsWon);
        }

        internal static int getLevelsEndCount()
        {
            checkConfigsInited(false);
            return loadInt(LEVELS_END_COUNT_NAME, 0);
        }

        internal static void incrementLevelsEndCount()
        {
            // Reads through the getter, which also triggers the lazy load, then stores the value
            // plus one.
            int levelsEndCount = getLevelsEndCount();
            checkConfigsInited(true);
            saveInt(LEVELS_END_COUNT_NAME, levelsEndCount + 1);
        }

        internal static int getLaunchLevelsEndCount()
        {
            checkConfigsInited(false);
            return loadInt(LAST_LAUNCH_LEVELS_END_COUNT_NAME, 0);
        }

        internal static void setLaunchLevelsEndCount(int endCount)
        {
            checkConfigsInited(true);
            saveInt(LAST_LAUNCH_LEVELS_END_COUNT_NAME, endCount);
        }

        internal static Boolean isLevelFinished(int levelId)
        {
            checkConfigsInited(false);
            // A level counts as finished when its code is above 0; setLevelFinishedCode describes
            // the encoding.
            int levelCode = getLevelFinishedCode(levelId);
            return (levelCode > 0);
        }

        internal static Boolean isLevelAllObjectsCollected(int levelId)
        {
            checkConfigsInited(false);
            int levelCode = getLevelFinishedCode(levelId);
            return (levelCode >= 20);
        }

        internal static int getLevelFinishedStarsCount(int levelId)
        {
            checkConfigsInited(false);
            int levelCode = getLevelFinishedCode(levelId);
            // Decodes the star count: code 23 gives 3, code 12 gives 2, and 0 (unfinished) gives
            // 0.
            return levelCode >= 20 ? levelCode - 20 : levelCode >= 10 ? levelCode - 10 : 0;
        }

        private static int getLevelFinishedCode(int levelId)
        {
            checkConfigsInited(false);
            return loadInt(LEVELS_FINISHED_NAME + levelId, 0);
        }

        /// <summary>
        /// Encodes the result as 10 plus the stars, plus 10 more when all objects were collected.
        /// Example: 2 stars without all objects gives 12, and 3 stars with all of them gives 23.
        /// Decoding assumes starsCount stays below 10. The finished count is recomputed after every
        /// write.
        /// </summary>
        internal static void setLevelFinishedCode(int levelId, int starsCount, bool allObjectsCollected)
        {
            checkConfigsInited(true);
            saveInt(LEVELS_FINISHED_NAME + levelId, starsCount + (allObjectsCollected ? 10 : 0) + 10);
            computeLevelsFinishedCount();
        }

        /// <summary>
        /// Returns the cached count without triggering the lazy load, so it reflects the last run
        /// of computeLevelsFinishedCount.
        /// </summary>
        internal static int getLevelsFinishedCount()
        {
            return Configs.levelsFinishedCount;
        }

        /// <summary>
        /// Counts the levels in every pack whose stored code is above 0, with one PlayerPrefs read
        /// per level.
        /// </summary>
        private static void computeLevelsFinishedCount()
        {
            levelsFinishedCount = 0;
            for (int packIndex = 0; packIndex < Levels.LEVELS_PACKS.Length; packIndex++)
            {
                foreach (int levelId in Levels.LEVELS_PACKS[packIndex])
                {
                    if (loadInt(LEVELS_FINISHED_NAME + levelId, 0) > 0)
                    {
                        levelsFinishedCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the given inventory and gem-shop list from storage, clearing them first.
        /// Enabled items become current objects, the selected list fills numbered slots, and
        /// gem-shop names are copied as stored.
        /// </summary>
        internal static void loadItems(model.Inventory inventory, List<String> gemShop)
        {
            checkConfigsInited(false);
            inventory.getCurrentObjects().Clear();
            inventory.getNewObjects().Clear();
            gemShop.Clear();
            String items = loadString(ITEMS_ENABLED_NAME, null);
            if (items != null && items.Length > 0)
            {
                String[] itemsId = items.Split(",".ToCharArray());
                for (int i = 0; i < itemsId.Length; i++)
                {
                    inventory.addCurrentObject(model.LevelObjectsInfos.getLevelObject(itemsId[i]));
                }
            }
            // Runs after the current objects are added and before the slots are filled.
            inventory.computeMaxNewObjects();
            items = loadString(ITEMS_SELECTED_NAME, null);
            if (items != null && items.Length > 0)
            {
                // Slot ids are 1-based list positions, and an empty entry keeps its slot as null.
                // Example: stored ,B gives slot 1 empty and slot 2 holding B.
                int slotId = 0;
                foreach (String itemId in items.Split(",".ToCharArray()))
                {
                    slotId++;
                    if (itemId != null && itemId.Length > 0)
                    {
                        inventory.addNewObject(model.LevelObjectsInfos.getLevelObject(itemId), slotId);
                    }
                    else
                    {
                        inventory.addNewObject(null, slotId);
                    }
                }
            }
            items = loadString(GEM_SHOP_ITEMS_NAME, null);
            if (items != null && items.Length > 0)
            {
                String[] itemsName = items.Split(",".ToCharArray());
                for (int i = 0; i < itemsName.Length; i++)
                {
                    gemShop.Add(itemsName[i]);
                }
            }
        }

        internal static void setItemEnabled(model.LevelObject levelObject)
        {
            checkConfigsInited(true);
            setStringElement(ITEMS_ENABLED_NAME, model.LevelObjectsInfos.getItemId(levelObject, false));
        }

        /// <summary>
        /// Replaces the whole stored selection, keeping duplicates. A null becomes an empty entry:
        /// objects A, null, B are stored as A,,B, which loadItems reads back into slots 1 to 3.
        /// </summary>
        internal static void setItemsSelected(List<model.LevelObject> levelObjects)
        {
            checkConfigsInited(true);
            // First reset the selection.
            string items = String.Empty;
            // Iterate the selection: every slot keeps its place, empty or not.
            for (int i = 0; i < levelObjects.Count; i++)
            {
                model.LevelObject levelObject = levelObjects[i];
                if (i > 0)
                {
                    items += ",";
                }
                if (levelObject != null)
                {
                    items += model.LevelObjectsInfos.getItemId(levelObject, false);
                }
            }
            saveString(ITEMS_SELECTED_NAME, items);
        }

        internal static void setGemShopItemEnabled(string name)
        {
            checkConfigsInited(true);
            setStringElement(GEM_SHOP_ITEMS_NAME, name);
        }

        internal static void setMenuHintShowed(string menuHint)
        {
            checkConfigsInited(true);
            setStringElement(MENU_HINTS_NAME, menuHint);
        }

        internal static bool isMenuHintShowed(string menuHint)
        {
            checkConfigsInited(false);
            return isStringElementSet(MENU_HINTS_NAME, menuHint);
        }

        internal static String getLastLaunch()
        {
            checkConfigsInited(false);
            return loadString(LAST_LAUNCH_NAME, String.Empty);
        }

        internal static void setLastLaunch(String today)
        {
            checkConfigsInited(true);
            saveString(LAST_LAUNCH_NAME, today);
        }

        internal static int getTotalCoins()
        {
            checkConfigsInited(false);
            return loadInt(TOTAL_COINS_NAME, 0);
        }

        internal static void addTotalCoins(int coinsToAdd)
        {
            // Adds a signed amount to the stored coin total, clamped to 0..Inventory.MAX_COINS,
            // after adding any positive amount to gems won. Example: a total of 5 plus -10 stores
            // 0. A total already at MAX_COINS plus 3 stays unchanged and skips the write, though
            // gems won still grows.
            if (coinsToAdd == 0)
            {
                return;
            }
            if (coinsToAdd > 0)
            {
                addGemsWon(coinsToAdd);
            }
            int totalCoins = getTotalCoins();
            int newTotalCoins = totalCoins + coinsToAdd;
            if (newTotalCoins > model.Inventory.MAX_COINS)
            {
                newTotalCoins = model.Inventory.MAX_COINS;
            }
            else if (newTotalCoins < 0)
            {
                newTotalCoins = 0;
            }
            if (newTotalCoins == totalCoins)
            {
                return;
            }
            checkConfigsInited(true);
            saveInt(TOTAL_COINS_NAME, newTotalCoins);
        }

        internal static int getCurrentPackId()
        {
            checkConfigsInited(false);
            // Returns 0 when no pack was ever stored.
            return loadInt(CURRENT_PACK_NAME, 0);
        }

        internal static void setCurrentPackId(int packId)
        {
            checkConfigsInited(true);
            saveInt(CURRENT_PACK_NAME, packId);
        }

        internal static int getLevelSolutionHints(int levelId, int solutionId)
        {
            checkConfigsInited(false);
            // The key is the hints prefix, the level id, an underscore and the solution id, so
            // each solution has its own counter.
            return loadInt(LEVELS_HINTS_NAME + levelId + "_" + solutionId, 0);
        }

        internal static void addLevelSolutionHint(int levelId, int solutionId)
        {
            checkConfigsInited(true);
            saveInt(LEVELS_HINTS_NAME + levelId + "_" + solutionId, loadInt(LEVELS_HINTS_NAME + levelId + "_" + solutionId, 0) + 1);
        }

        /// <summary>
        /// Increments the cached counter, persists it and returns the new value;
        /// resetRetrySerieCount sets both back to 0.
        /// </summary>
        public static int addRetrySerieCount()
        {
            checkConfigsInited(true);
            retrySerieCount++;
            saveInt(RETRY_SERIE_COUNT_NAME, retrySerieCount);
            return retrySerieCount;
        }

        public static void resetRetrySerieCount()
        {
            checkConfigsInited(true);
            retrySerieCount = 0;
            saveInt(RETRY_SERIE_COUNT_NAME, retrySerieCount);
        }

        public static int getAlreadyRated()
        {
            checkConfigsInited(false);
            return alreadyRated;
        }

        public static void setAlreadyRated(int alreadyRated)
        {
            checkConfigsInited(true);
            Configs.alreadyRated = alreadyRated;
            saveInt(ALREADY_RATED_NAME, Configs.alreadyRated);
        }

        /// <summary>
        /// Returns null, not an empty list, when nothing is stored. Otherwise it parses each
        /// comma-separated id with Int32.Parse, which throws on a non-numeric entry.
        /// </summary>
        internal static List<int> getGameIdsPubPressed()
        {
            checkConfigsInited(false);
            string strings = loadString(GAME_IDS_PUB_PRESSED_NAME, null);
            if (strings != null && !String.Empty.Equals(strings))
            {
                List<int> gameIds = new List<int>();
                string[] values = strings.Split(",".ToCharArray());
                foreach (string gameIdStr in values)
                {
                    gameIds.Add(Int32.Parse(gameIdStr));
                }
                return gameIds;
            }
            return null;
        }

        internal static void setGameIdPubPressed(int gameId)
        {
            checkConfigsInited(true);
            // Stored as text in a set-like list, so recording the same id twice keeps it once.
            setStringElement(GAME_IDS_PUB_PRESSED_NAME, gameId.ToString());
        }

        public static int getPubShowCount()
        {
            checkConfigsInited(false);
            return pubShowCount;
        }

        public static void setPubShowCount(int pubShowCount)
        {
            checkConfigsInited(true);
            Configs.pubShowCount = pubShowCount;
            saveInt(PUB_SHOW_COUNT_NAME, Configs.pubShowCount);
        }

        public static int getFacebookSharePromptCount()
        {
            checkConfigsInited(false);
            return facebookSharePromptCount;
        }

        public static void setFacebookSharePromptCount(int facebookSharePromptCount)
        {
            checkConfigsInited(true);
            Configs.facebookSharePromptCount = facebookSharePromptCount;
            saveInt(FACEBOOK_SHARE_PROMPT_COUNT_NAME, Configs.facebookSharePromptCount);
        }

        public static bool isFacebookAlreadyLiked()
        {
            checkConfigsInited(false);
            return facebookAlreadyLiked;
        }

        public static void setFacebookAlreadyLiked(bool liked)
        {
            checkConfigsInited(true);
            Configs.facebookAlreadyLiked = liked;
            saveBool(FACEBOOK_ALREADY_LIKED_NAME, Configs.facebookAlreadyLiked);
        }

        public static bool isBannerRemoved()
        {
            checkConfigsInited(false);
            return bannerRemoved;
        }

        public static void setBannerRemoved(bool bannerRemoved)
        {
            checkConfigsInited(true);
            Configs.bannerRemoved = bannerRemoved;
            saveBool(BANNER_REMOVED_NAME, Configs.bannerRemoved);
        }

        internal static bool isAnalyticsEventSent(string code)
        {
            checkConfigsInited(false);
            // One flag per code, stored under the prefix plus the code, and false until set.
            return loadBool(ANALYTICS_EVENT_SENT_NAME + code, false);
        }

        internal static void setAnalyticsEventSent(string code, bool sent)
        {
            checkConfigsInited(true);
            saveBool(ANALYTICS_EVENT_SENT_NAME + code, sent);
        }

        internal static bool isCodeUsed()
        {
            checkConfigsInited(false);
            return loadBool(CODE_USED_NAME, false);
        }

        internal static void setCodeUsed(bool used)
        {
            checkConfigsInited(true);
            saveBool(CODE_USED_NAME, used);
        }
    }
}
