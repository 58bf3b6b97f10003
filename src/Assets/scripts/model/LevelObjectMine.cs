/*
 * A mine that destroys a ball on contact. The constructor accepts only an energy value of -3 and
 * throws otherwise; while the mine is active, activation plays the failure sound, removes the ball
 * from its level and drops the ball's energy to zero.
 */
using System;
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a mine. 
    /// </summary>
    public sealed class LevelObjectMine : LevelObjectMovable
    {
        private readonly int initialEnergy;

        /// <summary>
        /// Any value other than -3, for example 0 or 3, throws a plain Exception, so no mine exists
        /// with another energy.
        /// </summary>
        public LevelObjectMine(int initialEnergy)
        {
            this.initialEnergy = initialEnergy;
            if (initialEnergy != -3)
            {
                throw new Exception("LevelObjectEnergy with energy != -3!");
            }
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.MINE);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            // An inactive mine does nothing to the ball and returns itself.
            if (!isActive())
            {
                return this;
            }
            getLevel().fireLevelPlaySound(this, GameSound.LEVEL_BOMB_FAIL);
            ball.getLevel().removeObject(ball);
            ball.setEnergy(0);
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
        /// Never equal to any item, not even another mine.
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
