/*
 * A pickable inventory shield described by an energy type and a shield level. A new shield always
 * starts at NORMAL, and both values can be changed afterwards through the setters. Activation
 * plays the pick-up sound and passes the shield to the level through addNewObject.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a shield. It has an energy type (color) 
    /// and a shield level (normal or super shield).
    /// </summary>
    public sealed class LevelObjectShield : LevelObjectMovable
    {
        /// <summary>
        /// Mutable and compared in equalsItemType, so changing it changes which shields group
        /// together.
        /// </summary>
        private EEnergyType energyType;
        private EEnergyShieldLevel shieldLevel;

        public LevelObjectShield(EEnergyType energyType)
        {
            this.energyType = energyType;
            this.shieldLevel = EEnergyShieldLevel.NORMAL;
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.SHIELD);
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

        public EEnergyType getEnergyType()
        {
            return this.energyType;
        }

        public void setEnergyType(EEnergyType energyType)
        {
            this.energyType = energyType;
        }

        public EEnergyShieldLevel getShieldLevel()
        {
            return shieldLevel;
        }

        public void setShieldLevel(EEnergyShieldLevel shieldLevel)
        {
            this.shieldLevel = shieldLevel;
        }

        public override bool equalsItemType(LevelObject otherObject)
        {
            if (otherObject == null || otherObject.getType() != getType())
            {
                return false;
            }
            // The cast relies on the type check above. Two shields are the same item only when
            // both energy type and shield level match, so the same energy type at two different
            // levels gives two items.
            LevelObjectShield otherShield = (LevelObjectShield)otherObject;
            return otherShield.getEnergyType() == getEnergyType()
                    && otherShield.getShieldLevel() == getShieldLevel();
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
