/*
 * Advances every movable object that has a direction, when it is a ball or follows a path, by its
 * speed each frame. Speeds are re-decided only on the first frame of each cell-sized step: an
 * object stopped by a ball gets UNDEFINED, any other collidable one gets the level speed.
 * Non-ball, non-SPOT objects are added to a cell when leaving an aligned position and removed from
 * a cell when a move lands them aligned again. updateCount cycles every cellSize / normal speed
 * frames to mark those step boundaries.
 */
using UnityEngine;

namespace model
{
    public sealed class LevelManagerMotion : LevelManager
    {

        /// <summary>
        /// Frames since the current cell step began; 0 marks the boundary where speeds are
        /// re-decided.
        /// </summary>
        private int updateCount;



        public LevelManagerMotion()
        {

        }

        // the magic is made here: first, it will check if the level object is really moving
        // compute what the level object will do next: if it will stop ,or if it will change directon
        public sealed override void update(InputData input)
        {
            bool first = (updateCount == 0);

            int size = getLevel().getLevelObjects().Count;

            for (int i = 0; i < size; i++)
            {
                LevelObject levelObject = getLevel().getLevelObjects()[i];
                if (levelObject.isMovable() && levelObject.getDirection() != EDirection.UNDEFINED)
                {

                    if (levelObject.getType() == ELevelObjectType.BALL || levelObject.getPath() != null)
                    {
                        // see if an object is blocked by others golfs cart
                        if (first && levelObject.isMovable() && levelObject.canCollide())
                        {
                            if (isObjectBlocked(levelObject, getLevel(), true))
                            {
                                levelObject.setSpeedType(ESpeedType.UNDEFINED);
                            }
                            else
                            {
                                levelObject.setSpeedType(getLevel().getSpeed());
                            }
                        }

                        if ((levelObject.getSpeedType() != ESpeedType.UNDEFINED))
                        {

                            levelObject.setPos(levelObject.getX(),
                                   levelObject.getY());

                            if (levelObject.isInside() &&
                                levelObject.getType() != ELevelObjectType.BALL &&
                                levelObject.getType() != ELevelObjectType.SPOT
                                    )
                            {
                                // Aligned before moving means the object is departing this cell,
                                // so it is registered with the cell ahead for the step.
                                addCellObject(levelObject);
                            }

                            // Pixel step for the speed type; y grows downward, so UP subtracts.
                            int newSpeed = getLevel().getSpeed(levelObject
                                    .getSpeedType());
                            if (levelObject.getDirection() == EDirection.UP)
                            {
                                levelObject.setY(levelObject.getY() - newSpeed);
                            }
                            else if (levelObject.getDirection() == EDirection.RIGHT)
                            {
                                levelObject.setX(levelObject.getX() + newSpeed);
                            }
                            else if (levelObject.getDirection() == EDirection.DOWN)
                            {
                                levelObject.setY(levelObject.getY() + newSpeed);
                            }
                            else if (levelObject.getDirection() == EDirection.LEFT)
                            {
                                levelObject.setX(levelObject.getX() - newSpeed);
                            }

                            if (levelObject.isInside() &&
                                levelObject.getType() != ELevelObjectType.BALL &&
                                levelObject.getType() != ELevelObjectType.SPOT
                                    )
                            {
                                // Aligned after moving means the step just ended, so the object is
                                // dropped from the cell given with flag true.
                                removeCellObject(levelObject);
                            }
                        }
                    }
                }

            }

            // E.g. cell size 32 and normal speed 4 give a cycle of 8 frames. If normal speed
            // exceeds the cell size the quotient is 0 and the counter resets every frame.
            updateCount++;

            int cellSize = getLevel().getCellSize();
            int speed = getLevel().getLevelSizes().getSpeedNormal();

            // if it was the last movement for each cell, reset the movement counter
            if (updateCount >= cellSize / speed)
            {
                updateCount = 0;
            }

        }


        /// <summary>
        /// Adds the object to the cell getNewCol/getNewRow give for its direction with flag false,
        /// when that cell exists.
        /// </summary>
        private void addCellObject(LevelObject levelObject)
        {
            int col = getLevel().getNewCol(levelObject.getCol(),
                       levelObject.getDirection(), false);
            int row = getLevel().getNewRow(levelObject.getRow(),
                     levelObject.getDirection(), false);

            if (getLevel().cellExists(col, row))
            {
                getLevel().addCellObject(levelObject, col, row);
            }

        }

        /// <summary>
        /// Counterpart of addCellObject using flag true, again only when the cell exists.
        /// </summary>
        private void removeCellObject(LevelObject levelObject)
        {
            int col = getLevel().getNewCol(levelObject.getCol(),
                   levelObject.getDirection(), true);
            int row = getLevel().getNewRow(levelObject.getRow(),
                 levelObject.getDirection(), true);
            if (getLevel().cellExists(col, row))
            {
                getLevel().removeCellObject(levelObject, col, row);
            }
        }

        /// <summary>
        /// True when the next cell is off the grid. Otherwise it scans other objects on the same
        /// floor, only balls when byBall is set, and stops at the first of three cases. First, the
        /// other's next cell is this object's cell and their directions differ. Second, both head
        /// for the same cell without moving straight at each other. Third, the other sits in this
        /// object's next cell with a different direction.
        /// </summary>
        static internal bool isObjectBlocked(LevelObject levelObject, Level level, bool byBall)
        {

            int col = level.getNewCol(levelObject.getCol(),
                       levelObject.getDirection(), false);
            int row = level.getNewRow(levelObject.getRow(),
                     levelObject.getDirection(), false);

            if (!level.cellExists(col, row))
            {
                return true;
            }
            bool blocked = false;

            if (level.getLevelObjects() != null)
            {
                for (int i = 0; i < level.getLevelObjects().Count; i++)
                {
                    LevelObject lo = level.getLevelObjects()[i];
                    if (lo.getFloor() != levelObject.getFloor())
                    {
                        continue;
                    }
                    if (byBall)
                    {
                        if (lo.getType() != ELevelObjectType.BALL)
                        {
                            continue;
                        }
                    }
                    // do not compare itself
                    if (lo == levelObject)
                    {
                        continue;
                    }

                    int col2 = level.getNewCol(lo.getCol(),
                                       lo.getDirection(), false);
                    int row2 = level.getNewRow(lo.getRow(),
                                     lo.getDirection(), false);

                    if (lo.getDirection() != levelObject.getDirection() &&
                            col2 == levelObject.getCol() &&
                            row2 == levelObject.getRow())
                    {
                        blocked = true;
                        break;
                    }

                    if (col2 == col && row2 == row &&
                            lo.getDirection().getInverse() != levelObject.getDirection())
                    {
                        // a level gets blocked before core just touch the core
                        blocked = true;
                        break;
                    }


                    // if there is a block in collume or row

                    if (lo.getDirection() != levelObject.getDirection() && lo.getCol() == col && lo.getRow() == row)
                    {
                        blocked = true;
                        break;
                    }

                }
            }


            return blocked;
        }

    }
}
