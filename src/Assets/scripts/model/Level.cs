/*
 * Holds one puzzle level laid out on a grid of cols by rows cells with one or more floors, and
 * drives its simulation. Objects come in through the addObject, addBall and addEnd overloads or
 * from toolbar spots. Each is converted to pixel position, stored in the master list and in
 * type-specific lists, indexed by cell, and announced to the activity listener and the
 * LevelObjectAdded event. update runs the registered managers in order until an end flag is set.
 * Removals are queued by removeObject and applied by removeObjects, which also clears the cell
 * index and the cached references. prepare checks ball order, numbers stars and coins, applies the
 * inventory, pauses, and picks the current hint set.
 */
using System;
using System.Collections.Generic;

namespace model
{
    public sealed class Level
    {
        /// <summary>
        /// Numeric id of the level; it also seeds star and coin ids and forms the gem-shop key
        /// checked in applyInventory.
        /// </summary>
        private int levelId;
        /// <summary>
        /// Level-side inventory built by applyInventory; it stays null when no game inventory was
        /// given.
        /// </summary>
        private Inventory inventory;
        /// <summary>
        /// Supplies the cell size in pixels and the pixel speeds for each speed type; updateSpeed
        /// can replace it.
        /// </summary>
        private ELevelSizes levelSizes;

        // Active objects
        private readonly List<LevelObject> levelObjects;
        /// <summary>
        /// Every ball added, in order; removeObjectsAndCheckEndState treats an empty list with
        /// enemies left as a failed level.
        /// </summary>
        private readonly List<LevelObjectBall> levelObjectsBalls;
        /// <summary>
        /// Run in list order by update once per frame, so the order they are added in the
        /// constructor is the per-frame processing order.
        /// </summary>
        private readonly List<LevelManager> levelManagers;
        /// <summary>
        /// Queue filled by removeObject and drained by removeObjects, so objects stay in every list
        /// until that drain runs.
        /// </summary>
        private readonly List<LevelObject> levelObjectsToRemove;
        /// <summary>
        /// Roofs, stars, coins and ice placed in the level, exposed through
        /// getLevelObjectsForDistance.
        /// </summary>
        private readonly List<LevelObject> levelObjectsForDistance;

        /// <summary>
        /// One entry per solution created by newHints; currentSolutionId is a 1-based index into
        /// it, and 0 means no hint set applies.
        /// </summary>
        private readonly List<LevelSolutionHints> hints;
        private int currentSolutionId;
        /// <summary>
        /// Last coin added; getCoin reads its total and returns 0 once it is removed.
        /// </summary>
        private LevelObjectCoin coin;
        /// <summary>
        /// Last added object that has a non-empty item id in LevelObjectsInfos.
        /// </summary>
        private LevelObject inventoryObject;

        /// <summary>
        /// Created lazily by addTip, so it is null until the first tip is added.
        /// </summary>
        private Tips tips;

        // Cells
        private readonly int cols;
        /// <summary>
        /// Number of cell rows; cell ids are computed as row*cols+col.
        /// </summary>
        private readonly int rows;
        /// <summary>
        /// Number of floors; cells are shared across floors, and floor is filtered per object.
        /// </summary>
        private readonly int floors;
        /// <summary>
        /// One entry per cell. An entry is null until addCellObject first puts an object there, and
        /// every lookup must handle that null.
        /// </summary>
        private readonly List<List<LevelObject>> cellLevelObjects; // [row*cols+col]

        // Toolbar
        private Toolbar toolbar;

        // Flags
        private bool endedSuccess;
        /// <summary>
        /// Set by removeObjectsAndCheckEndState when enemies remain but no ball does; together with
        /// endedSuccess it stops update.
        /// </summary>
        private bool endedUnsuccess;
        private bool endAnimation;
        /// <summary>
        /// Enemy most recently removed by removeObjects, kept so callers can read it after it has
        /// left the lists.
        /// </summary>
        private LevelObjectEnd lastEnemy;
        /// <summary>
        /// Ball most recently removed by removeObjects.
        /// </summary>
        private LevelObjectBall lastBall;
        /// <summary>
        /// While true, update does nothing; prepare sets it, and the first unpause before the level
        /// starts triggers inventory start hooks.
        /// </summary>
        private bool paused;
        /// <summary>
        /// Becomes true in update once a manager runs, which ends the one-time start handling in
        /// setPaused.
        /// </summary>
        private bool started;
        /// <summary>
        /// Set when an object is placed from the toolbar.
        /// </summary>
        private bool objectsAdded;
        /// <summary>
        /// First ball added; it decides the active floor and is cleared when that ball is removed.
        /// </summary>
        private LevelObjectBall mainBall;

        // Computations
        private int activeFloor; // last floor of the main ball

        // Speed
        private ESpeedType speed;

        // Energy objects
        private int energyObjectsCount;

        // Gems
        private bool needGems;

        // Listeners
        private ILevelActivity activityListener;

        /// <summary>
        /// Builds a default level of 10 by 10 cells on one floor at normal speed, with no toolbar.
        /// </summary>
        public Level(int levelId) : this(levelId, ELevelSizes.NORMAL, 10, 10, 1, ESpeedType.NORMAL, null)
        {
        }

        /// <summary>
        /// Creates the empty lists, fills the cell index with null entries, and registers the
        /// managers. LevelManagerRemove is registered three times, after collision, after distance
        /// and after objects, so it runs at those three points in every frame.
        /// </summary>
        public Level(int levelId, ELevelSizes levelSizes, int cols, int rows, int floors, ESpeedType speed, Toolbar toolbar)
        {
            this.levelId = levelId;
            this.levelSizes = levelSizes;
            levelObjects = new List<LevelObject>();
            levelObjectsBalls = new List<LevelObjectBall>();
            levelManagers = new List<LevelManager>();
            levelObjectsToRemove = new List<LevelObject>(10);
            levelObjectsForDistance = new List<LevelObject>(10);
            this.hints = new List<LevelSolutionHints>();
            this.speed = speed;
            this.toolbar = toolbar;
            this.cols = cols;
            this.rows = rows;
            this.floors = floors;
            // Capacity alone does not create entries, so the loop below adds cols*rows nulls to
            // allow indexing by cell id.
            cellLevelObjects = new List<List<LevelObject>>(cols * rows);
            for (int i = 0; i < cols * rows; i++)
            {
                cellLevelObjects.Add(null);
            }
            addManager(new LevelManagerColision());
            addManager(new LevelManagerRemove());
            addManager(new LevelManagerMotion());
            addManager(new LevelManagerActivation());
            addManager(new LevelManagerDistance());
            addManager(new LevelManagerRemove());
            addManager(new LevelManagerObjects());
            addManager(new LevelManagerRemove());
        }

