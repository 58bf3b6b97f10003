/*
 * Tracks the player's owned level items and their numbered new-item slots, and holds static gem
 * reward tables and tier functions. Items in currentObjects are checked against a Level by apply,
 * which takes matching objects, and the tips that reference them, out of the level. Items in the
 * new-item list fill 1-based slots, capped by maxNewObjects. Item identity in the lookups is the
 * item ID from LevelObjectsInfos.getItemId, so different instances of the same kind of item count
 * as equal.
 */
namespace model
{
	using System.Collections.Generic;
	
    public sealed class Inventory
    {
    	// total number of coins
    	public static readonly int MAX_COINS = 999;
    	public static readonly int MAX_PURSHASE_COINS = 500;
    	
    	
    	public static readonly GemsInfo GET_FIRE_WORLD_GEMS = new GemsInfo(1, 1, 1, 1);
    	public static readonly GemsInfo GET_ICE_WORLD_GEMS = new GemsInfo(10, 10, 10, 10);
    	public static readonly GemsInfo GET_LIGHTNING_WORLD_GEMS = new GemsInfo(25, 25, 20, 20);
    	public static readonly GemsInfo GET_WATER_WORLD_GEMS = new GemsInfo(40, 40, 30, 30);
    	public static readonly GemsInfo DAILY_GIFT_MAX_GEMS = new GemsInfo(3, 3, 4, 4);
    	public static readonly GemsInfo GEMS_VIDEO_REWARD_UPTO_6_LEVELS = new GemsInfo(3, 3, 5, 5);
    	/// <summary>
    	/// Holds the same values as the up-to-6 tier, so finishing 7 to 15 levels pays the same as
    	/// 0 to 6.
    	/// </summary>
    	public static readonly GemsInfo GEMS_VIDEO_REWARD_UPTO_15_LEVELS = new GemsInfo(3, 3, 5, 5);
    	public static readonly GemsInfo GEMS_VIDEO_REWARD_UPTO_24_LEVELS = new GemsInfo(4, 4, 6, 6);
    	public static readonly GemsInfo GEMS_VIDEO_REWARD_UPTO_33_LEVELS = new GemsInfo(4, 4, 7, 7);
    	public static readonly GemsInfo GEMS_VIDEO_REWARD_MORETHAN_33_LEVELS = new GemsInfo(5, 5, 8, 8);
    	public static readonly GemsInfo FACEBOOK_LIKE_GEMS = new GemsInfo(5, 5, 10, 10);
    	
    	// gems for hint of index taken from array
    	public static readonly GemsInfo[] GET_HINTS_GEMS = new GemsInfo[] {
    		new GemsInfo(0,0,0,0), new GemsInfo(2,2,1,1), new GemsInfo(3,3,2,2), new GemsInfo(4,4,3,3), new GemsInfo(5,5,4,4)
    	};
    	// gems for item of index taken from array
    	public static readonly GemsInfo[] GET_TOOLBAR_ITEM_GEMS = new GemsInfo[] {
    		new GemsInfo(0,0,0,0), new GemsInfo(2,2,2,2), new GemsInfo(5,5,5,5), new GemsInfo(5,5,5,5), new GemsInfo(10,10,10,10)
    	};
    	
    	/// <summary>
    	/// Index 0 holds an all-zero entry, as in the hint and toolbar tables above.
    	/// </summary>
    	public static readonly GemsInfo[] GET_LEVEL_GEMS = new GemsInfo[] {
    		new GemsInfo(0,0,0,0), new GemsInfo(5,5,5,5), new GemsInfo(5,5,5,5), new GemsInfo(5,5,5,5), new GemsInfo(5,5,5,5)
    	};
    	
    	public static readonly int GET_SHIELD_ALL_GEMS = 0;
    	
    	public static readonly string GET_FIRE_WORLD_NAME = "GFW";
    	public static readonly string GET_ICE_WORLD_NAME = "GIW";
    	public static readonly string GET_LIGHTNING_WORLD_NAME = "GLW";
    	public static readonly string GET_WATER_WORLD_NAME = "GWW";
    	public static readonly string GET_SHIELD_ALL_NAME = "GSA";
    	public static readonly string GET_TOOLBAR_ITEM_NAME = "GTI";
    	public static readonly string GET_LEVEL_NAME = "GLV";
    	
    
    	/// <summary>
    	/// These shared instances are only passed to isCurrentObject, which uses them to look up an
    	/// item ID.
    	/// </summary>
    	private static readonly LevelObjectLight LEVEL_OBJECT_LIGHT = new LevelObjectLight();
    	private static readonly LevelObjectRoofViewer LEVEL_OBJECT_ROOF_VIEWER = new LevelObjectRoofViewer();
    	private static readonly LevelObjectMagnet LEVEL_OBJECT_MAGNET = new LevelObjectMagnet();
    
    	
        private readonly List<LevelObject> currentObjects;
        /// <summary>
        /// Entries may be null: a null is an empty slot left by padding or by clearNewObject.
        /// </summary>
        private readonly List<LevelObject> newObjects;
		private int maxNewObjects;

