/*
 * An energy source of the water kind that also turns the ball. Activation first rotates the ball's
 * direction to its normal, clockwise or counterclockwise as set at construction, and then applies
 * water energy through activateEnergy, returning that call's result.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object can be the energy of the ball. It can swap movement of the 
    /// ball while resetting under speed and energy.
    /// </summary>
    public sealed class LevelObjectWater : LevelObjectEnergy
    {
        private bool clockwise;

        public LevelObjectWater(bool clockwise) : base()
        {
            this.clockwise = clockwise;
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.WATER);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            // getNormal takes the clockwise flag, so the same ball direction turns one way or the
            // other depending on this water.
            ball.setDirection(ball.getDirection().getNormal(clockwise));
            return activateEnergy(ball, EEnergyType.WATER);
        }

        public override sealed bool activeOnlyInside(LevelObjectBall ball)
        {
            return false;
        }

        public override sealed void update(InputData input)
        {
        }

        /// <summary>
        /// Every water counts as the same item regardless of its turning direction.
        /// </summary>
        public override bool equalsItemType(LevelObject otherObject)
        {
            if (otherObject == null || otherObject.getType() != getType())
            {
                return false;
            }
            return true;
        }

        public override sealed bool isPickable()
        {
            return false;
        }

        public override sealed bool isInventory()
        {
            return false;
        }

        public bool isClockwise()
        {
            return clockwise;
        }
    }
}