        /// <summary>
        /// Places a plain object at a grid cell with no path, no direction, no group and an
        /// undefined speed, which passes the speed check.
        /// </summary>
        public LevelObject addObject(LevelObject levelObject, int col, int row, int floor = 0)
        {
            return addObject(levelObject, col, row, floor, null, EDirection.UNDEFINED, ESpeedType.UNDEFINED, 0);
        }

        /// <summary>
        /// Like the overload above, but tags the object with a group id.
        /// </summary>
        public LevelObject addObject(LevelObject levelObject, int col, int row, int floor, int groupdId)
        {
            return addObject(levelObject, col, row, floor, null, EDirection.UNDEFINED, ESpeedType.UNDEFINED, groupdId);
        }

        /// <summary>
        /// Places an object that follows a path; its initial direction is taken from the path.
        /// </summary>
        public LevelObject addObject(LevelObject levelObject, int col, int row, int floor, LevelObjectPath path, ESpeedType speedType)
        {
            return addObject(levelObject, col, row, floor, path, EDirection.UNDEFINED, speedType, 0);
        }

        /// <summary>
        /// Path placement with a group id as well.
        /// </summary>
        public LevelObject addObject(LevelObject levelObject, int col, int row, int floor, LevelObjectPath path, ESpeedType speedType, int groupId)
        {
            return addObject(levelObject, col, row, floor, path, EDirection.UNDEFINED, speedType, groupId);
        }

        /// <summary>
        /// Checks the object's own type as well as its class and throws for anything but BALL, then
        /// places it with an explicit starting direction.
        /// </summary>
        public LevelObject addBall(LevelObjectBall levelObject, int col, int row, int floor, EDirection direction, ESpeedType speedType)
        {
            if (levelObject.getType() != ELevelObjectType.BALL)
            {
                throw new Exception("Object is not a ball!");
            }
            return addObject(levelObject, col, row, floor, null, direction, speedType, 0);
        }

        /// <summary>
        /// Enemy placement with a fixed direction; the object's type must be ENEMY, or this throws.
        /// </summary>
        public LevelObject addEnd(LevelObjectEnd levelObject, int col, int row, int floor, EDirection direction, ESpeedType speedType)
        {
            if (levelObject.getType() != ELevelObjectType.ENEMY)
            {
                throw new Exception("Object is not an enemy!");
            }
            return addObject(levelObject, col, row, floor, null, direction, speedType, 0);
        }

        /// <summary>
        /// Enemy placement that follows a path; it throws unless the object's type is ENEMY.
        /// </summary>
        public LevelObject addEnd(LevelObjectEnd levelObject, int col, int row, int floor, LevelObjectPath path, ESpeedType speedType)
        {
            if (levelObject.getType() != ELevelObjectType.ENEMY)
            {
                throw new Exception("Object is not an enemy!");
            }
            return addObject(levelObject, col, row, floor, path, EDirection.UNDEFINED, speedType, 0);
        }

        /// <summary>
        /// Converts grid coordinates to pixels by cell size. With a cell size of 10, col 3 and row
        /// 2 become x 30 and y 20. The object is then appended at the end of the object list.
        /// </summary>
        private LevelObject addObject(LevelObject levelObject, int col, int row, int floor, LevelObjectPath path, EDirection direction, ESpeedType speedType, int groupId)
        {
            int levelCellSize = levelSizes.getCellSize();
            return addObjectFromPos(levelObject, col * levelCellSize, row * levelCellSize, floor, path, direction, speedType, groupId, 0);
        }

        /// <summary>
        /// Common placement path. It checks speed, records the object in type-specific caches,
        /// inserts it into the object list at spotId or at the end, sets its position and
        /// attributes, indexes it by cell, and notifies listeners. A spotId of 0 or below means
        /// append.
        /// </summary>
        private LevelObject addObjectFromPos(LevelObject levelObject, int x, int y, int floor, LevelObjectPath path, EDirection direction, ESpeedType speedType, int groupId, int spotId)
        {
            // Only UNDEFINED or the level's own speed type is accepted, so every moving object
            // shares one speed.
            if (speedType != ESpeedType.UNDEFINED && speedType != speed)
            {
                throw new Exception("Speed invalid!");
            }
            if (levelObject.getType() == ELevelObjectType.BALL)
            {
                levelObjectsBalls.Add((LevelObjectBall)levelObject);
                if (mainBall == null)
                {
                    mainBall = (LevelObjectBall)levelObject;
                }
            }
            // Roofs, stars, coins and ice are tracked for distance-based handling.
            if (levelObject.getType() == ELevelObjectType.ROOF || levelObject.getType() == ELevelObjectType.STAR
                || levelObject.getType() == ELevelObjectType.COIN || levelObject.getType() == ELevelObjectType.ICE)
            {
                levelObjectsForDistance.Add(levelObject);
            }
            // Counts fire, ice, lightning, water and mine objects as they are added;
            // hasEnergyObjects reads this count.
            if (levelObject.getType() == ELevelObjectType.FIRE || levelObject.getType() == ELevelObjectType.ICE
                || levelObject.getType() == ELevelObjectType.LIGHTNING || levelObject.getType() == ELevelObjectType.WATER
                || levelObject.getType() == ELevelObjectType.MINE)
            {
                energyObjectsCount++;
            }
            if (levelObject.getType() == ELevelObjectType.COIN)
            {
                coin = (LevelObjectCoin)levelObject;
            }
            String itemId = LevelObjectsInfos.getItemId(levelObject, true);
            if (itemId != null && !String.Empty.Equals(itemId))
            {
                inventoryObject = levelObject;
            }
            // Insertion at a given index lets toolbar objects go right after their spot instead of
            // at the end, which keeps trailing balls last as validate expects.
            if (spotId > 0)
            {
                levelObjects.Insert(spotId, levelObject);
            }
            else
            {
                levelObjects.Add(levelObject);
            }
            int levelCellSize = levelSizes.getCellSize();
            levelObject.setX(x);
            levelObject.setY(y);
            levelObject.setSpeedType(speedType);
            levelObject.setFloor(floor);
            levelObject.setLevel(this);
            levelObject.setToolbar(null);
            levelObject.setPath(path);
            levelObject.setGroupId(groupId);
            // A path, when given, overrides the direction argument.
            if (path != null)
            {
                levelObject.setDirection(path.getCurrentDirection());
            }
            else
            {
                levelObject.setDirection(direction);
            }
            // Balls, spots and roofs are never put in the cell index, so cell lookups and
            // collision checks do not see them.
            if (levelObject.getType() != ELevelObjectType.BALL && levelObject.getType() != ELevelObjectType.SPOT && levelObject.getType() != ELevelObjectType.ROOF)
            {
                // Integer division gives the cell that holds the top-left corner.
                int col = x / levelCellSize;
                int row = y / levelCellSize;
                addCellObject(levelObject, col, row);
                // add border objects
                int dx = x % levelCellSize;
                int dy = y % levelCellSize;
                // An object off-grid horizontally is also listed in the next column, or else, if
                // off-grid vertically, in the next row. With a cell size of 10 and x of 25, col is
                // 2 and dx is 5, so col 3 is added too. Only one axis is handled: when dx > 0, dy
                // is ignored.
                if (dx > 0)
                {
                    addCellObject(levelObject, col + 1, row);
                }
                else if (dy > 0)
                {
                    addCellObject(levelObject, col, row + 1);
                }
            }
            if (activityListener != null)
            {
                activityListener.added(levelObject);
            }
            if (LevelObjectAdded != null)
            {
                LevelObjectAdded(levelObject);
            }
            return levelObject;
        }

