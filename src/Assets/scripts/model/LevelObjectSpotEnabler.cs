/*
 * A pickable inventory item that switches on the level's inactive spots when the level starts.
 * Activation plays the pick-up sound and hands it to the level; later applyLevelInventoryOnStart
 * scans all level objects and activates every SPOT that is off.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object enables the spots.
    /// </summary>
    public sealed class LevelObjectSpotEnabler : LevelObjectMovable
    {
        public LevelObjectSpotEnabler()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.SPOT_ENABLER);
        }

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

        public override bool equalsItemType(LevelObject otherObject)
        {
            if (otherObject == null || otherObject.getType() != getType())
            {
                return false;
            }
            return true;
        }
        
        public override void applyLevelInventoryOnStart(Level level)
        {
            // Records whether any spot changed, so the item is reported as used only when it had
            // an effect.
            bool onEffect = false;
            for (int j = 0; j < level.getLevelObjects().Count; j++)
            {
                LevelObject levelObject = level.getLevelObjects()[j];
                if (levelObject.getType() == ELevelObjectType.SPOT && !levelObject.isActive())
                {
                    levelObject.setActive(true);
                    onEffect = true;
                }
            }
            // If all spots were already active, no sound plays and inventoryObjectUsed is not
            // called, so the item is not spent.
            if (onEffect)
            {
                level.fireLevelPlaySound(this, GameSound.LEVEL_SPOT_ENABLER_EFFECT);
                level.inventoryObjectUsed(this);
            }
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