        public Inventory()
        {
        	// initial values
        	maxNewObjects = 10;
        	
            currentObjects = new List<LevelObject>(20);
            // The 10 is only the starting capacity; the list starts with zero entries and grows as
            // slots are filled or padded.
            newObjects = new List<LevelObject>(maxNewObjects);
        }
        
        /// <summary>
        /// The existing list is not trimmed, so slots already beyond a lowered limit stay in place.
        /// </summary>
        public void setMaxNewObjects(int maxNewObjects)
        {
        	this.maxNewObjects = maxNewObjects;
        }
        
        public int getMaxNewObjects()
        {
        	return maxNewObjects;
        }

        public void addCurrentObject(LevelObject levelObject)
        {
            if (levelObject != null)
            {
                currentObjects.Add(levelObject);
            }
        }
        
        /// <summary>
        /// slotId is 1-based. A slotId above maxNewObjects is ignored without any error.
        /// </summary>
        public void addNewObject(LevelObject levelObject, int slotId)
        {
        	if (slotId > maxNewObjects) {
        		return;
        	}
            // resize so slotId -1 is the last element
            while (newObjects.Count < slotId) {
                newObjects.Add(null);
            }
            newObjects[slotId - 1] = levelObject;
        }
        
        /// <summary>
        /// A null slot is reused before the list grows. If there is no null slot and the list
        /// already holds maxNewObjects entries, the item is dropped without any error.
        /// </summary>
        public void addNewObject(LevelObject levelObject)
        {
            // add at first empty slot
            bool addNew = true;
            for (int i = 0; i < newObjects.Count; i++) {
                if (newObjects[i] == null) {
                    newObjects[i] = levelObject;
                    addNew = false;
                    break;
                }
            }
            // or add new if collection is upto max size
            if (addNew && newObjects.Count < maxNewObjects) {
                newObjects.Add(levelObject);
            }
        }
        
        /// <summary>
        /// The slot becomes null but the count stays the same, so the next addNewObject without a
        /// slot fills this position first.
        /// </summary>
        public void clearNewObject(int slotId)
        {
            newObjects[slotId - 1] = null;
        }

        /// <summary>
        /// Removes from the level every object that matches an owned item on both getType and
        /// equalsItemType, along with its tips.
        /// </summary>
        public void apply(Level level)
        {
            if (currentObjects.Count == 0)
            {
                // With nothing owned, the method returns before level.removeObjects is called.
                return;
            }
            for (int i = 0; i < level.getLevelObjects().Count; i++)
            {
                LevelObject levelObject = level.getLevelObjects()[i];
                for (int j = 0; j < currentObjects.Count; j++)
                {
                    LevelObject pickupLevelObject = currentObjects[j];
                    if (pickupLevelObject != null && pickupLevelObject.getType() == levelObject.getType() && pickupLevelObject.equalsItemType(levelObject))
                    {
                        // The break stops the inner loop after the first owned match, so each
                        // level object is passed to removeObject at most once.
                        level.removeObject(levelObject);
                        removeTip(level, levelObject);
                        break;
                    }
                }
            }
            // This runs once, after every matching object has already been passed to removeObject
            // during the scan.
            level.removeObjects();
        }

        /// <summary>
        /// Deletes every tip whose object list contains the given object, not only the first such
        /// tip.
        /// </summary>
        private void removeTip(Level level, LevelObject levelObject)
        {
            if (level.getTips() == null || level.getTips().getTips() == null)
            {
                return;
            }
            for (int i = 0; i < level.getTips().getTips().Count; i++)
            {
                LevelTip levelTip = (LevelTip) level.getTips().getTips()[i];
                if (levelTip != null && levelTip.getLevelObjects() != null && levelTip.getLevelObjects().Contains(levelObject))
                {
                    level.getTips().getTips().RemoveAt(i);
                    // RemoveAt shifts the later tips down by one, so the index is stepped back to
                    // check the tip that moved into this position.
                    i--;
                }
            }
        }

