/*
 * For each ball, picks the level object it should activate from its current cell, plus the next
 * cell along its axis when it sits between cells, and stores it as the ball's latest object. Then
 * paths are recomputed for every non-ball object whose speed type is defined. A last pass walks
 * the balls again: when a ball is on a cell, or its latest object does not insist on that, it
 * activates that object if it differs from the one activated last. It records the result on the
 * ball and posts LEVEL_OBJECT_ACTIVATED. The last pass reads what the first pass wrote, so their
 * order matters.
 */
using UnityEngine;
using System.Collections.Generic;

namespace model
{
    // for now we are using the concept that the ball is swicthing levelobjects that it collides depending on its direction
    // so we need to check the ball direction, using the direction we can select its neighbours levelobject
    // we check each of those levelobjects and verify which one is closest to the ball and set it a the ball latest level
    // object , so latter on the manager colision will do the collision check
    public sealed class LevelManagerActivation : LevelManager
    {
        public LevelManagerActivation()
        {

        }

        public sealed override void update(InputData input)
        {
            int size2 = getLevel().getLevelObjectsBalls().Count;
            for (int i2 = 0; i2 < size2; i2++)
            {
                LevelObjectBall ball = getLevel().getLevelObjectsBalls()[i2];

                // verificar a cell do centro da bola
                int col = ball.getCol();
                int row = ball.getRow();


                List<LevelObject> levelObjectsNext = null;

                List<LevelObject> levelObjects = getLevel().getCellLevelObjects(col, row);

                // getCol and getRow divide the position by the cell size, so a ball part-way
                // between cells reports the lower-index cell. The neighbour is therefore always
                // row+1 for UP or DOWN and col+1 for LEFT or RIGHT, whichever way along the axis
                // the ball moves.
                if (!ball.isInside())
                {
                    if (ball.getDirection() == EDirection.UP || ball.getDirection() == EDirection.DOWN)
                    {
                        row++;
                    }
                    else if (ball.getDirection() == EDirection.RIGHT || ball.getDirection() == EDirection.LEFT)
                    {
                        col++;
                    }

                    levelObjectsNext = getLevel().getCellLevelObjects(col, row);
                }

                // getDist yields only 0 or int.MaxValue and the test is strict, so only an object
                // at exactly the ball's pixel position can win. The first such object found,
                // searching the current cell before the next one, is kept.
                int dist = int.MaxValue;

                LevelObject newLevelObject = null;

                if (levelObjects != null)
                {
                    for (int i = 0; i < levelObjects.Count; i++)
                    {
                        LevelObject levelObject = levelObjects[i];
                        if (ball.getFloor() == levelObject.getFloor() && levelObject.canActivate())
                        {
                            int levelObjectDist = getDist(ball, levelObject);
                            if (levelObjectDist < dist)
                            {
                                dist = levelObjectDist;
                                newLevelObject = levelObject;
                            }
                        }
                    }
                }

                if (levelObjectsNext != null)
                {
                    for (int i = 0; i < levelObjectsNext.Count; i++)
                    {
                        LevelObject levelObject = levelObjectsNext[i];
                        if (ball.getFloor() == levelObject.getFloor() && levelObject.canActivate())
                        {
                            int levelObjectDist = getDist(ball, levelObject);
                            if (levelObjectDist < dist)
                            {
                                dist = levelObjectDist;
                                newLevelObject = levelObject;
                            }
                        }
                    }
                }

                // A found candidate replaces the latest object. Otherwise, a latest object that
                // equals the latest activated one is cleared while the ball is active, which lets
                // the last pass reset the activated marker.
                if (newLevelObject != null && isBallActive(ball))
                {
                    ball.setLatestObject(newLevelObject);
                }
                else if (ball.getLatestObject() != null && ball.getLatestObject() ==
                        ball.getLatestActivatedObject()
                        && ball.isActive())
                {
                    ball.setLatestObject(null);
                }

            }
            // now compute paths for objects
            int size = getLevel().getLevelObjects().Count;

            for (int i = 0; i < size; i++)
            {
                LevelObject levelObject = getLevel().getLevelObjects()[i];
                // Balls are skipped. Calling computePath with force false lets the object's path
                // decide whether a recompute is due, while an object without a path has its
                // direction set to UNDEFINED by computePath.
                if (levelObject.getType() != ELevelObjectType.BALL
                        && levelObject.getSpeedType() != ESpeedType.UNDEFINED)
                {
                    levelObject.computePath(false);
                }
            }


            size2 = getLevel().getLevelObjectsBalls().Count;
            // check for any ObjectLevel that needs to be activate, by the ball
            for (int i2 = 0; i2 < size2; i2++)
            {
                LevelObject levelObject = getLevel().getLevelObjectsBalls()[i2];
                // only check is a balll is inside a cell
                bool inside = levelObject.isInside();
                LevelObjectBall ball = (LevelObjectBall)levelObject;
                // && binds tighter than ||, so activation happens when the ball is aligned on a
                // cell, or earlier when its latest object reports it is not active only inside.
                if (inside ||

                        ball.getLatestObject() != null &&
                        !ball.getLatestObject()
                                .activeOnlyInside(ball))
                {
                    // First activation for this ball. activate returns the object to track from
                    // now on, which may differ from the one activated. That result becomes both
                    // latest and latest activated object, the original is flagged activated, and
                    // the event names the returned object.
                    if (ball.getLatestActivatedObject() == null)
                    {
                        if (ball.getLatestObject() != null && isBallActive(ball))
                        {
                            LevelObject oldObject = ball.getLatestObject();
                            LevelObject activated = oldObject.activate(ball);
                            ball.setLatestActivatedObject(activated);
                            oldObject.setActivated(true);
                            ball.setLatestObject(activated);
                            EventsManager
                                    .addEvent(new LevelEvent(
                                            EEventType.LEVEL_OBJECT_ACTIVATED,
                                            activated, ball));
                        }
                    }
                    else if (ball.getLatestActivatedObject() != ball
                            .getLatestObject())
                    {
                        // Reached only when the latest object changed since the last activation;
                        // an equal pair does nothing, so an object is not re-activated every
                        // frame. A cleared latest object just resets the activated marker;
                        // otherwise the new object is activated exactly as above.
                        if (ball.getLatestObject() == null)
                        {
                            ball.setLatestActivatedObject(null);
                        }
                        else if (isBallActive(ball))
                        {
                            LevelObject oldObject = ball.getLatestObject();
                            LevelObject activated = oldObject
                                    .activate(ball);
                            ball.setLatestActivatedObject(activated);
                            oldObject.setActivated(true);
                            ball.setLatestObject(activated);
                            EventsManager
                                    .addEvent(new LevelEvent(
                                            EEventType.LEVEL_OBJECT_ACTIVATED,
                                            activated, ball));
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Manhattan distance collapsed to two values. Coinciding positions give 0, and any other
        /// offset, e.g. (3,0) with sum 3, gives int.MaxValue, which can never beat the initial
        /// dist.
        /// </summary>
        private int getDist(LevelObject ball, LevelObject levelObject)
        {
            int xd = Utils.abs(ball.getX() - levelObject.getX());
            int yd = Utils.abs(ball.getY() - levelObject.getY());
            int dist = xd + yd;
            if (dist == 0)
            {
                return dist;
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Returns true for every ball, so each call site's check on it always passes.
        /// </summary>
        private bool isBallActive(LevelObjectBall ball)
        {
            return true;
        }

    }
}
