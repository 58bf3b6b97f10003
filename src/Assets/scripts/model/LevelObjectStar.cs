/*
 * A pickable star identified by a star id. Activation plays the star sound and the pick-up sound,
 * in that order, and hands the star to the level through addNewObject; stars are not inventory
 * items.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a star. 
    /// </summary>
    public sealed class LevelObjectStar : LevelObjectMovable
    {
        /// <summary>
        /// Stays 0 until setStarId is called; equality between stars depends only on this id.
        /// </summary>
        private int starId;

        public LevelObjectStar()
        {
        }

        public override sealed void initSpecificData()
        {
            setType(ELevelObjectType.STAR);
        }

        public override sealed LevelObject activate(LevelObjectBall ball)
        {
            getLevel().fireLevelPlaySound(this, GameSound.LEVEL_STARS);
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
            // The cast relies on the type check above, so two stars match only when their ids are
            // equal, e.g. two stars whose id was never set both have 0 and match.
            LevelObjectStar otherStar = (LevelObjectStar)otherObject;
            return otherStar.getStarId() == getStarId();
        }

        public void setStarId(int starId)
        {
            this.starId = starId;
        }

        public int getStarId()
        {
            return starId;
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
