/*
 * Abstract base for objects a ball passes through rather than bounces off. Collision handling is
 * an empty sealed override, canCollide and computeCollisions return false, and the object reports
 * itself as movable and activatable; subclasses supply type, activation and item rules, and may
 * override isMatchable, which defaults to false.
 */
using UnityEngine;
namespace model
{
    /// <summary>
    /// This level object represents a movable. 
    /// This is meta-class for all movables.
    /// </summary>
    public abstract class LevelObjectMovable : LevelObject
    {
        protected LevelObjectMovable() : base()
        {
        }

        public override sealed void colision(LevelObjectBall ball, bool blockColision, bool ballColision)
        {
        }

        public override sealed bool canCollide()
        {
            return false;
        }

        public override sealed bool computeCollisions(bool sameAxis)
        {
            return false;
        }

        public override sealed bool isMovable()
        {
            return true;
        }

        public override sealed bool canActivate()
        {
            return true;
        }

        public override bool isMatchable()
        {
            return false;
        }
    }
}
