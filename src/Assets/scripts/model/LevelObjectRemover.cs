/*
 * A remover that belongs to a group of removers sharing a group id and, once every remover of the
 * group is on, removes all other objects with that group id. Each activation counts the group's
 * removers and how many are enabled, then either completes the group or toggles this remover; it
 * reacts only when the ball is inside its cell.
 */
using System.Collections.Generic;
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a remover. 
    /// </summary>
    public sealed class LevelObjectRemover : LevelObjectMovable
    {
        private bool enabled;

        public LevelObjectRemover(bool enabled)
        {
            this.enabled = enabled;
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.REMOVER);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            int removersCount = 0;
            int removersEnabled = 0;
            List<LevelObject> levelObjects = getLevel().getLevelObjects();
            // This remover is itself in the list, so removersCount includes it.
            for (int i = 0; i < levelObjects.Count; i++)
            {
                LevelObject levelObject = levelObjects[i];
                if (levelObject.getType() == ELevelObjectType.REMOVER
                    && levelObject.getGroupId() == this.getGroupId())
                {
                    removersCount++;
                    LevelObjectRemover remover = (LevelObjectRemover)levelObject;
                    if (remover.isEnabled())
                    {
                        removersEnabled++;
                    }
                }
            }
            if (removersCount > 0)
            {
                // Completion case: this one is off and all others are on, e.g. 3 removers with 2
                // enabled gives 3 == 2 + 1. The remover is switched on and every non-remover
                // object of the group is removed.
                if (!isEnabled() && removersCount == removersEnabled + 1)
                {
                    getLevel().fireLevelPlaySound(this, GameSound.LEVEL_REMOVER_ON);
                    getLevel().fireLevelPlaySound(this, GameSound.LEVEL_DOOR);
                    setEnabled(true);
                    for (int i = 0; i < levelObjects.Count; i++)
                    {
                        LevelObject levelObject = levelObjects[i];
                        if (levelObject.getType() != ELevelObjectType.REMOVER
                            && levelObject.getGroupId() == this.getGroupId())
                        {
                            this.getLevel().removeObject(levelObject);
                        }
                    }
                }
                else if (removersCount != removersEnabled)
                {
                    if (isEnabled())
                    {
                        getLevel().fireLevelPlaySound(this, GameSound.LEVEL_REMOVER_OFF);
                    }
                    else
                    {
                        getLevel().fireLevelPlaySound(this, GameSound.LEVEL_REMOVER_ON);
                    }
                    setEnabled(!isEnabled());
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

        public bool isEnabled()
        {
            return enabled;
        }

        public void setEnabled(bool enabled)
        {
            this.enabled = enabled;
        }

        public override bool equalsItemType(LevelObject otherObject)
        {
            return false;
        }

        public override sealed bool isPickable()
        {
            return true;
        }

        public override sealed bool isInventory()
        {
            return false;
        }
    }
}
