/*
 * Plays the same sine scale pulse on up to three distinct axes, all in phase, until the step
 * reaches animationStepToEnd. It then stops and can destroy its parent or itself. Each axis gets
 * startScale * (scaleRatio + animationRatio * value). scaleRatio is GameFlow.PRESSED_SCALE_RATIO
 * while the object is pressed and 1 otherwise.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorScaleOnce : ObjectAnimator
    {
        public SceneAxis scaleAxis1;
        public SceneAxis scaleAxis2;
        public SceneAxis scaleAxis3;
        public bool destroy;
        public int animationStepToEnd;
        private bool ended;

        public ObjectAnimatorScaleOnce()
        {
        }

        protected override void UpdateAnimation()
        {
            if (ended)
                return;

            //---

            float scaleRatio = isPressed() ? GameFlow.PRESSED_SCALE_RATIO : 1.0f;

            float step = animationStep;

            // The sine period is MAX_STEP, independent of the end step. For example, with
            // animationStepToEnd at half of MAX_STEP, the object grows once and is back at its
            // base size when it stops.
            float value = Mathf.Sin(step * Mathf.PI * 2 / MAX_STEP);

            if (scaleAxis1 == SceneAxis.X)
            {
                currentScale.x = (startScale.x * scaleRatio) + (startScale.x * animationRatio * value);
            }
            else if (scaleAxis1 == SceneAxis.Y)
            {
                currentScale.y = (startScale.y * scaleRatio) + (startScale.y * animationRatio * value);
            }
            else if (scaleAxis1 == SceneAxis.Z)
            {
                currentScale.z = (startScale.z * scaleRatio) + (startScale.z * animationRatio * value);
            }

            // The second axis is used only when it differs from the first, and the third only when
            // it differs from both. Repeating an axis therefore limits the pulse to fewer axes.
            if (scaleAxis1 != scaleAxis2)
            {
                if (scaleAxis2 == SceneAxis.X)
                {
                    currentScale.x = (startScale.x * scaleRatio) + (startScale.x * animationRatio * value);
                }
                else if (scaleAxis2 == SceneAxis.Y)
                {
                    currentScale.y = (startScale.y * scaleRatio) + (startScale.y * animationRatio * value);
                }
                else if (scaleAxis2 == SceneAxis.Z)
                {
                    currentScale.z = (startScale.z * scaleRatio) + (startScale.z * animationRatio * value);
                }

                if (scaleAxis1 != scaleAxis3 && scaleAxis2 != scaleAxis3)
                {
                    if (scaleAxis3 == SceneAxis.X)
                    {
                        currentScale.x = (startScale.x * scaleRatio) + (startScale.x * animationRatio * value);
                    }
                    else if (scaleAxis3 == SceneAxis.Y)
                    {
                        currentScale.y = (startScale.y * scaleRatio) + (startScale.y * animationRatio * value);
                    }
                    else if (scaleAxis3 == SceneAxis.Z)
                    {
                        currentScale.z = (startScale.z * scaleRatio) + (startScale.z * animationRatio * value);
                    }
                }
            }

            transform.localScale = currentScale;

            //---

            if (step >= animationStepToEnd)
            {
                // Later updates return at once, so the scale from this last update stays. It is
                // not reset to the start scale.
                ended = true;

                if (destroy)
                {
                    // The parent is destroyed whenever there is one. Otherwise this object itself
                    // is destroyed.
                    DestroyObject(transform.parent != null ? transform.parent.gameObject : transform.gameObject);
                }
            }
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
