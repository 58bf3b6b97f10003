/*
 * Spins the object continuously around one world axis, turning 360 * delta / MAX_STEP degrees on
 * each update. A full turn therefore takes MAX_STEP / delta updates. When variableSpeed is set and
 * GameFlow.fast is on, delta is doubled. copyToAux copies only rotateAxis.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorRotate : ObjectAnimator
    {
        public SceneAxis rotateAxis;

        public ObjectAnimatorRotate()
        {
        }

        protected override void UpdateAnimation()
        {
            float delta = animationDelta;

            if (variableSpeed && GameFlow.fast)
            {
                delta = animationDelta * 2;
            }

            float angle = (360 * delta) / MAX_STEP;

            //---

            if (rotateAxis == SceneAxis.X)
            {
                // Space.World turns the object around the scene axis rather than around its own,
                // possibly tilted, axis.
                gameObject.transform.Rotate(angle, 0.0f, 0.0f, Space.World);
            }
            else if (rotateAxis == SceneAxis.Y)
            {
                gameObject.transform.Rotate(0.0f, angle, 0.0f, Space.World);
            }
            else if (rotateAxis == SceneAxis.Z)
            {
                gameObject.transform.Rotate(0.0f, 0.0f, angle, Space.World);
            }
        }
        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
            ((ObjectAnimatorRotate)newObjectAnimator).rotateAxis = rotateAxis;
        }
    }
}
