/*
 * A spot on which a toolbar object can be placed. Each update checks whether the input targets
 * this spot and, if canAdd allows it, asks the level to add an object from the toolbar here.
 * canAdd requires the spot to be active, no ball to be near it and no roof to disable it.
 */
using System.Collections.Generic;
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a spot.
    /// </summary>
    public sealed class LevelObjectSpot : LevelObjectActivatable
    {
        /// <summary>
        /// The active state is given at construction; LevelObjectSpotEnabler can switch inactive
        /// spots on later.
        /// </summary>
        public LevelObjectSpot(bool isActive)
        {
            this.setActive(isActive);
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.SPOT);
        }

        public override sealed void update(InputData input)
        {
            if (!isTarget(input))
            {
                return;
            }
            if (!canAdd())
            {
                return;
            }
            getLevel().addObjectFromToolbar(this);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            return this;
        }

        public override sealed bool activeOnlyInside(LevelObjectBall ball)
        {
            return false;
        }

        public override bool equalsItemType(LevelObject otherObject)
        {
            return false;
        }

        public bool canAdd()
        {
            if (!isActive())
            {
                return false;
            }
            int borderSize = getLevel().getCellSize();
            int x = getX();
            int y = getY();
            List<LevelObjectBall> balls = getLevel().getLevelObjectsBalls();
            for (int i = 0, n = balls.Count; i < n; i++)
            {
                LevelObjectBall ball = balls[i];
                int dx = Utils.abs(ball.getX() - x);
                int dy = Utils.abs(ball.getY() - y);
                // A ball blocks the spot when it is less than one cell size away on both axes,
                // e.g. with cell size 32 a ball 31 to the right and 10 below blocks it, while one
                // 32 away does not.
                if (dx < borderSize && dy < borderSize)
                {
                    return false;
                }
            }
            List<LevelObject> levelObjects = getLevel().getLevelObjectsForDistance();
            // A null list is treated as having no roofs.
            if (levelObjects != null)
            {
                for (int i = 0; i < levelObjects.Count; i++)
                {
                    LevelObject levelObject = levelObjects[i];
                    if (levelObject.getType() == ELevelObjectType.ROOF
                        && getLevel().roofDisablesSpot(this, (LevelObjectRoof)levelObject))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
