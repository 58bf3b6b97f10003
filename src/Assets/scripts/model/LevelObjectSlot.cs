/*
 * A pickable inventory slot identified by a positive slot id. The constructor throws for ids below
 * 1; activation hands the slot to the level through addNewObject without a sound, and two slots
 * are the same item only when their ids match.
 */
using System;
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a slot. It has a slot id that must match the
    /// slot id of a matching slot inside the ball.
    /// </summary>
    public sealed class LevelObjectSlot : LevelObjectMovable
    {
        private readonly int slotId;

        /// <summary>
        /// 0 or any negative id throws a plain Exception; 1 is the smallest accepted.
        /// </summary>
        public LevelObjectSlot(int slotId) : base()
        {
            this.slotId = slotId;
            if (slotId < 1)
            {
                throw new Exception("LevelObjectSlot with non positive slotId!");
            }
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.SLOT);
        }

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

        public override bool equalsItemType(LevelObject otherObject)
        {
            if (otherObject == null || otherObject.getType() != getType())
            {
                return false;
            }
            // The cast relies on the type check above; equality then depends on the id alone.
            LevelObjectSlot otherSlot = (LevelObjectSlot)otherObject;
            return otherSlot.getSlotId() == this.getSlotId();
        }

        public int getSlotId()
        {
            return slotId;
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