        public List<LevelObject> getCurrentObjects()
        {
            return currentObjects;
        }

        public List<LevelObject> getNewObjects()
        {
            return newObjects;
        }

        /// <summary>
        /// This checks the count only, so owned entries that are null still count.
        /// </summary>
        public bool hasCurrentObjects()
        {
            return currentObjects.Count > 0;
        }
        
        /// <summary>
        /// This counts slots, not items: after resizeNewObjects pads with nulls, this returns true
        /// even when every slot is empty.
        /// </summary>
        public bool hasNewObjects()
        {
            return(newObjects.Count > 0);
        }

        public string getItemId(LevelObject levelObject)
        {
            return LevelObjectsInfos.getItemId(levelObject, false);
        }

        /// <summary>
        /// Matches by item ID, not by reference. An owned object whose ID is null never matches.
        /// </summary>
        public bool isCurrentObject(LevelObject levelObject)
        {
            string itemId = getItemId(levelObject);
            for (int i = 0; i < currentObjects.Count; i++)
            {
                string curItemId = getItemId(currentObjects[i]);
                if (curItemId != null && curItemId.Equals(itemId))
                {
                    return true;
                }
            }
            return false;
        }

        public bool isNewObject(LevelObject levelObject)
        {
            return getNewObject(levelObject) != null;
        }

        /// <summary>
        /// Returns the stored slot object, not the argument, so callers get the instance held in
        /// the slot.
        /// </summary>
        public LevelObject getNewObject(LevelObject levelObject)
        {
            string itemId = getItemId(levelObject);
            for (int i = 0; i < newObjects.Count; i++)
            {
                LevelObject obj = newObjects[i];
                string objItemId = getItemId(obj);
                if (objItemId != null && objItemId.Equals(itemId))
                {
                    return obj;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Always sets the limit to 3, replacing any value given to setMaxNewObjects.
        /// </summary>
        public void computeMaxNewObjects()
        {
        	maxNewObjects = 3;
        }

        public bool isCurrentLevelObjectLight()
        {
            return isCurrentObject(LEVEL_OBJECT_LIGHT);
        }

        public bool isCurrentLevelObjectRoofViewer()
        {
            return isCurrentObject(LEVEL_OBJECT_ROOF_VIEWER);
        }

        public bool isCurrentLevelObjectMagnet()
        {
            return isCurrentObject(LEVEL_OBJECT_MAGNET);
        }

        public void activeNewObjects()
        {
            for (int i = 0; i < newObjects.Count; i++)
            {
                LevelObject newObject = newObjects[i];
                if (newObject != null)
                {
                    newObject.setActive(true);
                }
            }
        }

        /// <summary>
        /// Pads the list with nulls up to the new limit but never shrinks it: a list that already
        /// holds 10 entries keeps all 10.
        /// </summary>
        public void resizeNewObjects()
        {
            // resize new objects
            computeMaxNewObjects();
            while (newObjects.Count < maxNewObjects)
            {
                newObjects.Add(null);
            }
        }

        /// <summary>
        /// Each tier's bound is inclusive. For example, 24 finished levels returns the up-to-24
        /// value, and 25 returns the up-to-33 value.
        /// </summary>
        public static int getVideoRewardGems(int levelFinishCount)
        {
            if (levelFinishCount <= 6)
            {
                return GEMS_VIDEO_REWARD_UPTO_6_LEVELS.getGems();
            }
            if (levelFinishCount <= 15)
            {
                return GEMS_VIDEO_REWARD_UPTO_15_LEVELS.getGems();
            }
            if (levelFinishCount <= 24)
            {
                return GEMS_VIDEO_REWARD_UPTO_24_LEVELS.getGems();
            }
            if (levelFinishCount <= 33)
            {
                return GEMS_VIDEO_REWARD_UPTO_33_LEVELS.getGems();
            }
            return GEMS_VIDEO_REWARD_MORETHAN_33_LEVELS.getGems();
        }
        
        /// <summary>
        /// Clamps the count between 0 and DAILY_GIFT_MAX_GEMS.getGems(). A negative or zero count
        /// returns 0, a count above the cap returns the cap, and a count in between is returned
        /// unchanged.
        /// </summary>
        public static int getDailyGiftGems(int newLevelsFinished)
        {
            if (newLevelsFinished > DAILY_GIFT_MAX_GEMS.getGems())
            {
                return DAILY_GIFT_MAX_GEMS.getGems();
            }
            if (newLevelsFinished > 0)
            {
                return newLevelsFinished;
            }
            return 0;
        }
    }
}
