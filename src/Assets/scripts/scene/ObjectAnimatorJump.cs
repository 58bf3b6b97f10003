/*
 * Plays a squash-and-hop animation along one chosen axis over one sine period of MAX_STEP steps.
 * In the positive half, X widens and Y shrinks while the object drops on the axis. In the negative
 * half, the object lifts on the axis at its start scale. Position and scale are rebuilt from the
 * start values on each update, so nothing accumulates between frames. While the object is pressed,
 * the whole scale is multiplied by getScaleRatio.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorJump : ObjectAnimator
    {
        public SceneAxis axis = SceneAxis.Z;

        public ObjectAnimatorJump()
        {
        }

        protected override void UpdateAnimation()
        {
            float step = animationStep;

            //---

            float posAxis = axis == SceneAxis.X ? startPosition.x : axis == SceneAxis.Y ? startPosition.y : startPosition.z;

            float sclX = startScale.x;
            float sclY = startScale.y;

            //---

            float mRatio = animationRatio;

            // Limits the squash amount to the range 0.5 to 2. Values above 4 become 2, values from
            // 2 to 4 are halved, values below 0.25 become 0.5, and values from 0.25 to 0.5 are
            // doubled. For example, 3 gives 1.5. The lift below still uses the raw animationRatio.
            if (mRatio > 4.0f)
            {
                mRatio = 2.0f;
            }
            else if (mRatio > 2.0f)
            {
                mRatio /= 2.0f;
            }
            else if (mRatio < 0.25f)
            {
                mRatio = 0.5f;
            }
            else if (mRatio < 0.5f)
            {
                mRatio *= 2.0f;
            }

            float deltaSclX = sclX * 0.3f * mRatio;
            float deltaPosAxis = sclY * 0.4f * animationRatio;
            float deltaSclY = sclY * 0.3f * mRatio;

            //---

            float value = Mathf.Sin(step * Mathf.PI * 2 / MAX_STEP);

            //---

            if (value > 0)
            {
                //---

                sclX += value * deltaSclX;

                //---

                float deltaSclAxis = value * deltaSclY;

                // Y shrinks and the axis position drops by the same amount, so the object is
                // lowered by as much height as it loses.
                sclY -= deltaSclAxis;
                posAxis -= deltaSclAxis;
            }
            else
            {
                // value is negative here, so subtracting raises the axis position by at most sclY
                // * 0.4 * animationRatio.
                posAxis -= value * deltaPosAxis;
            }

            //---

            currentPosition.x = axis == SceneAxis.X ? posAxis : startPosition.x;
            currentPosition.y = axis == SceneAxis.Y ? posAxis : startPosition.y;
            currentPosition.z = axis == SceneAxis.Z ? posAxis : startPosition.z;
            currentScale.x = sclX;
            currentScale.y = sclY;
            currentScale.z = startScale.z;

            //---

            if (isPressed())
            {
                currentScale.x *= getScaleRatio();
                currentScale.y *= getScaleRatio();
                currentScale.z *= getScaleRatio();
            }

            //---

            transform.localPosition = currentPosition;

            transform.localScale = currentScale;
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
