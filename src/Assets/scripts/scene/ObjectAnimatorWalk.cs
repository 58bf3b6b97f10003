/*
 * Rocks the object side to side around Z. It blends the start rotation toward a fixed +15 or -15
 * degree tilt using a cosine over MAX_STEP steps. updateDirection is an empty hook called at the
 * start of each update so subclasses can override it. The position is written back from
 * currentPosition unchanged.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorWalk : ObjectAnimator
    {
        static Quaternion rightAngle = Quaternion.AngleAxis(15, Vector3.forward);
        static Quaternion leftAngle = Quaternion.AngleAxis(-15, Vector3.forward);

        private EDirection direction = EDirection.UNDEFINED;

        public ObjectAnimatorWalk()
        {
        }

        protected virtual void updateDirection()
        {
        }

        protected override void UpdateAnimation()
        {
            updateDirection();

            //---

            float step = animationStep;

            Quaternion qStartRot = startRotation;

            float dirZ = -Mathf.Abs(Mathf.Sin(step * Mathf.PI * 2 / MAX_STEP));
            float angle = Mathf.Cos(step * Mathf.PI * 2 / MAX_STEP);

            // At step 0 the cosine is 1, which gives the +15 degree tilt itself. At a quarter
            // period it is 0, which gives the start rotation. At half period it reaches -15
            // degrees.
            if (angle > 0)
            {
                currentRotation = Quaternion.Lerp(qStartRot, rightAngle, angle);
            }
            else
            {
                currentRotation = Quaternion.Lerp(qStartRot, leftAngle, -angle);
            }

            transform.localPosition = currentPosition;

            //---

            transform.localRotation = currentRotation;
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
