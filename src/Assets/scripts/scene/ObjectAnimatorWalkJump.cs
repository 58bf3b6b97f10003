/*
 * Plays a walking bob along Y or Z, rebuilding the position from the start values on each update.
 * The object hops on the axis, sways on X, and tilts by blending the start rotation toward a fixed
 * 15 degree tilt. With axis Z the hop moves along Z and the tilt is about the down axis. Any other
 * axis value uses Y and the forward axis. updateDirection is an empty hook that runs first.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorWalkJump : ObjectAnimator
    {
        static Quaternion rightAngleY = Quaternion.AngleAxis(15, Vector3.forward);
        static Quaternion leftAngleY = Quaternion.AngleAxis(-15, Vector3.forward);

        static Quaternion rightAngleZ = Quaternion.AngleAxis(15, Vector3.down);
        static Quaternion leftAngleZ = Quaternion.AngleAxis(-15, Vector3.down);

        public SceneAxis axis;

        private EDirection direction = EDirection.UNDEFINED;

        public ObjectAnimatorWalkJump()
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

            float posAxis = startPosition.y;
            float posPerp = startPosition.x;

            float sclPerp = startScale.y;
            float sclAxis = startScale.z;

            Quaternion rotRight = rightAngleY;
            Quaternion rotLeft = leftAngleY;

            if (axis == SceneAxis.Z)
            {
                posAxis = startPosition.z;
                posPerp = startPosition.x;

                sclPerp = startScale.z;
                sclAxis = startScale.x;

                rotRight = rightAngleZ;
                rotLeft = leftAngleZ;
            }

            Quaternion qStartRot = startRotation;

            // The hop height is twice the scale across the hop times animationRatio. The sway is
            // half the other scale, negated.
            float deltaSclPerp = sclPerp * 2 * animationRatio;
            float deltaSclAxis = sclAxis * -0.5f * animationRatio;

            // dirZ is 0 or negative, so subtracting it lifts the object twice per period, peaking
            // at the quarter and three-quarter steps.
            float dirZ = -Mathf.Abs(Mathf.Sin(step * Mathf.PI * 2 / MAX_STEP));
            float angle = Mathf.Cos(step * Mathf.PI * 2 / MAX_STEP);

            //---

            posAxis -= dirZ * deltaSclPerp;
            // angle is 1 at step 0 and -1 at half period, so the sway and the tilt change sides
            // once per period. For example, with a scale of 1 and a ratio of 1, X moves between
            // -0.5 and +0.5 around the start.
            posPerp += angle * deltaSclAxis;

            //---

            if (angle > 0)
            {
                currentRotation = Quaternion.Lerp(qStartRot, rotRight, angle);
            }
            else
            {
                currentRotation = Quaternion.Lerp(qStartRot, rotLeft, -angle);
            }

            //---

            if (axis == SceneAxis.Z)
            {
                currentPosition.x = posPerp;
                currentPosition.y = startPosition.y;
                currentPosition.z = posAxis;
            }
            else
            {
                currentPosition.x = posPerp;
                currentPosition.y = posAxis;
                currentPosition.z = startPosition.z;
            }

            transform.localPosition = currentPosition;

            //---

            transform.localScale = currentScale;

            transform.localRotation = currentRotation;
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
