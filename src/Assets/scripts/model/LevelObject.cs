using UnityEngine;

namespace model
{
    // a level object is every thing that the ball can touch, but also may be such as tools, toolbars
    public abstract class LevelObject
    {

        private ELevelObjectType type;


        private int x;
        private int y;

        private EDirection direction;
        private EDirection previousDirection;

        private ESpeedType speedType;

        // a level object maybe bounded sometime by the floor,    //but is only used by the ball
        private int floor;

        private Level level;
        // the toolbar that lined up the level object
        private Toolbar toolbar;
        // an object may have a path instead of direction, but i think may not be a good idea, see that later
        private LevelObjectPath path;



        private int groupId;

        private bool wasRemoved;

        // hwo many times this level object was invisible (maybe)
        private int invisibleCount;

        private bool visible = true;
        private bool active = true;

        private bool selected;

        private bool activated;

        public LevelObject()
        {
            x = 0;
            y = 0;
            type = ELevelObjectType.UNDEFINED;
            direction = EDirection.UNDEFINED;
            previousDirection = EDirection.UNDEFINED;
            speedType = ESpeedType.UNDEFINED;
            floor = 0;
            // Runs from the base constructor, so subclass field initialisers have run but the
            // subclass constructor body has not yet.
            initSpecificData();
        }


        public void setPos(int x, int y)
        {
            setX(x);
            setY(y);
        }

        // level objects are represented inside a cell
        public bool isInside()
        {
            int cellsize = level.getCellSize();
            // Aligned only when both coordinates are exact multiples of the cell size. With cell
            // size 60, (120, 60) is inside and (125, 60) is not. Requires setLevel first.
            return (getX() % cellsize == 0) && (getY() % cellsize == 0);
        }

        // ot may also be in the middle of two cells, in this case it is used to compute the collision later
        public bool isInMiddle()
        {
            int cellsize = level.getCellSize();
            // True when either axis is offset by half a cell. With cell size 60, x = 30 gives (30
            // + 30) % 60 == 0. An odd cell size halves downward.
            return ((getX() + (cellsize / 2)) % cellsize == 0) || ((getY() + (cellsize / 2)) % cellsize == 0);
        }

        public int getCol()
        {
            int cellsize = level.getCellSize();
            // Integer division truncates toward zero, so x between -59 and 59 all map to column 0
            // with cell size 60.
            return getX() / cellsize;
        }

        public int getRow()
        {
            int cellsize = level.getCellSize();
            return getY() / cellsize;
        }

        public int getX()
        {
            return x;
        }

        public void setX(int x)
        {
            this.x = x;
        }

        public int getY()
        {
            return y;
        }

        public void setY(int y)
        {
            this.y = y;
        }

        public EDirection getDirection()
        {
            return direction;
        }

        public void setDirection(EDirection direction)
        {
            // With a path, previousDirection is set by computePath instead, so it is not
            // overwritten here.
            if (path == null)
            {
                // the path computation will take care about the previous direction
                previousDirection = this.direction;
            }
            this.direction = direction;
        }

        public ELevelObjectType getType()
        {
            return type;
        }
        public void setType(ELevelObjectType type)
        {
            this.type = type;
        }

        public int getFloor()
        {
            return floor;
        }
        public void setFloor(int floor)
        {
            this.floor = floor;
        }


        public Level getLevel()
        {
            return level;
        }
        public void setLevel(Level level)
        {
            this.level = level;
        }

        public ESpeedType getSpeedType()
        {
            return speedType;
        }

        public void setSpeedType(ESpeedType speedType)
        {
            this.speedType = speedType;
        }


        public LevelObjectPath getPath()
        {
            return path;
        }


        public void setPath(LevelObjectPath path)
        {
            this.path = path;
        }

        /// <summary>
        /// Each call records the current direction as previous. Without a path, direction becomes
        /// UNDEFINED, which stops the motion manager from moving the object.
        /// </summary>
        public void computePath(bool force)
        {
            if (this.path != null)
            {
                this.previousDirection = this.direction;
                // Unless forced, the path decides from cell size and speed whether a new step is
                // due.
                if (force || path.toCompute(level.getCellSize(), level.getSpeed(speedType)))

                {
                    path.computePath(this, force);
                }
            }
            else
            {
                this.setDirection(EDirection.UNDEFINED);

            }
        }

