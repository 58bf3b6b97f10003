/*
 * A pickable inventory key that carries a key type. When a ball activates it, the level plays the
 * pick-up sound and receives the key through addNewObject, and two keys count as the same item
 * only when their key types match.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a key. It has an type (from the enum).
    /// </summary>
    public sealed class LevelObjectKey : LevelObjectMovable
    {
        private EKeyType keyType;

        public LevelObjectKey(EKeyType keyType)
        {
            this.keyType = keyType;
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.KEY);
        }

        /// <summary>
        /// Returns this key itself rather than another object, after handing it to the level.
        /// </summary>
        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            getLevel().fireLevelPlaySound(this, GameSound.LEVEL_NEW_OBJECT_PICKED);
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

        public EKeyType getKeyType()
        {
            return this.keyType;
        }

        public void setKeyType(EKeyType keyType)
        {
            this.keyType = keyType;
        }

        public override bool equalsItemType(LevelObject otherObject)
        {
            if (otherObject == null || otherObject.getType() != getType())
            {
                return false;
            }
            // The cast relies on the type check above: only objects whose type is KEY reach it,
            // and initSpecificData gives this class that type.
            LevelObjectKey key = (LevelObjectKey)otherObject;
            return key.getKeyType() == getKeyType();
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
