/*
 * A snow object with no behaviour of its own: activation returns the object unchanged, it is
 * neither pickable nor an inventory item, and any other snow counts as the same item type.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents snow. 
    /// </summary>
    public sealed class LevelObjectSnow : LevelObjectMovable
    {
        public LevelObjectSnow()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.SNOW);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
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
        /// Compares type only; a null argument or another type returns false.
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
