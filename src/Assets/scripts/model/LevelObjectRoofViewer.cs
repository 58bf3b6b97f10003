/*
 * A pickable inventory roof viewer with no data of its own. Activation plays the pick-up sound and
 * hands the object to the level through addNewObject, returning itself.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a roof viewer. 
    /// </summary>
    public sealed class LevelObjectRoofViewer : LevelObjectMovable
    {
        public LevelObjectRoofViewer() : base()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.ROOF_VIEWER);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            getLevel().fireLevelPlaySound(this, GameSound.LEVEL_NEW_OBJECT_PICKED);
            getLevel().addNewObject(this);
            return this;
        }

        /// <summary>
        /// The ball need not be inside the cell for activation.
        /// </summary>
        public override sealed bool activeOnlyInside(LevelObjectBall ball)
        {
            return false;
        }

        public override sealed void update(InputData input)
        {
        }

        /// <summary>
        /// Only type is compared, so every roof viewer counts as the same item; null returns false.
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
            return true;
        }

        public override sealed bool isInventory()
        {
            return true;
        }
    }
}
