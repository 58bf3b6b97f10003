/*
 * A one-use refill that restores the ball's energy. While active, activation plays the refill
 * sound, removes the refill from the level, sets the ball's energy to 3 and queues a LEVEL_REFILL
 * event for the ball.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a refill. 
    /// </summary>
    public sealed class LevelObjectRefill : LevelObjectMovable
    {
        public LevelObjectRefill() : base()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.REFILL);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            // An inactive refill is left in place and the ball's energy is untouched.
            if (!isActive())
            {
                return this;
            }
            getLevel().fireLevelPlaySound(this, GameSound.LEVEL_REFILL);
            getLevel().removeObject(this);
            ball.setEnergy(3);
            EventsManager.addEvent(new LevelEvent(EEventType.LEVEL_REFILL, ball));
            return this;
        }

        public override sealed bool activeOnlyInside(LevelObjectBall ball)
        {
            return false;
        }

        public override sealed void update(InputData input)
        {
        }

        /// <summary>
        /// Never equal to another item, so refills are never grouped.
        /// </summary>
        public override bool equalsItemType(LevelObject otherObject)
        {
            return false;
        }

        public override sealed bool isPickable()
        {
            return false;
        }

        public override sealed bool isInventory()
        {
            return false;
        }
    }
}
