/*
 * Oscillates the object's local position as a sine wave over MAX_STEP steps on one or two axes. On
 * each axis the amplitude is the start scale on that axis times animationRatio. The second axis
 * moves in phase with the first, or in opposite phase when invertAxis is set, and it is skipped
 * when it equals the first. copyToAux copies the three settings to another animator of this type.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorMove : ObjectAnimator
    {
        public SceneAxis moveAxis1;
        public SceneAxis moveAxis2;
        public bool invertAxis;

        public ObjectAnimatorMove()
        {
        }

        protected override void UpdateAnimation()
        {
            float step = animationStep;

            // At a quarter period value is 1. For example, with a start scale x of 2 and a ratio
            // of 0.5, the X offset is 1 there and -1 at three quarters.
            float value = Mathf.Sin(step * Mathf.PI * 2 / MAX_STEP);

            if (moveAxis1 == SceneAxis.X)
            {
                currentPosition.x = startPosition.x + (startScale.x * animationRatio * value);
            }
            else if (moveAxis1 == SceneAxis.Y)
            {
                currentPosition.y = startPosition.y + (startScale.y * animationRatio * value);
            }
            else if (moveAxis1 == SceneAxis.Z)
            {
                currentPosition.z = startPosition.z + (startScale.z * animationRatio * value);
            }

            // Axes that are not named keep whatever value currentPosition already held.
            if (moveAxis1 != moveAxis2)
            {
                if (invertAxis)
                {
                    // Negating value mirrors the second axis, so the object traces a diagonal line
                    // in the other direction.
                    value *= -1;
                }

                if (moveAxis2 == SceneAxis.X)
                {
                    currentPosition.x = startPosition.x + (startScale.x * animationRatio * value);
                }
                else if (moveAxis2 == SceneAxis.Y)
                {
                    currentPosition.y = startPosition.y + (startScale.y * animationRatio * value);
                }
                else if (moveAxis2 == SceneAxis.Z)
                {
                    currentPosition.z = startPosition.z + (startScale.z * animationRatio * value);
                }
            }

            transform.localPosition = currentPosition;
        }
        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
            ((ObjectAnimatorMove)newObjectAnimator).moveAxis1 = moveAxis1;
            ((ObjectAnimatorMove)newObjectAnimator).moveAxis2 = moveAxis2;
            ((ObjectAnimatorMove)newObjectAnimator).invertAxis = invertAxis;
        }
    }
}
