/*
 * A pickable inventory light with no data of its own. Activation hands it to the level through
 * addNewObject without playing a sound, and any other light counts as the same item.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a light. 
    /// </summary>
    public sealed class LevelObjectLight : LevelObjectMovable
    {
        public LevelObjectLight()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.LIGHT);
        }

        /// <summary>
        /// Unlike the key or the magnet, no pick-up sound is fired here.
        /// </summary>
        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            getLevel().addNewObject(this);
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
        /// Matches on type alone, so all lights group as one kind of item; null never matches.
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