        // the tools for the player have some properties, for example when pressed some borders are shown, target means that the
        // mouse become in a border of the position
        // i know it is nore usual to look at try and catch both borders one to enter other to exit, but for some reason the mouse
        // is not showing a press, but a move, so borders fit for now
        protected bool isTarget(InputData inputData)
        {
            // Matches the object's own cell plus, if it moves horizontally or vertically, the two
            // neighbours on that axis. An UNDEFINED direction checks only its own cell.
            bool result = false;
            if (inputData != null)
            {
                bool horizontal = direction == EDirection.RIGHT || direction == EDirection.LEFT;
                bool vertical = direction == EDirection.UP || direction == EDirection.DOWN;

                result = result || isTarget(inputData, 0, 0);
                if (horizontal)
                {
                    result = result || isTarget(inputData, -1, 0);
                    result = result || isTarget(inputData, 1, 0);
                }
                else if (vertical)
                {
                    result = result || isTarget(inputData, 0, -1);
                    result = result || isTarget(inputData, 0, 1);
                }


            }
            return result;
        }


        private bool isTarget(InputData inputData, int colDelta, int rowDelta)
        {
            int col = inputData.getCol();
            int row = inputData.getRow();
            int c = getCol() + colDelta;
            int r = getRow() + rowDelta;


            // Input on another floor never targets this object, even in the same cell.
            if (col == c && row == r && getLevel().getActiveFloor() == getFloor())
            {
                return true;
            }
            return false;
        }

        public EDirection getPreviousDirection()
        {
            return previousDirection;
        }

        public void setPreviousDirection(EDirection previousDirection)
        {
            this.previousDirection = previousDirection;
        }

        public int getGroupId()
        {
            return groupId;
        }

        public void setGroupId(int groupId)
        {
            this.groupId = groupId;
        }




        public abstract void initSpecificData();

        public abstract void update(InputData input);


        public abstract bool canCollide();

        public abstract bool computeCollisions(bool sameAxis);

        public abstract void colision(LevelObjectBall ball, bool blockColision, bool ballColision);

        public abstract bool canActivate();


        public abstract bool activeOnlyInside(LevelObjectBall ball);


        public abstract LevelObject activate(LevelObjectBall ball);
        public abstract bool isMovable();

        public abstract bool isMatchable();


        public abstract bool equalsItemType(LevelObject otherObject);


        public abstract bool isPickable();


        public abstract bool isInventory();


        public Toolbar getToolbar()
        {
            return toolbar;
        }

        public void setToolbar(Toolbar toolbar)
        {
            this.toolbar = toolbar;
        }


        public bool isVisible()
        {
            return visible;
        }

        public void setVisible(bool visible)
        {
            this.visible = visible;
        }

        public bool isActive()
        {
            return active;
        }

        public void setActive(bool active)
        {
            this.active = active;
        }

        public bool isSelected()
        {
            return selected;
        }

        public void setSelected(bool selected)
        {
            this.selected = selected;
        }


        public void removed()
        {
            wasRemoved = true;
        }

        public void setRemoved(bool removed)
        {
            wasRemoved = removed;
        }

        public bool isRemoved()
        {
            return wasRemoved;
        }

        public virtual void applyLevelInventoryOnLoad(Level level) { }
        public virtual void applyLevelInventoryOnStart(Level level) { }

        public void setActivated(bool activated)
        {
            this.activated = activated;
        }

        public bool isActivated()
        {
            return activated;
        }


        public int getInvisibleCount()
        {
            return invisibleCount;
        }

        public void decreaseInvisibleCount()
        {
            // Never goes below zero, so extra calls at zero have no effect.
            if (invisibleCount > 0)
            {
                invisibleCount--;
            }
        }

        public void setInvisibleCount(int invisibleCount)
        {
            this.invisibleCount = invisibleCount;
        }

    }
}
