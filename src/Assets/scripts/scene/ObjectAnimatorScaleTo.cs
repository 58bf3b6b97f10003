/*
 * Eases the local scale from the start scale to lastScale over MAX_STEP steps, using sine when
 * fastStart is set and 1 - cosine otherwise. At the end it snaps to lastScale. The difference is
 * taken on the first update. reset clears the flags and the step and calls Start so the change can
 * play again.
 */
using UnityEngine;
using model;

namespace scene
{
    public class ObjectAnimatorScaleTo : ObjectAnimator
    {
        public Vector3 lastScale;
        public bool fastStart;

        private bool ended = false;
        private bool started = false;

        private Vector3 deltaScale;

        public ObjectAnimatorScaleTo()
        {
        }

        protected override void UpdateAnimation()
        {
            if (ended)
                return;

            //---

            if (!started)
            {
                started = true;

                // Fixed on the first update, so later changes to lastScale apply only after reset.
                deltaScale = lastScale - startScale;
            }

            //---

            float step = animationStep;

            //---

            float value = step / MAX_STEP * Mathf.PI / 2;

            float deltaRatio = fastStart ? Mathf.Sin(value) : (1 - Mathf.Cos(value));

            currentScale = startScale + (deltaScale * deltaRatio);

            //---

            if (step >= MAX_STEP)
            {
                ended = true;

                // Snapping gives the exact target even when the step lands past MAX_STEP.
                currentScale = lastScale;
            }

            transform.localScale = currentScale;
        }

        public void reset()
        {
            ended = false;
            started = false;
            animationStep = 0;

            Start();
        }

        protected override void copyToAux(ObjectAnimator newObjectAnimator)
        {
        }
    }
}
