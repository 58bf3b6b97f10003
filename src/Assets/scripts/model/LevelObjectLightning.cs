/*
 * An energy source of the lightning kind for the ball. Activation is passed to activateEnergy from
 * LevelObjectEnergy with EEnergyType.LIGHTNING, and that call's result is returned as is; the
 * object is neither pickable nor kept in the inventory.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object can be the energy of the ball. 
    /// </summary>
    public sealed class LevelObjectLightning : LevelObjectEnergy
    {
        public LevelObjectLightning() : base()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.LIGHTNING);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            return activateEnergy(ball, EEnergyType.LIGHTNING);
        }

        public override sealed bool activeOnlyInside(LevelObjectBall ball)
        {
            return false;
        }

        public override sealed void update(InputData input)
        {
        }

        /// <summary>
        /// Any other lightning counts as the same item; null or another type does not.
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
    }
}
