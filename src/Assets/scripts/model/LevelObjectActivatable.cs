using UnityEngine;

namespace model
{
    // this are leavel objects that by sharing a given space with two others , also was the neccessiy os specifying the levelobjects inside the
    // activate enum level object set , which was a just a copy paste of the activable, so it does not make much sense
    public abstract class LevelObjectActivatable : LevelObject
    {
        protected LevelObjectActivatable()
        {

        }


        /// <summary>
        /// Sealed no-op. These objects are excluded from collision and movement and are always
        /// eligible for activation by a ball on the same floor. Subclasses can change only the
        /// remaining members.
        /// </summary>
        public sealed override void colision(LevelObjectBall ball, bool blockColision, bool ballColision)
        {

        }


        public sealed override bool canCollide()
        {
            return false;
        }

        public sealed override bool computeCollisions(bool sameAxis)
        {
            return false;

        }

        public sealed override bool isMovable()
        {
            return false;
        }

        public sealed override bool canActivate()
        {
            return true;
        }


        public sealed override bool isMatchable()
        {
            return false;
        }

        public sealed override bool isPickable()
        {
            return false;
        }

        public sealed override bool isInventory()
        {
            return false;
        }



    }
}