        /// <summary>
        /// Appends the object to a cell's list and creates the list on first use. The cell id is
        /// computed without a bounds check.
        /// </summary>
        public void addCellObject(LevelObject levelObject, int col, int row)
        {
            int cellId = cols * row + col;
            List<LevelObject> cellObjects = cellLevelObjects[cellId];
            if (cellObjects == null)
            {
                cellObjects = new List<LevelObject>(5);
                cellLevelObjects[cellId] = cellObjects;
            }
            cellObjects.Add(levelObject);
        }

        /// <summary>
        /// Drains the removal queue. For each object it clears its cell entries, removes it from
        /// the lists and caches, calls its removed hook, and notifies the listener. Returns true
        /// when at least one object was removed.
        /// </summary>
        public Boolean removeObjects()
        {
            Boolean result = false;
            while (levelObjectsToRemove.Count > 0)
            {
                // Reads from the front, so objects are processed in the order removeObject queued
                // them.
                LevelObject levelObject = levelObjectsToRemove[0];
                levelObjectsToRemove.RemoveAt(0);
                removeCellObject(levelObject, levelObject.getCol(), levelObject.getRow());
                // A moving object may also be listed in the cell ahead or behind, so both
                // neighbours along its direction are cleared. removeCellObject ignores cells off
                // the grid.
                if (levelObject.getDirection() != EDirection.UNDEFINED)
                {
                    // remove border
                    int borderCol = getNewCol(levelObject.getCol(), levelObject.getDirection(), false);
                    int borderRow = getNewRow(levelObject.getRow(), levelObject.getDirection(), false);
                    removeCellObject(levelObject, borderCol, borderRow);
                    borderCol = getNewCol(levelObject.getCol(), levelObject.getDirection(), true);
                    borderRow = getNewRow(levelObject.getRow(), levelObject.getDirection(), true);
                    removeCellObject(levelObject, borderCol, borderRow);
                }
                levelObjects.Remove(levelObject);
                levelObject.removed();
                // distance objects
                if (levelObject.getType() == ELevelObjectType.STAR || levelObject.getType() == ELevelObjectType.COIN || levelObject.getType() == ELevelObjectType.ICE)
                {
                    levelObjectsForDistance.Remove(levelObject);
                    // coin is cleared only if the removed coin is the one cached as the last
                    // added.
                    if (levelObject.getType() == ELevelObjectType.COIN && coin == (LevelObjectCoin)levelObject)
                    {
                        coin = null;
                    }
                }
                else if (levelObject.getType() == ELevelObjectType.ENEMY)
                {
                    lastEnemy = (LevelObjectEnd)levelObject;
                }
                else if (levelObject.getType() == ELevelObjectType.BALL)
                {
                    lastBall = (LevelObjectBall)levelObject;
                    levelObjectsBalls.Remove((LevelObjectBall)levelObject);
                    if (mainBall == levelObject)
                    {
                        mainBall = null;
                    }
                }
                else if (inventoryObject == levelObject)
                {
                    inventoryObject = null;
                }
                result = true;
                if (activityListener != null)
                {
                    activityListener.removed(levelObject);
                }
            }
            return result;
        }

        /// <summary>
        /// After any removal, checks for an end state. No enemies left means success and raises
        /// LEVEL_OK. Enemies left with no ball means failure and raises LEVEL_NOK. Otherwise the
        /// flags are unchanged.
        /// </summary>
        public void removeObjectsAndCheckEndState()
        {
            Boolean removed = removeObjects();
            if (removed)
            {
                bool existsEnemies = false;
                for (int i = 0; i < levelObjects.Count; i++)
                {
                    LevelObject levelObject = levelObjects[i];
                    if (levelObject.getType() == ELevelObjectType.ENEMY)
                    {
                        existsEnemies = true;
                        break;
                    }
                }
                if (existsEnemies)
                {
                    endedUnsuccess = levelObjectsBalls.Count == 0;
                    if (endedUnsuccess)
                    {
                        EventsManager.addEvent(new LevelEvent(EEventType.LEVEL_NOK, null));
                    }
                }
                else
                {
                    endedSuccess = true;
                    EventsManager.addEvent(new LevelEvent(EEventType.LEVEL_OK, null));
                }
            }
        }

