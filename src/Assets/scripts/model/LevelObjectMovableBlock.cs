/*
 * A collidable block that turns back along its path when it hits something. Only block collisions
 * matter in colision and ball collisions are ignored; when a reversal is taken, the path is
 * swapped first and the block's own direction is set to match.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a movable block. 
    /// </summary>
    public sealed class LevelObjectMovableBlock : LevelObjectCollidable
    {
        public LevelObjectMovableBlock()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.MOVABLE_BLOCK);
        }

        public override sealed void update(InputData input)
        {
        }

        public override sealed void colision(LevelObjectBall ball, bool blockColision, bool ballColision)
        {
            if (blockColision)
            {
                // && binds tighter than ||, so the reversal runs when the block has a defined
                // previous direction that is not the opposite of its current one, or whenever it
                // is in the middle of a cell.
                if (getPreviousDirection() != EDirection.UNDEFINED
                    && getPreviousDirection() != getDirection().getInverse()
                    || isInMiddle())
                {
                    this.getPath().swapDirection(this.isInside());
                    // In the middle the current direction is flipped; otherwise the block turns to
                    // the inverse of where it came from, e.g. a previous RIGHT gives LEFT.
                    if (isInMiddle())
                    {
                        this.setDirection(this.getDirection().getInverse());
                    }
                    else
                    {
                        this.setDirection(this.getPreviousDirection().getInverse());
                    }
                }
            }
        }

        public override sealed bool computeCollisions(bool sameAxis)
        {
            return true;
        }

        public override sealed bool isMovable()
        {
            return true;
        }

        public override bool equalsItemType(LevelObject otherObject)
        {
            return false;
        }
    }
}
