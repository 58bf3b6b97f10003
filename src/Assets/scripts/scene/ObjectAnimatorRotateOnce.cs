/*
 * Rotates the object around one world axis on each update. It stops when the step count reaches
 * animationStepToEnd in the direction of animationDelta. It then snaps to finalRotation and can
 * destroy its parent or itself. Reset sets a new delta, final rotation and speed mode, clears the
 * step and the end flag, and calls Start.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorRotateOnce : ObjectAnimator
    {
        public SceneAxis rotateAxis;
        public bool destroy;
        public int animationStepToEnd;
        public Quaternion finalRotation;

        private bool ended;

        public ObjectAnimatorRotateOnce()
        {
        }

        protected override void UpdateAnimation()
        {
            // A zero delta would never reach the end condition, so the update does nothing.
            if (ended || animationDelta == 0)
                return;

            //---

            float delta = animationDelta;

            if (variableSpeed && GameFlow.fast)
            {
                delta = animationDelta * 2;
            }

            // With doubling the rotation runs faster, but the end test still uses animationStep.
            float angle = (360 * delta) / MAX_STEP;

            //---

            if (rotateAxis == SceneAxis.X)
            {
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

            //---

            float step = animationStep;

            // For a positive delta the end is at step >= animationStepToEnd, and for a negative
            // delta at step <= -animationStepToEnd. For example, a negative delta with
            // animationStepToEnd 90 ends at step -90.
            if ((animationDelta > 0 && step >= animationStepToEnd) || (animationDelta < 0 && step <= -animationStepToEnd))
            {
                ended = true;

                // The world rotation is set exactly, replacing whatever angle the per-update
                // increments reached.
                transform.rotation = finalRotation;

                if (destroy)
                {
                    DestroyObject(transform.parent != null ? transform.parent.gameObject : transform.gameObject);
                }
            }
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
            ((ObjectAnimatorRotateOnce)newObjectAnimator).rotateAxis = rotateAxis;
        }

        public void Reset(int newAnimationDelta, Quaternion finalRotation, bool variableSpeed)
        {
            this.finalRotation = finalRotation;
            this.variableSpeed = variableSpeed;

            animationDelta = newAnimationDelta;
            animationStep = 0;

            ended = false;

            Start();
        }
    }
}
