/*
 * Pulses the local scale on up to three distinct axes with a sine over MAX_STEP steps around the
 * start scale. Each axis gets startScale * (scaleRatio + animationRatio * value). The second axis
 * is used only when it differs from the first, and the third only when it differs from both. With
 * swapAxis the second axis uses cosine, so it peaks a quarter period later, and the third axis
 * goes back to sine.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorScale : ObjectAnimator
    {
        public SceneAxis scaleAxis1;
        public SceneAxis scaleAxis2;
        public SceneAxis scaleAxis3;
        public bool swapAxis;

        public ObjectAnimatorScale()
        {
        }

        protected override void UpdateAnimation()
        {
            // Pressing lowers the base the pulse swings around. The pulse's amplitude stays the
            // same.
            float scaleRatio = isPressed() ? GameFlow.PRESSED_SCALE_RATIO : 1.0f;

            float step = animationStep;

            // Example with a start scale of 1, a ratio of 0.2 and the object not pressed: value is
            // 1 at a quarter period, giving 1.2, and -1 at three quarters, giving 0.8.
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

            // Axes that are not named keep their current scale.
            if (scaleAxis1 != scaleAxis2)
            {
                //---

                if (swapAxis)
                {
                    // With swapAxis the second axis is at its widest at step 0 and at its
                    // narrowest at half period, so the two axes trade size.
                    value = Mathf.Cos(step * Mathf.PI * 2 / MAX_STEP);
                }

                //---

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

                //---

                if (scaleAxis1 != scaleAxis3 && scaleAxis2 != scaleAxis3)
                {
                    // Restores sine so the third axis moves with the first, not with the second.
                    if (swapAxis)
                    {
                        value = Mathf.Sin(step * Mathf.PI * 2 / MAX_STEP);
                    }

                    //---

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
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
