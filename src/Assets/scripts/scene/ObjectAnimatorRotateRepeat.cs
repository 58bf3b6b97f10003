/*
 * Swings the object back and forth around one axis. The angle is animationRatio * 180 times a sine
 * over MAX_STEP steps and is applied on top of startRotation on each update, so rotation never
 * accumulates. copyToAux copies only rotateAxis.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorRotateRepeat : ObjectAnimator
    {
        public SceneAxis rotateAxis;

        public ObjectAnimatorRotateRepeat()
        {
        }

        protected override void UpdateAnimation()
        {
            float step = animationStep;
            float factor = Mathf.Sin(step * Mathf.PI * 2 / MAX_STEP);
            float angle = animationRatio * 180 * factor;

            //---

            Quaternion newRot = new Quaternion(startRotation.x, startRotation.y, startRotation.z, startRotation.w);

            if (rotateAxis == SceneAxis.X)
            {
                // Multiplying on the left applies the swing about the parent-space axis. For
                // example, a ratio of 0.25 swings at most 45 degrees either way.
                newRot = Quaternion.AngleAxis(angle, Vector3.right) * newRot;
            }
            else if (rotateAxis == SceneAxis.Y)
            {
                newRot = Quaternion.AngleAxis(angle, Vector3.up) * newRot;
            }
            else if (rotateAxis == SceneAxis.Z)
            {
                newRot = Quaternion.AngleAxis(angle, Vector3.forward) * newRot;
            }

            transform.localRotation = newRot;
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
            ((ObjectAnimatorRotateRepeat)newObjectAnimator).rotateAxis = rotateAxis;
        }
    }
}
