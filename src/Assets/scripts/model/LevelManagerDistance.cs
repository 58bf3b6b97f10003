/*
 * While a ball is aligned on a cell or midway, measures the straight-line distance to each object
 * the level lists for distance checks and reacts when a threshold is crossed. An active roof
 * viewer from the inventory toggles a ROOF near the ball, and an active magnet pulls in a STAR or
 * COIN. Each is deactivated and reported used on its first near transition. Being at a set
 * distance from ICE switches the ball's speed type. nearObjects keeps the last near state per
 * object so the level is called only on a change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace model
{
    // for objects that need to be activated when at a given distance of some other objects (ball near star, or ball has roof viewer
    public sealed class LevelManagerDistance : LevelManager
    {
        private IDictionary<LevelObject, bool> nearObjects = new  Dictionary<LevelObject, bool>();

        /// <summary>
        /// Filled from the inventory on the first scan; stays null when the inventory has no such
        /// item.
        /// </summary>
        private LevelObjectRoofViewer roofViewer;
        private LevelObjectMagnet magnet;
        /// <summary>
        /// The inventory is scanned once, the first time any ball is aligned, so items added to it
        /// afterwards are not seen here.
        /// </summary>
        private bool loaded = false;

        public LevelManagerDistance()
        {

        }

        public sealed override void update(InputData input)
        {
            List<LevelObjectBall> balls = getLevel().getLevelObjectsBalls();

            for (int b = 0; b < balls.Count; b++)
            {
                LevelObject ball = balls[b];

                if (ball.isInMiddle() || ball.isInside())
                {

                    if (!loaded)
                    {
                        if (getLevel().getInventory() != null)
                        {
                            getLevel().getInventory().getCurrentObjects();
                            List<LevelObject> objects = getLevel().getInventory().getCurrentObjects();
                            for (int o = 0; o < objects.Count; o++)
                            {

                                LevelObject levelObjectInventory = objects[o];
                                if (levelObjectInventory.getType() == ELevelObjectType.ROOF_VIEWER)
                                {
                                    this.roofViewer = (LevelObjectRoofViewer)levelObjectInventory;
                                }
                                else if (levelObjectInventory.getType() == ELevelObjectType.MAGNET)
                                {
                                    this.magnet = (LevelObjectMagnet)levelObjectInventory;
                                }
                            }
                        }
                        loaded = true;
                    }

                    List<LevelObject> distanceObjects = getLevel().getLevelObjectsForDistance();

                    if (distanceObjects != null && distanceObjects.Count > 0 && distanceObjects != null)
                    {
                        for (int i = 0; i < distanceObjects.Count; i++)
                        {

                            LevelObject levelObject = distanceObjects[i];
                            float deltaX = levelObject.getX() - ball.getX();
                            float deltaY = levelObject.getY() - ball.getY();

                            float dist = Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);

                            // Each object starts as not near. The map is keyed by object only, so
                            // all balls share one near state per object.
                            if (!nearObjects.ContainsKey(levelObject))
                            {
                                nearObjects[levelObject] = false;
                            }

                            // Roofs are handled only while the viewer is active; otherwise a ROOF
                            // falls through to branches that ignore its type.
                            if (roofViewer != null && roofViewer.isActive() && levelObject.getType() == ELevelObjectType.ROOF)
                            {

                                // The level is told only when the near state flips. Once near, the
                                // viewer is deactivated and consumed, so a later move away is no
                                // longer handled by this branch.
                                bool near = dist <= ELevelSizes.ROOF_NEAR;

                                bool wasNear = nearObjects[levelObject];
                                if (near != wasNear)
                                {
                                    getLevel().computeBallRoof((LevelObjectBall)ball, (LevelObjectRoof)levelObject, near);
                                    nearObjects[levelObject] = near;
                                    if (near)
                                    {

                                        roofViewer.setActive(false);
                                        getLevel().inventoryObjectUsed(roofViewer);
                                    }
                                }
                            }
                            else
                            {
                                // Magnet handling mirrors the roof one with MAGNET_NEAR for STAR
                                // and COIN. The continue skips the ice check for these types.
                                if (magnet != null && magnet.isActive())
                                {
                                    if (levelObject.getType() == ELevelObjectType.STAR || levelObject.getType() == ELevelObjectType.COIN)
                                    {
                                        bool near = dist <= ELevelSizes.MAGNET_NEAR;

                                        bool wasNear = nearObjects[levelObject];
                                        if (near != wasNear)
                                        {
                                            // At distance 0 the ball already sits on the object,
                                            // so computeBallObject is not called, yet the near
                                            // state is still stored.
                                            if (dist > 0)
                                            {
                                                getLevel().computeBallObject((LevelObjectBall)ball, levelObject, near);
                                            }
                                            nearObjects[levelObject] = near;
                                            if (near)
                                            {

                                                magnet.setActive(false);
                                                getLevel().inventoryObjectUsed(magnet);
                                            }
                                        }
                                        continue;
                                    }

                                }
                                if (levelObject.getType() == ELevelObjectType.ICE)
                                {
                                    // Truncated distance must equal SLOW_NEAR exactly, so this
                                    // fires at that distance and not anywhere inside it; e.g. 32.7
                                    // counts as 32.
                                    bool near = ((int)dist) == ELevelSizes.SLOW_NEAR;
                                    if (near)
                                    {
                                        ESpeedType type = ESpeedType.NORMAL;
                                        // when arriving at the ice the ball was not modified

                                        Level level = ball.getLevel();

                                        // ball is doing a previous move, we must compensate
                                        int p = level.getToCellId(ball);
                                        // Steps back one cell id and splits it into row and column
                                        // by the column count, e.g. 10 columns and p 23 give r 2,
                                        // c 3. The ball turns SLOW only if that cell is the ice
                                        // cell, otherwise NORMAL.
                                        p--;
                                        int r = p / level.getCols();
                                        int c = p % level.getCols();
                                        if (level.cellExists(c, r))
                                        {
                                            if (c == levelObject.getCol() && r == levelObject.getRow())
                                            {
                                                type = ESpeedType.SLOW;
                                            }

                                        }

                                        ball.setSpeedType(type);
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
