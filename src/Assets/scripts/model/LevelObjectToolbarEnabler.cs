/*
 * A pickable inventory item that makes toolbar items usable. Activation only hands it to the level
 * through addNewObject, with no sound; its effect comes from applyLevelInventoryOnLoad, which sets
 * every item of the level's toolbar active.
 */
using System.Collections.Generic;
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a toolbar enabler. 
    /// </summary>
    public sealed class LevelObjectToolbarEnabler : LevelObjectMovable
    {
        public LevelObjectToolbarEnabler()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.TOOLBAR_ENABLER);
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

        /// <summary>
        /// Any two toolbar enablers count as the same item.
        /// </summary>
        public override bool equalsItemType(LevelObject otherObject)
        {
            if (otherObject == null || otherObject.getType() != getType())
            {
                return false;
            }
            return true;
        }

        public override void applyLevelInventoryOnLoad(Level level)
        {
            Toolbar toolbar = level.getToolbar();
            // A level without a toolbar is left as is; otherwise all items are activated,
            // including ones already active, so repeated calls change nothing more.
            if (toolbar != null)
            {
                List<LevelObject> items = toolbar.getItems();
                for (int j = 0; j < items.Count; j++)
                {
                    LevelObject levelObject = items[j];
                    levelObject.setActive(true);
                }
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