        /// <summary>
        /// Empties the cell index list itself, so it no longer holds the cols*rows entries that
        /// cell ids index into.
        /// </summary>
        public void removeCellObjects()
        {
            cellLevelObjects.Clear();
        }

        /// <summary>
        /// Turns emptied cell lists back to null, so they look like cells that never held an
        /// object.
        /// </summary>
        public void unsetCellObjectsIfEmpty()
        {
            for (int i = 0; i < cellLevelObjects.Count; i++)
            {
                List<LevelObject> list = cellLevelObjects[i];
                if (list != null && list.Count == 0)
                {
                    cellLevelObjects[i] = null;
                }
            }
        }

        /// <summary>
        /// Silently ignores coordinates off the grid and cells with no list. Removing an object a
        /// cell does not contain has no effect.
        /// </summary>
        public void removeCellObject(LevelObject levelObject, int col, int row)
        {
            if (col < 0 || col >= cols || row < 0 || row >= rows)
                return;
            int cellId = cols * row + col;
            List<LevelObject> cellObjects = cellLevelObjects[cellId];
            if (cellObjects != null)
            {
                cellObjects.Remove(levelObject);
            }
        }

        /// <summary>
        /// Adds the manager to the end of the run order and gives it a back-reference to this
        /// level.
        /// </summary>
        public void addManager(LevelManager levelManager)
        {
            levelManagers.Add(levelManager);
            levelManager.setLevel(this);
        }

