/*
 * Each frame, for every ball with a direction and a speed type, looks for collidable objects on
 * the ball's floor around it. On a hit it may reverse or turn the ball, then posts
 * LEVEL_OBJECT_COLISION and calls the object's colision handler. Probing runs only when the ball
 * is on a cell or midway between two. It always probes with the ball's direction, and when on a
 * cell also with both perpendicular directions at that cell and at neighbouring cells. A target
 * cell off the grid is modelled by one shared block moved to that spot. ballDirections holds each
 * ball's last direction so that a change plays a sound once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace model
{
    public sealed class LevelManagerColision : LevelManager
    {
        /// <summary>
        /// One shared LevelObjectBlock represents everything outside the grid. Its floor and
        /// position are overwritten before each use, so it reflects only the latest probe.
        /// </summary>
        private static readonly List<LevelObject> OUT_SIDE_OBJECTS;


        static LevelManagerColision()
        {
            OUT_SIDE_OBJECTS = new List<LevelObject>();
            OUT_SIDE_OBJECTS.Add(new LevelObjectBlock());
        }

        /// <summary>
        /// Last direction seen per ball; entries are added on first sight and never removed here.
        /// </summary>
        private readonly IDictionary<LevelObjectBall, EDirection> ballDirections = new Dictionary<LevelObjectBall, EDirection>();



        public LevelManagerColision()
        {

        }
        

        // two types of colision, collision, when alevelobject is also not a block
        // the other a blocking colision when the object is a block
        // the ball may bounce when "colliding" , and the level object may stop or not depending on its definition
        // the ball may chang node but stop at the block
        public sealed override void update(InputData input)
        {
           
            int size = getLevel().getLevelObjectsBalls().Count;

            for (int i = 0; i < size; i++)
            {
                LevelObjectBall ball = getLevel().getLevelObjectsBalls()[i];
                if (ball.getDirection() != EDirection.UNDEFINED && ball.getSpeedType() != ESpeedType.UNDEFINED)
                {
                    // Recording the current direction on first sight means no direction-change
                    // sound is played for it.
                    if (!ballDirections.ContainsKey(ball))
                    {
                        ballDirections[ball] = ball.getDirection();
                    }

                    bool inside = ball.isInside();
                    bool inmiddle = ball.isInMiddle();

                    if (inside || inmiddle)
                    {
                        int col = ball.getCol();
                        int row = ball.getRow();
                        // When midway, integer division names the lower-index cell. Adding 1 for
                        // LEFT or UP makes col/row the cell the ball is leaving in every
                        // direction. E.g. cell size 32 and x=48: moving right gives col 1, moving
                        // left gives col 1+1=2.
                        if (inmiddle)
                        {
                            col = ball.getDirection() == EDirection.LEFT ? col + 1 : col;
                            row = ball.getDirection() == EDirection.UP ? row + 1 : row;
                        }



                        // Captured before probing because computeColision may reverse or turn the
                        // ball.
                        EDirection direction = ball.getDirection();

                        // use the direction to detect the colision
                        computeColision(ball, direction, col, row, true, inmiddle);

                        // Only when aligned on a cell are both perpendicular directions probed.
                        // This happens at this cell and at the cell that getNewCol/getNewRow give
                        // for the original direction with flag false.
                        if (inside)
                        {
                            // chnaging direction collision detection
                            computeColision(ball, direction.getNormal(true), col, row,
                                     false, inmiddle);
                            computeColision(ball, direction.getNormal(false), col,
                                    row, false, inmiddle);
                            int col1 = getLevel().getNewCol(col, direction, false);
                            int row1 = getLevel().getNewRow(row, direction, false);
                            computeColision(ball, direction.getNormal(true), col1,
                                    row1, false, inmiddle);
                            computeColision(ball, direction.getNormal(false), col1,
                                    row1, false, inmiddle);


                            // If a probe changed the ball's direction, the perpendicular
                            // directions are probed again, at the cell given by the original
                            // direction with flag true.
                            if (direction != ball.getDirection())
                            {
                                col1 = getLevel().getNewCol(col, direction, true);
                                row1 = getLevel().getNewRow(row, direction, true);
                                computeColision(ball, direction.getNormal(true), col1,
                                       row1, false, inmiddle);
                                computeColision(ball, direction.getNormal(false), col1,
                                        row1, false, inmiddle);
                            }
                        }
                    }

                    // Compared after all probes, so one or more turns in a frame produce a single
                    // sound and a single record update.
                    if (ball.getDirection() != ballDirections[ball])
                    {
                        getLevel().fireLevelPlaySound(ball, GameSound.LEVEL_CHANGE_DIRECTION);
                        ballDirections[ball] = ball.getDirection();
                    }
                }
            }
        }

        // we detect if ball collides in any level object type cell
        private void computeColision(LevelObjectBall ball, EDirection direction,
                int col, int row, bool sameAxis, bool inmiddle)
        {

            // col1/row1 come from the ball's own position and current direction, not from the
            // col/row arguments. They decide whether the ball still has a cell to move to and are
            // matched against moving objects below.
            int col1 = getLevel().getNewCol(ball.getCol(),
                                    ball.getDirection(), false);
            int row1 = getLevel().getNewRow(ball.getRow(),
                                    ball.getDirection(), false);
             List<LevelObject> levelobjects = null;


            // If that cell exists, candidates come from the level's lookup at col,row for the
            // probe direction. If it does not and the ball is not midway, the outside block is
            // placed at col1,row1 on the ball's floor so the grid edge acts as a wall. While
            // midway with no cell ahead, nothing is checked.
            if (getLevel().cellExists(col1, row1))
            {
                levelobjects = getLevel().getCellLevelObjects(col, row,
                      direction);
            }
            else if (!(inmiddle))
            {
                int cellSize = getLevel().getCellSize();
                levelobjects = OUT_SIDE_OBJECTS;
                levelobjects[0].setFloor(ball.getFloor());
                levelobjects[0].setPos(cellSize * col1, cellSize * row1);
            }
            if (levelobjects != null)
            {
                for (int i = 0; i < levelobjects.Count; i++)
                {
                    LevelObject levelObject = levelobjects[i];
                    // The object must allow collisions and want them for this kind of probe,
                    // forward or perpendicular, and must share the ball's floor.
                    if (levelObject != null && levelObject.canCollide()
                            && levelObject.computeCollisions(sameAxis)
                            && ball.getFloor() == levelObject.getFloor())
                    {
                        bool computedSameAxis = false;
                        bool computedAnotherAxis = false;
                        // For path-following objects, a head-on meeting sets both flags to
                        // sameAxis. A right-angle crossing counts when the ball's next cell is the
                        // object's cell or its next cell, or the ball's cell is the object's next
                        // cell. That crossing sets sameAxis for the bounce and !sameAxis for the
                        // object's side hit. Any other direction pairing leaves both flags false.
                        if (levelObject.getPath() != null)
                        {
                            if (ball.getDirection().against(levelObject.getDirection()))
                            {
                                computedSameAxis = sameAxis;
                                computedAnotherAxis = sameAxis;
                            }
                            else if (!ball.getDirection().sameAxis(
                                    levelObject.getDirection()))
                            {
                                int col2 = getLevel().getNewCol(levelObject.getCol(),
                                       levelObject.getDirection(), false);
                                int row2 = getLevel().getNewRow(levelObject.getRow(),
                                        levelObject.getDirection(), false);

                                if (col1 == levelObject.getCol()
                                        && row1 == levelObject.getRow())
                                {
                                    computedSameAxis = sameAxis;
                                    computedAnotherAxis = !sameAxis;
                                }
                                else if (col1 == col2 && row1 == row2)
                                {
                                    computedSameAxis = sameAxis;
                                    computedAnotherAxis = !sameAxis;
                                }
                                else if (ball.getCol() == col2
                                        && ball.getRow() == row2)
                                {
                                    computedSameAxis = sameAxis;
                                    computedAnotherAxis = !sameAxis;
                                }
                            }

                        }
                        else
                        {
                            // Objects without a path bounce the ball only on the forward probe;
                            // perpendicular probes leave both flags false for them.
                            computedSameAxis = sameAxis;
                        }

                        if (computedSameAxis)
                        {
                            // The ball is reversed. If its previous direction, read before
                            // reversing, lies on the other axis, the ball has just turned. In that
                            // case, when the reversed way is not an existing empty cell, it takes
                            // the previous direction if that cell is empty, else its inverse. E.g.
                            // previously RIGHT, now UP: it reverses to DOWN, then goes RIGHT if
                            // DOWN is not free and RIGHT is, else LEFT.
                            if (isBallColidable(ball))
                            {
                                EDirection previous = ball
                                        .getPreviousDirection();
                                if (ball.getDirection() == EDirection.UP)
                                {
                                    ball.setDirection(EDirection.DOWN);
                                }
                                else if (ball.getDirection() == EDirection.RIGHT)
                                {
                                    ball.setDirection(EDirection.LEFT);
                                }
                                else if (ball.getDirection() == EDirection.DOWN)
                                {
                                    ball.setDirection(EDirection.UP);
                                }
                                else if (ball.getDirection() == EDirection.LEFT)
                                {
                                    ball.setDirection(EDirection.RIGHT);
                                }

                                if (!previous.sameAxis(ball.getDirection()))
                                {
                                    int col2 = getLevel().getNewCol(
                                            ball.getCol(), ball.getDirection(),
                                            false);
                                    int row2 = getLevel().getNewRow(
                                            ball.getRow(), ball.getDirection(),
                                            false);
                                    if (!getLevel().cellExistsAndEmpty(col2, row2))
                                    {
                                        col2 = getLevel().getNewCol(ball.getCol(),
                                                previous, false);
                                        row2 = getLevel().getNewRow(ball.getRow(),
                                                previous, false);
                                        if (getLevel().cellExistsAndEmpty(col2,
                                                row2))
                                        {
                                            ball.setDirection(previous);
                                        }
                                        else
                                        {
                                            // means the ball will change direction inside path, inverse
                                            // previous
                                            ball.setDirection(previous.getInverse());
                                        }
                                    }

                                }

                            }
                            else
                            {
                                computedSameAxis = false;
                            }
                        }

                        // The event is posted before the handler runs. The handler gets
                        // computedAnotherAxis as blockColision and computedSameAxis as
                        // ballColision.
                        if (computedAnotherAxis || computedSameAxis)
                        {
                            EventsManager
                                    .addEvent(new LevelEvent(
                                            EEventType.LEVEL_OBJECT_COLISION,
                                            levelObject, ball));
                            levelObject.colision(ball, computedAnotherAxis,
                                    computedSameAxis);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Returns true for every ball, so a sameAxis hit always bounces it.
        /// </summary>
        private bool isBallColidable(LevelObjectBall ball)
        {
            return true;
        }


    }
}
