/*
 * A switch that, when a ball is inside its cell, starts every object on the switch's floor whose
 * path is not active. It plays the switch sound first and then calls computePath with true on each
 * such object.
 */
namespace model
{
    /// <summary>
    /// This level object represents a switch. All movers on same floor, having 
    /// a non active path, get forced to start moving.
    /// </summary>
    public sealed class LevelObjectSwitch : LevelObjectMovable
    {
        public LevelObjectSwitch()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.SWITCH);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            getLevel().fireLevelPlaySound(this, GameSound.LEVEL_SWITCH);
            int floor = getFloor();
            var levelObjects = getLevel().getLevelObjects();
            for (int i = 0; i < levelObjects.Count; i++)
            {
                LevelObject levelObject = levelObjects[i];
                // Objects without a path, on another floor, or with an already active path are
                // skipped.
                if (levelObject.getFloor() == floor && levelObject.getPath() != null 
                    && !levelObject.getPath().isActive())
                {
                    levelObject.computePath(true);
                }
            }
            return this;
        }

        public override sealed bool activeOnlyInside(LevelObjectBall ball)
        {
            return true;
        }

        public override sealed void update(InputData input)
        {
        }

        /// <summary>
        /// Never counts as the same item as anything.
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