        /// <summary>
        /// Runs one frame. Nothing happens once the level has ended, while paused, or during a
        /// transition. Otherwise the managers run in order, and the loop stops right after the
        /// manager that ended the level, so later managers skip that frame.
        /// </summary>
        public void update(InputData input, bool inTransition)
        {
            if (endedSuccess || endedUnsuccess || paused || inTransition)
            {
                return;
            }
            for (int i = 0; i < levelManagers.Count; i++)
            {
                started = true;
                LevelManager levelManager = levelManagers[i];
                levelManager.update(input);
                if (endedSuccess || endedUnsuccess)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the first spot on the given floor and cell and places the toolbar's selected item
        /// there. Nothing happens if no spot matches.
        /// </summary>
        public void addObjectFromToolbar(int col, int row, int floor)
        {
            for (int i = 0; i < levelObjects.Count; i++)
            {
                LevelObject levelObject = levelObjects[i];
                if (levelObject.getFloor() == floor
                    && levelObject.getCol() == col
                    && levelObject.getRow() == row
                    && levelObject.getType() == ELevelObjectType.SPOT)
                {
                    addObjectFromToolbar((LevelObjectSpot)levelObject);
                    break;
                }
            }
        }

        /// <summary>
        /// Uses the item currently selected in the toolbar; the toolbar must not be null here.
        /// </summary>
        public bool addObjectFromToolbar(LevelObjectSpot spot)
        {
            return addObjectFromToolbar(spot, getToolbar().getSelectedItem());
        }

        /// <summary>
        /// Places a toolbar object on a spot. It returns false if the spot refuses, if nothing is
        /// selected, or if an indexed object on the same floor already sits at the spot's exact
        /// pixel position. Spots are not indexed by cell, so the spot itself never blocks.
        /// </summary>
        public bool addObjectFromToolbar(LevelObjectSpot spot, LevelObject toolbarSelectedObject)
        {
            if (!spot.canAdd())
            {
                return false;
            }
            int col = spot.getCol();
            int row = spot.getRow();
            int floor = spot.getFloor();
            LevelObject oldLevelObject = null;
            List<LevelObject> lstOldLevelObjects = getCellLevelObjects(col, row);
            if (lstOldLevelObjects != null)
            {
                for (int i = 0; i < lstOldLevelObjects.Count; i++)
                {
                    LevelObject levelObject = lstOldLevelObjects[i];
                    if (levelObject.getFloor() == floor && spot.getX() == levelObject.getX() && spot.getY() == levelObject.getY())
                    {
                        oldLevelObject = levelObject;
                        break;
                    }
                }
            }
            if (oldLevelObject == null && toolbarSelectedObject != null)
            {
                fireLevelPlaySound(toolbarSelectedObject, GameSound.LEVEL_TOOLBAR_ITEM);
                // The placed object takes the spot's direction and speed type, which then flow
                // into addObjectFromPos.
                toolbarSelectedObject.setDirection(spot.getDirection());
                toolbarSelectedObject.setSpeedType(spot.getSpeedType());
                toolbarSelectedObject.setSelected(false);
                // The insert index is the spot's position plus one. If the spot is not in the
                // list, IndexOf gives -1, the index becomes 0, and the object is appended.
                addObjectFromPos(toolbarSelectedObject, spot.getX(), spot.getY(), floor, toolbarSelectedObject.getPath(), toolbarSelectedObject.getDirection(), toolbarSelectedObject.getSpeedType(), toolbarSelectedObject.getGroupId(), levelObjects.IndexOf(spot) + 1);
                // Clears the toolbar selection so the same item cannot be placed twice.
                getToolbar().swapSelectedItem(null);
                objectsAdded = true;
                return true;
            }
            return false;
        }

        public ELevelSizes getLevelSizes()
        {
            return levelSizes;
        }

        public List<LevelManager> getLevelManagers()
        {
            return levelManagers;
        }

        public List<LevelObject> getLevelObjects()
        {
            return levelObjects;
        }

        public List<LevelObjectBall> getLevelObjectsBalls()
        {
            return levelObjectsBalls;
        }

        /// <summary>
        /// Maps a speed type to its pixel speed from the current level sizes. UNDEFINED and any
        /// other value give 0.
        /// </summary>
        public int getSpeed(ESpeedType sppedType)
        {
            if (sppedType == ESpeedType.SLOW)
            {
                return levelSizes.getSpeedSlow();
            }
            if (sppedType == ESpeedType.NORMAL)
            {
                return levelSizes.getSpeedNormal();
            }
            if (sppedType == ESpeedType.FAST)
            {
                return levelSizes.getSpeedFast();
            }
            return 0;
        }

        public int getCellSize()
        {
            return levelSizes.getCellSize();
        }

        /// <summary>
        /// Returns a new list holding only the cell's objects on the given floor. With
        /// excludeCollidables set, only non-collidable objects are kept. Returns null for negative
        /// coordinates or a cell that never got a list.
        /// </summary>
        public List<LevelObject> getCellLevelObjects(int col, int row, int floor, bool excludeCollidables)
        {
            if (col < 0 || row < 0)
            {
                return null;
            }
            List<LevelObject> cellLevelObjectsComplete = getCellLevelObjects(col, row);
            if (cellLevelObjectsComplete != null)
            {
                List<LevelObject> floorLevelObjects = new List<LevelObject>(cellLevelObjectsComplete.Count);
                for (int i = 0; i < cellLevelObjectsComplete.Count; i++)
                {
                    LevelObject levelObject = cellLevelObjectsComplete[i];
                    if (levelObject.getFloor() == floor)
                    {
                        if (!excludeCollidables || !levelObject.canCollide())
                        {
                            floorLevelObjects.Add(levelObject);
                        }
                    }
                }
                return floorLevelObjects;
            }
            return null;
        }

        /// <summary>
        /// Returns the cell's own list rather than a copy, so changes to it affect the index. The
        /// result is null for negative coordinates or an unused cell.
        /// </summary>
        public List<LevelObject> getCellLevelObjects(int col, int row)
        {
            if (col < 0 || row < 0)
            {
                return null;
            }
            return cellLevelObjects[cols * row + col];
        }

        /// <summary>
        /// Looks up the neighbour cell in the given direction. It returns null when that neighbour
        /// is just outside the grid, and cellExists throws when the neighbour lies further out.
        /// </summary>
        public List<LevelObject> getCellLevelObjects(int col, int row, EDirection direction)
        {
            int newCol = getNewCol(col, direction, false);
            int newRow = getNewRow(row, direction, false);
            if (!cellExists(newCol, newRow))
            {
                return null;
            }
            return getCellLevelObjects(newCol, newRow);
        }

        /// <summary>
        /// Steps one column in the direction: RIGHT adds 1 and LEFT subtracts 1, and reverse flips
        /// the step. Vertical directions leave the column unchanged.
        /// </summary>
        public int getNewCol(int col, EDirection direction, Boolean reverse)
        {
            int newCol = col;
            if (direction == EDirection.RIGHT)
            {
                newCol += reverse ? -1 : 1;
            }
            else if (direction == EDirection.LEFT)
            {
                newCol += reverse ? 1 : -1;
            }
            return newCol;
        }

        /// <summary>
        /// Rows grow downward, so UP subtracts 1 and DOWN adds 1, and reverse flips the step.
        /// Horizontal directions leave the row unchanged.
        /// </summary>
        public int getNewRow(int row, EDirection direction, Boolean reverse)
        {
            int newRow = row;
            if (direction == EDirection.UP)
            {
                newRow += reverse ? 1 : -1;
            }
            else if (direction == EDirection.DOWN)
            {
                newRow += reverse ? -1 : 1;
            }
            return newRow;
        }

        /// <summary>
        /// Returns the 1-based id of the cell an object is leaving. An object that is between cells
        /// and moving LEFT is leaving the cell on its right, clamped to the last column. With 10
        /// cols, row 0 and col 3, that gives col 4 and id 5. The same applies to the row for UP.
        /// </summary>
        public int getFromCellId(LevelObject obj)
        {
            int row = 0;
            int col = 0;
            if (obj.isInside())
            {
                // the position is an existing cell
                col = obj.getCol();
                row = obj.getRow();
            }
            else
            {
                // the position is between two cells
                col = obj.getCol();
                if (obj.getDirection() == EDirection.LEFT)
                {
                    col++;
                    if (col >= cols)
                    {
                        col = cols - 1;
                    }
                }
                row = obj.getRow();
                if (obj.getDirection() == EDirection.UP)
                {
                    row++;
                    if (row >= rows)
                    {
                        row = rows - 1;
                    }
                }
            }
            return cols * row + col + 1;
        }

        /// <summary>
        /// Returns the 1-based id of the cell an object is heading to. An object inside a cell
        /// targets its neighbour in its direction, with no clamping. An object between cells moving
        /// RIGHT or DOWN targets the next column or row, clamped to the grid.
        /// </summary>
        public int getToCellId(LevelObject obj)
        {
            int row = 0;
            int col = 0;
            if (obj.isInside())
            {
                // the position is an existing cell
                col = getNewCol(obj.getCol(), obj.getDirection(), false);
                row = getNewRow(obj.getRow(), obj.getDirection(), false);
            }
            else
            {
                // the position is between two cells
                col = obj.getCol();
                if (obj.getDirection() == EDirection.RIGHT)
                {
                    col++;
                    if (col >= cols)
                    {
                        col = cols - 1;
                    }
                }
                row = obj.getRow();
                if (obj.getDirection() == EDirection.DOWN)
                {
                    row++;
                    if (row >= rows)
                    {
                        row = rows - 1;
                    }
                }
            }
            return cols * row + col + 1;
        }

        /// <summary>
        /// Checks whether the neighbour in the given direction is on the grid, with the same
        /// one-cell tolerance and exceptions as cellExists.
        /// </summary>
        public Boolean cellExists(int col, int row, EDirection direction)
        {
            int newCol = getNewCol(col, direction, false);
            int newRow = getNewRow(row, direction, false);
            return cellExists(newCol, newRow);
        }

        /// <summary>
        /// A cell counts as empty when it is on the grid and holds no object that can collide,
        /// whatever the floor. Non-collidable objects do not make it occupied.
        /// </summary>
        public Boolean cellExistsAndEmpty(int col, int row)
        {
            Boolean result = cellExists(col, row);
            if (!result)
            {
                return false;
            }
            List<LevelObject> cellObjects = getCellLevelObjects(col, row);
            if (cellObjects != null)
            {
                for (int i = 0; i < cellObjects.Count; i++)
                {
                    LevelObject cellObject = cellObjects[i];
                    if (cellObject.canCollide())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only inside the grid. A value one step outside on either side returns
        /// false, and anything further throws. With 10 cols, col -1 or 10 gives false and col 11
        /// throws.
        /// </summary>
        public Boolean cellExists(int col, int row)
        {
            if (col < 0 || col >= cols)
            {
                if (col < -1 || col > cols)
                {
                    throw new Exception("Invalid col (" + col + "," + row + ")!");
                }
                return false;
            }
            if (row < 0 || row >= rows)
            {
                if (row < -1 || row > rows)
                {
                    throw new Exception("Invalid row (" + col + "," + row + ")!");
                }
                return false;
            }
            return true;
        }

        public Toolbar getToolbar()
        {
            return toolbar;
        }

        public List<LevelObject> getLevelObjectsToRemove()
        {
            return levelObjectsToRemove;
        }

        /// <summary>
        /// Only queues the object; it stays in all lists until removeObjects runs.
        /// </summary>
        public void removeObject(LevelObject objectToRemove)
        {
            levelObjectsToRemove.Add(objectToRemove);
        }

        public Boolean isEndedSuccess()
        {
            return endedSuccess;
        }

        public bool isEnded()
        {
            return endedSuccess || endedUnsuccess;
        }

        public Boolean hasEndAnimation()
        {
            return endAnimation;
        }

        public void setEndAnimation(Boolean endAnimation)
        {
            this.endAnimation = endAnimation;
        }

        public LevelObjectEnd getLastEnemy()
        {
            return lastEnemy;
        }

        public LevelObjectBall getLastBall()
        {
            return lastBall;
        }

        /// <summary>
        /// Returns the most recently added tip, cast to LevelTip. tips is created only by addTip.
        /// </summary>
        public LevelTip getLastTip()
        {
            List<Tip> tipsList = tips.getTips();
            return ((LevelTip)tipsList[tipsList.Count - 1]);
        }

        /// <summary>
        /// Refreshes the cached floor from the main ball while it exists. After that ball is
        /// removed, it keeps returning the last floor seen, or 0 if none was ever read.
        /// </summary>
        public int getActiveFloor()
        {
            if (mainBall != null)
            {
                activeFloor = mainBall.getFloor();
            }
            return activeFloor;
        }

        public int getFloors()
        {
            return floors;
        }

        public bool isMainBall(LevelObjectBall ball)
        {
            return mainBall != null && mainBall == ball;
        }

        public int getCols()
        {
            return cols;
        }

        public int getRows()
        {
            return rows;
        }

        public ESpeedType getSpeed()
        {
            return speed;
        }

        /// <summary>
        /// Switches the level to a new speed and sizes. Objects whose speed type is UNDEFINED keep
        /// it, and every other object takes the new speed. Calls with UNDEFINED speed or null sizes
        /// are ignored.
        /// </summary>
        public void updateSpeed(ESpeedType speed, ELevelSizes levelSizes)
        {
            if (speed == null || speed == ESpeedType.UNDEFINED || levelSizes == null)
            {
                return;
            }
            this.levelSizes = levelSizes;
            this.speed = speed;
            for (int i = 0; i < levelObjects.Count; i++)
            {
                LevelObject levelObject = levelObjects[i];
                if (levelObject.getSpeedType() != ESpeedType.UNDEFINED)
                {
                    levelObject.setSpeedType(speed);
                }
            }
        }

        public Boolean isEndedUnsuccess()
        {
            return endedUnsuccess;
        }

        public Tips getTips()
        {
            return tips;
        }

        public void addTip(Tip tip)
        {
            if (tips == null)
            {
                tips = new Tips();
            }
            tips.addTip(tip);
        }

        /// <summary>
        /// Returns the last entry of the object list.
        /// </summary>
        public LevelObject getLastObject()
        {
            return levelObjects[levelObjects.Count - 1];
        }

        /// <summary>
        /// Counts back from the end of the object list: delta 1 gives the last object and delta 2
        /// the one before it.
        /// </summary>
        public LevelObject getLastObject(int delta)
        {
            return levelObjects[levelObjects.Count - delta];
        }

        public Inventory getInventory()
        {
            return inventory;
        }

        /// <summary>
        /// Lets the game inventory apply itself to this level. It then copies every non-null new
        /// object into a fresh level inventory and runs each object's load hook. If the gem shop
        /// holds this level's toolbar key, all toolbar items are unlocked. A null game inventory
        /// leaves everything as it was.
        /// </summary>
        public void applyInventory(Inventory gameInventory, List<String> gemShop)
        {
            if (gameInventory == null)
            {
                return;
            }
            // apply inventory to level
            gameInventory.apply(this);
            // apply level selection objects to level
            Inventory levelInventory = new Inventory();
            for (int i = 0; i < gameInventory.getNewObjects().Count; i++)
            {
                LevelObject levelObject = gameInventory.getNewObjects()[i];
                if (levelObject != null)
                {
                    LevelObject newObject = gameInventory.getNewObjects()[i];
                    levelInventory.addCurrentObject(newObject);
                    newObject.applyLevelInventoryOnLoad(this);
                }
            }
            this.inventory = levelInventory;
            // The key is the inventory's toolbar prefix followed by the level id.
            if (gemShop != null && gemShop.Contains(Inventory.GET_TOOLBAR_ITEM_NAME + levelId))
            {
                enableAllToolbarItems();
            }
        }

        /// <summary>
        /// Marks every inactive toolbar item as active; the toolbar must be set.
        /// </summary>
        public void enableAllToolbarItems()
        {
            for (int i = 0; i < toolbar.getItems().Count; i++)
            {
                if (!toolbar.getItems()[i].isActive())
                {
                    toolbar.getItems()[i].setActive(true);
                }
            }
        }

        public Boolean isPaused()
        {
            return paused;
        }

        /// <summary>
        /// The first unpause before the level starts runs the start hook of each current inventory
        /// object. started becomes true only in update, so this repeats on every unpause until the
        /// first update.
        /// </summary>
        public void setPaused(Boolean paused)
        {
            if (!paused && !started)
            {
                // start
                if (inventory != null)
                {
                    foreach (LevelObject lo in inventory.getCurrentObjects())
                    {
                        if (lo != null)
                        {
                            lo.applyLevelInventoryOnStart(this);
                        }
                    }
                }
            }
            this.paused = paused;
        }

        public int getLevelId()
        {
            return levelId;
        }

        public void setLevelId(int levelId)
        {
            this.levelId = levelId;
        }

        public void setActivityListener(ILevelActivity activityListener)
        {
            this.activityListener = activityListener;
        }

        /// <summary>
        /// Collects the objects indexed in the cells next to the object's cell: the four edge
        /// neighbours, plus the diagonals when connLevel is 8. The object's own cell is not
        /// included. An object listed in two neighbouring cells appears twice.
        /// </summary>
        public List<LevelObject> getObjectsArround(LevelObject levelObject, int connLevel)
        {
            List<LevelObject> objects = new List<LevelObject>();
            int col = levelObject.getCol();
            int row = levelObject.getRow();
            if (col > 0)
            {
                addRange(objects, col - 1, row);
            }
            if (col < cols - 1)
            {
                addRange(objects, col + 1, row);
            }
            if (row > 0)
            {
                addRange(objects, col, row - 1);
            }
            if (row < rows - 1)
            {
                addRange(objects, col, row + 1);
            }
            if (connLevel == 8)
            {
                if (col > 0 && row > 0)
                {
                    addRange(objects, col - 1, row - 1);
                }
                if (col < cols - 1 && row > 0)
                {
                    addRange(objects, col + 1, row - 1);
                }
                if (col > 0 && row < rows - 1)
                {
                    addRange(objects, col - 1, row + 1);
                }
                if (col < cols - 1 && row < rows - 1)
                {
                    addRange(objects, col + 1, row + 1);
                }
            }
            return objects;
        }

        /// <summary>
        /// Appends a cell's objects to the result, skipping cells off the grid and cells without a
        /// list.
        /// </summary>
        private void addRange(List<LevelObject> objects, int col, int row)
        {
            if (col < 0 || col >= cols)
            {
                return;
            }
            if (row < 0 || row >= rows)
            {
                return;
            }
            int cellId = row * cols + col;
            List<LevelObject> cellObjects = cellLevelObjects[cellId];
            if (cellObjects != null)
            {
                objects.AddRange(cellLevelObjects[cellId]);
            }
        }

        public List<LevelObject> getLevelObjectsForDistance()
        {
            return levelObjectsForDistance;
        }

        public delegate void OnBallNearFarRoof(LevelObjectBall ball, LevelObjectRoof roof, bool near);
        public event OnBallNearFarRoof BallNearFarRoof;
        /// <summary>
        /// Turns the roof off while a ball is near and back on when the ball leaves. It plays the
        /// fan sound either way, then raises BallNearFarRoof.
        /// </summary>
        public void computeBallRoof(LevelObjectBall ball, LevelObjectRoof roof, bool near)
        {
            roof.setEnabled(!near);
            fireLevelPlaySound(roof, GameSound.LEVEL_FAN_EFFECT);
            if (BallNearFarRoof != null)
            {
                BallNearFarRoof(ball, roof, near);
            }
        }

        public delegate void OnInventoryObjectActivaded(LevelObject levelObject);
        public event OnInventoryObjectActivaded InventoryObjectActivaded;
        public delegate void OnBallNearObject(LevelObjectBall ball, LevelObject levelObject);
        public event OnBallNearObject BallNearObject;
        /// <summary>
        /// Acts only when the ball is near. It plays a sound, activates the object for that ball,
        /// raises InventoryObjectActivaded, then raises BallNearObject.
        /// </summary>
        public void computeBallObject(LevelObjectBall ball, LevelObject levelObject, bool near)
        {
            if (near)
            {
                fireLevelPlaySound(levelObject, GameSound.LEVEL_STAR_GRABBER_EFFECT);
                levelObject.activate(ball);
                inventoryObjectUsed(levelObject);
                if (BallNearObject != null)
                {
                    BallNearObject(ball, levelObject);
                }
            }
        }

        public void inventoryObjectUsed(LevelObject levelObject)
        {
            if (InventoryObjectActivaded != null)
            {
                InventoryObjectActivaded(levelObject);
            }
        }

        /// <summary>
        /// A disabled roof never blocks a spot. An enabled roof blocks it when the straight-line
        /// pixel distance between their positions is below ROOF_NEAR.
        /// </summary>
        public Boolean roofDisablesSpot(LevelObjectSpot spot, LevelObjectRoof roof)
        {
            if (!roof.isEnabled())
            {
                return false;
            }
            float dx = roof.getX() - spot.getX();
            float dy = roof.getY() - spot.getY();
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            return distance < ELevelSizes.ROOF_NEAR;
        }

        public bool hasStarted()
        {
            return started;
        }

        /// <summary>
        /// Throws as soon as a non-ball follows a ball in the object list, so all balls must come
        /// after every other object.
        /// </summary>
        private void validate()
        {
            bool ballsPresent = false;
            for (int i = 0; i < levelObjects.Count; i++)
            {
                ELevelObjectType type = levelObjects[i].getType();
                if (type == ELevelObjectType.BALL)
                {
                    ballsPresent = true;
                }
                else if (ballsPresent)
                {
                    throw new Exception("All Balls must be last!");
                }
            }
        }

        /// <summary>
        /// Runs once the objects are placed: it validates ball order, numbers stars and coins,
        /// applies the inventory, pauses the level, unlocks toolbar items, and picks the hint set.
        /// Pausing here, before started is set, means the start hooks wait for the first unpause.
        /// </summary>
        public void prepare(Inventory gameInventory, List<String> gemShop)
        {
            validate();
            computeIds();
            applyInventory(gameInventory, gemShop);
            setPaused(true);
            activateToolbarItems(gemShop);
            computeSolution();
        }

        /// <summary>
        /// Picks the hint set that matches the level. Sets are walked in order, and each time it
        /// records which of the set's objects are in the level. It stops at a set that lacks any
        /// object found in the previous one and keeps that previous set. Example: sets {x,y} and
        /// {x,z} with only x in the level give 2, while sets {x,y} and {z} give 1.
        /// </summary>
        private void computeSolution()
        {
            currentSolutionId = 0;
            int currentHintId = 0;
            List<LevelObject> foundObjects = new List<LevelObject>();
            for (int i = 0; i < hints.Count; i++)
            {
                List<LevelObject> objects = hints[i].getLevelObjects();
                for (int j = 0; j < foundObjects.Count; j++)
                {
                    LevelObject foundObject = foundObjects[j];
                    if (!objects.Contains(foundObject))
                    {
                        currentSolutionId = currentHintId;
                        return;
                    }
                }

                // currentHintId becomes i+1 only when at least one object of this set is in the
                // level, and otherwise drops back to 0.
                foundObjects.Clear();
                currentHintId = 0;
                for (int j = 0; j < objects.Count; j++)
                {
                    LevelObject objectHint = objects[j];
                    if (levelObjects.Contains(objectHint))
                    {
                        currentHintId = i + 1;
                        foundObjects.Add(objectHint);
                    }
                }
            }
            if (currentHintId > 0)
            {
                currentSolutionId = currentHintId;
            }
        }

        private void activateToolbarItems(List<String> gemShop)
        {
            if (gemShop != null && gemShop.Contains(Inventory.GET_TOOLBAR_ITEM_NAME + levelId))
            {
                enableAllToolbarItems();
            }
        }

        /// <summary>
        /// Stars and coins get separate counters, both starting at levelId*1000+1, in list order.
        /// For level 7, the first star and the first coin are both 7001, and the second star is
        /// 7002.
        /// </summary>
        private void computeIds()
        {
            int starId = levelId * 1000 + 1;
            int coinId = levelId * 1000 + 1;
            for (int i = 0; i < levelObjects.Count; i++)
            {
                LevelObject levelObject = levelObjects[i];
                if (levelObject.getType() == ELevelObjectType.STAR)
                {
                    LevelObjectStar star = (LevelObjectStar)levelObject;
                    star.setStarId(starId++);
                }
                else if (levelObject.getType() == ELevelObjectType.COIN)
                {
                    LevelObjectCoin coin = (LevelObjectCoin)levelObject;
                    coin.setCoinId(coinId++);
                }
            }
        }

        public delegate void OnNewObjectAdded(LevelObject levelObject);
        public event OnNewObjectAdded NewObjectAdded;
        /// <summary>
        /// With an inventory present, moves the object into the inventory, queues it for removal
        /// from the level, and raises NewObjectAdded. Without an inventory it does nothing.
        /// </summary>
        public void addNewObject(LevelObject levelObject)
        {
            if (inventory != null)
            {
                inventory.addNewObject(levelObject);
                removeObject(levelObject);
                if (NewObjectAdded != null)
                {
                    NewObjectAdded(levelObject);
                }
            }
        }

        /// <summary>
        /// Starts a new hint set and points currentSolutionId at it, so addHint, addLevelObject and
        /// addInventoryObject fill the set created most recently. computeSolution later replaces
        /// this index.
        /// </summary>
        public void newHints()
        {
            currentSolutionId++;
            hints.Add(new LevelSolutionHints());
        }

        /// <summary>
        /// Requires newHints to have run first, because the index is currentSolutionId - 1.
        /// </summary>
        public void addHint(int toolbarIndex, int spotIndex)
        {
            hints[currentSolutionId - 1].addHint(toolbarIndex, spotIndex);
        }

        public void addLevelObject(LevelObject levelObject)
        {
            hints[currentSolutionId - 1].addLevelObject(levelObject);
        }

        public void addInventoryObject(LevelObject levelObject)
        {
            hints[currentSolutionId - 1].addInventoryObject(levelObject);
        }

        public int getCurrentSolutionId()
        {
            return currentSolutionId;
        }

        public void setCurrentSolutionId(int currentSolutionId)
        {
            this.currentSolutionId = currentSolutionId;
        }

        /// <summary>
        /// Returns null when no hint set applies, meaning currentSolutionId is below 1.
        /// </summary>
        public List<String> getHints()
        {
            if (currentSolutionId < 1)
            {
                return null;
            }
            return hints[currentSolutionId - 1].getHints();
        }

        public int getHintsCount()
        {
            if (currentSolutionId < 1)
            {
                return 0;
            }
            return hints[currentSolutionId - 1].getHintsCount();
        }

        public List<LevelObject> getSolutionInventoryObjects()
        {
            if (currentSolutionId < 1)
            {
                return null;
            }
            return hints[currentSolutionId - 1].getInventoryObjects();
        }

        /// <summary>
        /// Returns the index-th object of the given type, zero-based and in list order. Index 1
        /// with two stars gives the second star. Returns null when there are not enough objects of
        /// that type.
        /// </summary>
        public LevelObject getLevelObject(ELevelObjectType type, int index)
        {
            int i = 0;
            foreach (LevelObject obj in levelObjects)
            {
                if (obj.getType() == type)
                {
                    if (i++ == index)
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        public bool hasEnergyObjects()
        {
            return energyObjectsCount > 0;
        }

        public delegate void OnBallStatusChanged(LevelObjectBall ball);
        public event OnBallStatusChanged BallStatusChanged;
        public void fireBallStatusChanged(LevelObjectBall ball)
        {
            if (BallStatusChanged != null)
            {
                BallStatusChanged(ball);
            }
        }

        public delegate void OnLevelPlaySound(LevelObject levelObject, GameSound sound);
        public event OnLevelPlaySound LevelPlaySound;
        public void fireLevelPlaySound(LevelObject levelObject, GameSound sound)
        {
            if (LevelPlaySound != null)
            {
                LevelPlaySound(levelObject, sound);
            }
        }

        public bool hasObjectsAdded()
        {
            return objectsAdded;
        }

        public int getCoin()
        {
            if (coin != null)
            {
                return coin.getTotal();
            }
            return 0;
        }

        public LevelObject getInventoryObject()
        {
            return inventoryObject;
        }

        public bool isNeedGems()
        {
            return needGems;
        }

        public void setNeedGems(bool needGems)
        {
            this.needGems = needGems;
        }

        public delegate void OnLevelObjectAdded(LevelObject levelObject);
        public event OnLevelObjectAdded LevelObjectAdded;
    }
}
